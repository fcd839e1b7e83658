// Stand-in for the maker's shared library DllShare (not available here): the receive and send
// buffers of the projector exchange, written from the program's callers.
using System.Text;

namespace DllShare
{
    /// <summary>
    /// Receive buffer: the bytes of one read and their count.
    /// </summary>
    public class CLiteBuffer
    {
        private readonly byte[] Buffer;
        private int BufByte;

        public CLiteBuffer(int size)
        {
            Buffer = new byte[size];
        }

        public byte[] GetBuffer()
        {
            return Buffer;
        }

        public int GetSize()
        {
            return Buffer.Length;
        }

        public void SetBufByte(int count)
        {
            BufByte = count;
        }

        /// <summary>
        /// The received bytes as text, up to and without the CR that ends a line.
        /// </summary>
        public string GetString()
        {
            string text = Encoding.UTF8.GetString(Buffer, 0, BufByte);
            int end = text.IndexOf('\r');
            return end < 0 ? text : text.Substring(0, end);
        }
    }

    /// <summary>
    /// Send buffer with a write pointer that each write moves on.
    /// </summary>
    public class CBuffer
    {
        private readonly byte[] Buffer;
        private int WritePointer;

        public CBuffer(int size)
        {
            Buffer = new byte[size];
        }

        public byte[] GetBuffer()
        {
            return Buffer;
        }

        public void SetWritePointer(int pointer)
        {
            WritePointer = pointer;
        }

        public int GetWritePointer()
        {
            return WritePointer;
        }

        public void AddWritePointer(int count)
        {
            WritePointer += count;
        }

        public void SetDataByte(byte data)
        {
            Buffer[WritePointer] = data;
            WritePointer++;
        }

        public void SetDataString(string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            bytes.CopyTo(Buffer, WritePointer);
            WritePointer += bytes.Length;
        }
    }
}
