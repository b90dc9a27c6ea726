using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Marks bare statement terminators that script-mode can delete outright.
/// </summary>
public static class BteqStrayTerminatorMarker
{
    /// <summary>
    /// Marks empty statement wrappers after the BTEQ input has been walked.
    /// </summary>
    /// <remarks>
    /// A bare semicolon has no BTEQ execution effect of its own. When no other
    /// statement in the set emits executable SQL, the terminators stay
    /// decorated.
    /// </remarks>
    public static void Mark(IEnumerable<ITdsScriptStatement> statementWrappers, T12ScriptsToSnowTransformerContext ctx)
    {
        // Same gating as the RETRY marker: nothing is marked outside supported script mode or when
        // nothing in the set emits.
        if (!ctx.IsSupportedScriptToSnow)
        {
            return;
        }

        var wrappers = statementWrappers.ToList();
        if (!wrappers.Any(stat => EmitsExecutableStatement(stat, ctx)))
        {
            return;
        }

        foreach (var stat in wrappers)
        {
            // Only bare, error-free empty statements are marked; any whose Point has a value are
            // left alone.
            if (stat is TdsEmptyStat emptyStatement
                && !emptyStatement.IsError
                && !emptyStatement.Point.HasValue)
            {
                TdDecorations.MarkBteqStrayTerminatorRemovable(emptyStatement, ctx.ItemInstance);
            }
        }
    }

    private static bool EmitsExecutableStatement(ITdsScriptStatement stat, T12ScriptsToSnowTransformerContext ctx)
    {
        var decorable = ctx.ItemInstance;
        if (stat is not TdsStatementSColon wrapper
            || TdDecorations.IsConsumedByDropIfExistsPattern(wrapper, decorable)
            || TdDecorations.IsBteqExportSelectConsumed(wrapper, decorable))
        {
            return false;
        }

        return wrapper.Statement switch
        {
            // CREATE INDEX emits nothing executable.
            ISqlCreateIndex => false,
            ISqlTopLevelStatement sql => !sql.IsError && !Decorations.GetDecorationForTdQuery(sql, decorable),
            TdsIf conditional => !conditional.IsError && IfBodyEmitsExecutableStatement(conditional, ctx),
            TdsExitOrQuit exitOrQuit => !exitOrQuit.IsError,
            TdsExportFile export => TdDecorations.GetBteqExportInfo(export, decorable) is not null,
            _ => false,
        };
    }

    /// <summary>
    /// A conditional emits only when its body emits.
    /// </summary>
    private static bool IfBodyEmitsExecutableStatement(TdsIf conditional, T12ScriptsToSnowTransformerContext ctx)
    {
        // A GOTO body emits a branch only when its label exists.
        if (conditional.Instruction is TdsStatementSColon { Statement: TdsGoto goTo } && !goTo.IsError)
        {
            // A GOTO inside an IF is checked here because the general check returns false for a
            // bare GOTO.
            return ctx.UnitHasLabels && TdsDotCommandSection.NameOf(goTo) is not null;
        }

        // Recurses on the body, so nested IFs are resolved down to their innermost instruction.
        return EmitsExecutableStatement(conditional.Instruction, ctx);
    }
}
