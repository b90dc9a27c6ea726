// Replaces Zenletia.Parsers.Coco.Buffers.StreamBuffer of the maker's framework (not in the first commit):
// a scanner buffer over the text of a stream (005's TdsParser.Parse(name, stream, encoding) creates one
// with StreamBuffer.Create and disposes it once parsing returns).
using System.IO;
using System.Text;

namespace Zenletia.Parsers.Coco.Buffers
{
    /// <summary>A buffer over the text read from a stream; it can no longer be read once disposed.</summary>
    public sealed class StreamBuffer : StringBuffer, IDisposable
    {
        private bool disposed;

        private StreamBuffer(string text)
            : base(text)
        {
        }

        /// <summary>
        /// Reads all of <paramref name="input"/> as text in <paramref name="encoding"/> (UTF-8 when null; a
        /// byte order mark decides over it), <paramref name="bufferSize"/> bytes at a time. The stream stays open.
        /// </summary>
        public static StreamBuffer Create(Stream input, Encoding encoding, int bufferSize)
        {
            ArgumentNullException.ThrowIfNull(input);
            using var reader = new StreamReader(input, encoding ?? Encoding.UTF8, detectEncodingFromByteOrderMarks: true,
                bufferSize: bufferSize, leaveOpen: true);
            return new StreamBuffer(reader.ReadToEnd());
        }

        public override int Read()
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            return base.Read();
        }

        public override int Peek()
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            return base.Peek();
        }

        public override int Peek(int count, char[] chars)
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            return base.Peek(count, chars);
        }

        public override string GetString(int beg, int end)
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            return base.GetString(beg, end);
        }

        public void Dispose() => disposed = true;
    }
}
