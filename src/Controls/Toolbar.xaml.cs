/*
 * Toolbar control that writes a diagnostic trace message when loaded and, when its About button is
 * clicked, opens the About content in a HandyControl dialog.
 */
namespace RenroTec.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Diagnostics;

    /// <summary>
    /// Toolbar.xaml 的交互逻辑
    /// </summary>
    public partial class Toolbar : UserControl
    {
        public Toolbar()
        {
            InitializeComponent();

            this.Loaded += Toolbar_Loaded;
        }

        private void Toolbar_Loaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Toolbar_Loaded ");
        }

        /// <summary>
        /// 打开关于对话框
        /// </summary>
        private void About_Click(object sender, RoutedEventArgs e)
        {
            HandyControl.Controls.Dialog.Show<Dialog.About>();
        }
    }
}
