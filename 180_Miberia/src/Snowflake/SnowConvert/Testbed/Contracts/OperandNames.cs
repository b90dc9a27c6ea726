namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Name of a named predicate operand with its identifier delimiters
/// stripped.
/// <para>
/// Going through this gives every caller one notion of column naming, so
/// surrounding whitespace and delimiters do not decide whether two names match.
/// </para>
/// </summary>
public static class OperandNames
{
    private static readonly char[] Delimiters = ['"', '\'', '[', ']', '`'];

    /// <summary>
    /// Name with its identifier delimiters removed, or null when nothing is
    /// left — the operand stays opaque rather than matching at the empty name.
    /// </summary>
    public static string Unbracketed(string name)
    {
        // Blank or null names become null instead of throwing on Trim.
        if (string.IsNullOrWhiteSpace(name))
        {
            return null;
        }
        // Delimiters are stripped only from the ends, and the whole set is removed in any mix. For
        // example, ' "[id]" ' becomes id, and an embedded quote survives.
        var cleaned = name.Trim().Trim(Delimiters).Trim();
        return cleaned.Length == 0 ? null : cleaned;
    }
}
