/*
 * Adds each table reference met to the innermost open eligibility scope, but only while that
 * scope's CollectTableReferences flag is set. The flag is checked again in Visit, and the
 * collected list feeds the eligibility delegate's object correlation.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlInlineProcedureTableReferencePreProcess
    : BaseSearchAstDelegate<ISqlTableReference, TSqlPreProcessContext>
{
    protected override bool IsApplicable(ISqlTableReference node, TSqlPreProcessContext ctx)
    {
        return ctx.InlineProcedureEligibilityScopes.TryPeek(out var scope) && scope.CollectTableReferences;
    }

    protected override void Visit(ISqlTableReference node, TSqlPreProcessContext ctx)
    {
        if (ctx.InlineProcedureEligibilityScopes.TryPeek(out var scope) && scope.CollectTableReferences)
        {
            scope.TableReferences.Add(node);
        }
    }
}
