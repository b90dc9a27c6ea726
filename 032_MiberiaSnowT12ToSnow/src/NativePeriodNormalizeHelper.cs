/*
 * Turns a NORMALIZE select into four nested selects. The first is the original query without
 * NORMALIZE, extended with each period's begin and end. The second uses a windowed MAX over
 * earlier rows to flag each row that starts a new run. The third numbers the runs with a running
 * SUM of those flags, and an outer GROUP BY over the non-period columns and the run number
 * rebuilds one merged period per run. CanTransform and Transform share TryGetColumns, and
 * Transform relies on CanTransform having returned true before it is called.
 */
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Rewrites Teradata NORMALIZE selects into Snowflake queries that coalesce overlapping
/// or adjacent PERIOD values by means of window functions and grouping.
/// </summary>
[Export(typeof(INativePeriodNormalizeHelper))]
public class NativePeriodNormalizeHelper : INativePeriodNormalizeHelper
{
    /// <summary>
    /// Correlation names for the three derived tables; each one wraps the previous stage's select.
    /// </summary>
    private const string BoundsName = "NormalizeBounds";
    private const string FlagsName = "NormalizeFlags";
    private const string GroupsName = "NormalizeGroups";
    /// <summary>
    /// Generated column names; TryGetColumns rejects queries whose own columns already use these or
    /// the period's _begin/_end names.
    /// </summary>
    private const string GroupStartName = "GroupStartFlag";
    private const string BeginSuffix = "_begin";
    private const string EndSuffix = "_end";
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// The period column name is combined with suffixes into new column names, so only plain
    /// identifiers such as vt (giving vt_begin and vt_end) are accepted.
    /// </summary>
    private static readonly Regex RegularIdentifier = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

    public bool CanTransform(SqlSelect node, SqlSelect sourceNode, T12ToSnowReplacerContext ctx)
    {
        // A disabled PERIOD type, split periods or an ORDER BY on the select rule out the rewrite.
        if (!ctx.UsePeriodDatatype
            || ctx.PeriodDataTypeShouldBeSplitted
            || node.OrderBy.HasValue)
        {
            return false;
        }
        // Only FROM and WHERE may follow the select list, since the final stage supplies its own
        // GROUP BY; a RESET WHEN decoration on the source select also blocks the rewrite.
        if (node.SelectBody is not { } body
            || !body.StartOptions.OfType<TdNormalizeSetQuantifier>().Any()
            || !body.SelectBodyClauses.All(
                clause => clause is SqlFromClause or SqlWhereClause)
            || sourceNode.SelectBody is not { } sourceBody
            || Decorations.GetDecorationSelectHasResetWhenCondition(sourceBody, ctx.ItemInstance) is not null)
        {
            return false;
        }

        return TryGetColumns(
            body,
            ctx,
            out _,
            out _);
    }

    public SqlQuery Transform(SqlSelect node, T12ToSnowReplacerContext ctx)
    {
        var quantifier = node.SelectBody.StartOptions
            .OfType<TdNormalizeSetQuantifier>()
            .First();
        // The result is ignored because CanTransform already checked it; without that check
        // periodIndex can stay -1 and the next line throws.
        _ = TryGetColumns(node.SelectBody, ctx, out var columnNames, out var periodIndex);
        var periodName = columnNames[periodIndex];
        var beginName = periodName + BeginSuffix;
        var endName = periodName + EndSuffix;
        // Every non-period column becomes a partition and grouping key; with columns (id, vt,
        // name) and vt as the period, the keys are id and name.
        var keyNames = columnNames.Where((_, index) => index != periodIndex).ToList();
        var bounds = EmitBoundsSelect(node, periodName, beginName, endName);
        var flags = EmitFlagsSelect(
            bounds,
            beginName,
            endName,
            keyNames,
            IsStrictOverlap(quantifier));
        var groups = EmitGroupsSelect(flags, beginName, endName, keyNames);

        return EmitGroupedSelect(
            groups,
            columnNames,
            periodIndex,
            beginName,
            endName,
            keyNames);
    }

    /// <summary>
    /// True only when the quantifier carries an ON OVERLAPS option of type TdOnOverlaps, which
    /// switches the flag test to a strict comparison.
    /// </summary>
    private static bool IsStrictOverlap(TdNormalizeSetQuantifier quantifier)
        => quantifier.OnOverlaps is { HasValue: true, Value: TdOnOverlaps };

