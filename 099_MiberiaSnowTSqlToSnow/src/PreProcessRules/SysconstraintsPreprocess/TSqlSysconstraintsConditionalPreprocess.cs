/*
 * Decorates each evaluation operation met while QueryWithSysconstraintsLevel is positive.
 * TSqlSysconstraintsPreprocess raises that counter before the children of a sysconstraints query
 * and lowers it after them.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.SysconstraintsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSysconstraintsConditionalPreprocess
    : BaseSearchAstDelegate<SqlEvaluationOperation, TSqlPreProcessContext>
{
    protected override void Visit(SqlEvaluationOperation node, TSqlPreProcessContext ctx)
    {
        if (ctx.QueryWithSysconstraintsLevel > 0)
        {
            TSqlDecorations.SetSysTableSysconstraints(node, ctx.ItemInstance);
        }
    }
}
