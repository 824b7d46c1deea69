/*
 * Starts the WPF application as a single instance per module name: a named mutex held in a static
 * field decides whether this process goes on or shows a notice and shuts down. Only the process
 * that gets the mutex loads configuration, subscribes both unhandled-exception handlers and the
 * startup logger, and then calls the base OnStartup. Unhandled exceptions from the dispatcher and
 * from the app domain are logged, shown in a message box and end the application, and OnExit logs
 * and then kills the process outright.
 */
namespace RenroTec
{
    using HandyControl.Controls;
    using log4net;
    using RenroTec.Utils;
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Kept in a static field so the mutex stays referenced for the whole life of the process
        /// rather than becoming collectable once OnStartup returns.
        /// </summary>
        private static Mutex mutex;

        private ILog logger = LogManager.GetLogger(typeof(App));

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // 不允许同一个进程下重复启动多个进程 支持2个项目同时启动
                // 字符程序名排序不然2个项目操作顺序影响唯一性导致程序启动失败
                mutex = new Mutex(true, $"QueuingSystem.{ConfigUtils.ModuleName}");
                // The constructor asks for initial ownership, so when this process created the
                // mutex it already owns it and the zero-timeout wait returns true at once; when
                // another process holds it, the wait returns false at once instead of blocking.
                // Inside this branch Startup is subscribed before base.OnStartup because the base
                // call raises that event, and subscribing later would miss it.
                if (mutex.WaitOne(0, false))
                {
                    //配置初始化
                    ConfigUtils.Setup();

                    //应用程序级别的处理
                    this.DispatcherUnhandledException += this.App_DispatcherUnhandledException;
                    //非应用程序级别的处理
                    AppDomain.CurrentDomain.UnhandledException += this.CurrentDomain_UnhandledException;

                    // 启动日志
                    this.Startup += Application_Startup;

                    //继续启动
                    base.OnStartup(e);
                }
                else
                {
                    HandyControl.Controls.MessageBox.Show("程序已经在运行！", "提示", MessageBoxButton.OK);
                    // Shutdown runs after the modal notice closes, so a second instance never
                    // reaches ConfigUtils.Setup or the exception handlers.
                    this.Shutdown();//退出不在继续运行
                }
            }
            catch (Exception ex)
            {
                // Startup failures are logged and shown, and the program closes.
                logger.Error(ex);
                HandyControl.Controls.MessageBox.Show(ex.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                this.Shutdown();
            }
        }

        /// <summary>
        /// Attached in OnStartup just before base.OnStartup raises Startup, so it writes the start
        /// marker once for each successful launch.
        /// </summary>
        public void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                this.logger.Debug("================进程启动================ ");
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
            }
        }

        // 注意此线程外的异常不会捕获
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            //不可想象的异常
            try
            {
                //处理后不弹出默认错误提示
                e.Handled = true;

                // Only one level is unwrapped: for an exception wrapped twice, the middle
                // exception is logged and shown.
                Exception current = e.Exception.InnerException != null ? e.Exception.InnerException : e.Exception;

                //写错误日志
                logger.Error(current);

                // 弹出异常界面
                HandyControl.Controls.MessageBox.Show(current.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                //关闭软件
                Current.Shutdown();
                e.Handled = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                HandyControl.Controls.MessageBox.Show(ex.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // 子线程的异常捕获
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject is typed object; if it is not an Exception the cast throws, and
                // the catch below logs that instead.
                Exception exceptionObj = (Exception)e.ExceptionObject;
                Exception current = exceptionObj.InnerException != null ? exceptionObj.InnerException : exceptionObj;

                //错误日志记录
                logger.Error(current);

                // 提示主线程程序奔溃
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    // BeginInvoke posts the box to the UI thread because this handler can run on a
                    // worker thread that cannot own WPF windows.
                    HandyControl.Controls.MessageBox.Show(current.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                }));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                HandyControl.Controls.MessageBox.Show(ex.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Runs even when reporting the error failed, so the program always closes after an
            // unhandled exception. Shutdown must run on the UI thread.
            this.Dispatcher.Invoke(() => Current.Shutdown());
        }

        /// <summary>
        /// Kill ends the process after base.OnExit, so threads still running cannot keep it alive,
        /// and nothing placed after that call runs.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            this.logger.Debug("================进程结束================ ");
            base.OnExit(e);

            //彻底结束进程
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
