/*
 * Rewrites one child table's foreign-key bindings so that two of its single-column keys are drawn
 * together from one row of an intermediate table when that table's own key already links to the
 * second key's target. Fold runs three steps in a fixed order: FindCandidates stages claims, two
 * withdrawal passes cancel conflicting claims, then BuildFolded replaces each surviving anchor
 * with a composite binding and drops the keys it absorbed. A shared Claims object carries staged
 * folds between the steps. Every fold or refusal appends one explanatory line to the caller's
 * diagnostics list.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Folds relationships that are implied through one more table into the link that carries them.
/// </summary>
/// <remarks>
/// Each relationship's key is drawn independently, so a chain
/// <c>ORDER_DETAILS.GROUP_ID -&gt; GROUPS.ID -&gt; PROJECTS.ID</c> gives a row its project while giving its
/// key (<c>group_id</c>) a value nothing else on the row uses.
/// </remarks>
internal sealed class ImpliedKeyFolder
{
    /// <summary>
    /// Used to check that a link's target table is known and to read the child's column uniqueness
    /// and primary key.
    /// </summary>
    private readonly IReadOnlyDictionary<string, TestbedTableState> tablesByName;
    /// <summary>
    /// Gives each intermediate table's own bindings, which are the links a child key may reach
    /// through.
    /// </summary>
    private readonly IReadOnlyDictionary<string, IReadOnlyList<FkBinding>> bindingsByChild;

    public ImpliedKeyFolder(IReadOnlyDictionary<string, TestbedTableState> tablesByName, IReadOnlyDictionary<string, IReadOnlyList<FkBinding>> bindingsByChild)
    {
        this.tablesByName = tablesByName;
        this.bindingsByChild = bindingsByChild;
    }

    /// <summary>
    /// When no claim survives, the caller gets back the same bindings instance it passed in, not a
    /// copy.
    /// </summary>
    public IReadOnlyList<FkBinding> Fold(string child, IReadOnlyList<FkBinding> bindings, List<string> diagnostics)
    {
        var claims = FindCandidates(child, bindings, diagnostics);

        // Must run before the anchor pass, because that pass computes absorbed keys from whatever
        // claims remain here.
        WithdrawKeysImpliedThroughSeveralParents(child, claims, diagnostics);
        WithdrawAnchorsThatAreThemselvesImplied(child, claims, diagnostics);

        // IsEmpty is used rather than a key count, because withdrawals empty claim lists but leave
        // their anchor keys in place.
        return !claims.IsEmpty ? BuildFolded(child, bindings, claims, diagnostics) : bindings;
    }

    /// <summary>
    /// Pairs each single-column parent key with the single-column keys each of its own relationships reaches, and stages a fold for the composable ones.
    /// </summary>
    private Claims FindCandidates(string child, IReadOnlyList<FkBinding> bindings, List<string> diagnostics)
    {
        // Groups the child's plain keys by target so that ClaimThrough can find which of them
        // point where an intermediate link points.
        var plainKeysByTarget = bindings.Where(IsPlainKeyBinding).ToLookup(binding => binding.Target);
        var context = new FoldContext(plainKeysByTarget, new Claims(), diagnostics);

        foreach (var binding in bindings)
        {
            var parent = binding.Target.ParentTable;

            // An anchor must be a single column without a match fraction, must not reference its
            // own table, and its parent must have bindings of its own.
            if (binding.ChildColumns.Count != 1 || binding.MatchFraction > 0 || IsSameTable(parent, child) || !bindingsByChild.TryGetValue(parent, out var intermediateBindings))
            {
                continue;
            }

            // Each group is one distinct target reached from the parent, with every parent link to
            // that target.
            foreach (var links in LinksBeyond(child, parent, intermediateBindings))
            {
                ClaimThrough(child, binding, links, context);
            }
        }

        return context.Claims;
    }

    /// <summary>
    /// Keeps only plain links to a known table other than the intermediate and the child, grouped
    /// by target so that several links to one target can be refused.
    /// </summary>
    private IEnumerable<IGrouping<FkTarget, FkBinding>> LinksBeyond(string child, string intermediate, IReadOnlyList<FkBinding> intermediateBindings)
        => intermediateBindings
            .Where(link => IsPlainKeyBinding(link) && tablesByName.ContainsKey(link.Target.ParentTable) && !IsSameTable(link.Target.ParentTable, intermediate) && !IsSameTable(link.Target.ParentTable, child))
            .GroupBy(link => link.Target);

    private void ClaimThrough(string child, FkBinding anchor, IGrouping<FkTarget, FkBinding> links, FoldContext context)
    {
        // The lookup yields an empty sequence for an unknown target. For ORDER_DETAILS.GROUP_ID ->
        // GROUPS.ID with GROUPS.PROJECT_ID -> PROJECTS.ID, this finds ORDER_DETAILS.PROJECT_ID ->
        // PROJECTS.ID.
        var implied = context.PlainKeysByTarget[links.Key].Where(other => !ReferenceEquals(other, anchor)).ToList();
        if (implied.Count == 0)
        {
            return;
        }

        // With two intermediate columns pointing at the same target, no single column can be
        // chosen to copy from.
        if (links.Count() > 1)
        {
            context.Diagnostics.Add(SeveralLinksDiagnostic(child, anchor, implied, links));
            return;
        }

        var link = links.Single();
        // When the link column is the very key the anchor references, no separate column exists to
        // copy from.
        if (string.Equals(link.ChildColumns[0], anchor.ParentColumnOrder[0], StringComparison.OrdinalIgnoreCase))
        {
            context.Diagnostics.Add(LinkIsTheKeyDiagnostic(child, anchor, implied, link));
            return;
        }

        // Several child keys to one target would all be forced to one value, so none is folded.
        if (implied.Count > 1)
        {
            context.Diagnostics.Add(SeveralSharedDiagnostic(child, anchor, implied, link));
            return;
        }

        // A unique implied column cannot take values copied from intermediate rows that several
        // child rows share.
        if (NoRepeatClause(child, implied[0]) is { } noRepeat)
        {
            context.Diagnostics.Add(UniqueKeyDiagnostic(child, anchor, implied[0], noRepeat));
            return;
        }

        // In the example, this stages (anchor GROUP_ID, implied PROJECT_ID, link column
        // PROJECT_ID).
        context.Claims.Add(anchor, implied[0], link.ChildColumns[0]);
    }

    /// <summary>
    /// Names the constraint that stops an implied key repeating, or <c>null</c> when it repeats freely.
    /// </summary>
    private string? NoRepeatClause(string child, FkBinding implied)
    {
        // With no state for the child, no constraint is known, so the key is treated as free to
        // repeat.
        if (!tablesByName.TryGetValue(child, out var table))
        {
            return null;
        }

        var column = implied.ChildColumns[0];
        var state = table.FindColumn(column);
        var soleColumnUnique = state is { Unique: true } or { InferredUnique: true };
        var primaryKey = table.PrimaryKey.Contains(column, StringComparer.OrdinalIgnoreCase);

        // A column counts as unique on its own when it carries a uniqueness flag or is the only
        // primary-key column.
        if (soleColumnUnique || (primaryKey && table.PrimaryKey.Count == 1))
        {
            return $"is a unique key of {child}, so it cannot repeat";
        }

        // Membership in a composite primary key is refused as well, with its own wording.
        return primaryKey ? $"is part of the primary key of {child}, which cannot repeat" : null;
    }

    /// <summary>
    /// Withdraws the claims placed on a parent key that turns out to be implied through several
    /// different parents.
    /// </summary>
    private static void WithdrawKeysImpliedThroughSeveralParents(string child, Claims claims, List<string> diagnostics)
    {
        // An implied key claimed by two anchors would need its value from two different rows, so
        // it is removed from every anchor that claimed it.
        foreach (var (implied, anchors) in claims.AnchorsByImplied.Where(entry => entry.Value.Count > 1))
        {
            diagnostics.Add(SeveralParentsDiagnostic(child, implied, anchors));

            foreach (var anchor in anchors)
            {
                // Only that key's entries go; the anchor keeps its other claims. AnchorsByImplied
                // is not updated afterwards.
                claims.ByAnchor[anchor].RemoveAll(entry => ReferenceEquals(entry.Implied, implied));
            }
        }
    }

    /// <summary>
    /// Withdraws every claim whose anchor is itself an implied key of another foreign key's draw.
    /// </summary>
    private static void WithdrawAnchorsThatAreThemselvesImplied(string child, Claims claims, List<string> diagnostics)
    {
        // Computed after the first pass, so keys whose claims were just withdrawn no longer count
        // as absorbed.
        var absorbed = claims.AbsorbedKeys();

        foreach (var (anchor, through) in claims.ByAnchor.Where(entry => entry.Value.Count > 0 && absorbed.Contains(entry.Key)))
        {
            diagnostics.Add(ImpliedAnchorDiagnostic(child, anchor, through));
            // Clearing the list cancels this anchor's folds. Its implied keys then stay as
            // ordinary bindings, because BuildFolded recomputes the absorbed set.
            through.Clear();
        }
    }

    /// <summary>Rewrites each folded anchor and drops the links its absorbed keys were attributed to.</summary>
    private static IReadOnlyList<FkBinding> BuildFolded(string child, IReadOnlyList<FkBinding> bindings, Claims claims, List<string> diagnostics)
    {
        // Recomputed here so that it reflects both withdrawal passes.
        var absorbed = claims.AbsorbedKeys();
        var rewritten = new List<FkBinding>(bindings.Count);

        foreach (var binding in bindings)
        {
            // An absorbed key is dropped because the folded anchor now draws its column.
            if (absorbed.Contains(binding))
            {
                continue;
            }

            if (!claims.ByAnchor.TryGetValue(binding, out var through) || through.Count == 0)
            {
                rewritten.Add(binding);
            }
            else
            {
                // Output order follows the input, with each folded binding in its anchor's
                // position.
                rewritten.Add(FoldInto(child, binding, through, diagnostics));
            }
        }

        return rewritten;
    }

    private static FkBinding FoldInto(string child, FkBinding anchor, List<(FkBinding Implied, string LinkColumn)> absorbed, List<string> diagnostics)
    {
        var intermediate = anchor.Target.ParentTable;
        // The anchor's referenced column comes first, then one link column per absorbed key, e.g.
        // [ID, PROJECT_ID] on GROUPS.
        var parentColumns = new List<string>(capacity: absorbed.Count + 1) { anchor.ParentColumnOrder[0] }
            .Concat(absorbed.Select(entry => entry.LinkColumn))
            .ToList();

        // Child columns line up with the parent columns by position, e.g. [GROUP_ID, PROJECT_ID]
        // against [ID, PROJECT_ID]. AnchorAlone and ImpliedKeys keep the original bindings the
        // fold replaced.
        var folded = anchor with
        {
            ChildColumns = [anchor.ChildColumns[0], .. absorbed.Select(entry => entry.Implied.ChildColumns[0])],
            Target = new FkTarget(intermediate, parentColumns, [.. absorbed.Select(entry => entry.LinkColumn)]),
            ParentColumnOrder = parentColumns,
            ImpliedKeys = [.. absorbed.Select(entry => entry.Implied)],
            AnchorAlone = anchor,
        };

        // Writes one line per absorbed key, so an anchor that folds two keys yields two lines.
        foreach (var (implied, linkColumn) in absorbed)
        {
            diagnostics.Add(FoldedDiagnostic(child, anchor, implied, linkColumn));
        }

        return folded;
    }

    private static string FoldedDiagnostic(string child, FkBinding anchor, FkBinding implied, string linkColumn)
    {
        var intermediate = anchor.Target.ParentTable;
        return $"{child}: drew ({anchor.ChildColumns[0]}, {implied.ChildColumns[0]}) together from one {intermediate} row " +
            $"({anchor.ParentColumnOrder[0]}, {linkColumn}), because {anchor.ChildColumns[0]} -> {intermediate}.{anchor.ParentColumnOrder[0]} " +
            $"implies {implied.ChildColumns[0]} -> {implied.Target.ParentTable}.{implied.ParentColumnOrder[0]} " +
            $"through {intermediate}.{linkColumn}.";
    }

    private static string SeveralLinksDiagnostic(
        string child,
        FkBinding anchor,
        List<FkBinding> implied,
        IGrouping<FkTarget, FkBinding> links)
    {
        var intermediate = anchor.Target.ParentTable;
        var through = ColumnsOf(implied);
        // Sorted case-insensitively so the message does not depend on binding order.
        var linkColumns = links.Select(link => link.ChildColumns[0])
            .OrderBy(column => column, StringComparer.OrdinalIgnoreCase).ToList();
        return DrawnIndependently(child, through, anchor.ChildColumns[0]) +
            $"{intermediate} has {linkColumns.Count} foreign keys to {KeyName(links.Key)} ({string.Join(", ", linkColumns)}), so " +
            $"no single {intermediate} column implies {through}.";
    }

    private static string LinkIsTheKeyDiagnostic(
        string child,
        FkBinding anchor,
        List<FkBinding> implied,
        FkBinding link)
    {
        var intermediate = anchor.Target.ParentTable;
        var through = ColumnsOf(implied);
        return DrawnIndependently(child, through, anchor.ChildColumns[0]) +
            $"{intermediate}.{link.ChildColumns[0]} is both the key {anchor.ChildColumns[0]} references and the " +
            $"foreign key to {KeyName(link.Target)}, so {intermediate} has no separate column to copy {through} from.";
    }

    private static string SeveralSharedDiagnostic(
        string child,
        FkBinding anchor,
        List<FkBinding> implied,
        FkBinding link)
    {
        var through = ColumnsOf(implied);
        return DrawnIndependently(child, through, anchor.ChildColumns[0]) +
            $"{child} has {implied.Count} foreign keys to {KeyName(link.Target)} ({through}), so " +
            $"{anchor.Target.ParentTable} implies no single one of them.";
    }

    private static string UniqueKeyDiagnostic(
        string child,
        FkBinding anchor,
        FkBinding implied,
        string noRepeat)
        => DrawnIndependently(child, implied.ChildColumns[0], anchor.ChildColumns[0]) +
            $"{implied.ChildColumns[0]} {noRepeat} as the {anchor.Target.ParentTable} rows it would be copied from do.";

    private static string SeveralParentsDiagnostic(string child, FkBinding implied, List<FkBinding> anchors)
        => DrawnIndependently(child, implied.ChildColumns[0], ColumnsOf(anchors)) +
            $"{implied.ChildColumns[0]} is implied through each of " +
            $"{string.Join(", ", anchors.Select(anchor => anchor.Target.ParentTable))}, and one row cannot be drawn from all of them.";

    private static string ImpliedAnchorDiagnostic(string child, FkBinding anchor, List<(FkBinding Implied, string LinkColumn)> absorbed)
    {
        var implied = ColumnsOf(absorbed.Select(entry => entry.Implied));
        return DrawnIndependently(child, implied, anchor.ChildColumns[0]) +
            $"{anchor.ChildColumns[0]} is itself an implied key of another foreign key's draw, so it cannot anchor a draw " +
            $"through {anchor.Target.ParentTable}.";
    }

    /// <summary>Starts a diagnostic saying the two keys "were drawn independently".</summary>
    private static string DrawnIndependently(string child, string impliedColumns, string anchorColumns)
        => $"{child}: {impliedColumns} and {anchorColumns} were drawn independently: ";

    private static string ColumnsOf(IEnumerable<FkBinding> bindings) => string.Join(", ", bindings.Select(binding => binding.ChildColumns[0]));

    /// <summary>
    /// Names a target by its first canonical column only.
    /// </summary>
    private static string KeyName(FkTarget target) => $"{target.ParentTable}.{target.CanonicalColumns[0]}";

    /// <remarks>
    /// Only these are ours to rewrite: a single-column key with no <c>match</c> or anti-join fraction.
    /// A composite target already has its columns together.
    /// </remarks>
    private static bool IsPlainKeyBinding(FkBinding binding)
        => binding.ChildColumns.Count == 1 && binding.MatchFraction <= 0 && binding.AntiJoinFraction <= 0;

    /// <summary>
    /// Table names are compared case-insensitively throughout.
    /// </summary>
    private static bool IsSameTable(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Bundles the lookup, the staged claims and the diagnostics so that ClaimThrough can record
    /// refusals and claims for the current child.
    /// </summary>
    private readonly record struct FoldContext(
        ILookup<FkTarget, FkBinding> PlainKeysByTarget,
        Claims Claims,
        List<string> Diagnostics);

    /// <summary>Claims keyed by the anchor binding they are drawn through, and the anchors keyed by each implied binding.</summary>
    private sealed class Claims
    {
        /// <summary>
        /// FkBinding supports with-copies, so value equality could merge distinct bindings. The
        /// reference comparer keeps each binding object separate.
        /// </summary>
        public Dictionary<FkBinding, List<(FkBinding Implied, string LinkColumn)>> ByAnchor { get; } =
            new(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Reverse index that lets the first withdrawal pass find keys claimed through more than
        /// one anchor.
        /// </summary>
        public Dictionary<FkBinding, List<FkBinding>> AnchorsByImplied { get; } =
            new(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// True when there are no anchors at all or when every anchor's list has been emptied.
        /// </summary>
        public bool IsEmpty => ByAnchor.Values.All(absorbed => absorbed.Count == 0);

        /// <summary>
        /// Updates both indexes together so that they describe the same claims when staged.
        /// </summary>
        public void Add(FkBinding anchor, FkBinding implied, string linkColumn)
        {
            if (!ByAnchor.TryGetValue(anchor, out var through))
            {
                through = [];
                ByAnchor[anchor] = through;
            }

            through.Add((implied, linkColumn));

            if (!AnchorsByImplied.TryGetValue(implied, out var anchors))
            {
                anchors = [];
                AnchorsByImplied[implied] = anchors;
            }

            anchors.Add(anchor);
        }

        /// <summary>
        /// Collects every implied binding that some anchor's list still holds, by reference.
        /// </summary>
        public HashSet<FkBinding> AbsorbedKeys()
            => new(ByAnchor.Values.SelectMany(absorbed => absorbed.Select(entry => entry.Implied)), ReferenceEqualityComparer.Instance);
    }
}
