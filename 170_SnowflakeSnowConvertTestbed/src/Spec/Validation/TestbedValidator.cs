using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>Orchestrates the validation suite: read the workspace state, run the per-table structural checks and the per-procedure lookup-overlap detection, assemble one <see cref="ValidationReport"/>.</summary>
/// <remarks>The suite runs in one pass and reports every problem it finds; it does not stop at the first issue.</remarks>
public sealed class TestbedValidator : ITestbedValidator
{
    /// <summary>Bumped when the report shape changes incompatibly; agents dispatch on it.</summary>
    public const int SchemaVersion = 3;

    private readonly IStateStore _store;
    private readonly IFileSystem _fileSystem;

    /// <summary>Creates a validator bound to the live file system (a null <paramref name="fileSystem" /> means the real one) and the workspace state store.</summary>
    public TestbedValidator(IFileSystem? fileSystem = null) : this(fileSystem, new TestbedStateStore(fileSystem)) { }

    /// <summary>Test-facing seam: a pre-configured state store (e.g. pinned to a tmp database directory).</summary>
    internal TestbedValidator(IFileSystem? fileSystem, IStateStore store)
    {
        _store = store;
        // A null file system falls back to the real one here. The public constructor also hands
        // the same possibly-null value to the state store.
        _fileSystem = fileSystem ?? new FileSystem();
    }

    /// <summary>Reads the workspace state, runs the frozen-CSV check and builds the full workspace report.</summary>
    public async Task<Result<ValidationReport>> ValidateAsync(string workspace, CancellationToken cancellationToken = default)
    {
        Result<TestbedState> read = await _store.ReadAsync(workspace, cancellationToken);
        if (!read.Ok)
        {
            return Result<ValidationReport>.Failure(read.Error!);
        }
        // Data is non-null whenever Ok is true, which the read check above relies on.
        TestbedState state = read.Data!;
        IReadOnlyList<UnsatisfiedConstraintIssue> frozenCsvIssues =
            await FrozenCsvChecker.CheckAsync(_fileSystem, workspace, state, cancellationToken);
        return Result<ValidationReport>.Success(
            BuildReport(state.Tables, state.ConstraintSources, state.CorrelatedGroups, frozenCsvIssues));
    }

    /// <summary>The scoped run for one requested object: builds the full report, then keeps only the issues in which the resolved object participates, together with its scope, artifacts path and FK-parent names. An unknown request fails with TBD0017.</summary>
    public async Task<Result<ScopedValidation>> ValidateScopedAsync(
        string workspace, string objectRequest, CancellationToken cancellationToken = default)
    {
        Result<TestbedState> read = await _store.ReadAsync(workspace, cancellationToken);
        if (!read.Ok)
        {
            return Result<ScopedValidation>.Failure(read.Error!);
        }
        TestbedState state = read.Data!;
        // FindObject returning null is the only path to TBD0017. Store read errors are passed
        // through unchanged.
        ITestbedObjectState? match = state.FindObject(objectRequest);
        if (match is null)
        {
            return Result<ScopedValidation>.Failure(
                "TBD0017",
                $"No object '{objectRequest}' found in the testbed state.");
        }
        // Frozen-CSV issues are read from disk before the report is built, so they go through the
        // same annotation, sorting and projection as checker issues.
        IReadOnlyList<UnsatisfiedConstraintIssue> frozenCsvIssues =
            await FrozenCsvChecker.CheckAsync(_fileSystem, workspace, state, cancellationToken);
        ValidationReport full = BuildReport(
            state.Tables,
            state.ConstraintSources,
            state.CorrelatedGroups,
            frozenCsvIssues);
        // The full report is built first and then filtered. Counts and the OK flag are recomputed
        // from the kept issues only.
        ValidationReport scoped = Project(full, match);
        UnsolvedViewScope scope = new(match.CodeUnitId, match.Object);
        return Result<ScopedValidation>.Success(new ScopedValidation(scoped, scope, match.ArtifactsPath,
            ParentTables(new GenerateParents(state), match)));
    }

