/*
 * Runs the native logging server through LoggingFootServerWrapper. The constructor starts the
 * server on a port found free, with a callback that turns each event into a FTCORE_RECEIVED_DATA
 * and queues it, and Dispose stops the server. Each client first sends a framed identity made of
 * host, process id and process name. Tests then take events from the queue through AssertEvent,
 * which checks the reason, that identity and the message. Sending to the server's clients is
 * checked by reading a frame back from the socket.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using static LoggingFoot.Domain.Service.LoggingFootServerWrapper;

namespace LoggingFoot.Tests
{
    // The native server (stubs/ft_svr) is one per process, so all its cases live in this class and
    // run one after another. Clients speak its framing: a 4-byte little-endian length, then the text.
    public class LoggingServerTests : IDisposable
    {
        private readonly BlockingCollection<FTCORE_RECEIVED_DATA> _events = new BlockingCollection<FTCORE_RECEIVED_DATA>();
        /// <summary>
        /// The delegate is kept in a field so the garbage collector cannot collect it while native
        /// code still holds the function pointer made from it.
        /// </summary>
        private readonly RECEIVED_CALLBACK_FUNC _callback;
        private readonly int _port = FreePort();

        public LoggingServerTests()
        {
            // PtrToStructure builds a managed copy from the native pointer, so the queued event
            // does not depend on memory the callback was handed.
            _callback = data => _events.Add(Marshal.PtrToStructure<FTCORE_RECEIVED_DATA>(data));
            Assert.Equal(FTCORE_RESULT.FTCORE_SUCCESS, LOGGING_StartProcess(_port, Marshal.GetFunctionPointerForDelegate(_callback)));
        }

        public void Dispose() => LOGGING_ExitProcess();

        [Fact]
        public void ClientArrivalMessageAndDepartureReachTheCallback()
        {
            const string message = "MSG\n2024-05-01T12:00:00.000001\nC:\\app\\Main.cs\nNET\nINF\nfirst line\nsecond line";
            using (TcpClient client = Connect())
            {
                // The accepted event carries the identity from Connect's first frame and an empty
                // message.
                AssertEvent(FTCORE_RESULT.FTCORE_EVT_SERVER_ACCEPTED, string.Empty);
                WriteFrame(client, message);
                AssertEvent(FTCORE_RESULT.FTCORE_EVT_SERVER_RECEIVED, message);
            }
            // Leaving the using block closes the socket, and the server reports this as
            // DETECTDISCON with the same identity.
            AssertEvent(FTCORE_RESULT.FTCORE_EVT_SERVER_DETECTDISCON, string.Empty);
        }

        [Fact]
        public void SendMessageReachesAKnownConnectionAndRefusesAnUnknownOne()
        {
            using (TcpClient client = Connect())
            {
                // The connection id from the accepted event is what LOGGING_SendMessage takes as a
                // destination.
                string id = AssertEvent(FTCORE_RESULT.FTCORE_EVT_SERVER_ACCEPTED, string.Empty).ConnectionId;

                Assert.Equal(FTCORE_RESULT.FTCORE_SUCCESS, LOGGING_SendMessage(new[] { id }, "WND\nSHOW_WINDOW"));
                Assert.Equal("WND\nSHOW_WINDOW", ReadFrame(client));
                Assert.Equal(FTCORE_RESULT.FTCORE_ERR_SERVER_DESTINATION, LOGGING_SendMessage(new[] { "no-such-id" }, "END"));
            }
        }

        [Fact]
        public void StartFailsWhenRunningAndOnAPortInUse()
        {
            IntPtr callback = Marshal.GetFunctionPointerForDelegate(_callback);
            // The constructor has already started the server, so a second start returns ALREADY.
            Assert.Equal(FTCORE_RESULT.FTCORE_ERR_SERVER_ALREADY, LOGGING_StartProcess(_port, callback));

            // The server is stopped first, so the next start is refused for the port and not for
            // already running; the holder binds port 0 and keeps the port it is given busy.
            LOGGING_ExitProcess();
            var holder = new TcpListener(IPAddress.Loopback, 0);
            holder.Start();
            try
            {
                Assert.Equal(FTCORE_RESULT.FTCORE_ERR_SERVER_BINDING, LOGGING_StartProcess(((IPEndPoint)holder.LocalEndpoint).Port, callback));
            }
            finally
            {
                // Stopping in finally frees the port even when the assertion fails.
                holder.Stop();
            }
        }

        /// <summary>
        /// Binding port 0 lets the OS choose a free port, which is read back and then released for
        /// the server to use.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private TcpClient Connect()
        {
            var client = new TcpClient("127.0.0.1", _port);
            // The lines are host name, process id and process name, which AssertEvent expects as
            // "test-host", 4242u and "testclient.exe".
            WriteFrame(client, "test-host\n4242\ntestclient.exe");
            return client;
        }

        private FTCORE_RECEIVED_DATA AssertEvent(FTCORE_RESULT reason, string message)
        {
            // TryTake waits up to 5000 ms, and the failure message names the reason that never
            // arrived.
            Assert.True(_events.TryTake(out FTCORE_RECEIVED_DATA data, 5000), $"no {reason}");
            // The tuple compares all five fields at once; 4242u has to be unsigned for the tuple
            // types to match.
            Assert.Equal((reason, "test-host", 4242u, "testclient.exe", message),
                (data.Reason, data.HostName, data.ProcessId, data.ProcessName, data.Message));
            return data;
        }

        private static void WriteFrame(TcpClient client, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            // The length prefix counts UTF-8 bytes, not characters: "END" gives the bytes 03 00 00
            // 00 and then E, N, D.
            byte[] frame = new byte[4 + bytes.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, bytes.Length);
            bytes.CopyTo(frame, 4);
            client.GetStream().Write(frame);
        }

        private static string ReadFrame(TcpClient client)
        {
            byte[] length = new byte[4];
            // ReadExactly blocks until all the bytes arrive and throws if the stream ends first.
            client.GetStream().ReadExactly(length);
            byte[] bytes = new byte[BinaryPrimitives.ReadInt32LittleEndian(length)];
            client.GetStream().ReadExactly(bytes);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
