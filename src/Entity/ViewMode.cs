/*
 * Two view modes, Normal and Marquee, with fixed values 0 and 1.
 */
namespace RenroTec.Entity
{
    public enum ViewMode
    {
        Normal = 0,
        Marquee = 1,
    }
}
