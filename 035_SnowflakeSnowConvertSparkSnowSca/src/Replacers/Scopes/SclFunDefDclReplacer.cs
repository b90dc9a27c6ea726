using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.Common.Utils;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;

/// <summary>
/// Replacer for function that creates a new scope. This include a function and block indentations
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclFunDefDclReplacer : SclReplacerScope<ISclFunDefDcl>
{
    /// <summary>
    /// Scope names use the fully qualified function name so same-named functions in different
    /// owners get distinct scopes.
    /// </summary>
    protected override void OpenScope(ISclFunDefDcl node, IPySclReplacerContext ctx)
    {
        var funName = SymbolUtils.GetFunctionFullyQualifiedName(node, ctx.SclSymbolResolver);
        OpenScope(funName, ctx);
    }
}
