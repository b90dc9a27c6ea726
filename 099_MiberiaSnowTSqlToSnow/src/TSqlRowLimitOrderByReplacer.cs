using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces a <see cref="TSqlOrderBy"/> node that carries row-limit syntax with its Snowflake equivalents.
/// The original <c>ORDER BY</c> columns are split into a separate sibling clause. The row limit becomes
/// either a native <c>LIMIT</c>/<c>OFFSET</c> clause, when the offset and fetch row counts can stay there,
/// or a window-function <c>QUALIFY</c> clause.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRowLimitOrderByReplacer : TSqlMultiReplaceAstDelegate<TSqlOrderBy, SqlSelectBodyClause, TSqlToSnowContext>
{
    /// <summary>
    /// Row count placeholder emitted in the <c>LIMIT</c> clause when only an offset is kept.
    /// </summary>
    public const string NoLimit = "NULL";

    /// <summary>
    /// Applies to any <see cref="TSqlOrderBy"/> node in a <see cref="SqlSelectBody"/> parent whose
    /// offset/fetch syntax needs rewriting.
    /// </summary>
    /// <param name="node">T-SQL order by node.</param>
    /// <param name="context">Translation context.</param>
    /// <returns>True when rewriting is needed.</returns>
    protected override bool IsApplicable(TSqlOrderBy node, TSqlToSnowContext context) =>
        context.Parent is SqlSelectBody && NeedsRewrite(node);

    /// <summary>
    /// Detects row-limit syntax that needs either a native LIMIT clause or the QUALIFY rewrite path.
    /// </summary>
    /// <param name="node">T-SQL order by node.</param>
    /// <returns>True for offset/fetch forms that Snowflake cannot use directly.</returns>
    public static bool NeedsRewrite(TSqlOrderBy node)
    {
        // Fetch forms the QUALIFY builder cannot convert are left untouched, even when they also
        // carry an offset or a percent.
        if (node.Fetch.HasValue && !TSqlRowLimitQualifyBuilder.IsConvertibleFetchForm(node.Fetch.Value))
            return false;
        var fetchRowCount = GetFetchRowCount(node);
        // Percent and the HasValue2 form of Only always take the QUALIFY path, whatever the offset
        // is.
        if (node.Fetch.HasValue
            && (node.Fetch.Value.Quantity.Value.Percent.HasValue || node.Fetch.Value.Only.HasValue2))
            return true;
        // Without an offset, a rewrite is needed only when a fetch count exists and is not a row
        // count Snowflake accepts. A bare ORDER BY yields false here.
        if (!node.ResultOffset.HasValue)
            return fetchRowCount is not null && !TSqlRowLimitQualifyBuilder.IsSnowflakeRowCount(fetchRowCount);
        // An offset with no fetch always needs a rewrite. With both present, the rewrite happens
        // only when the pair cannot stay in LIMIT/OFFSET.
        return !node.Fetch.HasValue
            || !TSqlRowLimitQualifyBuilder.CanStayInRowLimitClause(GetOffsetRowCount(node), fetchRowCount);
    }

    /// <summary>
    /// Creates the ordered sibling clause and either a <c>LIMIT</c>/<c>OFFSET</c> clause or a <c>QUALIFY</c> clause.
    /// </summary>
    /// <param name="node">T-SQL order by node.</param>
    /// <param name="ctx">Translation context.</param>
    /// <returns>Replacement select-body clauses.</returns>
    protected override SqlSelectBodyClause[] NewNodes(TSqlOrderBy node, TSqlToSnowContext ctx)
    {
        var offsetRowCount = GetOffsetRowCount(node);
        var fetchRowCount = GetFetchRowCount(node);
        // The copied ORDER BY carries no offset or fetch. This keeps the row limit from being
        // emitted twice next to the new LIMIT or QUALIFY clause.
        var splitOrderBy = TSql.OrderBy(node.Columns, resultOffset: null, fetch: null);
        var hasPercent = node.Fetch.Value?.Quantity.Value?.Percent.HasValue == true;
        var hasFetchOnly = node.Fetch.Value?.Only.HasValue2 == true;
        // The percent and fetch-only checks mirror NeedsRewrite, so those forms never reach the
        // LIMIT branch.
        if (offsetRowCount is not null
            && !hasPercent
            && !hasFetchOnly
            && TSqlRowLimitQualifyBuilder.CanStayInRowLimitClause(offsetRowCount, fetchRowCount))
        {
            // The ORDER BY comes first and the LIMIT follows it. NoLimit fills the row count slot
            // of the LIMIT clause.
            return
            [
                splitOrderBy,
                Sf.Limit(
                    Sql.SingleNameExpr(NoLimit),
                    Sf.Offset(offsetRowCount))
            ];
        }

        // QUALIFY is placed before the split ORDER BY, the reverse of the LIMIT branch.
        return
        [
            TSqlRowLimitQualifyBuilder.BuildQualify(offsetRowCount, fetchRowCount, node, null, hasPercent, hasFetchOnly),
            splitOrderBy
        ];
    }

    /// <summary>
    /// This is null when there is no fetch or no quantity.
    /// </summary>
    private static SqlExpr? GetFetchRowCount(TSqlOrderBy orderBy) =>
        orderBy.Fetch.Value?.Quantity.Value?.RowCount;

    /// <summary>Resolves the offset row count from an order-by node.</summary>
    /// <param name="orderBy">The T-SQL order-by source node.</param>
    /// <returns>The offset row count expression, or <see langword="null" /> when the order-by has no offset.</returns>
    public static SqlExpr? GetOffsetRowCount(TSqlOrderBy orderBy) =>
        orderBy.ResultOffset.Value?.OffsetRowCount;
}

