/*
 * Stands in for a printer on a local TCP port. One background thread accepts clients one after
 * another and appends every chunk it reads to a shared buffer. When a reply function is given, it
 * writes that function's answer back on the same connection. Tests read the buffer from their own
 * thread through Received or WaitFor, so every access to it is locked.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A TCP peer on 127.0.0.1 for the library's ports: it keeps what it receives and answers each
    /// chunk through a reply function.
    /// </summary>
    public sealed class LoopbackPeer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads the chosen one once Start has run.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<byte> received = new List<byte>();
        private readonly Func<byte[], byte[]> reply;

        public LoopbackPeer(Func<byte[], byte[]> reply = null)
        {
            this.reply = reply;
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public byte[] Received
        {
            // Returns a copy taken under the lock, so callers never hold the list while Serve
            // appends to it.
            get { lock (received) return received.ToArray(); }
        }

        /// <summary>Waits until at least count bytes have come in.</summary>
        public byte[] WaitFor(int count, int milliseconds = 3000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // Gives back whatever has arrived when time runs out, possibly fewer than count bytes,
            // so callers can also check that nothing more came.
            while (Received.Length < count && DateTime.Now < end)
                Thread.Sleep(10);
            return Received;
        }

        /// <summary>
        /// Dispose stops the listener, which makes the blocked accept or read throw; the empty
        /// catch is what ends the loop and with it the thread.
        /// </summary>
        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] chunk = new byte[65536];
                        int n;
                        while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
                        {
                            // Only the n bytes just read are copied, so neither the log nor the
                            // reply function sees stale bytes left in the 64 KB buffer.
                            byte[] data = new byte[n];
                            Array.Copy(chunk, data, n);
                            lock (received) received.AddRange(data);
                            byte[] answer = reply?.Invoke(data);
                            if (answer != null && answer.Length > 0)
                                stream.Write(answer, 0, answer.Length);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
