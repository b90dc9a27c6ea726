using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Resolves a fixture object's reconstructed call arguments out of the per-object
/// <see cref="MiningObjectRecord.CallArguments"/> held by the mining store. Each index is computed once per
/// store snapshot and cached against that snapshot, so it is rebuilt only when the store hands out a new
/// snapshot. A lookup matches the exact identity first, then the signature-stripped identity, unless the
/// stripped key is overloaded in the snapshot, in which case nothing is returned.
/// </summary>
[Export(typeof(ITestbedCallArgumentIndex))]
public sealed class TestbedCallArgumentIndex : ITestbedCallArgumentIndex
{
    private readonly ITestbedMiningStore store;
    /// <summary>
    /// Keyed weakly by snapshot instance: a replaced snapshot's cached index can be collected with
    /// it, and a new snapshot forces a rebuild.
    /// </summary>
    private readonly ConditionalWeakTable<IReadOnlyDictionary<string, MiningObjectRecord>, IReadOnlyDictionary<string, IReadOnlyList<CallArgumentRef>>> byTargetBySnapshot = new();
    private readonly ConditionalWeakTable<IReadOnlyDictionary<string, MiningObjectRecord>, IReadOnlySet<string>> overloadedBySnapshot = new();
    private readonly ConditionalWeakTable<IReadOnlyDictionary<string, MiningObjectRecord>, IReadOnlyDictionary<string, string>> objectIdsBySnapshot = new();

    [ImportingConstructor]
    public TestbedCallArgumentIndex(ITestbedMiningStore store)
    {
        this.store = store;
    }

    /// <inheritdoc/>
    public IReadOnlyList<CallArgumentRef> For(string procedureIdentity)
    {
        if (string.IsNullOrEmpty(procedureIdentity))
        {
            return System.Array.Empty<CallArgumentRef>();
        }

        IReadOnlyDictionary<string, IReadOnlyList<CallArgumentRef>> byTarget = ByTarget();

        // An exact identity, signature included, always wins over the stripped fallback.
        if (!Overloaded().Contains(procedureIdentity) && byTarget.TryGetValue(procedureIdentity, out IReadOnlyList<CallArgumentRef> exact))
        {
            return exact;
        }

        // A bare key shared by several overloads does not prove which overload owns the arguments:
        // fall back to the stripped key only when it is not overloaded.
        string stripped = StripSignature(procedureIdentity);
        // Checked before the stripped lookup because that lookup would otherwise find a merged
        // group spanning several overloads.
        if (Overloaded().Contains(stripped))
        {
            return System.Array.Empty<CallArgumentRef>();
        }

        return byTarget.TryGetValue(stripped, out IReadOnlyList<CallArgumentRef> unparameterized)
            ? unparameterized
            : System.Array.Empty<CallArgumentRef>();
    }

    /// <summary>
    /// Grouping keys that are not distinct: the signature-stripped forms of the snapshot's object keys
    /// that are shared by more than one key differing other than in case.
    /// </summary>
    private static IReadOnlySet<string> ComputeOverloaded(IReadOnlyDictionary<string, MiningObjectRecord> snapshot)
    {
        Dictionary<string, string> firstByStripped = new(System.StringComparer.OrdinalIgnoreCase);
        HashSet<string> overloaded = new(System.StringComparer.OrdinalIgnoreCase);

        foreach (string target in snapshot.Keys)
        {
            string strippedKey = StripSignature(target);

            // Only the first spelling per stripped key is kept; a later key that equals it
            // ignoring case is a duplicate, not an overload.
            if (!firstByStripped.TryGetValue(strippedKey, out string firstTarget))
            {
                firstByStripped[strippedKey] = target;
            }
            else if (!string.Equals(firstTarget, target, System.StringComparison.OrdinalIgnoreCase))
            {
                // For example "p(int)" then "p(text)" both strip to "p", so "p" is marked
                // overloaded.
                overloaded.Add(strippedKey);
            }
        }

        return overloaded;
    }

