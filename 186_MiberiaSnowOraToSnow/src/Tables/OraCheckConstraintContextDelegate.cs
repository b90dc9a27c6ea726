using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.OraToSnow.Tables
{
    /// <summary>
    /// Brackets a CHECK constraint clause with <see cref="OraToSnowContext.IsInsideCheckConstraint"/>,
    /// and once the clause has been fully transformed renders (and clears) the per-constraint set of
    /// deferrability/state labels that were collected — producing one EWI for the constraint.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCheckConstraintContextDelegate : OraSingleReplaceAstDelegate<OraConstraint, OraConstraint, OraToSnowContext>
    {
        protected override bool IsApplicable(OraConstraint node, OraToSnowContext ctx)
            => IsCheckConstraint(node);

        /// <summary>
        /// Set before children run so the removers below act only within this CHECK constraint.
        /// </summary>
        protected override void BeforeChildren(OraConstraint node, OraToSnowContext ctx)
            => ctx.IsInsideCheckConstraint = true;

        protected override void AfterChildren(OraConstraint node, OraToSnowContext ctx)
        {
            // Visit order: OraConstraint delegate (ours) fires AFTER child delegates, so pending dict
            // is already populated. Render one combined EWI per clause, then reset.
            if (ctx.PendingConstraintStateLabels is { Count: > 0 })
            {
                // Keys are sorted ordinally so the message text is the same whichever order the
                // labels were found in.
                var labels = string.Join(", ", ctx.PendingConstraintStateLabels.Keys.OrderBy(k => k, System.StringComparer.Ordinal));
                EwiProcessor.AddEwiDecoration(node, ctx, Miberia.Snow.Issues.IssueName.OracleConstraintStateClausesEwi, args: labels);
                // Cleared after reporting so labels do not carry into the next constraint.
                ctx.PendingConstraintStateLabels = null;
            }
            // Reset even when nothing was collected; a non-CHECK constraint never sets the flag.
            ctx.IsInsideCheckConstraint = false;
        }

        private static bool IsCheckConstraint(OraConstraint node) =>
            node is OraColumnInlineConstraint inline && inline.ColumnConstraint is SqlCheckColumnConstraint ||
            node is OraColumnOutOfLineConstraint outOfLine && outOfLine.Constraint.TableConstraint is SqlCheckConstraintDefinition;
    }

    /// <summary>
    /// Inside a CHECK constraint clause, removes deferrability clauses via
    /// <see cref="Common.BaseRemoveNodeReplacer{TNode,TContext}"/> and records a label for the
    /// constraint's EWI.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCheckConstraintDeferrableRemover : BaseRemoveNodeReplacer<SqlDeferrable, OraToSnowContext>
    {
        private const string Label = "[NOT] DEFERRABLE";

        protected override bool IsApplicable(SqlDeferrable node, OraToSnowContext ctx)
            => ctx.IsInsideCheckConstraint;

        protected override bool ReplaceNode(SqlDeferrable node, OraToSnowContext ctx, out SqlDeferrable result)
        {
            // The dictionary is created lazily on first removal and used as a set, so one label is
            // reported once per constraint however many clauses match.
            ctx.PendingConstraintStateLabels ??= new ConcurrentDictionary<string, byte>();
            ctx.PendingConstraintStateLabels.TryAdd(Label, 0);
            return base.ReplaceNode(node, ctx, out result);
        }
    }

    /// <summary>
    /// Removes DISABLE, NOT DEFERRABLE, INITIALLY and RELY/NORELY state items inside a CHECK
    /// constraint. Unlike the deferrable remover, it records no label for the EWI. ENABLE items are
    /// always kept.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCheckConstraintStateClauseReplacer : BaseRemoveNodeReplacer<OraConstraintStateItem, OraToSnowContext>
    {
        protected override bool IsApplicable(OraConstraintStateItem node, OraToSnowContext context) => node switch
        {
            OraConstraintStateEnableDisable state when state.EnableDisableKeyword.Kind == Miberia.AnsiSql.AST.Keyword.Disable
                => context.IsInsideCheckConstraint,
            OraNotDeferrable
            or OraInitially
            or OraConstraintStateRelyNoRely
                => context.IsInsideCheckConstraint,
            _ => false
        };
    }
}
