// Stand-in for HandyControl: Dialog hosts its content in a window over the main window.
namespace HandyControl.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The DataContext set on the dialog reaches its content. A host window closed by its own
    /// close button lets go of the dialog, so Show() opens it again in a new window.
    /// </summary>
    public class Dialog : ContentControl
    {
        private Window host;

        public bool IsClosed { get; private set; } = true;

        public static Dialog Show<T>() where T : new()
        {
            var dialog = new Dialog { Content = new T() };
            dialog.Show();
            return dialog;
        }

        public void Show()
        {
            IsClosed = false;
            if (host != null)
            {
                host.Activate();
                return;
            }
            var window = new Window
            {
                Content = this,
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false,
            };
            window.Closed += (sender, e) =>
            {
                window.Content = null;
                host = null;
                IsClosed = true;
            };
            host = window;
            window.Show();
        }

        public void Close()
        {
            host?.Close();
        }
    }
}
