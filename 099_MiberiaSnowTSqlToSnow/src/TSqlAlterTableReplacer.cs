/*
 * Adapts T-SQL ALTER TABLE statements to Snowflake and manages the per-statement state that other
 * replacers read through TSqlToSnowContext. BeforeChildren opens that state: the target table,
 * whether it is in the current database, and an empty collection for DEFAULT constraint values.
 * While it is open, the WITH CHECK replacer sets its flags, the connection-constraint replacer
 * checks IsInsideAlterTable, and the CHECK-definition replacer looks for this statement as a
 * parent. ReplaceTopLevel picks the output: commented out, rebuilt with IF EXISTS, or turned into
 * DROP CONSTRAINT. AfterChildren merges the collected defaults per table, emits the removed-clause
 * EWI and resets the state.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlAlterTableReplacer : TSqlTopLevelQueryReplaceAstDelegate<SqlAlterTableStatement, SqlAlterTableStatement>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;
        protected override void BeforeChildren(SqlAlterTableStatement node, TSqlToSnowContext ctx)
        {
            ctx.HasWithNoCheckClauseRemoved = false;
            ctx.IsInsideAlterTable = true;
            // The out value is discarded; only whether the current database name could be resolved
            // is kept.
            ctx.IsAlterTableTargetInCurrentDatabase = TSqlDefaultConstraintTableName.TryGetCurrentDatabaseName(node.TableName.First, ctx, out _);
            ctx.AlterTableTarget = TSqlDefaultConstraintTableName.GetColumnLookupName(node.TableName.First, ctx);
            // A fresh collection per statement, so defaults gathered for one ALTER TABLE never mix
            // with another's before AfterChildren files them by table.
            ctx.DefaultConstraintValues = new();
        }
        protected override bool ReplaceTopLevel(SqlAlterTableStatement node, TSqlToSnowContext ctx, out SqlAlterTableStatement result)
        {
            // A constraint already folded into CREATE HYBRID TABLE leaves this statement with
            // nothing to do, so it is explained and commented out, and none of the later checks
            // run.
            if (TSqlHybridAlterConstraintDecorations.IsHybridAlterConstraintFolded(node, ctx.ItemInstance))
            {
                result = node.AddCommentInPosition(CommentPos.Above, "Snowflake Hybrid Tables cannot ADD PRIMARY KEY or FOREIGN KEY after CREATE; the constraint was folded into CREATE HYBRID TABLE.", ctx);
                PrettyPrinter.CommentOut(ctx.ItemInstance, result);
                return true;
            }

            // True only when the statement has exactly one action and that action is a SWITCH.
            var isSwitchPartition = node.AlterTableAction is { Count: 1 } actions
                                    && actions.First is TSqlSwitchAlterTableAction;
            // When the decorations ask for IF EXISTS, the statement is rebuilt with the same name
            // and actions plus that clause; a lone SWITCH action keeps the original node instead.
            if (TSqlDecorations.GetIfExistsNeeded(node, ctx.ItemInstance) && !isSwitchPartition)
            {
                result = Sf.AlterTableStatement(Sql.IfNotExists(not: false), node.TableName, node.AlterTableAction);
            }
            else
            {
                result = node;
            }

            // A CHECK constraint inside ALTER TABLE either becomes a DROP CONSTRAINT statement,
            // which replaces any IF EXISTS rebuild above, or stays as it is with an EWI and is
            // commented out.
            if (Decorations.IsCheckConstraintInsideAlterTable(node, ctx.ItemInstance))
            {
                var convertedToDropConstraint = TryConvertNoCheckToDropConstraint(node);
                if (convertedToDropConstraint != null)
                {
                    result = convertedToDropConstraint;
                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.WithNoCheckRootEwi);
                }
                else
                {
                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.InlineCheckConstraintEwi);
                    PrettyPrinter.CommentOut(ctx.ItemInstance, result);
                }
            }

            // Only the first ENABLE/DISABLE TRIGGER action is reported, with its action text in
            // the EWI; the whole statement is then commented out, on top of any earlier result.
            var triggerDisableEnable = node.AlterTableAction.OfType<TSqlEnableDisableTrigger>().FirstOrDefault();
            if (triggerDisableEnable is not null)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnaffectedTriggerChange, default, triggerDisableEnable.Actions.Text);
                PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            }

            // Every path reports a replacement, even when result is still the original node.
            return true;
        }

        /// <summary>
        /// Converts ALTER TABLE ... NOCHECK CONSTRAINT name[,...] to
        /// ALTER TABLE IF EXISTS ... DROP CONSTRAINT name[,...].
        /// Returns null if the statement doesn't match this pattern.
        /// </summary>
        private SqlAlterTableStatement TryConvertNoCheckToDropConstraint(SqlAlterTableStatement node)
        {
            // Only the first CHECK/NOCHECK action is examined; any later ones are ignored.
            var checkAction = node.AlterTableAction
                .OfType<TSqlCheckConstraintAction>()
                .FirstOrDefault();
            if (checkAction == null)
            {
                return null;
            }

            if (checkAction.CheckNoCheck is not { Kind: Miberia.Transact.Sql.Ast.Keyword.Nocheck })
            {
                return null;
            }

            // Requires the second alternative of AllOrNames, the one holding constraint names;
            // otherwise no conversion happens.
            if (checkAction.AllOrNames is not { HasValue2: true } allOrNames)
            {
                return null;
            }

            // Only the direct SqlName children are taken, so the commas between them are dropped
            // here and rebuilt by Sequence.Create below.
            var names = allOrNames.Value2.Children(false).OfType<SqlName>().ToArray();
            if (names.Length == 0)
            {
                return null;
            }

            var sqlNameSequence = Zenletia.Common.AST.Sequence.Create<SqlName, SqlComma>(names);
            var dropTableConstraintDefinition = SqlEmit.Instance.DropTableConstraintDefinition(sqlNameSequence);
            // For example, NOCHECK CONSTRAINT ck1, ck2 becomes a single DROP action listing ck1,
            // ck2.
            var dropTableAction = SqlEmit.Instance.DropTableAction(
                new SqlDropTableConstraintDefinition[] { dropTableConstraintDefinition });

            // The new statement carries only the DROP action plus IF EXISTS; the other actions of
            // node are not copied into it.
            return Sf.AlterTableStatement(
                Sql.IfNotExists(not: false),
                node.TableName,
                new SqlAlterTableAction[] { dropTableAction });
        }

        protected override void AfterChildren(SqlAlterTableStatement node, TSqlToSnowContext ctx)
        {
            if (ctx.DefaultConstraintValues.Count > 0)
            {
                // Defaults from several ALTER TABLE statements on the same table share this key,
                // so they accumulate in one entry.
                var tableNameKey = TSqlDefaultConstraintTableName.GetDefaultsKey(node.TableName.First, ctx);
                // Add or merge DEFAULT constraint into the dictionary
                if (ctx.AlterWithDefaults.ContainsKey(tableNameKey))
                {
                    ctx.AlterWithDefaults[tableNameKey]?.DefaultConstraints.AddRange(ctx.DefaultConstraintValues);
                }
                else
                {
                    ctx.AlterWithDefaults.Add(tableNameKey, new DefaultConstraintInfo(ctx.DefaultConstraintValues));
                }
            }

            if (ctx.HasWithCheckClauseRemoved)
            {
                // WITH CHECK is not applicable to Snowflake ALTER TABLE.
                // Folded hybrid constraints and added CHECK constraints do not receive
                // the "removed clause" EWI.
                if (!TSqlHybridAlterConstraintDecorations.IsHybridAlterConstraintFolded(node, ctx.ItemInstance)
                    && !AddsOutOfLineCheckConstraint(node))
                {
                    EwiProcessor.AddEwiDecoration(node, ctx, IssueName.RemovedCheckClause);
                }
                // Reset here because this flag is set during the children pass and must not leak
                // into the next statement.
                ctx.HasWithCheckClauseRemoved = false;
            }

            // Clearing these fields ends the ALTER TABLE scope, so replacers that run later see
            // IsInsideAlterTable as false and no target table.
            ctx.IsInsideAlterTable = false;
            ctx.AlterTableTarget = string.Empty;
            ctx.IsAlterTableTargetInCurrentDatabase = false;
            ctx.DefaultConstraintValues.Clear();
        }

        /// <summary>
        /// Returns true when an ADD action of the statement adds a table-level CHECK constraint.
        /// </summary>
        private static bool AddsOutOfLineCheckConstraint(SqlAlterTableStatement node)
        {
            // Walks every ADD action and its elements; the first CHECK table constraint found
            // returns true, and a statement without ADD actions yields false.
            foreach (var action in node.AlterTableAction)
            {
                if (action is not SqlAddTableElement addTableElement)
                {
                    continue;
                }

                foreach (var addElement in addTableElement.Elements)
                {
                    if (addElement is SqlAddColumnTableElement addColumnElement
                        && addColumnElement.Element is SqlTableConstraintDefinition { TableConstraint: TSqlCheckConstraintDefinition })
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