    private static bool TryGetColumns(
        SqlSelectBody selectBody,
        T12ToSnowReplacerContext ctx,
        out List<string> columnNames,
        out int periodIndex)
    {
        columnNames = [];
        periodIndex = -1;
        // Names compare case-insensitively, so columns A and a count as duplicates and reject the
        // query, as does any column with neither an alias nor a simple name.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in selectBody.Columns)
        {
            if (!TryGetColumnName(column, out var columnName)
                || !seen.Add(columnName))
            {
                return false;
            }
            // If several columns are marked, the last one wins because periodIndex is overwritten.
            if (column.IsNormalizePeriodColumn(ctx.ItemInstance))
            {
                periodIndex = columnNames.Count;
            }
            columnNames.Add(columnName);
        }
        if (periodIndex < 0
            || !RegularIdentifier.IsMatch(columnNames[periodIndex]))
        {
            return false;
        }
        var period = columnNames[periodIndex];
        // Rejects a query whose columns would collide with vt_begin, vt_end, GroupStartFlag or
        // GroupID produced by the later stages.
        return !new[] { period + BeginSuffix, period + EndSuffix, GroupStartName, "GroupID" }
            .Any(seen.Contains);
    }

    private static bool TryGetColumnName(SqlExpr column, out string name)
    {
        // An aliased expression yields its alias and a bare name yields its name; anything else
        // yields an empty string, which the caller treats as failure.
        name = column switch
        {
            SqlExprAlias { Alias.HasValue: true } alias => alias.Alias.Value.Name
                .GetName(NameFormat.AllParts | NameFormat.IgnoreBrackets),
            SqlExprName simpleName => simpleName.GetName(),
            _ => string.Empty,
        };
        return !string.IsNullOrEmpty(name);
    }

    private static SqlSelect EmitBoundsSelect(
        SqlSelect node,
        string periodName,
        string beginName,
        string endName)
    {
        // Copies the original body minus the NORMALIZE quantifier, so the inner query returns the
        // unmerged rows that the outer stages combine.
        var innerBuilder = new SqlSelectBody.Builder(node.SelectBody);
        innerBuilder.StartOptions = innerBuilder.StartOptions
            .Where(option => option is not TdNormalizeSetQuantifier)
            .ToList();
        var inner = node.Copy(innerBuilder.Build());
        var period = Sql.SingleNameExpr(periodName);
        // T1.* keeps every original column alongside the two bound columns.
        var columns = new List<SqlExpr>(3)
        {
            EmitQualifiedAsterisk("T1"),
            EmitAlias(EmitFunction("PERIOD_BEGIN", period), beginName),
            EmitAlias(EmitFunction("PERIOD_END", period), endName),
        };
        return EmitSelect(columns, EmitDerivedTable(inner, "T1"), []);
    }

    private static SqlSelect EmitFlagsSelect(
        SqlSelect bounds,
        string beginName,
        string endName,
        List<string> keyNames,
        bool strictOverlap)
    {
        // ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING covers only earlier rows in the
        // partition. For the first row the frame is empty, so MAX is NULL, the comparison is
        // unknown and the CASE falls to ELSE 1.
        var priorFrame = Sql.WindowFrameBetween(
            Sql.UnboundedPreceding(),
            Sql.WindowFramePreceding(EmitNumber(1)));
        var window = EmitWindow(
            beginName,
            endName,
            keyNames,
            Sql.WindowFrameExtent(priorFrame));
        var priorMaxEnd = EmitWindowFunction(
            "MAX",
            Sql.SingleNameExpr(endName),
            window);
        // Example with periods [1,3), [2,4) and [4,6): the prior max ends are NULL, 3 and 4, so <=
        // gives flags 1, 0, 0. With the strict < form the third row gets 1, because 4 < 4 is
        // false.
        SqlExpr isAdjacent = Sql.LtEq(
            Sql.SingleNameExpr(beginName),
            priorMaxEnd);
        if (strictOverlap)
        {
            isAdjacent = Sql.Lt(Sql.SingleNameExpr(beginName), priorMaxEnd);
        }
        SqlExpr groupStart = Sql.CaseExpr(
            caseOption: new List<SqlCaseOption>
            {
                Sql.CaseWhen(isAdjacent, EmitNumber(0)),
                Sql.CaseElse(EmitNumber(1)),
            }.ToSeq());
        var columns = new List<SqlExpr>(2)
        {
            EmitQualifiedAsterisk(BoundsName),
            EmitAlias(groupStart, GroupStartName),
        };
        return EmitSelect(columns, EmitDerivedTable(bounds, BoundsName), []);
    }

