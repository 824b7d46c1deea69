/*
 * Main view model behind the window, usually reached through the lazily created Instance. The
 * constructor loads the config and fills in any missing MarqueeSetting, IntegrateWindow and
 * IntegrateScreen objects. It also subscribes to SocketManager messages and can start the socket
 * server right away. Each incoming line is parsed on the UI dispatcher into a LedMessage and
 * passed to AddMeassage, which enqueues it in MessageQueue and rebuilds ShowMessages in reverse
 * order. RefreshWindowList resets the queue to Columns × Rows blank messages. Each command getter
 * builds a new RelayCommand; the commands save and import config, start or stop the socket server,
 * and open or close three HandyControl dialogs whose Dialog fields show whether each is open.
 */
using HandyControl.Controls;
using HandyControl.Tools;
using HandyControl.Tools.Extension;
using log4net;
using Newtonsoft.Json;
using RenroTec.Controls;
using RenroTec.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Window = System.Windows.Window;

namespace RenroTec.Entity
{
    /// <summary>
    /// State lives in ViewModelBase's GetValue and SetValue store; because command getters create a
    /// new RelayCommand on every read, no command object is shared between two reads.
    /// </summary>
    public  class MainViewModel : ViewModelBase
    {
        #region Properties
        public double ScreenWidth
        {
            get { return GetValue<double>(() => ScreenWidth); }
            set { SetValue(() => ScreenWidth, value); }
        }
        public double ScreenHeight
        {
            get { return GetValue<double>(() => ScreenHeight); }
            set { SetValue(() => ScreenHeight, value); }
        }

        /// <summary>
        /// 日志目录大小
        /// </summary>
        public string LogFolderSize
        {
            get { return GetValue<string>(() => LogFolderSize); }
            set { SetValue(() => LogFolderSize, value); }
        }
        /// <summary>
        /// 是否展示辅助标尺
        /// </summary>
        public bool ShowAnotherRuler
        {
            get { return GetValue<bool>(() => ShowAnotherRuler); }
            set { SetValue(() => ShowAnotherRuler, value); }
        }

        /// <summary>
        /// 展示虚拟窗口编辑器
        /// </summary>
        public bool ShowWindowsEditor
        {
            get { return GetValue<bool>(() => ShowWindowsEditor); }
            set { SetValue(() => ShowWindowsEditor, value); }
        }

        /// <summary>
        /// Kept in step with ShowWindowsEditor by the show and hide commands: GridLength.Auto while
        /// shown and a zero width while hidden.
        /// </summary>
        public GridLength WindowsEditorWidth
        {
            get { return GetValue<GridLength>(() => WindowsEditorWidth); }
            set { SetValue(() => WindowsEditorWidth, value); }
        }
        /// <summary>
        /// Comes from SocketManager.Start's return value when starting, so a failed start leaves it
        /// false; stopping sets it false without asking SocketManager.
        /// </summary>
        public bool SocketRunning
        {
            get => GetValue<bool>(() => SocketRunning);
            set => SetValue(() => SocketRunning, value);
        }
        #endregion

        #region Commands
        /// <summary>
        /// 打开虚拟窗口编辑器
        /// </summary>
        public ICommand ShowWindowEditorCommand
        {
            get
            {
                // Sets the visibility flag and the column width together, so the editor column
                // sizes itself to its content when it appears.
                return new RelayCommand((sender) =>
                {
                    ShowWindowsEditor = true;
                    WindowsEditorWidth = GridLength.Auto;
                });
            }
        }

