using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>The value classifier: it turns SQL value expressions -- such as a built-in call like
/// <c>DATE_ADD('day', 15, CURRENT_DATE)</c> -- into classified values built from value nodes. Which kinds there are is contributed
/// by IValueKindRule exports, indexed by their function class.</summary>
[Export(typeof(IValueExpressionClassifier))]
public sealed class ValueExpressionClassifier : IValueExpressionClassifier
{
    private readonly IReadOnlyDictionary<ValueFunctionClass, IValueKindRule> rulesByClass;
    private readonly TestbedLiteralText literalText = new();
    private readonly SplicedVariableReader splices = new();

    [ImportingConstructor]
    public ValueExpressionClassifier([ImportMany] IEnumerable<IValueKindRule> rules) => rulesByClass = IndexByClass(rules);

    /// <inheritdoc />
    public ClassifiedValue Classify(IReadOnlyList<SqlExpr> values, PreConversionAssessmentContext ctx)
    {
        // One walk is shared by all values, so the fold, dependencies and evaluability cover the
        // whole list together.
        var walk = new SqlValueNodeVisitor(rulesByClass, ctx);
        var nodes = new List<ValueNode>(values.Count);
        foreach (var value in values)
            if (value?.GetExpr() is { IsValueCall: true })
                nodes.Add(walk.Build(value));

        // Null, not an empty value, comes back when no entry is a value call, including when the
        // list is empty or holds only nulls.
        if (!nodes.Any())
            return null;

        ValueNode rooted = null;
        // The root is only set for a single input; with several values the result keeps the folded
        // graph but no single root.
        if (values.Count == 1) rooted = nodes[0];
        return new ClassifiedValue(walk.Fold(), rooted, walk.Dependencies()) { IsEvaluable = walk.IsEvaluable };
    }

    /// <inheritdoc />
    public ClassifiedValue ClassifyAssigned(SqlExpr value, bool readsQuery, PreConversionAssessmentContext ctx)
    {
        if (value?.GetExpr() is not { } expr)
            return null;

        if (expr.IsValueCall)
            return Classify(new[] { value }, ctx);

        // Only copies, arithmetic and signs are folded into a graph; anything that reads a query,
        // or any other expression shape, yields null.
        if (readsQuery || !IsCopyOrArithmetic(expr))
            return null;

        var walk = new SqlValueNodeVisitor(rulesByClass, ctx);
        var assignedNode = walk.Build(value);
        // The assigned expression itself counts as a deterministic scalar, so it is recorded
        // before folding.
        walk.ObserveDeterministicScalar();
        return new ClassifiedValue(walk.Fold(), assignedNode, walk.Dependencies()) { IsEvaluable = walk.IsEvaluable };
    }

    /// <inheritdoc />
    public ClassifiedValue ClassifyForEvaluation(SqlExpr value, PreConversionAssessmentContext ctx)
    {
        if (value?.GetExpr() is null)
            return null;

        // The extra flag builds the walk in its evaluation mode; unlike ClassifyAssigned, any
        // non-null expression is accepted here.
        var walk = new SqlValueNodeVisitor(rulesByClass, ctx, true);
        var evaluatedNode = walk.Build(value);
        walk.ObserveDeterministicScalar();
        return new ClassifiedValue(walk.Fold(), evaluatedNode, walk.Dependencies()) { IsEvaluable = walk.IsEvaluable };
    }

    /// <summary>True when <paramref name="value"/> is a built-in value call the graph recognizes.</summary>
    public bool IsFunctionValued(SqlExpr value) => value?.GetExpr() is { IsValueCall: true };

    /// <summary>True when the expression has literal text and is not read as a spliced variable.</summary>
    public bool IsLiteral(SqlExpr value) => literalText.Of(value) != null && splices.ReadLiteral(value) is null;

    /// <summary>Builds a value node for every operand -- such as <c>DATEPART('month', CURRENT_TIMESTAMP)</c>'s first operand -- and
    /// stamps each node with the operand's root text.</summary>
    public IReadOnlyList<ValueNode> BuildOperands(IReadOnlyList<SqlExpr> operands, PreConversionAssessmentContext ctx)
    {
        // One walk is shared across operands, so every operand is rendered with the same context.
        var walk = new SqlValueNodeVisitor(rulesByClass, ctx);
        var nodes = new List<ValueNode>(operands.Count);
        foreach (var operand in operands)
        {
            var node = walk.Build(operand);
            // Each node is stamped with text so later steps see the source form, not only the
            // built node.
            nodes.Add(node.WithText(RootText(operand, walk)));
        }
        return nodes;
    }

    /// <summary>True when the expression is plain data the graph keeps as a pass-through node: a column reference, an arithmetic, or
    /// a unary sign.</summary>
    private static bool IsCopyOrArithmetic(SqlExpr root) => root is SqlExprName or SqlCalculationOperation or SqlNegate or SqlPositive;

    /// <summary>The text a value node carries for an expression: empty for none; a spliceable variable's text; the literal's own
    /// text for a literal; and otherwise what the walk renders for it.</summary>
    private string RootText(SqlExpr expr, SqlValueNodeVisitor walk)
    {
        if (expr is null)
            return string.Empty;

        // A variable whose declared production is spliceable renders as that production.
        if (splices.ReadLiteralText(expr) is { } spliced)
            return spliced;

        // A literal keeps its source formatting; only non-literals are rendered by the walk.
        return SqlValueNodeVisitor.TryLiteral(expr.GetExpr(), LiteralFormat.Raw, out var literal) ? literal : walk.Render(expr);
    }

    private static IReadOnlyDictionary<ValueFunctionClass, IValueKindRule> IndexByClass(IEnumerable<IValueKindRule> rules)
    {
        var byClass = new Dictionary<ValueFunctionClass, IValueKindRule>();
        foreach (var rule in rules)
        {
            // A second export for the same class fails composition rather than letting one rule
            // silently replace the other.
            if (byClass.TryGetValue(rule.Class, out var other))
                throw new InvalidOperationException(
                    $"Two {nameof(IValueKindRule)} exports handle {rule.Class}: {other.GetType().Name} and {rule.GetType().Name}.");

            byClass.Add(rule.Class, rule);
        }
        return byClass;
    }
}
