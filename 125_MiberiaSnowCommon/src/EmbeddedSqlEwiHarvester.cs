using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;

namespace Miberia.Snow.Common;

/// <summary>
/// After an embedded SQL fragment has been parsed, transformed and re-emitted, the EWIs it
/// produced live on the parser's nodes, not on the output nodes the caller is about
/// to return. Harvesting walks the parsed compound and gathers every EWI decoration found down the
/// subtree so the caller can re-stamp them onto the output node (or onto any node,
/// for the DSQL fallback path).
/// </summary>
public static class EmbeddedSqlEwiHarvester {
    /// <summary>
    /// Collects every EWI decoration attached to <paramref name="root"/> or any of its
    /// descendants into <paramref name="sink"/>, walking the tree from top to bottom.
    /// </summary>
    public static void Harvest(ICompound root, IDecorable instance, List<Ewi> sink) {
        // A null root or instance makes this a no-op and leaves the sink untouched.
        if (root is null || instance is null) {
            return;
        }
        Walk(root);

        // Depth-first and pre-order, so a parent's EWIs come before its children's. Dedupe keeps
        // the first occurrence, so this order decides which duplicate wins.
        void Walk(ICompound node) {
            var harvested = AssessmentDecorations.GetDecorationEwis(node, instance);
            if (harvested.Count > 0) {
                sink.AddRange(harvested);
            }
            // Children are enumerated left to right, keeping the harvested order the same as the
            // source order.
            foreach (Compound child in node.Children()) {
                if (child is not null) {
                    Walk(child);
                }
            }
        }
    }

    /// <summary>
    /// Yields the harvested EWIs with duplicates removed. Two dedupe layers:
    /// <list type="number">
    ///   <item><description>
    ///     <b>Reference equality (a).</b> The same <c>Ewi</c> instance can appear at multiple
    ///     positions in the harvested list.
    ///   </description></item>
    ///   <item><description>
    ///     <b>Identity tuple (b).</b> Distinct instances with the same
    ///     <c>(IssueName, Position, Line, Column, Args)</c> are treated as duplicates.
    ///   </description></item>
    /// </list>
    /// Both layers preserve the FIRST occurrence.
    /// </summary>
    public static IEnumerable<Ewi> Dedupe(IEnumerable<Ewi> harvested) {
        // The reference check runs first, so a repeated instance is skipped before its key is
        // built.
        var seenRefs = new HashSet<Ewi>(ReferenceEqualityComparer.Instance);
        var seenKeys = new HashSet<(Miberia.Snow.Issues.IssueName, CommentPos, int, int, int)>();
        foreach (var ewi in harvested) {
            if (!seenRefs.Add(ewi)) {
                continue;
            }
            // Args enter the key only as a hash. Two EWIs whose argument lists hash alike but
            // differ in content are therefore merged as duplicates.
            var key = (ewi.IssueName, ewi.Position, ewi.Line, ewi.Column, ArgsHash(ewi.EwiDescriptionArguments));
            if (seenKeys.Add(key)) {
                yield return ewi;
            }
        }
    }

    /// <summary>
    /// Convenience helper for the inline path: harvest then stamp every distinct EWI onto
    /// <paramref name="target"/>. Empty harvest is a no-op.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <paramref name="registerForFallbackDedupe"/> controls whether the harvested EWIs are also
    /// recorded in <see cref="Decorations.RegisterInlineDeliveredEwi"/> so that a later
    /// fallback emission can check <see cref="WasDeliveredInline"/> and suppress its own copy.
    /// Off by default.
    /// </para>
    /// </remarks>
    public static void HarvestAndStamp(ICompound root, ICompound target, IDecorable instance, bool registerForFallbackDedupe = false) {
        // Any null argument makes this a no-op, so nothing is stamped or registered.
        if (root is null || target is null || instance is null) {
            return;
        }
        var harvested = new List<Ewi>();
        Harvest(root, instance, harvested);
        if (harvested.Count == 0) {
            return;
        }
        foreach (var ewi in Dedupe(harvested)) {
            AssessmentDecorations.SetDecorationEwi(target, instance, ewi);
            if (registerForFallbackDedupe) {
                // Registers the packed key rather than the EWI itself, so WasDeliveredInline
                // matches on the same key and shares its collisions.
                Decorations.RegisterInlineDeliveredEwi(instance, ComputeDeliveryKey(ewi));
            }
        }
    }

    /// <summary>
    /// For the DSQL fallback branch: take the preserved branch EWIs of the dynamic SQL expression
    /// and (re)attach them onto <paramref name="replacement"/> via the decoration API.
    /// </summary>
    public static void EmitPreservedBranchEwisFallback(ISqlDynamicSqlExecution node, ICompound replacement, IDecorable instance) {
        // A node without a dynamic SQL expression has nothing preserved to emit.
        var expr = node.GetDynamicSqlExpression();
        if (expr is null) {
            return;
        }
        var preserved = Decorations.GetPreservedBranchEwisFallback(expr, instance);
        // Nothing is deduplicated here against inline deliveries; callers use WasDeliveredInline
        // for that.
        foreach (var ewi in preserved) {
            AssessmentDecorations.SetDecorationEwi(replacement, instance, ewi);
        }
    }

    /// <summary>
    /// Tells whether the given EWI was registered as delivered inline (see
    /// <see cref="HarvestAndStamp"/>), so a fallback emitter can suppress its own copy.
    /// </summary>
    public static bool WasDeliveredInline(IDecorable instance, Ewi ewi) {
        if (instance is null) {
            return false;
        }
        return Decorations.WasEwiDeliveredInline(instance, ComputeDeliveryKey(ewi));
    }

    /// <summary>
    /// Identity key for cross-pass EWI deliveries, packed into a single int64 from the issue name,
    /// the position and the arguments hash (40/32/32 shifts). Collisions are possible; the
    /// consequence is that the fallback fires alongside the inline emission.
    /// </summary>
    public static long ComputeDeliveryKey(Ewi ewi) {
        // The issue name is shifted by 40 and the position by 32, then XORed with the args hash
        // widened as unsigned. The cast to uint keeps a negative hash from sign-extending into the
        // high bits. The position's bits overlap the issue name's once the position is 256 or
        // more.
        return ((long)ewi.IssueName << 40) ^ ((long)ewi.Position << 32) ^ (uint)ArgsHash((ImmutableList<object>)ewi.EwiDescriptionArguments);
    }

    private static int ArgsHash(ImmutableList<object> args) {
        // Null and empty argument lists both hash to 0, so they count as the same key.
        if (args is null || args.Count == 0) {
            return 0;
        }
        // Overflow is expected and wraps. For example, with two args hashing to 1 and 2: 2*397^1 =
        // 795, then 795*397^2 = 315617.
        unchecked {
            var hash = args.Count;
            foreach (var arg in args) {
                hash = hash * 397 ^ (arg?.GetHashCode() ?? 0);
            }
            return hash;
        }
    }
}
