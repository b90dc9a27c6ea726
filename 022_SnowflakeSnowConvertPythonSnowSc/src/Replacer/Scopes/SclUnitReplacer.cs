/*
 * Handles the SclUnit that wraps a package. It opens no scope itself, and when the unit finishes
 * it closes every scope SclPackageReplacer opened, using the counter kept on the context.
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
public class SclUnitReplacer : SclReplacerScope<SclUnit>
{
    protected override void OpenScope(SclUnit node, IPySclReplacerContext ctx)
    {
        // Unit its wrapper for package and the scope it's going to be openned by the package.
    }

    /// <summary>
    /// Overrides the close so that the package's scopes are released only when the whole unit is
    /// done.
    /// </summary>
    protected override void CloseScope(SclUnit node, IPySclReplacerContext ctx)
    {
        // Counts down from PackageScopesOpened: after package a.b.c it is 3, so three scopes
        // close, and it ends at 0 for the next unit.
        while (ctx.PackageScopesOpened > 0)
        {
            // Calls base directly because this override is the loop itself. If it throws, the
            // counter is not decremented for that scope.
            base.CloseScope(node, ctx);
            ctx.PackageScopesOpened--;
        }
    }
}
