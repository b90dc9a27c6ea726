/*
 * Rewrites a dynamic SQL block node into one SQL expression by pretty-printing each branch,
 * handing the text to DynamicSqlBlockAssembler, and merging the entries it resolves into a
 * back-propagation table. That table and its expected ids are kept as decorations on an anchor
 * node, so blocks that share an anchor add to the same table. Warnings (EWIs) found in each branch
 * are grouped by the assembler's outer wrap id, deduplicated, and attached to the matching
 * back-propagated statements. Branches whose statements are all commented out get a line-comment
 * marker on their entries, and the result is flagged as all or some branches commented out. The
 * context's dynamic SQL scope is entered before the node's children are visited and exited after
 * them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common.DynamicSql.Replacers;

/// <summary>
/// Resolves a <see cref="SqlDynamicSqlBlockExpr"/> standalone, using its <c>Branches</c>.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class DynamicSqlBlockReplacer : BaseReplaceAstDelegate<SqlDynamicSqlBlockExpr, SqlExpr, ToSnowContext>
{
    public const string NoOpStatement = "SELECT NULL";

    /// <summary>
    /// Imported with AllowDefault, so it may be null; in that case no name transform is passed to
    /// the assembler.
    /// </summary>
    public readonly IProcedureVariableTransformationProvider VariableTransformationProvider;
    /// <summary>
    /// May be null; then PenalizeSetsForInlineEwis penalizes for any inline EWI instead of only for
    /// those the service reports as errors.
    /// </summary>
    public readonly IEwiInformationService EwiInformation;

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// Hook read by IsBranchFullyCommented. When true, a statement with no parsed stat or with an
    /// error node makes the branch count as executable. With the default false, a missing stat does
    /// not stop the branch from counting as commented.
    /// </summary>
    protected virtual bool ErrorRecoveredBranchIsExecutable => false;

    /// <summary>
    /// With the default false, no statement is a no-op, so allNoOp is never true and no branch gets
    /// the SELECT NULL suffix.
    /// </summary>
    protected virtual bool IsNoOpStatement(Zenletia.Common.AST.ICompound statement, ToSnowContext ctx) => false;

    /// <summary>
    /// Filter applied to fallback EWIs after those delivered inline have been removed; the default
    /// keeps every one.
    /// </summary>
    protected virtual bool IncludeBranchEwiFallback(Miberia.Snow.Assessment.Models.Ewi ewi) => true;

    [ImportingConstructor]
    public DynamicSqlBlockReplacer(
        [Import(typeof(IProcedureVariableTransformationProvider), AllowDefault = true)]
         IProcedureVariableTransformationProvider variableTransformationProvider,
        [Import(typeof(IEwiInformationService), AllowDefault = true)]
         IEwiInformationService ewiInformation)
    {
        VariableTransformationProvider = variableTransformationProvider;
        EwiInformation = ewiInformation;
    }

    /// <summary>
    /// Blocks with a null or empty Branches list are not replaced.
    /// </summary>
    protected override bool IsApplicable(SqlDynamicSqlBlockExpr node, ToSnowContext context)
        => node.Branches != null && node.Branches.Count > 0;

    /// <summary>
    /// Must pair with ExitDynamicSqlBlock in AfterChildren so that the context is in dynamic SQL
    /// mode only while this block's children are visited.
    /// </summary>
    protected override void BeforeChildren(SqlDynamicSqlBlockExpr node, ToSnowContext ctx)
    {
        ctx.EnterDynamicSqlBlock();
    }

    protected override void AfterChildren(SqlDynamicSqlBlockExpr node, ToSnowContext ctx)
    {
        ctx.ExitDynamicSqlBlock();
    }

    /// <summary>
    /// Always returns true. The result is the primary assembler's original argument, or an empty
    /// string literal when no branch could be printed.
    /// </summary>
    protected override bool Replace(SqlDynamicSqlBlockExpr node, ToSnowContext ctx, out SqlExpr result)
    {
        if (ctx.OriginalNode is Zenletia.Common.AST.ICompound originalCompound)
        {
            // The original compound's dynamic SQL markers are recorded as consumed by this
            // replacement.
            Decorations.SetDynamicSqlMarkersConsumed(originalCompound, ctx.ItemInstance);
        }

        // The table and expected ids are read from the anchor's existing decorations when present,
        // so earlier blocks under the same root add to one table.
        var anchor = GetTableAnchor(ctx);
        var backPropTable = GetOrCreateBackPropTable(ctx, anchor);
        var expectedIds = GetOrCreateExpectedIds(ctx, anchor);
        // Filled by ComputeResolvedEntries; any id left in it makes the result flagged as having
        // malformed markers.
        var missingIds = new HashSet<int>();
        System.Func<string, string>? transformName = VariableTransformationProvider is { } provider
            ? provider.TransformName
            : null;

        DynamicSqlBlockAssembler? primary = null;
        bool anyMarkersSalvaged = false;
        bool anyBranchFailed = false;
        var ewisByWrapId = new Dictionary<int, List<Miberia.Snow.Assessment.Models.Ewi>>();
        // Original branches are paired with transformed ones by index; transformed branches past
        // the original count get a null original.
        var originalBlock = ctx.OriginalNode as SqlDynamicSqlBlockExpr;
        int originalBranchCount = originalBlock != null ? originalBlock.Branches.Count : 0;
        bool anyOriginalBranch = false;
        bool someBranchesCommented = false;
        bool sourceTextResolved = false;
        // Starts true only when there are branches and is ANDed with each branch's result, so one
        // branch that is executable or fails clears it.
        bool allBranchesCommented = node.Branches.Count > 0;
        var noOpIds = new List<int>();

        for (int index = 0; index < node.Branches.Count; index++)
        {
            var branch = node.Branches[index];
            var originalBranch = index < originalBranchCount ? originalBlock!.Branches[index] : null;
            // Snapshot of the keys before this branch, used to find the ids this branch added.
            var keysBeforeBranch = new HashSet<int>(backPropTable.Keys);
            var branchEwis = new List<Miberia.Snow.Assessment.Models.Ewi>();
            if (originalBranch != null)
            {
                // EWIs are collected from both the original and the transformed subtree into one
                // list per branch.
                HarvestEwisFromSubtree(originalBranch, ctx.ItemInstance, branchEwis);
            }

            HarvestEwisFromSubtree(branch, ctx.ItemInstance, branchEwis);

            string branchText;
            try
            {
                // A NullReferenceException while printing skips the branch, marks the block as
                // having a failed branch, and rules out all-commented.
                branchText = PrettyPrintBranchForReconstruction(branch, ctx);
            }
            catch (System.NullReferenceException)
            {
                anyBranchFailed = true;
                allBranchesCommented = false;
                continue;
            }

            var assembler = DynamicSqlBlockAssembler.From(branchText, transformName, name => BuildMarkerOperand(name, ctx));
            anyMarkersSalvaged |= assembler.HasSalvagedMarkers;
            // The table is replaced by the returned dictionary, so later branches and the final
            // write-back use the merged entries.
            backPropTable = assembler.ComputeResolvedEntries(backPropTable, expectedIds, missingIds);
            // The first branch that prints becomes primary; its original argument becomes the
            // result.
            primary ??= assembler;

            if (branchEwis.Count > 0)
            {
                // Branches without an outer wrap id are grouped under key 0.
                int wrapId = assembler.GetOuterWrapId().GetValueOrDefault();
                if (!ewisByWrapId.TryGetValue(wrapId, out var wrapEwis))
                {
                    wrapEwis = new List<Miberia.Snow.Assessment.Models.Ewi>();
                    ewisByWrapId[wrapId] = wrapEwis;
                }

                wrapEwis.AddRange(branchEwis);
            }

            sourceTextResolved |= HasResolvedSourceText(backPropTable, keysBeforeBranch);
            bool allNoOp = false;
            // A branch with no original counts as not commented, which clears
            // allBranchesCommented.
            bool branchCommented = originalBranch != null && IsBranchFullyCommented(originalBranch, ctx, out allNoOp);
            anyOriginalBranch |= originalBranch != null;
            allBranchesCommented &= branchCommented;

            var markedIds = new List<int>();
            bool allMarked = true;
            // Only ids this branch added are marked, so entries from earlier branches or blocks
            // are not commented twice.
            if (branchCommented && assembler.GetBareVarName() != null)
            {
                foreach (int id in assembler.GetWholeStatementIds())
                {
                    if (!keysBeforeBranch.Contains(id) && backPropTable.TryGetValue(id, out var entry))
                    {
                        // For a literal whose text is 'SELECT 1' this gives a new literal with
                        // content --SELECT 1. For a concatenation, only the leftmost literal gets
                        // the marker.
                        var marked = PrependLineCommentMarker(entry);
                        backPropTable[id] = marked;
                        // A changed literal counts as marked. An unchanged entry or a
                        // concatenation clears allMarked, so the branch cannot use the no-op path.
                        if (marked is SqlLiteralExpr && !ReferenceEquals(marked, entry))
                        {
                            markedIds.Add(id);
                        }
                        else
                        {
                            allMarked = false;
                        }
                    }
                }
            }

            // The no-op path needs a commented branch, only no-op statements, only literal entries
            // that were successfully marked, and at least one of them. Any other commented branch
            // counts toward someBranchesCommented.
            if (branchCommented && allNoOp && allMarked && markedIds.Count > 0)
            {
                noOpIds.AddRange(markedIds);
            }
            else
            {
                someBranchesCommented |= branchCommented;
            }
        }

        // When at least one branch is not commented, each no-op entry gets a SELECT NULL line
        // after its commented text. When every branch is commented, the entries stay as they are.
        if (!allBranchesCommented)
        {
            foreach (int id in noOpIds)
            {
                if (backPropTable.TryGetValue(id, out var entry) && entry is SqlLiteralExpr literal)
                {
                    backPropTable[id] = AppendNoOpStatement(literal);
                }
            }
        }

        // Without an anchor the table and ids built here are not stored anywhere.
        if (anchor != null)
        {
            Decorations.SetBackPropTable(anchor, ctx.ItemInstance, backPropTable);
            Decorations.SetExpectedBackPropIds(anchor, ctx.ItemInstance, expectedIds);
        }

        result = primary?.ComputeOriginalArg() ?? Sql.LiteralExpr(Sql.NlString(string.Empty));

        // With exactly one branch, the branch and the block's bind positions are carried over to
        // the result.
        if (node.Branches.Count == 1 && result != null)
        {
            Decorations.SetResolvedDynamicSqlBranch(result, ctx.ItemInstance, node.Branches[0]);
            Decorations.SetDynamicSqlBindPositions(result, ctx.ItemInstance, Decorations.GetDynamicSqlBindPositions(node, ctx.ItemInstance));
        }

        // The result is flagged when markers were salvaged or a branch failed and
        // ReconstructionBypassesMarkers does not clear that, or whenever an expected id was never
        // resolved.
        if (((anyMarkersSalvaged || anyBranchFailed) && !ReconstructionBypassesMarkers(primary, anyBranchFailed, ctx))
            || missingIds.Count > 0)
        {
            if (result != null)
            {
                Decorations.SetHasMalformedMarkers(result, ctx.ItemInstance);
            }
        }

        // EWIs are stored and attached only when there is an anchor to hold them.
        if (anchor != null && ewisByWrapId.Count > 0)
        {
            var dedupedById = new Dictionary<int, List<Miberia.Snow.Assessment.Models.Ewi>>();
            var allEwis = new List<Miberia.Snow.Assessment.Models.Ewi>();
            foreach (var (wrapId, ewis) in ewisByWrapId)
            {
                // Wrap ids whose list is empty after deduplication are dropped.
                var deduped = DedupeEwis(ewis).ToList();
                if (deduped.Count > 0)
                {
                    dedupedById[wrapId] = deduped;
                    allEwis.AddRange(deduped);
                }
            }

            if (dedupedById.Count > 0)
            {
                Decorations.SetPreservedBranchEwisById(anchor, ctx.ItemInstance, dedupedById);
                AttachEwisToSetsByBackPropId(dedupedById, ctx.ItemInstance);
                PenalizeSetsForInlineEwis(dedupedById, ctx);
            }

            if (allEwis.Count > 0 && result != null)
            {
                // The fallback keeps EWIs that were not delivered inline and that pass
                // IncludeBranchEwiFallback; it goes on the result so they are not lost.
                var fallback = allEwis
                    .Where(ewi => !EmbeddedSqlEwiHarvester.WasDeliveredInline(ctx.ItemInstance, ewi))
                    .Where(IncludeBranchEwiFallback)
                    .ToList();
                if (fallback.Count > 0)
                {
                    Decorations.SetPreservedBranchEwisFallback(result, ctx.ItemInstance, fallback);
                }
            }
        }

        // The commented and resolved flags are set only when a branch printed and at least one
        // branch had an original.
        if (primary != null && result != null && anyOriginalBranch)
        {
            // All-commented takes precedence; some-commented is set only when not every branch is
            // commented.
            if (allBranchesCommented)
            {
                Decorations.SetAllBranchesCommentedOut(result, ctx.ItemInstance);
            }
            else if (someBranchesCommented)
            {
                Decorations.SetSomeBranchesCommentedOut(result, ctx.ItemInstance);
            }

            if (sourceTextResolved)
            {
                Decorations.SetDynamicSqlSourceTextResolved(result, ctx.ItemInstance);
            }
        }

        return true;
    }

    /// <summary>
    /// True when the branch added at least one key that was not present before it.
    /// </summary>
    private static bool HasResolvedSourceText(
        IReadOnlyDictionary<int, SqlExpr> resolvedEntries,
        IReadOnlySet<int> keysBeforeBranch)
        => resolvedEntries.Keys.Any(key => !keysBeforeBranch.Contains(key));

    /// <summary>
    /// Returns the same instance when nothing could be marked; callers compare references to detect
    /// this.
    /// </summary>
    private static SqlExpr PrependLineCommentMarker(SqlExpr expr)
    {
        if (expr is SqlLiteralExpr lit)
        {
            var marked = PrependToLiteral(lit);
            return marked ?? expr;
        }

        if (expr is SqlConcatenation cat)
        {
            // Recurses into the left operand only, so the marker lands at the start of the
            // concatenated text.
            var newLeft = PrependLineCommentMarker(cat.Left);
            if (newLeft == cat.Left)
            {
                return expr;
            }

            return Sql.Concatenation(
                left: newLeft,
                right: cat.Right);
        }

        return expr;
    }

    /// <summary>
    /// Text must be wrapped in single quotes; for 'a' the content a becomes a followed by a newline
    /// and SELECT NULL. Any other text returns the literal unchanged.
    /// </summary>
    private static SqlExpr AppendNoOpStatement(SqlLiteralExpr lit)
    {
        var text = lit.Literal.Text;
        if (text.Length < 2 || text[0] != '\'' || text[text.Length - 1] != '\'')
        {
            return lit;
        }

        var content = text[1..^1];
        return Sql.LiteralExpr(Sql.NlString(content + "\nSELECT NULL"));
    }
    /// <summary>
    /// Returns null for text that is not single-quoted, so PrependLineCommentMarker keeps the
    /// original expression.
    /// </summary>
    private static SqlExpr? PrependToLiteral(SqlLiteralExpr lit)
    {
        var text = lit.Literal.Text;
        if (text.Length < 2 || text[0] != '\'' || text[text.Length - 1] != '\'')
        {
            return null;
        }
        var content = text.Substring(1, text.Length - 2);

        return Sql.LiteralExpr(Sql.NlString($"--{content}"));
    }

    /// <summary>
    /// Depth-first walk that stops at the first statement found to be executable. Children of a
    /// terminated statement are not visited. A branch with no statements counts neither as
    /// commented nor as all no-op.
    /// </summary>
    private bool IsBranchFullyCommented(Zenletia.Common.AST.ICompound branch, ToSnowContext ctx, out bool allNoOp)
    {
        bool foundAnyStat = false;
        bool allCommented = true;
        bool everyStatementNoOp = true;

        void Walk(Zenletia.Common.AST.ICompound node)
        {
            if (!allCommented)
            {
                return;
            }

            if (node is IScriptStatWithTermination termNode)
            {
                foundAnyStat = true;

                var stat = termNode.GetStat();
                if (stat == null)
                {
                    // A missing stat clears the no-op result. It makes the branch executable only
                    // when the hook allows it; otherwise the walk carries on with the next
                    // sibling.
                    everyStatementNoOp = false;
                    if (ErrorRecoveredBranchIsExecutable)
                    {
                        allCommented = false;
                    }
                    return;
                }

                if (ErrorRecoveredBranchIsExecutable && (node.IsError || stat.IsError))
                {
                    allCommented = false;
                    return;
                }

                // A comment marker on either the terminated wrapper or its inner statement is
                // enough.
                if (!IsCommentedAnywhere(termNode, ctx)
                    && !IsCommentedAnywhere(stat, ctx))
                {
                    allCommented = false;
                    return;
                }

                // Runs only for commented statements; one statement that is not a no-op makes the
                // whole branch not a no-op.
                everyStatementNoOp &= IsNoOpStatement(stat, ctx);
                return;
            }

            foreach (var child in node.Children())
            {
                if (child is Zenletia.Common.AST.ICompound childCompound)
                {
                    Walk(childCompound);
                    if (!allCommented)
                    {
                        return;
                    }
                }
            }
        }

        Walk(branch);
        allNoOp = foundAnyStat && allCommented && everyStatementNoOp;
        return foundAnyStat && allCommented;
    }

    /// <summary>
    /// Checks decorations on the current item instance first, then on the source builder's instance
    /// when there is one.
    /// </summary>
    private static bool IsCommentedAnywhere(Zenletia.Common.AST.ICompound node, ToSnowContext ctx)
    {
        if (Decorations.HasCommentOutMarker(node, ctx.ItemInstance)
            || Decorations.IsCommented(node, ctx.ItemInstance))
        {
            return true;
        }

        var builderInstance = ctx.CurrentItem.SourceBuilder;
        if (builderInstance != null
            && (Decorations.HasCommentOutMarker(node, builderInstance)
                || Decorations.IsCommented(node, builderInstance)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the anchor's stored dictionary when present, so later writes go to that same table;
    /// otherwise it returns a new table that only the caller sees.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, SqlExpr> GetOrCreateBackPropTable(
        ToSnowContext ctx, Zenletia.Common.AST.ICompound? anchor)
    {
        if (anchor == null)
        {
            return new();
        }

        var table = Decorations.GetBackPropTable(anchor, ctx.ItemInstance);
        if (table != null)
        {
            return table;
        }

        return new();
    }

    private static System.Collections.Generic.HashSet<int> GetOrCreateExpectedIds(
        ToSnowContext ctx, Zenletia.Common.AST.ICompound? anchor)
    {
        if (anchor == null)
        {
            return new();
        }

        return Decorations.GetExpectedBackPropIds(anchor, ctx.ItemInstance)
               ?? new System.Collections.Generic.HashSet<int>();
    }

    /// <summary>
    /// The root of the source builder's origin is preferred; otherwise the original node is used if
    /// it is a compound.
    /// </summary>
    private static Zenletia.Common.AST.ICompound? GetTableAnchor(ToSnowContext ctx)
    {
        var origin = ctx.CurrentItem.SourceBuilder?.Origin?.Root;
        if (origin != null)
        {
            return origin;
        }

        var originalNode = ctx.OriginalNode;
        return originalNode as Zenletia.Common.AST.ICompound;
    }

    /// <summary>
    /// Returns true only when no branch failed, the primary has a bare variable name, and its outer
    /// wrap id maps to a back-prop node that the dynamic SQL analyzer did not absorb.
    /// </summary>
    private static bool ReconstructionBypassesMarkers(
        DynamicSqlBlockAssembler? primary, bool anyBranchFailed, ToSnowContext ctx)
    {
        if (anyBranchFailed || primary == null || primary.GetBareVarName() == null)
        {
            return false;
        }

        if (primary.GetOuterWrapId() is int outerWrapId
            && Decorations.TryGetBackPropNode(ctx.ItemInstance, outerWrapId, out var outerWrapNode)
            && outerWrapNode != null)
        {
            return !Decorations.IsAbsorbedByDynamicSqlAnalyzer(outerWrapNode, ctx.ItemInstance);
        }

        return false;
    }

    /// <summary>
    /// Default returns null for every marker name; the value is passed to the assembler as its
    /// marker-operand callback.
    /// </summary>
    protected virtual SqlExpr? BuildMarkerOperand(string markerName, ToSnowContext ctx)
    {
        return null;
    }

    /// <summary>
    /// Overridable printing of a branch; an exception other than NullReferenceException thrown here
    /// is not caught by Replace.
    /// </summary>
    protected virtual string PrettyPrintBranchForReconstruction(Zenletia.Common.AST.ICompound branch, ToSnowContext ctx)
    {
        return CommonUtils.PrettyPrint(branch, ctx.CurrentFileLocator, true, false, ctx.ItemInstance);
    }

    private static void AttachEwisToSetsByBackPropId(
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Miberia.Snow.Assessment.Models.Ewi>> ewisById,
        IDecorable instance)
    {
        // Ids with no back-prop node are skipped, so their EWIs stay only in the preserved
        // decorations and the fallback.
        foreach (var (id, ewis) in ewisById)
        {
            if (!Decorations.TryGetBackPropNode(instance, id, out var setStat) || setStat == null)
            {
                continue;
            }

            foreach (var ewi in ewis)
            {
                AssessmentDecorations.SetDecorationEwi(setStat, instance, ewi);
            }
        }
    }

    private static void HarvestEwisFromSubtree(Zenletia.Common.AST.ICompound branch, IDecorable instance,
        System.Collections.Generic.List<Miberia.Snow.Assessment.Models.Ewi> sink)
        => EmbeddedSqlEwiHarvester.Harvest(branch, instance, sink);

    private static System.Collections.Generic.IEnumerable<Miberia.Snow.Assessment.Models.Ewi> DedupeEwis(
        System.Collections.Generic.List<Miberia.Snow.Assessment.Models.Ewi> harvested)
        => EmbeddedSqlEwiHarvester.Dedupe(harvested);

    private void PenalizeSetsForInlineEwis(
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Miberia.Snow.Assessment.Models.Ewi>> ewisById,
        ToSnowContext ctx)
    {
        foreach (var (id, ewis) in ewisById)
        {
            var inlineErrors = ewis.Where(ewi => EmbeddedSqlEwiHarvester.WasDeliveredInline(ctx.ItemInstance, ewi)).ToList();
            if (inlineErrors.Count == 0)
            {
                continue;
            }

            // With the service available, a set statement is penalized only when at least one
            // inline EWI is an error; without it, any inline EWI is enough.
            if (EwiInformation is { } info
                && !inlineErrors.Any(ewi => info.IsError(ewi.IssueName)))
            {
                continue;
            }

            if (Decorations.TryGetBackPropStatement(ctx.ItemInstance, id, out var setStat)
                && setStat is not null)
            {
                // The matching set statement is marked as migrated with warnings.
                setStat.MarkTransformation(ctx, AssessmentStatus.MigratedWithWarnings);
            }
        }
    }
}
