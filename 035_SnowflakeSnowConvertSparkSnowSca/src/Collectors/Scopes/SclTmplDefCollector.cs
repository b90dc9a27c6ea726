/*
 * Opens a resolver scope for each template definition and pushes its name on the context's class
 * stack. On exit it pops the stack before closing the scope, so the stack follows the templates
 * whose scopes are open.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclTmplDefCollector : SclCollectorScopeBase<SclTmplDef>
    {
        protected override void OpenScope(SclTmplDef node, IPySclCollectorContext ctx)
        {
            var name = node.GetName();
            OpenScope(name, ctx);
            ctx.ClassStack.Push(name);
        }
        protected override void CloseScope(SclTmplDef node, IPySclCollectorContext ctx)
        {
            ctx.ClassStack.Pop();
            base.CloseScope(node, ctx);
        }
    }
}
