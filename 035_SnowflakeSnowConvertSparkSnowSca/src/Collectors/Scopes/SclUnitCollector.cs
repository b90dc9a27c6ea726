/*
 * Handles a whole Scala compilation unit. Its entry adds the file to the Spark usages inventory
 * and opens no scope. Its exit clears the current package name and closes every package scope that
 * the package collector counted.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclUnitCollector : SclCollectorScopeBase<SclUnit>
    {
        // Register the file in the SparkUsagInventories
        protected override void Collect(SclUnit node, PySclCollectorContext ctx)
        {
            AddSparkUsagesInventoryFileItem(ctx);
        }

        protected override void OpenScope(SclUnit node, IPySclCollectorContext ctx) { }

        protected override void CloseScope(SclUnit node, IPySclCollectorContext ctx)
        {
            ctx.ScalaCurrentPackageName = null;
            // Each close lowers the counter, leaving it at 0 for the next file. A close that
            // throws leaves the loop with the counter unchanged.
            while (ctx.PackageScopesOpened > 0)
            {
                base.CloseScope(node, ctx);
                ctx.PackageScopesOpened--;
            }
        }
    }
}
