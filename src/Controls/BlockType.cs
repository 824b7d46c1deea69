/*
 * Three block kinds with fixed integer values zero through two.
 */
namespace RenroTec.Controls
{
    public enum BlockType
    {
        WindowNumber=0,
        Business=1,//业务事件
        Status=2,//台站状态
    }
}
