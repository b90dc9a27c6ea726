/*
 * Records each EXECUTE AS option met while an inline-procedure eligibility scope is open, adding
 * it to the innermost scope, where the eligibility delegate later checks it for owner rights.
 * Outside any such scope the option is ignored.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlInlineProcedureExecuteOptionPreProcess
    : BaseSearchAstDelegate<TSqlExecuteOption, TSqlPreProcessContext>
{
    protected override bool IsApplicable(TSqlExecuteOption node, TSqlPreProcessContext ctx)
    {
        return ctx.InlineProcedureEligibilityScopes.Count > 0;
    }

    protected override void Visit(TSqlExecuteOption node, TSqlPreProcessContext ctx)
    {
        if (ctx.InlineProcedureEligibilityScopes.TryPeek(out var scope))
        {
            scope.ExecuteOptions.Add(node);
        }
    }
}
