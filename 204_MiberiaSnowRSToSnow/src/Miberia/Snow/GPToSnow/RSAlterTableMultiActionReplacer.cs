/*
 * Splits a Redshift ALTER TABLE statement that carries several actions into one terminated
 * statement per action. IsApplicable selects the statements to handle. EnterNodeExt may stop the
 * visitor from descending into them. ReplaceTopLevel builds the per-action statements through
 * PgAlterTableStatementUtils. It then adds an inheritance warning and warnings for unsupported
 * defaults. The default warnings are attached by position, so the statement list must stay in
 * action order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;
using Miberia.Snow.RSToSnow;


namespace Miberia.Snow.GPToSnow
{
    /// <summary>
    /// Alter tables with multiple actions cannot be executed in Snowflake
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSAlterTableMultiActionReplacer : TopLevelUnitMultiReplaceAstDelegate<RSsStatWithTermination, RSsStat, RSToSnowContext, AlterTableLocalContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Emitter used to wrap each translated action in its own terminated statement.
        /// </summary>
        private readonly RSsEmit rs = RSsEmit.Instance;

        /// <summary>
        /// Does the per-action work for every path below: extracting the action, translating it,
        /// recording positions and adding the inheritance warning.
        /// </summary>
        private readonly PgAlterTableStatementUtils AlterUtils;

        [ImportingConstructor]
        public RSAlterTableMultiActionReplacer(
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData,
            [Import(AllowDefault = true)] PgAlterTableStatementUtils alterUtils)
            : base(codeUnitStateHandler, renamingData)
        {
            this.AlterUtils = alterUtils;
        }

        protected override ICompound GetTopLevelNode(RSsStatWithTermination node, RSToSnowContext ctx)
            => node.Stat;

        protected override bool IsApplicable(RSsStatWithTermination node, RSToSnowContext context, out AlterTableLocalContext localContext)
        {
            localContext = default;
            // A statement with one action is always handled. One with several actions is handled
            // only outside dynamic SQL. For example, a two-action ALTER inside dynamic SQL is left
            // untouched.
            return node.Stat is PgAlterTableStatement alterTable
                   && (alterTable.AlterTableAction.Count == 1
                       || !RSDynamicSql.IsDynamicSql(context));
        }

        protected override void EnterNodeExt(RSsStatWithTermination node, RSToSnowContext ctx, ref AlterTableLocalContext localCtx)
        {
            // If even one action is a plain column add, column drop, or table or column rename,
            // the children are not visited. Nested nodes of that statement are then not rewritten
            // by other rules during the visit.
            if (((PgAlterTableStatement)node.Stat).AlterTableAction.Any(item => IsRedshiftEquivalentAlterTableAction(this.AlterUtils.GetAction(item))))
                ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(RSsStatWithTermination node, RSToSnowContext ctx, ref AlterTableLocalContext localContext, out RSsStat[] result)
        {
            // The cast is safe because IsApplicable required Stat to be a PgAlterTableStatement.
            var alterTable = (PgAlterTableStatement)node.Stat;
            var replacedAlterActions = this.TransformAlterActions(alterTable, ctx, ref localContext);

            // The warning is added only when some action falls outside the equivalent kinds. For
            // example, ADD COLUMN plus DROP COLUMN gets no warning, while an added constraint
            // does.
            if (this.ShouldAddInheritanceWarning(alterTable))
            {
                replacedAlterActions = this.AlterUtils.AddInheritanceWarning(alterTable, replacedAlterActions, ctx, ref localContext);
            }

            // This runs after the inheritance step and indexes the list by action position, so
            // list entry i must still come from action i.
            this.AddUnsupportedAddColumnDefaultWarnings(alterTable, replacedAlterActions, ctx);
            // Each element is expected to be an RSsStat, since Cast throws on any element that is
            // not.
            var alterStatements = replacedAlterActions.Cast<RSsStat>();
            result = alterStatements.ToArray();
            // Whenever this method is reached, the statement is replaced by the array, even when
            // it holds a single action.
            return true;
        }

        private List<ICompound> TransformAlterActions(PgAlterTableStatement alterTable, PgToSnowContext ctx, ref AlterTableLocalContext localContext)
        {
            var alterTableList = new List<ICompound>();
            var alterActions = alterTable.AlterTableAction;

            // The loop keeps the source order of actions, which later index-based warning
            // placement depends on.
            for (int i = 0; i < alterActions.Count; i++)
            {
                var newAlterTableAction = this.AlterUtils.ProcessAlterAction(alterActions[i], alterTable, ctx, ref localContext);
                // Records index i in the local context after action i has been processed.
                this.AlterUtils.SetFirstValidAlterTablePosition(i, ref localContext);
                var alterStatement = this.rs.StatWithTermination(newAlterTableAction);

                alterTableList.Add(alterStatement);
            }

            return alterTableList;
        }

        private void AddUnsupportedAddColumnDefaultWarnings(
            PgAlterTableStatement alterTable,
            List<ICompound> alterStatements,
            RSToSnowContext ctx)
        {
            // This walks the original actions, not the new statements, and uses the same index to
            // find the statement built from each action.
            for (int actionIndex = 0; actionIndex < alterTable.AlterTableAction.Count; actionIndex++)
            {
                var action = alterTable.AlterTableAction[actionIndex];
                if (!RSAddColumnDefaultSupport.HasUnsupportedDefault(action, ctx))
                    continue;

                // The comment goes to the right of the split statement for that action, with the
                // IssueName.DefaultValueProblems issue.
                this.EwiProcessor.AddEwiDecoration(
                    alterStatements[actionIndex],
                    this.AlterUtils.GetAction(action),
                    ctx,
                    IssueName.DefaultValueProblems,
                    CommentPos.Right,
                    "A DEFAULT ON A BINARY COLUMN, OR ONE THAT IS NOT A LITERAL OF THE COLUMN TYPE, IN ALTER TABLE ADD COLUMN IS");
            }
        }

        /// <summary>
        /// True when at least one action is not equivalent. An empty action list makes All true, so
        /// no warning is added.
        /// </summary>
        private bool ShouldAddInheritanceWarning(PgAlterTableStatement alterTable)
            => !alterTable.AlterTableAction.All(
                item => IsRedshiftEquivalentAlterTableAction(this.AlterUtils.GetAction(item)));

        /// <summary>
        /// An add counts only if it has elements and all of them are column definitions. A drop
        /// counts only if it names columns and every one is a column drop. A rename counts when it
        /// renames the table or a column. Any other action kind, or an empty element list, yields
        /// false.
        /// </summary>
        private static bool IsRedshiftEquivalentAlterTableAction(SqlAlterTableAction action)
            => action switch
            {
                SqlAddTableElement addAction => addAction.Elements.Any()
                    && addAction.Elements.All(element => element is SqlAddColumnTableElement { Element: SqlColumnDefinition }),
                SqlDropTableAction dropAction => dropAction.ColumnName.Any()
                    && dropAction.ColumnName.All(element => element is SqlDropColumnDefinition),
                SqlAlterTableRename renameAction => IsTableOrColumnRename(renameAction.AlterRename),
                _ => false
            };

        /// <summary>
        /// A missing column keyword means a table rename; otherwise the keyword must be COLUMN.
        /// </summary>
        private static bool IsTableOrColumnRename(SqlAlterRename rename)
            => !rename.Column.HasValue
                || rename.Column.Value.Kind == Miberia.AnsiSql.AST.Keyword.Column;
    }
}
