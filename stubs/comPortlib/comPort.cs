// Stand-in for the maker's serial port library comPortlib, which can't be had here, and for the
// Spider controller on the other end of the line, which isn't attached. The class сomPort (its
// first letter is the Cyrillic 'с', as API.cs spells it) holds only the members the driver uses;
// whatever it writes goes to SimulatedController, one per process, whose answers Read returns.
using System;
using System.Collections.Generic;

namespace comPortlib
{
    public class сomPort
    {
        public int PortNum;
        public int BaudRate;
        public int StopBits;
        public int Parity;
        public int ByteSize;
        public int ReadTimeout;

        public bool IsOpen { get; private set; }

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        public void Write(byte[] data)
        {
            if (!IsOpen) throw new InvalidOperationException("port is closed");
            SimulatedController.Receive(data);
        }

        /// <summary>
        /// Returns up to count bytes that the controller has sent, or an empty array when none wait.
        /// </summary>
        public byte[] Read(int count)
        {
            if (!IsOpen) throw new InvalidOperationException("port is closed");
            return SimulatedController.Send(count);
        }
    }

    /// <summary>
    /// The simulated Spider controller: takes SLIP frames, answers each packet at once, keeps
    /// registers keyed by device and field address, and guards them with the password session.
    /// </summary>
    internal static class SimulatedController
    {
        const byte END = 0xC0, ESC = 0xDB, ESC_END = 0xDC, ESC_ESC = 0xDD;
        const byte OK = 0x01, ERROR = 0x02;
        const byte FC = 0x40, FIN = 0x20, SC = 0x10;
        const int maxDataLength = 245;
        const string factoryPassword = "21116c86a1014b6bfdd29734201ca434";

        static readonly object sync = new object();
        static readonly Queue<byte> output = new Queue<byte>();
        static readonly List<byte> frame = new List<byte>();
        static bool escaped;
        static readonly Dictionary<int, byte[]> registers = new Dictionary<int, byte[]>();
        static readonly Dictionary<int, List<byte>> pending = new Dictionary<int, List<byte>>();
        static readonly Random random = new Random();
        static byte[] publicCode;
        static bool sessionOpen;
        static string password = factoryPassword;

        static SimulatedController()
        {
            registers[0] = System.Text.Encoding.ASCII.GetBytes("[SPIDER PLC]\r\npio=true\r\nrtc=true\r\nmodem=false\r\n" +
                "lan=true\r\nflash=true\r\nint_start=1100\r\nint_count=200\r\nfloat_start=2100\r\n" +
                "float_count=50\r\ntimer_start=3100\r\ntimer_count=40\r\n");
            registers[10] = System.Text.Encoding.ASCII.GetBytes("[CONFIG]\r\npassword=" + factoryPassword + "\r\n");
        }

        public static void Receive(byte[] data)
        {
            lock (sync)
            {
                foreach (byte b in data)
                {
                    if (b == END)
                    {
                        if (frame.Count > 0) Answer(frame.ToArray());
                        frame.Clear();
                        escaped = false;
                    }
                    else if (b == ESC) escaped = true;
                    else
                    {
                        frame.Add(escaped && b == ESC_END ? END : escaped && b == ESC_ESC ? ESC : b);
                        escaped = false;
                    }
                }
            }
        }

        public static byte[] Send(int count)
        {
            lock (sync)
            {
                byte[] data = new byte[Math.Min(count, output.Count)];
                for (int i = 0; i < data.Length; i++) data[i] = output.Dequeue();
                return data;
            }
        }

