namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One branch arm a generated row was credited with: the global branch id and the arm.
/// Compared by value, so (id, arm) pairs can be collected in sets.
/// </summary>
internal readonly record struct WitnessArm(string BranchId, BranchArm Arm);

/// <summary>
/// One generated row projected onto the columns a witness lookup asks for: the cell value per
/// column (null where the row has none) and the branch arms the row was credited with.
/// </summary>
internal sealed record WitnessRow(
    IReadOnlyDictionary<string, string?> Cells,
    IReadOnlyList<WitnessArm> Arms)
{
    /// <summary>The row's value of a column, the name matched ignoring case; null where the row has none.</summary>
    public string? Value(string column) =>
        Cells.TryGetValue(column, out var value)
            ? value
            : Cells.FirstOrDefault(cell => string.Equals(cell.Key, column, StringComparison.OrdinalIgnoreCase)).Value;
}
