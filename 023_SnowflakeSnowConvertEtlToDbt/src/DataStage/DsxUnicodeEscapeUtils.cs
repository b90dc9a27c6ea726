using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Decodes DataStage Unicode escape sequences (e.g. \(FF0C)) found in DSX string literals
/// based on the character set declared on the owning node.
/// </summary>
public static class DsxUnicodeEscapeUtils
{
    /// <summary>
    /// Matches a backslash, an opening parenthesis, exactly four hex digits and a closing
    /// parenthesis; shorter or longer runs are left as literal text.
    /// </summary>
    private static readonly Regex EscapePattern = new(
        @"\\\(([0-9A-Fa-f]{4})\)",
        RegexOptions.Compiled);

    /// <summary>
    /// Decodes DataStage Unicode escape sequences found in <paramref name="text"/>.
    /// When <paramref name="characterSet"/> is null (node's CharacterSet property absent),
    /// the text is returned unchanged.
    /// </summary>
    /// <param name="text">Raw DSX text possibly containing \(XXXX) sequences.</param>
    /// <param name="characterSet">
    /// The node's CharacterSet property value, or null if the property is absent.
    /// </param>
    /// <returns>
    /// Text with recognised escape sequences replaced by their character equivalents,
    /// or the original text when <paramref name="characterSet"/> is null or the text
    /// contains no recognisable escape sequences.
    /// </returns>
    public static string Decode(string? text, string? characterSet)
    {
        // A null character set means the node declared none, so escapes are not decoded at all;
        // the IsMatch check avoids a Replace allocation when nothing matches.
        if (characterSet is null || string.IsNullOrEmpty(text) || !EscapePattern.IsMatch(text))
        {
            return text!;
        }

        return EscapePattern.Replace(text, ConvertEscape);
    }

    /// <summary>
    /// MatchEvaluator for the escape pattern. Applies fullwidth-to-halfwidth
    /// normalisation for range U+FF01-U+FF5E. Surrogate code points are
    /// returned unchanged.
    /// </summary>
    private static string ConvertEscape(Match match)
    {
        // The pattern guarantees four hex digits, so parsing cannot fail and the value is at most
        // 0xFFFF.
        var codePoint = int.Parse(
            match.Groups[1].Value,
            NumberStyles.HexNumber,
            CultureInfo.InvariantCulture);

        // Leave surrogates (U+D800 - U+DFFF)
        if (codePoint is >= 0xD800 and <= 0xDFFF)
        {
            // A lone surrogate cannot become a valid string through ConvertFromUtf32, which throws
            // for this range, so the escape text is kept as written.
            return match.Value;
        }

        // Normalise fullwidth ASCII / punctuation to halfwidth equivalents.
        if (codePoint is >= 0xFF01 and <= 0xFF5E)
        {
            // Fullwidth forms sit 0xFEE0 above ASCII, e.g. \(FF0C) gives 0xFF0C - 0xFEE0 = 0x2C, a
            // comma.
            return ((char)(codePoint - 0xFEE0)).ToString();
        }

        return char.ConvertFromUtf32(codePoint);
    }
}
