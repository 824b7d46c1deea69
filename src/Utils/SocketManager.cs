using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RenroTec.Utils
{
    /// <summary>
    /// TCP service for the queuing machines: any number of them connect, and each sends its calls
    /// as lines of UTF-8 text ended by LF or CR LF.
    /// </summary>
    public static class SocketManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(SocketManager));
        private static readonly object sync = new object();
        private static readonly List<TcpClient> clients = new List<TcpClient>();
        private static TcpListener listener;

        /// <summary>
        /// Raised on the connection's reading thread for each line received.
        /// </summary>
        public static event EventHandler<SocketEventArgs> MessageReceived;

        /// <summary>
        /// Listens on the address and port, after stopping a listener that runs already. False,
        /// with the cause logged, when it cannot listen.
        /// </summary>
        public static bool Start(string ip, int port)
        {
            Stop();
            try
            {
                var server = new TcpListener(IPAddress.Parse(ip), port);
                server.Start();
                lock (sync)
                {
                    listener = server;
                }
                new Thread(() => Accept(server)) { IsBackground = true }.Start();
                logger.Info($"Socket服务已启动 {ip}:{port}");
                return true;
            }
            catch (Exception ex)
            {
                logger.Error($"Socket服务启动失败 {ip}:{port}", ex);
                return false;
            }
        }

        /// <summary>
        /// Stops listening and closes the open connections.
        /// </summary>
        public static void Stop()
        {
            lock (sync)
            {
                listener?.Stop();
                listener = null;
                foreach (var client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        private static void Accept(TcpListener server)
        {
            try
            {
                while (true)
                {
                    var client = server.AcceptTcpClient();
                    lock (sync)
                    {
                        if (listener != server)
                        {
                            client.Close();
                            return;
                        }
                        clients.Add(client);
                    }
                    new Thread(() => Read(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception ex)
            {
                // Stop() ends this loop by stopping the listener; any other cause is logged.
                lock (sync)
                {
                    if (listener == server)
                    {
                        logger.Error("Socket监听异常", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Bytes are gathered up to each LF before they are decoded, so a line or a character that
        /// arrives in several pieces is read whole.
        /// </summary>
        private static void Read(TcpClient client)
        {
            string endpoint = client.Client.RemoteEndPoint.ToString();
            var line = new MemoryStream();
            var buffer = new byte[4096];
            try
            {
                var stream = client.GetStream();
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (buffer[i] != '\n')
                        {
                            line.WriteByte(buffer[i]);
                            continue;
                        }
                        var text = Encoding.UTF8.GetString(line.GetBuffer(), 0, (int)line.Length);
                        line.SetLength(0);
                        MessageReceived?.Invoke(null, new SocketEventArgs(endpoint, text.EndsWith("\r", StringComparison.Ordinal) ? text.Substring(0, text.Length - 1) : text));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn($"连接已断开 {endpoint}", ex);
            }
            finally
            {
                lock (sync)
                {
                    clients.Remove(client);
                }
                client.Close();
            }
        }
    }
}
