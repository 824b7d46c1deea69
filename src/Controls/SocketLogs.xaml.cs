/*
 * Code-behind for the SocketLogs user control; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenroTec.Controls
{
    /// <summary>
    /// SocketLogs.xaml 的交互逻辑
    /// </summary>
    public partial class SocketLogs : UserControl
    {
        public SocketLogs()
        {
            InitializeComponent();
        }
    }
}
