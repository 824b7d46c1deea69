/*
 * Property grid editor for font properties: each field gets a new combo box listing system font
 * family source names, and the grid binds the property to the box's Text.
 */
namespace RenroTec.Controls.Editors
{
    using HandyControl.Controls;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public class FontFamilyPropertyEditor : PropertyEditorBase
    {
        public override FrameworkElement CreateElement(PropertyItem propertyItem)
        {
            List<string> fonts = new List<string>();
            foreach (FontFamily font in Fonts.SystemFontFamilies)
            {
                // Source is the family name string, so the bound value is text, not a FontFamily.
                fonts.Add(font.Source);
            }
            return new System.Windows.Controls.ComboBox()
            {
                IsReadOnly = propertyItem.IsReadOnly,
                ItemsSource = fonts,
            };
        }

        public override DependencyProperty GetDependencyProperty()
        {
            return System.Windows.Controls.ComboBox.TextProperty;
        }
    }
}
