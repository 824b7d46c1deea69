// Stand-in for HandyControl: the direction a running animation takes.
namespace HandyControl.Data
{
    public enum RunningDirection
    {
        Forward,
        Backward,
    }
}
