/*
 * Opens a symbol-resolver scope for each Scala lambda, using the shared open and close handling of
 * SclReplacerScope but with a generated scope name.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;

/// <summary>
/// Replacer for lambdas that create a new scope.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclExprLambdaReplacer : SclReplacerScope<SclExprLambda>
{
    protected override void OpenScope(SclExprLambda node, IPySclReplacerContext ctx)
    {
        // The scope name comes from the node's GetLambdaName, given the locator token of the
        // current item's source.
        var scopedName = node.GetLambdaName(ctx.CurrentItem.Source.GetLocatorToken());
        OpenScope(scopedName, ctx);
    }
}
