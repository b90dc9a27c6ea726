/*
 * Opens a symbol-resolver scope for each SclExprLambda node, named from the lambda rather than
 * from GetName. The base CloseScope pops it after the lambda's children.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Scopes;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
[Export("LiteralSql", typeof(IExtensibleAstDelegate))]
public class SclExprLambdaReplacer : SclReplacerScope<SclExprLambda>
{
    protected override void OpenScope(SclExprLambda node, IPySclReplacerContext ctx)
    {
        // The name is built from the node together with the current item's source locator token,
        // so the current item must already be set when this runs.
        var lambdaName = node.GetLambdaName(ctx.CurrentItem.Source.GetLocatorToken());

        // Goes through the shared string overload, which throws if the resolver refuses the name.
        OpenScope(lambdaName, ctx);
    }
}
