/*
 * Picks out SELECT bodies whose first FROM source is a built-in key_constraints object that the
 * system catalog mapper can map. Such a body is rejected if it is the subquery of an anti-join, or
 * if it filters the name column with a LIKE that cannot be case folded. The query hooks keep
 * QueryWithSysKeyConstraintsLevel for accepted queries and QueryNestedInsideSysKeyConstraintsLevel
 * for queries nested inside them, and the conditional rule reads both. After the base visit,
 * bodies flagged as restricting to key-constraint rows get their first source and any compared
 * name projection decorated.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using static Miberia.Snow.TSqlToSnow.TSqlSystemTablesUtilities;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.KeyConstraintsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlKeyConstraintsPreprocess : TSqlSysTableSelectBodyPreprocessBase
{
    /// <summary>
    /// Supplied by MEF through the importing constructor and used for the built-in check, the
    /// mapping lookup and name-column resolution.
    /// </summary>
    readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlKeyConstraintsPreprocess(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <summary>
    /// Every condition must hold: a missing or erroneous FROM clause, or a first source that is not
    /// a table factor, rejects the body before any symbol lookup.
    /// </summary>
    protected override bool IsApplicableNodeType(SqlSelectBody node, TSqlPreProcessContext ctx) =>
        node.FromClause is not null && !node.FromClause.IsError && node.FromClause.Tables.FirstOrDefault() is SqlTableOrQueryFactor factor &&
        IsReroutedKeyConstraints(factor, ctx) &&
        !IsAntiJoinSubquery(node, ctx) && !HasUnfoldableNameLike(node, ctx);

    private bool HasUnfoldableNameLike(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // Once a result has been stored as a decoration on this node, it is returned directly and
        // the descendant scan is skipped.
        if (TSqlDecorations.GetKeyConstraintsUnfoldableNameLike(node, ctx.ItemInstance) is { } cached)
        {
            return cached;
        }
        // A LIKE is unfoldable when its left side resolves to the name column and either its
        // ESCAPE or its pattern fails the fold checks. A LIKE on any other column never blocks the
        // body.
        var result = node.DescendentCompounds(false).Any(compound =>
            compound is SqlLikeExpression like &&
            !(KeyConstraintNameCaseFold.IsFoldableEscape(like.EscapeSpecifier) &&
              KeyConstraintNameCaseFold.IsFoldablePattern(like.Right)) &&
            KeyConstraintNameCaseFold.IsNameColumn(like.Left, ctx.SymbolResolver, systemCatalogMapper));
        TSqlDecorations.SetKeyConstraintsUnfoldableNameLike(node, ctx.ItemInstance, result);
        return result;
    }

    protected override void EnterQuery(TSqlPreProcessContext ctx) =>
        ctx.QueryWithSysKeyConstraintsLevel++;

    protected override void ExitQuery(TSqlPreProcessContext ctx) =>
        ctx.QueryWithSysKeyConstraintsLevel--;

    /// <summary>
    /// Nesting is counted only inside an accepted query, so the nested counter stays at zero
    /// elsewhere and the conditional rule can tell top-level predicates from those in subqueries.
    /// </summary>
    protected override void EnterNestedQuery(TSqlPreProcessContext ctx)
    {
        if (ctx.QueryWithSysKeyConstraintsLevel > 0)
        {
            ctx.QueryNestedInsideSysKeyConstraintsLevel++;
        }
    }

    /// <summary>
    /// Uses the same guard as EnterNestedQuery, so each decrement pairs with an increment as long
    /// as the outer counter has not changed in between.
    /// </summary>
    protected override void ExitNestedQuery(TSqlPreProcessContext ctx)
    {
        if (ctx.QueryWithSysKeyConstraintsLevel > 0)
        {
            ctx.QueryNestedInsideSysKeyConstraintsLevel--;
        }
    }

    protected override void SetDecoration(ICompound node, IDecorable instance) =>
        TSqlDecorations.SetSysTableKeyConstraints(node, instance);

    protected override void Visit(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        base.Visit(node, ctx);
        // RestrictsToKeyConstraintRows reads a decoration on the node; when it holds, the first
        // FROM source is marked and a compared name projection is looked for.
        if (TSqlDecorations.RestrictsToKeyConstraintRows(node, ctx.ItemInstance) &&
            node.FromClause?.Tables.FirstOrDefault() is SqlTableOrQueryFactor factor)
        {
            TSqlDecorations.SetSysTableKeyConstraints(factor, ctx.ItemInstance);
            DecorateComparedNameProjection(node, ctx);
        }
    }

    /// <summary>
    /// True only when the body is the subquery of a NOT IN, as in x NOT IN (SELECT name FROM
    /// sys.key_constraints), or the right operand of a comparison whose Alias holds the keyword
    /// All. A plain IN, or a subquery in any other position, gives false.
    /// </summary>
    static bool IsAntiJoinSubquery(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        if (!KeyConstraintNameCaseFold.TryGetSubqueryHolder(node,
                ctx.GetParents(), out var holder, out var subquery))
        {
            return false;
        }
        return holder switch
        {
            SqlInPredicate { Not.HasValue: true } inPredicate => inPredicate.InPredicateValue == subquery,
            SqlComparisonOperation { Alias: { HasValue: true, Value.Kind: Keyword.All } } comparison => comparison.Right == subquery,
            _ => false
        };
    }

    void DecorateComparedNameProjection(SqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // Only a single-column projection qualifies, and an alias wrapper is stripped so the check
        // sees the underlying expression. The name column and the literal it is compared to in an
        // enclosing query are then marked as a pair.
        if (node.Columns.Count != 1) return;
        var projection = node.Columns.First();
        if (projection is SqlExprAliasBase alias) projection = alias.Expr;
        if (!KeyConstraintNameCaseFold.IsNameColumn(projection, ctx.SymbolResolver, systemCatalogMapper)) return;
        if (!KeyConstraintNameCaseFold.TryGetLiteralComparison(node,
                ctx.GetParents(), out var other)) return;
        TSqlDecorations.SetKeyConstraintNameProjectionComparison(other, ctx.ItemInstance);
        TSqlDecorations.SetKeyConstraintNameProjection(projection, ctx.ItemInstance);
    }

    bool IsReroutedKeyConstraints(SqlTableOrQueryFactor factor, TSqlPreProcessContext ctx)
    {
        // The tests run in order: a non-empty name, a canonical form ending in key_constraints
        // (compared ordinally), a DDL symbol from the resolver, a built-in view or table, and the
        // key constraints object itself. Any failure returns false before the mapping lookup.
        var name = factor.TableOrQuery.GetName();
        if (name is not { Length: > 0 } ||
            !IdentifierComparer.Canonicalize(name).EndsWith("key_constraints", System.StringComparison.Ordinal) ||
            ctx.SymbolResolver.GetSymbol<IDdlSymbol>(name) is not { } symbol ||
            !systemCatalogMapper.IsBuiltinViewOrTable(symbol) ||
            !IsKeyConstraintsObject(symbol))
        {
            return false;
        }

        return systemCatalogMapper.TryGetMapping(symbol, out _);
    }
}
