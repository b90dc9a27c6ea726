/*
 * Supplies the two hooks of the shared system-table preprocess for sys.foreign_keys: the context
 * level that says such a query is open, and the decoration setter used on matching nodes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.SysforeignkeysPreprocess;

/// <summary>
/// Tags SQL Server <c>sys.foreign_keys</c> system-table references found
/// inside a query over <c>sys.foreign_keys</c>.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSysforeignkeysFunctionPreprocess : TSqlSysTableFunctionPreprocessBase
{
    /// <summary>
    /// A positive level means at least one enclosing query over sys.foreign_keys is being walked;
    /// zero means none.
    /// </summary>
    protected override bool IsInsideSysTableQuery(TSqlPreProcessContext ctx) =>
        ctx.QueryWithSysforeignkeysLevel > 0;

    protected override void SetDecoration(ICompound node, IDecorable instance) =>
        TSqlDecorations.SetSysTableSysforeignkeys(node, instance);
}
