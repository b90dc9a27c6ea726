/*
 * Turns an SSIS Pivot transformation into Snowflake SQL in two ways: a strict CTE chain that
 * reproduces the pivot and fails at query time on bad keys, and a simpler dbt select list with
 * group-by. TryBuildScriptingCte first asks TryBuildScriptingPlan to check the transformation's
 * exact shape; any mismatch yields no plan and false. With a plan, it optionally chains
 * ordered-input, segment-start and segmented-input CTEs, always adds a pivot-input CTE of helper
 * columns, then wraps a grouped aggregate over it. The helper column names are shared between the
 * CTE builders and the aggregate, so each stage reads what the previous one aliased.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public static class SsisPivotPlanBuilder
{
    /// <summary>
    /// Shared emitter through which every SQL node in this class is built.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Helper column names written by the CTE stages and read back by later stages and the
    /// aggregate.
    /// </summary>
    private const string PairCountColumnName = "ssis_pivot_pair_count";
    private const string SetKeyColumnName = "ssis_pivot_set_key";
    private const string PassthroughColumnName = "ssis_pivot_passthrough";
    private const string StreamPositionColumnName = "ssis_pivot_stream_position";
    private const string StartsSegmentColumnName = "ssis_pivot_starts_segment";
    private const string SegmentIdColumnName = "ssis_pivot_segment_id";
    /// <summary>
    /// Error prefixes are concatenated with the offending pivot key, or with NullKeyText when that
    /// key is NULL.
    /// </summary>
    private const string DuplicateKeyErrorPrefix = "SSIS Pivot duplicate key: ";
    private const string InvalidKeyErrorPrefix = "SSIS Pivot invalid key: ";
    private const string NullKeyText = "<NULL>";

    /// <summary>
    /// Any input or output column with one of these names (case-insensitive) makes planning fail,
    /// so helper aliases never collide with real columns.
    /// </summary>
    private static readonly string[] ReservedColumnNames =
    [
        PairCountColumnName,
        SetKeyColumnName,
        PassthroughColumnName,
        StreamPositionColumnName,
        StartsSegmentColumnName,
        SegmentIdColumnName,
    ];

    /// <summary>
    /// Returns false with result null and no issues when the transformation doesn't fit the
    /// supported shape. On success, result is one CTE named cteName whose body is a WITH over the
    /// helper CTEs, and issues carries the plan's issues.
    /// </summary>
    public static bool TryBuildScriptingCte(
        SsisPivotTransformation transformation,
        string upstreamCteName,
        string cteName,
        out SqlCommonTableExpression? result,
        out IReadOnlyList<IssueName> issues)
    {
        result = null;
        issues = [];
        if (TryBuildScriptingPlan(transformation) is not { } plan)
        {
            return false;
        }

        var ctes = new List<SqlCommonTableExpression>();
        // Helper CTE names are derived from cteName, so distinct cteName values keep them apart.
        var pivotInputName = cteName + "_pivot_input";
        var pivotSourceName = upstreamCteName;
        // Segmentation CTEs are chained in order: ordered feeds starts, starts feeds segmented,
        // and the pivot input then reads the segmented rows instead of the upstream CTE.
        if (plan.RequiresSegmentation)
        {
            var orderedInputName = cteName + "_ordered_input";
            var startsName = cteName + "_segment_starts";
            var segmentedInputName = cteName + "_segmented_input";
            ctes.Add(BuildOrderedInputCte(plan, upstreamCteName, orderedInputName));
            ctes.Add(BuildSegmentStartsCte(plan, orderedInputName, startsName));
            ctes.Add(BuildSegmentedInputCte(plan, startsName, segmentedInputName));
            pivotSourceName = segmentedInputName;
        }

        ctes.Add(BuildPivotInputCte(plan, pivotSourceName, pivotInputName));
        var aggregate = BuildPivotAggregate(plan, pivotInputName);
        var withStatement = Sql.WithCte(aggregate, null, [.. ctes]);
        result = Sql.CommonTableExpression(Sql.SimpleName(cteName), withStatement);
        issues = plan.Issues;
        return true;
    }

    /// <summary>
    /// Returns null unless the transformation matches one exact layout: one i4 set key, one wstr
    /// pivot key named by PivotKeyColumnName, one numeric(18,2) value, at most one wstr
    /// passthrough, and outputs and order consistent with those inputs.
    /// </summary>
    private static PivotScriptingPlan? TryBuildScriptingPlan(SsisPivotTransformation transformation)
    {
        var inputs = transformation.PivotInputColumns;
        var outputs = transformation.PivotColumns;
        var order = transformation.DeclaredInputOrder;
        if (inputs is null || outputs is null || order is null)
        {
            return null;
        }

        var setKeys = inputs.Where(input => input.Usage == SsisPivotInputUsage.SetKey).ToList();
        var pivotKeys = inputs.Where(input => input.Usage == SsisPivotInputUsage.PivotKey).ToList();
        var pivotValues = inputs.Where(input => input.Usage == SsisPivotInputUsage.PivotValue).ToList();
        var passthroughs = inputs.Where(input => input.Usage == SsisPivotInputUsage.Passthrough).ToList();
        // Exactly one of each core usage and at most one passthrough; the total check rejects
        // inputs with any other usage.
        if (setKeys.Count != 1 || pivotKeys.Count != 1 || pivotValues.Count != 1 || passthroughs.Count > 1 ||
            inputs.Count != setKeys.Count + pivotKeys.Count + pivotValues.Count + passthroughs.Count)
        {
            return null;
        }

        var setKey = setKeys[0];
        var pivotKey = pivotKeys[0];
        var pivotValue = pivotValues[0];
        var passthrough = passthroughs.Count == 1 ? passthroughs[0] : null;
        // IsType defaults precision and scale to 0, so i4 and wstr must carry 0 for both.
        if (!IsType(ColumnType(setKey), "i4") ||
            !IsType(ColumnType(pivotKey), "wstr") ||
            !IsType(ColumnType(pivotValue), "numeric", 18, 2) ||
            passthrough is not null && !IsType(ColumnType(passthrough), "wstr") ||
            !string.Equals(transformation.PivotKeyColumnName, pivotKey.Name, System.StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var setKeyOutputs = outputs.Where(output => output.Role == PivotColumnRole.SetKey).ToList();
        var passthroughOutputs = outputs.Where(output => output.Role == PivotColumnRole.Passthrough).ToList();
        var pivotedOutputs = outputs.Where(output => output.Role == PivotColumnRole.Pivoted).ToList();
        // Outputs may hold only set-key, passthrough and pivoted roles, need at least one pivoted
        // column, and have a passthrough output exactly when there is a passthrough input.
        if (setKeyOutputs.Count != 1 || pivotedOutputs.Count == 0 || outputs.Count !=
            setKeyOutputs.Count + passthroughOutputs.Count + pivotedOutputs.Count || passthroughOutputs.Count != passthroughs.Count)
        {
            return null;
        }

        // Every pivoted output must name a non-empty key, read from the pivot value input and be
        // numeric(18,2).
        if (!OutputMatchesInput(setKeyOutputs[0], setKey, "i4") ||
            passthrough is not null && !OutputMatchesInput(passthroughOutputs[0], passthrough, "wstr") ||
            pivotedOutputs.Any(output =>
                string.IsNullOrEmpty(output.PivotKeyValue) ||
                !string.Equals(output.SourceColumnName, pivotValue.Name, System.StringComparison.OrdinalIgnoreCase) ||
                !IsType(ColumnType(output), "numeric", 18, 2)))
        {
            return null;
        }

        // Input and output names are compared case-insensitively, but pivot key values ordinally,
        // so 'a' and 'A' may both be pivoted outputs.
        if (HasDuplicateNames(inputs.Select(input => input.Name), System.StringComparer.OrdinalIgnoreCase) ||
            HasDuplicateNames(outputs.Select(output => output.Name), System.StringComparer.OrdinalIgnoreCase) ||
            HasDuplicateNames(pivotedOutputs.Select(output => output.PivotKeyValue), System.StringComparer.Ordinal) ||
            inputs.Select(input => input.Name).Concat(outputs.Select(output => output.Name))
                .Any(name => ReservedColumnNames.Contains(name, System.StringComparer.OrdinalIgnoreCase)))
        {
            return null;
        }

        var inputNames = inputs.Select(input => input.Name).ToHashSet(System.StringComparer.OrdinalIgnoreCase);
        // The declared order must be non-empty, name only input columns, each once and with a
        // direction, and include the set key.
        if (order.Count == 0 ||
            order.Any(specifier => string.IsNullOrEmpty(specifier.ColumnName) || specifier.Direction is null || !inputNames.Contains(specifier.ColumnName)) ||
            HasDuplicateNames(order.Select(specifier => specifier.ColumnName), System.StringComparer.OrdinalIgnoreCase) ||
            !order.Any(specifier => string.Equals(specifier.ColumnName, setKey.Name, System.StringComparison.OrdinalIgnoreCase)))
        {
            return null;
        }

        // Segmentation is needed when the set key isn't the leading sort column, because equal set
        // keys may then be split by other rows. Example: order [Passthrough, SetKey] can give set
        // keys 1,1,2,1, which form three separate runs.
        var requiresSegmentation = !string.Equals(order[0].ColumnName, setKey.Name, System.StringComparison.OrdinalIgnoreCase);
        // With segmentation or a passthrough column, the order must also mention the pivot key,
        // otherwise no plan is produced.
        if ((requiresSegmentation || passthrough is not null) && !order.Any(specifier =>
            string.Equals(specifier.ColumnName, pivotKey.Name, System.StringComparison.OrdinalIgnoreCase)))
        {
            return null;
        }

        var issues = System.Array.Empty<IssueName>() as IReadOnlyList<IssueName>;
        // Passing unmatched keys through turns off the invalid-key guard (RejectsUnmatchedKeys
        // becomes false) and reports the mixed-template issue.
        if (transformation.PassThroughUnmatchedPivotKeys)
        {
            issues = [IssueName.SsisPivotPassThroughUnmatchedPivotKeysMixedTemplate];
        }

        return new PivotScriptingPlan(
            setKey,
            pivotKey,
            pivotValue,
            passthrough,
            inputs,
            outputs,
            pivotedOutputs,
            order,
            requiresSegmentation,
            !transformation.PassThroughUnmatchedPivotKeys,
            issues);
    }

    /// <summary>
    /// HashSet.Add returns false for a repeat, so Any stops at the first duplicate; an empty
    /// sequence gives false.
    /// </summary>
    private static bool HasDuplicateNames(IEnumerable<string> names, System.Collections.Generic.IEqualityComparer<string> comparer)
    {
        var seen = new System.Collections.Generic.HashSet<string>(comparer);
        return names.Any(name => !seen.Add(name));
    }

    /// <summary>
    /// Data type is compared case-insensitively, precision and scale exactly.
    /// </summary>
    private static bool IsType(
        (string DataType, int Precision, int Scale) column,
        string dataType,
        int precision = 0,
        int scale = 0) =>
        string.Equals(column.DataType, dataType, System.StringComparison.OrdinalIgnoreCase) &&
        column.Precision == precision &&
        column.Scale == scale;

    private static (string DataType, int Precision, int Scale) ColumnType(SsisPivotInputColumn column) =>
        (column.DataType, column.Precision, column.Scale);

    private static (string DataType, int Precision, int Scale) ColumnType(PivotOutputColumn column) =>
        (column.DataType, column.Precision, column.Scale);

    /// <summary>
    /// An output matches its input when it names that input as its source and has the given type
    /// with zero precision and scale.
    /// </summary>
    private static bool OutputMatchesInput(PivotOutputColumn output, SsisPivotInputColumn input, string dataType) =>
        string.Equals(output.SourceColumnName, input.Name, System.StringComparison.OrdinalIgnoreCase) &&
        IsType(ColumnType(output), dataType);

    /// <summary>
    /// Numbers rows by the declared input order into the stream-position column that later stages
    /// sort by.
    /// </summary>
    private static SqlCommonTableExpression BuildOrderedInputCte(PivotScriptingPlan plan, string upstreamCteName, string cteName)
    {
        var columns = BuildInputColumnReferences(plan);
        columns.Add(Alias(BuildRowNumber(plan.InputOrder), StreamPositionColumnName));
        return BuildCte(cteName, columns, upstreamCteName);
    }

    /// <summary>
    /// Flags a row with 1 when its set key differs from the previous row's in stream order.
    /// EQUAL_NULL compares NULLs as equal, so a NULL key after a NULL key doesn't start a run. LAG
    /// is NULL on the first row, so a non-NULL first key gives 1.
    /// </summary>
    private static SqlCommonTableExpression BuildSegmentStartsCte(PivotScriptingPlan plan, string sourceName, string cteName)
    {
        var columns = BuildInputColumnReferences(plan);
        columns.Add(Sql.SingleNameExpr(StreamPositionColumnName));
        var previousSetKey = BuildWindowFunction(
            "LAG",
            [Sql.SingleNameExpr(plan.SetKey.Name)],
            orderBy: [Sql.OrderDirection(Sql.SingleNameExpr(StreamPositionColumnName))]);
        var isSameSet = Call("EQUAL_NULL", previousSetKey, Sql.SingleNameExpr(plan.SetKey.Name));
        var startExpression = Call(
            "IFF",
            Sql.Not(isSameSet),
            Sql.SignedNumericLiteral(1),
            Sql.SignedNumericLiteral(0));
        columns.Add(Alias(startExpression, StartsSegmentColumnName));
        return BuildCte(cteName, columns, sourceName);
    }

    /// <summary>
    /// A running SUM of start flags gives each run its own id. Example: set keys 1,1,2,1 give flags
    /// 1,0,1,1 and segment ids 1,1,2,3, so the last 1 is pivoted apart from the first two.
    /// </summary>
    private static SqlCommonTableExpression BuildSegmentedInputCte(PivotScriptingPlan plan, string sourceName, string cteName)
    {
        var columns = BuildInputColumnReferences(plan);
        columns.Add(Sql.SingleNameExpr(StreamPositionColumnName));
        var frame = Sql.WindowFrameClause(
            Sql.RowsUnit(),
            Sql.WindowFrameExtent(Sql.WindowFrameBetween(
                Sql.UnboundedPreceding(),
                Sql.WindowCurrentRow())));
        var segmentId = BuildWindowFunction(
            "SUM",
            [Sql.SingleNameExpr(StartsSegmentColumnName)],
            orderBy: [Sql.OrderDirection(Sql.SingleNameExpr(StreamPositionColumnName))],
            frameClause: frame);
        columns.Add(Alias(segmentId, SegmentIdColumnName));
        return BuildCte(cteName, columns, sourceName);
    }

    /// <summary>
    /// Adds per-row helpers next to the input columns: the guarded set key, the first passthrough
    /// of the group and the count of rows sharing the group and pivot key. The segment id is
    /// carried only when segmentation ran.
    /// </summary>
    private static SqlCommonTableExpression BuildPivotInputCte(PivotScriptingPlan plan, string sourceName, string cteName)
    {
        var columns = BuildInputColumnReferences(plan);
        if (plan.RequiresSegmentation)
        {
            columns.Add(Sql.SingleNameExpr(SegmentIdColumnName));
        }

        columns.Add(Alias(BuildGuardedSetKey(plan), SetKeyColumnName));
        if (plan.Passthrough is not null)
        {
            columns.Add(Alias(BuildFirstPassthrough(plan), PassthroughColumnName));
        }

        columns.Add(Alias(BuildPairCount(plan), PairCountColumnName));
        return BuildCte(cteName, columns, sourceName);
    }

    /// <summary>
    /// Emits one column per output, in output order, then groups by segment id (if any), guarded
    /// set key and passthrough. The passthrough value is the same for every row of a group, so
    /// grouping by it doesn't split groups.
    /// </summary>
    private static SqlSelect BuildPivotAggregate(PivotScriptingPlan plan, string sourceName)
    {
        var selectColumns = new List<SqlExpr>();
        foreach (var output in plan.Outputs)
        {
            if (output.Role == PivotColumnRole.SetKey)
            {
                selectColumns.Add(Alias(Sql.SingleNameExpr(SetKeyColumnName), output.Name));
            }
            else if (output.Role == PivotColumnRole.Passthrough)
            {
                selectColumns.Add(Alias(Sql.SingleNameExpr(PassthroughColumnName), output.Name));
            }
            else
            {
                selectColumns.Add(BuildGuardedPivotOutput(plan, output));
            }
        }

        var groupingElements = new List<SqlGroupingElement>();
        if (plan.RequiresSegmentation)
        {
            groupingElements.Add(Sql.GroupingExpr(Sql.SingleNameExpr(SegmentIdColumnName)));
        }

        groupingElements.Add(Sql.GroupingExpr(Sql.SingleNameExpr(SetKeyColumnName)));
        if (plan.Passthrough is not null)
        {
            groupingElements.Add(Sql.GroupingExpr(Sql.SingleNameExpr(PassthroughColumnName)));
        }

        var fromClause = Sql.FromClause(
            true,
            [Sql.TableOrQueryFactor(Sql.SimpleName(sourceName))]);
        var groupByClause = Sql.GroupBy(groupingElements);
        return Sql.Select(
            Sql.SelectBody(null, [.. selectColumns], [fromClause, groupByClause]),
            null,
            null,
            null);
    }

    /// <summary>
    /// When unmatched keys are rejected, a row whose pivot key isn't among the pivoted outputs gets
    /// an error instead of its set key. A NULL pivot key makes IN yield NULL, which IFF treats as
    /// false, so it also reaches the error with the NULL placeholder.
    /// </summary>
    private static SqlExpr BuildGuardedSetKey(PivotScriptingPlan plan)
    {
        var setKey = Sql.SingleNameExpr(plan.SetKey.Name);
        if (!plan.RejectsUnmatchedKeys)
        {
            return setKey;
        }

        var allowedKeys = plan.StaticOutputs
            .Select(output => StringLiteral(output.PivotKeyValue!))
            .ToArray();
        var isAllowedKey = Sql.InPredicate(
            Sql.SingleNameExpr(plan.PivotKey.Name),
            Sql.ParenthesizedExpr(allowedKeys));
        return Call("IFF", isAllowedKey, setKey, BuildRuntimeError(InvalidKeyErrorPrefix, plan.PivotKey.Name));
    }

    /// <summary>
    /// Picks the passthrough of the group's first row: by stream position within a segment, or by
    /// the declared order within the set key when no segmentation ran.
    /// </summary>
    private static SqlExpr BuildFirstPassthrough(PivotScriptingPlan plan)
    {
        var partition = new List<SqlExpr>();
        SqlOrderByValue[] windowOrder;
        if (plan.RequiresSegmentation)
        {
            partition.Add(Sql.SingleNameExpr(SegmentIdColumnName));
            windowOrder = [Sql.OrderDirection(Sql.SingleNameExpr(StreamPositionColumnName))];
        }
        else
        {
            partition.Add(Sql.SingleNameExpr(plan.SetKey.Name));
            windowOrder = BuildOrderBy(plan.InputOrder);
        }

        return BuildWindowFunction(
            "FIRST_VALUE",
            [Sql.SingleNameExpr(plan.Passthrough!.Name)],
            partition,
            windowOrder);
    }

    /// <summary>
    /// Counts rows per group and pivot key; a count above 1 means the same key appears twice in one
    /// output row.
    /// </summary>
    private static SqlExpr BuildPairCount(PivotScriptingPlan plan)
    {
        var partition = new List<SqlExpr>();
        if (plan.RequiresSegmentation)
        {
            partition.Add(Sql.SingleNameExpr(SegmentIdColumnName));
        }

        partition.Add(Sql.SingleNameExpr(plan.SetKey.Name));
        partition.Add(Sql.SingleNameExpr(plan.PivotKey.Name));
        return BuildWindowFunction("COUNT", [Sql.SingleNameExpr("*")], partition);
    }

    /// <summary>
    /// Builds MAX(CASE WHEN key = 'v' THEN IFF(count = 1, value, error) END). Rows with other keys
    /// give NULL, which MAX ignores, so the column holds the single matching value or NULL when the
    /// key is absent.
    /// </summary>
    private static SqlExpr BuildGuardedPivotOutput(PivotScriptingPlan plan, PivotOutputColumn output)
    {
        var value = Call(
            "IFF",
            Sql.Eql(Sql.SingleNameExpr(PairCountColumnName), Sql.SignedNumericLiteral(1)),
            Sql.SingleNameExpr(plan.PivotValue.Name),
            BuildRuntimeError(DuplicateKeyErrorPrefix, plan.PivotKey.Name));
        var isMatchingKey = Sql.Eql(Sql.SingleNameExpr(plan.PivotKey.Name), StringLiteral(output.PivotKeyValue!));
        var caseExpression = Sql.CaseExpr(
            null,
            [Sql.CaseWhen(isMatchingKey, value)]);
        return Alias(CallComposite("MAX", [caseExpression]), output.Name);
    }

    /// <summary>
    /// Concatenates the prefix and key into text that TO_NUMBER can't convert, so evaluating this
    /// expression fails the query with that text instead of returning a number.
    /// </summary>
    private static SqlExpr BuildRuntimeError(string prefix, string pivotKeyColumnName)
    {
        var key = Call(
            "COALESCE",
            Sql.SingleNameExpr(pivotKeyColumnName),
            StringLiteral(NullKeyText));
        var errorText = Call("CONCAT", StringLiteral(prefix), key);
        return Call("TO_NUMBER", errorText);
    }

    private static SqlExpr BuildRowNumber(IReadOnlyList<OrderSpecifier> order) =>
        BuildWindowFunction("ROW_NUMBER", [], orderBy: BuildOrderBy(order));

    /// <summary>
    /// Partition and ORDER BY are left out when their lists are null or empty, so COUNT with only a
    /// partition counts the whole partition; an OVER clause is always emitted.
    /// </summary>
    private static SqlExpr BuildWindowFunction(
        string functionName,
        IReadOnlyList<SqlExpr> arguments,
        IReadOnlyList<SqlExpr>? partition = null,
        IReadOnlyList<SqlOrderByValue>? orderBy = null,
        SqlWindowFrameClause? frameClause = null)
    {
        SqlWindowPartitionClause? partitionClause = null;
        if (partition?.Count > 0)
        {
            partitionClause = Sql.WindowPartitionClause(null, partition.ToArray());
        }

        ISqlWindowOrdering? orderClause = null;
        if (orderBy?.Count > 0)
        {
            orderClause = Sql.OrderBy(orderBy.ToArray());
        }

        var windowSpecification = Sql.WindowSpecification(
            null,
            partitionClause,
            orderClause,
            frameClause);
        var overClause = Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpecification));
        var functionCall = Sql.CompositeFunction(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList([.. arguments.Select(argument => Sql.Argument(argument))]),
            [overClause]);
        return functionCall;
    }

    /// <summary>
    /// Ascending columns sort NULLs first and descending columns NULLs last, so NULLs take the same
    /// end of the sort in both directions.
    /// </summary>
    private static SqlOrderDirection[] BuildOrderBy(IReadOnlyList<OrderSpecifier> order) =>
        [.. order.Select(specifier =>
        {
            var ascOrDescKeyword = Direction.Asc;
            var nullsOrderingKeyword = NullDirection.First;
            if (specifier.Direction == OrderDirection.Descending)
            {
                ascOrDescKeyword = Direction.Desc;
                nullsOrderingKeyword = NullDirection.Last;
            }
            return Sql.OrderDirection(
                Sql.SingleNameExpr(specifier.ColumnName!),
                Sql.AscDescDirection(ascOrDescKeyword),
                Sql.NullsFirstLast(nullsOrderingKeyword));
        })];

    /// <summary>
    /// Every stage re-selects all input columns by name so later stages and the aggregate can still
    /// reference them.
    /// </summary>
    private static List<SqlExpr> BuildInputColumnReferences(PivotScriptingPlan plan) =>
        [.. plan.Inputs.Select(input => Sql.SingleNameExpr(input.Name))];

    /// <summary>
    /// Wraps a plain SELECT of the given columns from sourceName as a CTE named cteName.
    /// </summary>
    private static SqlCommonTableExpression BuildCte(string cteName, IReadOnlyList<SqlExpr> columns, string sourceName)
    {
        var cteColumns = Sql.SelectBody(
            null,
            columns.ToArray(),
            [Sql.FromClause(
                true,
                [Sql.TableOrQueryFactor(Sql.SimpleName(sourceName))])]);
        var selectCte = Sql.Select(cteColumns, null, null, null);
        return Sql.CommonTableExpression(Sql.SimpleName(cteName), selectCte);
    }

    private static SqlExpr Alias(SqlExpr expression, string alias) =>
        Sql.ExprAlias(expression, Sql.AsClause(Sql.SimpleName(alias), true));

    private static SqlExpr Call(string functionName, params SqlExpr[] arguments) =>
        Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList([.. arguments.Select(argument => Sql.Argument(argument))]));

    /// <summary>
    /// Passing no OVER clause makes this a plain aggregate call, unlike BuildWindowFunction.
    /// </summary>
    private static SqlExpr CallComposite(string functionName, IReadOnlyList<SqlExpr> arguments) =>
        Sql.CompositeFunction(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList([.. arguments.Select(argument => Sql.Argument(argument))]),
            null);

    /// <summary>
    /// Doubles backslashes and single quotes before quoting. Example: O'Brien becomes 'O''Brien'
    /// and a\b becomes 'a\\b'.
    /// </summary>
    private static SqlLiteralExpr StringLiteral(string value)
    {
        var escapedValue = value
            .Replace("\\", "\\\\", System.StringComparison.Ordinal)
            .Replace("'", "''", System.StringComparison.Ordinal);
        return Sql.LiteralExpr(Sql.Literal($"'{escapedValue}'", LiteralKind.String));
    }

    /// <summary>
    /// Builds the dbt select list one expression per output column. Set-key and passthrough columns
    /// stay unaggregated, so they must appear in the matching BuildDbtGroupByClause; unknown roles
    /// become a NULL placeholder tagged with an issue.
    /// </summary>
    public static SqlExpr[] BuildDbtSelectColumns(
        IReadOnlyList<PivotOutputColumn> columns,
        string pivotKeyColumnName,
        IEtlIrToDbtContext ctx) =>
        [.. columns.Select(column => column.Role switch
        {
            PivotColumnRole.Passthrough or PivotColumnRole.SetKey => BuildDbtGroupBySelectExpression(column),
            PivotColumnRole.Pivoted => BuildDbtPivotedColumnExpression(column, pivotKeyColumnName, ctx),
            _ => BuildUnsupportedDbtColumnExpression(column, ctx),
        })];

    private static SqlExpr BuildUnsupportedDbtColumnExpression(
        PivotOutputColumn column,
        IEtlIrToDbtContext ctx)
    {
        var result = Alias(Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Numeric)), column.Name);
        return ctx.AddIssueToElement(result, IssueName.SsisDataFlowComponentNotSupported, "Microsoft.Pivot");
    }

    /// <summary>
    /// Aliases only when the output name differs from its source column, ignoring case.
    /// </summary>
    private static SqlExpr BuildDbtGroupBySelectExpression(PivotOutputColumn column)
    {
        if (!string.Equals(column.SourceColumnName, column.Name, System.StringComparison.OrdinalIgnoreCase))
        {
            return Alias(
                Sql.SingleNameExpr(column.SourceColumnName),
                column.Name);
        }

        return Sql.SingleNameExpr(column.Name);
    }

    /// <summary>
    /// Same MAX over CASE pattern as the scripting path, but without count or key guards, so
    /// duplicate keys in a group give the largest value and unmatched keys only add NULLs. A
    /// missing key value yields a tagged NULL column.
    /// </summary>
    private static SqlExpr BuildDbtPivotedColumnExpression(
        PivotOutputColumn column,
        string pivotKeyColumnName,
        IEtlIrToDbtContext ctx)
    {
        if (column.PivotKeyValue is null)
        {
            var result = Alias(Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Numeric)), column.Name);
            return ctx.AddIssueToElement(result, IssueName.SsisDataFlowComponentNotSupported, "Microsoft.Pivot");
        }

        var filter = Sql.Eql(
            Sql.SingleNameExpr(pivotKeyColumnName),
            StringLiteral(column.PivotKeyValue));

        var caseExpr = Sql.CaseExpr(
            null,
            [Sql.CaseWhen(
                filter,
                Sql.SingleNameExpr(column.SourceColumnName))]);

        var maxExpr = Sql.CompositeFunction(
            Sql.SingleNameExpr("MAX"),
            Sql.ArgumentList(
                [Sql.Argument(caseExpr)]),
            null);

        return Alias(maxExpr, column.Name);
    }

    /// <summary>
    /// Groups by each column's source name, not its output name, matching the unaliased references
    /// in the select list.
    /// </summary>
    public static SqlGroupBy BuildDbtGroupByClause(
        List<PivotOutputColumn> groupByColumns)
    {
        var groupingElements = new List<SqlGroupingElement>();

        foreach (var column in groupByColumns)
        {
            groupingElements.Add(
                Sql.GroupingExpr(
                    Sql.SingleNameExpr(column.SourceColumnName)));
        }

        return Sql.GroupBy(groupingElements);
    }
    /// <summary>
    /// Validated result of TryBuildScriptingPlan: the single set-key, pivot-key and value inputs,
    /// the optional passthrough, all inputs and outputs, the pivoted outputs (StaticOutputs), the
    /// declared order, whether runs must be segmented, whether unmatched keys raise an error, and
    /// the issues to report.
    /// </summary>
    private sealed record PivotScriptingPlan(
        SsisPivotInputColumn SetKey,
        SsisPivotInputColumn PivotKey,
        SsisPivotInputColumn PivotValue,
        SsisPivotInputColumn? Passthrough,
        IReadOnlyList<SsisPivotInputColumn> Inputs,
        IReadOnlyList<PivotOutputColumn> Outputs,
        IReadOnlyList<PivotOutputColumn> StaticOutputs,
        IReadOnlyList<OrderSpecifier> InputOrder,
        bool RequiresSegmentation,
        bool RejectsUnmatchedKeys,
        IReadOnlyList<IssueName> Issues);
}
