/*
 * Captures the source text of each Oracle script unit before conversion so that package splitting
 * can use it later. When the split context carries package body information, the unit is rendered
 * through the package splitter and stored as SourceModifiedNode. The unit itself always passes
 * through unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Script.Ast;
using SnowFlake.Common.Script.Ast;
using SnowFlake.Common.Script;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("OraPackageInputSplit", typeof(IExtensibleAstDelegate))]
public class OraPackageUnitIdentifier : 
    ReplaceAstDelegate<OrasUnit, OrasUnit, OraPackageSplitContext>
{
    private readonly OraPackageSplitter packageSplitter;

    /// <summary>
    /// AllowDefault lets composition succeed with a null splitter when none is exported.
    /// </summary>
    [ImportingConstructor]
    public OraPackageUnitIdentifier(
        [Import(AllowDefault = true)] OraPackageSplitter packageSplitter)
    {
        this.packageSplitter = packageSplitter;
    }

    public override int Priority => 100;

    protected override bool IsApplicable(OrasUnit node, OraPackageSplitContext context)
    {
        return true;
    }

    /// <summary>
    /// Replacing the unit with itself (result = node, return true) keeps the tree intact; the only
    /// effect is the stored rendering.
    /// </summary>
    protected override bool Replace(OrasUnit node, OraPackageSplitContext ctx, out OrasUnit result)
    {
        if(ctx.PackageBodyInformation != null)
            ctx.PackageBodyInformation.SourceModifiedNode = packageSplitter.RenderForSplit(node);
        result = node;
        return true;
    }
}
