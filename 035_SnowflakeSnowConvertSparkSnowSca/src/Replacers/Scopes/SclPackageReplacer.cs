using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;

/// <summary>
/// Replacer for packages that opens one scope per segment of the package name.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclPackageReplacer : SclReplacerScope<SclPackage>
{
    /// <summary>
    /// Package `a.b.c` opens three nested scopes, `a`, `b` and `c`, and adds 3 to the counter.
    /// </summary>
    protected override void OpenScope(SclPackage node, IPySclReplacerContext ctx)
    {
        var packageNameSplitList = node.GetName().Split('.');
        foreach (var packageNameSplit in packageNameSplitList)
        {
            OpenScope(packageNameSplit, ctx);
            // The counter tells the unit replacer how many scopes to close, since this replacer
            // closes none.
            ctx.PackageScopesOpened += 1;
        }
    }
    
    protected override void CloseScope(SclPackage node, IPySclReplacerContext ctx)
    {
        // This is handled in the SclUnit replacer
    }
}
