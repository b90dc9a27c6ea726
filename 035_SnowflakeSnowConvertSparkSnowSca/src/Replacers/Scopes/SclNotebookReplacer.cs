/*
 * Opens a symbol-resolver scope for a notebook node, named from the current file name and input
 * path rather than from the node's own name; closing uses the inherited CloseScope.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;

/// <summary>
///  Adds the Notebook scope to the context
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclNotebookReplacer : SclReplacerScope<SclNotebook>
{
    protected override void OpenScope(SclNotebook node, IPySclReplacerContext ctx)
    {
        // If the resolver refuses this name, the base OpenScope throws, and BeforeChildren catches
        // and logs it.
        var scopeName = ScopeHelper.GetNotebookScopeName(ctx.CurrentFileName, ctx.InputPath);
        OpenScope(scopeName, ctx);
    }
}
