/*
 * Percent values 20 to 100, each member equal to its number.
 */
namespace RenroTec.Controls
{
    public enum LinePercent
    {
        P20 = 20,
        P30 = 30,
        P50 = 50,
        P70 = 70,
        P100 = 100
    }
}
