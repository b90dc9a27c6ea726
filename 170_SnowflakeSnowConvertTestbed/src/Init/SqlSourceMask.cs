using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Replaces every SQL string literal with an empty literal ('') and every
/// comment with a single blank, so a stray quote or comment marker inside a
/// literal or comment cannot change how the rest of the text scans.
/// A doubled quote inside a literal escapes its quote.
/// </summary>
internal static partial class SqlSourceMask
{
    /// <summary>
    /// The doubled-quote branch keeps '' inside a literal from ending the match early; an unclosed
    /// literal or block comment stays unmasked.
    /// </summary>
    [GeneratedRegex("'(?:[^']|'')*'|--[^\\r\\n]*|/\\*.*?\\*/",
        RegexOptions.Singleline | RegexOptions.CultureInvariant)]
    private static partial Regex CommentOrLiteral();

    /// <summary>
    /// The empty literal keeps the quote count even, so later scanning stays balanced.
    /// </summary>
    public static string Masked(string source)
        => CommentOrLiteral().Replace(
            source,
            match => match.Value[0] == '\'' ? "''" : " ");
}