/// <summary>
/// Converts T-SQL's default ORDER BY null placement into an explicit Snowflake direction when the
/// order-by feeds a row-limit rewrite.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRowLimitOrderDirectionReplacer : TSqlSingleReplaceAstDelegate<SqlOrderDirection, SqlOrderDirection, TSqlToSnowContext>
{
    /// <summary>
    /// Applies to ORDER BY expressions without explicit null placement whose order-by has offset/fetch syntax
    /// or belongs to a select with a TOP clause.
    /// </summary>
    /// <param name="node">T-SQL order direction node.</param>
    /// <param name="context">Translation context.</param>
    /// <returns>True when TSQL default null placement must be made explicit.</returns>
    protected override bool IsApplicable(SqlOrderDirection node, TSqlToSnowContext context)
    {
        // An explicit NULLS FIRST/LAST is kept as written. ROW_NUMBER keys are skipped, and so is
        // any key whose parent is not a T-SQL order-by.
        if (node.NullsDirec.HasValue || IsRowNumber(node.Expr)
            || context.Parent is not TSqlOrderBy orderBy)
                return false;
        if (orderBy.ResultOffset.HasValue || orderBy.Fetch.HasValue)
            return true;
        // The nearest enclosing select body is found through the parent chain.
        var parents = context.GetParents();
        var selectBody = parents.FirstOfType<SqlSelectBody>(context);
        // Reference equality requires this order-by to be the select's own clause, not an
        // equal-looking one nested deeper. TOP alone makes the null placement matter for which
        // rows are kept.
        return selectBody is not null && ReferenceEquals(selectBody.OrderByClause, orderBy)
            && selectBody.StartOptions.Any(option => option is TSqlTopClause);
    }

    /// <summary>
    /// Adds explicit NULLS FIRST/NULLS LAST using SQL Server direction semantics.
    /// </summary>
    /// <param name="node">Original T-SQL order direction node.</param>
    /// <param name="ctx">Translation context.</param>
    /// <returns>Order direction with explicit null placement.</returns>
    protected override SqlOrderDirection NewNode(SqlOrderDirection node, TSqlToSnowContext ctx) => node.WithTSqlNullPlacement(ctx);

    private static bool IsRowNumber(SqlExpr key) =>
        key is SqlCompositeFunction function
        && string.Equals(function.GetNodeName(), "ROW_NUMBER", System.StringComparison.OrdinalIgnoreCase);
}
