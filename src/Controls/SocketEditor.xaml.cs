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
        /// The markup holds only the SocketSwitch toggle, and this class adds no logic to it.
        /// </summary>
        public SocketEditor()
        {
            InitializeComponent();
        }
    }
}
