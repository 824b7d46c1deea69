using RenroTec.Utils;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace RenroTec.Tests
{
    /// <summary>
    /// SocketManager is static, so each test attaches its handler here and Dispose detaches it and
    /// stops listening before the next test.
    /// </summary>
    public class SocketManagerTests : IDisposable
    {
        /// <summary>
        /// Lets the test thread wait, with a timeout, for events raised elsewhere.
        /// </summary>
        private readonly BlockingCollection<SocketEventArgs> received = new BlockingCollection<SocketEventArgs>();
        private readonly int port = FreePort();

        public SocketManagerTests()
        {
            SocketManager.MessageReceived += OnReceived;
        }

        public void Dispose()
        {
            SocketManager.MessageReceived -= OnReceived;
            SocketManager.Stop();
        }

        private void OnReceived(object sender, SocketEventArgs e)
        {
            received.Add(e);
        }

        /// <summary>
        /// Port 0 makes the OS choose a free port, released before use, so another process could
        /// take it first.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private SocketEventArgs Next()
        {
            // The timeout turns a missing line into a failure instead of a hang.
            Assert.True(received.TryTake(out var e, TimeSpan.FromSeconds(5)), "no line arrived");
            return e;
        }

        [Fact]
        public void LinesArriveAsEventsWithTheirTextAndClient()
        {
            Assert.True(SocketManager.Start("127.0.0.1", port));
            using var client = new TcpClient(AddressFamily.InterNetwork);
            client.Connect(IPAddress.Loopback, port);
            var stream = client.GetStream();

            // One line in two pieces, cut inside the three bytes of 请.
            var call = Encoding.UTF8.GetBytes("{\"BizText\":\"请A001号\"}\r\n");
            // 13 bytes are the 12 of {"BizText":" plus the first of 请's three.
            stream.Write(call, 0, 13);
            // The pause makes separate reads of the two pieces likely.
            Thread.Sleep(100);
            stream.Write(call, 13, call.Length - 13);
            // Two lines in one write.
            stream.Write(Encoding.UTF8.GetBytes("A\nB\n"));

            var first = Next();
            // The split bytes are rejoined before decoding, and \r\n is removed.
            Assert.Equal("{\"BizText\":\"请A001号\"}", first.Message);
            // The server reports the client's own local endpoint.
            Assert.Equal(client.Client.LocalEndPoint.ToString(), first.Client);
            Assert.Equal("A", Next().Message);
            Assert.Equal("B", Next().Message);
        }

        [Fact]
        public void StartFailsWhereItCannotListenAndWorksAgainAfterStop()
        {
            var other = new TcpListener(IPAddress.Loopback, port);
            other.Start();
            try
            {
                Assert.False(SocketManager.Start("127.0.0.1", port));
            }
            finally
            {
                other.Stop();
            }
            // An unparsable address yields false, not an exception.
            Assert.False(SocketManager.Start("not an address", port));

            Assert.True(SocketManager.Start("127.0.0.1", port));
            // Start while running stops the old listener first.
            Assert.True(SocketManager.Start("127.0.0.1", port));
            SocketManager.Stop();
            Assert.True(SocketManager.Start("127.0.0.1", port));
        }

        [Fact]
        public void StopClosesTheOpenConnections()
        {
            Assert.True(SocketManager.Start("127.0.0.1", port));
            using var client = new TcpClient(AddressFamily.InterNetwork);
            client.Connect(IPAddress.Loopback, port);
            client.GetStream().Write(Encoding.UTF8.GetBytes("hello\n"));
            Assert.Equal("hello", Next().Message);

            SocketManager.Stop();
            // Read returning 0 means the server closed the connection; the timeout stops a hang
            // otherwise.
            client.ReceiveTimeout = 5000;
            Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
        }
    }
}
