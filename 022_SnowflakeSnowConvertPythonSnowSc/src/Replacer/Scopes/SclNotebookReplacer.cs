/*
 * Opens a single scope for each SclNotebook node, named through ScopeHelper from the current file
 * name and input path instead of from the node. It is closed by the base CloseScope.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Scopes;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
[Export("LiteralSql", typeof(IExtensibleAstDelegate))]
public class SclNotebookReplacer : SclReplacerScope<SclNotebook>
{
    protected override void OpenScope(SclNotebook node, IPySclReplacerContext ctx)
    {
        // The name depends only on the file being converted and the input path, not on anything
        // inside the notebook node.
        var name = ScopeHelper.GetNotebookScopeName(ctx.CurrentFileName, ctx.InputPath);
        OpenScope(name, ctx);
    }
}
