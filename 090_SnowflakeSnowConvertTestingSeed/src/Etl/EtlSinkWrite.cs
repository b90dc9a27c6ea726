namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// How a datasource is written into its sink table: replace the table or
/// update it in place, optionally keyed.
/// </summary>
internal sealed record EtlSinkWrite(string Mode, IReadOnlyList<string> Keys)
{
    private const string ReplaceMode = "replace";

    // Only "replace" overwrites the sink's existing rows; any other mode merges
    // into them.
    internal bool KeepsExistingRows
        => !string.Equals(Mode, ReplaceMode, StringComparison.OrdinalIgnoreCase);
}
