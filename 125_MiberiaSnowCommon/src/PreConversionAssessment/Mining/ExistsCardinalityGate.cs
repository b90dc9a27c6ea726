/*
 * Turns an EXISTS or NOT EXISTS predicate, optionally parenthesized, into a row-count predicate
 * over the existence gate already mined into the object record. TryExistsGate picks the comparison
 * and bound, the pretty-printed EXISTS node is the lookup key, and the matching gate supplies
 * table, filter and columns.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Cardinality predicates from existence probes (<c>IF (NOT) EXISTS (SELECT …)</c>), matched by their
/// printed text to the existence gate mined for the object.
/// </summary>
[Export(typeof(ICardinalityGate))]
public class ExistsCardinalityGate : ICardinalityGate
{
    /// <inheritdoc />
    public bool TryBuild(SqlExpr predicate, MiningObjectRecord record, PreConversionAssessmentContext ctx, out PredicateNode node, out System.Collections.Generic.IReadOnlyList<ResolvedColumnRef> columns)
    {
        node = null;
        columns = Array.Empty<ResolvedColumnRef>();
        // A null predicate or any shape other than (NOT) EXISTS returns false with node null and
        // columns empty.
        if (predicate == null || !TryExistsGate(predicate, out string op, out long operand, out SqlExistsPredicate existsNode))
        {
            return false;
        }

        // Lookup is an exact ordinal comparison of printed text, so any difference in the printed
        // form misses the gate and nothing is built.
        string key = NodePrinter.PrettyPrint(existsNode, null, ctx.CurrentFileLocator);
        ExistsGateRecord gate = record.ExistsGates.FirstOrDefault(g => string.Equals(g.Key, key, StringComparison.Ordinal));
        if (gate is null)
        {
            return false;
        }

        // Example: NOT EXISTS yields count = 0 over the gate's base table and filter, while EXISTS
        // yields count >= 1.
        node = PredicateNode.Cardinality(gate.BaseTable, "count", op, operand, gate.Filter);
        columns = gate.Columns;
        return true;
    }

    /// <summary>A bare <c>EXISTS (…)</c> gates at least one row; <c>NOT EXISTS (…)</c> gates the empty set.</summary>
    private static bool TryExistsGate(SqlExpr predicate, out string op, out long operand, out SqlExistsPredicate existsNode)
    {
        op = null;
        operand = 0;
        existsNode = null;
        SqlExpr expr = Unwrap(predicate);
        if (expr is SqlExistsPredicate positive)
        {
            op = ">=";
            operand = 1;
            existsNode = positive;
            return true;
        }

        if (expr is SqlNot { Expr: var negated } && Unwrap(negated) is SqlExistsPredicate negative)
        {
            op = "=";
            operand = 0;
            existsNode = negative;
            return true;
        }

        return false;
    }

    private static SqlExpr Unwrap(SqlExpr expr)
    {
        SqlExpr current = expr;
        // The reference check ends the loop if a parenthesized node returns itself as its inner
        // expression, which would otherwise repeat forever.
        while (current is SqlParenthesizedExpr parenthesized)
        {
            SqlExpr inner = parenthesized.GetExpr();
            if (ReferenceEquals(inner, current))
            {
                break;
            }

            current = inner;
        }

        return current;
    }
}
