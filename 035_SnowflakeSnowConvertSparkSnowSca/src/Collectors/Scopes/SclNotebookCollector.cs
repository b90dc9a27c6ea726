/*
 * Opens one resolver scope for a whole Scala notebook, named by ScopeHelper from the current file
 * name and the input path. The base class closes it on exit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclNotebookCollector : SclCollectorScopeBase<SclNotebook>
    {
        protected override void OpenScope(SclNotebook node, IPySclCollectorContext ctx)
        {
            var name = ScopeHelper.GetNotebookScopeName(ctx.CurrentFileName, ctx.InputPath);
            OpenScope(name, ctx);
        }
    }
}
