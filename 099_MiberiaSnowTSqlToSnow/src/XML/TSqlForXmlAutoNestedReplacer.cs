using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Rewrites a SELECT that returns nested "FOR XML AUTO" output so it returns one JSON document.
///
/// Each nested level becomes a grouped subquery over the level beneath it, and every level's rows
/// are folded into an ordered array of objects. The document is optionally wrapped in an object
/// named after its ROOT.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlAutoNestedReplacer : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        if (node is not TSqlSelectBody body || !TSqlDecorations.GetForXmlAutoNested(GetDecoratedNode(body, ctx), ctx.ItemInstance))
        {
            return false;
        }

        var projectionLevels = TSqlDecorations.GetForXmlAutoNestedProjectionLevels(GetDecoratedNode(body, ctx), ctx.ItemInstance);
        // The rule applies only when the node is marked as nested FOR XML AUTO and at least one
        // projection level was recorded.
        return projectionLevels is { Count: > 0 };
    }

    protected override SqlSelectBody NewNode(SqlSelectBody selectBody, TSqlToSnowContext ctx)
    {
        // A select body that is not T-SQL has no FOR XML decoration, so it is returned unchanged.
        if (selectBody is not TSqlSelectBody node)
            return selectBody;

        var decorated = GetDecoratedNode(node, ctx);
        var projectionLevels = TSqlDecorations.GetForXmlAutoNestedProjectionLevels(decorated, ctx.ItemInstance);
        // Without recorded levels nothing can be rebuilt, so the statement is left as it was.
        if (projectionLevels is null)
        {
            return selectBody;
        }

        if (!TryReadLevels(node, projectionLevels, out var levels, out var rootName, ctx.SymbolResolver?.DefaultSchema))
        {
            return selectBody;
        }

        var renderings = TSqlDecorations.GetForXmlValueRenderings(decorated, ctx.ItemInstance);

        // Each place that needs the levels reads them again from its own copy of the query.
        var grouped = BuildJoinedGroups(node, levels, () =>
        {
            // Every call makes a new copy of the query, so each caller gets expression nodes that
            // no other part of the result holds.
            TryReadLevels(node.Copy(null, null, null, ctx), projectionLevels, out var fresh, out _, ctx.SymbolResolver?.DefaultSchema);
            return fresh;
        }, renderings);

        // Every level above the bottom one is grouped over the level beneath it.
        for (var index = levels.Count - 2; index >= 1; index--)
        {
            grouped = BuildGroups(index, levels, grouped);
        }

        // The first level's objects fold into a single array, wrapped in an object named after
        // the ROOT when one is given.
        var constructed = BuildGroupedArray(0, levels);
        // A null or empty ROOT name leaves the bare array as the result.
        if (!string.IsNullOrEmpty(rootName))
        {
            constructed = Sql.FunctionExpr(
                Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(
                [
                    Sql.Argument(Sql.LiteralExpr(rootName)),
                    Sql.Argument(constructed)
                ]));
        }

        // The warning is attached to the original node before the rewritten copy is returned.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NestedForXmlAutoConversion);

        // The whole document comes back as a single column named Result, read from the outermost
        // grouping aliased t1.
        return node.Copy(
            startOptions: null,
            columns: [Sql.ExprAlias(constructed, Sql.AsClause(Sql.SimpleName("Result"), true))],
            selectBodyClauses: [BuildGroupsFromClause(grouped, 1)],
            ctx);
    }

    #region Reading FOR XML AUTO levels

    /// <summary>
    /// Reads the nested levels of the FOR XML AUTO clause, or returns false when it does not match
    /// the forms this rule rewrites.
    /// </summary>
    private static bool TryReadLevels(TSqlSelectBody body, IReadOnlyList<int> projectionLevels, [NotNullWhen(true)] out List<TSqlForXmlAutoNestedLevel>? levels, out string rootName, string? appliedSchema)
    {
        levels = null;
        rootName = string.Empty;
        // Only the first FOR clause of the body is read.
        var clause = body.SelectBodyClauses.OfType<TSqlForClause>().FirstOrDefault();
        return clause is not null && TSqlForXmlAutoNestedMatcher.TryReadLevels(
            clause,
            body,
            null,
            projectionLevels,
            out levels,
            out rootName,
            appliedSchema);
    }

    private static TSqlSelectBody GetDecoratedNode(TSqlSelectBody node, TSqlToSnowContext ctx) =>
        TSqlDecorations.GetDecoratedForXmlSelectBody(node, ctx, TSqlDecorations.GetForXmlAutoNested);

    #endregion

    #region Building the grouped SELECTs

    /// <summary>
    /// The level and position are encoded in the alias, so c1_0 is level 1's first column. The
    /// grouping at each level refers to the aliases of the one beneath by these names.
    /// </summary>
    private static string ColumnAlias(int level, int column) => $"c{level}_{column}";
    private static string ArrayAlias(int level) => $"x{level}";
    private static string TableAlias(int level) => $"t{level}";

    /// <summary>
    /// The alias of an ordering value that a level carries up to the level that orders its objects.
    /// </summary>
    private static string OrderAlias(int level, int item) => $"o{level}_{item}";

    /// <summary>
    /// The first level that has an ORDER BY, or -1 when no level does.
    /// </summary>
    private static int OrderedLevel(List<TSqlForXmlAutoNestedLevel> levels)
    {
        // Only the first ordered level counts. Any ORDER BY on a deeper level is ignored for
        // carrying values up.
        for (var level = 0; level < levels.Count; level++)
        {
            if (levels[level].OrderBy is not null)
            {
                return level;
            }
        }

        // A result of -1 makes every "ordered >= 0" check false, so no ordering values are
        // carried.
        return -1;
    }

    /// <summary>The ordered values, in the sequence the query named them.</summary>
    private static IEnumerable<SqlExpr> OrderedBy(SqlOrderBy orderBy)
    {
        foreach (var item in orderBy.Columns)
        {
            // Only entries with a direction yield a value. Other kinds of ORDER BY entries are
            // skipped, which keeps the positions used in the o aliases consistent wherever they
            // are counted.
            if (item is SqlOrderDirection direction)
            {
                yield return direction.Expr;
            }
        }
    }

    /// <summary>
    /// The innermost grouping: the columns of every level above the bottom one, the ordering values
    /// when a level above the bottom is ordered, and the bottom level's objects folded into an
    /// array, all read from the query's own FROM clause.
    /// </summary>
    private SqlSelectBody BuildJoinedGroups(
        TSqlSelectBody node,
        List<TSqlForXmlAutoNestedLevel> levels,
        Func<List<TSqlForXmlAutoNestedLevel>> fresh,
        string? renderings)
    {
        // The bottom level's columns are not grouped, because they are folded into the array.
        var bottom = levels.Count - 1;
        var selectList = new List<SqlExpr>();
        var grouping = new List<SqlGroupingElement>();

        // The GROUP BY gets its own copy of each column.
        var columns = fresh();
        for (var level = 0; level < bottom; level++)
        {
            for (var column = 0; column < levels[level].Columns.Count; column++)
            {
                selectList.Add(Sql.ExprAlias(DocumentText(levels[level], column, renderings), Sql.AsClause(Sql.SimpleName(ColumnAlias(level, column)), true)));
                // The GROUP BY item comes from the fresh copy rather than from levels, so it and
                // the projected column are separate nodes that render the same text.
                grouping.Add(Sql.GroupingExpr(DocumentText(columns[level], column, renderings)));
            }
        }

        var ordered = OrderedLevel(levels);
        // When the bottom level is the ordered one, its order applies directly inside its own
        // array, and nothing is carried up.
        if (ordered >= 0 && ordered < bottom && levels[ordered].OrderBy is { } orderBy)
        {
            var item = 0;
            foreach (var by in OrderedBy(orderBy))
            {
                // The ordering values are not grouped, so MIN picks one per group. For example,
                // rows ordered by 5 and 3 in the same group carry 3 as o0_0.
                selectList.Add(Sql.ExprAlias(Least(by), Sql.AsClause(Sql.SimpleName(OrderAlias(ordered, item)), true)));
                item++;
            }
        }

        selectList.Add(Sql.ExprAlias(BuildJoinedArray(levels, fresh, renderings), Sql.AsClause(Sql.SimpleName(ArrayAlias(bottom)), true)));

        // The query's FROM clause is kept as it was written.
        return Sql.SelectBody(
            null,
            selectList,
            [node.FromClause, Sql.GroupBy(grouping)]);
    }

    /// <summary>
    /// A level's grouping over the subquery beneath it: the columns of every level above it, the
    /// ordering values carried up, and the level's own objects folded into an array.
    /// </summary>
    private SqlSelectBody BuildGroups(
        int index,
        List<TSqlForXmlAutoNestedLevel> levels,
        SqlSelectBody below)
    {
        var selectList = new List<SqlExpr>();
        var grouping = new List<SqlGroupingElement>();
        for (var level = 0; level < index; level++)
        {
            for (var column = 0; column < levels[level].Columns.Count; column++)
            {
                selectList.Add(Sql.SingleNameExpr(ColumnAlias(level, column)));
                grouping.Add(Sql.GroupingExpr(Sql.SingleNameExpr(ColumnAlias(level, column))));
            }
        }

        // The ordering values are carried up the same way as the columns, when the ordered level
        // is above this one.
        var ordered = OrderedLevel(levels);
        // Only levels above index can be ordered by values that this grouping still has to pass
        // through.
        if (ordered >= 0 && ordered < index && levels[ordered].OrderBy is { } orderBy)
        {
            for (var item = 0; item < OrderedBy(orderBy).Count(); item++)
            {
                // The value is already one per group beneath, so MIN keeps it while this grouping
                // collapses those rows further.
                selectList.Add(Sql.ExprAlias(Least(Sql.SingleNameExpr(OrderAlias(ordered, item))), Sql.AsClause(Sql.SimpleName(OrderAlias(ordered, item)), true)));
            }
        }

        selectList.Add(Sql.ExprAlias(BuildGroupedArray(index, levels), Sql.AsClause(Sql.SimpleName(ArrayAlias(index)), true)));

        return Sql.SelectBody(
            null,
            selectList,
            [BuildGroupsFromClause(below, index + 1), Sql.GroupBy(grouping)]);
    }

    /// <summary>
    /// A FROM clause over the subquery a level's rows are grouped in, under an alias named after
    /// the level.
    /// </summary>
    private SqlFromClause BuildGroupsFromClause(SqlSelectBody groups, int level) =>
        Sql.FromClause(
            true,
            [
                Sql.DerivedTableFactor(
                    Sql.SubQuery(Sql.Select(groups), true, true),
                    TableFactorOptionEmitter.CreateSequence([Sql.AsCorrelationName(false, Sql.SimpleName(TableAlias(level)))]))
            ]);

    /// <summary>
    /// One level's grouped rows folded into an array of objects holding the level's columns and
    /// the array of the level below, ordered by the level's ORDER BY or else by its columns.
    /// </summary>
    private SqlExpr BuildGroupedArray(int index, List<TSqlForXmlAutoNestedLevel> levels)
    {
        var level = levels[index];
        var pairs = new List<SqlArgumentBase>();
        for (var column = 0; column < level.Columns.Count; column++)
        {
            pairs.Add(Sql.Argument(Sql.LiteralExpr(level.Columns[column].Key)));
            pairs.Add(Sql.Argument(Sql.SingleNameExpr(ColumnAlias(index, column))));
        }

        // This reads the level below, so index must be less than levels.Count - 1. Callers pass 0
        // up to Count - 2, which needs at least two levels.
        pairs.Add(Sql.Argument(Sql.LiteralExpr(levels[index + 1].ElementKey)));
        pairs.Add(Sql.Argument(Sql.SingleNameExpr(ArrayAlias(index + 1))));

        var ordered = new List<SqlOrderByValue>();
        if (level.OrderBy is { } orderBy)
        {
            for (var item = 0; item < OrderedBy(orderBy).Count(); item++)
            {
                // These aliases exist only for the first ordered level, because the grouping steps
                // carry ordering values for that level alone.
                ordered.Add(TSqlForXmlElementOrder.AscendingAsStated(Sql.SingleNameExpr(OrderAlias(index, item))));
            }
        }
        else
        {
            // Without an ORDER BY, the level's columns give the array an order that does not
            // depend on row order.
            for (var column = 0; column < level.Columns.Count; column++)
            {
                ordered.Add(Sql.OrderDirection(Sql.SingleNameExpr(ColumnAlias(index, column))));
            }
        }

        return ArrayOf(
            Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"), Sql.ArgumentList(pairs)),
            Sql.OrderBy(ordered));
    }

    /// <summary>
    /// The bottom level's objects folded into an array. When the bottom level has a column that
    /// tells whether a child row exists, a group with no such row yields an empty array.
    /// </summary>
    private SqlExpr BuildJoinedArray(
        List<TSqlForXmlAutoNestedLevel> levels,
        Func<List<TSqlForXmlAutoNestedLevel>> fresh,
        string? renderings)
    {
        // Unlike the upper levels, the bottom level's values are read from the query's own tables
        // rather than from aliases.
        var bottom = levels.Count - 1;
        var level = levels[bottom];
        var pairs = new List<SqlArgumentBase>();
        for (var column = 0; column < level.Columns.Count; column++)
        {
            pairs.Add(Sql.Argument(Sql.LiteralExpr(level.Columns[column].Key)));
            pairs.Add(Sql.Argument(DocumentText(level, column, renderings)));
        }

        var item = Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"), Sql.ArgumentList(pairs));
        var ordered = JoinedOrder(levels, fresh);
        var array = ArrayOf(item, ordered);

        // The pairing column is taken from a fresh copy, because it is placed inside COUNT
        // separately from the array's own nodes.
        var nullColumn = fresh()[bottom].PairedWhenNotNull;
        // An outer-joined parent with no child still gives one row whose pairing column is NULL.
        // Without this check that row would become an object of NULLs instead of an empty array.
        return nullColumn is null
            ? array
            : Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(
                [
                    Sql.Argument(IsTheLoneEmptyChildElement(nullColumn)),
                    Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONSTRUCT"), Sql.ArgumentList([]))),
                    Sql.Argument(array)
                ]));
    }

    /// <summary>
    /// True when the group holds a single row whose pairing column is NULL, so it has no child
    /// element.
    /// </summary>
    private SqlExpr IsTheLoneEmptyChildElement(SqlExpr pairingColumn) =>
        Sql.And(
            Sql.Eql(CountOf(pairingColumn), Sql.LiteralExpr(0)),
            Sql.Eql(CountOf(Sql.LiteralExpr(1)), Sql.LiteralExpr(1)));

    /// <summary>COUNT over the given expression.</summary>
    private SqlExpr CountOf(SqlExpr expr) =>
        Sql.FunctionExpr(Sql.SingleNameExpr("COUNT"), Sql.ArgumentList([Sql.Argument(expr)]));

    /// <summary>
    /// The order of the bottom level's objects: its own ORDER BY when it has one, otherwise its
    /// columns in sequence.
    /// </summary>
    private SqlOrderBy? JoinedOrder(List<TSqlForXmlAutoNestedLevel> levels, Func<List<TSqlForXmlAutoNestedLevel>> fresh)
    {
        var bottom = levels.Count - 1;
        if (levels[bottom].OrderBy is { } orderBy)
        {
            // The bottom level uses the query's ORDER BY in its own terms, because its array is
            // built directly over the original FROM clause.
            return TSqlForXmlElementOrder.AsSourceOrders(orderBy);
        }

        var fell = new List<SqlOrderByValue>();
        // The fallback order comes from a fresh copy, so its nodes differ from the ones inside the
        // object built above.
        foreach (var column in fresh()[bottom].Columns)
        {
            fell.Add(Sql.OrderDirection(column.Value));
        }

        return Sql.OrderBy(fell);
    }

    #endregion

    #region Small specified primitives

    /// <summary>MIN over the given expression.</summary>
    private SqlExpr Least(SqlExpr expr) =>
        Sql.FunctionExpr(Sql.SingleNameExpr("MIN"), Sql.ArgumentList([Sql.Argument(expr)]));

    /// <summary>
    /// ARRAY_AGG(DISTINCT element) WITHIN GROUP (ORDER BY ...).
    /// </summary>
    private SqlExpr ArrayOf(SqlExpr element, SqlOrderBy? orderBy) =>
        Sql.CompositeFunction(
            Sql.SingleNameExpr("ARRAY_AGG"),
            Sql.ArgumentList([Sql.Argument(element)]),
            [Sql.WithinGroup(true, true, orderBy)]);

    /// <summary>
    /// A level's column as it is rendered in the document.
    /// </summary>
    private SqlExpr DocumentText(TSqlForXmlAutoNestedLevel level, int column, string? renderings) =>
        TSqlForXmlValueText.AsDocumentText(
            level.Columns[column].Value,
            TSqlForXmlValueText.Decode(renderings, level.FirstColumnIndex + column));

    #endregion
}
