/*
 * Finds in-scope procedure code units in the registry and uses a CoverageArtifactStore to record
 * coverage baselines and prepare coverage analyses for them. Every file path is resolved inside
 * the project root and rejected if it passes through a reparse point. SaveBaselines stores a
 * baseline only when the converted file matches the latest deterministic artifact and the source
 * checksum matches the registry. Prepare freezes the current converted, source and dependency
 * content, re-reads it to detect changes during the freeze, analyzes against the current baseline
 * and writes a summary back in one batch. IO and access errors for a unit become warnings or
 * rejection reasons.
 */
using System.IO.Abstractions;
using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.History;

namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

public sealed class CoverageArtifactCoordinator(ICodeUnitRegistryProvider registry, IFileSystem fs) : ICoverageArtifactCoordinator
{
    private readonly ICodeUnitRegistryProvider _registry = registry;
    private readonly IFileSystem _fs = fs;

    /// <summary>
    /// Error text returned by Resolve when the combined path normalizes to somewhere outside the
    /// root boundary.
    /// </summary>
    private const string EscapesProjectRoot = "Coverage path escapes project root.";
    /// <summary>
    /// Error text returned by Resolve when any existing entry between the path and the root is a
    /// reparse point.
    /// </summary>
    private const string ThroughSymbolicLink = "Coverage inputs cannot traverse symbolic links.";

    /// <summary>
    /// Runs with the unit id after FreezeFinal and before the re-read check in PrepareUnit, so any
    /// input it changes makes that unit fail with coverage_inputs_changed_during_freeze.
    /// </summary>
    internal Action<string>? AfterFreeze { get; init; }

    /// <summary>
    /// Bindings are sorted ordinally by key, so the same bindings in any dictionary order serialize
    /// to the same JSON, and null bindings serialize as null.
    /// </summary>
    public static string ExecutionContext(
        string connection,
        IReadOnlyDictionary<string, string>? bindings,
        string? database = null) =>
        JsonSerializer.Serialize(new
        {
            connection,
            database,
            bindings = bindings?
                .OrderBy(pair => pair.Key, StringComparer.Ordinal).ToArray()
        });