    private static SqlSelect EmitGroupsSelect(
        SqlSelect flags,
        string beginName,
        string endName,
        List<string> keyNames)
    {
        // The frame runs from the partition start to the current row, in the same begin/end order
        // as the flags, so the running SUM counts group starts so far: flags 1, 0, 1 give run
        // numbers 1, 1, 2.
        var runningWindow = EmitWindow(
            beginName,
            endName,
            keyNames,
            Sql.WindowFrameExtent(Sql.UnboundedPreceding()));
        var runningGroupStart = EmitWindowFunction(
            "SUM",
            Sql.SingleNameExpr(GroupStartName),
            runningWindow);
        SqlExpr groupID = EmitFunction(
            "IFF",
            Sql.NullPredicate(
                Sql.SingleNameExpr(beginName),
                Sql.NullPredicateIsNotNull()),
            Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null)),
            runningGroupStart);
        var columns = new List<SqlExpr>(2)
        {
            EmitQualifiedAsterisk(FlagsName),
            EmitAlias(groupID, "GroupID"),
        };
        return EmitSelect(columns, EmitDerivedTable(flags, FlagsName), []);
    }

    private static SqlSelect EmitGroupedSelect(
        SqlSelect groups,
        List<string> columnNames,
        int periodIndex,
        string beginName,
        string endName,
        List<string> keyNames)
    {
        var columns = new List<SqlExpr>();
        // Keeps the original column order. The period column is rebuilt from the earliest begin
        // and latest end in its run and aliased back to its original name; every other column is a
        // plain grouping key.
        for (var i = 0; i < columnNames.Count; i++)
        {
            if (i == periodIndex)
            {
                var min = EmitFunction("MIN", Sql.SingleNameExpr(beginName));
                var max = EmitFunction("MAX", Sql.SingleNameExpr(endName));
                columns.Add(EmitAlias(EmitFunction("PERIOD_CONSTRUCT", min, max), columnNames[i]));
            }
            else
            {
                columns.Add(Sql.SingleNameExpr(columnNames[i]));
            }
        }
        // Grouping by the keys plus GroupID yields one row per run within each key combination;
        // GroupID is grouped on but not selected.
        var grouping = keyNames
            .Select(name => Sql.GroupingExpr(Sql.SingleNameExpr(name)))
            .Append(Sql.GroupingExpr(Sql.SingleNameExpr("GroupID")))
            .ToList();

        return EmitSelect(
            columns,
            EmitDerivedTable(groups, GroupsName),
            [Sql.GroupBy(grouping.ToSeq<SqlGroupingElement, SqlComma>())]);
    }

    private static SqlWindowSpecification EmitWindow(
        string beginName,
        string endName,
        List<string> keyNames,
        SqlWindowFrameExtent frame)
    {
        var ordering = Sql.OrderBy(
        [
            Sql.OrderDirection(Sql.SingleNameExpr(beginName)),
            Sql.OrderDirection(Sql.SingleNameExpr(endName)),
        ]);
        var frameClause = Sql.WindowFrameClause(Sql.RowsUnit(), frame);
        // With no key columns there is no PARTITION BY, so all rows form a single ordered
        // sequence.
        if (keyNames.Count == 0)
        {
            return Sql.WindowSpecification(orderByClause: ordering, frameClause: frameClause);
        }
        var partition = Sql.WindowPartitionClause(
            partitionReference: keyNames.Select(name => (SqlExpr)Sql.SingleNameExpr(name)).ToSeq<SqlExpr, SqlComma>());

        return Sql.WindowSpecification(
            partitionClause: partition,
            orderByClause: ordering,
            frameClause: frameClause);
    }

    /// <summary>
    /// Builds name(argument) OVER (window), as used for the MAX and SUM stages.
    /// </summary>
    private static SqlCompositeFunction EmitWindowFunction(
        string functionName,
        SqlExpr argument,
        SqlWindowSpecification window)
        => Sql.CompositeFunction(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList([Sql.Argument(argument)]),
            [Sql.OverExpression(window)]);

    private static SqlFunctionExpr EmitFunction(
        string functionName,
        params SqlExpr[] arguments)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(arguments.Select(argument => (SqlArgumentBase)Sql.Argument(argument)).ToArray()));

    private static SqlExprAlias EmitAlias(SqlExpr expr, string name)
        => Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(name)));

    private static SqlExpr EmitNumber(int value)
        => Sql.SignedNumericLiteral(Sql.Literal(value));

    private static SqlQualifiedAsterisk EmitQualifiedAsterisk(string tableName)
        => Sql.QualifiedAsterisk(Sql.IdentifierPeriodAsterisk(
            Sql.AsteriskedIdentifierChain(Sql.AsteriskedIdentifier(tableName))));

    /// <summary>
    /// Wraps a stage as a subquery with the given correlation name, so the next stage can select
    /// its columns with Name.*.
    /// </summary>
    private static SqlFromElement EmitDerivedTable(
        SqlSelect select,
        string correlationName)
        => Sql.DerivedTableFactor(
            Sql.SubQuery(select, true, true),
            TableFactorOptionEmitter.CreateSequence(
                Sql.AsCorrelationName(correlationName: Sql.SimpleName(correlationName))));

    /// <summary>
    /// Every stage gets a FROM clause over its single source; only the final stage passes a
    /// trailing GROUP BY.
    /// </summary>
    private static SqlSelect EmitSelect(
        List<SqlExpr> columns,
        SqlFromElement source,
        List<SqlSelectBodyClause> trailingClauses)
        => Sql.Select(Sql.SelectBody(
            columns: columns,
            selectBodyClauses: [
                Sql.FromClause(true, [source]),
                ..trailingClauses,
            ]));
}
