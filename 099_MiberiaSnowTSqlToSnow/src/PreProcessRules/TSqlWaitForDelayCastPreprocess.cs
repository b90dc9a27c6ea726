/*
 * Reports every CAST specification found in the tree to the wait-for-delay analysis on the
 * context, and does nothing when that analysis is absent.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlWaitForDelayCastPreprocess : BaseSearchAstDelegate<SqlCastSpecification, TSqlPreProcessContext>
    {
        protected override void Visit(SqlCastSpecification node, TSqlPreProcessContext ctx)
        {
            ctx.WaitForDelayAnalysis?.RecordCast(node);
        }
    }
}
