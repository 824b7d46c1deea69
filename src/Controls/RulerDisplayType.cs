/*
 * Ruler orientation; Horizontal is zero and so the default value.
 */
namespace RenroTec.Controls
{
    public enum RulerDisplayType
    {
        Horizontal,
        Vertical,
    }
}
