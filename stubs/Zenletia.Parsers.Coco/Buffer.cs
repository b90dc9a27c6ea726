// Replaces Zenletia.Parsers.Coco.Buffer and Zenletia.Parsers.Coco.Buffers.StringBuffer of the maker's
// framework (not in the first commit): the character source a Coco/R scanner reads.
namespace Zenletia.Parsers.Coco
{
    /// <summary>Character source of a scanner: reads, peeks and repositions.</summary>
    public abstract class Buffer
    {
        /// <summary>What Read and Peek return past the last character.</summary>
        public const int EOF = char.MaxValue + 1;

        /// <summary>Returns the character at <see cref="Pos"/> and moves past it (EOF at the end).</summary>
        public abstract int Read();

        /// <summary>Returns the character at <see cref="Pos"/> without moving (EOF at the end).</summary>
        public abstract int Peek();

        /// <summary>
        /// Copies up to <paramref name="count"/> characters starting at <see cref="Pos"/> into
        /// <paramref name="chars"/> without moving; returns how many there were.
        /// </summary>
        public abstract int Peek(int count, char[] chars);

        /// <summary>The text between two offsets.</summary>
        public abstract string GetString(int beg, int end);

        /// <summary>The offset of the next character Read returns.</summary>
        public abstract int Pos { get; set; }

        /// <summary>The number of characters in the source.</summary>
        public abstract int Length { get; }
    }
}

namespace Zenletia.Parsers.Coco.Buffers
{
    /// <summary>A buffer over a string (or a part of one).</summary>
    public class StringBuffer : Buffer
    {
        private readonly string source;
        private readonly int start;
        private readonly int end;
        private int pos;

        public StringBuffer(string source)
            : this(source, 0, source.Length)
        {
        }

        /// <summary>A buffer over <paramref name="length"/> characters of <paramref name="source"/> from <paramref name="offset"/>.</summary>
        public StringBuffer(string source, int offset, int length)
        {
            this.source = source;
            start = offset;
            end = offset + length;
            pos = offset;
        }

        /// <summary>The whole string the buffer reads.</summary>
        public string Source => source;

        public override int Read() => pos < end ? source[pos++] : EOF;

        public override int Peek() => pos < end ? source[pos] : EOF;

        public override int Peek(int count, char[] chars)
        {
            int n = Math.Min(Math.Min(count, chars.Length), end - pos);
            if (n <= 0)
                return 0;
            source.CopyTo(pos, chars, 0, n);
            return n;
        }

        public override string GetString(int beg, int end)
        {
            beg = Math.Max(beg, start);
            end = Math.Min(end, this.end);
            return end > beg ? source.Substring(beg, end - beg) : string.Empty;
        }

        /// <summary>Offsets are those of the whole string, so tokens keep their place in it.</summary>
        public override int Pos
        {
            get => pos;
            set => pos = value < start ? start : value > end ? end : value;
        }

        public override int Length => end - start;
    }
}
