/*
 * Opens a resolver scope for each lambda expression. GetLambdaName builds the name from the
 * current source item's locator token, and the base class closes the scope on exit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclExprLambdaCollector : SclCollectorScopeBase<SclExprLambda>
    {
        protected override void OpenScope(SclExprLambda node, IPySclCollectorContext ctx)
        {
            var name = node.GetLambdaName(ctx.CurrentItem.Source.GetLocatorToken());
            OpenScope(name, ctx);
        }
    }
}
