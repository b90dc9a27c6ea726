/*
 * Splits a Postgres ALTER TABLE that has several actions into one terminated statement per action,
 * only for the Pg to Snow contract and at high priority. IsApplicable creates a fresh
 * AlterTableLocalContext. That context is then passed by ref, in order, through ProcessAlterAction
 * and SetFirstValidAlterTablePosition for each action, and finally through AddInheritanceWarning.
 * The resulting list replaces the original PgsStatWithTermination as an array of statements.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Script.Ast;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Pg.Sql.Ast.PgEmit;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgAlterTableMultiActionReplacer : TopLevelUnitMultiReplaceAstDelegate<PgsStatWithTermination, PgsStat, PgToSnowContext, AlterTableLocalContext>
    {
        /// <summary>
        /// Performs the per-action rewrite, the position bookkeeping and the inheritance warning.
        /// It is injected through the constructor with AllowDefault.
        /// </summary>
        private readonly PgAlterTableStatementUtils AlterUtils;
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Emitter that wraps each rewritten action in its own terminated statement.
        /// </summary>
        private readonly PgsEmit pg = PgsEmit.Instance;

        [ImportingConstructor]
        public PgAlterTableMultiActionReplacer(
           [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
           [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData,
          
           [Import(AllowDefault = true)] PgAlterTableStatementUtils alterUtils) : base(codeUnitStateHandler, renamingData)
        {
            AlterUtils = alterUtils;
        }


        /// <summary>
        /// The wrapped statement, not its termination wrapper, is reported as the top-level node.
        /// </summary>
        protected override ICompound GetTopLevelNode(PgsStatWithTermination node, PgToSnowContext ctx)
        {
            return node.Stat;
        }

        protected override bool IsApplicable(PgsStatWithTermination node, PgToSnowContext context, out AlterTableLocalContext localContext)
        {
            // A new context per statement keeps position state from an earlier ALTER TABLE from
            // carrying over.
            localContext = new AlterTableLocalContext();
            return node.Stat is PgAlterTableStatement;
        }

        protected override void EnterNodeExt(PgsStatWithTermination node, PgToSnowContext ctx, ref AlterTableLocalContext localCtx)
        {
            var origAlterTable = (PgAlterTableStatement)node.Stat;
            // Children stay visited here, so nested nodes such as the PgAlterTableOwnerTo handled
            // by PgAlterTableOwnerToReplacer are still reached.
            if (origAlterTable.AlterTableAction.Any(a => a is PgAlterTableOwnerTo)) // if it has owner to, we skip it
                ctx.Visitor.SkipChildren(false);
        }

        protected override bool ReplaceTopLevel(PgsStatWithTermination node, PgToSnowContext ctx, ref AlterTableLocalContext localContext, out PgsStat[] result)
        {
            PgAlterTableStatement origAlterTable = (PgAlterTableStatement)node.Stat;

            // Produces one output statement per original action, in source order.
            List<ICompound> newActions = TransformAlterActions(origAlterTable, ctx, ref localContext);

            // Runs after all actions are processed, so it sees the full list and the local context
            // as the loop left it.
            newActions = AlterUtils.AddInheritanceWarning(origAlterTable, newActions, ctx, ref localContext);

            // Every element must be a PgsStat, or the cast throws when ToArray enumerates it.
            var returnEnum = newActions.Cast<PgsStat>();
            result = returnEnum.ToArray();

            return true;
        }

        private List<ICompound> TransformAlterActions(PgAlterTableStatement alterTable, PgToSnowContext ctx, ref AlterTableLocalContext localContext)
        {
            List<ICompound> newActions = new List<ICompound>();
            var origActions = alterTable.AlterTableAction;
            for (int i = 0; i < origActions.Count; i++)
            {
                // Called before SetFirstValidAlterTablePosition for the same index, so that call
                // sees the context as this action left it.
                var newAlterTable = AlterUtils.ProcessAlterAction(origActions[i], alterTable, ctx, ref localContext);

                AlterUtils.SetFirstValidAlterTablePosition(i, ref localContext);

                var newStatWithTermination = pg.StatWithTermination(newAlterTable, true);
                newActions.Add(newStatWithTermination);
            }
            // An ALTER TABLE with no actions yields an empty list here.
            return newActions;
        }

    }
}