    /// <summary>Scoped validation for a batch of requests, each resolved the way <see cref="ValidateScopedAsync" /> resolves one.</summary>
    /// <remarks><para>Never fails on an unknown request alone: an absent request is named on <see cref="ScopedValidationBatch.MissedRequests" /> rather than aborting the batch. Only a workspace-read failure is fatal.</para>
    /// <para>A request resolving to an object already seen in the batch is skipped.</para></remarks>
    public async Task<Result<ScopedValidationBatch>> ValidateEachAsync(
        string workspace, IReadOnlyCollection<string> objectRequests, CancellationToken cancellationToken = default)
    {
        Result<TestbedState> read = await _store.ReadAsync(workspace, cancellationToken);
        if (!read.Ok)
            return Result<ScopedValidationBatch>.Failure(read.Error!);
        TestbedState state = read.Data!;
        IReadOnlyList<UnsatisfiedConstraintIssue> frozenCsvIssues =
            await FrozenCsvChecker.CheckAsync(_fileSystem, workspace, state, cancellationToken);
        ValidationReport full = BuildReport(state.Tables, state.ConstraintSources, state.CorrelatedGroups, frozenCsvIssues);
        IssuesByTableName naming = new(full);
        GenerateParents parents = new(state);
        List<ScopedValidation> validations = new();
        List<string> missed = new();
        HashSet<ITestbedObjectState> seen = new(ReferenceEqualityComparer.Instance);
        foreach (string request in objectRequests)
        {
            ITestbedObjectState? match = state.FindObject(request);
            // An unresolved request is recorded and the loop continues. Only the store read above
            // can fail the batch.
            if (match is null)
            { missed.Add(request); continue; }
            // Seen objects are compared by reference, so two different requests that resolve to
            // the same object produce one entry. That entry sits at the position of the first such
            // request.
            if (!seen.Add(match)) continue;
            // A table starts from the rows that name it, looked up through the name index instead of scanning the full report.
            ValidationReport report = match is TestbedTableState ? naming.Naming(match.Object) : full;
            ValidationReport scoped = Project(report, match);
            validations.Add(new ScopedValidation(scoped,
                new UnsolvedViewScope(match.CodeUnitId, match.Object),
                match.ArtifactsPath,
                ParentTables(parents, match)));
        }
        return Result<ScopedValidationBatch>.Success(new ScopedValidationBatch(validations, missed));
    }

    /// <summary>A table's FK-parent names: each parent's codeUnitId when it is non-empty, else its object name. Objects that are not tables have none.</summary>
    private static IReadOnlyList<string> ParentTables(GenerateParents parents, ITestbedObjectState match) =>
        match is TestbedTableState table
            ? parents.Of(table)
                  .Select(parent => parent.CodeUnitId is { Length: > 0 } unit ? unit : parent.Object)
                  .ToArray()
            : Array.Empty<string>();

    /// <summary>Builds the workspace report from all tables with no declared-source procedures.</summary>
    internal static ValidationReport BuildReport(IReadOnlyList<TestbedTableState> tables) =>
        BuildReport(tables, Array.Empty<TestbedConstraintSourceState>());

    /// <summary>Builds the workspace report from tables plus the declared-source procedures, with no correlated groups.</summary>
    internal static ValidationReport BuildReport(
        IReadOnlyList<TestbedTableState> tables, IReadOnlyList<TestbedConstraintSourceState> procedures) =>
        BuildReport(tables, procedures, Array.Empty<CorrelatedGroupState>());

    /// <summary>Builds the workspace report from tables, the declared-source procedures, plus the correlated groups the group-bindability check walks, with no frozen-CSV issues.</summary>
    internal static ValidationReport BuildReport(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyList<CorrelatedGroupState> correlatedGroups) =>
        BuildReport(tables, procedures, correlatedGroups, Array.Empty<UnsatisfiedConstraintIssue>());

    internal static ValidationReport BuildReport(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyList<CorrelatedGroupState> correlatedGroups,
        IReadOnlyList<UnsatisfiedConstraintIssue> frozenCsvIssues)
    {
        // An ETL run skips the FK-gap pass and is the only run that checks lookup overlaps.
        bool etlRun = procedures.Any(p => ((ITestbedObjectState)p).IsEtlConstraintSource);
        // When any procedure is an ETL constraint source, no FK-gap issues are produced. The same
        // flag is stored on the report as FkGapCheckSuppressed, so consumers can tell "no gaps
        // found" from "not checked".
        IReadOnlyList<FkGapIssue> fkGaps = etlRun ? Array.Empty<FkGapIssue>() : SortFk(Annotate(FkGapChecker.Check(tables)));
        IReadOnlyList<TypeConflictIssue> typeConflicts = SortType(Annotate(TypeConflictChecker.Check(tables)));
        // Checker output and frozen-CSV issues are merged before they are annotated and sorted.
        // This gives the combined list one order, and an id reported by more than one source keeps
        // only its first row.
        IReadOnlyList<UnsatisfiedConstraintIssue> unsatisfied = SortUnsat(Annotate(
            [.. ConstraintSatisfiabilityChecker.Check(tables),
                .. CorrelatedGroupBindabilityChecker.Check(correlatedGroups, tables),
                .. frozenCsvIssues]));
        // Overlaps are computed only in the ETL case. This is the mirror image of the FK-gap rule
        // above, so a report never holds both kinds.
        IReadOnlyList<OverlapIssue> overlaps = etlRun
            ? SortOverlap(Annotate(LookupOverlapChecker.Check(procedures, tables)))
            : Array.Empty<OverlapIssue>();
        List<IAnnotatableIssue> all = [];
        all.AddRange(fkGaps);
        all.AddRange(typeConflicts);
        all.AddRange(unsatisfied);
        all.AddRange(overlaps);
        IReadOnlyList<IAnnotatableIssue> allIssues = all;
        return Assemble(SchemaVersion, fkGaps, typeConflicts, unsatisfied, overlaps, allIssues, etlRun);
    }

