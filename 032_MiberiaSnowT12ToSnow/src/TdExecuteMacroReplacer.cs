using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>Per-match state: the macro name captured in IsApplicable
/// for use in ReplaceTopLevel.</summary>
public struct TdExecuteMacroLocalCtx
{
    public SqlName MacroName { get; init; }
}

/// <summary>
/// Replaces <c>EXECUTE [database.]macro [(args)]</c> with Snowflake's
/// <c>CALL schema.macro[(args)]</c>.
///
/// Two paths are supported:
///
///   - Native path: the body name is a SqlName that resolves to a macro via <c>IsExecuteMacro</c>.
///   - Grafted path: the macro name is recovered through <c>TryGetGraftedExecuteMacroName</c>.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdExecuteMacroReplacer : TopLevelUnitReplaceAstDelegate<SqlExecute, SqlQuery, T12ToSnowReplacerContext, TdExecuteMacroLocalCtx>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(
        SqlExecute node,
        T12ToSnowReplacerContext context,
        out TdExecuteMacroLocalCtx localCtx)
    {
        // Default leaves MacroName null, which ReplaceTopLevel treats as no match.
        localCtx = default;

        // Only handle the body form `EXECUTE name` / `EXECUTE name(args)`.
        if (node.ExecuteBody is not SqlExecuteBodyName body ||
            !context.ShouldMigrateToSnowScript)
        {
            return false;
        }

        // Native path: body.Name is the macro name directly.
        if (body.Name is SqlName nativeName &&
            TdToSnowTransformationUtilities.IsExecuteMacro(node, context.SymbolResolver))
        {
            localCtx = new TdExecuteMacroLocalCtx { MacroName = nativeName };
            return true;
        }

        // Grafted path: recover the macro name and stash it for ReplaceTopLevel.
        if (TdToSnowTransformationUtilities.TryGetGraftedExecuteMacroName(
                body,
                context.SymbolResolver,
                context.CurrentFileLocator,
                out var graftedName) &&
            graftedName is not null)
        {
            localCtx = new TdExecuteMacroLocalCtx { MacroName = graftedName };
            return true;
        }

        return false;
    }

    protected override bool ReplaceTopLevel(
        SqlExecute node,
        T12ToSnowReplacerContext ctx,
        ref TdExecuteMacroLocalCtx localCtx,
        out SqlQuery? result)
    {
        // Read the macro name captured in localCtx.
        var macroName = localCtx.MacroName;
        if (macroName is null)
        {
            result = null;
            return false;
        }

        // The cast holds because IsApplicable only accepts SqlExecuteBodyName bodies.
        var argList = ((SqlExecuteBodyName)node.ExecuteBody).ArgumentList;

        var nameProvider = new TdNameProvider(
            ctx.CustomSchemaName,
            ctx.CustomDatabaseName,
            string.Empty,
            ctx.UseExistingNameQualification,
            ctx.DisplaceDatabaseAsSchema);

        // Requalifies the macro name using the configured schema and database mapping, so the CALL
        // targets the migrated procedure.
        var outerName = nameProvider.GetNewName(macroName);
        // A macro without arguments still gets an empty argument list, so the output is CALL
        // name() rather than a bare name.
        var argList2 = argList?.ArgumentList ?? Sql.ArgumentList(null);
        result = Sql.Call(Sql.RoutineInvocation(outerName, argList2));
        return true;
    }
}
