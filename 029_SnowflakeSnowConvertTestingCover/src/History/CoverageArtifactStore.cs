/*
 * Keeps coverage artifacts in write-once directories under the project's artifacts/coverage
 * folder, named by SHA-256 hashes of the unit id and of each artifact's inputs. Baselines and
 * finals are hashed into a revision, and their bytes and metadata are written to a scratch
 * directory that is then moved into place. Analyses are cached under a revision built from the
 * baseline and final revisions plus the parser and rule versions. The save, freeze and analyze
 * paths run their writes through Guarded, which checks path containment and turns I/O failures
 * into result errors. A pointer file names the current baseline revision.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Snowflake.SnowConvert.Testing.Coverage.Services;
using Miberia.SnowFlake.Script.Parser;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

/// <summary>
/// Baseline metadata: the checksums are uppercase hex SHA-256 of the raw source, target and mapping
/// bytes.
/// </summary>
public sealed record CoverageBaseline
{
    public string SchemaVersion { get; init; } = "1";
    public required string Revision { get; init; }
    public required string UnitId { get; init; }
    public required string SourceChecksum { get; init; }
    public required string TargetChecksum { get; init; }
    public required string MappingChecksum { get; init; }
}

/// <summary>
/// Final metadata: SourceChecksum is null when FreezeFinal receives no source bytes.
/// </summary>
public sealed record CoverageFinal
{
    public string SchemaVersion { get; init; } = "1";
    public required string Revision { get; init; }
    public required string UnitId { get; init; }
    public required string TargetChecksum { get; init; }
    public required string ContextChecksum { get; init; }
    public string? SourceChecksum { get; init; }
}

public sealed partial class CoverageArtifactStore(IFileSystem fs, string projectRoot)
{
    /// <summary>
    /// SchemaVersion is the first part of every revision hash, so changing it gives every new
    /// artifact a different directory name.
    /// </summary>
    public const string SchemaVersion = "1", RuleVersion = "1", MetadataFileName = "metadata.json";
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };
    /// <summary>
    /// Uses the parser assembly's module version id, so a rebuilt parser changes this value and
    /// ReadAnalysis rejects analyses that were stored under the old value.
    /// </summary>
    public static string ParserVersion { get; } = typeof(SfsParser).Assembly.ManifestModule.ModuleVersionId.ToString();
    public static StringComparison PathComparison => PathGuard.Comparison;
    internal IFileSystem FileSystem => fs; internal string ProjectRoot => projectRoot;
    public string Root => fs.Path.Combine(projectRoot, "artifacts", "coverage");
    /// <summary>
    /// Hashing the unit id turns any id into a 64-character hex folder name.
    /// </summary>
    public string UnitDirectory(string unitId) => fs.Path.Combine(Root, Hash(unitId));
    public string BaselineFile(string unitId, string revision, string name) => fs.Path.Combine(UnitDirectory(unitId), "baselines", revision, name);
    public string FinalTargetPath(string unitId, string revision) => fs.Path.Combine(UnitDirectory(unitId), "finals", revision, "target.sql");
    /// <summary>
    /// Encodes the text as UTF-8 and returns the digest as 64 uppercase hex characters.
    /// </summary>
    public static string Hash(string text) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
    public static string HashBytes(byte[] bytes) => Convert.ToHexString(SHA256.HashData(bytes));
    /// <summary>
    /// Honors a byte order mark if there is one; without one, StreamReader reads the bytes as
    /// UTF-8.
    /// </summary>
    public static string Decode(byte[] bytes) { using var reader = new StreamReader(new MemoryStream(bytes), detectEncodingFromByteOrderMarks: true); return reader.ReadToEnd(); }

    public CoverageResult<CoverageBaseline> SaveBaseline(string unitId, byte[] source, byte[] target, byte[] mapping)
    {
        // The revision hashes the schema version, unit id and three checksums joined by '|', so
        // identical inputs map to the same directory and a repeated save does nothing new.
        var baseline = new CoverageBaseline
        {
            UnitId = unitId,
            SourceChecksum = HashBytes(source),
            TargetChecksum = HashBytes(target),
            MappingChecksum = HashBytes(mapping),
            Revision = Hash(string.Join('|', SchemaVersion, unitId, HashBytes(source), HashBytes(target), HashBytes(mapping)))
        };
        return Guarded(unitId, () =>
        {
            // WriteOnce reports success if the revision directory already exists, so saving the
            // same content twice is harmless.
            var write = WriteOnce(fs.Path.Combine(UnitDirectory(unitId), "baselines", baseline.Revision), baseline, ("source.sql", source), ("target.sql", target), ("mapping.json", mapping));
            if (!write.Ok) return CoverageResult<CoverageBaseline>.Failure(write.Error!);
            // The pointer is moved only after the revision directory exists, so on this path it
            // never names a revision that is absent from disk; the result is then re-read to
            // validate it.
            WritePointer(fs.Path.Combine(UnitDirectory(unitId), "baseline.json"), baseline.Revision);
            return ReadBaseline(unitId, baseline.Revision);
        });
    }
    public CoverageResult<CoverageBaseline> CurrentBaseline(string unitId)
    {
        var pointer = ReadPointer(fs.Path.Combine(UnitDirectory(unitId), "baseline.json"));
        // Turns the generic pointer error into a baseline-specific code and passes other errors,
        // such as containment failures, through unchanged.
        if (!pointer.Ok) return CoverageResult<CoverageBaseline>.Failure(pointer.Error == "pointer_invalid" ? "baseline_pointer_invalid" : pointer.Error!);
        // A missing pointer file means the unit has no baseline yet, which counts as success with
        // a null value.
        if (pointer.Value is null) return CoverageResult<CoverageBaseline>.Success(null);
        var baseline = ReadBaseline(unitId, pointer.Value);
        return baseline.Ok ? CoverageResult<CoverageBaseline>.Success(baseline.Value) : CoverageResult<CoverageBaseline>.Failure(baseline.Error!);
    }
    internal void WritePointer(string pointer, string revision)
    {
        // The scratch file sits beside the pointer with a random suffix, and Move with overwrite
        // replaces the pointer in one step.
        var scratch = pointer + "." + Guid.NewGuid().ToString("N");
        // After a successful move the scratch file is gone, so the cleanup in finally only matters
        // if the write or the move fails.
        try { fs.File.WriteAllText(scratch, JsonSerializer.Serialize(revision)); fs.File.Move(scratch, pointer, overwrite: true); }
        finally { RemoveScratch(scratch); }
    }
    internal CoverageResult<string?> ReadPointer(string pointer)
    {
        // Containment is checked before existence, and a pointer that is absent is not an error.
        var contained = Contained(pointer); if (!contained.Ok) return CoverageResult<string?>.Failure(contained.Error!); if (!fs.File.Exists(pointer)) return CoverageResult<string?>.Success(null);
        // The file must hold a JSON string; a JSON null, malformed JSON or a read failure all give
        // pointer_invalid.
        try { var value = JsonSerializer.Deserialize<string>(fs.File.ReadAllText(pointer)); return value is null ? CoverageResult<string?>.Failure("pointer_invalid") : CoverageResult<string?>.Success(value); }
        catch (Exception exception) when (exception is JsonException or IOException or UnauthorizedAccessException) { return CoverageResult<string?>.Failure("pointer_invalid"); }
    }

    public CoverageResult<CoverageBaseline> ReadBaseline(string unitId, string revision) => Read<CoverageBaseline>(fs.Path.Combine(UnitDirectory(unitId), "baselines", revision), revision, unitId,
        baseline => baseline.Revision, baseline => baseline.UnitId,
        baseline => [("source.sql", baseline.SourceChecksum), ("target.sql", baseline.TargetChecksum), ("mapping.json", baseline.MappingChecksum)]);

    public CoverageResult<CoverageFinal> FreezeFinal(string unitId, byte[] target, byte[] source, string context)
    {
        var contextBytes = Encoding.UTF8.GetBytes(context);
        var targetChecksum = HashBytes(target);
        var contextChecksum = HashBytes(contextBytes);
        // A null source gives a null checksum, which string.Join treats as empty, so the revision
        // can still be computed.
        var sourceChecksum = source is null ? null : HashBytes(source);
        var final = new CoverageFinal { UnitId = unitId, TargetChecksum = targetChecksum, ContextChecksum = contextChecksum, SourceChecksum = sourceChecksum, Revision = Hash(string.Join('|', SchemaVersion, unitId, targetChecksum, contextChecksum, sourceChecksum)) };
        return Guarded(unitId, () =>
        {
            // Finals have no pointer file, so callers must keep the returned revision to read the
            // final again.
            var write = WriteOnce(fs.Path.Combine(UnitDirectory(unitId), "finals", final.Revision), final, ("target.sql", target), ("context.json", contextBytes)); if (!write.Ok) return CoverageResult<CoverageFinal>.Failure(write.Error!); return ReadFinal(unitId, final.Revision);
        });
    }

    public CoverageResult<CoverageFinal> ReadFinal(string unitId, string revision) => Read<CoverageFinal>(fs.Path.Combine(UnitDirectory(unitId), "finals", revision), revision, unitId, f => f.Revision, f => f.UnitId,
        f => [("target.sql", f.TargetChecksum), ("context.json", f.ContextChecksum)]);
    /// <summary>
    /// A missing baseline becomes "none". For example, parts "1", "none", final revision, parser id
    /// and "1" are joined with '|' and hashed.
    /// </summary>
    public static string AnalysisRevision(string? baselineRevision, string finalRevision) => Hash(string.Join('|', SchemaVersion, baselineRevision ?? "none", finalRevision, ParserVersion, RuleVersion));
    public CoverageResult<CoverageAnalysis> Analyze(string unitId, CoverageBaseline? baseline, CoverageFinal final)
    {
        var inputRevision = AnalysisRevision(baseline?.Revision, final.Revision);
        // Only artifact_missing leads to a new analysis; any other failure, such as
        // analysis_input_mismatch, is returned as it is.
        var existing = ReadAnalysis(unitId, inputRevision); if (existing.Ok) return existing; if (existing.Error != "artifact_missing") return existing;
        CoverageAnalysis analysis;
        try
        {
            var targetBytes = fs.File.ReadAllBytes(FinalTargetPath(unitId, final.Revision));
            string? baselineSource = null, baselineMapping = null;
            // Only the baseline's target.sql and mapping.json are decoded and passed to the
            // analyzer; source.sql is not read here.
            if (baseline is not null) { baselineSource = Decode(fs.File.ReadAllBytes(BaselineFile(unitId, baseline.Revision, "target.sql"))); baselineMapping = Decode(fs.File.ReadAllBytes(BaselineFile(unitId, baseline.Revision, "mapping.json"))); }
            analysis = EndpointAnalyzer.Analyze(inputRevision, ParserVersion, unitId, baseline, baselineSource, baselineMapping, final, Decode(targetBytes));
            // Input reads happen outside Guarded and map to analysis_inputs_unreadable, while
            // write failures inside it map to artifact_write_failed.
            return Guarded(unitId, () =>
            {
                var write = WriteOnce(fs.Path.Combine(UnitDirectory(unitId), "analyses", inputRevision), analysis);
                if (!write.Ok) return CoverageResult<CoverageAnalysis>.Failure(write.Error!);
                return ReadAnalysis(unitId, inputRevision);
            });
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or JsonException) { return CoverageResult<CoverageAnalysis>.Failure("analysis_inputs_unreadable"); }
    }
    public CoverageResult<CoverageAnalysis> ReadAnalysis(string unitId, string inputRevision)
    {
        var read = Read<CoverageAnalysis>(fs.Path.Combine(UnitDirectory(unitId), "analyses", inputRevision), inputRevision, unitId, analysis => analysis.InputRevision, analysis => analysis.UnitId, _ => []);
        // Rejects a stored analysis whose parser or rule version differs from the current one, or
        // whose baseline and final revisions do not hash back to the requested revision.
        if (read.Ok && (read.Value!.ParserVersion != ParserVersion || read.Value.RuleVersion != RuleVersion || AnalysisRevision(read.Value.BaselineRevision, read.Value.FinalRevision) != inputRevision)) return CoverageResult<CoverageAnalysis>.Failure("analysis_input_mismatch");
        return read;
    }

    internal CoverageResult<bool> WriteOnce<T>(string directory, T metadata, params (string Name, byte[] Bytes)[] files)
    {
        var contained = Contained(directory); if (!contained.Ok) return contained;
        // An existing directory counts as done and is not compared with the new content; the
        // hash-based names are what make this sound.
        if (fs.Directory.Exists(directory)) return CoverageResult<bool>.Success(true);
        var parent = fs.Path.GetDirectoryName(directory)!; fs.Directory.CreateDirectory(parent);
        // The scratch directory is a sibling of the target, so Directory.Move renames it within
        // the same parent.
        var scratch = fs.Path.Combine(parent, $".pending-{Guid.NewGuid():N}");
        try
        {
            fs.Directory.CreateDirectory(scratch);
            foreach (var (name, bytes) in files) fs.File.WriteAllBytes(fs.Path.Combine(scratch, name), bytes);
            var json = JsonSerializer.Serialize(metadata, JsonOptions);
            fs.File.WriteAllText(fs.Path.Combine(scratch, MetadataFileName), json);
            // Stores the hash of the exact JSON text written to metadata.json.
            fs.File.WriteAllText(fs.Path.Combine(scratch, "metadata.sha256"), Hash(json));
            // If the move fails and the target still does not exist, the IOException reaches
            // Guarded.
            try { fs.Directory.Move(scratch, directory); } catch (IOException) when (fs.Directory.Exists(directory)) { /* same content won the race */ }
            return CoverageResult<bool>.Success(true);
        }
        finally { RemoveScratch(scratch); }
    }
    private void RemoveScratch(string path)
    {
        // Removes either a directory tree or a single file at the path; lock or permission errors
        // are ignored.
        try { if (fs.Directory.Exists(path)) fs.Directory.Delete(path, true); else if (fs.File.Exists(path)) fs.File.Delete(path); }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException) { /* cleanup is best-effort */ }
    }
    internal CoverageResult<T> Guarded<T>(string unitId, Func<CoverageResult<T>> action)
    {
        // Checks that the unit directory is inside the project before running the action, and
        // reports I/O and permission errors with their message.
        try { var contained = Contained(UnitDirectory(unitId)); if (!contained.Ok) return CoverageResult<T>.Failure(contained.Error!); return action(); }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException) { return CoverageResult<T>.Failure("artifact_write_failed: " + exception.Message); }
    }
    public CoverageResult<bool> Contained(string path)
    {
        // Trimming the trailing separator makes the prefix test exact: with root /p, the path
        // /p2/x fails because it does not start with "/p/".
        var full = fs.Path.GetFullPath(path); var root = fs.Path.GetFullPath(projectRoot).TrimEnd(fs.Path.DirectorySeparatorChar);
        if (!full.StartsWith(root + fs.Path.DirectorySeparatorChar, PathComparison)) return CoverageResult<bool>.Failure("artifact_path_outside_project");
        // Walks upward from the full path to just below the root and rejects any existing part
        // that is a reparse point; parts that do not exist yet are skipped.
        var segment = full; while (segment.Length > root.Length) { if ((fs.File.Exists(segment) || fs.Directory.Exists(segment)) && (fs.File.GetAttributes(segment) & FileAttributes.ReparsePoint) != 0) return CoverageResult<bool>.Failure("artifact_path_symbolic_link"); segment = fs.Path.GetDirectoryName(segment)!; }
        return CoverageResult<bool>.Success(true);
    }
}
