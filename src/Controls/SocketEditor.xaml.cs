namespace RenroTec.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// SocketEditor.xaml 的交互逻辑
    /// </summary>
    public partial class SocketEditor : UserControl
    {
        /// <summary>
        /// The markup binds the service's settings and the SocketSwitch toggle; this class adds no
        /// logic to them.
        /// </summary>
        public SocketEditor()
        {
            InitializeComponent();
        }
    }
}
