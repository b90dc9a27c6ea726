using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Script.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.DrToSnow;
using Miberia.Druid.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Lowers Druid's native scan query:
/// <c>SELECT cols FROM ds [WHERE filters ∧ time predicate] [ORDER BY …] [LIMIT n]</c>.
/// The columns are remapped to the source's names (or <c>*</c> when none are given), the intervals plus
/// filter fold into one WHERE, and ORDER BY keeps its own order. With no LIMIT the query is the plain
/// unbounded scan and no LIMIT clause is emitted at all.
/// </summary>
[Export("DrNativeQuery->Snow", typeof(IExtensibleAstDelegate))]
public class DrNativeScanQueryTransformer
    : BaseTransformAstDelegate<DrNativeScanQuery, DrNativeQueryToSqlContext>
{
    static SqlEmit Sql => SqlEmit.Instance;
    static CalsEmit Cals => CalsEmit.Instance;

    // The contextual native-schema remap is supplied per transform (in Transform).

    private DrNativeColumnRenaming columnRenaming;

    protected override void Transform(DrNativeScanQuery node, IBuilderSlot target, DrNativeQueryToSqlContext ctx)
    {
        // The renaming is recomputed on every Transform, because one exported instance can lower
        // queries over different data sources; a stale value would remap against the wrong source.
        columnRenaming = DrNativeColumnRenaming.For(node.DataSource, ctx);
        ((ISequenceBuilder<IScriptStat>)target).Add(Cals.StatWithTermination(BuildSelect(node, ctx)));
    }

    private SqlSelect BuildSelect(DrNativeScanQuery node, DrNativeQueryToSqlContext ctx)
    {
        List<SqlExpr> columns = [];
        foreach (SqlExpr column in node.Columns) columns.Add(RemapColumn(column, ctx));
        // An empty column list selects every column, since SELECT with no select list would not
        // parse.
        if (columns.Count == 0) columns.Add(Sql.SingleNameExpr((SqlIdent)"*"));

        List<SqlSelectBodyClause> bodyClauses = [];
        bodyClauses.Add(Sql.FromClause(true, new List<SqlFromElement> { Sql.TableOrQueryFactor(columnRenaming is not null
            ? columnRenaming.RemapDataSource(node.DataSource)
            : DrNativeQueryLowering.ToName(node.DataSource)) }));
        // Without a renaming, the filter and intervals pass through unchanged apart from the time
        // column reference.
        Func<SqlExpr, SqlExpr>? transform = columnRenaming is not null
            ? columnRenaming.RemapAndQuoteDeep : null;
        DrNativeTimeColumn timeColumn = DrNativeTimeColumn.For(ctx, columnRenaming);
        SqlExpr? where = DrNativeQueryLowering.BuildWhere(node.Intervals, node.Filter, transform,
            timeColumn.Instant);
        if (where is not null) bodyClauses.Add(Sql.WhereClause(where));
        // ORDER BY remaps column by column rather than deeply, and keeps the node's key order,
        // since reordering would change the result.
        SqlOrderBy? orderBy = DrNativeQueryLowering.BuildOrderBy(node.OrderBy,
            columnRenaming is not null ? columnRenaming.RemapAndQuoteColumn : null);
        if (orderBy is not null) bodyClauses.Add(orderBy);
        // A LIMIT of zero is still emitted; only an absent limit omits the clause.
        if (node.Limit.HasValue) bodyClauses.Add(Sql.LimitClause(node.Limit.Value));

        return Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(columns), Sequence.Create(bodyClauses)));
    }

    private SqlExpr RemapColumn(SqlExpr column, DrNativeQueryToSqlContext ctx)
    {
        // With no renaming the column is returned as written, unquoted.
        if (columnRenaming is null) return column;
        // Remap the value the column produces while keeping the column's own name stable, by rebuilding
        // the alias with the remapped expression as its source rather than descending into its name.
        if (column is SqlExprAlias aliasedColumn)
            return aliasedColumn.Copy(
                columnRenaming.RemapAndQuoteDeep(aliasedColumn.Expr));
        return columnRenaming.RemapAndQuoteColumn(column);
    }
}
