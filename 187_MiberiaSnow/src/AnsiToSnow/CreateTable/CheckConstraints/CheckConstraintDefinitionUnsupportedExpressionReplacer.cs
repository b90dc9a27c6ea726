using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow.CreateTable.CheckConstraints
{
    /// <summary>
    /// Handles a CHECK constraint whose predicate contains an expression that cannot be translated
    /// (user-defined function, non-deterministic function, or any other unsupported expression).
    /// Adds a warning to the constraint and stops further descent into its expression.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class CheckConstraintDefinitionUnsupportedExpressionReplacer
        : SingleReplaceAstDelegate<SqlCheckConstraintDefinition, SqlCheckConstraintDefinition, ToSnowContext>
    {
        protected override bool IsApplicable(SqlCheckConstraintDefinition node, ToSnowContext ctx)
        {
            return Decorations.IsUnsupportedCheckConstraint(node, ctx.ItemInstance);
        }

        protected override void BeforeChildren(SqlCheckConstraintDefinition node, ToSnowContext ctx)
        {
            // The base hook runs before the skip so its own pre-children work still happens for
            // this node.
            base.BeforeChildren(node, ctx);
            // Skip the constraint's expression tree so no other replacer is applied to its nested nodes.
            ctx.Visitor.SkipChildren();
        }

        protected override SqlCheckConstraintDefinition NewNode(SqlCheckConstraintDefinition node, ToSnowContext ctx)
        {
            // Reasons are read as labels already built by the helper, since each one is passed to
            // the label-to-metric mapping below.
            var reasons = Decorations.GetUnsupportedCheckConstraintReasons(node, ctx.ItemInstance);
            if (reasons == null || reasons.Count == 0)
            {
                // With no recorded reasons the constraint is returned unchanged and no warning or
                // count is emitted.
                return node;
            }

            // All reasons go into one warning on the constraint, e.g. "user-defined function,
            // non-deterministic function: 'RAND'".
            var combinedLabel = string.Join(", ", reasons);
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.CheckConstraintUnsupportedExpression, default, combinedLabel);

            // Counting is per reason, not per constraint, so a constraint with two recognised
            // reasons adds one to each of two metrics.
            foreach (var label in reasons)
            {
                var telemetryKey = CheckConstraintUnsupportedExpressionHelper.MapLabelToTelemetryKey(label);
                if (telemetryKey != null)
                {
                    // Labels mapped to null, such as the generic unsupported expression, give no
                    // telemetry count.
                    SourceCalculator.Add(telemetryKey, 1);
                }
            }

            return node;
        }
    }
}
