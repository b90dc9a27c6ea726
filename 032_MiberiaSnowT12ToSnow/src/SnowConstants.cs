namespace Miberia.Snow.Constants;

/// <summary>
/// Snowflake spelling constants that this part's helpers name as Constants.Snow.* (QueryColumnCollectionHelper
/// trims identifier delimiters with it); written from those callers.
/// </summary>
internal static class Snow
{
    public const char DoubleQuote = '"';
}
