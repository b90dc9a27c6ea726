/*
 * Handles SqlViewWith nodes for the "Sy->Snow" and "TSql->Snow" pipelines. Inside a procedural
 * block it adds one to the "DynamicTotalViews" source count, and it returns null instead of a
 * replacement node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlViewWithReplacer : TSqlSingleReplaceAstDelegate<SqlViewWith, SqlViewWith, TSqlToSnowContext>
    {
        protected override SqlViewWith NewNode(SqlViewWith node, TSqlToSnowContext ctx)
        {
            if (ctx.IsEmbeddedInProceduralBlock)
            {
                SourceCalculator.Add("DynamicTotalViews", 1);
            }
            return null;
        }
    }
}
