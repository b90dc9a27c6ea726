/*
 * For each simple type with type arguments, resolves the type by its name and records it as a
 * "Type Reference" usage.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Types;

[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclSimpleTypeTypeArgsCollector : SclCollectorBase<SclSimpleTypeTypeArgs>
{
    protected override void Collect(SclSimpleTypeTypeArgs node, PySclCollectorContext ctx)
    {
        var typeSymbol = ctx.SclSymbolResolver.GetSymbol(node.GetName(), true);
        // A null symbol is allowed here, since AddSymbolToInventory returns without adding
        // anything when the name did not resolve.
        AddSymbolToInventory(ctx, typeSymbol, node, "Type Reference");
    }
}
