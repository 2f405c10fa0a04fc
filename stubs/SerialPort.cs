// Stand-in for System.IO.Ports.SerialPort with an x55 reader attached, compiled in only with ReaderStub=true
// (and always into the tests). No reader is attached to the machines this builds on, and Mono's SerialPort
// never raises DataReceived, where the form reads the reader's answers, and cannot open a pseudo-terminal
// ("Inappropriate ioctl for device"). The reader is on COM3; nothing is attached to COM1 or COM2. As on Windows,
// a port that is open can't be opened again until it is closed.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading.Tasks;

namespace ConfigurationCard
{
    public class SerialPort : IDisposable
    {
        // The reader's stored settings: OSDP, address, 0x01, host controlled. They last as long as the process.
        public static byte[] ReaderSettings = { 0x00, 0x00, 0x01, 0x01 };

        private const string ReaderPort = "COM3";
        private static readonly x55Command x55 = new x55Command();
        private static readonly HashSet<string> openPorts = new HashSet<string>();
        private readonly string portName;
        private readonly List<byte> input = new List<byte>();

        public SerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            this.portName = portName;
        }

        public event SerialDataReceivedEventHandler DataReceived;

        public Handshake Handshake { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public bool IsOpen { get; private set; }

        public int BytesToRead
        {
            get { lock (input) return input.Count; }
        }

        public static string[] GetPortNames()
        {
            return new[] { "COM1", "COM2", ReaderPort };
        }

        public void Open()
        {
            if (Array.IndexOf(GetPortNames(), portName) < 0)
            {
                throw new IOException("The port '" + portName + "' does not exist.");
            }
            lock (openPorts)
            {
                if (!openPorts.Add(portName))
                {
                    throw new UnauthorizedAccessException("Access to the port '" + portName + "' is denied.");
                }
            }
            IsOpen = true;
        }

        public void Close()
        {
            lock (openPorts)
            {
                if (IsOpen)
                {
                    openPorts.Remove(portName);
                }
                IsOpen = false;
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Like Read and Write, this never checks IsOpen. The real SerialPort throws
        /// InvalidOperationException on a closed port.
        /// </summary>
        public void DiscardInBuffer()
        {
            lock (input) input.Clear();
        }

        public void DiscardOutBuffer()
        {
        }

        /// <summary>
        /// This returns 0 at once when nothing is buffered, where the real Read waits for
        /// ReadTimeout and then throws TimeoutException.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (input)
            {
                count = Math.Min(count, input.Count);
                input.CopyTo(0, buffer, offset, count);
                input.RemoveRange(0, count);
                return count;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (portName != ReaderPort)
            {
                return;
            }
            byte[] frame = new byte[count];
            Array.Copy(buffer, offset, frame, 0, count);
            Console.WriteLine(portName + " <- " + Hex(frame));

            byte[] reply = Answer(frame);
            Console.WriteLine(portName + " -> " + Hex(reply));
            Task.Run(() =>
            {
                if (!IsOpen)
                {
                    return;
                }
                lock (input) input.AddRange(reply);
                // The event args are null here, while the real port passes
                // SerialDataReceivedEventArgs.
                DataReceived?.Invoke(this, null);
            });
        }

        private static byte[] Answer(byte[] frame)
        {
            byte[] data = new byte[0];
            byte code = 0xC0;
            if (frame[7] == x55Command.SetData)
            {
                ReaderSettings = new byte[4];
                Array.Copy(frame, 8, ReaderSettings, 0, 4);
            }
            else if (frame[7] == x55Command.GetData)
            {
                code = 0xC2;
                data = (byte[])ReaderSettings.Clone();
            }

            byte[] reply = new byte[9 + data.Length];
            x55.sync.CopyTo(reply, 0);
            reply[4] = (byte)reply.Length;
            reply[5] = 0x13;
            reply[6] = frame[6];
            reply[7] = code;
            data.CopyTo(reply, 8);
            reply[reply.Length - 1] = x55.getChecksum(reply);
            return reply;
        }

        private static string Hex(byte[] frame)
        {
            return BitConverter.ToString(frame).Replace('-', ' ');
        }
    }
}
