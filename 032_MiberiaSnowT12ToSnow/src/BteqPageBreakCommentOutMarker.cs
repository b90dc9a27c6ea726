using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Marks BTEQ <c>PAGEBREAK</c> statements for comment-out when their block,
/// between labels, emits executable statements.
/// </summary>
public static class BteqPageBreakCommentOutMarker
{
    /// <summary>
    /// Same label-scoped walk as the message-out marker, but a label never makes the block before
    /// it count as emitting.
    /// </summary>
    public static void Mark(IEnumerable<IScriptStat> stats, T12ScriptsToSnowTransformerContext ctx)
    {
        var pending = new List<TdsStatementSColon>();
        var blockEmits = false;

        foreach (var stat in stats.OfType<TdsStatementSColon>())
        {
            switch (stat.Statement)
            {
                // Every .LABEL resets the block. The marking below is
                // decoration only, so resetting after it is safe.
                case TdsLabel:
                    MarkBlock(pending, blockEmits, ctx);
                    pending.Clear();
                    blockEmits = false;
                    break;
                // The wrapper, not the inner statement, is buffered, because the decoration is
                // applied to the wrapper.
                case TdsPageBreak:
                    pending.Add(stat);
                    break;
                default:
                    blockEmits = blockEmits || EmitsStatement(stat, ctx);
                    break;
            }
        }

        // Flushes the block after the last label, which no label closes.
        MarkBlock(pending, blockEmits, ctx);
    }

    /// <summary>
    /// Applies the comment-out decoration to every accumulated page break when
    /// the block actually emits a statement the outer script executes.
    /// </summary>
    private static void MarkBlock(List<TdsStatementSColon> pageBreaks, bool blockEmits, T12ScriptsToSnowTransformerContext ctx)
    {
        if (!blockEmits)
        {
            return;
        }

        foreach (var pageBreak in pageBreaks)
        {
            TdDecorations.MarkBteqPageBreakCommentedOut(pageBreak, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Whether a wrapped statement produces SQL the outer script executes: a
    /// resolved BTEQ export or undecorated translated SQL.
    /// </summary>
    private static bool EmitsStatement(TdsStatementSColon statement, T12ScriptsToSnowTransformerContext ctx)
    {
        // Statements the export or import script conversion left
        // untransformed emit nothing.
        if (!string.IsNullOrEmpty(TdDecorations.GetExportScriptNotTransformedReason(statement.Statement, ctx.ItemInstance))
            || !string.IsNullOrEmpty(TdDecorations.GetImportScriptNotTransformedReason(statement.Statement, ctx.ItemInstance)))
        {
            return false;
        }

        return statement.Statement switch
        {
            TdsExportFile export => TdDecorations.GetBteqExportInfo(export, ctx.ItemInstance) is not null,
            ISqlTopLevelStatement sql => ctx.IsSupportedScriptToSnow
                                         && !Decorations.GetDecorationForTdQuery(sql, ctx.ItemInstance)
                                         && !TdDecorations.IsBteqExportSelectConsumed(statement, ctx.ItemInstance)
                                         && !TdDecorations.IsConsumedByDropIfExistsPattern(statement, ctx.ItemInstance),
            _ => false,
        };
    }
}
