using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Protects text embedded as the body of a Snowflake dollar-quoted string (<c>$$ ... $$</c>), where the first
/// occurrence of the delimiter closes the body.
/// </summary>
public static class SfDollarQuotedBody
{
    private const char DollarSign = '$';
    private const string BodyDelimiter = "$$";

    /// <summary>
    /// Returns <paramref name="text"/> with a space inserted between every two adjacent dollar signs
    /// (including within a run of three or more dollars), or <paramref name="text"/> unchanged when it
    /// contains no <c>$$</c>.
    /// </summary>
    [return: NotNullIfNotNull(nameof(text))]
    public static string? NeutralizeDelimiters(string? text)
    {
        if (text == null || !text.Contains(BodyDelimiter, StringComparison.Ordinal))
        {
            return text;
        }

        // Each adjacent dollar pair adds one character, so the capacity is only a starting size.
        // Examples: "a$$b" becomes "a$ $b" and "$$$" becomes "$ $ $".
        var builder = new StringBuilder(text.Length);
        // Starting from '\0' means the first character can never count as the second half of a
        // pair.
        var previous = '\0';
        foreach (var current in text)
        {
            if (current == DollarSign && previous == DollarSign)
            {
                builder.Append(' ');
            }
            builder.Append(current);
            previous = current;
        }
        return builder.ToString();
    }
}
