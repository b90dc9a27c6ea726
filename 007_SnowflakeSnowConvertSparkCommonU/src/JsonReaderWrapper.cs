/*
 * Streams JSON tokens from a Stream through a Utf8JsonReader over a byte buffer that is refilled
 * whenever the reader runs out of data mid-document. The reader state is carried into each new
 * reader, so callers just loop on Read and query the current token.
 */
using System.Text.Json;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public ref struct JsonReaderWrapper
{
    Utf8JsonReader _reader;
    byte[] _buffer;
    int _length;
    readonly Stream _stream;

    public JsonReaderWrapper(Stream stream, int bufferSize = 4096)
    {
        _buffer = new byte[bufferSize];
        _stream = stream;
        var bytesRead = _stream.Read(_buffer);
        _length = bytesRead;

        // The block is marked final when the first read returns fewer bytes than the buffer holds.
        _reader = new Utf8JsonReader(_buffer.AsSpan(0, _length), bytesRead < _buffer.Length, state: default);
    }

    public JsonTokenType TokenType => _reader.TokenType;

    public string GetString() => _reader.GetString();

    public bool GetBoolean() => _reader.GetBoolean();

    public int GetInt() => _reader.GetInt32();


    public bool Read()
    {
        if (!_reader.Read())
        {
            if (_reader.IsFinalBlock)
            {
                return false;
            }
            int bytesRead;
            if (_reader.BytesConsumed < _length)
            {
                Span<byte> leftover = _buffer.AsSpan((int)_reader.BytesConsumed, _length - (int)_reader.BytesConsumed);
                // The bytes of an unfinished token move to the buffer start; if they fill the
                // whole buffer, it doubles, e.g. 4096 to 8192, so the next read has room.
                if (leftover.Length == _buffer.Length)
                {
                    Array.Resize(ref _buffer, _buffer.Length * 2);
                }
                leftover.CopyTo(_buffer);
                bytesRead = _stream.Read(_buffer.AsSpan(leftover.Length));
                _length = leftover.Length + bytesRead;
            }
            else
            {
                bytesRead = _stream.Read(_buffer);
                _length = bytesRead;
            }
            // CurrentState lets the new reader resume mid-token; a zero-byte read marks the final
            // block, and the recursive call retries on the refilled data.
            _reader = new Utf8JsonReader(_buffer.AsSpan(0, _length), bytesRead == 0, _reader.CurrentState);
            return Read();
        }
        return true;
    }

    public bool ValueTextEquals(string textToCompareTo) => _reader.ValueTextEquals(textToCompareTo);

    /// <summary>
    /// Advances by one token only, so on a property name it lands on that property's value.
    /// </summary>
    public void Skip() => Read();
}
