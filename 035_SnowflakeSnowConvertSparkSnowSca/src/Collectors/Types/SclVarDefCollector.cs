/*
 * For each Scala var definition, resolves the type of its expression through the symbol resolver
 * and records the result as a Type Reference in the inventory.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Types
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclVarDefCollector : SclCollectorBase<SclVarDef>
    {
        protected override void Collect(SclVarDef node, PySclCollectorContext ctx)
        {
            // The cast throws if the expression is not an ISclCompound.
            var typeSymbol = ctx.SclSymbolResolver.ResolveType((ISclCompound)node.GetExpression());
            AddSymbolToInventory(ctx, typeSymbol, node, "Type Reference");
        }
    }
}
