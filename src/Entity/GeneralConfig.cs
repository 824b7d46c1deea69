/*
 * Holds the application settings as change-notifying properties stored through ViewModelBase's
 * GetValue and SetValue. It also derives InternalSize, the pixel size of a grid of cells laid over
 * IntegrateScreen. Setting WorkAsIntegrateNums, WorkAsIntegrateRows or WorkAsIntegrateColumns
 * recomputes InternalSize through resetWindowSize, and setting the count also raises
 * WorkAsIntegrateValueChanged afterwards. Clone copies the object through a JSON round trip, so
 * the two JsonIgnore collections are not carried over and the copy holds the empty ones its
 * constructor creates.
 */
using Newtonsoft.Json;
using RenroTec.Utils;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace RenroTec.Entity
{
    [Serializable]
    public class GeneralConfig : ViewModelBase
    {
        public string SocketIP
        {
            get => GetValue(() => SocketIP);
            set => SetValue(() => SocketIP, value);
        }
        public int SocketPort
        {
            get => GetValue(() => SocketPort); set => SetValue(() => SocketPort, value);
        }
        public bool SocketAutoStart
        {
            get => GetValue(() => SocketAutoStart);
            set => SetValue(() => SocketAutoStart, value);
        }

        public bool UseMirror
        {
            get => GetValue(() => UseMirror);
            set => SetValue(() => UseMirror, value);
        }

        public MarqueeSetting MarqueeSetting
        {
            get => GetValue(() => MarqueeSetting);
            set => SetValue(() => MarqueeSetting, value);
        }

        public bool WorkAsIntegrateMode
        {
            get => GetValue(() => WorkAsIntegrateMode);
            set => SetValue(() => WorkAsIntegrateMode, value);
        }

        /// <summary>
        /// Number of items to lay out. It may exceed rows times columns, in which case
        /// resetWindowSize grows the grid along the marquee orientation.
        /// </summary>
        public int WorkAsIntegrateNums
        {
            get => GetValue(() => WorkAsIntegrateNums);
            set
            {
                SetValue(() => WorkAsIntegrateNums, value);
                resetWindowSize();
                // Raised after resetWindowSize, so handlers read the updated InternalSize; the
                // event arguments are null.
                WorkAsIntegrateValueChanged?.Invoke(this, null);
            }
        }

        public int WorkAsIntegrateRows
        {
            get => GetValue(() => WorkAsIntegrateRows);
            set
            {
                SetValue(() => WorkAsIntegrateRows, value);
                resetWindowSize();
            }
        }

        public int WorkAsIntegrateColumns
        {
            get => GetValue(() => WorkAsIntegrateColumns);
            set
            {
                SetValue(() => WorkAsIntegrateColumns, value);
                resetWindowSize();
            }
        }

        public event EventHandler<EventArgs> WorkAsIntegrateValueChanged;

        /// <summary>
        /// Does nothing unless both IntegrateWindow and IntegrateScreen are set, and then
        /// InternalSize keeps its old value. The cell size is the screen size split by the column
        /// and row counts, and a zero count keeps the full screen dimension. For example, a
        /// 1920x1080 screen with 2 columns and 1 row gives 960x1080 cells.
        /// </summary>
        public void resetWindowSize()
        {
            if (IntegrateWindow != null && IntegrateScreen != null)
            {
                var width = WorkAsIntegrateColumns == 0 ? IntegrateScreen.Size.Width : IntegrateScreen.Size.Width / WorkAsIntegrateColumns;
                var height = WorkAsIntegrateRows == 0 ? IntegrateScreen.Size.Height : IntegrateScreen.Size.Height / WorkAsIntegrateRows;
                // With more items than grid cells, the grid grows along the marquee direction.
                // Horizontal with 5 items and 1 row gives columns = ceil(5/1) = 5 and a size of
                // 4800x1080. Vertical with 5 items and 2 columns gives rows = ceil(5/2) = 3 and a
                // size of 1920x3240.
                if (WorkAsIntegrateNums > WorkAsIntegrateColumns * WorkAsIntegrateRows && MarqueeSetting != null)
                {
                    if (MarqueeSetting.Orientation == Orientation.Horizontal)
                    {
                        // A row count of zero or less counts as one here, so the division by rows
                        // stays defined.
                        double rows = WorkAsIntegrateRows <= 0 ? 1 : WorkAsIntegrateRows;
                        double columns = Math.Ceiling((double)WorkAsIntegrateNums / rows);
                        InternalSize = new Size(width * columns, height * rows);
                    }
                    else
                    {
                        double columns = WorkAsIntegrateColumns <= 0 ? 1 : WorkAsIntegrateColumns;
                        double rows = Math.Ceiling((double)WorkAsIntegrateNums / columns);
                        InternalSize = new Size(width * columns, height * rows);
                    }
                }
                else
                {
                    // Every item fits in the grid, so the size is the cell size times the grid;
                    // 960x1080 cells in 2 columns and 1 row give 1920x1080.
                    InternalSize = new Size(width * WorkAsIntegrateColumns, height * WorkAsIntegrateRows);
                }
            }
        }

        public Size InternalSize
        {
            get => GetValue(() => InternalSize);
            set => SetValue(() => InternalSize, value);
        }

        public Orientation WorkAsIntegrateDirect
        {
            get => GetValue(() => WorkAsIntegrateDirect);
            set => SetValue(() => WorkAsIntegrateDirect, value);
        }

        public int ShowToScreen
        {
            get => GetValue(() => ShowToScreen);
            set => SetValue(() => ShowToScreen, value);
        }

        public bool ScrollAllScreen
        {
            get => GetValue(() => ScrollAllScreen);
            set => SetValue(() => ScrollAllScreen, value);
        }

        public bool ShowWrapScreen
        {
            get => GetValue(() => ShowWrapScreen);
            set => SetValue(() => ShowWrapScreen, value);
        }

        public bool RevertWindow
        {
            get => GetValue(() => RevertWindow);
            set => SetValue(() => RevertWindow, value);
        }
        public bool RevertScreen
        {
            get => GetValue(() => RevertScreen);
            set => SetValue(() => RevertScreen, value);
        }
        public PhysicalScreen IntegrateScreen
        {
            get => GetValue(() => IntegrateScreen);
            set => SetValue(() => IntegrateScreen, value);
        }

        /// <summary>
        /// Left out of JSON, so both loaded configs and Clone results start with the empty
        /// collection from the constructor.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<PhysicalScreen> PhysicalScreens
        {
            get => GetValue(() => PhysicalScreens);
            set => SetValue(() => PhysicalScreens, value);
        }

        public VirtualWindow IntegrateWindow
        {
            get => GetValue(() => IntegrateWindow);
            set => SetValue(() => IntegrateWindow, value);
        }

        [JsonIgnore]
        public ObservableCollection<VirtualWindow> VirtualWindows
        {
            get => GetValue(() => VirtualWindows);
            set => SetValue(() => VirtualWindows, value);
        }



        public GeneralConfig Clone()
        {
           return JsonUtils.JsonDeserialize<GeneralConfig>(JsonUtils.JsonSerializer(this));
        }

        /// <summary>
        /// Defaults point at a local socket on port 9501 that does not start automatically. Both
        /// collections are created empty, so they are non-null right after construction.
        /// </summary>
        public GeneralConfig()
        {
            SocketIP = "127.0.0.1";
            SocketPort = 9501;
            SocketAutoStart = false;
            ShowToScreen = 0;
            RevertWindow = false;
            RevertScreen = false;
            PhysicalScreens = new ObservableCollection<PhysicalScreen>();
            VirtualWindows = new ObservableCollection<VirtualWindow>();
        }
    }
}
