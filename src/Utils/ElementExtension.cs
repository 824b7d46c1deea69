/*
 * Renders a WPF element into a bitmap at the display's actual DPI, and cuts rectangles out of
 * bitmaps. ToBitmap passes the element's ActualWidth and ActualHeight, in device-independent
 * units, to CreateBitmapFromVisual. That method turns them into a pixel-sized RenderTargetBitmap
 * using DeviceHelper's DPI for each axis.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Imaging;

namespace RenroTec.Utils
{
    public static class ElementExtension
    {
        /// <summary>
        /// Any exception during rendering is written to Trace and turned into a null result, so
        /// callers must check for null.
        /// </summary>
        public static BitmapSource ToBitmap(this FrameworkElement visualToRender, bool undoTransformation = false)
        {
            try
            {
                var width = visualToRender.ActualWidth;
                var height = visualToRender.ActualHeight;
                return CreateBitmapFromVisual(width, height, visualToRender, undoTransformation);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
            return null;
        }

        static BitmapSource CreateBitmapFromVisual(double width, double height,
  System.Windows.Media.Visual visualToRender, bool undoTransformation)
        {
            if (visualToRender == null)
            {
                return null;
            }
            // The pixel size is the DIP size scaled by DPI / 96. Fractional sizes round up, so at
            // 96 DPI 100.2 x 50.7 becomes a 101 x 51 pixel target and no edge is clipped.
            var dpiX = DeviceHelper.PixelsPerInch(System.Windows.Controls.Orientation.Horizontal);
            var dpiY = DeviceHelper.PixelsPerInch(System.Windows.Controls.Orientation.Vertical);
            var blob = new RenderTargetBitmap(
               (int)Math.Ceiling(width * dpiX / 96), (int)Math.Ceiling(height * dpiY / 96),
                dpiX,
                dpiY,
              System.Windows.Media.PixelFormats.Pbgra32);
            // Instead of rendering the element itself, this paints it through a VisualBrush into a
            // width-by-height rectangle at the origin of a new DrawingVisual, then renders that
            // visual.
            if (undoTransformation)
            {
                var dv = new System.Windows.Media.DrawingVisual();
                using (var dc = dv.RenderOpen())
                {
                    var vb = new System.Windows.Media.VisualBrush(visualToRender);
                    dc.DrawRectangle(vb, null, new System.Windows.Rect(new System.Windows.Point(), new System.Windows.Size(width, height)));
                }
                blob.Render(dv);
            }
            else
            {
                blob.Render(visualToRender);
            }

            return blob;
        }

        /// <summary>
        /// Rect values are rounded with Convert.ToInt32, which rounds halves to even: an X of 2.5
        /// becomes 2 and 3.5 becomes 4. The rectangle is taken in the source bitmap's pixels.
        /// </summary>
        public static CroppedBitmap Crop(this BitmapSource source, System.Windows.Rect rect)
        {
            return new CroppedBitmap(source, new System.Windows.Int32Rect(Convert.ToInt32(rect.X), Convert.ToInt32(rect.Y), Convert.ToInt32(rect.Width), Convert.ToInt32(rect.Height)));
        }
    }
}
