/*
 * For each pattern definition, resolves the type of the right-hand expression and records it as a
 * "Type Reference" usage. It then replaces the context's join list with a new empty list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Types;

[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclPatDefCollector : SclCollectorBase<SclPatDef>
{
    protected override void Collect(SclPatDef node, PySclCollectorContext ctx)
    {
        var typeSymbol = ctx.SclSymbolResolver.ResolveType(node.Expr);
        AddSymbolToInventory(ctx, typeSymbol, node, "Type Reference");
        // Runs after the type is recorded, so later join collection in the context starts from an
        // empty list.
        ctx.JoinsList = new List<Join>();
    }
}
