using System.Windows.Controls;

namespace RenroTec.Controls
{
    /// <summary>
    /// DisabledWindows.xaml 的交互逻辑
    /// </summary>
    public partial class DisabledWindows : UserControl
    {
        /// <summary>
        /// Lists the windows that are not enabled; its DataContext is set by MainViewModel when
        /// the dialog opens.
        /// </summary>
        public DisabledWindows()
        {
            InitializeComponent();
        }
    }
}
