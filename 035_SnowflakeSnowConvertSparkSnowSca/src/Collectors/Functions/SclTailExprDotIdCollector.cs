/*
 * Adds a dotted member access to the usages inventory as a "Function Reference", with its symbol
 * resolved against its parent expression. Accesses whose direct parent is not a simple expression
 * are skipped.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Functions;

/// <summary>
/// Collector for SclTailExprDotId nodes
/// </summary>
[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclTailExprDotIdCollector: SclCollectorBase<SclTailExprDotId>
{
    protected override void Collect(SclTailExprDotId node, PySclCollectorContext ctx)
    {
        if (ctx.Parent is SclSimpleExpr simpleExpr)
        {
            var name = node.GetName();
            var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, simpleExpr);
            AddSymbolToInventory(ctx, symbol, node, "Function Reference", name);
        }
    }
}
