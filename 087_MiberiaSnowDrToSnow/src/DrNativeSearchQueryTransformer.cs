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
/// Lowers Druid's non-standard SEARCH query, which searches one or more dimensions for a predicate:
/// <c>SELECT DISTINCT dims… FROM ds [WHERE predicate ∧ __time in intervals] [LIMIT n]</c>. It maps to a direct
/// SELECT DISTINCT over the source, and the optional intervals are plain time bounds ANDed with the
/// predicate. LIMIT stays a direct suffix.
/// </summary>
[Export("DrNativeQuery->Snow", typeof(IExtensibleAstDelegate))]
public class DrNativeSearchQueryTransformer
    : BaseTransformAstDelegate<DrNativeSearchQuery, DrNativeQueryToSqlContext>
{
    static SqlEmit Sql => SqlEmit.Instance;
    static CalsEmit Cals => CalsEmit.Instance;

    // The contextual native-schema remap is supplied per transform (in Transform); the search time
    // filter resolves to the source's time column (under its possibly renamed name), and the
    // standalone fallback stays a plain quote.
    private DrNativeColumnRenaming columnRenaming;
    /// <summary>
    /// This default applies only until Transform replaces it, and it treats the time column as
    /// non-epoch, so it is a plain quoted reference.
    /// </summary>
    private DrNativeTimeColumn timeColumn = new(false, DrNativeColumnRenaming.QuoteOnly);

    protected override void Transform(DrNativeSearchQuery node, IBuilderSlot target, DrNativeQueryToSqlContext ctx)
    {
        columnRenaming = DrNativeColumnRenaming.For(node.DataSource, ctx);
        // This must run after the renaming is set, because the time column reference is built from
        // the renaming's quote function.
        timeColumn = DrNativeTimeColumn.For(ctx, columnRenaming);
        ((ISequenceBuilder<IScriptStat>)target).Add(Cals.StatWithTermination(BuildSelect(node)));
    }

    private SqlSelect BuildSelect(DrNativeSearchQuery node)
    {
        List<SqlExpr> dimensions = [];
        // Dimensions are remapped as single columns, not descended into.
        foreach (SqlExpr dimension in node.Dimensions)
            dimensions.Add(columnRenaming is not null ? columnRenaming.RemapAndQuoteColumn(dimension) : dimension);

        List<SqlSelectBodyClause> bodyClauses = [];
        bodyClauses.Add(Sql.FromClause(true, new List<SqlFromElement> { Sql.TableOrQueryFactor(columnRenaming is not null
            ? columnRenaming.RemapDataSource(node.DataSource)
            : ToName(node.DataSource)) }));
        SqlExpr? where = BuildWhere(node);
        if (where is not null) bodyClauses.Add(Sql.WhereClause(where));
        // LIMIT applies to the distinct rows, because DISTINCT is a set quantifier of the same
        // SELECT.
        if (node.Limit.HasValue) bodyClauses.Add(Sql.LimitClause(node.Limit.Value));

        return Sql.Select(Sql.SelectBody(
            Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()),
            Sequence.Create<SqlExpr, SqlComma>(dimensions),
            Sequence.Create<SqlSelectBodyClause>(bodyClauses)));
    }

    // The search predicate and the intervals emit as ANDed plain predicates.
    private SqlExpr? BuildWhere(DrNativeSearchQuery node)
    {
        // Each call builds a fresh time reference, so no expression node is shared between
        // comparisons.
        SqlExpr TimeRef() => timeColumn.Instant();
        List<SqlExpr> conjuncts = [];
        if (node.SearchPredicate.HasValue)
            conjuncts.Add(columnRenaming is not null
                ? columnRenaming.RemapAndQuoteDeep(node.SearchPredicate.Value)
                : node.SearchPredicate.Value);
        // The intervals are copied first so the count can select the shape: with none, no time
        // bound is added.
        List<DrInterval> bounded = new();
        foreach (DrInterval interval in node.Intervals) bounded.Add(interval);
        // One interval becomes two half-open conjuncts, time >= start AND time < end, so an
        // instant equal to End is excluded.
        if (bounded.Count == 1)
        {
            conjuncts.Add(Sql.GtEq(TimeRef(), bounded[0].Start));
            conjuncts.Add(Sql.Lt(TimeRef(), bounded[0].End));
        }
        else if (bounded.Count > 1)
        {
            List<SqlExpr> intervals = [];
            foreach (DrInterval interval in bounded)
                intervals.Add(Sql.ParenthesizedExpr(new List<SqlExpr> { Sql.And(Sql.GtEq(TimeRef(), interval.Start),
                    Sql.Lt(TimeRef(), interval.End)) }));
            conjuncts.Add(Sql.ParenthesizedExpr(new List<SqlExpr> { intervals.Aggregate((left, right) => Sql.Or(left, right)) }));
        }
        // With neither a predicate nor intervals there is no WHERE; otherwise the parts are
        // left-folded with AND, as in p AND t1 AND t2.
        return conjuncts.Count == 0 ? null : conjuncts.Aggregate((left, right) => Sql.And(left, right));
    }

    private static SqlName ToName(SqlExpr expr)
    {
        if (expr is SqlSingleNameExpr single) return Sql.SimpleName(single.Name);
        // Only a bare name can be a data source here; any other expression throws rather than
        // emitting an invalid FROM.
        throw new InvalidOperationException($"Expected a simple-name expression but found '{expr?.GetType().Name}'.");
    }
}
