using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Idempotent;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// Default MEF-exported <see cref="IConversionSnapshotLoader"/>. Loads the
/// core-migration-registry once and indexes every code unit's primary
/// converted file so the per-file evaluation in
/// <see cref="CompositeFileOverwriteDecider"/> is a Dictionary lookup.
/// </summary>
/// <remarks>
/// <para>
/// Resilience contract
/// </para>
/// <para>
/// Every failure while reading the registry is logged at
/// <see cref="Microsoft.Extensions.Logging.LogLevel.Error"/>
/// and translated to <see cref="EmptyConversionSnapshot.Instance"/>. The
/// guard then degrades to "every file gets overwritten", so a registry
/// problem can never block a migration.
/// </para>
/// <para>
/// The empty-snapshot fallback is also taken when
/// <see cref="IMigrationDataService.DisableRegistry"/> is true,
/// <see cref="IMigrationDataService.ProjectPath"/> is null/whitespace, or
/// no registry exists at the project path.
/// </para>
/// </remarks>
[Export(typeof(IConversionSnapshotLoader))]
public sealed class RegistryConversionSnapshotLoader : IConversionSnapshotLoader
{
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly Lazy<IConversionSnapshot> cache;

    /// <summary>
    /// MEF constructor. <paramref name="logger"/> is used to surface registry
    /// failures (logged at
    /// <see cref="Microsoft.Extensions.Logging.LogLevel.Error"/>) so a corrupt
    /// registry never blocks the migration; <paramref name="migrationDataService"/>
    /// supplies the project path and the disable-registry flag.
    /// </summary>
    [ImportingConstructor]
    public RegistryConversionSnapshotLoader(ILogger logger, IMigrationDataService migrationDataService)
    {
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        // The registry is read at most once per loader instance; the result, including the empty
        // fallback after an error, is reused for every later Load call.
        this.cache = new Lazy<IConversionSnapshot>(LoadCore, LazyThreadSafetyMode.ExecutionAndPublication);
    }

    /// <inheritdoc />
    public IConversionSnapshot Load() => cache.Value;

    private IConversionSnapshot LoadCore()
    {
        // These early returns are not logged; only exceptions while reading the registry reach the
        // error log.
        if (migrationDataService.DisableRegistry
            || string.IsNullOrWhiteSpace(migrationDataService.ProjectPath))
        {
            return EmptyConversionSnapshot.Instance;
        }

        var projectPath = migrationDataService.ProjectPath!;
        if (!Snowflake.SnowConvert.CodeUnitRegistry.Registry.Exists(projectPath))
        {
            return EmptyConversionSnapshot.Instance;
        }

        try
        {
            // Disposal at the end of the try block closes the registry before the snapshot is
            // returned; the snapshot holds only copied values.
            using var registry = Snowflake.SnowConvert.CodeUnitRegistry.Registry.Open(projectPath);
            // Keys are compared ignoring case to match the case-insensitive contract that
            // InMemoryConversionSnapshot depends on.
            var entriesByPath = new Dictionary<string, ConversionSnapshotEntry>(StringComparer.OrdinalIgnoreCase);
            foreach (var codeUnit in registry.FindAll())
            {
                if (codeUnit is null)
                {
                    continue;
                }
                var convertedFile = codeUnit.Files?.Converted;
                // Code units with no converted file or a blank path have no output to protect, so
                // they are left out and always rewritten.
                if (convertedFile is null || string.IsNullOrWhiteSpace(convertedFile.Path))
                {
                    continue;
                }

                var conversionStatus = codeUnit.CodeStatus?.Conversion?.Status;
                // Units whose conversion never started are left out, so their output is
                // overwritten like a first run.
                if (conversionStatus is null or OperationStatus.NotStarted)
                {
                    continue;
                }

                // Stored paths are relative to the project; they are normalized with the same
                // helper the decider uses, so lookups by converted path match.
                var absolutePath = IdempotentPathHelper.NormalizeAbsolutePath(
                    Path.Combine(projectPath, convertedFile.Path));

                var entry = new ConversionSnapshotEntry(
                    AbsoluteConvertedPath: absolutePath,
                    StoredChecksum: convertedFile.Checksum?.ToString(),
                    ConversionUpdatedAt: codeUnit.CodeStatus?.Conversion?.UpdatedAt,
                    ResyncUpdatedAt: codeUnit.CodeStatus?.Resync?.UpdatedAt,
                    ConversionConverterVersion: codeUnit.CodeStatus?.Conversion?.ConverterVersion);

                // Last write wins on duplicate-converted-path collisions
                // (every code unit should have a unique converted file);
                // the registry is the source of truth and any duplicate is
                // an inconsistency we expect upstream to detect, not here.
                entriesByPath[absolutePath] = entry;
            }

            return new InMemoryConversionSnapshot(entriesByPath);
        }
        catch (Exception ex)
        {
            // Any failure discards the entries read so far and falls back to the empty snapshot,
            // which allows every write.
            logger.LogError(ex, "[CUR] Error building conversion snapshot; defaulting to empty snapshot.");
            return EmptyConversionSnapshot.Instance;
        }
    }
}
