using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using System;
using System.Collections.Generic;
using System.Linq;
using IssueName = Miberia.Snow.Issues.IssueName;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// Base translator that emits a SQL window-function expression for an Informatica (PowerCenter / PowerExchange)
/// <c>Sequence Generator</c> transformation.
/// <para>
/// The translator emits a deterministic SQL expression in the generator's own DBT model, so every consumer
/// <c>ref</c>s the same model and sees an identical <c>NEXTVAL</c> value. The expression is a function of row number
/// and the generator properties (start/increment/end/cycle) only.
/// </para>
/// </summary>
public abstract class InfPcSequenceGeneratorTranslatorBase
    : BaseGenericTransformationTranslator<InfPcSequenceGeneratorTransformation>
{
    protected const string RowNumberFunctionName = "ROW_NUMBER";

    private const string ModFunctionName = "MOD";
    private const string LagFunctionName = "LAG";

    /// <summary>PowerCenter output port name for <c>NEXTVAL</c>.</summary>
    private const string NextValSourceField = "NEXTVAL";

    /// <summary>Edge metadata key holding the name of the source port.</summary>
    private const string SourceFieldMetadataKey = "SOURCEFIELD";

    /// <summary>
    /// Finds the edge leaving the generator through <c>NEXTVAL</c> (or, failing that, any edge leaving the generator)
    /// and then walks the dataflow forward from its target.
    /// <para>
    /// The walk stops at the first node that has an incoming edge from a node that is neither the generator nor
    /// already visited, and returns that edge's source together with the node it points to.
    /// </para>
    /// </summary>
    internal static (Transformation? nextvalSource, Transformation? currvalConsumer) FindSiblingSource(
        InfPcSequenceGeneratorTransformation transformation,
        Dag.DagPipeline<Transformation> dag)
    {
        // Prefer the edge carrying NEXTVAL, otherwise take any edge leaving the generator.
        var siblingEdge = dag.Edges.FirstOrDefault(e =>
            ReferenceEquals(e.From.Element, transformation) &&
            e.TryGetMetadata(SourceFieldMetadataKey, out var sourceField) &&
            string.Equals(sourceField, NextValSourceField, StringComparison.OrdinalIgnoreCase)) ??
                          dag.Edges.FirstOrDefault(e => ReferenceEquals(e.From.Element, transformation));

        // A generator with no outgoing edge has no sibling, so both results are null.
        if (siblingEdge is null)
        {
            return (default, default);
        }

        var nextvalTarget = siblingEdge.To;

        // From the sibling's target, follow forward edges breadth-first.
        var visited = new HashSet<Dag.DagNode<Transformation>> { nextvalTarget };
        var queue = new Queue<Dag.DagNode<Transformation>>();
        queue.Enqueue(nextvalTarget);

        while (queue.Count > 0)
        {
            var currentNode = queue.Dequeue();

            // Look for an incoming edge from a node that is neither the generator nor already visited
            var currvalEdge = dag.Edges.FirstOrDefault(e =>
                ReferenceEquals(e.To, currentNode) &&
                !ReferenceEquals(e.From.Element, transformation) &&
                !visited.Contains(e.From));

            if (currvalEdge is not null)
            {
                // Found it - return the source and the node this edge points to
                return (currvalEdge.From.Element, currentNode.Element);
            }

            // Enqueue unvisited successors
            foreach (var nextEdge in dag.Edges.Where(e => ReferenceEquals(e.From, currentNode)))
            {
                // HashSet.Add returns false for nodes already seen, so each node is enqueued once
                // even when several paths reach it.
                if (visited.Add(nextEdge.To))
                {
                    queue.Enqueue(nextEdge.To);
                }
            }
        }

        // Reached when the whole forward region from the target has no outside input.
        return (default, default);
    }

    /// <summary>
    /// Returns whether the generator's <c>CURRVAL</c> port is connected through an outgoing edge.
    /// Used to decide whether we need to emit the LAG scalar alongside ROW_NUMBER.
    /// </summary>
    internal static bool IsCurrvalConnected(
        InfPcSequenceGeneratorTransformation transformation,
        Dag.DagPipeline<Transformation> dag)
    {
        return dag.Edges.Any(e =>
            ReferenceEquals(e.From.Element, transformation) &&
            e.TryGetMetadata(SourceFieldMetadataKey, out var sourceField) &&
            string.Equals(sourceField, transformation.CurrValPortName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Returns whether <paramref name="target"/> consumes the generator's <c>CURRVAL</c> port via an edge into it.
    /// Used to limit LAG-scalar emission to the target model only; other consumers keep the plain ROW_NUMBER output.
    /// </summary>
    internal static bool TargetConsumesCurrVal(
        InfPcSequenceGeneratorTransformation transformation,
        Transformation? target,
        Dag.DagPipeline<Transformation> dag)
    {
        // Null-conditional access lets edges with a missing end compare as null; with a null
        // target, an edge whose To is null could match.
        return dag.Edges.Any(e =>
            ReferenceEquals(e.To?.Element, target) &&
            ReferenceEquals(e.From?.Element, transformation) &&
            e.TryGetMetadata(SourceFieldMetadataKey, out var sourceField) &&
            string.Equals(sourceField, transformation.CurrValPortName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Builds the list of Snow.Issues warnings to surface for this transformation. Detects range overflow,
    /// cycle-boundary mismatch, cycle+EndValue=long.MaxValue, and always emits the fan-out/single-consumer
    /// SG header warning (733 single / 737 fan-out).
    /// </summary>
    protected static IReadOnlyList<(Miberia.Snow.Issues.IssueName code, object[] args)> ComputeIssues(
        InfPcSequenceGeneratorTransformation transformation)
    {
        // The shared or single-consumer warning is always first, so the list is never empty.
        var issues = new List<(IssueName, object[])>
        {
            transformation.IsFanOut
                ? (IssueName.InformaticaSequenceGeneratorShared, [])
                : (IssueName.InformaticaSequenceGeneratorSingleConsumer, [])
        };
        // The subtraction is done in long so a StartValue near long.MinValue is not checked
        // through an int overflow; the emitted literals are int, so anything outside int range
        // gets clamped.
        var startMinus1 = transformation.StartValue - 1L;
        if (startMinus1 > int.MaxValue || startMinus1 < int.MinValue)
        {
            issues.Add((IssueName.InformaticaSequenceGeneratorRangeTooLarge,
                [transformation.StartValue.ToString()]));
        }

        // With Start 1, End 10, IncrementBy 4 the gap 9 is not a multiple of 4, so the cycle
        // length rounds down to 3 values (1, 5, 9) and never reaches EndValue.
        if (transformation.Cycle
            && transformation.IncrementBy > 0
            && (transformation.EndValue - transformation.StartValue) % transformation.IncrementBy != 0)
        {
            issues.Add((IssueName.InformaticaSequenceGeneratorCycleMismatch, [
                transformation.EndValue.ToString(),
                transformation.StartValue.ToString(),
                transformation.IncrementBy.ToString()
            ]));
        }

        // End at long.MaxValue skips the cycle form in BuildNextValExpression, so this warns that
        // the cycle is not applied.
        if (transformation.Cycle && transformation.EndValue == long.MaxValue)
        {
            issues.Add((IssueName.InformaticaSequenceGeneratorCycleEndMax,
                [transformation.EndValue.ToString()]));
        }

        return issues;
    }

    /// <summary>
    /// Build the <c>NEXTVAL</c> expression as a SQL window function over the row number.
    /// <para>
    /// Shape depends on the generator's properties:
    /// </para>
    /// <list type="bullet">
    /// <item><description>Cycle=true (and EndValue below long.MaxValue) → <c>(MOD(ROW_NUMBER() OVER (ORDER BY 1) - 1, k) * IncrementBy) + StartValue</c>
    /// where <c>k = (EndValue − StartValue) / IncrementBy + 1</c> (count of values in one cycle). </description></item>
    /// <item><description>IncrementBy != 1 → <c>(ROW_NUMBER() OVER (ORDER BY 1) * IncrementBy) + (StartValue - IncrementBy)</c></description></item>
    /// <item><description>Otherwise → <c>ROW_NUMBER() OVER (ORDER BY 1) + (StartValue - 1)</c></description></item>
    /// </list>
    /// <para>
    /// The ORDER BY is a constant so the window does not participate in downstream partition or sort
    /// semantics — <c>ROW_NUMBER() OVER (ORDER BY 1)</c> enumerates 1..N in physical row order.
    /// </para>
    /// </summary>
    protected static SqlExpr BuildNextValExpression(
        InfPcSequenceGeneratorTransformation transformation)
    {
        var rowNumber = BuildRowNumberWindowFunction();

        // The long.MaxValue test must match the CycleEndMax warning; both treat such an end as no
        // real cycle.
        if (transformation.Cycle && transformation.EndValue != long.MaxValue)
        {
            return BuildCycleExpression(rowNumber, transformation);
        }

        // Non-cycle with IncrementBy != 1: (ROW_NUMBER() OVER (ORDER BY 1) * IncrementBy) - (IncrementBy - StartValue)
        // This produces properly strided values: StartValue, StartValue+IncrementBy, StartValue+2*IncrementBy, ...
        if (transformation.IncrementBy != 1)
        {
            // Start 10, IncrementBy 5 gives row*5 + 5: rows 1, 2, 3 yield 10, 15, 20.
            return BuildIncrementByExpression(rowNumber, transformation);
        }

        // Non-cycle with IncrementBy=1: ROW_NUMBER() OVER (ORDER BY 1) when StartValue == 1, 
        // else ROW_NUMBER() OVER (ORDER BY 1) + (StartValue - 1) when StartValue > 1,
        // else ROW_NUMBER() OVER (ORDER BY 1) - (1 - StartValue) when StartValue < 1
        return BuildSimpleExpression(rowNumber, transformation.StartValue);
    }

    /// <summary>
    /// Build the scalar LAG(nextval_column, 1, <c>StartValue</c>) used as CURRVAL.
    /// <para>
    /// CURRVAL during row N equals the previous row's NEXTVAL, falling back to <c>StartValue</c> before any row
    /// has been seen. LAG(nextval, 1, StartValue) is the closed form of that identity.
    /// </para>
    /// </summary>
    protected static SqlExpr BuildCurrValExpression(
        InfPcSequenceGeneratorTransformation transformation,
        string nextvalColumnName)
    {
        var orderByOneOver = BuildOrderByOneOverClause();
        // The clamp is symmetric at -int.MaxValue, so int.MinValue is never produced.
        var startValueInt = (int)Math.Clamp(transformation.StartValue, -int.MaxValue, int.MaxValue);

        return Sql.CompositeFunction(
            Sql.SingleNameExpr(LagFunctionName),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.SingleNameExpr(nextvalColumnName)),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(1))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(startValueInt)))
            }),
            new ISqlPostFunction[] { orderByOneOver });
    }

    private static SqlExpr BuildSimpleExpression(SqlExpr rowNumber, long startValue)
    {
        // Start 1 needs no offset, as ROW_NUMBER already begins at 1.
        if (startValue == 1L)
        {
            return rowNumber;
        }

        // Start 0 gives offset -1, so the output is ROW_NUMBER() - 1 as a subtraction rather than
        // adding a negative literal.
        var offset = (int)Math.Clamp(startValue - 1L, -int.MaxValue, int.MaxValue);
        if (offset < 0)
        {
            // Abs is safe here because the clamp excludes int.MinValue.
            return Sql.Minus(rowNumber, Sql.LiteralExpr(Sql.Literal(Math.Abs(offset))));
        }

        return Sql.Plus(rowNumber, Sql.LiteralExpr(Sql.Literal(offset)));
    }

    private static SqlExpr BuildIncrementByExpression(
        SqlExpr rowNumber,
        InfPcSequenceGeneratorTransformation transformation)
    {
        var incrementBy = (int)Math.Clamp(transformation.IncrementBy, -int.MaxValue, int.MaxValue);
        var scaled = Sql.Mult(rowNumber, Sql.LiteralExpr(Sql.Literal(incrementBy)));

        // The correction is Start minus IncrementBy so row 1 maps to StartValue: 1*Inc + (Start -
        // Inc).
        var correction = transformation.StartValue - transformation.IncrementBy;
        // When StartValue equals IncrementBy, the plain product already starts at StartValue.
        if (correction == 0L)
        {
            return scaled;
        }

        var correctionInt = (int)Math.Clamp(correction, -int.MaxValue, int.MaxValue);
        if (correctionInt < 0)
        {
            return Sql.Minus(scaled, Sql.LiteralExpr(Sql.Literal(Math.Abs(correctionInt))));
        }

        return Sql.Plus(scaled, Sql.LiteralExpr(Sql.Literal(correctionInt)));
    }

    private static SqlExpr BuildCycleExpression(
        SqlExpr rowNumber,
        InfPcSequenceGeneratorTransformation transformation)
    {
        // ROW_NUMBER begins at 1, so 1 is subtracted to make the first row map to MOD 0, which is
        // StartValue.
        var zeroIndexed = Sql.Minus(rowNumber, Sql.LiteralExpr(Sql.Literal(1)));

        // Start 1, End 10, IncrementBy 3 gives 9/3 + 1 = 4 values per cycle (1, 4, 7, 10); the
        // lower clamp of 1 keeps the MOD divisor from being zero or negative when End is below
        // Start.
        var values = (int)Math.Clamp(
            (transformation.EndValue - transformation.StartValue) / transformation.IncrementBy + 1,
            1, int.MaxValue);

        var modExpr = Sql.CompositeFunction(
            Sql.SingleNameExpr(ModFunctionName),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(zeroIndexed),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(values)))
            }));

        // (MOD(...) * IncrementBy) + StartValue
        SqlExpr result = modExpr;
        // A step of 1 skips the multiplication to keep the SQL minimal.
        if (transformation.IncrementBy != 1)
        {
            var incrementByInt = (int)Math.Clamp(transformation.IncrementBy, -int.MaxValue, int.MaxValue);
            result = Sql.Mult(result, Sql.LiteralExpr(Sql.Literal(incrementByInt)));
        }

        // A start of 0 skips the addition, since MOD times the step already begins at 0.
        if (transformation.StartValue != 0L)
        {
            var startValueInt = (int)Math.Clamp(transformation.StartValue, -int.MaxValue, int.MaxValue);
            result = Sql.Plus(result, Sql.LiteralExpr(Sql.Literal(startValueInt)));
        }

        return result;
    }

    /// <summary>Builds a window function expression: <c>ROW_NUMBER() OVER (ORDER BY 1)</c></summary>    
    private static SqlExpr BuildRowNumberWindowFunction()
    {
        var orderByOneOver = BuildOrderByOneOverClause();
        return Sql.CompositeFunction(
            Sql.SingleNameExpr(RowNumberFunctionName),
            Sql.ArgumentList(),
            new ISqlPostFunction[] { orderByOneOver });
    }

    /// <summary>
    /// Builds the window clause <c>OVER (ORDER BY 1)</c>.
    /// </summary>
    private static SqlOverExpression BuildOrderByOneOverClause()
    {
        // Ordering by a constant gives every row the same sort key, so the numbering follows
        // whatever order the engine reads rows in.
        var orderExpr = Sql.OrderDirection(Sql.LiteralExpr(Sql.Literal(1)));
        var orderBy = Sql.OrderBy(new SqlOrderByValue[] { orderExpr });

        var windowSpec = Sql.WindowSpecification(
            partitionClause: null,
            orderByClause: orderBy
        );

        return Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpec));
    }
}
