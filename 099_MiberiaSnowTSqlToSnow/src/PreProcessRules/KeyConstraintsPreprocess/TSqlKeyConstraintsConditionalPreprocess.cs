/*
 * Decorates each evaluation operation inside a query accepted by TSqlKeyConstraintsPreprocess, but
 * not one inside a subquery nested within it. That rule keeps both counters, and the nested
 * counter only moves while the outer one is positive.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.KeyConstraintsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlKeyConstraintsConditionalPreprocess
    : BaseSearchAstDelegate<SqlEvaluationOperation, TSqlPreProcessContext>
{
    protected override void Visit(SqlEvaluationOperation node, TSqlPreProcessContext ctx)
    {
        if (ctx.QueryWithSysKeyConstraintsLevel > 0
            && ctx.QueryNestedInsideSysKeyConstraintsLevel == 0)
        {
            TSqlDecorations.SetSysTableKeyConstraints(node, ctx.ItemInstance);
        }
    }
}
