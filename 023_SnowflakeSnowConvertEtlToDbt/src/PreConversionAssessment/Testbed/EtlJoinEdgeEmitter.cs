using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.ValueExpressions;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Synthesizes join edges for an Etl mining record from the traced origins of a join's key columns. Keys are paired
/// position by position. A column paired with a constant becomes a constant predicate. Other pairs are grouped by the
/// owning tables of their two sides, and each group becomes one edge. Edges that were already emitted are skipped.
/// </summary>
public sealed class EtlJoinEdgeEmitter
{
    /// Measures the depth of a computed key's value expression; deeper expressions are not kept on the definition.
    private static readonly ValueNodeColumnRewriter Rewriter = new();

    private readonly MiningObjectRecord record;
    /// <summary>
    /// Case-insensitive edge keys, kept for the emitter's lifetime, so repeated Emit calls on one
    /// record never add the same edge twice.
    /// </summary>
    private readonly HashSet<string> emittedKeys = new(StringComparer.OrdinalIgnoreCase);

    internal EtlJoinEdgeEmitter(MiningObjectRecord record) => this.record = record;

    /// The edges the emitter added to the record, with the origins of their key columns.
    internal IReadOnlyList<EmittedEdge> Emitted => emitted;
    private readonly List<EmittedEdge> emitted = new();

