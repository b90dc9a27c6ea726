/*
 * Records each Python atom name as a usages inventory item with its resolved symbol. Names that
 * have a type hint among the context's parents are skipped, since the type hint collector records
 * the hint as a whole.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Variables;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyAtomNameCollector : PyCollectorBase<PyAtomName>
{
    public override void Collect(PyAtomName node, IPySclCollectorContext ctx)
    {
        var hasTypeHintParent = ctx.Parents.OfType<PyTypeHint>().Any();
        if (!hasTypeHintParent)
        {
            var symbol = ctx.PySymbolResolver.GetSymbol(node);
            AddUsagesInventoryItem(ctx, symbol: symbol, node: node);
        }
    }
}
