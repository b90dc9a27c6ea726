using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records each computed column's classified <see cref="ILazyColumnExpressionSymbol"/> expression as a
/// <see cref="ValueNode"/> tree on the context, keyed by catalog object + column, and rebuilds those trees
/// against the table's own columns.
/// </summary>
[Export(typeof(IComputedColumnValueBuilder))]
public sealed class ComputedColumnValueBuilder : IComputedColumnValueBuilder
{
    // Evaluation-only markers the classifier emits that never become a recorded column value.
    private static readonly ISet<string> UnevaluableKinds = new HashSet<string>(StringComparer.Ordinal)
    {
        "nondeterministic", "aggregate", "opaque_expression"
    };

    private readonly IValueExpressionClassifier classifier;

    [ImportingConstructor]
    public ComputedColumnValueBuilder(IValueExpressionClassifier classifier)
    {
        this.classifier = classifier;
    }

    /// <summary>
    /// Records a value only when the table has a computed column; each column symbol whose
    /// expression classifies as evaluable, carries a value and is not an evaluation-only kind is
    /// stored under the catalog object and column name.
    /// </summary>
    public void CaptureValues(TestbedTable table, ITableSymbol tableSymbol, PreConversionAssessmentContext ctx)
    {
        if (!table.Columns.Any(column => column.IsComputed == true))
        {
            return;
        }
        foreach (var column in tableSymbol.Symbols.OfType<IColumnSymbol>())
        {
            if (column is not ILazyColumnExpressionSymbol { NodeReference: SqlExpr expr })
            {
                continue;
            }
            // Classifies the unwrapped expression when there is one, and otherwise the expression
            // node itself.
            var classified = classifier.ClassifyForEvaluation(expr.GetExpr() ?? expr, ctx);
            if (classified is not { IsEvaluable: true, Value: { } value } ||
                UnevaluableKinds.Contains(classified.Kind))
            {
                continue;
            }
            ctx.RecordComputedValue(table.Object, column.Name, value);
        }
    }

    /// <summary>
    /// Returns the table unchanged when it has no computed column; otherwise every computed column
    /// gets the rebuilt tree, or null when nothing can be rebuilt, and the other columns are kept
    /// as they are.
    /// </summary>
    public TestbedTable WithComputedValues(TestbedTable table, PreConversionAssessmentContext ctx)
    {
        if (!table.Columns.Any(column => column.IsComputed == true))
        {
            return table;
        }
        // Maps each normalized column key to the first column name that produced it, so duplicate
        // keys keep the earlier column and columns with no key cannot be matched.
        var columnsByKey = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var column in table.Columns)
        {
            var key = ctx.ColumnKey(column.Name);
            if (key is not null)
            {
                columnsByKey.TryAdd(key, column.Name);
            }
        }
        var columns = table.Columns.Select(column => column.IsComputed != true
            ? column
            : column with { ComputedValue = Build(ctx.ComputedValue(table.Object, column.Name),
                columnsByKey, ctx.ComputedFunctionTargets(table.Object, column.Name), ctx) });
        return table with { Columns = columns.ToList() };
    }

    /// <summary>Returns the last part of a dotted name, so <c>db.schema.units</c> reads as <c>units</c>.</summary>
    private static string LastNamePart(string name)
    {
        // A bracketed last part may hold dots, so "a.[x.y]" yields "[x.y]" rather than "y]".
        var bracketed = name.LastIndexOf(".[", StringComparison.Ordinal);
        if (name.EndsWith(']') && bracketed >= 0)
        {
            return name[(bracketed + 1)..];
        }
        var dot = name.LastIndexOf('.');
        // A name that ends in ']' with no ".[" before it is returned whole, because splitting it
        // at a dot could land inside the brackets.
        return !name.EndsWith(']') && dot >= 0 ? name[(dot + 1)..] : name;
    }

    /// <summary>
    /// Returns null as soon as any part of the tree cannot be mapped, so a partial rebuild is never
    /// produced.
    /// </summary>
    private static ValueNode Rename(ValueNode node, IReadOnlyDictionary<string, string> columnsByKey,
        IReadOnlyDictionary<string, string> targets, PreConversionAssessmentContext ctx)
    {
        switch (node.Kind)
        {
            case "fn":
            case "operator":
            {
                var args = new List<ValueNode>();
                foreach (var argument in node.Args ?? Array.Empty<ValueNode>())
                {
                    var renamed = Rename(argument, columnsByKey, targets, ctx);
                    if (renamed is null)
                    {
                        return null;
                    }
                    args.Add(renamed);
                }
                // A target found for the function replaces its name; a target stored as null marks
                // the function as untranslatable and drops the whole tree.
                if (node.Kind == "fn" && node.Fn is { } fn &&
                    targets.TryGetValue(fn, out var target))
                {
                    return target is null
                        ? null
                        : ValueNode.Function(target, args);
                }
                return node.WithArgs(args);
            }
            case "literal":
            case "type":
                return node;
            case "column":
            case "parameter":
            {
                // Parameters are matched against columns in the same way as column references,
                // using only the last part of the name.
                var raw = node.Column ?? node.Parameter;
                if (raw is not null && ctx.ColumnKey(LastNamePart(raw)) is { } key &&
                    columnsByKey.TryGetValue(key, out var destination))
                {
                    return ValueNode.ColumnRef(destination);
                }
                // A reference to a column this table lacks, or any unknown node kind, makes the
                // tree impossible to rebuild.
                return null;
            }
            default:
                return null;
        }
    }

    /// <summary>
    /// Rebuilds a recorded value tree against this table: each function with a recorded target is replaced by that
    /// target, and each column reference is renamed to the table's matching column. Null when there is no tree or
    /// no targets, or the tree can no longer be rebuilt.
    /// </summary>
    private ValueNode Build(ValueNode tree, IReadOnlyDictionary<string, string> columnsByKey,
        IReadOnlyDictionary<string, string> targets, PreConversionAssessmentContext ctx) =>
        tree is null || targets is null ? null : Rename(tree, columnsByKey, targets, ctx);
}
