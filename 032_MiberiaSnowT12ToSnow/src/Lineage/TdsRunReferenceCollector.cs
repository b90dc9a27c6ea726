using System.ComponentModel.Composition;
using System.IO;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Lineage;
using SelveDor.Lineage;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow.Lineage;

/// <summary>
/// Lineage collector for <see cref="TdsRun"/> nodes. Classifies each run
/// target against the input file index, stamps the resulting
/// <see cref="TdsRunResolution"/> on the node, records the calling file in
/// the run-chain index, and emits a <see cref="ReferenceInfo"/> row for
/// resolved and missing targets.
/// </summary>
[Export("Lineage", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdsRunReferenceCollector : LineageCollector<TdsRun, LineageContext>
{
    /// <summary>
    /// The lineage element kind used for rows about resolved run targets.
    /// </summary>
    private const ElementKind RunFileReferenceKind = (ElementKind)173;

    private readonly IInputTreeFileIndex fileIndex;
    private readonly IBteqRunChainIndex chainIndex;

    [ImportingConstructor]
    public TdsRunReferenceCollector(
        IInputTreeFileIndex fileIndex,
        IBteqRunChainIndex chainIndex)
    {
        this.fileIndex = fileIndex;
        this.chainIndex = chainIndex;
    }

    public override int Priority => 10;

    /// <summary>
    /// Every run is stamped, whatever its kind, so that TdsRunRefinement can refine it later; rows
    /// are emitted only for Resolved and MissingFile.
    /// </summary>
    protected override void EnterNode(TdsRun node, LineageContext ctx)
    {
        var resolution = TdsRunResolver.Classify(node, fileIndex);
        node.SetTdsRunResolution(ctx.ItemInstance, resolution);

        // The file name alone, without its directory, is recorded as a caller, so it matches the
        // basename that ApplyChain looks up.
        if (!string.IsNullOrEmpty(ctx.File))
        {
            chainIndex.RecordRunCaller(Path.GetFileName(ctx.File));
        }

        switch (resolution.Kind)
        {
            case TdsRunResolutionKind.Resolved:
                EmitRow(node, ctx, resolution.Basename, RunFileReferenceKind);
                break;
            case TdsRunResolutionKind.MissingFile:
                // Missing targets go to MissingObjects (null type).
                EmitRow(node, ctx, resolution.Basename, type: null);
                break;
            // Other kinds: stamp only, no row.
        }
    }

    private void EmitRow(TdsRun node, LineageContext ctx,
        string basename, ElementKind? type)
    {
        // The line is -1 when the node has no location; otherwise it is offset by ctx.LineOffset.
        int line = node.GetLocation(ctx.Locator, out Location loc)
            ? ctx.LineOffset + loc.Line
            : -1;

        // Repo-relative path of the target, or the basename when the index
        // has no entry for it.
        var repoPath = fileIndex.GetRelativePath(basename) ?? basename;

        var info = new ReferenceInfo(
            line:             line,
            name:             basename,
            relationKind:     ctx.Tracker.RelationType,
            schema:           null,
            database:         null,
            fullObjectName:   repoPath,
            type:             type);

        // A typed row goes to ObjectReferences and an untyped one to MissingObjects; either list
        // may be null, and then the row is dropped.
        if (type.HasValue)
        {
            ctx.Tracker.ObjectReferences?.Add(info);
        }
        else
        {
            ctx.Tracker.MissingObjects?.Add(info);
        }
    }
}
