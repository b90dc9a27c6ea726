/*
 * Adds the first identifier of a dotted Scala path to the usages inventory as a "Function
 * Reference", with its symbol resolved in the context of the enclosing path.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Functions;

/// <summary>
/// Collector for SclPath1Id nodes
/// </summary>
[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclPath1IdCollector: SclCollectorBase<SclPath1Id>
{
    protected override void Collect(SclPath1Id node, PySclCollectorContext ctx)
    {
        var cleanName = node.GetName();
        var parent = ctx.Parent;
        // Only paths with more than one segment count, and nothing under an import statement is
        // collected; SclImportCollector records imports separately.
        if (
            parent is SclPath path
            && path.Paths.Count > 1
            && !ctx.Parents.Any(x => x is SclTopStatImport)
        )
        {
            var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, path);
            AddSymbolToInventory(ctx, symbol, node, "Function Reference", cleanName);
        };
    }
}
