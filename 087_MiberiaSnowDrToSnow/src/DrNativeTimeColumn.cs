using Miberia.AnsiSql.AST;
using Miberia.Cal.Sql.Ast;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// The timestamp column of a native Druid scan and whether it is epoch milliseconds, per the source's
/// <c>timeColumnMillis</c>. It converts <c>__time</c> (and any reference to it, including inside functions)
/// into a plain instant and treats a <c>CAST(&lt;time-ish&gt; AS TIMESTAMP)</c> dimension as that same
/// instant. With no epoch-millis time column it degenerates to the plain instant.
/// </summary>
public sealed class DrNativeTimeColumn
{
    private const string ColumnName = "__time";

    private readonly Func<SqlSingleNameExpr, SqlExpr> columnReference;

    public DrNativeTimeColumn(bool isEpochMillis, Func<SqlSingleNameExpr, SqlExpr> columnReference)
    {
        IsEpochMillis = isEpochMillis;
        this.columnReference = columnReference;
    }

    public bool IsEpochMillis { get; }
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// The time column itself as a plain instant.
    /// </summary>
    /// <returns>A reference to the time column, converted to an instant when the source is epoch milliseconds.</returns>
    public SqlExpr Instant() => AsInstant(EpochNumber());

    /// <summary>
    /// Treats a reference to the time column as a plain instant (epoch milliseconds converted).
    /// </summary>
    /// <param name="reference">A reference to the time column, already under any renaming.</param>
    /// <returns>The reference unchanged, or converted milliseconds-to-timestamp when it is epoch milliseconds.</returns>
    public SqlExpr AsInstant(SqlExpr reference) =>
        IsEpochMillis ? DrFunctionCallBuilder.MillisToTimestamp(reference) : reference;

    /// <summary>
    /// Whether <paramref name="expr"/> is a <c>CAST(&lt;time&gt; AS TIMESTAMP)</c> dimension that already
    /// denotes the time column's instant, so the cast is dropped rather than casting an epoch number.
    /// </summary>
    /// <param name="expr">The expression to test.</param>
    /// <returns>True for a <c>CAST(&lt;time&gt; AS TIMESTAMP)</c> over an epoch-millis time column.</returns>
    public bool IsTimestampStringDimension(SqlExpr expr)
    {
        // When the time column is already a timestamp, a CAST to TIMESTAMP is meaningful and is
        // kept.
        if (!IsEpochMillis) return false;
        // Only an operand that is exactly the bare __time name matches; a cast of an expression
        // over __time does not.
        if (expr is SqlCastSpecification cast &&
            cast.CastOperand.Operand is { HasValue1: true, Value1: { } operand })
            return IsTimeColumn(operand);
        return false;
    }

    /// <summary>
    /// The dimension expression under the renamed names, with <c>__time</c> (and any bare instant reference,
    /// e.g. in a function) turned into an instant.
    /// </summary>
    /// <param name="expr">A Druid SQL dimension expression.</param>
    /// <returns>The remapped expression, the converted reference, or a quoted column otherwise.</returns>
    public SqlExpr Expression(SqlExpr expr)
    {
        if (IsTimestampStringDimension(expr)) return Instant();
        // Inside a function, a bare __time is converted before the function sees it, and other
        // leaves are only renamed.
        if (IsEpochMillis && expr is SqlFunctionExpr)
            return DrNativeColumnRenaming.MapLeaves(expr, InstantLeaf);
        // Outside functions, leaves are only renamed, so a top-level __time keeps its epoch
        // number.
        return DrNativeColumnRenaming.MapLeaves(expr, columnReference);
    }

    internal static DrNativeTimeColumn For(DrNativeQueryToSqlContext ctx, DrNativeColumnRenaming? renaming) =>
        renaming is not null
            ? new DrNativeTimeColumn(ctx.TimeEpochMillis, renaming.RemapAndQuoteColumn)
            : new DrNativeTimeColumn(ctx.TimeEpochMillis, DrNativeColumnRenaming.QuoteOnly);

    private static bool IsTimeColumn(SqlExpr expr) =>
        expr is SqlSingleNameExpr { Name: { } name } && name.Text == ColumnName;

    /// <summary>
    /// The reference is built from the source name __time so that the renaming decides the emitted
    /// name.
    /// </summary>
    private SqlExpr EpochNumber() => columnReference(Sql.SingleNameExpr((SqlIdent)ColumnName));

    private SqlExpr InstantLeaf(SqlSingleNameExpr leaf)
    {
        SqlExpr rendered = columnReference(leaf);
        return IsTimeColumn(leaf) ? AsInstant(rendered) : rendered;
    }
}
