/*
 * Turns a dotted package name into a chain of nested scopes, one per segment. It counts them on
 * the context so that SclUnitReplacer can close them all when the enclosing unit finishes.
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
public class SclPackageReplacer : SclReplacerScope<SclPackage>
{
    protected override void OpenScope(SclPackage node, IPySclReplacerContext ctx)
    {
        var name = node.GetName();
        // For example, a.b.c opens scope a, then b, then c, and adds 3 to PackageScopesOpened.
        var scopesName = name.Split(".");
        foreach (var scopeName in scopesName)
        {
            OpenScope(scopeName, ctx);
            // The counter rises only after a segment opens, so a throw leaves it matching the
            // scopes actually opened.
            ctx.PackageScopesOpened++;
        }
    }

    /// <summary>
    /// Left empty on purpose: the package's scopes are closed by the unit, and closing them here
    /// too would pop them twice.
    /// </summary>
    protected override void CloseScope(SclPackage node, IPySclReplacerContext ctx)
    {
    }
}
