using System.IO.Hashing;
using System.Text;

namespace Snowflake.SnowConvert.SparkCommon.Logging.FileId;

/// <summary>
/// Makes a short id from the CRC-32 of a path's UTF-8 bytes, as eight hex characters.
/// </summary>
public static class FileIdHelper
{
    private static readonly Crc32 Crc32Object = new();
    private const string Separator = "-";

    public static string GenerateId(string file)
    {
        var bytes = Encoding.UTF8.GetBytes(file);

        // The shared Crc32 instance holds state between Append and GetHashAndReset, so calls from
        // several threads are serialised on it.
        lock (Crc32Object)
        {
            Crc32Object.Append(bytes);
            return BitConverter.ToString(Crc32Object.GetHashAndReset()).Replace(Separator, string.Empty);
        }
    }
}
