using System.Security.Cryptography;
using System.Text;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class HashUtils
{
    /// <summary>
    /// Generates a short has for a given string using MD5 and a Base32 encoding that removes the padding characters "=".
    /// </summary>
    /// <param name="input">The text to calculate the short hash.</param>
    /// <param name="length">Number of characters of the resulting string.</param>
    /// <returns>A string with a short hash.</returns>
    /// <remarks>
    /// The hash string for empty or null inputs is "LVUZEPVK5G7OBFNAXLQMHABP".
    /// MD5 has 128 bits -> 16 bytes.
    /// Base32 has 5 bits per character -> 128 / 5 = 25,6" one extra character and 2 bits.
    /// Removes "=" group of padding characters -> 24, 2 characters.
    /// </remarks>
    public static string GetShortHash(string? input, int length = 6)
    {
        input ??= string.Empty;
        // length is kept between 1 and the encoded hash length.
        length = Math.Max(length, 1);
            
        // ASCII encoding turns every non-ASCII character into '?', so inputs that differ only in
        // such characters get the same hash.
        var hash = MD5.HashData(Encoding.ASCII.GetBytes(input));
        var hashString = SimpleBase.Base32.Rfc4648.Encode(hash, false);

        var charactersToRemove = Math.Min(length, hashString.Length);
        return hashString[..charactersToRemove];
    }
}
