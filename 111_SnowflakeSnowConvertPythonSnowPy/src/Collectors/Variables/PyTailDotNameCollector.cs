/*
 * Records each dotted tail name, such as a method in a chained call, as a usages inventory item
 * unless a type hint is among its parents. Its symbol is resolved against the first primary
 * expression found among the context's parents, which is null when there is none.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Variables;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyTailDotNameCollector : PyCollectorBase<PyTailDotName>
{
    public override void Collect(PyTailDotName node, IPySclCollectorContext ctx)
    {
        var hasTypeHintParent = ctx.Parents.OfType<PyTypeHint>().Any();
        if (!hasTypeHintParent)
        {
            var parentPrimary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parentPrimary);
            AddUsagesInventoryItem(ctx, symbol: symbol, node: node);
        }
    }
}
