/*
 * Reads testbed JSON artifacts from disk and reports every outcome as a Result with an error code
 * instead of throwing. ReadObjectArtifactAsync looks in an object's testbed subdirectory, accepts
 * zero or one artifact file, and passes it to ReadFileAsync, which deserializes it and derives the
 * object name from the file stem. ReadOwnedTableArtifactsAsync walks the tables subdirectory and
 * reuses ReadObjectArtifactAsync for each table directory. All file access goes through the
 * injected IFileSystem.
 */
namespace Snowflake.SnowConvert.Testbed.Spec;

using System.IO.Abstractions;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed class TestbedArtifactReader : ITestbedArtifactReader
{
    private const string ArtifactSuffix = ".testbed.json";

    /// <summary>Nested under the object's own artifacts directory; holds the object's testbed artifact.</summary>
    internal const string TestbedDirectoryName = "testbed";

    /// <summary>Nested under the directory passed to <see cref="ReadOwnedTableArtifactsAsync" /> — one subdirectory per owned table.</summary>
    internal const string OwnedTablesDirectoryName = "tables";

    /// <summary>
    /// Keys are expected in snake_case, so a property such as ObjectName binds to object_name.
    /// </summary>
    private static readonly JsonSerializerOptions ReadOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,

        // Property names are matched case-insensitively, so differently cased keys in an authored artifact still bind.
        PropertyNameCaseInsensitive = true,
    };

    private readonly IFileSystem _fileSystem;

    /// <summary>
    /// Without an argument the real disk-backed file system is used; any other IFileSystem can be
    /// passed in its place.
    /// </summary>
    public TestbedArtifactReader(IFileSystem? fileSystem = null) => _fileSystem = fileSystem ?? new FileSystem();

    public async Task<Result<DiscoveredArtifact?>> ReadObjectArtifactAsync(
        string artifactsDirectory,
        CancellationToken cancellationToken = default)
    {
        var testbedDirectory = _fileSystem.Path.Combine(artifactsDirectory, TestbedDirectoryName);

        List<string> files;
        try
        {
            // No `testbed/` directory is the common case — only objects with extra tables author one.
            if (!_fileSystem.Directory.Exists(testbedDirectory))
            {
                return Result<DiscoveredArtifact?>.Success(null);
            }

            // Only top-level files ending in .testbed.json count, so testbed/sub/x.testbed.json is
            // never seen.
            files = _fileSystem.Directory.EnumerateFiles(testbedDirectory, $"*{ArtifactSuffix}", SearchOption.TopDirectoryOnly)
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToList();
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<DiscoveredArtifact?>.Failure(
                "TBD0006",
                $"Failed to read artifacts under '{artifactsDirectory}': {exception.Message}");
        }

        // An existing but empty testbed directory is treated like a missing one: success with no
        // artifact.
        if (files.Count == 0)
        {
            return Result<DiscoveredArtifact?>.Success(null);
        }

        // Two or more artifacts are an error rather than a choice between them.
        if (files.Count > 1)
        {
            return Result<DiscoveredArtifact?>.Failure(
                "TBD0010",
                $"Object directory '{artifactsDirectory}' has {files.Count} testbed artifacts; expected at most one.");
        }

        var read = await ReadFileAsync(files[0], cancellationToken);
        // A successful read from ReadFileAsync always carries a non-null artifact, so a null
        // result from this method only means none was authored.
        return read.Ok ? Result<DiscoveredArtifact?>.Success(read.Data) : Result<DiscoveredArtifact?>.Failure(read.Error!);
    }

    public async Task<Result<IReadOnlyList<OwnedTableArtifact>>> ReadOwnedTableArtifactsAsync(
        string artifactsDirectory,
        CancellationToken cancellationToken = default)
    {
        var tablesRoot = _fileSystem.Path.Combine(artifactsDirectory, OwnedTablesDirectoryName);

        List<string> tableDirectories;
        try
        {
            if (!_fileSystem.Directory.Exists(tablesRoot))
            {
                // A missing tables directory yields an empty list rather than a failure.
                return Result<IReadOnlyList<OwnedTableArtifact>>.Success(Array.Empty<OwnedTableArtifact>());
            }

            // Ordinal sorting fixes the order of the returned list and which failing table is
            // reached first.
            tableDirectories = _fileSystem.Directory.EnumerateDirectories(tablesRoot, "*", SearchOption.TopDirectoryOnly)
                .OrderBy(d => d, StringComparer.Ordinal)
                .ToList();
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<IReadOnlyList<OwnedTableArtifact>>.Failure(
                "TBD0006",
                $"Failed to enumerate owned tables under '{tablesRoot}': {exception.Message}");
        }

        var owned = new List<OwnedTableArtifact>(tableDirectories.Count);
        foreach (var tableDir in tableDirectories)
        {
            // Each table directory is read like an object artifacts directory, so its artifact
            // must sit in its own testbed subdirectory, e.g.
            // tables/Orders/testbed/Orders.testbed.json.
            var read = await ReadObjectArtifactAsync(tableDir, cancellationToken);
            if (!read.Ok)
            {
                // The first failing table ends the whole read, and the artifacts already read are
                // dropped.
                return Result<IReadOnlyList<OwnedTableArtifact>>.Failure(read.Error!);
            }

            // Table directories without an artifact are skipped.
            if (read.Data is not null)
            {
                owned.Add(new OwnedTableArtifact(tableDir, read.Data));
            }
        }

        return Result<IReadOnlyList<OwnedTableArtifact>>.Success(owned);
    }

    private async Task<Result<DiscoveredArtifact?>> ReadFileAsync(string file, CancellationToken cancellationToken)
    {
        TestbedArtifact? artifact;
        try
        {
            await using var stream = _fileSystem.File.OpenRead(file);
            // The await using declaration disposes the stream whether deserialization succeeds or
            // throws.
            artifact = await JsonSerializer.DeserializeAsync<TestbedArtifact>(stream, ReadOptions, cancellationToken);
        }
        catch (JsonException exception)
        {
            // Parse and I/O failures share code TBD0009; only the message tells them apart.
            return Result<DiscoveredArtifact?>.Failure("TBD0009", $"Malformed artifact '{file}': {exception.Message}");
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<DiscoveredArtifact?>.Failure("TBD0009", $"Could not read artifact '{file}': {exception.Message}");
        }

        if (artifact is null)
        {
            // A file containing the JSON literal null deserializes to null without throwing, so it
            // is rejected here.
            return Result<DiscoveredArtifact?>.Failure("TBD0009", $"Artifact deserialized to null: '{file}'.");
        }

        // The stem comes from the file name; the artifact resolves its object name from it.
        var stem = StemOf(file);
        // For dbo.Employees.testbed.json the stem is dbo.Employees, and the artifact turns that
        // stem into the object name.
        return Result<DiscoveredArtifact?>.Success(new DiscoveredArtifact(stem, artifact.ResolvedName(stem), artifact));
    }

    /// <summary>The file name minus its <c>.testbed.json</c> suffix; a non-conforming name is used whole.</summary>
    private string StemOf(string file)
    {
        var name = _fileSystem.Path.GetFileName(file);
        // The suffix test is ordinal and case-sensitive, so a file named X.TESTBED.JSON keeps its
        // whole name as its stem.
        return name.EndsWith(ArtifactSuffix, StringComparison.Ordinal)
            ? name[..^ArtifactSuffix.Length]
            : name;
    }

    public sealed record DiscoveredArtifact(string Stem, string ObjectName, TestbedArtifact Artifact);

    /// <summary>
    /// Pairs an artifact with the table directory it was found in.
    /// </summary>
    public sealed record OwnedTableArtifact(string ArtifactsDirectory, DiscoveredArtifact Discovered);
}
