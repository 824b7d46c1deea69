/*
 * Ruler unit: pixels or centimetres, with pixel as the default.
 */
namespace RenroTec.Controls
{
    public enum RulerDisplayUnit
    {
        pixel,
        cm
    }
}
