/*
 * Holds a horizontal and a vertical DPI as integers.
 */
namespace RenroTec.Controls
{
    public struct Dpi
    {
        public int DpiX { get; set; }
        public int DpiY { get; set; }
    }
}
