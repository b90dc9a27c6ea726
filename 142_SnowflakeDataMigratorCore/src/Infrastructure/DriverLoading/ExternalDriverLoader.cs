using System.Data;
using System.Data.Common;
using System.IO.Compression;
using System.Reflection;

namespace Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

/// <summary>
/// Loads an ADO.NET provider from a .dll or .nupkg at runtime and exposes its factory; derived
/// classes name the DLL and the factory type.
/// </summary>
public abstract class ExternalDriverLoader : IExternalDriverLoader
{
    protected abstract string DriverFileName { get; }
    protected Assembly LoadedAssembly { get; }
    protected DbProviderFactory Factory { get; }

    /// <summary>
    /// Order matters: the first framework found in the package is used, so newer targets win over
    /// netstandard.
    /// </summary>
    private static readonly string[] PreferredTfms = ["net10.0", "net9.0", "net8.0", "netstandard2.1", "netstandard2.0"];

    protected ExternalDriverLoader(string driverPath, string providerFactoryTypeName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(driverPath);

        if (!File.Exists(driverPath))
        {
            throw new FileNotFoundException(
                $"The database driver was not found at the specified path: '{driverPath}'.", driverPath);
        }

        var resolvedDllPath = ResolveDllPath(driverPath);

        LoadedAssembly = Assembly.LoadFrom(resolvedDllPath);

        var factoryType = LoadedAssembly.GetType(providerFactoryTypeName)
                          ?? throw new TypeLoadException(
                              $"Could not find type '{providerFactoryTypeName}' in assembly '{resolvedDllPath}'.");

        // ADO.NET provider factories expose their singleton through a public static Instance
        // field; a missing or null field fails construction here.
        var instanceField = factoryType.GetField(
                                "Instance",
                                BindingFlags.Public | BindingFlags.Static)
                            ?? throw new MissingFieldException(
                                $"Type '{providerFactoryTypeName}' does not expose a static 'Instance' field.");

        Factory = (DbProviderFactory)(instanceField.GetValue(null)
                                      ?? throw new InvalidOperationException(
                                          $"The static 'Instance' field on '{providerFactoryTypeName}' returned null."));
    }

    public DbConnection CreateConnection(string connectionString)
    {
        var connection = Factory.CreateConnection()
                         ?? throw new InvalidOperationException("DbProviderFactory.CreateConnection() returned null.");

        connection.ConnectionString = connectionString;

        return connection;
    }

    public string ValidateAndNormalizeConnectionString(string connectionString)
    {
        var builder = Factory.CreateConnectionStringBuilder()
                      ?? throw new InvalidOperationException(
                          "DbProviderFactory.CreateConnectionStringBuilder() returned null.");

        // Assigning and reading back through the provider's builder rejects unknown keywords and
        // returns the provider's canonical form of the string.
        builder.ConnectionString = connectionString;

        return builder.ConnectionString;
    }

    /// <summary>
    /// Optional post-processing hook for column values after they leave the reader.
    /// Override to handle driver-specific types such as Oracle LOBs.
    /// </summary>
    public virtual object? ProcessColumnValue(object value)
    {
        return value;
    }

    /// <summary>
    /// Resolves the .dll path. If the given path is already a .dll, returns it as-is.
    /// If it is a .nupkg, extracts the framework-specific lib folder into a stable cache directory and returns the DLL path.
    /// Extraction is keyed on the .nupkg file name plus its file size and last-write timestamp, so multiple
    /// drivers with the same extracted assembly name can be loaded without sharing native dependency folders.
    /// </summary>
    private string ResolveDllPath(string driverPath)
    {
        var extension = Path.GetExtension(driverPath);

        if (extension.Equals(".dll", StringComparison.OrdinalIgnoreCase))
        {
            return driverPath;
        }

        if (extension.Equals(".nupkg", StringComparison.OrdinalIgnoreCase))
        {
            return ExtractDllFromNupkg(driverPath, DriverFileName);
        }

        throw new ArgumentException(
            $"Unsupported driver file type '{extension}'. Provide a .dll or .nupkg file.",
            nameof(driverPath));
    }

    internal static string ExtractDllFromNupkg(string nupkgPath, string dllFileName)
    {
        using var archive = ZipFile.OpenRead(nupkgPath);
        var nupkgFile = new FileInfo(nupkgPath);

        // The newest target framework present in the package wins.
        foreach (var tfm in PreferredTfms)
        {
            var libPrefix = $"lib/{tfm}/";
            var entry = archive.GetEntry(libPrefix + dllFileName);

            if (entry is null)
                continue;

            // Use a stable cache dir keyed on the .nupkg file name, size and timestamp.
            var tempDir = Path.GetTempPath();
            // The cache key includes size and last-write ticks in hex, so a replaced package with
            // the same name extracts to a fresh folder instead of reusing stale files.
            var cacheDir = Path.Combine(
                tempDir,
                "SnowflakeDataMigrator",
                "drivers",
                $"{Path.GetFileNameWithoutExtension(nupkgPath)}-{nupkgFile.Length:x}-{nupkgFile.LastWriteTimeUtc.Ticks:x}",
                tfm);

            var cachedDllPath = Path.Combine(cacheDir, dllFileName);

            if (File.Exists(cachedDllPath))
            {
                return cachedDllPath;
            }

            // Extraction goes to a unique sibling folder first and is then moved into place, so a
            // partially extracted cache folder is never visible.
            var extractDir = $"{cacheDir}.{Guid.NewGuid():N}";
            Directory.CreateDirectory(extractDir);

            // Extract every file in the framework-specific lib folder. Most drivers keep their .NET assemblies
            // isolated in a TFM subdirectory, and native dependencies need to travel with the selected DLL.
            foreach (var libEntry in archive.Entries)
            {
                // Entries with an empty Name are folder entries; subfolder paths are kept
                // relative to the framework lib folder.
                if (!libEntry.FullName.StartsWith(libPrefix, StringComparison.OrdinalIgnoreCase) ||
                    string.IsNullOrEmpty(libEntry.Name))
                {
                    continue;
                }

                var targetPath = Path.GetFullPath(Path.Combine(extractDir, libEntry.FullName[libPrefix.Length..]));

                if (!targetPath.StartsWith(Path.GetFullPath(extractDir) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                {
                    continue;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(targetPath)!);
                libEntry.ExtractToFile(targetPath);
            }

            try
            {
                // If another process created the cache folder first, Move throws; the catch only
                // swallows that when the DLL is already there, otherwise the error propagates.
                Directory.Move(extractDir, cacheDir);
            }
            catch (IOException) when (File.Exists(cachedDllPath))
            {
                // Another process won the race and already populated the cache.
                Directory.Delete(extractDir, recursive: true);
            }

            return cachedDllPath;
        }

        // Reached only when no preferred framework folder holds the DLL.
        throw new FileNotFoundException(
            $"Could not find '{dllFileName}' in the .nupkg for any supported target framework " +
            $"({string.Join(", ", PreferredTfms)}). " +
            "Verify the package contains the driver DLL.",
            nupkgPath);
    }
}
