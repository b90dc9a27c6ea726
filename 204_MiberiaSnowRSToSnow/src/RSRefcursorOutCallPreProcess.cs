/*
 * Inside a procedure, resolves each call's callee and pairs its parameters with the call's
 * arguments by position. The value of each argument that lands on a refcursor-out parameter goes
 * into RefcursorOutArgVariableNames, which RSProcedureVisitor later matches against refcursor
 * declarations.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Pre-pass: when inside a stored procedure, finds calls whose callee has a
/// RefcursorOut parameter and marks each such argument as refcursor-out.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSRefcursorOutCallPreProcess : BaseSearchAstDelegate<SqlCall, RSToSnowPreProcessContext>
{
    protected override void Visit(SqlCall node, RSToSnowPreProcessContext ctx)
    {
        if (!ctx.IsInsideProcedure)
            return;

        // A callee that cannot be resolved is skipped.
        var procSymbol = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(node.RoutineInvocation.RoutineName, true);
        if (procSymbol is null)
            return;

        var signature = procSymbol.GetParameters(ctx.SymbolResolver.KeyFactory);
        var args = node.RoutineInvocation.ArgumentList.Value?.Arguments;
        if (args is null)
            return;

        // Stops at the shorter list, so with 3 parameters and 2 arguments only the first two pairs
        // are checked.
        for (var i = 0; i < signature.Count && i < args.Count; i++)
        {
            if (RSRefcursorOutExtensions.IsRefcursorOutParameter(signature[i]))
            {
                var argValue = args[i].GetValue();
                // Arguments with no value are skipped.
                if (!string.IsNullOrEmpty(argValue))
                    ctx.RefcursorOutArgVariableNames.Add(argValue);
            }
        }
    }
}
