// Stand-in for HandyControl: Growl shows a short notice in a small window that closes itself.
namespace HandyControl.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;

    public static class Growl
    {
        public static void Success(string message) => Show(message, Colors.SeaGreen);

        public static void Error(string message) => Show(message, Colors.IndianRed);

        public static void Info(string message) => Show(message, Colors.SteelBlue);

        /// <summary>
        /// Shows the text without taking the focus and closes it after three seconds.
        /// </summary>
        private static void Show(string message, Color color)
        {
            var window = new Window
            {
                Content = new TextBlock { Text = message, Foreground = Brushes.White, Margin = new Thickness(16, 10, 16, 10) },
                Background = new SolidColorBrush(color),
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowActivated = false,
                ShowInTaskbar = false,
                Topmost = true,
            };
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                window.Close();
            };
            window.Show();
            timer.Start();
        }
    }
}
