using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Builds SqlExpr for Sort transformations.
/// Simple sorts bypass; Duplicate elimination emits ROW_NUMBER QUALIFY + ORDER BY sort keys.
/// </summary>
public static class SortPlanBuilder
{
    /// <summary>
    /// Issue argument for sorts that need review for non-default ComparisonFlags.
    /// </summary>
    public const string ComparisonFlagsIssueArgument = "Microsoft.Sort NewComparisonFlags";

    private const string RowNumberFunctionName = "ROW_NUMBER";

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Builds a SortPlan from a SortTransformation IR node.
    /// </summary>
    public static SortPlan BuildPlan(SortTransformation transformation, IEtlIrContext ctx)
    {
        // Input and output columns are paired by position; any pair whose names differ ignoring
        // case counts as a rename.
        var projectedColumns = BuildProjectedColumns(transformation);
        var isRenamed = projectedColumns.Any(column => column.IsRenamed);
        // A sort is bypassed only when it drops no duplicates, renames nothing and keeps every
        // upstream column, because only then does removing it leave the row set and column shape
        // unchanged.
        var isSimpleSort = !transformation.EliminateDuplicates
            && !isRenamed
            && !HasColumnExclusions(transformation, ctx);

        return new SortPlan(
            projectedColumns,
            transformation.SortColumns,
            transformation.EliminateDuplicates,
            transformation.HasNonDefaultComparisonFlags,
            isSimpleSort);
    }

    /// <summary>
    /// Converts projected columns to SqlExpr projection columns.
    /// </summary>
    public static SqlExpr[] BuildProjectionColumns(SortPlan plan)
    {
        // Renamed columns are emitted as "source AS output"; unchanged ones are selected by their
        // output name alone.
        return plan.ProjectedColumns.Select(column => (SqlExpr)(column.IsRenamed
            ? Sql.ExprAlias(
                Sql.SingleNameExpr(Sql.Ident(column.SourceName)),
                Sql.AsClause(Sql.SimpleName(Sql.Ident(column.OutputName))))
            : Sql.SingleNameExpr(Sql.Ident(column.OutputName)))).ToArray();
    }

    /// <summary>
    /// Builds an ORDER BY clause from the plan's sort keys.
    /// </summary>
    public static SqlOrderBy BuildOrderByClause(SortPlan plan)
    {
        return Sql.OrderBy(BuildOrderDirections(plan));
    }

    /// <summary>
    /// Builds a QUALIFY ROW_NUMBER() OVER (PARTITION BY ALL ... ORDER BY ...)
    /// = 1 clause from the plan's sort keys.
    /// </summary>
    public static SqlQualify BuildQualifyClause(SortPlan plan)
    {
        // Partitioning by the sort keys and keeping ROW_NUMBER() = 1 leaves one row per distinct
        // key combination, chosen by the same key order as the final ORDER BY.
        var sortKeyExpressions = plan.SortKeys
            .Select(key => (SqlExpr)Sql.SingleNameExpr(Sql.Ident(key.ColumnName)))
            .ToArray();
        var windowSpecification = Sql.WindowSpecification(
            null,
            Sql.WindowPartitionClause(true, sortKeyExpressions, true),
            Sql.OrderBy(BuildOrderDirections(plan)));
        var rowNumberFunction = Sql.CompositeFunction(
            Sql.SingleNameExpr(Sql.Ident(RowNumberFunctionName)),
            Sql.ArgumentList(null),
            new ISqlPostFunction[] { Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpecification)) });
        return Sql.Qualify(Sql.Eql(rowNumberFunction, Sql.LiteralExpr(Sql.Literal(1))));
    }

    /// <summary>
    /// Removes a bypassed sort node from the DAG while preserving its upstream and downstream links.
    /// </summary>
    public static void BypassInDag(SortTransformation sort, IEtlIrContext ctx)
    {
        var pipeline = ctx.DagPipeline;
        // With no edge list there is nothing to rewire, so the sort stays in the DAG untouched.
        if (pipeline?.Edges is null)
        {
            return;
        }

        // Only the first incoming edge is used; a sort is expected to have one upstream input.
        var incomingEdge = pipeline.Edges.FirstOrDefault(e => e.To.Element == sort);
        if (incomingEdge is null)
        {
            return;
        }

        var sourceNode = incomingEdge.From;
        // The edges are copied with ToList because the loop reassigns From, and the later Remove
        // changes the collection.
        foreach (var outgoingEdge in pipeline.Edges.Where(e => e.From.Element == sort).ToList())
        {
            outgoingEdge.From = sourceNode;
            // The downstream element's own reference to the sort's Id is remapped too, so that
            // generated SQL points at the upstream node rather than the removed sort.
            outgoingEdge.To.Element.RemapUpstreamReference(sort.Id, sourceNode.Element.Id);
        }

        // Removing the incoming edge last leaves the sort node with no edges at all.
        pipeline.Edges.Remove(incomingEdge);
    }

    private static IReadOnlyList<SortProjectedColumn> BuildProjectedColumns(
        SortTransformation transformation)
    {
        var inputColumns = transformation.InputColumns ?? [];
        var outputColumns = transformation.OutputColumns ?? [];
        // When the counts differ the columns cannot be paired by position, so each output column
        // is treated as unrenamed and selected under its own name.
        if (inputColumns.Count != outputColumns.Count)
        {
            return outputColumns.Select(column => new SortProjectedColumn(column.Name, column.Name)).ToList();
        }

        return inputColumns.Zip(outputColumns, (input, output) => new SortProjectedColumn(input.Name, output.Name)).ToList();
    }

    private static bool HasColumnExclusions(SortTransformation transformation, IEtlIrContext ctx)
    {
        var incoming = ctx.GetIncomingEntity(transformation);
        if (incoming?.Element is null)
        {
            return false;
        }

        // More columns upstream than the sort outputs means some were dropped, so a plain
        // pass-through would leak extra columns. A missing column list counts as zero.
        var inputColumnCount = incoming.Element.OutputColumns?.Count ?? 0;
        var outputColumnCount = transformation.OutputColumns?.Count ?? 0;
        return inputColumnCount > outputColumnCount;
    }

    private static SqlOrderDirection[] BuildOrderDirections(SortPlan plan)
    {
        return plan.SortKeys.Select(key => Sql.OrderDirection(
                Sql.SingleNameExpr(Sql.Ident(key.ColumnName)),
                ToSqlDirection(key.Direction)))
            .ToArray();
    }

    /// <summary>
    /// A null direction returns a null SqlDirection, which leaves the key without an explicit ASC
    /// or DESC.
    /// </summary>
    private static SqlDirection ToSqlDirection(OrderDirection? direction)
    {
        return direction switch
        {
            OrderDirection.Ascending => Sql.AscDescDirection(Direction.Asc),
            OrderDirection.Descending => Sql.AscDescDirection(Direction.Desc),
            _ => null!
        };
    }
}

/// <summary>
/// Represents one output column after applying optional input-to-output mappings.
/// </summary>
public record SortProjectedColumn(string SourceName, string OutputName)
{
    /// <summary>
    /// True when output name differs from source name.
    /// </summary>
    public bool IsRenamed =>
        !string.Equals(SourceName, OutputName, StringComparison.OrdinalIgnoreCase);
}
