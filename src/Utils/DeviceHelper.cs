/*
 * Returns the display's pixels per inch along one axis, read through GetDeviceCaps on a display
 * device context. It falls back to 96 when no context could be created, and the using block
 * deletes the context afterwards.
 */
using System.Windows.Controls;

namespace RenroTec.Utils
{
    class DeviceHelper
    {
        public static int PixelsPerInch(Orientation orientation)
        {
            int capsIndex = (orientation == Orientation.Horizontal)
                ? 88/*LOGPIXELSX*/ : 90/*LOGPIXELSY*/;

            using (var hdc = UnsafeNativeMethods.CreateDC("DISPLAY"))
            {
                return hdc.IsInvalid ? 96 : UnsafeNativeMethods.GetDeviceCaps(hdc, capsIndex);
            }
        }
    }
}
