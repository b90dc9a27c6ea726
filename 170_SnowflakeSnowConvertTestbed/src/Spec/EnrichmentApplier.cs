/*
 * Parses an enrichment JSON envelope, takes a write lease on the workspace state and folds each
 * kind of entry into a working copy of that state in a fixed order. Applied, skipped and error
 * records build up in one shared EnrichmentContext. Identifier canonicalization and the
 * foreign-key cycle check can stop the run early. Contract facts are checked against source spans
 * before they are merged. The changed state is written only when no errors were collected, and the
 * result is a diff with counts, records and temporal alignment warnings.
 */
using System.IO.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.Spec.Validation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Applies SCAI enrichment declarations to the testbed workspace model and
/// persists the result through the <see cref="IStateStore"/> contract.
/// </summary>
public sealed class EnrichmentApplier : IEnrichmentApplier
{
    /// <summary>
    /// Stamped into every returned EnrichmentDiff as its schema version.
    /// </summary>
    private const int DiffSchemaVersion = 1;
    private readonly IStateStore _store;
    private readonly TimeProvider _timeProvider;
    private readonly IFileSystem _fileSystem;

    /// <summary>Production applier. Uses the system clock.</summary>
    public EnrichmentApplier(IFileSystem? fileSystem = null) : this(fileSystem,
        new TestbedStateStore(fileSystem), null)
    {
    }

    /// <summary>Seam for tests: an injectable store and clock.</summary>
    internal EnrichmentApplier(IFileSystem? fileSystem, IStateStore store, TimeProvider? timeProvider = null)
    {
        _store = store;
        _timeProvider = timeProvider ?? TimeProvider.System;
        // A null file system falls back to the real disk through System.IO.Abstractions.
        _fileSystem = fileSystem ?? new FileSystem();
    }

