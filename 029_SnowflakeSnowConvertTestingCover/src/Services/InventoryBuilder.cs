/*
 * Writes one JSON inventory per registry procedure and reads them back into an index keyed by
 * procedure id. BuildAsync walks each procedure's converted file with the Snowflake walker and
 * reads the source nodes. The alignment orchestrator then gives those nodes match keys, and both
 * views are stored with the source file's SHA-256. InventoryLoader finds the files by the same
 * FileSuffix. A procedure that fails is logged and listed in the outcome while the others
 * continue. FileChecksum hashes files in the same lower-case hex form as SourceChecksum.
 */
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Services;

/// <summary>
/// Builds one <c>&lt;procedureId&gt;.inventory.json</c> per in-scope registry procedure: the converted view
/// walked from the converted file with the Snowflake walker, the source view read from the mapping artifact and aligned
/// to the converted statements.
/// Written from its callers (CoverageReportOrchestrator, IInventoryLoader).
/// </summary>
internal sealed class InventoryBuilder(
    IRegistryReader registryReader,
    ISourceNodeReader sourceNodeReader,
    DialectWalkerFactoryRegistry walkers,
    Alignment.AlignmentOrchestrator alignment,
    IFileSystem fs,
    IScaiLogger logger) : IInventoryBuilder
{
    /// <summary>
    /// The loader selects files only by this suffix, so inventories written under another suffix
    /// are not loaded.
    /// </summary>
    internal const string FileSuffix = ".inventory.json";

    public async Task<InventoryBuildOutcome> BuildAsync(InventoryOptions options, CancellationToken ct)
    {
        // Without an output directory, inventories go to .scai/coverage under the project root;
        // CreateDirectory does nothing when the directory already exists.
        var outputDir = options.OutputDirectory ?? Path.Combine(options.ProjectRoot, ".scai", "coverage");
        fs.Directory.CreateDirectory(outputDir);
        // A null ProcedureIds keeps every entry the reader returns; an empty set keeps none.
        var entries = registryReader.ReadEntries(options.ProjectRoot, options.PinnedProcedureIds).Entries
            .Where(e => options.ProcedureIds is null || options.ProcedureIds.Contains(e.Id))
            .ToList();
        var failed = new List<string>();
        var written = 0;
        foreach (var entry in entries)
        {
            // Cancellation is checked between entries and passes through the catch filter below,
            // so it ends the build instead of being recorded as a failed entry.
            ct.ThrowIfCancellationRequested();
            try
            {
                var converted = entry.ConvertedFilePath is null
                    ? null
                    : Path.Combine(options.ProjectRoot, entry.ConvertedFilePath);
                // With no converted path, or no file at that path, the walk stays at its default,
                // and the `?? []` below turns its missing lists into empty ones.
                var walk = converted is not null && fs.File.Exists(converted)
                    ? walkers.GetFactory(SourceDialect.Snowflake).CreateWalker().Walk(fs.File.ReadAllText(converted), entry.Id)
                    : default;
                var source = Path.Combine(options.ProjectRoot, entry.SourceFilePath);
                // A null from TryRead is treated as no nodes.
                var nodes = options.ReadSourceNodes ? sourceNodeReader.TryRead(entry, options.ProjectRoot) ?? [] : [];
                // The source nodes take the match keys of the converted statements the mapping pairs them with.
                await alignment.AlignAsync(nodes, entry, options.ProjectRoot, ct);
                // SourceChecksum is null when the source file is absent; GeneratedAt is the UTC
                // time in round-trip format.
                var inventory = new ProcedureInventory
                {
                    ProcedureId = entry.Id,
                    ProcedureFqn = entry.CanonicalName,
                    TargetFqn = entry.TargetCanonicalName,
                    SourceDialect = options.SourceDialect.ToString(),
                    SourceChecksum = fs.File.Exists(source)
                        ? Convert.ToHexString(SHA256.HashData(fs.File.ReadAllBytes(source))).ToLowerInvariant()
                        : null,
                    SourceFilePath = entry.SourceFilePath,
                    ConvertedFilePath = entry.ConvertedFilePath,
                    NestedCallTargets = [.. walk.NestedCallTargets ?? []],
                    GeneratedAt = DateTimeOffset.UtcNow.ToString("O"),
                    Nodes = nodes,
                    ConvertedNodes = [.. walk.Nodes ?? []],
                };
                await fs.File.WriteAllTextAsync(
                    Path.Combine(outputDir, entry.Id + FileSuffix), JsonSerializer.Serialize(inventory), ct);
                // Each entry either increments written or lands in failed, so Written plus
                // FailedIds.Count equals TotalEntries when the build is not cancelled.
                written++;
            }
            catch (Exception exception) when (exception is not OperationCanceledException)
            {
                logger.Error("Could not build the coverage inventory of a procedure", exception,
                    new Dictionary<string, object> { ["code_unit_id"] = entry.Id });
                failed.Add(entry.Id);
            }
        }

        return new InventoryBuildOutcome { TotalEntries = entries.Count, Written = written, FailedIds = failed };
    }
}

/// <summary>Reads back the inventories <see cref="InventoryBuilder"/> wrote.</summary>
internal sealed class InventoryLoader(IFileSystem fs) : IInventoryLoader
{
    public IReadOnlyDictionary<string, ProcedureInventory> LoadIndex(string inventoryDir)
    {
        var index = new Dictionary<string, ProcedureInventory>(StringComparer.Ordinal);
        // A missing directory gives an empty index rather than an error.
        if (!fs.Directory.Exists(inventoryDir))
            return index;
        foreach (var file in fs.Directory.GetFiles(inventoryDir, "*" + InventoryBuilder.FileSuffix))
        {
            var inventory = JsonSerializer.Deserialize<ProcedureInventory>(fs.File.ReadAllText(file))!;
            // The key is the ProcedureId inside the file, not the file name; when two files hold
            // the same id, the one enumerated later wins.
            index[inventory.ProcedureId] = inventory;
        }

        return index;
    }
}

/// <summary>SHA-256 of a file, lower-case hex; null when the file cannot be read.</summary>
internal sealed class FileChecksum(IFileSystem fs) : IFileChecksum
{
    public string TryCompute(string absolutePath)
    {
        try
        {
            return Convert.ToHexString(SHA256.HashData(fs.File.ReadAllBytes(absolutePath))).ToLowerInvariant();
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Only I/O and access errors give null; any other exception reaches the caller.
            return null!;
        }
    }
}
