/*
 * Works out a file's text encoding by first matching its leading bytes against known byte order
 * marks and, when none matches, falling back to the encoding a StreamReader settles on. The BOM
 * path opens the file once to read at most four bytes, and the fallback opens it again.
 */
using System.Text;

namespace Miberia.Snow.ScopeValidator.EncodingUtils
{
    public static class EncodingDetector
    {
        // return value cannot be null, defaults to utf-8 no bom.
        public static Encoding DetectEncoding(string filePath)
        {
            return DetectEncodingThroughBom(filePath) ?? DetectEncodingStreamReader(filePath);
        }

        private static Encoding? DetectEncodingThroughBom(string filePath)
        {
            using var file = File.OpenRead(filePath);

            // Length needs a seekable stream, so a stream that cannot read or seek returns null
            // and leaves the choice to the StreamReader path.
            if (!file.CanRead || !file.CanSeek)
            {
                return null;
            }

            // Reads min(length, 4) bytes: a one-byte file yields a one-byte buffer, which
            // DetectBomBytes rejects as shorter than two.
            byte[] bomBytes = new byte[file.Length > 4 ? 4 : file.Length];

            file.Read(bomBytes, 0, bomBytes.Length);

            return DetectBomBytes(bomBytes);
        }

        private static Encoding? DetectBomBytes(byte[] bomBytes)
        {
            if (bomBytes.Length < 2)
            {
                return null;
            }

            // FF FE 00 00 is excluded here so a UTF-32LE mark is not taken for UTF-16LE and
            // instead reaches the four-byte check below.
            if (bomBytes[0] == 0xff && bomBytes[1] == 0xfe &&
                (bomBytes.Length < 4 || bomBytes[2] != 0 || bomBytes[3] != 0))
            {
                return Encoding.Unicode;
            }

            if (bomBytes[0] == 0xfe && bomBytes[1] == 0xff)
            {
                return Encoding.BigEndianUnicode; 
            }

            // The length guards come before each longer pattern so shorter buffers are never
            // indexed past their end.
            if (bomBytes.Length < 3)
            {
                return null;
            }

            if (bomBytes[0] == 0xef && bomBytes[1] == 0xbb && bomBytes[2] == 0xbf)
            {
                return Encoding.UTF8;
            }

            if (bomBytes[0] == 0x2b && bomBytes[1] == 0x2f && bomBytes[2] == 0x76)
            {
                return Encoding.UTF7;
            }

            if (bomBytes.Length < 4)
            {
                return null;
            }

            if (bomBytes[0] == 0xff && bomBytes[1] == 0xfe && bomBytes[2] == 0 && bomBytes[3] == 0)
            {
                return Encoding.UTF32; //UTF-32LE
            }

            if (bomBytes[0] == 0 && bomBytes[1] == 0 && bomBytes[2] == 0xfe && bomBytes[3] == 0xff)
            {
                return Encoding.GetEncoding(12001);   //UTF-32BE
            }

            return null;
        }

        private static Encoding DetectEncodingStreamReader(string filePath)
        {
            using var reader = new StreamReader(filePath, detectEncodingFromByteOrderMarks: true);

            // Peek forces a first read, and only after a read does CurrentEncoding reflect any
            // byte order mark.
            reader.Peek();
            Encoding encoding = reader.CurrentEncoding;

            // A result equal to Encoding.UTF8 is replaced with a UTF-8 encoding that emits no BOM.
            return object.Equals(encoding, Encoding.UTF8) ? new UTF8Encoding(false) : encoding;
        }
    }
}
