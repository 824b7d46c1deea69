/*
 * Defines the view-model for a queuing-machine window panel, built on VirtualWindowBlock so it
 * inherits colors, font, text and border settings. The obsolete VirtualWindowOld lays out four
 * fixed sub-blocks inside a 200×64 panel. VirtualWindow keeps only the panel-level defaults and
 * adds a marquee setting. In both, setting Index rewrites Name, and VirtualWindow copies and
 * fingerprints itself through the JSON serialization in JsonUtils.
 */
namespace RenroTec
{
    using Newtonsoft.Json;
    using RenroTec.Entity;
    using RenroTec.Utils;
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// 已废弃
    /// </summary>
    [Obsolete]
    public class VirtualWindowOld : VirtualWindowBlock
    {
        /// <summary>
        /// The base parameterless constructor runs first and sets the font, a transparent
        /// background and empty text; this body then replaces the size, colors and text with panel
        /// defaults.
        /// </summary>
        public VirtualWindowOld()
        {
            this.Enabled = true;

            //默认值================================
            this.Size = new Size(200, 64);
            this.BackColor = Colors.DarkGray;
            this.FrontColor = Colors.White;
            this.ShowText = string.Empty;

            // The sub-blocks tile the 200×64 panel: the 40×40 id block at (0,0) plus the 160-wide
            // business block at (40,0) fill the width of 200, and the status block at y=40 with
            // height 24 fills the remaining 64 − 40 rows.
            this.WindowIdBlock = new VirtualWindowBlock(0, 0, 40, 40)
            {
                //标签数据模板 开始
                Enabled = true,
                FrontColor = (Color)ColorConverter.ConvertFromString("#FFFF00"),
                Align = HorizontalAlignment.Center,
                BorderColor = Colors.Red,
                BorderThickness = 1,
                BorderRound = 20,
                FontSize = 20,
                ShowText = "1",
            };

            this.WindowBusinessBlock = new VirtualWindowBlock(40, 0, 160, 40)
            {
                //业务数据模板 开始
                Enabled = true,
                FrontColor = (Color)ColorConverter.ConvertFromString("#FF0000"),
                FontSize = 20,
                ShowText = "新窗口",
            };

            // Uses exactly the same rectangle as WindowBusinessBlock and starts disabled, so the
            // two overlap and only their Enabled flags tell them apart.
            this.WindowBusinessBlock2 = new VirtualWindowBlock(40, 0, 160, 40)
            {
                //业务数据模板 开始
                Enabled = false,
                FrontColor = (Color)ColorConverter.ConvertFromString("#FFFFFF"),
                FontSize = 20,
                ShowText = "欢迎光临",
            };

            // Built with the parameterless constructor, so Size and Location are assigned in the
            // initializer instead of through the four-integer overload.
            this.WindowStatusBlock = new VirtualWindowBlock
            {
                //业务数据模板 开始
                Enabled = true,
                Size = new Size(200, 24),
                Location = new Point(40, 40),
                FrontColor = (Color)ColorConverter.ConvertFromString("#FFFFFF"),
                FontSize = 12,
                ShowText = "示例文本",
            };

            this.Location = new Point(0, 0);
        }

        /// <summary>
        /// 到达时间
        /// </summary>
        public DateTime ReceiveTime
        {
            get => GetValue(() => ReceiveTime);
            set => SetValue(() => ReceiveTime, value);
        }

        /// <summary>
        /// 排队机连接序号
        /// </summary>
        public int Index
        {
            get => this.GetValue(() => Index);
            set
            {
                SetValue(() => Index, value);
                // Name follows Index, e.g. Index 2 gives 窗口(屏序号:2).
                this.Name = $"窗口(屏序号:{this.Index})";
            }
        }

        /// <summary>
        /// 是否空闲（没有叫号的标记）
        /// </summary>
        public bool IsFloat
        {
            get => GetValue(() => IsFloat);
            set => SetValue(() => IsFloat, value);
        }

        /// <summary>
        /// 是否最新的窗口
        /// </summary>
        public bool IsLatest
        {
            get => GetValue(() => IsLatest);
            set => SetValue(() => IsLatest, value);
        }

        /// <summary>
        /// 是否只显示排队等候的数据
        /// </summary>
        public bool ShowBizOnlyWaiting
        {
            get => GetValue(() => ShowBizOnlyWaiting);
            set => SetValue(() => ShowBizOnlyWaiting, value);
        }

