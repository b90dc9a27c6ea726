/*
 * Resolves the .dll or .nupkg driver file for an Oracle or Teradata source. A path given on the
 * command line is checked for existence and extension. It is then copied into a per-type folder
 * under the scai config directory, replacing any earlier driver files there. With no path, the
 * first supported file already in that folder is used. Each failure returns a Result code carrying
 * the path and the folder, so the message can tell the user where a driver belongs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Drivers
{
    public class SourceDriverResolver : ISourceDriverResolver
    {
        private readonly ILogger<SourceDriverResolver> _logger;
        private readonly string _baseCacheDir;
        internal const string DriversDirectoryName = "drivers";

        /// <summary>
        /// Only these types resolve; any other DbType fails with CNX0034 before the file system is
        /// touched.
        /// </summary>
        private static readonly Dictionary<DbType, string> DbTypeDirectoryNames = new()
        {
            { DbType.Oracle, "oracle" },
            { DbType.Teradata, "teradata" }
        };

        /// <summary>
        /// Matching ignores case, so "driver.DLL" counts as supported.
        /// </summary>
        private static readonly string[] SupportedExtensions = [".dll", ".nupkg"];

        public SourceDriverResolver(ILogger<SourceDriverResolver> logger)
        {
            _logger = logger;
            _baseCacheDir = GetDefaultBaseCacheDir();
        }

        /// <summary>
        /// The public constructor runs first and still looks up the default config directory; the
        /// given directory then replaces it.
        /// </summary>
        internal SourceDriverResolver(ILogger<SourceDriverResolver> logger, string baseCacheDir)
            : this(logger)
        {
            _baseCacheDir = baseCacheDir;
        }

        public Result<string> Resolve(DbType dbType, string cliDriverPath)
        {
            if (!DbTypeDirectoryNames.TryGetValue(dbType, out var dirName))
            {
                return Result<string>.Failure(
                    "CNX0034",
                    ("dbType", dbType.ToString()));
            }

            // For Oracle this is <base>/drivers/oracle; both the copy target and the fallback
            // lookup use this folder.
            var driversDir = Path.Combine(_baseCacheDir, DriversDirectoryName, dirName);

            // If CLI path is provided, validate and cache (overwrites any existing driver)
            if (!string.IsNullOrWhiteSpace(cliDriverPath))
            {
                // The path is trimmed so stray spaces from the command line do not fail the
                // existence check.
                var path = cliDriverPath.Trim();

                if (!File.Exists(path))
                {
                    return Result<string>.Failure(
                        "CNX0032",
                        ("path", path),
                        ("driversDir", driversDir));
                }

                if (!IsSupportedExtension(path))
                {
                    return Result<string>.Failure(
                        "CNX0033",
                        ("path", path),
                        ("extensions", string.Join(", ", SupportedExtensions)),
                        ("driversDir", driversDir));
                }

                // The cached copy's path is returned, not the original, so later runs without a
                // path find the same file.
                var cachedPath = CacheDriver(path, driversDir);
                _logger.LogInformation("Driver for {DbType} cached at {Path}", dbType, cachedPath);
                return Result<string>.Success(cachedPath);
            }

            // Fall back to persistent cache
            var cached = FindDriverInDirectory(driversDir);
            // If the folder is missing or holds no supported file, the result is CNX0031.
            if (cached is not null)
            {
                _logger.LogInformation("Using cached {DbType} driver at {Path}", dbType, cached);
                return Result<string>.Success(cached);
            }

            return Result<string>.Failure(
                "CNX0031",
                ("dbType", dbType.ToString()),
                ("driversDir", driversDir));
        }

        private static string CacheDriver(string sourcePath, string targetDir)
        {
            Directory.CreateDirectory(targetDir);

            var sourceFullPath = Path.GetFullPath(sourcePath);

            // Remove any existing driver first so switching between different providers
            // does not leave stale files behind.
            foreach (var existing in Directory.EnumerateFiles(targetDir)
                         .Where(IsSupportedExtension)
                         .Where(existing => !IsSamePath(existing, sourceFullPath))
                         .ToList())
            {
                // The list is built before any deletion, so files are not removed while the folder
                // is being enumerated. The source file is spared when it already lives in this
                // folder.
                File.Delete(existing);
            }

            var fileName = Path.GetFileName(sourcePath);
            var targetPath = Path.GetFullPath(Path.Combine(targetDir, fileName));

            // When the given file already is the cached file, the copy onto itself is skipped;
            // otherwise a file with the same name is overwritten.
            if (!IsSamePath(sourceFullPath, targetPath))
            {
                File.Copy(sourceFullPath, targetPath, overwrite: true);
            }

            return targetPath;
        }

        private static bool IsSamePath(string left, string right)
        {
            // Windows and macOS compare full paths case-insensitively; other platforms compare
            // them exactly.
            var comparison = (OperatingSystem.IsWindows() || OperatingSystem.IsMacOS())
                ? StringComparison.OrdinalIgnoreCase
                : StringComparison.Ordinal;

            return string.Equals(Path.GetFullPath(left), Path.GetFullPath(right), comparison);
        }

        private static string? FindDriverInDirectory(string directory)
        {
            if (!Directory.Exists(directory))
                return null;

            // The enumeration order comes from the file system, so if several supported files
            // exist, whichever comes back first wins.
            foreach (var file in Directory.EnumerateFiles(directory))
            {
                if (IsSupportedExtension(file))
                    return file;
            }

            return null;
        }

        private static bool IsSupportedExtension(string path)
        {
            var ext = Path.GetExtension(path);
            return SupportedExtensions.Any(e => e.Equals(ext, StringComparison.OrdinalIgnoreCase));
        }

        private static string GetDefaultBaseCacheDir()
        {
            return EnvironmentUtils.GetScaiConfigDirectory();
        }
    }
}
