// Stand-in for System.IO.Ports.SerialPort, compiled into the program on non-Windows builds in
// place of Mono's, which cannot open a pseudo-terminal here and never raises DataReceived. The
// port is opened as a device path, so a name such as COM1 resolves in the working directory, where
// the device stand-ins link their pseudo-terminals. A reader thread queues the bytes that arrive
// and raises DataReceived for them. Line settings (baud rate, handshake, timeouts) are kept but
// have no effect on a pseudo-terminal.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace System.IO.Ports
{
    public enum SerialData
    {
        Chars = 1,
        Eof = 2
    }

    public class SerialDataReceivedEventArgs : EventArgs
    {
        public SerialDataReceivedEventArgs(SerialData eventType)
        {
            EventType = eventType;
        }

        public SerialData EventType { get; private set; }
    }

    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialPort : Component
    {
        // Writes go through m_stream and the reader thread reads m_input: Mono's FileStream keeps
        // one buffer for both directions, which is not safe to read and write from two threads.
        private FileStream m_stream;
        private FileStream m_input;
        private readonly Queue<byte> m_received = new Queue<byte>();

        public SerialPort()
        {
            PortName = "COM1";
            BaudRate = 9600;
        }

        public SerialPort(IContainer container) : this()
        {
            container.Add(this);
        }

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Handshake Handshake { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }

        public bool IsOpen
        {
            get { return m_stream != null; }
        }

        public int BytesToRead
        {
            get { lock (m_received) return m_received.Count; }
        }

        public static string[] GetPortNames()
        {
            List<string> names = new List<string>();
            foreach (string path in Directory.GetFileSystemEntries(Directory.GetCurrentDirectory(), "COM*"))
            {
                names.Add(Path.GetFileName(path));
            }
            return names.ToArray();
        }

        /// <summary>
        /// Throws, as the real port does, when the device is missing or already open.
        /// </summary>
        public void Open()
        {
            if (IsOpen) throw new InvalidOperationException("The port is already open.");
            FileStream stream = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            FileStream input = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            m_stream = stream;
            m_input = input;
            Thread reader = new Thread(() => ReadLoop(stream, input));
            reader.IsBackground = true;
            reader.Start();
        }

        public void Close()
        {
            FileStream stream = m_stream;
            m_stream = null;
            if (stream != null) stream.Dispose();
            if (m_input != null) m_input.Dispose();
            m_input = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            m_stream.Write(buffer, offset, count);
            m_stream.Flush();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            int read = 0;
            lock (m_received)
            {
                while (read < count && m_received.Count > 0)
                {
                    buffer[offset + read] = m_received.Dequeue();
                    read++;
                }
            }
            return read;
        }

        private void ReadLoop(FileStream stream, FileStream input)
        {
            byte[] chunk = new byte[4096];
            while (stream == m_stream)
            {
                int n;
                try
                {
                    n = input.Read(chunk, 0, chunk.Length);
                }
                catch (Exception)
                {
                    break;
                }
                if (n <= 0 || stream != m_stream) break;
                lock (m_received)
                {
                    for (int i = 0; i < n; i++) m_received.Enqueue(chunk[i]);
                }
                SerialDataReceivedEventHandler handler = DataReceived;
                if (handler != null) handler(this, new SerialDataReceivedEventArgs(SerialData.Chars));
            }
        }
    }
}
