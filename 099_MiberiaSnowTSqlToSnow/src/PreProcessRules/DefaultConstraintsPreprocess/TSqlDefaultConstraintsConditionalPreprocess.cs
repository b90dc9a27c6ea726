/*
 * Tags evaluation operations with the sys.default_constraints decoration when they sit in a query
 * reading that table directly, using the level counters kept on the context by
 * TSqlDefaultConstraintsPreprocess.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.DefaultConstraintsPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlDefaultConstraintsConditionalPreprocess
        : BaseSearchAstDelegate<SqlEvaluationOperation, TSqlPreProcessContext>
    {
        protected override void Visit(SqlEvaluationOperation node, TSqlPreProcessContext ctx)
        {
            // A positive outer level with a zero nested level means the node is inside such a
            // query but not inside a subquery of it.
            if (ctx.QueryWithSysDefaultConstraintsLevel > 0
                && ctx.QueryNestedInsideSysDefaultConstraintsLevel == 0)
            {
                TSqlDecorations.SetSysTableDefaultConstraints(node, ctx.ItemInstance!);
            }
        }
    }
}
