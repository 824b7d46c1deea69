/*
 * Holds one virtual window's captured image as bindable properties. Source keeps the full bitmap,
 * and Snapshot is the part of it inside Viewport, cropped again each time Viewport is set. The
 * two-argument constructor copies the index, location and hash from a VirtualWindow, sets
 * ScreenKey to 0, and sets Viewport to the bitmap's full pixel rectangle. Clone copies most
 * properties into a new instance with cloned bitmaps; Screen is not copied.
 */
using Newtonsoft.Json;
using RenroTec.Utils;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace RenroTec.Entity
{
    public class VirtualWindowSnapshot : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// 窗口快照
        /// </summary>
        public BitmapSource Snapshot
        {
            get => GetValue<BitmapSource>(() => Snapshot);
            set => SetValue(() => Snapshot, value);
        }

        /// <summary>
        /// 窗口源快照
        /// </summary>
        public BitmapSource Source
        {
            get => GetValue<BitmapSource>(() => Source);
            set => SetValue(() => Source, value);
        }

        /// <summary>
        /// 快照点位
        /// </summary>
        public Point Location
        {
            get => GetValue<Point>(() => Location);
            set => SetValue(() => Location, value);
        }

        /// <summary>
        /// 对应的画布区域，裁剪
        /// </summary>
        public Rect Viewport
        {
            get => GetValue<Rect>(() => Viewport);
            set
            {
                SetValue(() => Viewport, value);
                // Source must be set before Viewport for the crop to apply; with a null Source,
                // setting Viewport sets Snapshot to null.
                Snapshot = Source?.Crop(Viewport);//实时刷新效果
            }
        }

        /// <summary>
        /// 原始尺寸
        /// </summary>
        public System.Windows.Size OriginalSize
        {
            // Filled from BitmapSource.Width and Height, which are device-independent units,
            // whereas Viewport uses pixels; for example, a 400-pixel-wide bitmap at 192 dpi gives
            // a width of 200.
            get => GetValue<Size>(() => OriginalSize);
            set => SetValue(() => OriginalSize, value);
        }



        /// <summary>
        /// 窗口序号
        /// </summary>
        public int WindowKey
        {
            get => GetValue<int>(() => WindowKey);
            set => SetValue(() => WindowKey, value);
        }

        /// <summary>
        /// 屏幕序号
        /// </summary>
        public int ScreenKey
        {
            get => GetValue<int>(() => ScreenKey);
            set => SetValue(() => ScreenKey, value);
        }

        /// <summary>
        /// 屏幕
        /// </summary>
        public PhysicalScreen Screen
        {
            get => GetValue<PhysicalScreen>(() => Screen);
            set => SetValue(() => Screen, value);
        }

        /// <summary>
        /// 哈希值
        /// </summary>
        public string Hash
        {
            get => GetValue<string>(() => Hash);
            set => SetValue(() => Hash, value);
        }

        #endregion
        #region Ctor\Clone
        public VirtualWindowSnapshot()
        {
        }

        

        /// <summary>
        /// The window must be non-null because its members are read directly; a null source leaves
        /// Viewport and OriginalSize unset.
        /// </summary>
        public VirtualWindowSnapshot(BitmapSource source, VirtualWindow window)
        {
            // When source is not null, this assignment is replaced a few steps later by the
            // Viewport setter, which stores the full-size crop of the same bitmap.
            Snapshot = source;
            Source = source;
            WindowKey = window.Index;
            ScreenKey = 0;
            Location = window.Location;
            if (source != null)
            {
                // Starting with the full pixel rectangle means the first Snapshot shows the whole
                // image.
                Viewport = new Rect(0, 0, source.PixelWidth, source.PixelHeight);
                OriginalSize = new Size(source.Width, source.Height);
            }

            // Stores the hash that window.Hash() returns at construction; later changes to the
            // window do not update it.
            Hash = window.Hash();
        }

        /// <summary>
        /// 虚拟窗口快照的克隆方法，创建一个新的虚拟窗口快照实例
        /// </summary>
        /// <returns>返回克隆后的虚拟窗口快照实例</returns>
        public VirtualWindowSnapshot Clone()
        {
            // In the initializer Source is assigned before Viewport, so the Viewport setter crops
            // the cloned Source again and overwrites the cloned Snapshot. Screen is not in the
            // initializer, so the clone does not get the original's Screen.
            return new VirtualWindowSnapshot()
            {
                Snapshot = Snapshot?.Clone(),
                Source = Source?.Clone(),
                WindowKey = WindowKey,
                ScreenKey = ScreenKey,
                Location = Location,
                Viewport = Viewport,
                OriginalSize = OriginalSize,
                Hash = Hash,
            };
        } 
        #endregion
    }
}
