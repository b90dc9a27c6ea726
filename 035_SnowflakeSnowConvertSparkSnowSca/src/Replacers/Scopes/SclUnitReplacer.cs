/*
 * Handles compilation units: it opens no scope of its own, and after the unit's children it closes
 * every package scope counted in PackageScopesOpened, because the package replacer leaves its
 * scopes open.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;

/// <summary>
/// Replacer for compilation units; closes the package scopes opened within the unit.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclUnitReplacer : SclReplacerScope<SclUnit>
{
    protected override void OpenScope(SclUnit node, IPySclReplacerContext ctx)
    {
    }

    protected override void CloseScope(SclUnit node, IPySclReplacerContext ctx)
    {
        // For example, package a.b.c leaves the counter at 3, so this loop calls CloseScope three
        // times and ends at 0.
        while (ctx.PackageScopesOpened > 0)
        {
            base.CloseScope(node, ctx);
            // The counter drops only after a close succeeds, so if CloseScope throws, it keeps the
            // remaining count.
            ctx.PackageScopesOpened -= 1;
        }
    }
}
