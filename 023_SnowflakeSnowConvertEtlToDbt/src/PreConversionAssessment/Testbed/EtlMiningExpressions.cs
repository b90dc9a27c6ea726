/*
 * Derives an EtlMiningExpression from a value-expression shape by reading it two ways. The value
 * tree, built by the shared visitor, is walked depth-first to gather distinct column names and
 * casts of a bare column to a named type. If the shape can be decomposed into a predicate, the
 * equality atoms in its and-tree give the column pairs.
 */
using System.Collections.Generic;
using System.Linq;

using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.ValueExpressions;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

public static class EtlMiningExpressions
{
    private const string EqualityOperator = "=";

    private static readonly EtlValueNodeVisitor Visitor = new();

    public static EtlMiningExpression Derive(IValueExpressionShape shape)
    {
        // A null shape gives null, not an empty derivation.
        if (shape is null) return null;
        var root = shape.Accept(Visitor);
        var columns = new List<string>();
        var casts = new List<EtlMiningCast>();
        Collect(root, columns, casts);
        return new EtlMiningExpression(shape, columns, casts, KeyPairsOf(shape));
    }

    /// <summary>
    /// Each node's own column or cast is recorded before its arguments are visited, so both lists
    /// keep first-seen order. Columns are deduplicated ignoring case, so A then a keeps only A.
    /// Casts are not deduplicated.
    /// </summary>
    private static void Collect(ValueNode node, List<string> columns, List<EtlMiningCast> casts)
    {
        if (node is null) return;
        if (string.Equals(node.Kind, "column", System.StringComparison.Ordinal) &&
            !string.IsNullOrEmpty(node.Column) &&
            !columns.Contains(node.Column, System.StringComparer.OrdinalIgnoreCase)) columns.Add(node.Column);
        var cast = DirectCast(node);
        if (cast is not null) casts.Add(cast);
        if (node.Args is not null) foreach (var arg in node.Args) Collect(arg, columns, casts);
    }

    /// <summary>A cast operator whose first argument is a bare column, paired with the
    /// type its second argument names.</summary>
    private static EtlMiningCast DirectCast(ValueNode node)
    {
        if (!string.Equals(node.Kind, "operator", System.StringComparison.Ordinal) ||
            !string.Equals(node.Fn, "cast", System.StringComparison.Ordinal) ||
            node.Args is null) return null;
        ValueNode subject = null;
        ValueNode type = null;
        foreach (var arg in node.Args)
        {
            // Only the first two arguments matter: the first is the subject and the second names
            // the type. Any further arguments are ignored.
            if (subject is null) subject = arg;
            else { type = arg; break; }
        }
        // For example, cast(column x, type INT) gives (x, INT), while cast(upper(x), INT) gives
        // null because its subject is not a column node.
        if (subject is null || type is null ||
            !string.Equals(subject.Kind, "column", System.StringComparison.Ordinal) ||
            string.IsNullOrEmpty(subject.Column) || string.IsNullOrEmpty(type.Type)) return null;
        return new EtlMiningCast(subject.Column, type.Type);
    }

    /// <summary>Bare column pairs written on each side of an equality conjunct.</summary>
    private static IReadOnlyList<EtlMiningEquality> KeyPairsOf(IValueExpressionShape shape)
    {
        if (shape is not IDecomposableExpr body) return [];
        var pairs = new List<EtlMiningEquality>();
        // The callback returns its first argument unchanged, and the second argument is ignored.
        CollectKeyPairs(body.DecomposePredicate(string.Empty, static (bare, _) => bare).Root, pairs);
        return pairs;
    }

    private static void CollectKeyPairs(PredicateNode node, List<EtlMiningEquality> pairs)
    {
        if (node is null) return;
        // Conjunctions are flattened recursively. Any other non-atom kind ends the search there,
        // so equalities beneath it add no pairs.
        if (string.Equals(node.Kind, "and", System.StringComparison.Ordinal))
        {
            if (node.Children is not null) foreach (var child in node.Children) CollectKeyPairs(child, pairs);
            return;
        }
        if (!string.Equals(node.Kind, "atom", System.StringComparison.Ordinal) ||
            !string.Equals(node.Operator, EqualityOperator, System.StringComparison.Ordinal) || node.Columns is null) return;
        var columns = new List<string>(node.Columns);
        // Only equality atoms with exactly two columns count. For example, a.id = b.id gives
        // (a.id, b.id), while a = b + c has three columns and is skipped.
        if (columns.Count == 2) pairs.Add(new EtlMiningEquality(columns[0], columns[1]));
    }
}
