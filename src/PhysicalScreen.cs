/*
 * Models one physical screen of a cluster as a view-model with position, size, background color
 * and a display name derived from its index. Copies are made by a JSON round trip, and change
 * detection uses an MD5 of the same JSON. Name and PreviousHash are left out of both.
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
    /// 屏(PhysicalScreen)
    /// </summary>
    /// <remarks>一个集群包含一个或多个独立(物理)的小屏</remarks>
    [Serializable]
    public class PhysicalScreen : ViewModelBase
    {
        public PhysicalScreen()
        {
            this.Location = new Point(0, 0);
            // The default width comes from the primary monitor's working area via Windows Forms,
            // at a fixed height of 64.
            this.Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width, 64);
            this.BackColor = Colors.Black;
        }

        /// <summary>
        /// 位置
        /// </summary>
        public Point Location
        {
            get => GetValue(() => Location);
            set => SetValue(() => Location, value);
        }

        /// <summary>
        /// 大小
        /// </summary>
        public Size Size
        {
            get => GetValue(() => Size);
            set => SetValue(() => Size, value);
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [JsonConverter(typeof(JsonColorConverter))]
        public Color BackColor
        {
            get => GetValue(() => BackColor);
            set => SetValue(() => BackColor, value);
        }

        public int Index
        {
            get => this.GetValue(() => Index);
            set
            {
                SetValue(() => Index, value);
                // Name follows Index: setting Index to 3 gives 屏幕(序号:3). Because Name is not
                // serialized, a clone rebuilds it this way when its Index is read back.
                this.Name = $"屏幕(序号:{this.Index})";
            }
        }

        /// <summary>
        /// 屏名称
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        /// <summary>
        /// 上次内容的哈希值
        /// </summary>
        [JsonIgnore]
        public string PreviousHash
        {
            get => this.GetValue(() => PreviousHash);
            set => this.SetValue(() => PreviousHash, value);
        }

        public PhysicalScreen Clone()
        {
            var str = JsonUtils.JsonSerializer(this);
            return JsonUtils.JsonDeserialize<PhysicalScreen>(str);
        }

        public string Hash()
        {
            // PreviousHash is JsonIgnore, so storing this result in it does not change the next
            // hash of an otherwise unchanged screen.
            return EncryptUtils.ComputeMd5(JsonUtils.JsonSerializer(this), true);
        }
    }

}