    internal void Emit(IReadOnlyList<EtlValueOrigin> left, IReadOnlyList<EtlValueOrigin> right, string joinType)
    {
        var pairs = new List<(string LeftTable, string RightTable,
            List<EtlValueOrigin> LeftKeys, List<EtlValueOrigin> RightKeys)>();
        // Conjuncts are paired by position; extra entries on the longer side are dropped without
        // error.
        for (var i = 0; i < Math.Min(left.Count, right.Count); ++i)
        {
            foreach (var (leftKey, rightKey) in KeyPairs(left[i], right[i]))
            {
                // A constant on either side turns the pair into a constant predicate on the column
                // side instead of a join key.
                if (leftKey.IsConstant && rightKey.IsColumn)
                {
                    AddConstant(rightKey, leftKey);
                    continue;
                }

                if (rightKey.IsConstant && leftKey.IsColumn)
                {
                    AddConstant(leftKey, rightKey);
                    continue;
                }

                // Constant against constant, or constant against a computed or unresolved key,
                // gives neither an edge nor a predicate.
                if (leftKey.IsConstant || rightKey.IsConstant)
                {
                    continue;
                }

                // A side's table may be null when no single owner exists; null tables still group
                // together, since string.Equals treats two nulls as equal.
                var leftTable = SideTable(leftKey);
                var rightTable = SideTable(rightKey);
                // Pairs with the same left and right owners share one edge, so a two-column join
                // between two tables yields one edge with two keys, not two edges.
                var group = pairs.FindIndex(candidate =>
                    string.Equals(candidate.LeftTable, leftTable, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(candidate.RightTable, rightTable, StringComparison.OrdinalIgnoreCase));
                if (group < 0)
                {
                    // Groups keep first-seen order, which fixes the order of edges and of the
                    // columns within each edge.
                    pairs.Add((leftTable, rightTable, new List<EtlValueOrigin>(), new List<EtlValueOrigin>()));
                    group = pairs.Count - 1;
                }

                pairs[group].LeftKeys.Add(leftKey);
                pairs[group].RightKeys.Add(rightKey);
            }
        }

        foreach (var (leftTable, rightTable, leftKeys, rightKeys) in pairs)
        {
            var edge = new JoinEdgeRecord(
                leftTable,
                leftKeys.Select(key => key.Column).ToList(),
                rightTable,
                rightKeys.Select(key => key.Column).ToList(),
                joinType,
                IsAnti: false)
            {
                LeftColumnDefinitions = Definitions(leftKeys),
                RightColumnDefinitions = Definitions(rightKeys),
            };
            // The key covers tables, columns, join type and definitions, so the same columns
            // joined with a different type or expression still make a new edge.
            if (emittedKeys.Add(EdgeKey(edge)))
            {
                record.JoinEdges.Add(edge);
                // Only newly added edges are reported, keeping Emitted aligned with the edges this
                // emitter put on the record.
                emitted.Add(new EmittedEdge(edge, leftKeys, rightKeys));
            }
        }
    }

    /// Definitions for the computed keys of one side; null when the side has none.
    private static IReadOnlyList<ColumnDefinition>? Definitions(IReadOnlyList<EtlValueOrigin> keys)
    {
        var definitions = keys
            .Where(key => key.Kind == EtlValueOriginKind.Computed)
            .Select(key => new ColumnDefinition(key.Column, "expression", key.Expression,
                ColumnOperands(key).Select(operand => operand.QualifiedName)
                    .Distinct(StringComparer.OrdinalIgnoreCase).ToList() is { Count: > 0 } refs ? refs : null)
            {
                // Expressions deeper than 29 are dropped from the definition; the text in
                // Expression is kept either way.
                ValueExpression = key.ValueExpression is { } value && Rewriter.Depth(value) <= 29 ? value : null,
            })
            .ToList();
        return definitions.Count > 0 ? definitions : null;
    }

    /// How a join conjunct's two sides become key pairs. Two computed sides that apply the same function or the same
    /// computation are paired through their column arguments or operands; otherwise the two sides form one pair.
    private static IEnumerable<(EtlValueOrigin LeftKey, EtlValueOrigin RightKey)> KeyPairs(EtlValueOrigin left, EtlValueOrigin right)
    {
        // Matching by arguments is tried before matching by operands; when neither fits, the two
        // whole expressions form one pair.
        if (left.Kind == EtlValueOriginKind.Computed && right.Kind == EtlValueOriginKind.Computed)
        {
            var byArguments = SameFunctionArguments(left, right);
            if (byArguments is not null)
            {
                return byArguments;
            }

            var byOperands = SameComputationOperands(left, right);
            if (byOperands is not null)
            {
                return byOperands;
            }
        }

        return new[] { (left, right) };
    }

    /// The same deterministic function on both sides: column arguments are paired position by position, and the other
    /// arguments must be the same constants. Null when the sides do not match or no column pair results.
    private static IEnumerable<(EtlValueOrigin LeftKey, EtlValueOrigin RightKey)>? SameFunctionArguments(EtlValueOrigin left, EtlValueOrigin right)
    {
        if (string.IsNullOrEmpty(left.FunctionName)
            || !string.Equals(left.FunctionName, right.FunctionName, StringComparison.OrdinalIgnoreCase)
            || NondeterministicFunctions.Contains(left.FunctionName)
            || left.Arguments is null
            || right.Arguments is null
            || left.Arguments.Count != right.Arguments.Count)
        {
            return null;
        }

        var keys = new List<(EtlValueOrigin, EtlValueOrigin)>();
        for (var i = 0; i < left.Arguments.Count; ++i)
        {
            var leftArgument = left.Arguments[i];
            var rightArgument = right.Arguments[i];
            if (leftArgument.IsColumn && rightArgument.IsColumn)
            {
                keys.Add((leftArgument, rightArgument));
            }
            else if (!leftArgument.IsConstant || !rightArgument.IsConstant || !string.Equals(leftArgument.Column, rightArgument.Column, StringComparison.Ordinal))
            {
                return null;
            }
        }

        // Null when only constants matched, so f('x') = f('x') falls back to one whole-expression
        // pair.
        return keys.Count > 0 ? keys : null;
    }

    /// The same deterministic expression text on both sides (ignoring whitespace): operand i is paired with operand i,
    /// provided every operand is a column of the same name on both sides.
    private static IEnumerable<(EtlValueOrigin LeftKey, EtlValueOrigin RightKey)>? SameComputationOperands(EtlValueOrigin left, EtlValueOrigin right)
    {
        if (string.IsNullOrEmpty(left.Expression)
            || !string.Equals(Normalize(left.Expression), Normalize(right.Expression ?? string.Empty), StringComparison.OrdinalIgnoreCase)
            || left.Operands is null
            || right.Operands is null
            || left.Operands.Count == 0
            || left.Operands.Count != right.Operands.Count
            || NondeterministicCall.IsMatch(left.Expression))
        {
            return null;
        }

        var keys = new List<(EtlValueOrigin LeftKey, EtlValueOrigin RightKey)>();
        for (var i = 0; i < left.Operands.Count; ++i)
        {
            if (!left.Operands[i].IsColumn
                || !right.Operands[i].IsColumn
                || !string.Equals(left.Operands[i].Column, right.Operands[i].Column, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            keys.Add((left.Operands[i], right.Operands[i]));
        }

        return keys;
    }

    private static string Normalize(string expression)
        => new string(expression.Where(character => !char.IsWhiteSpace(character)).ToArray());

    /// Side's owning table: the column's own, or, for a computed key, the single table its column operands share.
    /// Null when no unique owner exists.
    private static string? SideTable(EtlValueOrigin origin)
    {
        if (origin.IsColumn)
        {
            return origin.Table;
        }

        if (origin.Kind != EtlValueOriginKind.Computed)
        {
            return null;
        }

        var tables = ColumnOperands(origin).Select(operand => operand.Table)
            .Where(table => !string.IsNullOrEmpty(table))
            .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        // A computed key over columns of two tables has no owner and returns null; operands
        // without a table are ignored.
        return tables.Count == 1 ? tables[0] : null;
    }

    private static IEnumerable<EtlValueOrigin> ColumnOperands(EtlValueOrigin origin, int depth = 0)
    {
        // Recursion stops past depth 16, so deeper nested operands do not add tables or
        // references.
        if (origin.Operands is null || depth > 16)
        {
            yield break;
        }

        foreach (var operand in origin.Operands)
        {
            if (operand.IsColumn)
            {
                yield return operand;
            }
            else if (operand.Kind == EtlValueOriginKind.Computed)
            {
                foreach (var nested in ColumnOperands(operand, depth + 1))
                {
                    yield return nested;
                }
            }
        }
    }

    private static string EdgeKey(JoinEdgeRecord edge)
        => $"{edge.LeftTable}.{string.Join(",", edge.LeftColumns)}|{edge.RightTable}.{string.Join(",", edge.RightColumns)}|{edge.JoinType}" +
           $"|{DefinitionKey(edge.LeftColumnDefinitions)}|{DefinitionKey(edge.RightColumnDefinitions)}";

    private static string DefinitionKey(IReadOnlyList<ColumnDefinition>? definitions)
        => definitions is null
            ? string.Empty
            : string.Join(",", definitions.Select(definition => definition.Name + "=" + definition.Expression));

    /// <summary>
    /// Also feeds the regex below; names are joined without escaping, so each must stay a plain
    /// identifier.
    /// </summary>
    private static readonly HashSet<string> NondeterministicFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "RAND", "RANDOM", "SYSTIMESTAMP", "SYSDATE", "SESSSTARTTIME", "GET_DATE_PART",
    };

    private static readonly System.Text.RegularExpressions.Regex NondeterministicCall = new(
        @"\b(" + string.Join("|", NondeterministicFunctions) + @")\s*\(",
        System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

    /// Records a column compared with a literal or parameter as a constant predicate on the record.
    private void AddConstant(EtlValueOrigin column, EtlValueOrigin constant)
    {
        var constantNode = constant.Kind == EtlValueOriginKind.Literal
            ? ValueNode.LiteralValue(constant.Column)
            : ValueNode.ParameterRef(constant.Column, null);
        // The value recorded is the literal or parameter text, which also serves as the parameter
        // name when the constant is not a literal.
        record.ConstantPredicates.Add(new ConstantPredicateRecord(column.Table, column.Column, EqualityOperator, new[] { constant.Column })
        {
            Operands = new[]
            {
                ValueNode.ColumnRef(column.QualifiedName, column.Column),
                constantNode,
            },
        });
    }

    private const string EqualityOperator = "=";

    /// One emitted edge and the key origins it joined, in edge-emission order (aligned 1:1).
    internal sealed record EmittedEdge(
        JoinEdgeRecord Edge,
        IReadOnlyList<EtlValueOrigin> Left,
        IReadOnlyList<EtlValueOrigin> Right);
}
