using System.Security.Cryptography;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// Checks the files of a venv against the RECORD of every installed wheel (the ".dist-info/RECORD"
/// list of "path,sha256=&lt;digest&gt;,size"): each recorded file must exist and, when recorded with
/// a hash, still have it.
/// </summary>
internal sealed class WheelRecordVerifier(ILogger logger)
{
    private const string RecordFileName = "RECORD";
    private const string HashPrefix = "sha256=";

    private static readonly string[] NativeLibraryExtensions = [".so", ".pyd", ".dll", ".dylib"];

    /// <summary>
    /// The venv's site-packages folder: "Lib/site-packages" on Windows, "lib/python3.X/site-packages"
    /// elsewhere (the first such folder found; "lib/python3/site-packages" when there is none yet).
    /// </summary>
    public static string GetSitePackagesPath(IFileSystemService fileSystem, string venvPath, bool isWindows)
    {
        if (isWindows)
        {
            return Path.Combine(venvPath, "Lib", "site-packages");
        }

        var lib = Path.Combine(venvPath, "lib");
        var pythonDirectory = fileSystem.DirectoryExists(lib)
            ? fileSystem.GetDirectories(lib)
                .Where(d => Path.GetFileName(d).StartsWith("python", StringComparison.Ordinal))
                .OrderBy(d => d, StringComparer.Ordinal)
                .FirstOrDefault()
            : null;
        return Path.Combine(pythonDirectory ?? Path.Combine(lib, "python3"), "site-packages");
    }

    /// <summary>
    /// Throws <see cref="InvalidOperationException"/> naming the first file that is missing or whose
    /// content no longer matches its record. Native libraries are hashed only when
    /// <paramref name="hashNativeLibraries"/> is set (they are large and rarely edited).
    /// </summary>
    public void VerifyVenvIntegrity(string venvPath, bool hashNativeLibraries)
    {
        var sitePackages = GetSitePackagesPath(new FileSystemService(), venvPath, OperatingSystem.IsWindows());
        if (!Directory.Exists(sitePackages))
        {
            throw new InvalidOperationException($"The virtual environment at '{venvPath}' has no site-packages folder ({sitePackages}).");
        }

        var checkedFiles = 0;
        foreach (var distInfo in Directory.EnumerateDirectories(sitePackages, "*.dist-info"))
        {
            var record = Path.Combine(distInfo, RecordFileName);
            if (!File.Exists(record))
            {
                continue;
            }

            foreach (var line in File.ReadLines(record))
            {
                var (relativePath, digest) = ParseRecordLine(line);
                if (relativePath is null)
                {
                    continue;
                }

                var fullPath = Path.GetFullPath(Path.Combine(sitePackages, relativePath.Replace('/', Path.DirectorySeparatorChar)));
                if (!File.Exists(fullPath))
                {
                    throw new InvalidOperationException(
                        $"The virtual environment at '{venvPath}' is incomplete: '{relativePath}' of {Path.GetFileName(distInfo)} is missing.");
                }

                if (digest is null || (!hashNativeLibraries && IsNativeLibrary(fullPath)))
                {
                    continue;
                }

                if (!string.Equals(Sha256UrlSafe(fullPath), digest, StringComparison.Ordinal))
                {
                    throw new InvalidOperationException(
                        $"The virtual environment at '{venvPath}' is damaged: '{relativePath}' of {Path.GetFileName(distInfo)} no longer matches its recorded hash.");
                }

                checkedFiles++;
            }
        }

        logger.LogDebug("Verified {Count} recorded file(s) of the virtual environment at {VenvPath}", checkedFiles, venvPath);
    }

    /// <summary>
    /// The path and the sha256 digest of one RECORD line; the digest is null when the line has none
    /// (the RECORD itself, compiled files). The path may be quoted (CSV) when it holds a comma.
    /// </summary>
    private static (string? Path, string? Digest) ParseRecordLine(string line)
    {
        if (string.IsNullOrWhiteSpace(line))
        {
            return (null, null);
        }

        string path;
        string rest;
        if (line.StartsWith('"'))
        {
            var end = line.IndexOf("\",", 1, StringComparison.Ordinal);
            if (end < 0)
            {
                return (null, null);
            }
            path = line[1..end].Replace("\"\"", "\"", StringComparison.Ordinal);
            rest = line[(end + 2)..];
        }
        else
        {
            var comma = line.IndexOf(',');
            if (comma < 0)
            {
                return (line.Trim(), null);
            }
            path = line[..comma];
            rest = line[(comma + 1)..];
        }

        var hashField = rest.Split(',')[0].Trim();
        return (path, hashField.StartsWith(HashPrefix, StringComparison.Ordinal) ? hashField[HashPrefix.Length..] : null);
    }

    private static bool IsNativeLibrary(string path) =>
        NativeLibraryExtensions.Any(ext => path.EndsWith(ext, StringComparison.OrdinalIgnoreCase)
                                           || path.Contains(ext + ".", StringComparison.OrdinalIgnoreCase));

    /// <summary>URL-safe base64 of the SHA-256, without padding, as wheels record it.</summary>
    private static string Sha256UrlSafe(string path)
    {
        using var stream = File.OpenRead(path);
        var hash = SHA256.HashData(stream);
        return Convert.ToBase64String(hash).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
