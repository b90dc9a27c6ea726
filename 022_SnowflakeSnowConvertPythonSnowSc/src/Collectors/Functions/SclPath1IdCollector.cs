/*
 * Records Scala path identifiers as function references in the usages inventory. An identifier
 * qualifies only when its search parent is a path of more than one segment and no enclosing node
 * is an import statement. Its symbol is then resolved against that path and passed to
 * AddSymbolToInventory under "Function Reference".
 */
#nullable disable
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions
{
    [Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclPath1IdCollector : SclCollectorBase<SclPath1Id>
    {
        protected override void Collect(SclPath1Id node, IPySclCollectorContext ctx)
        {
            var name = node.GetName();
            var nodeParent = ctx.SearchContext.Parent as SclPath;


            // A null parent or another parent type fails the pattern, as does a single-segment
            // path, so none of these are recorded.
            if (nodeParent is { Paths.Count: > 1 } && !ctx.Parents.Any(x => x is SclTopStatImport))
            {
                var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, nodeParent);
                AddSymbolToInventory(ctx, symbol, node, "Function Reference", name);
            }
        }
    }
}
