/*
 * Supplies the two hooks of TSqlSysTableFunctionPreprocessBase for sysconstraints: a node counts
 * as inside a matching query while QueryWithSysconstraintsLevel is positive, and it is marked with
 * the sysconstraints decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.SysconstraintsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSysconstraintsFunctionPreprocess : TSqlSysTableFunctionPreprocessBase
{
    protected override bool IsInsideSysTableQuery(TSqlPreProcessContext ctx) =>
        ctx.QueryWithSysconstraintsLevel > 0;

    protected override void SetDecoration(ICompound node, IDecorable instance) =>
        TSqlDecorations.SetSysTableSysconstraints(node, instance);
}
