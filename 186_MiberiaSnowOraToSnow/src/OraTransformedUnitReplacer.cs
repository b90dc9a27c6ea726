/*
 * After conversion, records the rendered text of each converted unit whose source the splitter
 * knows as a package file. The text is stored in that package's Converted field, and the unit is
 * returned unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("AfterConversion", typeof(IExtensibleAstDelegate))]
public class OraTransformedUnitReplacer :
    ReplaceAstDelegate<IScriptUnit, IScriptUnit, AfterConversionContext>
{
    readonly OraPackageSplitter packageSplitter;

    [ImportingConstructor]
    public OraTransformedUnitReplacer(
        [Import(AllowDefault = true)] OraPackageSplitter packageSplitter)
    {
        this.packageSplitter = packageSplitter;
    }

    public override int Priority => 0;

    protected override bool IsApplicable(IScriptUnit node, AfterConversionContext context)
    {
        // Unlike OraSplitterReplacer, this test does not check the splitter for null.
        return packageSplitter.IsPackageFile(context.SourceName);
    }

    protected override bool Replace(IScriptUnit node, AfterConversionContext ctx, out IScriptUnit result)
    {
        // Relies on GetPackageInformation returning an object for any source name that
        // IsPackageFile accepted.
        packageSplitter.GetPackageInformation(ctx.SourceName).Converted = packageSplitter.RenderForSplit(node);
        result = node;
        return true;
    }
}
