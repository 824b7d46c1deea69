/*
 * Dialog content that shows the entry assembly's version, formatted from its first three parts,
 * when the control loads.
 */
namespace RenroTec.Controls.Dialog
{
    using System.Windows;

    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About
    {
        public About()
        {
            InitializeComponent();
        }

        public string AssemblyVersion { get { 
            var ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                return $"V{ver.Major}.{ver.Minor}.{ver.Build}";
            } }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Version.Text = AssemblyVersion;
        }
    }
}