        /// <summary>
        /// 关闭虚拟窗口编辑器
        /// </summary>
        public ICommand HideWindowEditorCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    ShowWindowsEditor = false;
                    WindowsEditorWidth = new GridLength(0);
                });
            }
        }

        /// <summary>
        /// 配置文件另存
        /// </summary>
        public ICommand SaveConfigAsCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    // The WinForms dialog is disposed by the using block; cancelling it leaves
                    // everything unchanged and shows no message.
                    using (var sfd = new System.Windows.Forms.SaveFileDialog())
                    {
                        sfd.Title = "配置文件另存为";
                        // Proposes the standard config file name, so saving in place of the
                        // default file keeps the name ConfigUtils expects.
                        sfd.FileName = ConfigUtils.SYNCSCREEN_V3_FILE;
                        sfd.Filter = "配置文件(*.json)|*.json";
                        if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // TrySaveConfigFile reports only success or failure here; the failure
                            // message points the user to the log for details.
                            if (ConfigUtils.TrySaveConfigFile(sfd.FileName, Config))
                            {
                                Growl.Success("文件已成功另存到您选的目录");
                            }
                            else
                            {
                                Growl.Error("文件保存失败，请查阅日志");
                            }
                        }
                    }
                });

            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        public ICommand SaveConfigCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    // ConfigUtils.SaveConfig picks the target location itself; its boolean result
                    // only chooses which notification appears.
                    if (ConfigUtils.SaveConfig(Config))
                    {
                        Growl.Success("配置文件已保存成功");
                    }
                    else
                    {
                        Growl.Error("文件保存失败，请查阅日志");
                    }
                });
            }
        }

        /// <summary>
        /// 导入配置文件
        /// </summary>
        public ICommand ImportConfigCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    using (var ofd = new System.Windows.Forms.OpenFileDialog())
                    {
                        ofd.Title = "请选择一个配置文件";
                        ofd.Filter = "配置文件|*.json";
                        if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // A null result leaves Config unchanged and shows no message at all,
                            // unlike the success path.
                            var config = ConfigUtils.TryReadConfigFile<GeneralConfig>(ofd.FileName);
                            if (config != null)
                            {
                                Config = config;
                                Growl.Success("配置加载成功");
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 导入旧版配置
        /// </summary>
        public ICommand ImportOldConfigCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    using (var fbd = new System.Windows.Forms.FolderBrowserDialog())
                    {
                        fbd.Description = $"请选择一个包含旧版配置的文件夹,一般包含3个文件：{ConfigUtils.OLD_GENERAL_CONFIG_FILE}、{ConfigUtils.OLD_PHYSICALSCREENS_FILE}、{ConfigUtils.OLD_VIRTUALWINDOWS_FILE}";
                        if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            var folder = fbd.SelectedPath;
                            var generalPath = Path.Combine(folder, ConfigUtils.OLD_GENERAL_CONFIG_FILE);
                            var physicalPath = Path.Combine(folder, ConfigUtils.OLD_PHYSICALSCREENS_FILE);
                            var windowPath = Path.Combine(folder, ConfigUtils.OLD_VIRTUALWINDOWS_FILE);
                            // All three legacy files must exist. They are checked in a fixed
                            // order, and the first missing one is named in the error and ends the
                            // import before anything is read.
                            if (!File.Exists(generalPath))
                            {
                                Growl.Error($"需要的文件无法找到：{generalPath}");
                                return;
                            }
                            if (!File.Exists(physicalPath))
                            {
                                Growl.Error($"需要的文件无法找到：{physicalPath}");
                                return;
                            }
                            if (!File.Exists(windowPath))
                            {
                                Growl.Error($"需要的文件无法找到：{windowPath}");
                                return;
                            }
                            // The whole folder is read in one call; as with the JSON import, a
                            // null result leaves Config as it was.
                            var conf = ConfigUtils.TryReadConfigFileOldFolder(folder);
                            if(conf!=null)
                            {
                                Config = conf;
                                Growl.Success("配置加载成功");
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 打开Socket设置对话框
        /// </summary>
        public ICommand SocketDialogOpenCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    // An existing dialog is shown again and re-bound instead of being created
                    // anew; only the close command clears the reference.
                    if (SocketEditorDialog != null)
                    {
                        SocketEditorDialog.Show();
                        SocketEditorDialog.DataContext = this;
                        return;
                    }
                    // DataContext is set to this view model, so bindings inside SocketEditor reach
                    // Config and the commands here.
                    SocketEditorDialog = Dialog.Show<SocketEditor>();
                    SocketEditorDialog.DataContext = this;
                });
            }
        }
        /// <summary>
        /// Non-null while the socket editor was opened and not yet closed through these commands.
        /// </summary>
        HandyControl.Controls.Dialog SocketEditorDialog;
        /// <summary>
        /// 关闭Socket设置对话框
        /// </summary>
        public ICommand SocketDialogCloseCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    if (SocketEditorDialog != null)
                    {
                        SocketEditorDialog.Close();
                        SocketEditorDialog = null;
                    }
                });
            }
        }

        /// <summary>
        /// 打开当前隐藏的窗口对话框
        /// </summary>
        public ICommand HiddenWindowDialogOpenCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    if (HiddenWindowDialog != null)
                    {
                        HiddenWindowDialog.Show();
                        HiddenWindowDialog.DataContext = this;
                        return;
                    }
                    HiddenWindowDialog = Dialog.Show<DisabledWindows>();
                    HiddenWindowDialog.DataContext = this;
                });
            }
        }
        /// <summary>
        /// 关闭当前隐藏的窗口对话框
        /// </summary>
        public ICommand HiddenWindowDialogCloseCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    if (HiddenWindowDialog != null)
                    {
                        HiddenWindowDialog.Close();
                        HiddenWindowDialog = null;
                    }
                });
            }
        }
        /// <summary>
        /// 启动或停止Socket服务
        /// </summary>
        public ICommand SocketCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    // The command parameter decides the action, and a null parameter does nothing.
                    // Convert.ToBoolean accepts a bool or text such as "True" or "False"; other
                    // text throws FormatException.
                    if (sender != null)
                    {
                        if (Convert.ToBoolean(sender))
                        {
                            // Uses the IP and port from the current Config, so edits made in the
                            // socket editor take effect the next time the server starts.
                            SocketRunning = SocketManager.Start(Config.SocketIP, Config.SocketPort);
                            if (SocketRunning)
                            {
                                Growl.Success($"Socket服务正常启动({Config.SocketIP}:{Config.SocketPort})");
                            }
                            else
                            {
                                Growl.Error($"Socket服务启动失败了，请检查日志");
                            }
                        }
                        else
                        {
                            // Stopping always reports success; SocketRunning is cleared without
                            // checking the result of Stop.
                            SocketManager.Stop();
                            SocketRunning = false;
                            Growl.Info("Socket服务已停止");
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 开始调试socket数据功能
        /// 据此功能，可抓取socket收到的回车换行符等控制字符指令
        /// </summary>
        public ICommand SocketLogDialogOpenCommand 
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    // The same reuse pattern as the socket editor. This field also decides whether
                    // incoming socket events are recorded in SocketLogs.
                    if (SocketLogDialog != null)
                    {
                        SocketLogDialog.Show();
                        SocketLogDialog.DataContext = this;
                        return;
                    }
                    SocketLogDialog = Dialog.Show<SocketLogs>();
                    SocketLogDialog.DataContext = this;
                });
            }
        }

        /// <summary>
        /// 结束调试socket数据功能
        /// </summary>
        public ICommand SocketLogDialogCloseCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    if (SocketLogDialog != null)
                    {
                        SocketLogDialog.Close();
                        SocketLogDialog = null;
                    }
                });
            }
        }
        /// <summary>
        /// 打开第三方报屏工具
        /// </summary>
        public ICommand SocketTestToolCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    // The test tool is looked up only under the 32-bit Program Files folder; its
                    // folder is passed to the process as one quoted argument.
                    string programFilesX86 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);
                    string testToolFolder = Path.Combine(programFilesX86, @"QueuingSystem\Clients\LedTester");
                    string testToolPath = Path.Combine(testToolFolder, "LedTester.exe");
                    if (File.Exists(testToolPath))
                    {
                        // Process.Start gets the executable path and the quoted folder as its
                        // argument string, so spaces in the folder path stay in one argument.
                        Process.Start(testToolPath, $"\"{testToolFolder}\"");
                    }
                    else
                    {
                        Growl.Error("您似乎没有安装Led发屏测试软件，请下载安装后重试");
                    }
                });
            }
        }
        /// <summary>
        /// Rebuilds the window list and the message queue through RefreshWindowList.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    RefreshWindowList();
                });
            }
        }
        /// <summary>
        /// 打开配置文件目录
        /// </summary>
        public ICommand OpenConfigFolderCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    var path = ConfigUtils.ConfigPath;
                    // Explorer opens the folder that ConfigUtils reports as the config location.
                    Process.Start("Explorer.exe", path);
                });
            }
        }
        /// <summary>
        /// 打开日志目录
        /// </summary>
        public ICommand OpenLogsFolderCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    var path = ConfigUtils.LogsPath;
                    Process.Start("Explorer.exe", path);
                });
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        public ICommand ExitCommand
        {
            get
            {
                return new RelayCommand((sender) =>
                {
                    // Dispatcher.Invoke runs the whole exit dialog on the UI thread and waits for
                    // it, so the message boxes are shown from the UI thread even when the command
                    // is executed elsewhere.
                    Application.Current.Dispatcher.Invoke(() => {

                        // Reads the saved config again and compares it with the in-memory one, so
                        // the save prompt appears only when ConfigUtils.IsSame finds a difference.
                        var config = ConfigUtils.ReadConfig();
                        if (!ConfigUtils.IsSame(Config, config))
                        {
                            if (HandyControl.Controls.MessageBox.Show("您的配置已经修改，需要保存吗？", "保存确认", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
                            {
                                // Goes through SaveConfigCommand, so its success or failure
                                // notification appears before the exit confirmation.
                                SaveConfigCommand.Execute(null);
                            }
                        }
                        // The editor is hidden while the exit confirmation is shown, and its
                        // previous state is restored if the user cancels.
                        var show = ShowWindowsEditor;
                        ShowWindowsEditor = false;
                        
                        if (HandyControl.Controls.MessageBox.Show("确定要退出程序吗？", "退出确认", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                        {
                            // Environment.Exit ends the process directly rather than through
                            // Application.Shutdown; nothing after this runs when the user
                            // confirms.
                            Environment.Exit(0);
                        }
                        ShowWindowsEditor = show;
                    });
                   
                });
            }
        } 
        #endregion

        #region Ctor & Singleton
        /// <summary>
        /// Cached instance returned by Instance; the public constructor can still create other,
        /// separate instances.
        /// </summary>
        private static MainViewModel _vm;

        private ILog logger = LogManager.GetLogger(typeof(MainViewModel));

        /// <summary>
        /// The order matters: SocketLogs exists before the message handler is attached, and Config
        /// is loaded and completed before the socket auto-start reads SocketIP and SocketPort.
        /// </summary>
        public MainViewModel()
        {
            SocketLogs = new ObservableCollection<SocketEventArgs>();
            SocketManager.MessageReceived += SocketManager_MessageReceived;
            Config = ConfigUtils.LoadConfig();
            IPAddress = MachineInfoUtils.GetLocalIP();
            LogFolderSize = ConfigUtils.GrtLogFolderSize();
            // Defaults are filled in for parts a loaded config may lack, so later code can use
            // Config.IntegrateWindow.MarqueeSetting without null checks.
            if (Config.MarqueeSetting==null)
            {
                Config.MarqueeSetting = new MarqueeSetting();
            }
            if (Config.IntegrateWindow == null)
            {
                Config.IntegrateWindow = new VirtualWindow();
            }
            if (Config.IntegrateScreen == null)
            {
                Config.IntegrateScreen = new PhysicalScreen();
            }
            if (Config.IntegrateWindow.MarqueeSetting == null)
            {
                Config.IntegrateWindow.MarqueeSetting = new MarqueeSetting();
            }
            // Applied once now and again on every WorkAsIntegrateValueChanged from this Config
            // object.
            Config.resetWindowSize();
            Config.WorkAsIntegrateValueChanged += Config_WorkAsIntegrateValueChanged;
            if (Config.SocketAutoStart)
            {
                // Auto-start runs through the same command as the user's toggle, including its
                // notification and the SocketRunning update.
                SocketCommand.Execute(true);
            }
        }

        /// <summary>
        /// Each line from a queuing machine is one LedMessage in JSON. On the UI thread it is added
        /// to SocketLogs while the socket log dialog is open, and shown through AddMeassage; a line
        /// that is no such message is logged and skipped.
        /// </summary>
        private void SocketManager_MessageReceived(object sender, SocketEventArgs e)
        {
            // BeginInvoke queues the work without making the raising thread wait; if
            // Application.Current is null, the event is dropped.
            Application.Current?.Dispatcher.BeginInvoke((Action)(() =>
            {
                // Events are recorded only while the log dialog is open; IsClosed catches a dialog
                // that was closed while its reference is still held.
                if (SocketLogDialog != null && !SocketLogDialog.IsClosed)
                {
                    SocketLogs.Add(e);
                }
                LedMessage message;
                try
                {
                    // The null-coalescing throw turns a null result into an exception, so a null
                    // message and a malformed one both take the same log-and-skip path.
                    message = JsonUtils.JsonDeserialize<LedMessage>(e.Message) ?? throw new JsonException("空消息");
                }
                catch (Exception ex)
                {
                    logger.Warn($"无法解析的消息({e.Client})：{e.Message}", ex);
                    return;
                }
                // The time is taken when the UI thread processes the message, not when the socket
                // received it.
                message.ReceivedTime = DateTime.Now;
                if (message.VirtualWindow == null)
                {
                    message.VirtualWindow = Config.IntegrateWindow;
                }
                AddMeassage(message);
            }));
        }

        private void Config_WorkAsIntegrateValueChanged(object sender, EventArgs e)
        {
            Config.resetWindowSize();
        }


        /// <summary>
        /// Creates the shared instance on first call and returns the same one afterwards.
        /// </summary>
        public static MainViewModel Instance()
        {
            if (_vm == null)
                _vm = new MainViewModel();
            return _vm;
        }
        #endregion

        /// <summary>
        /// Rebuilds the message area from the grid size. For example, 3 columns × 2 rows sets
        /// WorkAsIntegrateNums to 6, creates a queue of capacity 6, fills it with 6 blank messages
        /// bound to IntegrateWindow, and copies it into ShowMessages in enumeration order.
        /// </summary>
        public void RefreshWindowList()
        {
            //初始化资源
            if (Config.VirtualWindows == null)
                Config.VirtualWindows = new ObservableCollection<VirtualWindow>();
            // VirtualWindows is only emptied here; nothing in this method adds windows back.
            Config.VirtualWindows.Clear();

            if(Config.IntegrateWindow==null)
            {
                Config.IntegrateWindow = new VirtualWindow();
            }

            if(Config.IntegrateScreen==null)
            {
                Config.IntegrateScreen = new PhysicalScreen();
            }

            
            // WorkAsIntegrateNums is recomputed from columns and rows on each refresh; AddMeassage
            // later uses it as the queue capacity.
            Config.WorkAsIntegrateNums = Config.WorkAsIntegrateColumns * Config.WorkAsIntegrateRows;
            MessageQueue = new FixSizeQueue<LedMessage>(Config.WorkAsIntegrateNums);
            for (int i = 0; i < Config.WorkAsIntegrateNums; i++)
            {
                var message = new LedMessage() { StatusText = $"" };
                message.VirtualWindow = Config.IntegrateWindow;
                MessageQueue.Enqueue(message);
            }

            ShowMessages = new ObservableCollection<LedMessage>(MessageQueue);
        }
        /// <summary>
        /// If RefreshWindowList has not run yet, a queue is created with the current
        /// WorkAsIntegrateNums as capacity before enqueueing.
        /// </summary>
        public void AddMeassage(LedMessage message)
        {
            if (MessageQueue == null)
            {
                MessageQueue = new FixSizeQueue<LedMessage>(Config.WorkAsIntegrateNums);
            }
            MessageQueue.Enqueue(message);
            // A new collection is built on every message instead of updating the bound one, and
            // Reverse puts the queue's last enumerated item first.
            ShowMessages = new ObservableCollection<LedMessage>(MessageQueue.Reverse());

        }

        /// <summary>
        /// 主配置
        /// </summary>
        public GeneralConfig Config
        {
            // Assigning a new object replaces the whole config; the constructor's default fill-ins
            // and event subscription are done only in the constructor.
            get => GetValue<GeneralConfig>(() => Config);
            set => SetValue(() => Config, value);
        }

        /// <summary>
        /// 本机IP地址
        /// </summary>
        public List<string> IPAddress
        {
            get => GetValue<List<string>>(() => IPAddress);
            set => SetValue(() => IPAddress, value);
        }

        /// <summary>
        /// 消息序列，该模式下动态存储固定的数据结构。如果反复进行大量的数据插入删除操作，并且对数据的存取操作几乎很少的话，可以考虑采用基于链表的数据结构
        /// </summary>
        public FixSizeQueue<LedMessage> MessageQueue
        {
            // Replaced in full by RefreshWindowList and created lazily by AddMeassage.
            get => GetValue<FixSizeQueue<LedMessage>>(() => MessageQueue);
            set => SetValue(() => MessageQueue, value);
        }

        /// <summary>
        /// 显示到前面的消息队列
        /// </summary>
        public ObservableCollection<LedMessage> ShowMessages
        {
            // Always a fresh copy of MessageQueue, so adding to this collection does not change
            // the queue.
            get => GetValue<ObservableCollection<LedMessage>>(() => ShowMessages);
            set => SetValue(() => ShowMessages, value);
        }

        /// <summary>
        /// Socket访问日志队列
        /// </summary>
        public ObservableCollection<SocketEventArgs> SocketLogs
        {
            // Created once in the constructor; entries are added only while the socket log dialog
            // is open.
            get => GetValue<ObservableCollection<SocketEventArgs>>(() => SocketLogs);
            set => SetValue(() => SocketLogs, value);
        }
        /// <summary>
        /// Both fields follow the same rule as SocketEditorDialog: they are non-null only between
        /// their open and close commands.
        /// </summary>
        private Dialog HiddenWindowDialog;
        private Dialog SocketLogDialog;
    }
}
