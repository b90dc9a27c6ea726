/*
 * After conversion, takes top-level statements that carry a split-candidate decoration out of the
 * converted unit and hands each one to the package splitter under its source name. Statements
 * without the decoration, or any statement when no splitter was composed, are left alone.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("AfterConversion", typeof(IExtensibleAstDelegate))]
public class OraSplitterReplacer :
    ReplaceAstDelegate<IScriptStatWithTermination, IScriptStatWithTermination, AfterConversionContext>
{
    readonly OraPackageSplitter packageSplitter;

    [ImportingConstructor]
    public OraSplitterReplacer(
        [Import(AllowDefault = true)] OraPackageSplitter packageSplitter)
    {
        this.packageSplitter = packageSplitter;
    }

    /// <summary>
    /// Priority 0 orders this delegate relative to others in the "AfterConversion" set. The
    /// package-unit identifier uses 100.
    /// </summary>
    public override int Priority => 0;

    protected override bool IsApplicable(IScriptStatWithTermination node, AfterConversionContext context)
    {
        // -1 means "no split decoration". The null check on the splitter covers the AllowDefault
        // import.
        return packageSplitter != null && node.GetStat() is ISqlTopLevelStatement statement && 
            Decorations.GetSplitObjectCandidateDecoration(statement, context.ItemInstance) != -1;
    }

    protected override bool Replace(IScriptStatWithTermination node, AfterConversionContext ctx, out IScriptStatWithTermination result)
    {
        // The cast is safe because IsApplicable already matched ISqlTopLevelStatement.
        int type = Decorations.GetSplitObjectCandidateDecoration((ISqlTopLevelStatement)node.GetStat(), ctx.ItemInstance);
        packageSplitter.AddPackageItemTransformation(ctx.SourceName, type, node);
        // The replacement is null, and returning true reports that a replacement was made.
        result = null;
        return true;
    }
}
