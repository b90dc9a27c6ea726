namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Builds composite keys from two parts.
/// </summary>
public static class EtlCompositeIdentityKey
{
    /// <summary>
    /// Concatenates two trimmed keys into one, using a character that should never appear in either key
    /// (U+0001 start-of-heading).
    /// </summary>
    public static string Join(string left, string right) => left?.Trim() + "\x01" + right?.Trim();
}