        static void Answer(byte[] packet)
        {
            if (packet.Length < 7 || Crc(packet, packet.Length - 2) != (packet[packet.Length - 2] << 8 | packet[packet.Length - 1]))
            {
                Reply(0, 0, (byte)(ERROR | FIN | (sessionOpen ? SC : 0)), new byte[0]);
                return;
            }
            int da = packet[0] << 8 | packet[1];
            int fa = packet[2] << 8 | packet[3];
            byte options = packet[4];
            byte[] data = new byte[packet.Length - 7];
            Array.Copy(packet, 5, data, 0, data.Length);

            if (!sessionOpen)
            {
                if (publicCode != null && da == 0 && fa == 0 && (options & FC) != 0 && (options & SC) != 0
                    && SameBytes(data, SessionKey()))
                {
                    sessionOpen = true;
                    Reply(da, fa, OK | FIN | SC, new byte[0]);
                    return;
                }
                publicCode = new byte[16];
                random.NextBytes(publicCode);
                Reply(da, fa, OK | FIN, publicCode);
                return;
            }
            if ((options & SC) == 0)
            {
                sessionOpen = false;
                Reply(da, fa, OK | FIN, new byte[0]);
                return;
            }

            int key = da << 16 | fa;
            if ((options & FC) != 0)
            {
                if (!pending.ContainsKey(key)) pending[key] = new List<byte>();
                pending[key].AddRange(data);
                if ((options & FIN) != 0)
                {
                    registers[key] = pending[key].ToArray();
                    pending.Remove(key);
                    if (key == 10)
                        foreach (string line in System.Text.Encoding.Default.GetString(registers[key]).Split('\r', '\n'))
                            if (line.StartsWith("password=") && line.Length >= 41) password = line.Substring(9, 32);
                }
                Reply(da, fa, OK | FIN | SC, new byte[0]);
                // Command 1 in the command register restarts the controller, which ends the session.
                if (da == 0 && fa == 2 && (options & FIN) != 0 && SameBytes(registers[key], new byte[] { 0, 0, 0, 1 }))
                    sessionOpen = false;
                return;
            }

            byte[] value = registers.ContainsKey(key) ? registers[key] : new byte[4];
            int offset = 0;
            do
            {
                int length = Math.Min(maxDataLength, value.Length - offset);
                byte[] part = new byte[length];
                Array.Copy(value, offset, part, 0, length);
                offset += length;
                Reply(da, fa, (byte)(OK | SC | (offset == value.Length ? FIN : 0)), part);
            } while (offset < value.Length);
        }

        /// <summary>
        /// MD5 of the expected password plus the public code, byte by byte, as the driver sends it.
        /// </summary>
        static byte[] SessionKey()
        {
            byte[] password = Password();
            byte[] sum = new byte[password.Length];
            for (int i = 0; i < password.Length; i++) sum[i] = (byte)(password[i] + publicCode[i]);
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return md5.ComputeHash(sum);
        }

        /// <summary>
        /// The 16 bytes of the hex after "password=" in the last config sent to the controller
        /// (FA 10) that holds one, or the factory password; a config without it keeps the password.
        /// </summary>
        static byte[] Password()
        {
            byte[] bytes = new byte[16];
            for (int i = 0; i < 16; i++) bytes[i] = Convert.ToByte(password.Substring(i * 2, 2), 16);
            return bytes;
        }

        static bool SameBytes(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        static void Reply(int da, int fa, byte options, byte[] data)
        {
            byte[] packet = new byte[data.Length + 7];
            packet[0] = (byte)(da >> 8);
            packet[1] = (byte)da;
            packet[2] = (byte)(fa >> 8);
            packet[3] = (byte)fa;
            packet[4] = options;
            data.CopyTo(packet, 5);
            int crc = Crc(packet, packet.Length - 2);
            packet[packet.Length - 2] = (byte)(crc >> 8);
            packet[packet.Length - 1] = (byte)crc;

            output.Enqueue(END);
            foreach (byte b in packet)
            {
                if (b == END) { output.Enqueue(ESC); output.Enqueue(ESC_END); }
                else if (b == ESC) { output.Enqueue(ESC); output.Enqueue(ESC_ESC); }
                else output.Enqueue(b);
            }
            output.Enqueue(END);
        }

        /// <summary>
        /// CRC-16 with the reflected polynomial 0xA001 and start value 0, as the driver checks it.
        /// </summary>
        static int Crc(byte[] bytes, int length)
        {
            int crc = 0;
            for (int i = 0; i < length; i++)
            {
                crc ^= bytes[i];
                for (int j = 0; j < 8; j++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }
    }
}
