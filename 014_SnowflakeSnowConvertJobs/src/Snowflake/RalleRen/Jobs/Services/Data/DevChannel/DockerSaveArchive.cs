using System.Formats.Tar;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Reads the layers out of a <c>docker save</c> tarball without loading the
/// image.
/// </summary>
/// <remarks>
/// Entries may be reached through symbolic or hard links and may sit behind
/// <c>./</c>; both entry names and link targets are normalized before the
/// lookup. The outer tar is gunzipped when it starts with the gzip magic.
/// </remarks>
internal sealed class DockerSaveArchive : IDisposable
{
    private const string ManifestEntryName = "manifest.json";

    private readonly ILogger logger;

    private DockerSaveArchive(string directory, string configPath, IReadOnlyList<string> layerPaths, ILogger logger)
    {
        this.logger = logger;
        this.Directory = directory;
        this.ConfigPath = configPath;
        this.LayerPaths = layerPaths;
    }

    /// <summary>
    /// Extracts the archive's entries into a fresh scratch directory under the
    /// temp path and resolves the manifest's config and layers.
    /// </summary>
    public static Task<Result<DockerSaveArchive>> OpenAsync(
        string tarballPath,
        ILogger logger,
        CancellationToken cancellationToken)
        => OpenAsync(tarballPath, Path.GetTempPath(), logger, cancellationToken);

    internal static async Task<Result<DockerSaveArchive>> OpenAsync(
        string tarballPath,
        string scratchRoot,
        ILogger logger,
        CancellationToken cancellationToken)
    {
        // A new GUID folder per call keeps concurrent opens from sharing or clobbering scratch
        // files.
        var directory = Path.Combine(scratchRoot, $"scai-dev-image-{Guid.NewGuid():N}");
        System.IO.Directory.CreateDirectory(directory);

        try
        {
            var files = new Dictionary<string, string>(StringComparer.Ordinal);
            var links = new Dictionary<string, string>(StringComparer.Ordinal);
            var blobCount = 0;

            await using (var file = File.OpenRead(tarballPath))
            await using (var archive = await OpenPossiblyGzippedAsync(file, cancellationToken))
            await using (var reader = new TarReader(archive, leaveOpen: false))
            {
                // copyData is false, so each entry's stream must be consumed before the next read
                // moves the reader past it.
                while (await reader.GetNextEntryAsync(copyData: false, cancellationToken) is { } entry)
                {
                    var name = Normalize(entry.Name);
                    switch (entry.EntryType)
                    {
                        case TarEntryType.SymbolicLink or TarEntryType.HardLink:
                            // A symlink names its target relative to the link; a
                            // hard link names it from the archive root.
                            links[name] = entry.EntryType == TarEntryType.HardLink
                                ? Normalize(entry.LinkName)
                                : Normalize(CombineRelative(name, entry.LinkName));
                            break;

                        // Only regular files get a blob; this case must follow the link case so
                        // links are recorded before being skipped.
                        case not TarEntryType.RegularFile and not TarEntryType.V7RegularFile:
                            // Directories, devices and the like carry nothing to extract.
                            break;
                        case var _ when entry.DataStream is null:
                            // A data entry without a stream has nothing to extract.
                            break;
                        default:
                            // Blobs are named by arrival count (0000.blob, 0001.blob, ...) rather
                            // than by entry name, so no entry name, with whatever slashes or dots,
                            // ever becomes a path on disk.
                            var target = Path.Combine(
                                directory,
                                $"{blobCount++:D4}.blob");
                            await using (var output = File.Create(target))
                            {
                                await entry.DataStream!.CopyToAsync(output, cancellationToken);
                            }
                            // A repeated entry name overwrites the earlier mapping; the later blob
                            // wins while the earlier file stays in the scratch directory.
                            files[name] = target;
                            break;
                    }
                }
            }

            // Links are resolved only after the whole archive is read, because a link may precede
            // the file it points at.
            var result = await ResolveArchiveAsync(directory, files, links, logger, cancellationToken);
            if (!result.Ok)
            {
                // The caller never gets an instance to Dispose, so a failed
                // archive cannot be the one to take its own scratch away.
                TryDelete(directory, logger);
            }
            return result;
        }
        catch
        {
            // Any exception during extraction or parsing removes the scratch directory before
            // rethrowing, so no partial blobs are left behind.
            TryDelete(directory, logger);
            throw;
        }
    }

    private static async Task<Result<DockerSaveArchive>> ResolveArchiveAsync(
        string directory,
        IReadOnlyDictionary<string, string> files,
        IReadOnlyDictionary<string, string> links,
        ILogger logger,
        CancellationToken cancellationToken)
    {
        if (Resolve(ManifestEntryName, files, links) is not { } manifestPath)
        {
            return Invalid("The image archive has no manifest.json.");
        }

        // A malformed manifest.json throws from JSON parsing and reaches the catch in OpenAsync;
        // only structural gaps come back as failures.
        if (!(await ReadManifestAsync(manifestPath, cancellationToken)).TryRead(out var manifest, out var manifestError))
        {
            return Result<DockerSaveArchive>.Failure(manifestError!);
        }

        if (Resolve(manifest!.Config, files, links) is not { } configPath)
        {
            return Invalid($"The image archive is missing its config '{manifest.Config}'.");
        }

        // Layer order from the manifest is kept, so LayerPaths lists layers in the order the
        // manifest gives them.
        var layerPaths = new List<string>(manifest.Layers.Count);
        foreach (var layer in manifest.Layers)
        {
            // One unresolved layer fails the whole archive; a partial layer list is never
            // returned.
            if (Resolve(layer, files, links) is not { } layerPath)
            {
                return Invalid($"The image archive is missing layer '{layer}'.");
            }
            layerPaths.Add(layerPath);
        }

        return Result<DockerSaveArchive>.Success(
            new DockerSaveArchive(directory, configPath, layerPaths, logger));
    }