    /// <summary>
    /// Maps every call-argument target to its argument list: first grouped by the signature-stripped target,
    /// then by the exact target, so an exact target's list replaces a stripped group under the same key.
    /// </summary>
    private static IReadOnlyDictionary<string, IReadOnlyList<CallArgumentRef>> Compute(IReadOnlyDictionary<string, MiningObjectRecord> snapshot)
    {
        Dictionary<string, IReadOnlyList<CallArgumentRef>> byTarget = new(System.StringComparer.OrdinalIgnoreCase);

        // Materialized once: the grouping is traversed twice below.
        System.Collections.Generic.List<CallArgumentRef> allArguments = snapshot.Values
            .SelectMany(record => record.CallArguments)
            .ToList();

        // Stripped groups go in first so the exact-target pass below can overwrite any key the two
        // passes share.
        foreach (IGrouping<string, CallArgumentRef> group in allArguments.GroupBy(argument => StripSignature(argument.TargetProcedure), System.StringComparer.OrdinalIgnoreCase))
        {
            byTarget[group.Key] = group.ToList();
        }

        foreach (IGrouping<string, CallArgumentRef> group in allArguments.GroupBy(argument => argument.TargetProcedure, System.StringComparer.OrdinalIgnoreCase))
        {
            byTarget[group.Key] = group.ToList();
        }

        return byTarget;
    }

    private static string StripSignature(string identity)
    {
        // Everything from the first parenthesis on is dropped; an identity without one is returned
        // unchanged.
        int openParen = identity.IndexOf('(');
        return openParen < 0 ? identity : identity.Substring(0, openParen);
    }

    /// <inheritdoc/>
    /// <remarks>
    /// Checks the signature-stripped identity against the stripped-key collision set computed over the
    /// whole snapshot (<see cref="ComputeOverloaded"/>).
    /// </remarks>
    public bool IsOverloaded(string objectIdentity)
    {
        // Null or empty is never overloaded.
        return !string.IsNullOrEmpty(objectIdentity) && Overloaded().Contains(StripSignature(objectIdentity));
    }

    /// <inheritdoc/>
    public string ResolveCallee(string targetProcedure)
    {
        if (string.IsNullOrEmpty(targetProcedure))
        {
            return null;
        }

        IReadOnlyDictionary<string, string> objectIds = ObjectIds();

        // Matched case-insensitively, but the stored identity is returned rather than the caller's
        // spelling, so later case-sensitive comparisons see the stored name.
        if (objectIds.TryGetValue(targetProcedure, out string stored)
            && (string.Equals(stored, targetProcedure, System.StringComparison.OrdinalIgnoreCase) || !Overloaded().Contains(targetProcedure)))
        {
            return stored;
        }

        string stripped = StripSignature(targetProcedure);

        // An overloaded stripped key names no single object: withhold rather than pick one overload.
        if (Overloaded().Contains(stripped))
        {
            return null;
        }

        // Reached only for an unoverloaded stripped key, so the bare name maps to at most one
        // stored identity.
        return objectIds.TryGetValue(stripped, out string byBareName) ? byBareName : null;
    }

    /// <summary>
    /// Canonical stored identity for an object name: each stored key maps to itself, matched
    /// case-insensitively, and its signature-stripped form is added only where that key is still free.
    /// </summary>
    private static IReadOnlyDictionary<string, string> ComputeObjectIds(IReadOnlyDictionary<string, MiningObjectRecord> snapshot)
    {
        Dictionary<string, string> byName = new(System.StringComparer.OrdinalIgnoreCase);

        foreach (string target in snapshot.Keys)
        {
            // Assigned rather than added, so a full key always claims its own entry even if an
            // earlier key's stripped form took it.
            byName[target] = target;
            // TryAdd keeps the first target for a bare name; with overloads it is arbitrary, which
            // is why ResolveCallee rejects overloaded bare names first.
            byName.TryAdd(StripSignature(target), target);
        }

        return byName;
    }

    private IReadOnlyDictionary<string, string> ObjectIds() =>
        objectIdsBySnapshot.GetValue(store.Snapshot(), ComputeObjectIds);

    private IReadOnlyDictionary<string, IReadOnlyList<CallArgumentRef>> ByTarget() =>
        byTargetBySnapshot.GetValue(store.Snapshot(), Compute);

    private IReadOnlySet<string> Overloaded() =>
        overloadedBySnapshot.GetValue(store.Snapshot(), ComputeOverloaded);
}
