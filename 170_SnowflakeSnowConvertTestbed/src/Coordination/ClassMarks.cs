namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Emptiness markers a predicate leaves on a column: a trimming comparison, or a comparison against a padded literal.
/// </summary>
internal readonly record struct ClassMarks(bool Trims, bool PaddedLiteral)
{
    public static ClassMarks None => default;

    /// <summary>
    /// True when either marker is set; None reports false.
    /// </summary>
    public bool Any => Trims || PaddedLiteral;
}