    private static Result<DockerSaveArchive> Invalid(string message)
        => Result<DockerSaveArchive>.Failure(
            "DMG0049",
            ("message", message));

    /// <summary>
    /// Wraps the file in a gzip decompressor when it starts with the gzip magic.
    /// </summary>
    private static async Task<Stream> OpenPossiblyGzippedAsync(FileStream file, CancellationToken cancellationToken)
        => await GzipMagic.StartsWithGzipAsync(file, cancellationToken)
            ? new System.IO.Compression.GZipStream(file, System.IO.Compression.CompressionMode.Decompress, leaveOpen: true)
            : file;

    private static async Task<Result<SavedManifest>> ReadManifestAsync(
        string manifestPath,
        CancellationToken cancellationToken)
    {
        await using var stream = File.OpenRead(manifestPath);
        using var document = await JsonDocument.ParseAsync(
            stream,
            cancellationToken: cancellationToken);

        // Only the first image in the manifest is used; an empty or non-array root is rejected.
        if (document.RootElement.ValueKind is not JsonValueKind.Array ||
            document.RootElement.GetArrayLength() == 0)
        {
            return Result<SavedManifest>.Failure(
                "DMG0049",
                ("message", "The image archive's manifest.json lists no image."));
        }

        var root = document.RootElement[0];
        // A missing or null Config becomes empty and is rejected below along with an empty Layers
        // list.
        var config = root.TryGetProperty("Config", out var configProperty)
            ? configProperty.GetString() ?? string.Empty
            : string.Empty;
        var layers = root.TryGetProperty("Layers", out var layersProperty) &&
            layersProperty.ValueKind is JsonValueKind.Array
                ? layersProperty.EnumerateArray().Select(x => x.GetString() ?? string.Empty).ToList()
                : [];

        if (string.IsNullOrWhiteSpace(config) || layers.Count == 0)
        {
            return Result<SavedManifest>.Failure(
                "DMG0049",
                ("message", "The image archive's manifest.json has no Config or Layers."));
        }

        return Result<SavedManifest>.Success(new SavedManifest(config, layers));
    }

    /// <summary>
    /// Resolves a name through up to 16 link hops, so a chain of links back on
    /// itself ends with a miss rather than a loop or a stack overflow.
    /// </summary>
    private static string? Resolve(
        string name,
        IReadOnlyDictionary<string, string> files,
        IReadOnlyDictionary<string, string> links)
    {
        var current = Normalize(name);
        // Sixteen hops bound the walk: a link cycle such as a to b to a ends in null after sixteen
        // steps.
        for (var hops = 0; hops < 16; hops++)
        {
            if (files.TryGetValue(current, out var file))
            {
                return file;
            }
            if (!links.TryGetValue(current, out var next))
            {
                return null;
            }
            current = next;
        }
        return null;
    }

    private static string CombineRelative(string entryName, string linkName)
    {
        // An absolute target is returned as given; Normalize later strips its leading slash, so it
        // is looked up from the archive root.
        if (linkName.StartsWith('/'))
        {
            return linkName;
        }
        // For "dir/link" pointing at "../x", this gives "dir/../x", which Normalize reduces to
        // "x".
        var separator = entryName.LastIndexOf('/');
        return separator < 0
            ? linkName
            : entryName[..separator] + "/" + linkName;
    }

    /// <summary>
    /// Entry names and link targets may come with <c>./</c> prefixes,
    /// backslashes or <c>..</c> segments; they are reduced to a plain
    /// forward-slash path.
    /// </summary>
    internal static string Normalize(string name)
    {
        var segments = new List<string>();
        // Empty segments are removed, so "./a//b" and "a/b" map to the same key.
        foreach (var segment in name.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            if (segment == ".")
            {
                continue;
            }
            if (segment == "..")
            {
                // A ".." at the top is dropped rather than kept, so a name never climbs above the
                // archive root: "../../a" becomes "a".
                if (segments.Count > 0)
                {
                    segments.RemoveAt(segments.Count - 1);
                }
                continue;
            }
            segments.Add(segment);
        }
        return string.Join('/', segments);
    }

    private static void TryDelete(string directory, ILogger logger)
    {
        try
        {
            if (System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.Delete(directory, recursive: true);
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            logger.LogWarning(ex, "Could not remove the image scratch directory {Directory}", directory);
        }
    }

    public string Directory { get; }
    public string ConfigPath { get; }
    public IReadOnlyList<string> LayerPaths { get; }

    public void Dispose()
    {
        TryDelete(this.Directory, this.logger);
    }

    private sealed record SavedManifest(string Config, IReadOnlyList<string> Layers);
}
