// Stand-in for HandyControl: event data that carries one value.
namespace HandyControl.Data
{
    using System;

    public class FunctionEventArgs<T> : EventArgs
    {
        public FunctionEventArgs(T info)
        {
            Info = info;
        }

        public T Info { get; }
    }
}