    /// <summary>The per-object projection: keep the issues in which the resolved object participates under any of the names the issue carries. Tables match by object-name rules, other objects by exact name.</summary>
    internal static ValidationReport Project(ValidationReport report, ITestbedObjectState match)
    {
        bool table = match is TestbedTableState;
        // Tables match through the object-name rules, while every other object must match its name
        // exactly under ordinal comparison.
        bool Name(string name) => table
            ? TestbedObjectName.Matches(name, match.Object)
            : string.Equals(name, match.Object, StringComparison.Ordinal);
        // An FK or type-conflict issue belongs to a table whether the table is the child or the
        // parent side.
        IReadOnlyList<FkGapIssue> fkGaps = [.. report.FkGaps.Where(issue => Name(issue.ChildObject) || Name(issue.ParentTable))];
        IReadOnlyList<TypeConflictIssue> typeConflicts = [.. report.TypeConflicts.Where(issue => Name(issue.ChildObject) || Name(issue.ParentTable))];
        IReadOnlyList<UnsatisfiedConstraintIssue> unsatisfied = [.. report.UnsatisfiedConstraints.Where(issue => Name(issue.Object) || Name(issue.Table))];
        // An overlap is kept when the object is the procedure or either of the joined tables.
        IReadOnlyList<OverlapIssue> overlaps = [.. report.Overlaps.Where(issue => Name(issue.Object) || Name(issue.LeftTable) || Name(issue.RightTable))];
        List<IAnnotatableIssue> all = [];
        all.AddRange(fkGaps);
        all.AddRange(typeConflicts);
        all.AddRange(unsatisfied);
        all.AddRange(overlaps);
        IReadOnlyList<IAnnotatableIssue> allIssues = all;
        // The source report's schema version and suppression flag are carried over. This keeps a
        // scoped report describing the same run as the full report it was cut from.
        return Assemble(report.JsonSchemaVersion, fkGaps, typeConflicts, unsatisfied, overlaps, allIssues, report.FkGapCheckSuppressed);
    }

    private static ValidationReport Assemble(
        int schemaVersion,
        IReadOnlyList<FkGapIssue> fkGaps,
        IReadOnlyList<TypeConflictIssue> typeConflicts,
        IReadOnlyList<UnsatisfiedConstraintIssue> unsatisfied,
        IReadOnlyList<OverlapIssue> overlaps,
        IReadOnlyList<IAnnotatableIssue> all,
        bool fkGapCheckSuppressed)
    {
        int count = all.Count;
        // Severity is compared as an exact string. Any other value, whatever its case, counts as
        // non-blocking, and the report is OK only when no issue is "blocking".
        int blockingCount = all.Count(issue => issue.Severity == "blocking");
        // Fixable issues are a subset of the blocking ones, so every derived count stays
        // non-negative. For example, 5 issues with 3 blocking and 1 fixable give 2 non-blocking
        // and 2 unfixable.
        int fixableCount = all.Count(issue => issue.Severity == "blocking" && issue.Remediation.EnrichmentFixable);
        ValidationCounts counts = new(
            count,
            blockingCount,
            count - blockingCount,
            fixableCount,
            blockingCount - fixableCount,
            fkGaps.Count,
            typeConflicts.Count,
            unsatisfied.Count,
            overlaps.Count);
        return new ValidationReport(schemaVersion, blockingCount == 0, counts, fkGaps, typeConflicts, unsatisfied, overlaps, fkGapCheckSuppressed);
    }

