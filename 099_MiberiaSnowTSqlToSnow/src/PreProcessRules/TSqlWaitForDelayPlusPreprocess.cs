/*
 * Reports every plus expression in the tree to the wait-for-delay analysis on the context; when
 * the context holds no analysis, nodes are skipped.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlWaitForDelayPlusPreprocess : BaseSearchAstDelegate<SqlPlus, TSqlPreProcessContext>
    {
        protected override void Visit(SqlPlus node, TSqlPreProcessContext ctx)
        {
            ctx.WaitForDelayAnalysis?.RecordPlus(node);
        }
    }
}
