namespace Miberia.Snow.TSqlToSnow.Utils;

using Miberia.AnsiSql.AST;

/// <summary>
/// <span class="brief-description">TSqlOrderDirectionExtensions class</span>
/// <para>
/// Ordering direction extensions for controlling null placement.
/// </para>
/// </summary>
public static class TSqlOrderDirectionExtensions
{
    private const string DescKeyword = "DESC";

    /// <summary>
    /// <span class="brief-description">WithTSqlNullPlacement method</span>
    /// <para>
    /// Decide NULLS FIRST/LAST with per-direction defaults matching T-SQL sort semantics:
    /// T-SQL treats the lowest value as NULL, so ASC defaults to NULLS FIRST while the
    /// descending default is NULLS LAST instead of Snowflake's opposite default.
    /// </para>
    /// </summary>
    /// <param name="node">The SqlOrderDirection being processed</param>
    /// <param name="ctx">The migration context</param>
    public static SqlOrderDirection WithTSqlNullPlacement(
        this SqlOrderDirection node,
        TSqlToSnowContext ctx)
    {
        // A missing direction or ASC both count as ascending, so only an explicit DESC gets NULLS
        // LAST.
        bool isDesc = true.Equals(node.Direc.HasValue &&
            node.Direc.Value is SqlAscDescDirection ascDesc &&
            string.Equals(ascDesc.Direction.Text, DescKeyword, StringComparison.OrdinalIgnoreCase));
        NullDirection placement = isDesc
            ? NullDirection.Last
            : NullDirection.First;

        // The direction is dropped and only the null placement is emitted, so a DESC node keeps
        // its descending order only if Copy leaves the direction text in place.
        return node.Copy(
            null,
            direc: null,
            nullsDirec: SqlEmit.Instance.NullsFirstLast(placement, default),
            ctx);
    }
}