        /// <summary>
        /// 窗口名称
        /// </summary>
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        /// <summary>
        /// 窗口编号数据块
        /// </summary>
        public VirtualWindowBlock WindowIdBlock
        {
            get => this.GetValue(() => WindowIdBlock);
            set => this.SetValue(() => WindowIdBlock, value);
        }

        /// <summary>
        /// 业务数据块
        /// </summary>
        public VirtualWindowBlock WindowBusinessBlock
        {
            get => this.GetValue(() => WindowBusinessBlock);
            set => this.SetValue(() => WindowBusinessBlock, value);
        }

        /// <summary>
        /// 业务欢迎数据块
        /// </summary>
        public VirtualWindowBlock WindowBusinessBlock2
        {
            get => this.GetValue(() => WindowBusinessBlock2);
            set => this.SetValue(() => WindowBusinessBlock2, value);
        }

        /// <summary>
        /// 状态数据块
        /// </summary>
        public VirtualWindowBlock WindowStatusBlock { get; set; }

        /// <summary>
        /// 位置
        /// </summary>
        public Point Location
        {
            // This redeclaration hides VirtualWindowBlock.Location, so code that holds the object
            // as a VirtualWindowBlock reads and writes the base property instead.
            get => GetValue(() => Location);
            set => SetValue(() => Location, value);
        }
    }

    /// <summary>
    /// 排队机虚拟窗口界面块(逻辑窗口界面块)
    /// </summary>
    public class VirtualWindow : VirtualWindowBlock
    {
        /// <summary>
        /// Same panel defaults as the obsolete class but without sub-blocks; MarqueeSetting is not
        /// assigned here.
        /// </summary>
        public VirtualWindow()
        {
            this.Enabled = true;

            //默认值================================
            this.Size = new Size(200, 64);
            this.BackColor = Colors.DarkGray;
            this.FrontColor = Colors.White;
            this.ShowText = string.Empty;

            this.Location = new Point(0, 0);

        }

        #region 公共属性

        /// <summary>
        /// 到达时间
        /// </summary>
        public DateTime ReceiveTime
        {
            get => GetValue(() => ReceiveTime);
            set => SetValue(() => ReceiveTime, value);
        }

        /// <summary>
        /// 排队机连接序号
        /// </summary>
        public int Index
        {
            get => this.GetValue(() => Index);
            set
            {
                SetValue(() => Index, value);
                // Setting Index overwrites Name. Since Name is serialized too, a clone keeps a
                // hand-set Name only if Json.NET reads Name after Index.
                this.Name = $"窗口(屏序号:{this.Index})";
            }
        }

        /// <summary>
        /// 是否空闲（没有叫号的标记）
        /// </summary>
        public bool IsFloat
        {
            get => GetValue(() => IsFloat);
            set => SetValue(() => IsFloat, value);
        }

        /// <summary>
        /// 是否最新的窗口
        /// </summary>
        public bool IsLatest
        {
            get => GetValue(() => IsLatest);
            set => SetValue(() => IsLatest, value);
        }

        /// <summary>
        /// 是否只显示排队等候的数据
        /// </summary>
        public bool ShowBizOnlyWaiting
        {
            get => GetValue(() => ShowBizOnlyWaiting);
            set => SetValue(() => ShowBizOnlyWaiting, value);
        }

        /// <summary>
        /// 窗口名称
        /// </summary>
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        /// <summary>
        /// 滚动摩天轮配置
        /// </summary>
        public MarqueeSetting MarqueeSetting
        {
            get => this.GetValue(() => MarqueeSetting);
            set => this.SetValue(() => MarqueeSetting, value);
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 位置
        /// </summary>
        [JsonProperty]
        public Point Location
        {
            // Hides VirtualWindowBlock.Location in the same way as in VirtualWindowOld; a
            // reference typed as the base class sees the base property.
            get => GetValue(() => Location);
            set => SetValue(() => Location, value);
        }

        public VirtualWindow Clone()
        {
            // In the JSON round trip Message, which is JsonIgnore in the base, is lost. Null
            // properties are dropped and come back with constructor defaults, e.g. a null ShowText
            // returns as an empty string.
            var str = JsonUtils.JsonSerializer(this);
            return JsonUtils.JsonDeserialize<VirtualWindow>(str);
        }

        public string Hash()
        {
            // The hash covers every serialized property, ReceiveTime included, so a new arrival
            // time alone changes it, while a change to Message does not.
            return EncryptUtils.ComputeMd5(JsonUtils.JsonSerializer(this), true);
        }

        #endregion
    }

}
