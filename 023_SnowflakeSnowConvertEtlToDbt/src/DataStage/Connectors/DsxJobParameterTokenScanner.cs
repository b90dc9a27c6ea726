/*
 * Splits strings at '#' characters into literal text and parameter token names. Scan switches
 * between literal and token state at each '#' and sends the buffered text to the matching
 * callback. ExtractTokenNames keeps only the tokens, and ExtractWholeToken accepts only a value
 * that is exactly one token.
 */
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

public static class DsxJobParameterTokenScanner
{
    public static string? ExtractWholeToken(string value)
    {
        var trimmed = value.Trim();
        if (trimmed.Length < 2 || trimmed[0] != '#' || trimmed[^1] != '#')
        {
            return null;
        }

        // A '#' between the two ends rejects the value, so "#a#b#" returns null, while " #p# "
        // returns "p".
        if (trimmed.IndexOf('#', 1, trimmed.Length - 2) >= 0)
        {
            return null;
        }

        return trimmed[1..^1];
    }

    public static IReadOnlyList<string> ExtractTokenNames(string value)
    {
        var result = new List<string>();
        Scan(value, _ => { }, result.Add);
        return result;
    }

    public static void Scan(string value, Action<string> onLiteral, Action<string> onToken)
    {
        var buf = new StringBuilder();
        var inToken = false;
        foreach (var c in value)
        {
            if (c == '#')
            {
                if (inToken)
                {
                    onToken(buf.ToString());
                }
                else
                {
                    onLiteral(buf.ToString());
                }

                buf.Clear();
                inToken = !inToken;
            }
            else
            {
                buf.Append(c);
            }
        }

        // The text left at the end always goes to onLiteral, even inside an unclosed token, so
        // "x#ab" yields the literals "x" and "ab". Empty literals are emitted too: "#p#" yields
        // "", then the token "p", then "".
        onLiteral(buf.ToString());
    }
}
