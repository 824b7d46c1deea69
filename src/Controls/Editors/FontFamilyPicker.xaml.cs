/*
 * Editor that lists each installed system font family, as a FontFamily object, in X_FONTS, filled
 * right after InitializeComponent creates that list.
 */
namespace RenroTec.Controls.Editors
{
    using HandyControl.Controls;
    using System.Windows.Media;

    /// <summary>
    /// FontFamilyPicker.xaml 的交互逻辑
    /// </summary>
    public partial class FontFamilyPicker : EditorControl
    {
        public FontFamilyPicker()
        {
            InitializeComponent();
            foreach (FontFamily item in Fonts.SystemFontFamilies)
            {
                X_FONTS.Items.Add(item);
            }
        }
    }
}
