/*
 * Merges a lowered shred's tag filters into an existing WHERE clause when the FROM clause of the
 * nearest enclosing select body is decorated as deferring them there. The FROM clause replacer
 * omits its own trailing WHERE clause under that same decoration, so the filters are added once.
 */
#region Usings Directives

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Contexts;
using Miberia.Snow.TSqlToSnow.Utilities;

#endregion

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// ANDs the tag filters of a lowered shred, deferred to the WHERE clause of its
/// select body, into that clause's condition.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNodesShredWhereClauseReplacer
    : TSqlSingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, TSqlToSnowContext, TSqlXmlNodesShredWhereClauseContext>
{
    private readonly TSqlXmlNodesShredEmitter emitter;

    [ImportingConstructor]
    public TSqlXmlNodesShredWhereClauseReplacer(TSqlXmlNodesShredEmitter emitter)
    {
        this.emitter = emitter;
    }

    private static SqlEmit Sql => SqlEmit.Instance;

    public override PriorityLevel SCPriority => PriorityLevel.Level6;

    protected override bool IsApplicable(
        SqlWhereClause node,
        TSqlToSnowContext context,
        out TSqlXmlNodesShredWhereClauseContext localCtx)
    {
        // The filters live in the enclosing select body: the predicate travels with
        // the FROM clause that owns the lowered shred.
        localCtx = default;
        var filters = FindTagFilters(context);
        if (filters == null || filters.IsEmpty)
        {
            return false;
        }

        localCtx.TagFilters = filters;
        return true;
    }

    protected override SqlWhereClause NewNode(
        SqlWhereClause node,
        TSqlToSnowContext ctx,
        ref TSqlXmlNodesShredWhereClauseContext localCtx)
    {
        var filters = localCtx.TagFilters;
        // The existing condition is parenthesized so an OR inside it stays grouped when the
        // filters are ANDed on; for a = 1 OR b = 2 the filters then apply to the whole
        // disjunction.
        var condition = Sql.ParenthesizedExpr(new List<SqlExpr> { node.Condition });
        var newCondition = this.emitter.ConjoinTagFilters(filters, condition);
        return node.Copy(newCondition, ctx);
    }

    private static TSqlXmlNodesShredTagFilters FindTagFilters(TSqlToSnowContext ctx)
    {
        // Only the nearest select body is consulted; having no select body, no FROM clause or no
        // decoration each yields null.
        var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        if (selectBody is { FromClause: { } source }
            && TSqlXmlShredDecorations.TryGetXmlNodesFiltersInWhere(source, ctx.ItemInstance, out var filters))
        {
            return filters;
        }

        return null;
    }
}
