/*
 * For each simple stable-id type reference, resolves the written type name to a symbol and records
 * it under the kind that EntityKindConstants gives for that symbol. Names that do not resolve are
 * skipped.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkSnow.Common;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Types;

[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclSimpleTypeStableIdCollector : SclCollectorBase<SclSimpleTypeStableId>
{
    protected override void Collect(SclSimpleTypeStableId node, PySclCollectorContext ctx)
    {
        var classFullName = node.GetName();
        var symbol = ctx.SclSymbolResolver.GetSymbol(classFullName, true);
        // An unresolved type name adds nothing, because the kind can only be derived from a
        // symbol.
        if (symbol != null)
        {
            var kind = EntityKindConstants.GetKind(symbol);
            AddSymbolToInventory(ctx, symbol, node, kind, classFullName);
        }
    }
}
