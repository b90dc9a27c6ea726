/*
 * Opens one resolver scope named after a Scala type definition when the walk enters it. The base
 * class closes that single scope on exit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclDefTypeDefCollector : SclCollectorScopeBase<SclDefTypeDef>
    {
        protected override void OpenScope(SclDefTypeDef node, IPySclCollectorContext ctx)
        {
            var name = node.GetName();
            OpenScope(name, ctx);
        }
    }
}