    /// <summary>Attaches to each issue the primary value and remediation mapped from its kind.</summary>
    private static IReadOnlyList<T> Annotate<T>(IReadOnlyList<T> raw) where T : IAnnotatableIssue<T> =>
        raw.Select(issue =>
        {
            (string primary, Remediation remediation) = RemediationMapper.Map(issue.Kind);
            // Remediation depends on Kind alone, so issues of the same kind always share the same
            // primary value and remediation.
            return issue.WithAnnotation(primary, remediation);
        }).ToArray();

    /// <summary>Finishes an ordering by kind and then id, keeping the first issue for each id.</summary>
    private static IReadOnlyList<T> ByKindThenId<T>(IOrderedEnumerable<T> ordered) where T : IAnnotatableIssue =>
        ordered.ThenBy(issue => issue.Kind, StringComparer.Ordinal)
               .ThenBy(issue => issue.Id, StringComparer.Ordinal)
               .GroupBy(issue => issue.Id, StringComparer.Ordinal)
               .Select(group => group.First())
               .ToArray();

    private static IReadOnlyList<FkGapIssue> SortFk(IReadOnlyList<FkGapIssue> issues) =>
        ByKindThenId(issues.OrderBy(issue => issue.ChildObject, StringComparer.Ordinal)
                           .ThenBy(issue => string.Join("+", issue.ChildColumns), StringComparer.Ordinal));

    private static IReadOnlyList<TypeConflictIssue> SortType(IReadOnlyList<TypeConflictIssue> issues) =>
        ByKindThenId(issues.OrderBy(issue => issue.ChildObject, StringComparer.Ordinal)
                           .ThenBy(issue => string.Join("+", issue.ChildColumns), StringComparer.Ordinal));

    private static IReadOnlyList<UnsatisfiedConstraintIssue> SortUnsat(IReadOnlyList<UnsatisfiedConstraintIssue> issues) =>
        ByKindThenId(issues.OrderBy(issue => issue.Object, StringComparer.Ordinal)
                           .ThenBy(issue => issue.Column ?? string.Empty, StringComparer.Ordinal));

    private static IReadOnlyList<OverlapIssue> SortOverlap(IReadOnlyList<OverlapIssue> issues) =>
        ByKindThenId(issues.OrderBy(issue => issue.Object, StringComparer.Ordinal)
                           .ThenBy(issue => issue.LeftTable, StringComparer.Ordinal)
                           .ThenBy(issue => string.Join("+", issue.LeftColumns), StringComparer.Ordinal));

    /// <summary>Indexes every issue row of a report by the normalized names it carries, so the rows naming a table are picked without scanning the whole report.</summary>
    private sealed class IssuesByTableName
    {
        private readonly ValidationReport _report;
        private readonly RowsByKey _fkGaps;
        private readonly RowsByKey _typeConflicts;
        private readonly RowsByKey _unsatisfied;
        private readonly RowsByKey _overlaps;

        public IssuesByTableName(ValidationReport report)
        {
            _report = report;
            _fkGaps = Index(_report.FkGaps, issue => [issue.ChildObject, issue.ParentTable]);
            _typeConflicts = Index(_report.TypeConflicts, issue => [issue.ChildObject, issue.ParentTable]);
            _unsatisfied = Index(_report.UnsatisfiedConstraints, issue => [issue.Object, issue.Table]);
            _overlaps = Index(_report.Overlaps, issue => [issue.Object, issue.LeftTable, issue.RightTable]);
        }

        public ValidationReport Naming(string table)
        {
            // The key is normalized the same way as the indexed names, so a table named with
            // different spelling still finds its rows.
            string scopedTable = TestbedObjectName.Normalize(table);
            return _report with {
                FkGaps = Pick(_report.FkGaps, _fkGaps, scopedTable),
                TypeConflicts = Pick(_report.TypeConflicts, _typeConflicts, scopedTable),
                UnsatisfiedConstraints = Pick(_report.UnsatisfiedConstraints, _unsatisfied, scopedTable),
                Overlaps = Pick(_report.Overlaps, _overlaps, scopedTable),
            };
        }

        private static RowsByKey Index<T>(IReadOnlyList<T> issues, Func<T, string[]> names)
        {
            RowsByKey index = new();
            // Rows are indexed by their position in the report list, and Pick maps those positions
            // back to the report's own rows.
            for (int i = 0; i < issues.Count; i++)
                foreach (string name in names(issues[i]))
                    if (!string.IsNullOrEmpty(name)) index.Add(TestbedObjectName.Normalize(name), i);
            return index;
        }

        private static IReadOnlyList<T> Pick<T>(IReadOnlyList<T> issues, RowsByKey index, string key) =>
            [.. index.For(key).Select(i => issues[i])];
    }
}
