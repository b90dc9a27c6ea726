/*
 * Marks every error-free RETRY held in a statement wrapper as removable, but only when the context
 * supports script-to-Snow conversion and at least one statement in the set emits executable SQL.
 * The emit check reads decorations already placed on wrappers (drop-if-exists, consumed export
 * SELECT, export info), so those markers must run before Mark.
 */
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Marks BTEQ <c>RETRY</c> statements that script-mode can delete outright.
/// </summary>
public static class BteqRetryRemovalMarker
{
    public static void Mark(IEnumerable<ITdsScriptStatement> statementWrappers, T12ScriptsToSnowTransformerContext ctx)
    {
        if (!ctx.IsSupportedScriptToSnow)
        {
            return;
        }

        // Materialized because the set is walked twice, once by the emit check and once to
        // decorate the RETRYs.
        var wrappers = statementWrappers.ToList();
        // When no statement in this set emits executable SQL, the RETRY
        // stays decorated instead of being deleted.
        if (!wrappers.Any(stat => EmitsExecutableStatement(stat, ctx)))
        {
            return;
        }
        foreach (var stat in wrappers)
        {
            if (stat is TdsStatementSColon { Statement: TdsRetry retry } && !retry.IsError)
            {
                TdDecorations.MarkBteqRetryRemovable(retry, ctx.ItemInstance);
            }
        }
    }

    private static bool EmitsExecutableStatement(ITdsScriptStatement stat, T12ScriptsToSnowTransformerContext ctx)
    {
        var decorable = ctx.ItemInstance;
        // A bare label counts as emitting only in a unit with labels and when a section name can
        // be read from it.
        if (stat is TdsLabel label && !label.IsError)
        {
            return ctx.UnitHasLabels
                   && TdsDotCommandSection.NameOf(label) is not null;
        }

        if (stat is not TdsStatementSColon wrapper
            || TdDecorations.IsConsumedByDropIfExistsPattern(wrapper, decorable)
            || TdDecorations.IsBteqExportSelectConsumed(wrapper, decorable))
        {
            return false;
        }

        // Conditionals and exits count whenever they parsed without error, a GOTO also needs a
        // section name, and an export needs recorded export info.
        return wrapper.Statement switch
        {
            ISqlTopLevelStatement sql => !sql.IsError
                                         && !Decorations.GetDecorationForTdQuery(sql, decorable),
            TdsIf conditional => !conditional.IsError,
            TdsExitOrQuit exitOrQuit => !exitOrQuit.IsError,
            TdsGoto goTo => !goTo.IsError && TdsDotCommandSection.NameOf(goTo) is not null,
            TdsExportFile export => TdDecorations.GetBteqExportInfo(export, decorable) is not null,
            _ => false,
        };
    }
}
