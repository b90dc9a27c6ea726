/*
 * Supplies the two hooks of TSqlSysTableFunctionPreprocessBase for foreign keys: a node counts as
 * inside a matching query while QueryWithSysForeignKeyLevel is positive, and it is marked with the
 * sys-table foreign-key decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.ForeignKeyInSysTablesPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForeignKeyInSysTablesFunctionPreprocess : TSqlSysTableFunctionPreprocessBase
{
    protected override bool IsInsideSysTableQuery(TSqlPreProcessContext ctx) =>
        ctx.QueryWithSysForeignKeyLevel > 0;

    protected override void SetDecoration(ICompound node, IDecorable instance) =>
        TSqlDecorations.SetSysTableForeignKeys(node, instance);
}
