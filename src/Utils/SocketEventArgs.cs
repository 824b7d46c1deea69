using System;

namespace RenroTec.Utils
{
    /// <summary>
    /// One line received from a queuing machine.
    /// </summary>
    public class SocketEventArgs : EventArgs
    {
        public SocketEventArgs(string client, string message)
        {
            Time = DateTime.Now;
            Client = client;
            Message = message;
        }

        /// <summary>
        /// 到达时间
        /// </summary>
        public DateTime Time { get; }

        /// <summary>
        /// 发送方地址和端口
        /// </summary>
        public string Client { get; }

        /// <summary>
        /// 收到的一行文本，不含行尾
        /// </summary>
        public string Message { get; }
    }
}
