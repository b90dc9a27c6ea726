/*
 * Records each binary operator identifier in the usages inventory as an "Operator Reference". The
 * operator's name comes from the node and its symbol from the context's resolver, and both go to
 * the base-class inventory helper.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Functions;

/// <summary>
/// Collector for SclBinaryIdentExpr nodes
/// </summary>
[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclBinaryIdentExprCollector: SclCollectorBase<SclBinaryIdentExpr>
{
    protected override void Collect(SclBinaryIdentExpr node, PySclCollectorContext ctx)
    {
        var cleanName = node.GetName();
        var symbol = ctx.SclSymbolResolver.GetSymbol(node);
        AddSymbolToInventory(ctx, symbol, node, "Operator Reference", cleanName);
    }
}
