namespace RenroTec
{
    using RenroTec.Entity;
    using System.Windows;

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The window is the LED region; the message grid is built once here, so the cells show
        /// before the first call.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            var vm = MainViewModel.Instance();
            DataContext = vm;
            vm.RefreshWindowList();
        }
    }
}
