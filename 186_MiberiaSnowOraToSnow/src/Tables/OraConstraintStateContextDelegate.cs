/*
 * Works only inside CHECK constraints and leaves the OraConstraintState node unchanged. Before its
 * children are visited, it turns the qualifying state items into labels and merges them into the
 * context's shared PendingConstraintStateLabels. Labels from several state nodes therefore pile up
 * in one dictionary, and any label that is already present is kept only once.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Tables
{
    /// <summary>
    /// Detects OraConstraintState nodes inside a CHECK constraint and records the labels
    /// of their applicable state items (DISABLE, NOT DEFERRABLE, INITIALLY, RELY/NORELY)
    /// in the context's PendingConstraintStateLabels.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraConstraintStateContextDelegate
        : OraSingleReplaceAstDelegate<OraConstraintState, OraConstraintState, OraToSnowContext>
    {
        protected override bool IsApplicable(OraConstraintState node, OraToSnowContext ctx)
        {
            return ctx.IsInsideCheckConstraint;
        }

        protected override void BeforeChildren(OraConstraintState node, OraToSnowContext ctx)
        {
            // Only state items relevant to a CHECK constraint are collected.
            ConcurrentDictionary<string, byte> newLabels = CollectLabels(node, ctx);

            // Accumulate into the existing PendingConstraintStateLabels dictionary rather than
            // replacing it.
            if (ctx.PendingConstraintStateLabels == null)
            {
                // On the first match the newly built dictionary becomes the context's own
                // instance, so later merges add to this same object.
                ctx.PendingConstraintStateLabels = newLabels;
            }
            else
            {
                // TryAdd skips keys that are already present, so a label seen in an earlier state
                // node is not duplicated and does not cause an error.
                foreach (var kvp in newLabels)
                    ctx.PendingConstraintStateLabels.TryAdd(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Only the keys matter here: each value is stored as 0, which makes the dictionary act as
        /// a set of labels.
        /// </summary>
        private static ConcurrentDictionary<string, byte> CollectLabels(OraConstraintState state, OraToSnowContext ctx)
        {
            var labels = new ConcurrentDictionary<string, byte>();

            foreach (var item in state.Items)
            {
                if (IsApplicableItem(item, ctx))
                {
                    labels.TryAdd(CheckConstraintStateClauseHelper.GetNorvevexLabel(item), 0);
                }
            }

            return labels;
        }

        private static bool IsApplicableItem(OraConstraintStateItem item, OraToSnowContext ctx)
        {
            // DISABLE is detected by keyword kind. An ENABLE item fails this test and also fails
            // the type test below, so it never produces a label.
            if (item is OraConstraintStateEnableDisable enableDisable
                && enableDisable.EnableDisableKeyword.Kind == Miberia.AnsiSql.AST.Keyword.Disable)
            {
                return ctx.IsInsideCheckConstraint;
            }

            return (item is OraNotDeferrable || item is OraInitially || item is OraConstraintStateRelyNoRely)
                        && ctx.IsInsideCheckConstraint;
        }
    }
}
