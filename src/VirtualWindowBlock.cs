/*
 * Holds the display settings for one rectangular block of a window panel: geometry, font, colors,
 * border, alignment, enabled flag and the text to show. Both constructors assign the same defaults
 * and differ only in taking the rectangle from integer arguments. FontFamily is given a concrete
 * family in each, so it does not start unset. The parsed Message is marked JsonIgnore, so it never
 * reaches the clones or hashes built from the JSON of a containing window.
 */
namespace RenroTec
{
    using Newtonsoft.Json;
    using RenroTec.Entity;
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// 排队机虚拟窗口界面块(物理窗口界面块)
    /// </summary>
    [Serializable]
    public class VirtualWindowBlock : ViewModelBase
    {
        public VirtualWindowBlock()
        {
            //取消FontFamily默认值，不然会出现空指针异常
            this.Size = new Size();
            // new Size() and new Point() give a 0×0 block at the origin until a caller sizes and
            // places it.
            this.Location = new Point();
            this.BackColor = Colors.Transparent;
            this.FrontColor = Colors.White;
            
            this.Blod = false;
            this.ShowText = string.Empty;
            // Both constructors assign this family, so FontFamily starts non-null whichever
            // constructor is used.
            this.FontFamily = new FontFamily("SimSun"); // WPF字体中文名很多奇怪,因名称,
                                                                  // 一些名字辨别较低.如"黑体", 可写为"SimHei"或"simhei").若要写全名，  字体名有空格需要在字符串两边加引号
        }

        /// <summary>
        /// Integer arguments become double-based WPF values: (40, 0, 160, 40) gives Location (40,0)
        /// and Size 160×40.
        /// </summary>
        public VirtualWindowBlock(int x, int y, int width, int height)
        {
            //取消FontFamily默认值，不然会出现空指针异常
            this.Size = new Size(width, height);
            this.Location = new Point(x, y);
            this.BackColor = Colors.Transparent;
            this.FrontColor = Colors.White;

            this.Blod = false;
            this.ShowText = string.Empty;
            this.FontFamily = new FontFamily("SimSun"); // WPF字体中文名很多奇怪,因名称,
                                                                  // 一些名字辨别较低.如"黑体", 可写为"SimHei"或"simhei").若要写全名，  字体名有空格需要在字符串两边加引号

        }

        /// <summary>
        /// 字体(Family)是一个集合,包含了相同字体样式的所有格式
        /// </summary>
        [JsonProperty]
        public FontFamily FontFamily
        {
            get => GetValue(() => FontFamily);
            set => SetValue(() => FontFamily, value);
        }

        /// <summary>
        /// 字体尺寸(大小)
        /// </summary>
        [JsonProperty]
        public int FontSize
        {
            // Neither constructor assigns this, so a block starts with whatever GetValue returns
            // for an unset value until a caller sets a size.
            get => GetValue(() => FontSize);
            set => SetValue(() => FontSize, value);
        }

        /// <summary>
        /// 大小
        /// </summary>
        [JsonProperty]
        public Size Size
        {
            get => GetValue(() => Size);
            set => SetValue(() => Size, value);
        }

        /// <summary>
        /// 位置
        /// </summary>
        [JsonProperty]
        public Point Location
        {
            get => GetValue(() => Location);
            set => SetValue(() => Location, value);
        }

        /// <summary>
        /// 摩天轮滚动速度
        /// </summary>
        public double MarqueeSpeed
        {
            // Has no JsonProperty attribute, but Json.NET writes public properties by default, so
            // this and BorderMargin still take part in clones and hashes.
            get => GetValue(() => MarqueeSpeed);
            set => SetValue(() => MarqueeSpeed, value);
        }

        /// <summary>
        /// 背景边色
        /// </summary>
        [JsonProperty]
        [JsonConverter(typeof(JsonColorConverter))]
        public Color BorderColor
        {
            get => GetValue(() => BorderColor);
            set => SetValue(() => BorderColor, value);
        }


        /// <summary>
        /// 边宽
        /// </summary>
        [JsonProperty]
        public int BorderThickness
        {
            get => GetValue(() => BorderThickness);
            set => SetValue(() => BorderThickness, value);
        }

        /// <summary>
        /// 边圆角
        /// </summary>
        [JsonProperty]
        public int BorderRound
        {
            get => GetValue(() => BorderRound);
            set => SetValue(() => BorderRound, value);
        }

        /// <summary>
        /// ViewMode
        /// </summary>
        [JsonProperty]
        public ViewMode ViewMode
        {
            get => GetValue(() => ViewMode);
            set => SetValue(() => ViewMode, value);
        }

        /// <summary>
        /// 内边距，界面块内容和边界之前的间距
        /// </summary>
        [JsonProperty]
        public int BorderPadding
        {
            get => GetValue(() => BorderPadding);
            set => SetValue(() => BorderPadding, value);
        }

        /// <summary>
        /// 外边距 界面块边界和对方间距
        /// </summary>
        public int BorderMargin
        {
            get => GetValue(() => BorderMargin);
            set => SetValue(() => BorderMargin, value);
        }


        /// <summary>
        /// 背景色
        /// </summary>
        [JsonProperty]
        [JsonConverter(typeof(JsonColorConverter))]
        public Color BackColor
        {
            // Colors go through JsonColorConverter instead of Json.NET's default handling of
            // Color, both when written and when read back.
            get => GetValue(() => BackColor);
            set => SetValue(() => BackColor, value);
        }

        /// <summary>
        /// 前景色
        /// </summary>
        [JsonProperty]
        [JsonConverter(typeof(JsonColorConverter))]
        public Color FrontColor
        {
            get => GetValue(() => FrontColor);
            set => SetValue(() => FrontColor, value);
        }

        /// <summary>
        /// 是否粗体
        /// </summary>
        [JsonProperty]
        public bool Blod
        {
            get => GetValue(() => Blod);
            set => SetValue(() => Blod, value);
        }

        /// <summary>
        /// 对齐方式
        /// </summary>
        [JsonProperty]
        public HorizontalAlignment Align
        {
            get => GetValue(() => Align);
            set => SetValue(() => Align, value);
        }

        /// <summary>
        /// 显示内容文本
        /// </summary>
        [JsonProperty]
        public string ShowText
        {
            // Both constructors set an empty string, which is also what a clone gets back when the
            // source held null, since nulls are not written.
            get => GetValue(() => ShowText);
            set => SetValue(() => ShowText, value);
        }

        /// <summary>
        /// 解析后的消息
        /// </summary>
        [JsonIgnore]
        public string Message
        {
            // JsonIgnore keeps this derived text out of serialization, so updating it does not
            // change a window's hash and a clone starts without it.
            get => this.GetValue(() => Message);
            set => this.SetValue(() => Message, value);
        }

        /// <summary>
        /// 是否启用
        /// </summary>
        [JsonProperty]
        public bool Enabled
        {
            // The constructors here do not set it; the window classes turn it on, and
            // VirtualWindowOld creates its second business block with it off.
            get => this.GetValue(() => Enabled);
            set => this.SetValue(() => Enabled, value);
        }
    }
}
