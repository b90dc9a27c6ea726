/*
 * Turns a user-supplied path into one docker-save style tar for upload, plus an optional
 * "os/architecture" platform string. The path can be a directory holding one archive, an OCI
 * layout directory, a docker-save tar, a gzipped tar or an OCI image tar. PrepareAsync sends
 * directories and files down separate paths. A docker-save tar is handed back as it stands. An OCI
 * tar is extracted to a temporary layout and, like an on-disk layout, is rebuilt by
 * FromOciLayoutAsync and WriteDockerSaveAsync into a new temporary tar, which the caller then
 * owns. Read and parse errors come back as an SBX0001 failure Result carrying a message, and the
 * small records at the end describe image names and whether this host can bake Windows disks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

public static partial class SandboxImageArchive
{
    /// <summary>
    /// Returned when a directory has a Dockerfile but no archive, sending the user to the build
    /// command instead.
    /// </summary>
    public const string RecipeHint = "This directory is a recipe. Use 'scai sandbox images build --recipe' for that directory. Upload does not build.";

    public const string DockerMissing = "Docker is not available. Pass --path <directory-or-tar> to upload an image archive.";

    /// <summary>Turn --path into a docker-save tar the API can read. An OCI chain becomes one tar.</summary>
    public static async Task<Result<SandboxPreparedArchive>> PrepareAsync(
        string path,
        CancellationToken cancellationToken)
    {
        // Rejected here because Path.GetFullPath throws on an empty or whitespace-only string.
        if (string.IsNullOrWhiteSpace(path))
        {
            return Fail("--path is required.");
        }

        // Trimming keeps surrounding spaces out of the path, while error messages echo the trimmed
        // input rather than the resolved full path.
        var source = Path.GetFullPath(path.Trim());
        try
        {
            if (Directory.Exists(source))
            {
                return await PrepareDirectoryAsync(source, cancellationToken);
            }

            return File.Exists(source)
                ? await PrepareFileAsync(source, cancellationToken)
                : Fail($"'{path.Trim()}' is not a directory or an image archive.");
        }
        catch (Exception exception)
            when (exception is JsonException
                or InvalidDataException
                or IOException
                or UnauthorizedAccessException)
        {
            // Only the four exception types above become a failure Result; cancellation and any
            // other exception still reach the caller.
            return Fail($"Could not read the image archive '{path.Trim()}': {exception.Message}");
        }
    }

    private static async Task<Result<SandboxPreparedArchive>> PrepareDirectoryAsync(
        string directory,
        CancellationToken cancellationToken)
    {
        // Needs both the marker file and the blobs directory, and is checked before the archive
        // scan, so a layout directory that also holds a .tar is read as a layout.
        if (File.Exists(Path.Combine(directory, "oci-layout"))
            && Directory.Exists(Path.Combine(directory, "blobs")))
        {
            return await FromOciLayoutAsync(directory, cancellationToken);
        }

        // Only files directly in the directory are scanned, with case-insensitive suffixes; a name
        // ending in ".tar.gz" matches the second test, not the first.
        var archives = Directory.GetFiles(directory)
            .Where(file => file.EndsWith(".tar", StringComparison.OrdinalIgnoreCase)
                || file.EndsWith(".tar.gz", StringComparison.OrdinalIgnoreCase)
                || file.EndsWith(".tgz", StringComparison.OrdinalIgnoreCase))
            .ToArray();
        if (archives.Length == 1)
        {
            // Sent through the file path, so gzip is detected by the leading bytes rather than by
            // the extension.
            return await PrepareFileAsync(archives[0], cancellationToken);
        }

        if (archives.Length > 1)
        {
            return Fail("The directory has more than one image archive. Pass --path to the archive file.");
        }

        // Looked at only when no archive was found, so a directory with a Dockerfile and a single
        // tar uploads the tar.
        if (File.Exists(Path.Combine(directory, "Dockerfile"))
            || File.Exists(Path.Combine(directory, "dockerfile")))
        {
            return Fail(RecipeHint);
        }

        return Fail("The directory has no image archive. Pass a .tar, a .tar.gz, or an OCI layout directory.");
    }

    private static async Task<Result<SandboxPreparedArchive>> PrepareFileAsync(
        string file,
        CancellationToken cancellationToken)
    {
        // Loads every regular-file entry into memory, keyed by a normalized, case-insensitive
        // name.
        var entries = await ReadTarAsync(file, cancellationToken);
        // A tar with manifest.json is taken as docker-save even if it also has OCI markers.
        // OwnsTar is false because the tar is the user's own file and must not be deleted.
        if (entries.ContainsKey("manifest.json"))
        {
            // docker save output already is the API format, exactly as it is read.
            return Result<SandboxPreparedArchive>.Success(new SandboxPreparedArchive
            {
                TarPath = file,
                Platform = PlatformFromDockerSave(entries),
                OwnsTar = false,
            });
        }

        // Either marker on its own is enough to treat the tar as an OCI image.
        if (!(entries.ContainsKey("oci-layout") || entries.ContainsKey("index.json")))
        {
            return Fail("The file is not a docker-save archive or an OCI image tar.");
        }

        // An OCI archive tar is the same layout, wrapped in a tar.
        var layout = Path.Combine(Path.GetTempPath(), $"scai-oci-{Guid.NewGuid():N}");
        Directory.CreateDirectory(layout);
        // The trailing separator stops a sibling directory whose name merely starts with the same
        // prefix from passing the containment check.
        var root = Path.GetFullPath(layout) + Path.DirectorySeparatorChar;
        try
        {
            foreach (var (relative, bytes) in entries)
            {
                // GetFullPath resolves ".." segments, so an entry such as "blobs/../../x" resolves
                // outside the temporary layout and fails the prefix test below.
                var destination = Path.GetFullPath(Path.Combine(layout, relative.Replace('/', Path.DirectorySeparatorChar)));
                if (!destination.StartsWith(root, StringComparison.Ordinal)
                    || Path.GetDirectoryName(destination) is not { } directory)
                {
                    // Any files already written are removed by the finally block.
                    return Fail($"The OCI image tar has an entry outside the archive: '{relative}'.");
                }

                Directory.CreateDirectory(directory);
                await File.WriteAllBytesAsync(destination, bytes, cancellationToken);
            }

            // Awaited inside the try, so the new tar is fully written before the extracted layout
            // is deleted.
            return await FromOciLayoutAsync(layout, cancellationToken);
        }
        finally
        {
            // Runs on success, on failure and on exceptions, so the extracted layout never
            // outlives this call.
            Directory.Delete(layout, recursive: true);
        }
    }

    /// <summary>
    /// Build the one tar from an OCI layout on disk: the rootfs layers, in order,
    /// and the container config, ready for the API to turn into a disk.
    /// </summary>
    private static async Task<Result<SandboxPreparedArchive>> FromOciLayoutAsync(
        string layout,
        CancellationToken cancellationToken)
    {
        var indexPath = Path.Combine(layout, "index.json");
        if (!File.Exists(indexPath))
        {
            return Fail("The OCI layout has no index.json.");
        }

        using var index = JsonDocument.Parse(await File.ReadAllTextAsync(indexPath, cancellationToken));
        if (!index.RootElement.TryGetProperty("manifests", out var manifests) || manifests.GetArrayLength() == 0)
        {
            return Fail("The OCI index lists no manifest.");
        }

        // Only the first manifest in the index is used; any further entries are ignored.
        var imageDescriptor = manifests[0];
        var imageDigest = imageDescriptor.TryGetProperty("digest", out var digestElement)
            ? digestElement.GetString()
            : null;
        // This can be null when the descriptor has no platform object or lacks os or architecture.
        var indexPlatform = ReadPlatform(imageDescriptor);
        if (string.IsNullOrWhiteSpace(imageDigest))
        {
            return Fail("The OCI index manifest has no digest.");
        }

        // A null result covers both a malformed digest and a blob file that is not on disk.
        var manifestPath = BlobPath(layout, imageDigest);
        if (manifestPath == null)
        {
            return Fail("The OCI layout is missing its manifest blob.");
        }

        using var manifest = JsonDocument.Parse(await File.ReadAllTextAsync(manifestPath, cancellationToken));
        // A manifest that itself has a "manifests" array is a platform list. Only this one level
        // of nesting is followed, and again only its first entry.
        if (manifest.RootElement.TryGetProperty("manifests", out var nested) && nested.GetArrayLength() > 0)
        {
            // The index pointed at a platform list; the first image manifest is the one to use.
            var nestedDigest = nested[0].TryGetProperty("digest", out var nestedDigestElement)
                ? nestedDigestElement.GetString()
                : null;
            // Keeps the outer index platform when it was set and falls back to the nested
            // descriptor's platform otherwise.
            indexPlatform ??= ReadPlatform(nested[0]);
            if (string.IsNullOrWhiteSpace(nestedDigest) || BlobPath(layout, nestedDigest) is not { } nestedPath)
            {
                return Fail("The OCI index points at a manifest that is not in the layout.");
            }

            using var imageManifest = JsonDocument.Parse(await File.ReadAllTextAsync(nestedPath, cancellationToken));
            // Awaited before imageManifest is disposed, so the JsonElement stays valid while the
            // tar is written.
            return await WriteDockerSaveAsync(layout, imageManifest.RootElement, indexPlatform, cancellationToken);
        }

        return await WriteDockerSaveAsync(layout, manifest.RootElement, indexPlatform, cancellationToken);
    }

    private static async Task<Result<SandboxPreparedArchive>> WriteDockerSaveAsync(
        string layout,
        JsonElement manifest,
        string? indexPlatform,
        CancellationToken cancellationToken)
    {
        // Each step must succeed, including a well-formed sha256 digest whose blob exists;
        // otherwise the config is treated as missing.
        if (!manifest.TryGetProperty("config", out var configDescriptor)
            || !configDescriptor.TryGetProperty("digest", out var configDigestElement)
            || configDigestElement.GetString() is not { } configDigest
            || BlobPath(layout, configDigest) is not { } configPath)
        {
            return Fail("The OCI manifest has no config blob.");
        }

        if (!manifest.TryGetProperty("layers", out var layers) || layers.GetArrayLength() == 0)
        {
            return Fail("The OCI manifest has no layers.");
        }

        // A fresh work directory per call keeps concurrent uploads from clashing on image.tar.
        var work = Path.Combine(Path.GetTempPath(), $"scai-upload-{Guid.NewGuid():N}");
        Directory.CreateDirectory(work);
        var tarPath = Path.Combine(work, "image.tar");
        try
        {
            var configBytes = await File.ReadAllBytesAsync(configPath, cancellationToken);
            var layerNames = new List<string>();
            var layerBytes = new List<byte[]>();
            // The counter names layers layer-0.tar, layer-1.tar and so on, in manifest order,
            // which is the order the layers stack.
            var index = 0;
            foreach (var layer in layers.EnumerateArray())
            {
                var digest = layer.TryGetProperty("digest", out var digestElement)
                    ? digestElement.GetString()
                    : null;
                if (digest == null || BlobPath(layout, digest) is not { } layerPath)
                {
                    return Fail("The OCI manifest is missing a layer blob.");
                }

                layerNames.Add($"layer-{index}.tar");
                // The blob bytes are copied unchanged, whatever their compression, under the .tar
                // name chosen above.
                layerBytes.Add(await File.ReadAllBytesAsync(layerPath, cancellationToken));
                index++;
            }

            // Matches the docker-save manifest shape: an array with one object that names the
            // config, a fixed repo tag and the layer files in order.
            var manifestJson = JsonSerializer.Serialize(new[]
            {
                new Dictionary<string, object?>
                {
                    ["Config"] = "config.json",
                    ["RepoTags"] = new[] { "upload:path" },
                    ["Layers"] = layerNames,
                },
            });

            // The block closes the writer and the file before File.Move below, so the move does
            // not run against an open handle.
            await using (var output = File.Create(tarPath))
            {
                await using var writer = new TarWriter(output);
                await WriteEntryAsync(writer, "config.json", configBytes, cancellationToken);
                for (var i = 0; i < layerNames.Count; i++)
                {
                    await WriteEntryAsync(writer, layerNames[i], layerBytes[i], cancellationToken);
                }

                await WriteEntryAsync(writer, "manifest.json", Encoding.UTF8.GetBytes(manifestJson), cancellationToken);
            }

            // The platform from the index descriptor wins; the config's own os and architecture
            // are the fallback.
            var platform = indexPlatform ?? PlatformFromConfig(configBytes);

            // The caller owns this tar and removes it once the upload call returns.
            var keep = Path.Combine(Path.GetTempPath(), $"scai-upload-{Guid.NewGuid():N}.tar");
            File.Move(tarPath, keep);
            return Result<SandboxPreparedArchive>.Success(new SandboxPreparedArchive
            {
                TarPath = keep,
                Platform = platform,
                OwnsTar = true,
            });
        }
        finally
        {
            if (Directory.Exists(work))
            {
                Directory.Delete(work, recursive: true);
            }
        }
    }

    private static async Task WriteEntryAsync(TarWriter writer, string name, byte[] bytes, CancellationToken cancellationToken)
    {
        await using var data = new MemoryStream(bytes);
        // Each entry is written as a PAX regular file whose data comes from the in-memory bytes.
        await writer.WriteEntryAsync(new PaxTarEntry(TarEntryType.RegularFile, name) { DataStream = data }, cancellationToken);
    }

    private static string? PlatformFromDockerSave(Dictionary<string, byte[]> entries)
    {
        if (!entries.TryGetValue("manifest.json", out var manifestBytes))
        {
            return null;
        }

        using var manifest = JsonDocument.Parse(manifestBytes);
        if (manifest.RootElement.ValueKind != JsonValueKind.Array || manifest.RootElement.GetArrayLength() == 0)
        {
            return null;
        }

        // The Config path is normalized the same way as the dictionary keys. For example,
        // "./abc.json" becomes "abc.json" and finds the entry read from the tar.
        var configPath = manifest.RootElement[0].TryGetProperty("Config", out var config)
            ? config.GetString() ?? string.Empty
            : string.Empty;
        return configPath.Length > 0 && entries.TryGetValue(Normalize(configPath), out var configBytes)
            ? PlatformFromConfig(configBytes)
            : null;
    }

    private static string? PlatformFromConfig(byte[] configBytes)
    {
        try
        {
            using var document = JsonDocument.Parse(configBytes);
            var root = document.RootElement;
            var os = root.TryGetProperty("os", out var osElement) ? osElement.GetString() ?? string.Empty : string.Empty;
            var architecture = root.TryGetProperty("architecture", out var archElement)
                ? archElement.GetString() ?? string.Empty
                : string.Empty;
            // Both parts must be non-empty. For example, os "linux" with architecture "amd64"
            // gives "linux/amd64", while a missing architecture gives null.
            return os.Length > 0 && architecture.Length > 0 ? $"{os}/{architecture}" : null;
        }
        catch (JsonException)
        {
            // An unreadable config only loses the platform hint; it does not fail the upload.
            return null;
        }
    }

    private static string? ReadPlatform(JsonElement descriptor)
    {
        if (!descriptor.TryGetProperty("platform", out var platform))
        {
            return null;
        }

        var os = platform.TryGetProperty("os", out var osElement) ? osElement.GetString() ?? string.Empty : string.Empty;
        var architecture = platform.TryGetProperty("architecture", out var archElement)
            ? archElement.GetString() ?? string.Empty
            : string.Empty;
        return os.Length > 0 && architecture.Length > 0 ? $"{os}/{architecture}" : null;
    }

    private static string? BlobPath(string layout, string digest)
    {
        // The prefix check ignores case, but the hex must be exactly 64 lowercase characters. That
        // also keeps separators or ".." out of the path built below.
        if (!digest.StartsWith("sha256:", StringComparison.OrdinalIgnoreCase)
            || !Sha256HexPattern().IsMatch(digest["sha256:".Length..]))
        {
            return null;
        }

        var path = Path.Combine(layout, "blobs", "sha256", digest["sha256:".Length..]);
        return File.Exists(path) ? path : null;
    }

    /// <summary>The entries of a plain or gzipped tar, by normalized name.</summary>
    private static async Task<Dictionary<string, byte[]>> ReadTarAsync(string file, CancellationToken cancellationToken)
    {
        // Because keys ignore case, a later entry whose normalized name matches an earlier one
        // replaces it.
        var entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        await using var stream = File.OpenRead(file);
        await using var archive = await OpenPossiblyGzippedAsync(stream, cancellationToken);
        await using var reader = new TarReader(archive, leaveOpen: false);
        // copyData: true copies each entry's data into memory, so it stays readable even though a
        // gzip stream cannot seek back.
        while (await reader.GetNextEntryAsync(copyData: true, cancellationToken) is { } entry)
        {
            // Directories, links and other non-file entry types are skipped.
            if (entry.DataStream == null || entry.EntryType is not (TarEntryType.RegularFile or TarEntryType.V7RegularFile))
            {
                continue;
            }

            using var buffer = new MemoryStream();
            await entry.DataStream.CopyToAsync(buffer, cancellationToken);
            entries[Normalize(entry.Name)] = buffer.ToArray();
        }

        return entries;
    }

    private static async Task<Stream> OpenPossiblyGzippedAsync(FileStream file, CancellationToken cancellationToken)
    {
        var magic = new byte[2];
        var read = await file.ReadAsync(magic.AsMemory(0, 2), cancellationToken);
        // Rewinds so the tar or gzip reader starts from the first byte after the two-byte peek.
        file.Position = 0;
        return read == 2 && magic[0] == 0x1F && magic[1] == 0x8B
            ? new GZipStream(file, CompressionMode.Decompress, leaveOpen: true)
            : file;
    }

    /// <summary>
    /// Trims spaces, strips leading dots and slashes, then turns backslashes into slashes; for
    /// example "./blobs\sha256\x" becomes "blobs/sha256/x".
    /// </summary>
    private static string Normalize(string name) => name.Trim().TrimStart('.', '/').Replace('\\', '/');

    [GeneratedRegex("^[a-f0-9]{64}$")]
    private static partial Regex Sha256HexPattern();

    /// <summary>
    /// Every failure in this class shares the SBX0001 code and carries its text under the "message"
    /// key.
    /// </summary>
    private static Result<SandboxPreparedArchive> Fail(string message) =>
        Result<SandboxPreparedArchive>.Failure("SBX0001", new (string, object)[] { ("message", message) });
}

/// <summary>A by-name lookup: a database and schema that contain the repository.</summary>
public sealed record SandboxImageLocation(string Database, string Schema, string Repository)
{
    /// <summary>The three-part name that scopes the lookup query.</summary>
    public string Fqn => $"{Database}.{Schema}.{Repository}";
}

/// <summary>A image reference, parsed out of what registry.image_tags shows.</summary>
public sealed record SandboxImageReference(string Name, string Tag)
{
    /// <summary>The canonical <c>name:tag</c> form that keys a stored image.</summary>
    public string Local => Name + ":" + Tag;
}

/// <summary>What this host can do, for baking a Windows image.</summary>
public sealed record SandboxBuildHost(bool IsLinux, bool IsAmd64, bool HasKvm)
{
    /// <summary>Whether a Windows disk can be baked locally: Linux, amd64, and /dev/kvm present.</summary>
    public bool CanBakeWindows => IsLinux && IsAmd64 && HasKvm;

    /// <summary>
    /// The checks are the OS, the operating system's architecture (not the process's), and whether
    /// /dev/kvm exists, without testing access to it.
    /// </summary>
    public static SandboxBuildHost Detect() => new(
        OperatingSystem.IsLinux(),
        System.Runtime.InteropServices.RuntimeInformation.OSArchitecture == System.Runtime.InteropServices.Architecture.X64,
        File.Exists("/dev/kvm"));
}
