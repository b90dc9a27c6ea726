using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// A column compared with a classified literal (<c>'M'</c>) or column-free constant (<c>CURRENT_DATE</c>) becomes a
/// value-specialization anchor. Assignments inside a SET clause are recorded as classified assignments instead.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedConstantPredicateCollector : TestbedValuePredicateCollectorBase<SqlComparisonOperation>
{
    /// <summary>
    /// Fallback when an operator has no text, so every recorded predicate carries an operator.
    /// </summary>
    private const string EqualityOperator = "=";

    [ImportingConstructor]
    public TestbedConstantPredicateCollector(
        ITestbedMiningStore store, IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier, ICopiedColumnTracer copiedColumnTracer)
        : base(store, migrationDataService, classifier, copiedColumnTracer)
    {
    }

    protected sealed override void EnterNodeLogic(SqlComparisonOperation node,
                                           PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope) return;

        // A value bound inside a SET clause is recorded as an assignment.
        if (ctx.InsideSetClause)
        {
            // Inside SET, '=' is an assignment, so it must not also be treated as a filter
            // predicate.
            EmitAssignment(ctx, node);
            return;
        }

        // Both sides are resolved before the early exits below, but only used by the plain
        // column-versus-value case at the end.
        IColumnSymbol? left = MiningResolution.ResolveDefaultedColumnOperand(node.Left, ctx.SymbolResolver);
        IColumnSymbol? right = MiningResolution.ResolveDefaultedColumnOperand(node.Right, ctx.SymbolResolver);

        // A comparison against a default-NULL field states NULL-ness rather than a data value.
        if (TryEmitDefaultNullRelation(ctx, node)) return;

        // Predicates of always-bound admin helpers are invocation shape, not selectivity about a data table.
        if (ctx.IsAlwaysBoundInvocationShape) return;

        // Derived-value forms are tried before the plain case; a handled comparison is never
        // emitted twice.
        if (TryEmitDerivedValue(ctx, node)) return;

        // Exactly one side must be a column; column-to-column and value-to-value comparisons
        // record nothing here.
        if (left != null && right == null)
        {
            Emit(ctx, left, node.Operator, node.Right, node.Left);
        }
        else if (right != null && left == null)
        {
            Emit(ctx, right, node.Operator, node.Left, node.Right, flipOperator: true);
        }
    }

    /// <summary>
    /// Recognizes <c>&lt;column&gt; = &lt;derived value&gt;</c> and <c>&lt;derived value&gt; = &lt;column&gt;</c>.
    /// </summary>
    private bool TryEmitDerivedValue(PreConversionAssessmentContext ctx,
                                     SqlComparisonOperation node)
    {
        // A side counts as derived when it is function-valued; if both or neither are, this path
        // declines.
        bool leftDerived = IsFunctionValued(node.Left);
        bool rightDerived = IsFunctionValued(node.Right);

        if (rightDerived && !leftDerived)
        {
            IColumnSymbol? column = MiningResolution.ResolveNamedColumnOperand(node.Left, ctx.SymbolResolver);
            if (column != null)
            {
                Emit(ctx, column, node.Operator, node.Right, node.Left);
                return true;
            }
        }
        if (leftDerived && !rightDerived)
        {
            IColumnSymbol? column = MiningResolution.ResolveNamedColumnOperand(node.Right, ctx.SymbolResolver);
            if (column != null)
            {
                // Flipped so the carried comparison still reads column-on-left.
                Emit(ctx, column, node.Operator, node.Left, node.Right, flipOperator: true);
                return true;
            }
        }
        return false;
    }

    // A SET assignment records its rendered value on the target column.
    private void EmitAssignment(PreConversionAssessmentContext ctx, SqlComparisonOperation node)
    {
        // A SET target that does not resolve to a column is ignored.
        IColumnSymbol? target = MiningResolution.ResolveNamedColumnOperand(node.Left, ctx.SymbolResolver);
        if (target == null) return;

        AddClassifiedAssignment(ctx, target, MiningResolution.RenderValue(node.Right, ctx), node.Right);
    }

    /// <summary>
    /// Emit a single (column, operator, value) tuple as a classified <see cref="ValueNode"/> predicate.
    /// <paramref name="flipOperator"/> is set when the column appears on the right-hand side of the comparison, so the
    /// operator is reversed to preserve column-on-left orientation.
    /// </summary>
    private void Emit(PreConversionAssessmentContext ctx, IColumnSymbol column,
                      SqlOperator op, SqlExpr value, SqlExpr subject, bool flipOperator = false)
    {
        // Whitespace is trimmed so " = " and "=" record the same operator.
        string? operatorText = op.Text?.Trim();
        if (string.IsNullOrEmpty(operatorText)) operatorText = EqualityOperator;

        if (flipOperator)
        {
            // Flip within the comparison family only; an out-of-family operator flips to itself.
            string? family = CardinalityComparison.Normalize(operatorText);
            // For example, "1 < col" is stored as col ">" 1.
            if (family != null) operatorText = CardinalityComparison.Flip(family);
        }

        AddClassifiedConstantPredicate(
            ctx, column, operatorText,
            [MiningResolution.RenderPredicateValue(value, ctx)],
            [value], subject);
    }

    /// <summary>
    /// <c>COALESCE(col, 'X') = 'X'</c>: the value is the coalescing call's own literal default, the field's stand-in
    /// for NULL, so the comparison tests the column for NULL, not for a data value: recorded as <c>col IS NULL</c>
    /// (<c>IS NOT NULL</c> for a not-equal comparison). False for any other comparison.
    /// </summary>
    private bool TryEmitDefaultNullRelation(PreConversionAssessmentContext ctx, SqlComparisonOperation node)
    {
        string? family = CardinalityComparison.Normalize(node.Operator);
        if (family is not (CardinalityComparison.Equal or CardinalityComparison.NotEqual)) return false;

        foreach (var (defaulted, value) in new[] { (node.Left, node.Right), (node.Right, node.Left) })
        {
            if ((defaulted as IPredicateOperand)?.GetInnerOperand() is not IArgumentListOperand { IsNullCoalescing: true } call
                || value == null || !LiteralReduction.ReducesToLiteral(value))
                continue;
            IColumnSymbol? column = MiningResolution.ResolveDefaultedColumnOperand(defaulted, ctx.SymbolResolver);
            if (column == null) continue;

            string printed = MiningResolution.RenderPredicateValue(value, ctx);
            bool isDefault = call.GetListArguments().Skip(1).OfType<SqlExpr>()
                .Any(fallback => MiningResolution.RenderPredicateValue(fallback, ctx) == printed);
            if (!isDefault) continue;

            AddClassifiedConstantPredicate(
                ctx, column, family == CardinalityComparison.Equal ? "IS NULL" : "IS NOT NULL", [], [], defaulted);
            return true;
        }
        return false;
    }
}
