// Stand-in for HandyControl: the data of NumericUpDown.ValueChanged, which the program does not read.
namespace HandyControl.Data
{
    using System;

    public class FunctionEventArgs<T> : EventArgs
    {
    }
}
