/*
 * Records a dotted tail identifier as a function reference in the usages inventory, resolving its
 * symbol with the enclosing simple expression as parent.
 */
#nullable disable
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions
{
    [Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclTailExprDotIdCollector : SclCollectorBase<SclTailExprDotId>
    {
        protected override void Collect(SclTailExprDotId node, IPySclCollectorContext ctx)
        {
            var parent = ctx.SearchContext.Parent as SclSimpleExpr;
            // A null parent, or a parent of another node type, makes the cast yield null, so
            // nothing is recorded.
            if (parent != null)
            {
                var name = node.GetName();
                var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);
                AddSymbolToInventory(ctx, symbol, node, "Function Reference", name);
            }
        }
    }
}
