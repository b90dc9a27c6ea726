/*
 * Remaps each relationship's targets from baseline operation ids to current endpoint operation
 * ids. Operations are matched by an identity that joins control path and exact signature. A target
 * that cannot be carried this way falls back to ALTER ADD expansion, and a target that cannot be
 * expanded either is counted as missing. Current operations already taken by a carried match are
 * passed to the expansion as claimed, so expansion never reuses them. Finally each relationship's
 * status and rule are recomputed from what was matched.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.History;

/// <summary>
/// Advances a baseline on the current endpoint. A target is carried only when its
/// exact signature is unique on both sides (exact-bound claim). An ALTER TABLE ...
/// ADD COL1, ADD COL2, ... statement is expanded, part by part, across the
/// operations the current endpoint emitted for it.
/// </summary>
internal static class EndpointAdvancer
{
    /// <summary>
    /// The newline separator keeps the same signature under different control paths as distinct
    /// identities.
    /// </summary>
    internal static string Identity(CoverageOperation operation) =>
        operation.ControlPath + "\n" + operation.ExactSignature;

    internal static List<CoverageRelationship> Advance(
        IReadOnlyList<CoverageRelationship> relationships,
        ParsedEndpoint previous,
        ParsedEndpoint current)
    {
        // Baseline operation ids must be unique, since ToDictionary throws on a duplicate key, and
        // every target that is not carried must be one of these ids for the lookup below to
        // succeed.
        var baselineById = previous.Operations.ToDictionary(operation => operation.Id, StringComparer.Ordinal);
        var baselineCounts = previous.Operations.CountBy(Identity, StringComparer.Ordinal).ToDictionary(group => group.Key, group => group.Value, StringComparer.Ordinal);
        var finalByIdentity = current.Operations.ToLookup(Identity, StringComparer.Ordinal);

        // A baseline operation is carried only when its identity occurs exactly once in the
        // baseline and exactly once in the current endpoint; for example, two baseline operations
        // with the same identity are both left uncarried.
        var carried = previous.Operations
            .Where(old => old.ExactSignature is not null
                && baselineCounts[Identity(old)] == 1
                && finalByIdentity[Identity(old)].Count() == 1)
            .ToDictionary(
                old => old.Id,
                old => finalByIdentity[Identity(old)].Single(),
                StringComparer.Ordinal);

        var claimed = carried.Values.Select(operation => operation.Id).ToHashSet(StringComparer.Ordinal);

        return relationships.Select(relationship =>
        {
            var targets = new List<string>();
            var missing = relationship.MissingTargets;
            // The rule switches to alter_add_expansion as soon as any target is expanded, even if
            // the relationship's other targets were carried.
            var rule = "unique_exact_operation";
            foreach (var target in relationship.Targets)
            {
                if (carried.TryGetValue(target, out var carriedOperation))
                {
                    targets.Add(carriedOperation.Id);
                    continue;
                }

                var expanded = AlterExpansion(baselineById[target], previous, current, claimed);
                if (expanded is not null)
                {
                    targets.AddRange(expanded);
                    rule = "alter_add_expansion";
                    continue;
                }

                // The count starts from the relationship's existing MissingTargets, so misses from
                // earlier stages accumulate.
                missing++;
            }

            // Resolution needs a prior rule_verified status, no misses and at least one target;
            // for example, rule_verified with one of two targets missing becomes unknown with a
            // null Rule.
            var resolved = relationship.Status == "rule_verified" && missing == 0 && targets.Count > 0;
            return relationship with
            {
                Targets = targets,
                MissingTargets = missing,
                Status = resolved ? "rule_verified" : "unknown",
                Rule = missing == 0 ? rule : null,
            };
        }).ToList();
    }

    /// <summary>
    /// Returns the ids of the current single-part operations that together cover each part of the
    /// old multi-part ALTER, listed in part order, or null when any condition fails.
    /// </summary>
    private static IEnumerable<string>? AlterExpansion(
        CoverageOperation old,
        ParsedEndpoint previous,
        ParsedEndpoint current,
        HashSet<string> claimed)
    {
        var parts = old.AlterAddParts;
        if (parts is null || parts.Count <= 1)
        {
            return null;
        }

        var indexes = new List<int>(parts.Count);
        foreach (var part in parts)
        {
            // Each part must belong to exactly one baseline operation on the same control path;
            // otherwise the split would be ambiguous.
            if (previous.Operations.Count(operation => operation.ControlPath == old.ControlPath && operation.AlterAddParts?.Contains(part, StringComparer.Ordinal) == true) != 1)
            {
                return null;
            }

            // Taking two matches is enough to tell none, one or several apart without scanning the
            // whole list.
            var matches = Enumerable.Range(0, current.Operations.Count)
                .Where(index => current.Operations[index].ControlPath == old.ControlPath
                    && current.Operations[index].AlterAddParts is [var single] && single == part)
                .Take(2)
                .ToList();
            if (matches.Count != 1 || claimed.Contains(current.Operations[matches[0]].Id))
            {
                return null;
            }

            indexes.Add(matches[0]);
        }

        // The matched indexes must strictly increase. For example, parts [A, B] found at indexes 5
        // and 3 are out of order, so the method returns null.
        return indexes.Zip(indexes.Skip(1)).All(pair => pair.First < pair.Second)
            ? indexes.Select(index => current.Operations[index].Id)
            : null;
    }
}