    /// <inheritdoc />
    public async Task<Result<EnrichmentDiff>> ApplyAsync(
        string workspace,
        string enrichmentJson,
        CancellationToken cancellationToken = default)
    {
        // A parse failure returns the parser's error as it is, before any lease is taken or state
        // is read.
        Result<EnrichmentEnvelope> parsed = EnrichmentParser.Parse(enrichmentJson);
        if (!parsed.Ok)
        {
            return Result<EnrichmentDiff>.Failure(parsed.Error);
        }

        EnrichmentEnvelope envelope = parsed.Data;
        // Counted on the envelope as the caller sent it, before canonicalization reassigns the
        // envelope below.
        int entryCount = CountEntries(envelope);
        // Resolved up front so the diff can report where the state lives, even when nothing is
        // written.
        string statePath = _store.ResolveStatePath(workspace);

        Result<StateWriteLease> lease =
            await _store.AcquireWriteLeaseAsync(workspace, cancellationToken).ConfigureAwait(false);
        if (!lease.Ok)
        {
            return Result<EnrichmentDiff>.Failure(lease.Error);
        }

        // The using block disposes the lease on every return below, failures included, so each
        // exit path gives it up.
        using (lease.Data)
        {
            Result<TestbedState> read =
                await _store.ReadAsync(workspace, cancellationToken).ConfigureAwait(false);
            // A read failure returns its error. On success the state is non-null, which the later
            // state! uses rely on.
            if (!read.TryRead(out TestbedState? state, out Error readError))
            {
                return Result<EnrichmentDiff>.Failure(readError);
            }

            // Entries change only this working copy. The original state is kept for the comparison
            // before writing.
            EnrichmentWorkingState working = EnrichmentWorkingState.From(state!);
            EnrichmentContext context = new()
            {
                RunDate = DateOnly.FromDateTime(_timeProvider.GetLocalNow().DateTime),
            };
            // Canonicalization errors stop the run with TBD0014 before any entry is applied.
            envelope = EnrichmentIdentifierResolver.Canonicalize(envelope, working, context);
            if (context.HasErrors)
            {
                return Result<EnrichmentDiff>.Failure(
                    "TBD0014",
                    string.Join("\n", context.Errors));
            }

            // Conflicts are recorded into the context but not checked here. Application goes on,
            // and every error is reported together further down.
            EnrichmentConflictDetector.Detect(envelope, context);

            // Column enrichments, branch values and FK chains go first so the cycle check below
            // sees every inferred foreign key.
            foreach (ColumnEnrichmentEntry entry in envelope.ColumnEnrichments ?? Array.Empty<ColumnEnrichmentEntry>())
            {
                working.ApplyColumnEnrichment(entry, context);
            }

            foreach (BranchValueEntry entry in envelope.BranchValues ?? Array.Empty<BranchValueEntry>())
            {
                working.ApplyBranchValue(entry, context);
            }

            foreach (FkChainEntry entry in envelope.FkChains ?? Array.Empty<FkChainEntry>())
            {
                working.ApplyFkChain(entry, context);
            }

            // The cycle check runs only on a clean context. Its TBD0015 failure returns at once,
            // without writing anything.
            if (!context.HasErrors)
            {
                // A non-null result lists table names, so a cycle A, B, A is reported as "A -> B
                // -> A".
                IReadOnlyList<string>? cycle = FkCycleDetector.FindCycle(working.Tables);
                if (cycle is not null)
                {
                    return Result<EnrichmentDiff>.Failure(
                        "TBD0015",
                        "Inferred foreign key introduces a reference cycle: " + string.Join(" -> ", cycle) + ".");
                }
            }

            foreach (TemporalWindowBindingEntry entry in envelope.TemporalWindowBindings ?? Array.Empty<TemporalWindowBindingEntry>())
            {
                working.ApplyTemporalWindowBinding(entry, context);
            }

            foreach (TemporalAlignmentEntry entry in envelope.TemporalAlignment ?? Array.Empty<TemporalAlignmentEntry>())
            {
                working.ApplyTemporalAlignment(entry, context);
            }

            foreach (CorrelatedGroupEntry entry in envelope.CorrelatedGroups ?? Array.Empty<CorrelatedGroupEntry>())
            {
                working.ApplyCorrelatedGroup(entry, context);
            }

            foreach (AntiJoinEntry entry in envelope.AntiJoinTables ?? Array.Empty<AntiJoinEntry>())
            {
                working.ApplyAntiJoin(entry, context);
            }

            foreach (UniqueWhereEntry entry in envelope.UniqueWhere ?? Array.Empty<UniqueWhereEntry>())
            {
                working.ApplyUniqueWhere(entry, context);
            }

            foreach (JoinRowsEntry entry in envelope.JoinRows ?? Array.Empty<JoinRowsEntry>())
            {
                working.ApplyJoinRows(entry, context);
            }

            foreach (ParamValueEntry entry in envelope.ParamValues ?? Array.Empty<ParamValueEntry>())
            {
                working.ApplyParamValue(entry, context);
            }

            foreach (PredicateFillEntry entry in envelope.PredicateFills ?? Array.Empty<PredicateFillEntry>())
            {
                // Predicate fills are merged by PredicateFillMerger instead of a method on the
                // working state.
                PredicateFillMerger.Apply(working, entry, context);
            }

#pragma warning disable SCAI3001
            IReadOnlyList<ContractFactGroupEntry> contractFactGroups =
                envelope.ContractFacts ?? Array.Empty<ContractFactGroupEntry>();
            // The verifier is built only when there are contract facts. Its project root comes
            // from the workspace.
            if (contractFactGroups.Count > 0)
            {
                SourceSpanVerifier verifier = new(
                    _fileSystem,
                    FrozenCsvChecker.ProjectRootOf(_fileSystem, workspace));
                // Span verification writes its errors into the context, and the facts are still
                // applied afterwards. The merge plan runs only if no error has been recorded up to
                // this point.
                await verifier.VerifyAsync(contractFactGroups, context, cancellationToken).ConfigureAwait(false);
                foreach (ContractFactGroupEntry group in contractFactGroups)
                {
                    working.ApplyContractFacts(group, context);
                }
                if (!context.HasErrors)
                {
                    working.ApplyContractFactPlan(ContractFactMerger.Plan(working), context);
                }
            }
#pragma warning restore SCAI3001

            // All errors collected from the apply steps are joined by newlines into one TBD0014
            // failure, and nothing is written.
            if (context.HasErrors)
            {
                return Result<EnrichmentDiff>.Failure(
                    "TBD0014",
                    string.Join("\n", context.Errors));
            }

            // AsChangeOf gives null when nothing differs, and in that case the store write is
            // skipped.
            TestbedState? change = working.ToState().AsChangeOf(state!);
            if (change is not null)
            {
                Result write = await _store.WriteAsync(workspace, change, cancellationToken).ConfigureAwait(false);
                if (!write.Ok)
                {
                    return Result<EnrichmentDiff>.Failure(write.Error);
                }
            }

            // Warnings cover both the declared alignments and those the working state derived.
            // They are checked against the new state whether or not a write happened.
            IReadOnlyList<TemporalAlignmentEntry> declared =
                envelope.TemporalAlignment ?? Array.Empty<TemporalAlignmentEntry>();
            List<TemporalAlignmentEntry> derived = working.DerivedAlignments;
            IReadOnlyList<string> warnings = await FrozenCsvChecker.TemporalAlignmentWarningsAsync(
                _fileSystem, workspace, working.ToState(), [.. declared, .. derived],
                cancellationToken).ConfigureAwait(false);
            // The optional warning and fact-report fields are null, not empty, when there is
            // nothing to report.
            return Result<EnrichmentDiff>.Success(
                new EnrichmentDiff(
                    DiffSchemaVersion,
                    entryCount,
                    context.Applied.ToArray(),
                    context.Skipped.ToArray(),
                    statePath,
                    warnings.Count > 0 ? warnings : null,
                    context.FactReport.Count > 0 ? context.FactReport.ToArray() : null));
        }
    }

    /// <summary>
    /// Sums the entries over every list, and a missing list counts as zero. Contract facts are
    /// counted per fact, not per group: groups holding 3 and 1 facts add 4.
    /// </summary>
    private static int CountEntries(EnrichmentEnvelope envelope) =>
        (envelope.ColumnEnrichments?.Count ?? 0)
        + (envelope.BranchValues?.Count ?? 0)
        + (envelope.TemporalAlignment?.Count ?? 0)
        + (envelope.FkChains?.Count ?? 0)
        + (envelope.CorrelatedGroups?.Count ?? 0)
        + (envelope.AntiJoinTables?.Count ?? 0)
        + (envelope.TemporalWindowBindings?.Count ?? 0)
        + (envelope.PredicateFills?.Count ?? 0)
        + (envelope.ContractFacts?.Sum(static group => group.Facts.Count) ?? 0)
        + (envelope.UniqueWhere?.Count ?? 0)
        + (envelope.JoinRows?.Count ?? 0)
        + (envelope.ParamValues?.Count ?? 0);
}
