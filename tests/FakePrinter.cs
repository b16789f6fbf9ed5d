/*
 * Stands in for a printer on a loopback connection. LoopbackPeer hands each incoming chunk to
 * Feed, which buffers it, cuts complete requests off the front using the registered rules, and
 * returns their joined answers to the peer. Rules are added fluently with On before traffic
 * starts, and Printer builds a BasePrinter aimed at the peer's port. Every request that is cut off
 * is appended to Requests in arrival order, so a test can inspect exact frames afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITETO.EntLib.Ports;
using BRITETO.Printer;

namespace Tests
{
    /// <summary>
    /// A scripted printer behind a LoopbackPeer: each rule answers a request that starts with its
    /// prefix, once the request's whole length has come in. Bytes no rule can match are dropped.
    /// </summary>
    public sealed class FakePrinter : IDisposable
    {
        /// <summary>
        /// Bytes received but not yet consumed as a whole request. Feed locks on this list while it
        /// appends and cuts.
        /// </summary>
        private readonly List<byte> pending = new List<byte>();
        private readonly List<Rule> rules = new List<Rule>();
        public readonly LoopbackPeer Peer;
        /// <summary>
        /// Each complete request, exactly as cut from the stream, in the order it arrived.
        /// </summary>
        public readonly List<byte[]> Requests = new List<byte[]>();

        private sealed class Rule
        {
            public byte[] Prefix;
            /// <summary>
            /// Receives the whole pending buffer, not just the prefix, so it can read a length
            /// field further in. A result larger than the buffer makes Feed wait for more bytes,
            /// and int.MaxValue keeps it waiting.
            /// </summary>
            public Func<byte[], int> Length;
            public Func<byte[], byte[]> Answer;
        }

        public FakePrinter()
        {
            Peer = new LoopbackPeer(Feed);
        }

        /// <summary>A request of fixed length (the prefix's own by default).</summary>
        public FakePrinter On(byte[] prefix, byte[] answer, int length = 0)
        {
            // A length of 0 means the prefix alone is the request. For example, On(new byte[] {
            // 0x12, 0x46 }, Ascii("OK")) consumes two bytes and answers OK, whatever else follows.
            return On(prefix, b => length == 0 ? prefix.Length : length, b => answer);
        }

        public FakePrinter On(byte[] prefix, Func<byte[], int> length, Func<byte[], byte[]> answer)
        {
            rules.Add(new Rule { Prefix = prefix, Length = length, Answer = answer });
            // Returning this lets rules be chained right after construction.
            return this;
        }

        /// <summary>BasePrinter for the model, as PrinterUtility builds it, on this peer.</summary>
        public BasePrinter Printer(string model, int readTimeout = 300)
        {
            BasePrinter printer = PrinterUtility.CreatePrinterObject(model);
            printer.SetPortsettings(new TCPIPSettings("127.0.0.1", Peer.Port));
            printer.ReadTimeout = readTimeout;
            return printer;
        }

        private byte[] Feed(byte[] chunk)
        {
            var output = new List<byte>();
            lock (pending)
            {
                pending.AddRange(chunk);
                while (pending.Count > 0)
                {
                    byte[] buffer = pending.ToArray();
                    // The longest matching prefix wins, so a specific rule beats a shorter one
                    // that shares its start.
                    Rule rule = rules.Where(r => StartsWith(buffer, r.Prefix)).OrderByDescending(r => r.Prefix.Length).FirstOrDefault();
                    if (rule == null)
                    {
                        // Nothing matches yet, but the buffer is itself the start of some prefix.
                        // For example, 3 of QueryImages' 9 bytes have come in, so the loop waits
                        // instead of discarding them.
                        if (rules.Any(r => StartsWith(r.Prefix, buffer)))
                            break;
                        // Otherwise the first byte can never begin a request, so it is dropped and
                        // matching is retried from the next one.
                        pending.RemoveAt(0);
                        continue;
                    }
                    int length = rule.Length(buffer);
                    // Too few bytes for the rule's length: the partial request stays pending until
                    // the next chunk.
                    if (buffer.Length < length)
                        break;
                    byte[] request = buffer.Take(length).ToArray();
                    Requests.Add(request);
                    pending.RemoveRange(0, length);
                    byte[] answer = rule.Answer(request);
                    // A null answer sends nothing back but still consumes the request.
                    if (answer != null)
                        output.AddRange(answer);
                }
            }
            return output.ToArray();
        }

        private static bool StartsWith(byte[] data, byte[] prefix)
        {
            // Also called with its arguments swapped, to ask whether the buffer could still grow
            // into a prefix.
            if (data.Length < prefix.Length)
                return false;
            for (int i = 0; i < prefix.Length; i++)
                if (data[i] != prefix[i])
                    return false;
            return true;
        }

        public void Dispose()
        {
            Peer.Dispose();
        }
    }
}
