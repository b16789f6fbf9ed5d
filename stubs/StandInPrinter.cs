// StandInPrinter: a plain stand-in for the printer. The real printer is a hardware device; this
// console program is not a printer and emulates nothing beyond what is listed here. It only lets the
// BRITETO library be tried by hand: it listens on 127.0.0.1, logs every chunk it receives as hex and
// text, answers from a rules file and acknowledges the library's packet-download frames the way the
// library's own reply checks expect.
//
// Usage: mono StandInPrinter.exe [port] [rulesFile] [logFile]
//        defaults: 9100, rules.txt beside the exe if present (else no rules), log to stdout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace StandInPrinter
{
    internal static class Program
    {
        // A buffer that could still be a frame (or a longer rule) is settled once the client is quiet this long.
        private const int QuietMicroseconds = 100000;

        // Packet sizes of the DD CC BB AA frames: 1024 (GlobalConst.OnePackegIs1024 and
        // UserFontOnePackegIs1024), 4096 (OnePackegIs4096) and 2048 for every other model.
        private static readonly int[] DdPacketSizes = { 1024, 2048, 4096 };

        private static readonly byte[] DdHeader = { 0xDD, 0xCC, 0xBB, 0xAA };
        private static readonly byte[] OtaHeader = Encoding.ASCII.GetBytes("\u001B\u001C& V1 do \"ota\"\r\n");
        private static readonly byte[] FontHeader = Encoding.ASCII.GetBytes("\u001B\u001C& V1 do \"font_download\"\r\n");

        // Mirrors the reply checks of BasePrinter.ImageListAndPacketDownload.cs q2p9z2a7 lines 257,
        // 388-397 and q2p9zFont lines 531, 668-674: 8 reply bytes, bytes 0-2 are 1B 1C 26 and byte 7 is 0.
        private static readonly byte[] TextFrameReply = { 0x1B, 0x1C, 0x26, 0, 0, 0, 0, 0 };

        private static readonly List<KeyValuePair<byte[], byte[]>> Rules = new List<KeyValuePair<byte[], byte[]>>();
        private static TextWriter log;

        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9100;
            string rulesFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rules.txt");
            if (args.Length > 1 || File.Exists(rulesFile)) LoadRules(rulesFile);
            log = args.Length > 2 ? new StreamWriter(args[2], true) : Console.Out;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log("stand-in printer listening on 127.0.0.1:" + port + ", " + Rules.Count + " rules");
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Log("connected");
                    try
                    {
                        Serve(client);
                    }
                    catch (Exception e) when (e is IOException || e is SocketException)
                    {
                        Log("connection error: " + e.Message);
                    }
                    Log("closed");
                }
            }
        }

        private static void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            List<byte> pending = new List<byte>();
            byte[] buffer = new byte[65536];
            bool quietHandled = true;
            while (true)
            {
                if (!quietHandled && !client.Client.Poll(QuietMicroseconds, SelectMode.SelectRead))
                {
                    Process(stream, pending, true);
                    quietHandled = true;
                    continue;
                }
                int count = stream.Read(buffer, 0, buffer.Length);
                if (count <= 0) return;
                string hex = BitConverter.ToString(buffer, 0, count).Replace('-', ' ');
                string text = new string(buffer.Take(count).Select(b => b >= 0x20 && b < 0x7F ? (char)b : '.').ToArray());
                Log(count + " bytes  " + hex + "  |" + text + "|");
                pending.AddRange(new ArraySegment<byte>(buffer, 0, count));
                quietHandled = false;
                Process(stream, pending, false);
            }
        }

        // Answers what the pending buffer holds (frames before rules); a byte that can match nothing is dropped.
        private static void Process(Stream stream, List<byte> pending, bool quiet)
        {
            while (pending.Count > 0)
            {
                byte[] reply = TextFrameReply;
                int used = DdFrameLength(pending, quiet);
                if (used > 0) reply = DdReply(pending);
                used = used != 0 ? used : TextFrameLength(pending, OtaHeader, quiet);
                used = used != 0 ? used : TextFrameLength(pending, FontHeader, quiet);
                used = used != 0 ? used : MatchRule(pending, quiet, ref reply);
                if (used < 0) return;
                pending.RemoveRange(0, Math.Max(used, 1));
                if (used > 0) stream.Write(reply, 0, reply.Length);
            }
        }

        // Frame of BasePrinter.FontDownload.cs DownloadFonts (lines 158-167, 237-301), DownloadFontsTSC
        // (lines 611-617, 679-719) and DownloadUserFont (lines 982-988, 1048-1086): DD CC BB AA,
        // packet number (4 bytes), payload length (2 bytes), a payload area of the model's full
        // packet size (unused bytes 0xFF),
        // then a 16-bit sum of all bytes before it (0xFF 0xFF for GlobalConst.PT561_Serial models).
        // The frame is always sent at full size, so its length field does not give its size: the size is
        // the first packet size that is at least the length field and whose tail holds the sum of the
        // bytes before it; an 0xFF 0xFF tail is accepted only when the client then goes quiet.
        // Returns the frame length, 0 if this is not such a frame, -1 if more bytes are needed.
        private static int DdFrameLength(List<byte> p, bool quiet)
        {
            if (Starts(p, DdHeader) == 0) return 0;
            foreach (int size in DdPacketSizes)
            {
                if (p.Count < size + 12) break;
                int tail = p[size + 10] | (p[size + 11] << 8);
                bool sumOk = tail == Sum16(p, size + 10) || (quiet && tail == 0xFFFF && p.Count == size + 12);
                if (size >= (p[8] | (p[9] << 8)) && sumOk) return size + 12;
            }
            return quiet ? 0 : -1;
        }

        // Mirrors the reply checks of BasePrinter.FontDownload.cs DownloadFonts lines 364-397, DownloadFontsTSC
        // lines 767-791 and DownloadUserFont lines 1137-1161: reply bytes 0-7 equal frame bytes 0-7,
        // bytes 8-9 are 0, bytes 10-11 the 16-bit sum of reply bytes 0-9, low byte first.
        private static byte[] DdReply(List<byte> frame)
        {
            byte[] reply = new byte[12];
            frame.CopyTo(0, reply, 0, 8);
            int sum = Sum16(reply, 10);
            reply[10] = (byte)(sum & 0xFF);
            reply[11] = (byte)(sum >> 8);
            return reply;
        }

        // Frames of BasePrinter.ImageListAndPacketDownload.cs q2p9z2a7 (lines 294-322: ESC FS
        // "& V1 do "ota"\r\n", 17 bytes) and q2p9zFont (lines 575-611: ESC FS
        // "& V1 do "font_download"\r\n", 27 bytes): the text, then file offset, payload length
        // and CRC32 (4 bytes each, little-endian), then the payload; answered with
        // TextFrameReply. The second text alone is also DownloadFontsTSC's start command (rules.txt): if
        // the client goes quiet before the length field has arrived, the bytes go to the rules instead.
        // Returns the frame length, 0 if this is not such a frame, -1 if more bytes are needed.
        private static int TextFrameLength(List<byte> p, byte[] header, bool quiet)
        {
            int at = header.Length + 4;
            if (Starts(p, header) == 0) return 0;
            if (p.Count < at + 4) return quiet ? 0 : -1;
            uint payload = (uint)(p[at] | (p[at + 1] << 8) | (p[at + 2] << 16) | (p[at + 3] << 24));
            long length = header.Length + 12L + payload;
            if (payload > (1 << 20)) return 0;
            return p.Count >= length ? (int)length : (quiet ? 0 : -1);
        }

        // The longest rule request the buffer starts with. While a longer request could still arrive,
        // waits for the client to go quiet. Returns the request length, -1 to wait, 0 if none.
        private static int MatchRule(List<byte> p, bool quiet, ref byte[] reply)
        {
            int best = 0;
            bool couldGrow = false;
            foreach (KeyValuePair<byte[], byte[]> rule in Rules)
            {
                int start = Starts(p, rule.Key);
                if (start > 0 && rule.Key.Length > best)
                {
                    best = rule.Key.Length;
                    reply = rule.Value;
                }
                couldGrow |= start < 0;
            }
            return couldGrow && (best == 0 || !quiet) ? -1 : best;
        }

        // 1 if p starts with prefix, -1 if p is a shorter part of it, 0 otherwise.
        private static int Starts(IList<byte> p, byte[] prefix)
        {
            for (int i = 0; i < Math.Min(p.Count, prefix.Length); i++)
            {
                if (p[i] != prefix[i]) return 0;
            }
            return p.Count >= prefix.Length ? 1 : -1;
        }

        private static int Sum16(IList<byte> bytes, int count)
        {
            return bytes.Take(count).Sum(b => b) & 0xFFFF;
        }

        // Lines "<request hex prefix> => <reply hex>"; '#' starts a comment.
        private static void LoadRules(string path)
        {
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Split('#')[0];
                int arrow = line.IndexOf("=>", StringComparison.Ordinal);
                if (line.Trim().Length == 0) continue;
                byte[] request = arrow < 0 ? null : ParseHex(line.Substring(0, arrow));
                byte[] reply = arrow < 0 ? null : ParseHex(line.Substring(arrow + 2));
                if (request == null || request.Length == 0 || reply == null)
                {
                    throw new FormatException(path + ":" + (i + 1) + ": expected <request hex prefix> => <reply hex>");
                }
                Rules.Add(new KeyValuePair<byte[], byte[]>(request, reply));
            }
        }

        // Hex bytes, spaces allowed between them; null for an odd number of digits.
        private static byte[] ParseHex(string text)
        {
            string hex = string.Concat(text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            if (hex.Length % 2 != 0) return null;
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        private static void Log(string message)
        {
            log.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + "  " + message);
            log.Flush();
        }
    }
}
