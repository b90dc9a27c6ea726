using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The authoritative per-project testbed state.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record TestbedState
{
    /// <summary>
    /// Ordered by metadata token so the collections are read in declaration order, which keeps
    /// GetObjects and FindObject's first-match result stable across runs.
    /// </summary>
    private static readonly PropertyInfo[] ObjectCollectionProperties = typeof(TestbedState).GetProperties()
        .Where(static p => p.IsDefined(typeof(ObjectCollectionAttribute), inherit: false))
        .OrderBy(static p => p.MetadataToken)
        .ToArray();

    /// <summary>
    /// Whether <paramref name="request"/> names <paramref name="record"/>, as it is typed — by what the action
    /// names it, or by its code-unit id, which disambiguates what the name does not (PROC-11).
    /// </summary>
    private static bool IsMatch(ITestbedObjectState record, string request)
        => string.Equals(record.Object, request, StringComparison.Ordinal)
            || string.Equals(record.CodeUnitId, request, StringComparison.Ordinal);

    /// <summary>
    /// Compared by HaveSameContent along with the other content, so a change here alone is enough
    /// to advance StateRevision in AsChangeOf.
    /// </summary>
    [Key(1)]
    public string SourceFingerprint { get; init; } = string.Empty;

    /// <summary>
    /// The state format version this file was written by.
    /// </summary>
    [Key(2)]
    public string ToolVersion { get; init; } = string.Empty;

    [Key(3)]
    [ObjectCollection]
    public IReadOnlyList<TestbedTableState> Tables { get; init; } = Array.Empty<TestbedTableState>();

    [Key(4)]
    public IReadOnlyList<ClusterState> Clusters { get; init; } = Array.Empty<ClusterState>();

    /// <summary>
    /// Observed multi-column group.
    /// </summary>
    [Key(5)]
    public IReadOnlyList<CorrelatedGroupState> CorrelatedGroups { get; init; } = Array.Empty<CorrelatedGroupState>();

    [Key(6)]
    [ObjectCollection]
    public IReadOnlyList<TestbedConstraintSourceState> ConstraintSources { get; init; } = Array.Empty<TestbedConstraintSourceState>();

    [Key(7)]
    public IReadOnlyList<TemporalWindowBindingState> TemporalWindowBindings { get; init; } = Array.Empty<TemporalWindowBindingState>();

    [Key(8)]
    public IReadOnlyList<PredicateFillState> PredicateFills { get; init; } = Array.Empty<PredicateFillState>();

    /// <summary>
    /// No empty default, unlike the lists above: a file lacking this key yields null, so readers
    /// must not assume a collection.
    /// </summary>
    [Key(9)]
    public IReadOnlyList<KeyUniverseState> KeyUniverses { get; init; }

    [Key(10)]
    public IReadOnlyList<DerivedKeyState> DerivedKeys { get; init; }

    /// <summary>
    /// The change count of this state, stamped at the moment it is written; <see langword="null"/> for a file
    /// written before the compile contract existed. With <see cref="CompiledRevision"/> it decides whether a
    /// project can attest clean (SCTB-1).
    /// </summary>
    [Key(11)]
    public long? StateRevision { get; init; }

    /// <summary>
    /// The <see cref="StateRevision"/> the ledgers on disk were last written from, stamped only by a
    /// successful compile — the clean-attestation precondition (SCTB-1).
    /// </summary>
    [Key(12)]
    public long? CompiledRevision { get; init; }

    /// <summary>
    /// The pipeline format whose output is compiled into the ledgers. Distinct from
    /// <see cref="ToolVersion"/>, which stamps whichever producer last ran against this file (SCTB-5).
    /// </summary>
    [Key(13)]
    public string CompiledToolVersion { get; init; }

    [Key(14)]
    public ObligationLedgerState ObligationLedger { get; init; }

    [Key(15)]
    public IReadOnlyList<ContractFactState> ContractFacts { get; init; }

    /// <summary>
    /// Whether a relevant source change arrived after the ledgers on disk were written — a drive
    /// refreshes them first, so that the ledgers cannot grade against a stale state (REL-3).
    /// </summary>
    internal bool ChangedSinceCompile()
        => Tables.Count > 0 && (Clusters.Count == 0 || StateRevision != CompiledRevision);

    /// <summary>
    /// Whether the ledgers on disk were written from <em>this</em> state by <em>this</em> format — the
    /// condition for attesting a project clean rather than inferring cleanliness from an absence
    /// (SCTB-1, SCTB-5).
    /// </summary>
    internal bool IsCompiledBy(string toolVersion)
        => CompiledRevision is { } revision && revision == StateRevision.GetValueOrDefault()
            && string.Equals(CompiledToolVersion, toolVersion, StringComparison.Ordinal)
            && (Clusters.Count > 0 || Tables.Count == 0);

    /// <summary>
    /// The same content, stamped as a completed compile of itself.
    /// </summary>
    internal TestbedState CompiledBy(string toolVersion)
        => this with
        {
            StateRevision = StateRevision.GetValueOrDefault(),
            CompiledRevision = StateRevision.GetValueOrDefault(),
            CompiledToolVersion = toolVersion
        };

    /// <summary>
    /// The version of this state relative to <paramref name="original"/> — <see langword="null"/> when the
    /// content is unchanged, advanced by one when it is not (SCTB-1).
    /// </summary>
    internal TestbedState AsChangeOf(TestbedState original) => TestbedStateSerializer.HaveSameContent(original, this)
        ? null
        : this with { StateRevision = original.StateRevision.GetValueOrDefault() + 1 };

    /// <summary>
    /// Every attributed object this project has, across the object collections completion derives keys
    /// over (PROC-6.5). Derived from the model rather than declared beside it: a hand-kept list is one a new
    /// collection is added to and silently not read.
    /// </summary>
    internal IEnumerable<ITestbedObjectState> GetObjects()
        => ObjectCollectionProperties.SelectMany(p => (p.GetValue(this) as System.Collections.IEnumerable)
            is { } collection ? collection.OfType<ITestbedObjectState>() : []);

    /// <summary>
    /// Every unsolved constraint this project recorded, across the same collections completion reads
    /// (PROC-6.5).
    /// </summary>
    internal IEnumerable<UnsolvedConstraint> GetUnresolvedConstraints()
        => GetObjects().SelectMany(o => o.ExtractUnsolvedConstraints());

    /// <summary>
    /// Every parameter-keyed ETL join this project recorded, projected per constraint source and passed
    /// through a reversed-edge filter.
    /// </summary>
    internal IEnumerable<EtlLookupEdge> GetEtlLookupEdges()
    {
        // One filter instance per enumeration, so every call starts with fresh state and the Keep
        // decision depends on the edges seen earlier in this same pass.
        var reversedEdges = new ReversedLookupEdgeFilter();
        foreach (var edge in ProjectEtlLookupEdges())
        {
            if (reversedEdges.Keep(edge))
            {
                yield return edge;
            }
        }
    }

    private IEnumerable<EtlLookupEdge> ProjectEtlLookupEdges()
        => GetObjects().OfType<ITestbedConstraintSource>()
            .Where(static source => source.IsEtlConstraintSource)
            .SelectMany(source => source.Joins.Select(join =>
            {
                if (join.AsLookupEdge() is not { } edge)
                {
                    // Joins that do not form a lookup edge become null here and are removed by the
                    // OfType that follows.
                    return (EtlLookupEdge?)null;
                }

                // Written onto the projected edge before the filter sees it, so reversed-edge
                // filtering works on edges that already carry the miss fraction for their source's
                // object type.
                return edge with { MissFraction = SpecDefaults.EtlLookupMissFractionFor(source.ObjectType) };

            }))
            .OfType<EtlLookupEdge>();

    /// <summary>
    /// The recorded object a request names, exact by kind (PROC-11) — and <em>by name or by code-unit id</em>,
    /// for a reason the fixture surfaced: a procedure's name repeats across its procedures, so the accepted
    /// request is the row's CodeUnitId, and refusing it would make the tool reject the identity the ledger
    /// itself offers.
    /// </summary>
    internal ITestbedObjectState FindObject(string request)
        => GetObjects().FirstOrDefault(o => IsMatch(o, request));

    /// <summary>
    /// The first constraint source a request names, even when an object of another kind with the
    /// same name appears earlier.
    /// </summary>
    internal TestbedConstraintSourceState FindConstraintSource(string request)
        => GetObjects().Where(o => IsMatch(o, request)).OfType<TestbedConstraintSourceState>().FirstOrDefault();
}

internal static class TestbedStateFormat
{
    /// <summary>
    /// Compared byte for byte against the start of a state file, so its length must stay in step
    /// with HeaderSize.
    /// </summary>
    internal static readonly byte[] Magic = "SCTB"u8.ToArray();
    internal const ushort CurrentVersion = 4;
    /// <summary>
    /// Four magic bytes followed by a two-byte version, 4 + 2 = 6 bytes.
    /// </summary>
    internal const int HeaderSize = sizeof(byte) * 4 + sizeof(ushort);
}

/// <summary>
/// Marks a <see cref="TestbedState"/> collection of attributed objects — the single list a consumer
/// reads across every kind, maintained by declaring the collection rather than by a hand-kept second
/// list that a new collection is added to and quietly left out of.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class ObjectCollectionAttribute : Attribute;
