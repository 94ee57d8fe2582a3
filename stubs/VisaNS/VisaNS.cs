// Replacement for NI-VISA's NationalInstruments.VisaNS, which is not served. Only
// TCPIP::host::port::SOCKET resources are opened, over a real TCP socket: Write sends the text
// with its "\n" termination and ReadString reads one "\n"-terminated reply (returned without the
// "\n"), throwing when Timeout (ms) passes first. Any other resource name throws.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace NationalInstruments.VisaNS
{
    public class ResourceManager
    {
        static readonly ResourceManager local = new ResourceManager();
        public static ResourceManager GetLocalManager() { return local; }

        public Session Open(string resourceName)
        {
            string[] parts = resourceName.Split(new[] { "::" }, StringSplitOptions.None);
            if (parts.Length != 4 || !parts[0].StartsWith("TCPIP", StringComparison.OrdinalIgnoreCase) || !parts[3].Equals("SOCKET", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("unsupported VISA resource: " + resourceName);
            return new MessageBasedSession(new TcpClient(parts[1], int.Parse(parts[2])));
        }
    }

    public class Session : IDisposable
    {
        protected readonly TcpClient client;
        public Session(TcpClient client) { this.client = client; }

        public int Timeout
        {
            get { return client.ReceiveTimeout; }
            set { client.ReceiveTimeout = value; }
        }
        public void Dispose() { client.Close(); }
    }

    public class MessageBasedSession : Session
    {
        public MessageBasedSession(TcpClient client) : base(client) { }

        public void Write(string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data + "\n");
            client.GetStream().Write(bytes, 0, bytes.Length);
        }
        public string ReadString()
        {
            MemoryStream reply = new MemoryStream();
            NetworkStream stream = client.GetStream();
            int b;
            // Read one byte at a time, so bytes after the "\n" stay for the next reply.
            while ((b = stream.ReadByte()) != '\n')
            {
                if (b < 0) throw new IOException("VISA session closed by the instrument");
                reply.WriteByte((byte)b);
            }
            return Encoding.UTF8.GetString(reply.ToArray());
        }
    }
}
