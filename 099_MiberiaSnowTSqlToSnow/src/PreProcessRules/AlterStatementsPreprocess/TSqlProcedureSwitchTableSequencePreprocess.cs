/*
 * Marks switch flows inside CREATE PROCEDURE bodies for the Copy rewrite. EnterNodeLogic collects
 * three kinds of statement list: the body's own statements, each nested statement block, and each
 * try/catch block's catch statements. AdmitCopies slides a three-statement window over each list
 * and asks TSqlSwitchTableFlow.TryMatch whether the window is a switch flow. A matched switch is
 * stamped only when its action has no partition or low-priority clause and its target table's
 * columns pass HasCopyableTargetColumns. Only the Copy kind is ever set here; nothing in this
 * class chooses Swap or touches the flow's drop statement.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.AlterTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AlterStatementsPreprocess
{
    // Procedure-body variant of the switch-table sequence preprocess.
    [Export("PreProcessContract",
        typeof(IExtensibleAstDelegate))]
    public class TSqlProcedureSwitchTableSequencePreprocess
        : BaseSearchAstDelegate<TSqlRoutineBody, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(TSqlRoutineBody node, TSqlPreProcessContext ctx)
        {
            // Routine bodies whose parent is not a SqlCreateProcedure are skipped entirely.
            if (ctx.Parent is not SqlCreateProcedure) return;

            AdmitCopies(node.Statements, ctx); // body level
            // A flow's three statements must be adjacent in one list, so each nested block is
            // scanned on its own rather than as part of the body list.
            foreach (ISqlStatementBlock block in node.Descendants(false).OfType<ISqlStatementBlock>())
            {
                AdmitCopies(block.GetStatements(), ctx); // nested statement blocks
                // Catch statements are passed to AdmitCopies as a separate list and get their own
                // window scan.
                if (block is TSqlTryCatchStatement tryCatch)
                {
                    AdmitCopies(tryCatch.CatchStatement, ctx);
                }
            }
        }

        // Stamps every admitted switch of a switch flow as Copy.
        private static void AdmitCopies(IList<ISqlStatement> statements, TSqlPreProcessContext ctx)
        {
            // i runs from 1 to Count - 2 so that i - 1 and i + 1 stay in range, and lists with
            // fewer than three statements are never scanned. With 5 statements, i takes the values
            // 1, 2 and 3, so the windows overlap.
            for (int i = 1; i < statements.Count - 1; i++)
            {
                if (statements[i - 1] is TSqlStat &&
                    statements[i] is TSqlStat switchStatement &&
                    statements[i + 1] is TSqlStat &&
                    TSqlSwitchTableFlow.TryMatch(
                        ((TSqlStat)statements[i - 1]).Stat, switchStatement.Stat,
                        ((TSqlStat)statements[i + 1]).Stat,
                        out TSqlSwitchAlterTableAction switchAction,
                        out SqlDropTableStatement _) &&
                    IsCopyAdmitted(switchAction, ctx))
                {
                    // The decoration is attached to the middle (switch) statement and keyed by
                    // ctx.ItemInstance.
                    TSqlDecorations.SetSwitchTableRewriteKind(
                        switchStatement, ctx.ItemInstance,
                        TSqlSwitchTableRewriteKind.Copy);
                }
            }
        }

        private static bool IsCopyAdmitted(
            TSqlSwitchAlterTableAction switchAction,
            TSqlPreProcessContext ctx)
        {
            // COPY TABLE has no partition clauses and no low-priority-wait clause.
            if (switchAction.SourcePartitionClause.HasValue ||
                switchAction.TargetPartitionClause.HasValue ||
                switchAction.WithLowPriority.HasValue)
            {
                return false;
            }

            // Once the clause checks pass, admission depends only on the target table's columns.
            return HasCopyableTargetColumns(switchAction.TargetName, ctx);
        }

        private static bool HasCopyableTargetColumns(SqlName tableName, TSqlPreProcessContext ctx)
        {
            ITableSymbol? target = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName, false);
            // An unresolvable target does not block Copy; it is admitted without any column
            // checks.
            if (target is null)
            {
                return true;
            }

            // A target whose columns were altered or added cannot have its columns rebuilt from
            // the symbol, so it is rejected.
            if (target.HasAlteredColumns || target.HasAddedColumns)
            {
                return false;
            }

            System.Collections.Immutable.ImmutableList<string>? targetColumns = target.TypeElementNameList;
            // A null or empty column list rejects the target.
            if (targetColumns is not { Count: > 0 })
            {
                return false;
            }

            foreach (string columnName in targetColumns)
            {
                // COPY TABLE re-applies only column types and nullability: a column DEFAULT is not
                // carried onto the fresh staging table.
                IColumnSymbol? column = TSqlSwitchTableFlow.ResolveColumn(
                    tableName, target, columnName, ctx.SymbolResolver);
                // A single column that is unresolved, is a lazy expression symbol, or carries a
                // DEFAULT constraint rejects the whole target.
                if (column is null ||
                    column is ILazyColumnExpressionSymbol ||
                    (column.ConstraintTypes & SqlConstraintType.Default) != 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
