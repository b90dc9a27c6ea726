/*
 * Resolves the symbol of each Python type hint node and records it as a usages inventory item. The
 * atom name and tail dot name collectors skip nodes under a type hint, so the hint is recorded
 * once, here.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Types;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyTypeHintCollector : PyCollectorBase<PyTypeHint>
{
    public override void Collect(PyTypeHint node, IPySclCollectorContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);
        AddUsagesInventoryItem(ctx, symbol: symbol, node: node);
    }
}
