using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.DrToSnow;

#pragma warning disable CA1504 // Review if there are method parameter names that are meaningless

/// <summary>
/// Replaces DR Insert statement with Snow Insert statement
/// </summary>
/// <seealso cref="Miberia.Snow.Common.Replacers.TopLevelQueryReplaceAstDelegate{SqlInsertStatement, SqlInsertStatement, DrToSnowContext}" />
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrInsertStatementReplacer : TopLevelQueryReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement, DrToSnowContext>
{
    /// <inheritdoc />
    protected override bool ReplaceTopLevel(SqlInsertStatement node, DrToSnowContext ctx, out SqlInsertStatement result)
    {
        // Druid INSERT already matches the Snowflake form, so the node is accepted unchanged.
        result = node;
        return true;
    }
}

/// <summary>
/// Replaces Druid REPLACE INTO statements with INSERT OVERWRITE statements.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrReplaceStatementReplacer : SingleReplaceAstDelegate<DrReplaceStatement, SqlInsertStatement, DrToSnowContext>
{
    protected override bool IsApplicable(DrReplaceStatement node, DrToSnowContext ctx) => true;

    protected override SqlInsertStatement NewNode(DrReplaceStatement node, DrToSnowContext ctx)
    {
        // Only OVERWRITE ALL maps to INSERT OVERWRITE; every other form produces a plain INSERT
        // INTO and adds the OVERWRITE WHERE warning below.
        var isOverwriteAll = node.Overwrite.IsAll;

        // Create the INSERT operation (replaces REPLACE INTO)
        var intoBody = Sql.InsertIntoBody(
            insertionTarget: node.InsertionTarget,
            into: true,
            insertBody: node.Values);

        // OVERWRITE ALL keeps the REPLACE/OVERWRITE emphasis: INSERT OVERWRITE INTO ...
        // OVERWRITE WHERE replaces only matching rows, so default INSERT INTO is used
        // (as Snowflake has no equivalent INSERT start keyword).
        var insertStartClause = isOverwriteAll
            ? (SqlInsertStatementStart)Sf.InsertStatementStart(overwrite: true)
            : Sql.InsertStartKeyword();
        var insertStatement = Sql.InsertStatement(insertStartClause, intoBody);

        // Every PARTITIONED BY except the ALL sentinel adds a warning.
        if (!node.PartitionedBy.IsAllSentinel)
        {
            EwiProcessor.AddEwiDecoration(insertStatement, ctx, IssueName.REPLACE_INTO_PARTITIONEDBY);
        }

        if (node.ClusteredBy.HasValue)
        {
            EwiProcessor.AddEwiDecoration(insertStatement, ctx, IssueName.REPLACE_INTO_CLUSTEREDBY);
        }

        if (!isOverwriteAll)
        {
            var target = node.InsertionTarget.PrettyPrint().Trim();
            // When no predicate was parsed, the warning still names a placeholder so that the
            // message is complete.
            var predicate = node.Overwrite.Predicate.HasValue
                ? node.Overwrite.Predicate.Value.PrettyPrint().Trim()
                : "<original __time predicate>";

            EwiProcessor.AddEwiDecoration(
                insertStatement,
                ctx,
                IssueName.REPLACE_INTO_OVERWRITE_WHERE,
                default,
                target,
                predicate);
        }

        return insertStatement;
    }
}

/// <summary>
/// Transforms Druid grouping set constructs.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrEmptyGroupingSetReplacer : SingleReplaceAstDelegate<SqlEmptyGroupingSet, SqlGroupingElement, DrToSnowContext>
{
    protected override bool IsApplicable(SqlEmptyGroupingSet node, DrToSnowContext context)
    {
        // Parents are walked from the nearest outward, so the first grouping construct met decides
        // the outcome.
        foreach (var parent in context.GetParents())
        {
            if (parent is SqlGroupingSets)
            {
                // Inside of an explicit GROUPING SETS constructor, () is also supported.
                return false;
            }

            if (parent is SqlGroupBy)
            {
                // Inside of a regular GROUP BY, we need to wrap it into GROUPING SETS
                return true;
            }
        }

        // An empty grouping set outside any GROUP BY is left alone.
        return false;
    }

    protected override SqlGroupingElement NewNode(SqlEmptyGroupingSet node, DrToSnowContext ctx)
    {
        // A bare () inside GROUP BY becomes GROUPING SETS (()), which keeps the single grand-total
        // group.
        return Sql.GroupingSets(new List<SqlGroupingElement> { Sql.EmptyGroupingSet() });
    }
}

