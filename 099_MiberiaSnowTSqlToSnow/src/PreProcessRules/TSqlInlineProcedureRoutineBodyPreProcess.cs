/*
 * Tracks how deeply routine bodies are nested inside the open eligibility scope. The depth rises
 * on entering a body and falls after its children, so a value above zero means the walk is inside
 * a body. The decrement is skipped at zero, and base processing runs afterwards.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlInlineProcedureRoutineBodyPreProcess
    : BaseSearchAstDelegate<SqlRoutineBody, TSqlPreProcessContext>
{
    protected override bool IsApplicable(SqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        return ctx.InlineProcedureEligibilityScopes.Count > 0;
    }

    protected override void EnterNodeLogic(SqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        if (ctx.InlineProcedureEligibilityScopes.TryPeek(out var scope))
        {
            scope.RoutineBodyDepth++;
        }
    }

    protected override void AfterChildren(SqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        if (ctx.InlineProcedureEligibilityScopes.TryPeek(out var scope) && scope.RoutineBodyDepth > 0)
        {
            scope.RoutineBodyDepth--;
        }

        base.AfterChildren(node, ctx);
    }
}
