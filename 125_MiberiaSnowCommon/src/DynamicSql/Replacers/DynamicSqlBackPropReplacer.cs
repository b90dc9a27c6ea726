/*
 * Replaces a SQL expression that carries a back-propagation id with the converted SQL stored under
 * that id in a table on the origin root, and marks the result as back-propagated. When the table
 * lacks the id and the id is one the root expects, it reports an EWI once per id, choosing the
 * issue and the origin node, and returns the node unchanged. To attribute the EWI, it walks the
 * node's parents bottom-up and asks which top-level code units own each level, either by node
 * reference or by code unit id. Levels with ambiguous claims are skipped, and package bodies are
 * preferred over units that share their id. The owning units are pushed onto an empty code unit
 * hierarchy only while the EWI is added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.Contexts;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.DynamicSql.Replacers
{
    /// <summary>
    /// Back-propagates converted statement SQL onto the literal argument of a <c>DynamicSql("id", …)</c>
    /// call. The literal's back-propagation id is matched against the table recorded on the origin
    /// root, and the matching converted SQL is written in place. When an expected id has no
    /// converted SQL, a single EWI is reported for it.
    /// </summary>
    [Export("DynamicSqlBackPropContract", typeof(IExtensibleAstDelegate))]
    public class DynamicSqlBackPropReplacer : SingleReplaceAstDelegate<SqlExpr, SqlExpr, DynamicSqlBackPropContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// A node qualifies only when it has a back-propagation id and the origin root has a table;
        /// NewNode reads both again itself.
        /// </summary>
        protected override bool IsApplicable(SqlExpr node, DynamicSqlBackPropContext context)
        {
            if (!Decorations.HasBackPropId(node, context.ItemInstance)) return false;
            return GetBackPropTable(context) != null;
        }

        protected override SqlExpr NewNode(SqlExpr node, DynamicSqlBackPropContext ctx)
        {
            var table = GetBackPropTable(ctx);
            if (table == null) return node;
            var id = Decorations.GetBackPropId(node, ctx.ItemInstance);
            // On a hit the converted expression becomes the replacement node, so the original
            // argument is dropped from the tree.
            if (table.TryGetValue(id, out var converted))
            {
                // This may hand back the original literal instead, and the back-propagated mark is
                // then set on that original.
                converted = ReconcileSpuriousStringWrap(node, converted);
                Decorations.SetIsBackPropagated(converted, ctx.ItemInstance);
                return converted;
            }
            // Report a missed expected id once per id, and only when an EWI context is available.
            if (IsExpectedId(ctx, id) && ctx.ReportedBackPropFailedIds.Add(id) && ctx.EwiContext != null)
            {
                var ewiIssue = IssueName.DynamicContentNotTransformed;
                var ewiArguments = Array.Empty<string>();
                // A branch-cap collapsed id takes precedence over any provider diagnostic. Without
                // either, the generic issue is reported with no arguments.
                if (Decorations.IsBranchCapCollapsedId(ctx.ItemInstance, id))
                    ewiIssue = IssueName.DynamicContentNotTransformedBranchLimit;
                else if (ctx.EwiContext is IDynamicSqlBackPropFailureDiagnosticProvider dx
                         && dx.TryGetDynamicSqlBackPropFailureDiagnostic(node, out var diagIssue, out var diagArgs))
                {
                    ewiIssue = diagIssue;
                    ewiArguments = diagArgs;
                }
                // The EWI origin defaults to the node itself and is swapped for its origin
                // counterpart only when a locator token exists and a counterpart is found.
                var ewiOrigin = (ICompound)node;
                if (ctx.LocatorToken is { } token)
                {
                    var ewiOriginCounterpart = OriginNodeLocator.FindOriginCounterpart(node, ctx.CurrentItem.SourceBuilder, token);
                    if (ewiOriginCounterpart != null) ewiOrigin = ewiOriginCounterpart;
                }
                EmitOwnedBackPropEwi(node, ewiOrigin, ctx, ewiIssue, ewiArguments);
            }
            return node;
        }

        /// <summary>
        /// Registers a conversion-time EWI on <paramref name="node"/> attributed to the code unit that
        /// lexically contains it. When the code unit hierarchy is empty, the owning code units are
        /// pushed onto it for the duration of the registration.
        /// </summary>
        private void EmitOwnedBackPropEwi(SqlExpr node, ICompound originForEwi, DynamicSqlBackPropContext ctx, IssueName issue, string[] arguments)
        {
            var extnCtx = ctx.EwiContext;
            if (extnCtx == null) return;
            var hierarchy = extnCtx.CodeUnitInformationHierarchy;
            var pushedCount = 0;
            // Only synthesize hierarchy entries when the hierarchy has none; otherwise the
            // existing entries are used as they are.
            var shouldSynthesizeFromAstParent = !hierarchy.HasCodeUnits();
            if (shouldSynthesizeFromAstParent)
            {
                var owning = FindOwningCodeUnits(ctx);
                // Owners are pushed in reverse, so owning[0], the owner found nearest the node, is
                // pushed last.
                for (int i = owning.Count - 1; i >= 0; i--)
                {
                    hierarchy.Push(owning[i]);
                    pushedCount++;
                }
            }
            // The finally pops exactly as many entries as were pushed, so the hierarchy is
            // restored even if adding the decoration throws.
            try
            {
                EwiProcessor.AddEwiDecoration(node, originForEwi, extnCtx, issue, CommentPos.Above, arguments);
            }
            finally
            {
                for (int i = 0; i < pushedCount; i++)
                    hierarchy.Pop();
            }
        }

        /// <summary>
        /// Walks the parent chain of the current node and returns the top-level code units that
        /// own a node on that path, preferring a package body over units that share its id.
        /// </summary>
        private static List<CodeUnitInformation> FindOwningCodeUnits(DynamicSqlBackPropContext ctx)
        {
            var owners = new List<CodeUnitInformation>();
            var extnCtx = ctx.EwiContext;
            if (extnCtx == null) return owners;
            var toplevels = extnCtx.TopLevelsInformation.Values;
            var units = new List<CodeUnitInformation>();
            foreach (var v in toplevels)
                if (v is CodeUnitInformation m) units.Add(m);
            // Parents are listed bottom-up (immediate parent first).
            var parents = new List<ICompound>();
            foreach (var p in ctx.GetParents()) parents.Add(p);
            // A reference claim (the parent is one of the unit's nodes) is checked before an id
            // claim, so a unit makes at most one claim per parent.
            var ownerIndexes = CollectOwningUnitIndexes(parents.Count, units.Count, (parentIndex, unitIndex) =>
            {
                var info = units[unitIndex];
                if (ReferenceOwns(info, parents[parentIndex]))
                    return new BackPropUnitClaim(BackPropNodeClaim.Reference, info.Id);
                if (IdOwns(info, parents[parentIndex], ctx.ItemInstance))
                    return new BackPropUnitClaim(BackPropNodeClaim.Id, info.Id);
                return new BackPropUnitClaim(BackPropNodeClaim.None, null);
            });
            foreach (var ownerIndex in ownerIndexes)
                owners.Add(units[ownerIndex]);
            return PreferPackageBody(owners);
        }

        /// <summary>
        /// A unit is dropped only when a package body among the owners has the same id, compared
        /// case-insensitively. For example, a specification and a body both with id p1 reduce to
        /// the body alone, while owners with no body pass through unchanged.
        /// </summary>
        private static List<CodeUnitInformation> PreferPackageBody(List<CodeUnitInformation> owners)
        {
            var preferred = new List<CodeUnitInformation>();
            foreach (var owner in owners)
                if (IsPackageBody(owner) || !SharesIdWithPackageBody(owner, owners))
                    preferred.Add(owner);
            return preferred;
        }

        private static bool SharesIdWithPackageBody(CodeUnitInformation owner, List<CodeUnitInformation> owners)
        {
            foreach (var other in owners)
                if (IsPackageBody(other) && string.Equals(other.Id, owner.Id, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// A null category counts as not a body.
        /// </summary>
        private static bool IsPackageBody(CodeUnitInformation unit)
            => unit.CodeUnitCategory?.Contains("BODY", StringComparison.OrdinalIgnoreCase) ?? false;

        internal enum BackPropNodeClaim
        {
            None,
            Reference,
            Id,
        }

        internal readonly record struct BackPropUnitClaim(BackPropNodeClaim Kind, string Key);

        /// <summary>
        /// Each parent level is judged on its own. Exactly one reference claim picks that unit. Two
        /// or more reference claims, or no reference claim and two or more distinct ids, make the
        /// level ambiguous, and it adds nothing. A single id adds every unit in its bucket. For
        /// example, units 2 and 5 both claiming id "pkg" add both, but "a" and "b" add neither.
        /// Results keep first-found order without duplicates.
        /// </summary>
        internal static List<int> CollectOwningUnitIndexes(int parentCount, int unitCount, Func<int, int, BackPropUnitClaim> claim)
        {
            var owners = new List<int>();
            for (int parentIndex = 0; parentIndex < parentCount; parentIndex++)
            {
                var referenceOwners = new List<int>();
                var idOwners = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
                for (int unitIndex = 0; unitIndex < unitCount; unitIndex++)
                {
                    var decision = claim(parentIndex, unitIndex);
                    if (decision.Kind == BackPropNodeClaim.Reference)
                        referenceOwners.Add(unitIndex);
                    else if (decision.Kind == BackPropNodeClaim.Id && !string.IsNullOrEmpty(decision.Key))
                    {
                        if (!idOwners.TryGetValue(decision.Key, out var bucket))
                        {
                            bucket = new List<int>();
                            idOwners.Add(decision.Key, bucket);
                        }
                        bucket.Add(unitIndex);
                    }
                }
                if (referenceOwners.Count > 1) continue;
                if (referenceOwners.Count == 0 && idOwners.Count > 1) continue;
                if (referenceOwners.Count == 1) AddOwner(owners, referenceOwners[0]);
                else if (idOwners.Count == 1)
                    foreach (var bucket in idOwners.Values)
                        foreach (var unitIndex in bucket) AddOwner(owners, unitIndex);
            }

            return owners;
        }

        private static void AddOwner(List<int> owners, int unitIndex)
        {
            if (!owners.Contains(unitIndex)) owners.Add(unitIndex);
        }

        /// <summary>
        /// Identity is compared, not structural equality, against the converted, original and
        /// assessment origin nodes.
        /// </summary>
        private static bool ReferenceOwns(CodeUnitInformation info, ICompound node)
            => ReferenceEquals(node, info.ConvertedNode)
               || ReferenceEquals(node, info.OriginalNode)
               || (info.AssessmentOriginNode != null && ReferenceEquals(node, info.AssessmentOriginNode));

        private static bool IdOwns(CodeUnitInformation info, ICompound node, IDecorable instance)
        {
            // A parent without a code unit id never owns by id.
            var nodeId = AssessmentDecorations.GetCodeUnitId(node, instance);
            return !string.IsNullOrEmpty(nodeId)
                && string.Equals(nodeId, info.Id, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// When the original argument is a non-string literal and the converted node is a string
        /// literal whose unescaped text equals the original's text, keeps the original literal.
        /// Otherwise returns <paramref name="reconstructed"/>.
        /// </summary>
        private static SqlExpr ReconcileSpuriousStringWrap(SqlExpr original, SqlExpr reconstructed)
        {
            // Every guard falls back to the reconstructed node. Only a non-string original paired
            // with a string-kind converted literal reaches the text comparison.
            if (!(original is SqlLiteralExpr oLit)) return reconstructed;
            if (!(reconstructed is SqlLiteralExpr rLit)) return reconstructed;
            if (!IsStringLiteralKind(rLit.Literal.Kind)) return reconstructed;
            // For example, an original non-string literal with text 42 and a converted '42' trim
            // to 42 and match, so the original is kept. Trim removes every leading and trailing
            // quote, not just one.
            if (IsStringLiteralKind(oLit.Literal.Kind)) return reconstructed;
            // The string spelling round-trips when unescaping doubled quotes yields the original text.
            return rLit.Literal.Text.Trim('\'').Replace("''", "'") == oLit.Literal.Text
                ? original
                : reconstructed;
        }

        /// <summary>
        /// DateTime literals count as string kinds here, so a converted DateTime literal is also
        /// compared against a non-string original.
        /// </summary>
        private static bool IsStringLiteralKind(LiteralKind kind)
            => kind == LiteralKind.String || kind == LiteralKind.NLiteral
               || kind == LiteralKind.NlString || kind == LiteralKind.DateTime;

        /// <summary>
        /// The table maps integer ids to converted expressions. It is null when the source builder,
        /// origin or root is missing, or when the root has no table.
        /// </summary>
        private static Dictionary<int, SqlExpr> GetBackPropTable(DynamicSqlBackPropContext ctx)
        {
            var root = ctx.CurrentItem.SourceBuilder?.Origin?.Root;
            return root == null ? null : Decorations.GetBackPropTable(root, ctx.ItemInstance);
        }

        /// <summary>
        /// When the root or its expected-id set is missing, no id is expected, so a miss is
        /// silently left as is.
        /// </summary>
        private static bool IsExpectedId(DynamicSqlBackPropContext ctx, int id)
        {
            var root = ctx.CurrentItem.SourceBuilder?.Origin?.Root;
            if (root == null) return false;
            var expected = Decorations.GetExpectedBackPropIds(root, ctx.ItemInstance);
            return expected != null && expected.Contains(id);
        }
    }
}