/// <summary>
/// Gives inline window specifications of window functions that need it an explicit
/// frame ending at the current row, since Druid's implicit default frame differs
/// from Snowflake's.
/// </summary>
/// <remarks>
/// Specifications declared inside a WINDOW clause are left alone.
/// </remarks>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrLastValueDefaultFrameReplacer : SingleReplaceAstDelegate<SqlWindowSpecification, SqlWindowSpecification, DrToSnowContext>
{
    protected override bool IsApplicable(SqlWindowSpecification node, DrToSnowContext context)
    {
        // Definitions in a WINDOW clause are skipped here because DrOverWindowNameReplacer adds
        // the frame when it inlines them, and doing it in both places would apply it twice.
        var inWindowClause = context.GetParents().HasOfType<SqlWindowClause>(context);
        return !inWindowClause && DrWindowFunctionParent.NeedsCurrentRowFrame(node, context);
    }

    protected override SqlWindowSpecification NewNode(SqlWindowSpecification node, DrToSnowContext ctx)
    {
        return node.Copy(
            existingWindowName: default,
            partitionClause: default,
            orderByClause: default,
            frameClause: DrWindowFunctionParent.CurrentRowFrame(),
            trackerTokenSource: ctx);
    }
}

/// <summary>
/// Adds Druid's implicit NULLS LAST / NULLS FIRST (depending on the direction) to
/// ORDER BY columns that have no explicit NULLS FIRST/LAST, so Druid and Snowflake
/// keep the same null ordering (for example in LAG).
/// </summary>
/// <remarks>
/// Explicit NULLS FIRST/LAST is left untouched, and platform-emphasized directions
/// are outside the SqlAscDescDirection branch, so their own null ordering is preserved.
/// </remarks>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrOrderDirectionReplacer : SingleReplaceAstDelegate<SqlOrderDirection, SqlOrderDirection, DrToSnowContext>
{
    private const string DescKeyword = "DESC";

    protected override bool IsApplicable(SqlOrderDirection node, DrToSnowContext context) =>
        NeedsExplicitNulls(node);

    protected override SqlOrderDirection NewNode(SqlOrderDirection node, DrToSnowContext ctx)
    {
        return ApplyExplicitNulls(node, ctx);
    }

    internal static bool NeedsExplicitNulls(SqlOrderDirection node)
    {
        // An emphasized direction is not SqlAscDescDirection, so it is skipped; a column with no
        // direction at all counts as ascending and gets NULLS FIRST.
        return !node.NullsDirec.HasValue && (!node.Direc.HasValue || node.Direc.Value is SqlAscDescDirection);
    }

    internal static SqlOrderDirection ApplyExplicitNulls(SqlOrderDirection node, DrToSnowContext ctx)
    {
        // Druid: DESC puts nulls last, ASC puts nulls first.
        var descending = node.Direc is { HasValue: true, Value: SqlAscDescDirection direction } &&
                         string.Equals(direction.Direction.Text, DescKeyword, System.StringComparison.OrdinalIgnoreCase);

        var nullsDirection = SqlEmit.Instance.NullsFirstLast(
            descending ? NullDirection.Last : NullDirection.First);

        // expr is passed as null and direc as default, and only the null direction is set; the
        // sort expression and ASC/DESC are expected to be kept.
        return node.Copy(
            expr: null,
            direc: default,
            nullsDirec: nullsDirection,
            trackerTokenSource: ctx);
    }
}

