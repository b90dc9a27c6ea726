/*
 * Opens a raise-message scope for each outermost routine. When that routine is exited, it picks
 * one message variable name for all raise-application-error calls collected in it. Nested routines
 * open no scope of their own, so their raises and atom spellings land in the enclosing routine's
 * scope.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRaiseMessageVariablePreProcess
    : BaseSearchAstDelegate<ISqlCodeUnit, OraPreprocessContext>
{
    protected override bool IsApplicable(ISqlCodeUnit node, OraPreprocessContext ctx)
    {
        if (!IsRoutine(node))
        {
            return false;
        }

        foreach (var parent in ctx.GetParents())
        {
            if (IsRoutine(parent))
            {
                return false;
            }
        }

        return true;
    }

    protected override void EnterNodeLogic(ISqlCodeUnit node, OraPreprocessContext ctx)
    {
        ctx.RaiseMessageScopes.Push(new OraRaiseMessageScope(node));
    }

    protected override void ExitNode(ISqlCodeUnit node, OraPreprocessContext ctx)
    {
        // Pops only the scope this routine pushed; nested routines never pushed one, so their exit
        // does nothing here.
        if (!ctx.RaiseMessageScopes.TryPeek(out var scope) || scope.Routine != node)
        {
            return;
        }

        ctx.RaiseMessageScopes.Pop();
        if (scope.Raises.Count == 0)
        {
            return;
        }

        var variableName = "raise_message";
        // Tries raise_message, then raise_message_1, raise_message_2 and so on until a name not
        // among the collected spellings is found: if raise_message and raise_message_1 are both
        // taken, the result is raise_message_2.
        for (var i = 0; scope.Names.Contains(variableName); i++)
        {
            variableName = $"raise_message_{i + 1}";
        }

        foreach (var raise in scope.Raises)
        {
            OraDecorations.SetRuntimeMessageVariable(raise, ctx.ItemInstance, variableName);
        }
    }

    private static bool IsRoutine(object? node)
    {
        return node is SqlCreateProcedure
            or SqlCreateFunction
            or OraPlFunctionDefinition
            or ISqlNestedProcedureDefinition;
    }
}
