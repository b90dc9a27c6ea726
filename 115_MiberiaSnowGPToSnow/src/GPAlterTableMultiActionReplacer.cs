/*
 * Splits a Postgres-style ALTER TABLE that has several actions into one terminated statement per
 * action, with high priority among competing rules. PgAlterTableStatementUtils does the real work:
 * it converts each action, records the first valid position and adds an inheritance warning.
 * AlterTableLocalContext starts at default in IsApplicable and is passed by ref through
 * EnterNodeExt, ReplaceTopLevel and TransformAlterActions. This lets state recorded while
 * converting actions reach the later warning step.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.GP.Script.Ast;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using AstInterfaces = Miberia.AnsiSql.AST;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPAlterTableMultiActionReplacer : TopLevelUnitMultiReplaceAstDelegate<GPsStatWithTermination, GPsStat, GPToSnowContext, AlterTableLocalContext>
    {
        GPsEmit gp = GPsEmit.Instance;
        /// <summary>
        /// Imported with AllowDefault, so it is null when no export exists.
        /// </summary>
        private readonly PgAlterTableStatementUtils AlterUtils;
        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public GPAlterTableMultiActionReplacer(
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData,
            [Import(AllowDefault = true)] PgAlterTableStatementUtils alterUtils)
            : base(codeUnitStateHandler, renamingData)
        {
            AlterUtils = alterUtils;
        }

        protected override ICompound GetTopLevelNode(GPsStatWithTermination node, GPToSnowContext ctx) =>
            node.Stat;

        protected override bool IsApplicable(GPsStatWithTermination node, GPToSnowContext context, out AlterTableLocalContext localContext)
        {
            // Each statement starts with a default local context, so no positions carry over from
            // earlier statements.
            localContext = default;
            return node.Stat is PgAlterTableStatement;
        }

        /// <summary>
        /// Children are skipped only when some action sets or resets storage parameters; otherwise
        /// nested nodes are still visited by other rules.
        /// </summary>
        protected override void EnterNodeExt(GPsStatWithTermination node, GPToSnowContext ctx, ref AlterTableLocalContext localCtx)
        {
            //PGs must skip children for all multistatement actions.
            if (((PgAlterTableStatement)node.Stat).AlterTableAction.Any(a => a is PgAlterTableSetResetStorageParameter))
                ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(GPsStatWithTermination node, GPToSnowContext ctx, ref AlterTableLocalContext localContext, out GPsStat[] result)
        {
            var sqlNodeToReplace = (PgAlterTableStatement)node.Stat;
            var alterActions = TransformAlterActions(sqlNodeToReplace, ctx, ref localContext);
            // The inheritance warning is applied after every action has been converted, because it
            // works on the complete list.
            alterActions = AlterUtils.AddInheritanceWarning(sqlNodeToReplace, alterActions, ctx, ref localContext);
            result = [.. alterActions.Cast<GPsStat>()];
            return true;
        }

        /// <summary>
        /// Declared with PgToSnowContext; GPToSnowContext derives from it, so the GP context passes
        /// straight through.
        /// </summary>
        private List<ICompound> TransformAlterActions(PgAlterTableStatement alterTable, PgToSnowContext ctx,ref AlterTableLocalContext localContext)
        {
            List<ICompound> listEmit = new();
            var alterActions = alterTable.AlterTableAction;
            for (int cont = 0; cont < alterActions.Count; cont++)
            {
                var alter = AlterUtils.ProcessAlterAction(alterActions[cont], alterTable, ctx, ref localContext);
                // Called after each action with its index, so the utility can track the first
                // valid position in the list being built.
                AlterUtils.SetFirstValidAlterTablePosition(cont, ref localContext);
                var statement = gp.StatWithTermination(alter);
                listEmit.Add(statement);
            }

            return listEmit;
        }

    }
}