/// <summary>
/// Replaces a window name reference inside an OVER clause with the window
/// definition declared in the query's WINDOW clause. This is Druid window
/// inheritance: the defined window contributes its PARTITION BY, ORDER BY,
/// and frame.
/// </summary>
/// <remarks>
/// Snowflake does not support a standalone window name in OVER, so the
/// reference is expanded into its inline specification instead. The copied
/// ORDER BY columns receive the explicit Druid null ordering, and the copied
/// specification receives the explicit current-row frame where needed.
/// </remarks>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrOverWindowNameReplacer : SingleReplaceAstDelegate<SqlWindowNameOrSpecification, SqlExpr, DrToSnowContext>
{
    protected override bool IsApplicable(SqlWindowNameOrSpecification node, DrToSnowContext context)
    {
        var windowName = node.NameOrSpec.Value1?.GetName(NameFormat.Simple);
        // An empty name means the OVER clause holds an inline specification, not a name reference,
        // so there is nothing to expand.
        if (string.IsNullOrEmpty(windowName))
        {
            return false;
        }

        // Only the innermost WINDOW clause on the stack is searched; a name declared only in an
        // outer query is not resolved here and the reference is left as it is.
        if (!context.WindowClauses.TryPeek(out var windowClause) || windowClause is null)
        {
            return false;
        }

        return GetWindowSpecification(windowClause, windowName) is not null;
    }

    protected override SqlExpr NewNode(SqlWindowNameOrSpecification node, DrToSnowContext ctx)
    {
        // NewNode repeats the IsApplicable checks rather than relying on them, and returns null
        // when the reference cannot be resolved.
        var windowName = node.NameOrSpec.Value1?.GetName(NameFormat.Simple);
        if (string.IsNullOrEmpty(windowName))
        {
            return null;
        }

        if (!ctx.WindowClauses.TryPeek(out var windowClause) || windowClause is null)
        {
            return null;
        }

        var specification = GetWindowSpecification(windowClause, windowName);
        if (specification is null)
        {
            return null;
        }

        return CopySpecificationForOver(specification, ctx);
    }

    private SqlWindowSpecification CopySpecificationForOver(SqlWindowSpecification specification, DrToSnowContext ctx)
    {
        // Null ordering is applied to the copy first, because DrOrderDirectionReplacer never runs
        // on a definition inside the WINDOW clause, and the inlined columns would otherwise keep
        // Snowflake's default null ordering.
        var copied = CopyWithDruidNulls(specification, ctx);

        // Apply the same default-frame rewrite the other window-function parents get.
        if (DrWindowFunctionParent.NeedsCurrentRowFrame(copied, ctx))
        {
            // The copy passes only the frame; windowName, partitioning and order are passed as
            // default, and the reordered columns set above are expected to be kept.
            copied = copied.Copy(
                existingWindowName: default,
                partitionClause: default,
                orderByClause: default,
                frameClause: DrWindowFunctionParent.CurrentRowFrame(),
                trackerTokenSource: ctx);
        }

        // FIRST_VALUE/LAST_VALUE without an explicit ORDER BY in the window depend on the
        // row order being deterministic; flag them so the missing ORDER BY is visible.
        if (!copied.OrderByClause.HasValue && DrWindowFunctionParent.IsFirstOrLastValue(ctx))
        {
            var function = DrWindowFunctionParent.TryGetFunction(ctx);
            if (function is not null)
            {
                EwiProcessor.AddEwiDecoration(function, ctx, IssueName.DEFINED_WINDOW_WITHOUT_ORDER_BY);
            }
        }

        return copied;
    }

    private static SqlWindowSpecification CopyWithDruidNulls(SqlWindowSpecification specification, DrToSnowContext ctx)
    {
        // A specification without ORDER BY is still copied so that the expanded node is not shared
        // with the WINDOW clause.
        if (specification.OrderByClause.Value is not SqlOrderBy order)
        {
            return specification.Copy(trackerTokenSource: ctx);
        }

        var columns = new List<SqlOrderByValue>();
        foreach (var column in order.Columns)
        {
            columns.Add(WithDruidNulls(column, ctx));
        }

        return specification.Copy(
            orderByClause: Sql.OrderBy(columns),
            trackerTokenSource: ctx);
    }

    /// <summary>
    /// Adds the explicit Druid null ordering to a bare ASC/DESC column; columns that
    /// already state it (NULLS FIRST/LAST or an emphasized direction) are kept as-is.
    /// </summary>
    private static SqlOrderByValue WithDruidNulls(SqlOrderByValue column, DrToSnowContext ctx)
    {
        // Only SqlOrderDirection carries a null direction; any other ORDER BY value is passed
        // through unchanged.
        if (column is not SqlOrderDirection direction)
        {
            return column;
        }

        return DrOrderDirectionReplacer.NeedsExplicitNulls(direction)
            ? DrOrderDirectionReplacer.ApplyExplicitNulls(direction, ctx)
            : direction;
    }

    /// <summary>
    /// Names are compared case-insensitively and the first matching definition wins, so duplicate
    /// window names resolve to the earliest one.
    /// </summary>
    private static SqlWindowSpecification GetWindowSpecification(SqlWindowClause windowClause, string windowName)
    {
        return windowClause?.WindowDefinitionList
            ?.FirstOrDefault(definition => string.Equals(
                definition.WindowName.GetName(NameFormat.Simple),
                windowName,
                System.StringComparison.OrdinalIgnoreCase))
            ?.Specification;
    }
}
