/*
 * Finds inserted values computed from exactly one source column that another column of the same
 * insert copies unchanged, and records each as derived from that copied target column. Values are
 * classified first. Plain copies build a source-to-target map, and each other value whose single
 * distinct column leaf is in that map is rewritten onto the target column and flagged when
 * unevaluable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>A column written by an insert, with its position and inserted value.</summary>
public sealed record InsertedColumn(int Ordinal, string TargetColumn, Miberia.AnsiSql.AST.SqlExpr Value);

[Export(typeof(IInsertColumnDerivationFinder))]
public sealed class InsertColumnDerivationFinder : IInsertColumnDerivationFinder
{
    /// <summary>Value classifications that must never be value-substituted.</summary>
    private static readonly ISet<string> UnevaluableKinds = new HashSet<string>(StringComparer.Ordinal)
    {
        "nondeterministic",
        "aggregate",
        "opaque_expression",
    };

    private readonly IValueExpressionClassifier classifier;

    [ImportingConstructor]
    public InsertColumnDerivationFinder(IValueExpressionClassifier classifier)
    {
        this.classifier = classifier;
    }

    /// <inheritdoc />
    public IReadOnlyList<InsertColumnDerivationRecord> Find(
        string targetTable,
        IReadOnlyList<InsertedColumn> columns,
        StatementPosition insert,
        PreConversionAssessmentContext ctx)
    {
        List<(InsertedColumn Column, string Kind, ValueNode Tree)> classified = new();
        foreach (InsertedColumn column in columns)
        {
            // Values the classifier returns without a value tree are dropped from both passes.
            ClassifiedValue evaluated = classifier.ClassifyForEvaluation(column.Value, ctx);
            if (evaluated is { Value: { } tree })
            {
                classified.Add((column, evaluated.Kind, tree));
            }
        }

        // Source columns copied unchanged, mapped to the target column they are inserted into.
        Dictionary<string, string> rowColumns = new(StringComparer.OrdinalIgnoreCase);
        foreach ((InsertedColumn column, _, ValueNode tree) in classified)
        {
            if (tree.Kind == "column" && !string.IsNullOrEmpty(tree.Column))
            {
                // For a source copied into several columns, TryAdd keeps the first target;
                // matching ignores case.
                rowColumns.TryAdd(tree.Column, column.TargetColumn);
            }
        }

        List<InsertColumnDerivationRecord> derivations = new();
        foreach ((InsertedColumn column, string kind, ValueNode tree) in classified)
        {
            if (tree.Kind == "column")
            {
                continue;
            }

            // Exactly one source column, which another inserted column copies.
            if (ColumnLeaves(tree).Distinct(StringComparer.OrdinalIgnoreCase).ToList() is { Count: 1 } leaves
                && rowColumns.TryGetValue(leaves[0], out string fromColumn)
                && !string.Equals(fromColumn, column.TargetColumn, StringComparison.OrdinalIgnoreCase))
            {
                // Column leaves are renamed to the copied target, so the stored tree reads in
                // terms of inserted columns; other leaves stay unchanged.
                ValueNode renamed = tree.MapLeaves(leaf => RenamedColumn(leaf, fromColumn));
                derivations.Add(new InsertColumnDerivationRecord(
                    targetTable,
                    column.TargetColumn,
                    fromColumn,
                    renamed,
                    Unevaluable(kind, tree),
                    column.Ordinal,
                    insert));
            }
        }

        return derivations;
    }

    private static ValueNode RenamedColumn(ValueNode leaf, string fromColumn)
        => leaf.Kind == "column" ? ValueNode.ColumnRef(fromColumn, null) : leaf;

    /// <summary>
    /// Returns the classified kind when it is listed as unevaluable, else opaque_expression if any
    /// leaf is opaque, else null.
    /// </summary>
    private static string Unevaluable(string kind, ValueNode tree)
    {
        if (UnevaluableKinds.Contains(kind))
        {
            return kind;
        }

        return Leaves(tree).Any(leaf => leaf.Kind == "opaque") ? "opaque_expression" : null;
    }

    private static IEnumerable<string> ColumnLeaves(ValueNode tree)
        => Leaves(tree).Where(leaf => leaf.Kind == "column").Select(leaf => leaf.Column ?? string.Empty);

    private static IEnumerable<ValueNode> Leaves(ValueNode node)
    {
        // Only fn and operator nodes are descended; any other kind counts as a leaf, and a null
        // argument list yields no leaves.
        if (node.Kind != "fn" && node.Kind != "operator")
        {
            yield return node;
            yield break;
        }

        foreach (ValueNode arg in node.Args ?? Array.Empty<ValueNode>())
        {
            foreach (ValueNode leaf in Leaves(arg))
            {
                yield return leaf;
            }
        }
    }
}
