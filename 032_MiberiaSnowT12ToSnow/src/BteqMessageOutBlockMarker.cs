using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Marks BTEQ message-out statements whose block, between labels, emits
/// executable statements.
/// </summary>
public static class BteqMessageOutBlockMarker
{
    /// <summary>
    /// Walks wrapped statements in source order, buffering message-outs until the block closes.
    /// Only TdsStatementSColon wrappers are seen, so unwrapped statements neither emit nor close a
    /// block.
    /// </summary>
    public static void Mark(IEnumerable<IScriptStat> stats, T12ScriptsToSnowTransformerContext ctx)
    {
        var pending = new List<TdsMessageOut>();
        var blockEmits = false;

        foreach (var stat in stats.OfType<TdsStatementSColon>())
        {
            switch (stat.Statement)
            {
                // Every .LABEL resets the block. The marking below is
                // decoration only, so resetting after it is safe.
                case TdsLabel label:
                    // A named label in supported script mode counts as emitting, so the messages
                    // before it are marked even if nothing else in their block emits.
                    MarkBlock(pending, blockEmits || FallsThroughInto(label, ctx), ctx);
                    pending.Clear();
                    blockEmits = false;
                    break;
                case TdsMessageOut message:
                    pending.Add(message);
                    break;
                default:
                    // Short-circuits once the block emits, so EmitsStatement is not re-run for
                    // later statements in the same block.
                    blockEmits = blockEmits || EmitsStatement(stat, ctx);
                    break;
            }
        }

        // The trailing block after the last label has no closing label, so it is flushed here with
        // only its own emit flag.
        MarkBlock(pending, blockEmits, ctx);
    }

    /// <summary>
    /// Whether the statement is a message-out marked as part of an executable
    /// block.
    /// </summary>
    public static bool IsRemovable(IAst statement, T12ScriptsToSnowTransformerContext ctx)
    {
        return statement is TdsMessageOut message
            && TdDecorations.IsBteqMessageOutInExecutableBlock(message, ctx.ItemInstance);
    }

    /// <summary>
    /// Blocks that emit nothing keep their message-outs unmarked; an empty pending list marks
    /// nothing either way.
    /// </summary>
    private static void MarkBlock(List<TdsMessageOut> messageOuts, bool blockEmits, T12ScriptsToSnowTransformerContext ctx)
    {
        if (!blockEmits)
        {
            return;
        }

        foreach (var messageOut in messageOuts)
        {
            TdDecorations.MarkBteqMessageOutInExecutableBlock(messageOut, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Unlike the page-break marker, a label can make the preceding block count as emitting, not
    /// only the statements inside it.
    /// </summary>
    private static bool FallsThroughInto(TdsLabel label, T12ScriptsToSnowTransformerContext ctx)
    {
        return ctx.IsSupportedScriptToSnow
            && TdsDotCommandSection.NameOf(label) is not null;
    }

    /// <summary>
    /// Whether a wrapped statement produces separately executable SQL: a
    /// resolved BTEQ export, a dispatchable import, or undecorated translated SQL.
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

        // An import emits only when its parts resolve and their DML can be dispatched; any other
        // import form emits nothing.
        return statement.Statement switch
        {
            TdsExportFile export => TdDecorations.GetBteqExportInfo(export, ctx.ItemInstance) is not null,
            // Only these import forms are resolved into parts for DML dispatch.
            TdsImport tdsImport when tdsImport is TdsImportVartext
                                 || tdsImport is TdsImportReport
                                 || tdsImport is TdsImportFile =>
                BteqImportPartsResolver.TryResolve(tdsImport, ctx, out var parts)
                && BteqDmlDispatcher.CanDispatch(parts.Dml),
            ISqlTopLevelStatement sql => ctx.IsSupportedScriptToSnow
                                         && !Decorations.GetDecorationForTdQuery(sql, ctx.ItemInstance)
                                         && !TdDecorations.IsBteqExportSelectConsumed(statement, ctx.ItemInstance)
                                         && !TdDecorations.IsConsumedByDropIfExistsPattern(statement, ctx.ItemInstance),
            _ => false,
        };
    }
}
