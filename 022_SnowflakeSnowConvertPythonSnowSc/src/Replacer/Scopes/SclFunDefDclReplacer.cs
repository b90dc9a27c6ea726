/*
 * Opens a scope for every function definition or declaration, named by the fully qualified
 * function name that SymbolUtils derives through the context's symbol resolver. The inherited
 * CloseScope closes it after the body.
 */
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.PythonSnow.Common.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Scopes;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
[Export("LiteralSql", typeof(IExtensibleAstDelegate))]
public class SclFunDefDclReplacer : SclReplacerScope<ISclFunDefDcl>
{
    protected override void OpenScope(ISclFunDefDcl node, IPySclReplacerContext ctx)
    {
        // The name comes from the same resolver whose scope stack is being pushed, rather than
        // from the node's plain GetName.
        var scopeName = SymbolUtils.GetFunctionFullyQualifiedName(node, ctx.SclSymbolResolver);
        // A refused name raises an exception that BeforeChildren catches and logs.
        OpenScope(scopeName, ctx);
    }
}