    /// <summary>
    /// Returns only warnings, so an empty list means every qualifying unit was saved; a failed
    /// registry read yields a single warning and nothing else runs.
    /// </summary>
    public IReadOnlyList<string> SaveBaselines(string projectRoot, string filter)
    {
        var warnings = new List<string>();
        try
        {
            var units = _registry.FindAll(projectRoot, new FindOptions { Filter = filter });
            if (units is null || !units.Ok || units.Data is null)
                return [$"Coverage baselines were not saved: {units?.Error?.Message ?? "registry unreadable"}."];
            var store = new CoverageArtifactStore(_fs, projectRoot);
            // Candidates is lazy and calls File.Exists while enumerating, which is why the outer
            // catch also wraps this loop.
            foreach (var candidate in Candidates(projectRoot, units.Data))
            {
                // A per-unit catch lets one unreadable unit add a warning while the remaining
                // candidates are still processed.
                try
                {
                    var files = BaselineInputs(projectRoot, candidate);
                    if (files.Error is not null)
                    {
                        warnings.Add($"Coverage baseline for {candidate.Id} was not saved: {files.Error}");
                        continue;
                    }
                    // A null value is the NoBaseline case: the unit does not qualify, so it is
                    // skipped without a warning.
                    if (files.Value is null)
                        continue;
                    var saved = store.SaveBaseline(candidate.Id, files.Value.Source, files.Value.Target,
                        files.Value.Mapping);
                    if (!saved.Ok)
                        warnings.Add($"Coverage baseline for {candidate.Id} was not saved: {saved.Error}.");
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                    warnings.Add($"Coverage baseline for {candidate.Id} was not saved: {ex.Message}");
                }
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            warnings.Add($"Coverage baselines were not saved: {ex.Message}");
        }
        return warnings;
    }

    /// <summary>
    /// Shared success carrying null, which separates "nothing to save" from a path failure that
    /// carries an error.
    /// </summary>
    private static readonly CoverageResult<BaselineFiles?> NoBaseline = CoverageResult<BaselineFiles?>.Success(null);

    /// <summary>
    /// Returns accepted ids mapped to their input revision, rejected ids mapped to a reason code,
    /// and warnings; only a failed first registry read returns a Failure.
    /// </summary>
    public CoveragePreparation Prepare(string projectRoot, string filter, bool includeDependencies,
        string executionContext)
    {
        var candidates = new Dictionary<string, string>(StringComparer.Ordinal);
        var rejected = new Dictionary<string, string>(StringComparer.Ordinal);
        var warnings = new List<string>();
        var units = _registry.FindAll(projectRoot,
            new FindOptions { Filter = filter, IncludeDependencies = includeDependencies });
        if (units is null || !units.Ok || units.Data is null)
            return CoveragePreparation.Failure($"Coverage inputs could not be read: {units?.Error?.Message ?? "registry unreadable"}.");
        // Materialized once, so the existence checks run a single time and the list can feed both
        // the missing-id scan and the loop.
        var lazyCandidates = Candidates(projectRoot, units.Data).ToList();
        var unitsById = UnitsById(units.Data);
        // Dependency ids with no unit in the first result, deduplicated and sorted ordinally so
        // the follow-up query is stable.
        var missingIds = lazyCandidates.SelectMany(candidate => candidate.DependencyIds).Distinct(StringComparer.Ordinal).Where(id => !unitsById.ContainsKey(id)).Order(StringComparer.Ordinal).ToList();
        if (missingIds.Count > 0)
        {
            // IdIn returns null when any id contains a single quote, and that null is passed as
            // the filter.
            var dependencies = _registry.FindAll(projectRoot, new FindOptions { Filter = IdIn(missingIds) });
            if (dependencies is not null && dependencies.Ok && dependencies.Data is not null)
            {
                foreach (var dependency in dependencies.Data)
                    if (dependency.Id is { } id)
                        unitsById.TryAdd(id, dependency);
            }
            else
                warnings.Add($"Coverage dependency context could not be read: {dependencies?.Error?.Message ?? "registry unreadable"}.");
        }
        var store = new CoverageArtifactStore(_fs, projectRoot);
        var updates = new List<(string Id, IDictionary<string, object?> Extensions)>();
        foreach (var candidate in lazyCandidates)
        {
            try
            {
                var analysis = PrepareUnit(projectRoot, store, candidate, unitsById, executionContext, warnings);
                // Accepts only a result with a non-null value and no error; otherwise the error,
                // or a generic code, becomes the rejection reason.
                if (analysis is not { Value: { } value, Error: null })
                {
                    rejected[candidate.Id] = analysis.Error ?? "coverage_inputs_unreadable";
                    continue;
                }
                candidates[candidate.Id] = value.InputRevision;
                updates.Add((candidate.Id, new Dictionary<string, object?>
                {
                    ["extensions.coverageMapping"] = Summary(projectRoot, store, value)
                }));
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                rejected[candidate.Id] = "coverage_inputs_unreadable";
                warnings.Add($"Coverage inputs for {candidate.Id} could not be prepared: {ex.Message}");
            }
        }
        // The batch write only happens when at least one unit was accepted.
        if (updates.Count > 0)
        {
            var write = _registry.UpdateBatch(projectRoot, updates,
                new WriteOptions { ChecksumMode = ChecksumMode.None });
            // Any non-Ok result or any failed entry adds one warning, but accepted units stay
            // accepted.
            if (write is not { Ok: true, Data.Failed.Count: 0 })
                warnings.Add($"Coverage summary was not recorded in the registry: {write?.Error?.Message ?? "partial write"}.");
        }
        return new CoveragePreparation(candidates, rejected, warnings);
    }

    /// <summary>
    /// The steps run in this order: resolve paths, check the baseline pointer, read content,
    /// checksum dependencies, freeze, run the hook, re-read and compare, then analyze. The source
    /// is optional: a unit without a source path freezes null source content.
    /// </summary>
    private CoverageResult<CoverageAnalysis> PrepareUnit(string projectRoot,
        CoverageArtifactStore store, CoverageCandidate candidate,
        IReadOnlyDictionary<string, CodeUnit> unitsById, string executionContext,
        List<string> warnings)
    {
        var converted = Resolve(projectRoot, candidate.ConvertedPath);
        if (converted is not { Error: null, Value: { } convertedFile }) return Rejected(candidate.Id, converted.Error, warnings);
        var sourcePath = candidate.Unit.Files?.Source?.Path;
        var source = sourcePath is null ? null : Resolve(projectRoot, sourcePath);
        if (source is not null && source.Error is { } sourceError) return Rejected(candidate.Id, sourceError, warnings);
        var sourceFile = source?.Value;
        var baseline = store.CurrentBaseline(candidate.Id);
        // A bad baseline pointer is returned directly as the rejection reason without the warning
        // that Rejected adds.
        if (baseline is not { Error: null }) return CoverageResult<CoverageAnalysis>.Failure(baseline.Error ?? "baseline_pointer_invalid");
        var targetContent = _fs.File.ReadAllBytes(convertedFile);
        var sourceContent = ReadIfPresent(sourceFile);
        var dependencyRead = DependencyChecksums(projectRoot, unitsById, candidate);
        if (dependencyRead is not { Error: null, Value: { } copied }) return Rejected(candidate.Id, dependencyRead.Error, warnings);
        // The execution context and the sorted dependency checksums are frozen together, so a
        // change to either alters the frozen dependency record.
        var dependencies = System.Text.Json.JsonSerializer.Serialize(new { executionContext, projects = copied });
        var frozen = store.FreezeFinal(candidate.Id, targetContent, sourceContent, dependencies);
        if (frozen is not { Error: null, Value: { } final }) return CoverageResult<CoverageAnalysis>.Failure(frozen.Error ?? "artifact_unreadable");
        AfterFreeze?.Invoke(candidate.Id);
        // Converted bytes, source bytes and dependency checksums must all match what was frozen.
        // Otherwise the analysis would describe content that no longer exists on disk.
        if (!_fs.File.ReadAllBytes(convertedFile).SequenceEqual(targetContent) || !SameBytes(ReadIfPresent(sourceFile), sourceContent) ||
            DependencyChecksums(projectRoot, unitsById, candidate) is not { Error: null, Value: { } current } || !current.SequenceEqual(copied))
            return CoverageResult<CoverageAnalysis>.Failure("coverage_inputs_changed_during_freeze");
        return store.Analyze(candidate.Id, baseline.Value, final);
    }

    /// <summary>
    /// Puts the detailed reason in the warning but returns only the generic code as the rejection
    /// reason.
    /// </summary>
    private static CoverageResult<CoverageAnalysis> Rejected(string unitId, string? reason, List<string> warnings)
    {
        warnings.Add($"Coverage inputs for {unitId} could not be prepared: {reason ?? "coverage_inputs_unreadable"}");
        return CoverageResult<CoverageAnalysis>.Failure("coverage_inputs_unreadable");
    }

    /// <summary>
    /// Null for a null path or a file that does not exist.
    /// </summary>
    private byte[]? ReadIfPresent(string? path) =>
        path is not null && _fs.File.Exists(path) ? _fs.File.ReadAllBytes(path) : null;

    /// <summary>
    /// Two nulls are equal; null and non-null never are.
    /// </summary>
    private static bool SameBytes(byte[]? left, byte[]? right) =>
        left is null ? right is null : right is not null && left.SequenceEqual(right);

    private sealed record DependencyChecksum(string Id, string Checksum);
    /// <summary>
    /// Any status other than rule_verified counts as incomplete. For example, 5 relationships with
    /// 2 unverified give verified 3 and incomplete 2. The mapping path is made relative to the
    /// project root.
    /// </summary>
    private object Summary(string projectRoot, CoverageArtifactStore store, CoverageAnalysis analysis)
    {
        var incomplete = analysis.Relationships.Count(relationship => relationship.Status != "rule_verified");
        return new
        {
            analysis.BaselineRevision,
            analysis.FinalRevision,
            analysis.InputRevision,
            analysis.ProcessingStatus,
            mapping = _fs.Path.GetRelativePath(projectRoot, _fs.Path.Combine(store.UnitDirectory(analysis.UnitId),
                "analyses", analysis.InputRevision)),
            analysis.Gap,
            pairs = new { verified = analysis.Relationships.Count - incomplete, incomplete }
        };
    }

    /// <summary>
    /// Excludes the unit itself and sorts ordinally, so two runs produce lists that SequenceEqual
    /// can compare through record equality. An unknown unit, a missing converted path or a missing
    /// file gives "missing"; a path that fails Resolve fails the whole list.
    /// </summary>
    private CoverageResult<List<DependencyChecksum>> DependencyChecksums(string projectRoot,
        IReadOnlyDictionary<string, CodeUnit> unitsById, CoverageCandidate candidate)
    {
        var projects = new List<DependencyChecksum>();
        foreach (var dependencyId in candidate.DependencyIds.Where(id => id != candidate.Id).Order(StringComparer.Ordinal))
        {
            var path = unitsById.GetValueOrDefault(dependencyId)?.Files?.Converted?.Path;
            string? resolved = null;
            if (path is not null)
            {
                var checked_ = Resolve(projectRoot, path);
                if (checked_.Error is { } rejected) return CoverageResult<List<DependencyChecksum>>.Failure(rejected);
                resolved = checked_.Value;
            }
            var bytes = ReadIfPresent(resolved);
            projects.Add(new DependencyChecksum(dependencyId, bytes is null
                ? "missing" : CoverageArtifactStore.HashBytes(bytes)));
        }
        return CoverageResult<List<DependencyChecksum>>.Success(projects);
    }

    /// <summary>
    /// Units without an id are skipped; on duplicate ids the first one wins.
    /// </summary>
    private static Dictionary<string, CodeUnit> UnitsById(IEnumerable<CodeUnit> units)
    {
        var dictionary = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (var unit in units)
            if (unit.Id is { } id)
                dictionary.TryAdd(id, unit);
        return dictionary;
    }

    /// <summary>
    /// For ["a", "b"] this builds id IN ('a', 'b'); any id containing a quote makes the whole
    /// result null instead.
    /// </summary>
    private static string? IdIn(IReadOnlyList<string> ids) =>
        ids.Any(id => id.Contains('\'', StringComparison.Ordinal)) ? null :
            "id IN (" + string.Join(", ", ids.Select(id => $"'{id}'")) + ")";

    /// <summary>
    /// Fails only on path errors. Missing source path or checksum, an absent source file, missing
    /// or ambiguous artifacts, mismatched run folders, differing deterministic output, or a changed
    /// source checksum all return NoBaseline.
    /// </summary>
    private CoverageResult<BaselineFiles?> BaselineInputs(string projectRoot, CoverageCandidate candidate)
    {
        var converted = Resolve(projectRoot, candidate.ConvertedPath);
        if (converted is not { Error: null, Value: { } convertedFile }) return NotReadable(converted);
        if (candidate.Unit.Files?.Source is not { Path: { } path, Checksum: { } checksum })
            return NoBaseline;
        var source = Resolve(projectRoot, path);
        if (source is not { Error: null, Value: { } sourceFile }) return NotReadable(source);
        if (!_fs.File.Exists(sourceFile)) return NoBaseline;
        var artifacts = candidate.Unit.Files.Artifacts?.Path;
        var artifactRoot = artifacts is null ? null : Resolve(projectRoot, artifacts);
        if (artifactRoot is not null && artifactRoot.Error is not null) return NotReadable(artifactRoot);
        string? mapping = Latest(artifactRoot?.Value, "mapping", "*.mapping.json");
        string? deterministic = Latest(artifactRoot?.Value, "deterministic", "*.sql");
        // The newest mapping and deterministic files must sit in run folders with the same name,
        // so both come from one run.
        if (mapping is null || deterministic is null ||
            _fs.Path.GetFileName(_fs.Path.GetDirectoryName(mapping))
                != _fs.Path.GetFileName(_fs.Path.GetDirectoryName(deterministic)))
            return NoBaseline;
        var targetContent = _fs.File.ReadAllBytes(convertedFile);
        if (!_fs.File.ReadAllBytes(deterministic).SequenceEqual(targetContent) ||
            Registry.ComputeFileChecksum(sourceFile).ToString() != checksum.ToString())
            return NoBaseline;
        return CoverageResult<BaselineFiles?>.Success(new BaselineFiles(
            _fs.File.ReadAllBytes(sourceFile), targetContent, _fs.File.ReadAllBytes(mapping)));
    }

    private static CoverageResult<BaselineFiles?> NotReadable(CoverageResult<string> rejected) =>
        CoverageResult<BaselineFiles?>.Failure(rejected.Error ?? "coverage_inputs_unreadable");

    /// <summary>
    /// Keeps only in-scope database-object procedures that have an id and a converted path whose
    /// file exists under the root. Null dependency ids are dropped and duplicates collapse in the
    /// ordinal set.
    /// </summary>
    private IEnumerable<CoverageCandidate> Candidates(string projectRoot, IReadOnlyList<CodeUnit> units)
    {
        foreach (var unit in units)
        {
            if (unit is not { Id: { } id, Kind: CodeUnitKind.DatabaseObject, Source.ObjectType: ObjectType.Procedure, InScope: true, Files.Converted.Path: { } convertedPath }) continue;
            if (!_fs.File.Exists(_fs.Path.Combine(projectRoot, convertedPath))) continue;
            var dependencyIds = unit.Dependencies?.DependsOn?.Select(dependency => dependency.Id)
                .OfType<string>().ToHashSet(StringComparer.Ordinal) ?? new HashSet<string>();
            yield return new CoverageCandidate(id, convertedPath, dependencyIds, unit);
        }
    }

    /// <summary>
    /// The boundary ends with a separator, so root /p accepts /p/x but rejects /p2/x. A relative
    /// path of ../q/x normalizes outside the root and fails.
    /// </summary>
    private CoverageResult<string> Resolve(string root, string relative)
    {
        var full = _fs.Path.GetFullPath(_fs.Path.Combine(root, relative));
        var boundary = _fs.Path.GetFullPath(root).TrimEnd(_fs.Path.DirectorySeparatorChar) + _fs.Path.DirectorySeparatorChar;
        if (!full.StartsWith(boundary, CoverageArtifactStore.PathComparison))
            return CoverageResult<string>.Failure(EscapesProjectRoot);
        // Walks from the full path up towards the root, checking each existing entry. The root
        // itself is not checked, because its path is one character shorter than the boundary.
        string? ancestor = full;
        while (ancestor != null && ancestor.Length >= boundary.Length)
        {
            if ((_fs.File.Exists(ancestor) || _fs.Directory.Exists(ancestor))
                && (_fs.File.GetAttributes(ancestor) & FileAttributes.ReparsePoint) != 0)
                return CoverageResult<string>.Failure(ThroughSymbolicLink);
            ancestor = _fs.Path.GetDirectoryName(ancestor);
        }
        return CoverageResult<string>.Success(full);
    }

    /// <summary>
    /// Picks the ordinally greatest subfolder, so run-02 wins over run-01, and requires exactly one
    /// file matching the pattern; none or several give null.
    /// </summary>
    private string? Latest(string? artifacts, string folder, string pattern)
    {
        if (artifacts is null || !_fs.Directory.Exists(_fs.Path.Combine(artifacts, folder))) return null;
        string? directory = _fs.Directory.EnumerateDirectories(_fs.Path.Combine(artifacts, folder))
            .OrderDescending(StringComparer.Ordinal).FirstOrDefault();
        if (directory is null) return null;
        var files = _fs.Directory.EnumerateFiles(directory, pattern).ToList();
        return files.Count == 1 ? files[0] : null;
    }

    /// <summary>
    /// Bytes handed to SaveBaseline for one unit.
    /// </summary>
    private sealed record BaselineFiles(byte[] Source, byte[] Target, byte[] Mapping);

    /// <summary>
    /// DependencyIds is the deduplicated set from the unit's DependsOn entries and may include the
    /// unit's own id.
    /// </summary>
    private sealed record CoverageCandidate(string Id, string ConvertedPath,
        IReadOnlySet<string> DependencyIds, CodeUnit Unit);
}
