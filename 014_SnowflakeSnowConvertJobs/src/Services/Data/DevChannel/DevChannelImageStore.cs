/*
 * Caches downloaded image tarballs on disk, one directory per catalog sha under the roaming
 * application-data folder, and computes their SHA-256 digests. Every path lookup goes through
 * GetTarballPath, which creates the root and sha directories as a side effect, so even
 * TarballExists and ComputeTarballSha256Async create directories. SaveTarballAsync writes and
 * hashes the stream in a single pass, and ComputeTarballSha256Async re-reads a saved file; both
 * return the digest as lowercase hex.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Default <see cref="IDevChannelImageStore"/> implementation. Persists
/// downloaded tarballs under
/// <c>%AppData%\Snowflake Inc\SnowConvertDesktop\dev-channel-data-images\{sha}\</c>.
/// </summary>
public sealed class DevChannelImageStore : IDevChannelImageStore
{
    private readonly IFileSystemService _fileSystem;

    /// <summary>
    /// Initializes a new instance of <see cref="DevChannelImageStore"/>.
    /// </summary>
    /// <param name="fileSystem">Filesystem facade.</param>
    public DevChannelImageStore(IFileSystemService fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <inheritdoc />
    public string GetCacheRootDirectory()
    {
        // SpecialFolder.ApplicationData is the roaming folder (%AppData% on Windows), not the
        // local one.
        var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        var root = Path.Combine(
            localAppData,
            DevChannelConstants.SnowflakeConfigDirectoryName,
            DevChannelConstants.ApplicationName,
            DevChannelConstants.CacheDirectoryName);
        _fileSystem.CreateDirectory(root);
        return root;
    }

    /// <inheritdoc />
    public string GetTarballPath(string sha, string imageName, string arch)
    {
        var shaDir = Path.Combine(GetCacheRootDirectory(), sha);
        _fileSystem.CreateDirectory(shaDir);
        // The file name comes from DevChannelCatalog.PermalinkBlobName, so one sha directory holds
        // one tarball per image and arch pair.
        return Path.Combine(shaDir, DevChannelCatalog.PermalinkBlobName(imageName, arch));
    }

    /// <inheritdoc />
    public bool TarballExists(string sha, string imageName, string arch)
    {
        var path = GetTarballPath(sha, imageName, arch);
        return _fileSystem.FileExists(path);
    }

    /// <inheritdoc />
    public async Task<string> SaveTarballAsync(
        string sha,
        string imageName,
        string arch,
        Stream content,
        CancellationToken cancellationToken = default)
    {
        var destination = GetTarballPath(sha, imageName, arch);
        var parent = _fileSystem.GetDirectoryName(destination);
        if (!string.IsNullOrWhiteSpace(parent))
        {
            _fileSystem.CreateDirectory(parent);
        }

        // File.Create replaces any existing tarball at this path rather than appending to it.
        await using (var output = File.Create(destination))
        using (var sha256 = SHA256.Create())
        {
            // 81920 bytes is the same chunk size Stream.CopyTo uses by default.
            var buffer = new byte[81920];
            int read;
            while ((read = await content.ReadAsync(buffer, cancellationToken)) > 0)
            {
                // Each chunk is fed to the hash before it is written, and with a null output
                // buffer TransformBlock only updates the running digest.
                sha256.TransformBlock(buffer, 0, read, null, 0);
                await output.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
            }
            // Hash is only filled in after the final block; an empty input stream leaves an empty
            // file and returns the digest of zero bytes.
            sha256.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
            return Convert.ToHexString(sha256.Hash!).ToLowerInvariant();
        }
    }

    /// <inheritdoc />
    public async Task<string> ComputeTarballSha256Async(
        string sha,
        string imageName,
        string arch,
        CancellationToken cancellationToken = default)
    {
        var path = GetTarballPath(sha, imageName, arch);
        await using var input = _fileSystem.OpenRead(path);
        // HashDataAsync reads the stream to its end, so the whole tarball is hashed.
        var hash = await SHA256.HashDataAsync(input, cancellationToken);
        return Convert.ToHexString(hash).ToLowerInvariant();
    }
}
