namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Where each row-scoped join column's draws land, decided before anything is generated. The groups
/// take the table's last rows, laid end to end in declaration order.
/// </summary>
internal static class RowScopedJoinLayout
{
    /// <summary>
    /// The groups, in table rows: group i spans [FirstRow, FirstRow + Rows). The joins are laid end to
    /// end in declaration order so that they end at the table's last row; when they ask for more rows than
    /// the table holds they start at row 0, a slice lying wholly beyond the total is dropped, and one
    /// straddling it is shortened, each with a warning.
    /// </summary>
    public static (IReadOnlyList<RowScopedJoinGroup> Groups, IReadOnlyList<string> Warnings) Place(
        string table, IReadOnlyList<RowScopedJoinBinding> joins, int rowCount)
    {
        if (joins.Count == 0)
        {
            return ([], []);
        }

        // The sum is taken in long so that many large join_rows requests cannot overflow int.
        long requested = joins.Sum(j => (long)j.Rows);
        // Example: 10 rows and joins asking 3 and 4 rows start at row 3, giving rows 3–5 and 6–9;
        // asking 8 and 5 starts at row 0, giving rows 0–7 and 8–9 with a warning for the second.
        int placedBegin = (int)Math.Max(0L, rowCount - requested);
        var groups = new List<RowScopedJoinGroup>(joins.Count);
        var warnings = new List<string>();
        foreach (var join in joins)
        {
            // This can be zero or less once earlier joins have used up the table; such a join is
            // warned about and dropped.
            int rows = Math.Min(join.Rows, rowCount - placedBegin);
            if (rows < join.Rows)
            {
                warnings.Add(
                    $"{table}.{join.Column}: join_rows for '{join.User}' to {join.Binding.Target.ParentTable}" +
                    $".{join.Binding.ParentColumnOrder[0]} " +
                    $"asked for {join.Rows} row(s) but the table holds {Math.Max(0, rows)} for it ({rowCount} row(s) in total, " +
                    "limited by its key domain or load-target policy); the shortfall keeps its generated values.");
            }

            if (rows > 0)
            {
                groups.Add(new RowScopedJoinGroup(join, placedBegin, rows));
                placedBegin += rows;
            }
        }

        return (groups, warnings);
    }
}
