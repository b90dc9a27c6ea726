/*
 * Splits a script into blocks at label statements and decorates the block-bound formatting
 * commands (PAGELENGTH and FORMAT OFF) of every block that emits output. Within a block,
 * formatting commands are collected while the other statements decide whether the block emits. The
 * block after the last label is closed after the loop, so a script without labels forms a single
 * block.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public static class BteqFormattingBlockMarker
    {
        public static void Mark(
            IEnumerable<IScriptStat> stats,
            T12ScriptsToSnowTransformerContext ctx)
        {
            var formattingCommands = new List<TdsStatementSColon>();
            bool blockEmits = false;

            // Statements that are not TdsStatementSColon wrappers are ignored entirely and never
            // affect a block.
            foreach (TdsStatementSColon statementWrapper in stats.OfType<TdsStatementSColon>())
            {
                if (statementWrapper.Statement is TdsLabel)
                {
                    // A label closes the current block; the label itself belongs to no block and
                    // its own output is never considered.
                    MarkBlock(formattingCommands, blockEmits, ctx);
                    formattingCommands.Clear();
                    blockEmits = false;
                    continue;
                }

                if (IsBlockBoundFormattingCommand(statementWrapper.Statement))
                {
                    formattingCommands.Add(statementWrapper);
                    // Formatting commands never count toward whether their block emits.
                    continue;
                }

                // Short-circuits, so once a block emits, EmitsStatement is not called for the rest
                // of its statements.
                blockEmits = blockEmits || EmitsStatement(statementWrapper, ctx);
            }

            MarkBlock(formattingCommands, blockEmits, ctx);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this means PAGELENGTH, or FORMAT with an
        /// explicit OFF; FORMAT ON and FORMAT without a keyword are not block-bound.
        /// </summary>
        public static bool IsBlockBoundFormattingCommand(IAst statement)
        {
            return statement is TdsPageLength ||
                statement is TdsFormat { OnOrOff: { HasValue: true } onOrOff } &&
                onOrOff.Value.Kind == Miberia.T12Data.Script.Ast.Keyword.Off;
        }

        private static void MarkBlock(
            List<TdsStatementSColon> formattingCommands,
            bool blockEmits,
            T12ScriptsToSnowTransformerContext ctx)
        {
            if (!blockEmits)
            {
                return;
            }

            foreach (TdsStatementSColon formattingCommand in formattingCommands)
            {
                TdDecorations.MarkBteqFormattingInExecutableBlock(formattingCommand, ctx.ItemInstance);
            }
        }

        private static bool EmitsStatement(
            TdsStatementSColon statement,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // A statement carrying an untransformed export or import reason never makes its block
            // emit.
            if (!string.IsNullOrEmpty(TdDecorations.GetExportScriptNotTransformedReason(statement.Statement, ctx.ItemInstance)) ||
                !string.IsNullOrEmpty(TdDecorations.GetImportScriptNotTransformedReason(statement.Statement, ctx.ItemInstance)))
            {
                return false;
            }

            // An export file emits when export info is attached. EXIT or QUIT emits only when the
            // script converts as supported. SQL emits only then as well, and only when it has no
            // query decoration and was not consumed by an export select.
            return statement.Statement switch
            {
                TdsExportFile exportFile => TdDecorations.GetBteqExportInfo(exportFile, ctx.ItemInstance) != null,
                TdsExitOrQuit => ctx.IsSupportedScriptToSnow,
                ISqlTopLevelStatement sqlStatement =>
                    ctx.IsSupportedScriptToSnow &&
                    !Snow.Common.Decorations.GetDecorationForTdQuery(sqlStatement, ctx.ItemInstance) &&
                    !TdDecorations.IsBteqExportSelectConsumed(statement, ctx.ItemInstance),
                _ => false
            };
        }
    }
}
