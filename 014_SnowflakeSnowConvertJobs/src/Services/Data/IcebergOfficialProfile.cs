/*
 * Checks the Iceberg settings of a cloud data migration config against a fixed target profile and
 * returns the first violation as a failed Result. ValidateWorkflowConfig walks the tables and
 * resolves each value from the table or, if it is null there, from the default table
 * configuration. It then runs three checks in order: the sync strategy, the GateRules array on the
 * merged iceberg block, and, for dialects listed in NarrowedDialects, a narrower per-source
 * profile. Most comparisons are ordinal and case-sensitive. Table type, sync strategy, extraction
 * strategy and the managed volume name are trimmed and compared ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Mapeo orientado al perfil soportado de Apache Iceberg.
/// </summary>
public static class IcebergOfficialProfile
{
    /// <summary>
    /// IsIceberg trims and ignores case when matching this, so a table type of " Iceberg " is
    /// validated, while any other type skips every check.
    /// </summary>
    public const string TargetTypeIceberg = "iceberg";

    public const string SpecV2 = "v2";
    public const string SpecV3 = "v3";
    public const string StorageModeCompatible = "compatible";
    public const string StorageModeNative = "native";

    public const string LoadMode = "ADD_FILES_COPY";

    public const string FullIngestLoadMode = "FULL_INGEST";

    public const string Catalog = "SNOWFLAKE";
    public const string MigrationStrategy = "copy_files";
    public const string SnowflakeManagedVolume = "SNOWFLAKE_MANAGED";

    public const string IcebergSpecPlaceholder = "<ICEBERG_SPEC>";
    public const string StorageModePlaceholder = "<STORAGE_MODE>";
    public const string LoadModePlaceholder = "<LOAD_MODE>";
    public const string ExternalVolumePlaceholder = "<EXTERNAL_VOLUME>";
    public const string BaseLocationPrefixPlaceholder = "<BASE_LOCATION_PREFIX>";

    /// <summary>
    /// The order here sets the order in the loadMode failure text: "loadMode must be
    /// 'ADD_FILES_COPY' or 'FULL_INGEST'".
    /// </summary>
    public static readonly IReadOnlyList<string> LoadModes = new[] { LoadMode, FullIngestLoadMode };

    /// <summary>
    /// One allowed pair of spec and storage mode; a config matches a shape only when both values
    /// are exactly equal, case included.
    /// </summary>
    private sealed record IcebergShape(string Spec, string StorageMode);

    /// <summary>
    /// Label becomes the "source" argument of the DMG0082 failure, and DescribeProfile lists the
    /// three arrays in its "profile" argument.
    /// </summary>
    private sealed record DialectProfile(
        string Label,
        string[] ExtractionStrategies,
        IcebergShape[] Shapes,
        string[] LoadModes);

    /// <summary>
    /// Bases de datos de origen soportadas por el perfil oficial.
    /// </summary>
    public static readonly IReadOnlySet<SourceDialect> SupportedDialects = new HashSet<SourceDialect>
    {
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.AzureSynapse,
        SourceDialect.BigQuery,
        SourceDialect.Postgresql,
    };

    /// <summary>
    /// Bases de datos con capacidad reducida sobre el perfil oficial: solo se aceptan las
    /// estrategias de extracción, formas iceberg y modos de carga declarados aquí.
    /// </summary>
    private static readonly Dictionary<SourceDialect, DialectProfile> NarrowedDialects = new()
    {
        {
            SourceDialect.Postgresql,
            new DialectProfile("PostgreSQL", new[] { "cloud_direct" }, new[] { new IcebergShape(SpecV2, StorageModeCompatible) }, new[] { LoadMode })
        },
    };

    /// <summary>
    /// A missing or blank strategy is accepted before this list is consulted; otherwise the trimmed
    /// value is matched ignoring case.
    /// </summary>
    private static readonly string[] IcebergSyncStrategies = { "none", "watermark", "checksum" };

    /// <summary>
    /// FirstUnmet runs these in array order and reports only the first failure, so the order
    /// decides which message a config with several faults gets. externalVolume presence comes
    /// before the prefix rule, so a missing volume reports "externalVolume is required" rather than
    /// a baseLocationPrefix message. The string "absent" rules treat empty or whitespace as absent,
    /// but any non-null ExternalEngineAccess fails.
    /// </summary>
    private static readonly Func<IcebergConfigDto, Result>[] GateRules =
    {
        MustEqual("catalog", c => c.Catalog, Catalog),
        ValidateSpecForStorageMode,
        MustBeOneOf("loadMode", c => c.LoadMode, LoadModes),
        MustBePresent("externalVolume", c => c.ExternalVolume),
        c => ValidatePrefixConfig(c.ExternalVolume, c.BaseLocationPrefix),
        MustBeOmittedOrEqual("migrationStrategy", c => c.MigrationStrategy, MigrationStrategy),
        MustBeAbsent("sourceDataStage", c => !string.IsNullOrWhiteSpace(c.SourceDataStage)),
        MustBeAbsent("catalogTableName", c => !string.IsNullOrWhiteSpace(c.CatalogTableName)),
        MustBeAbsent("catalogSync", c => !string.IsNullOrWhiteSpace(c.CatalogSync)),
        MustBeAbsent("externalEngineAccess", c => c.ExternalEngineAccess is not null),
    };

    /// <summary>
    /// A null dialect is reported as unsupported.
    /// </summary>
    public static bool IsDialectSupported(SourceDialect? dialect)
    {
        if (dialect is { } dialectValue)
        {
            return SupportedDialects.Contains(dialectValue);
        }

        return false;
    }

    /// <summary>
    /// Valida cada tabla iceberg del <see cref="CloudDataMigrationConfigDto"/>, combinando sus
    /// valores con la configuración predeterminada, y retorna la PRIMERA infracción encontrada.
    /// </summary>
    public static Result ValidateWorkflowConfig(
        CloudDataMigrationConfigDto config,
        SourceDialect? dialect = null)
    {
        // A null table list is valid, and an empty list also reaches the final success.
        if (config.Tables is null)
        {
            return Result.Success();
        }

        // Either default may be null; each later lookup falls back to it only when the table's own
        // value is null.
        var defaultTarget = config.DefaultTableConfiguration?.Target;
        var defaultSynchronization = config.DefaultTableConfiguration?.Synchronization;

        foreach (var table in config.Tables)
        {
            // Non-iceberg tables skip all checks below, including the sync strategy check.
            var tableType = table.Target?.TableType ?? defaultTarget?.TableType;
            if (!IsIceberg(tableType))
            {
                continue;
            }

            // The ?? falls back only on null, so a table strategy of "" stays "" and then passes
            // as blank.
            var synchronizationStrategy =
                table.Synchronization?.Strategy ?? defaultSynchronization?.Strategy;
            var syncResult = ValidateIcebergSyncStrategy(synchronizationStrategy);
            if (!syncResult.Ok)
            {
                return syncResult;
            }

            var tableIceberg = table.Target?.IcebergConfig;
            var defaultIceberg = defaultTarget?.IcebergConfig;
            // If the table has no iceberg block, the default block is used as is; otherwise the
            // two are merged property by property.
            var iceberg = CoalesceIcebergConfig(tableIceberg, defaultIceberg);

            // A null merged block fails here with "the icebergConfig block is missing".
            var iceResult = ValidateEffectiveIcebergConfig(iceberg);
            if (!iceResult.Ok)
            {
                return iceResult;
            }

            var extractionStrategy = table.Extraction?.Strategy ?? config.DefaultTableConfiguration?.Extraction?.Strategy;
            // The ! is backed by the step above, which returns before this point when the merged
            // block is null.
            var profileResult = ValidateDialectProfile(iceberg!, extractionStrategy, dialect);
            if (!profileResult.Ok)
            {
                return profileResult;
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// Valida el recorrido sobre las bases promovidas con capacidad reducida. Una base sin
    /// perfil reducido se acepta sin más comprobaciones.
    /// </summary>
    private static Result ValidateDialectProfile(
        IcebergConfigDto iceberg,
        string? extractionStrategy,
        SourceDialect? dialect)
    {
        // A null dialect, or one without a narrowed entry such as SqlServer, passes with no
        // further checks.
        if (iceberg is null || dialect is not { } dialectValue
            || !NarrowedDialects.TryGetValue(dialectValue, out var profile))
        {
            return Result.Success();
        }

        var strategy = extractionStrategy?.Trim();
        // A blank or omitted strategy is treated as "regular". For PostgreSQL, which allows only
        // "cloud_direct", an omitted strategy fails with "extraction strategy 'regular' is not
        // supported (an omitted strategy is regular)".
        var normalizedStrategy = strategy is { Length: > 0 } ? strategy : "regular";
        if (!profile.ExtractionStrategies.Contains(normalizedStrategy, StringComparer.OrdinalIgnoreCase))
        {
            return NotValidatedForSource(profile, $"extraction strategy '{normalizedStrategy}' is not supported" +
                (string.IsNullOrWhiteSpace(extractionStrategy) ? " (an omitted strategy is regular)" : string.Empty));
        }

        // This is narrower than the gate rules. For example, PostgreSQL with v3 and compatible
        // passes ValidateSpecForStorageMode but fails here with "not supported yet".
        if (!profile.Shapes.Any(shape => IsExact(iceberg.IcebergSpec, shape.Spec)
            && IsExact(iceberg.StorageMode, shape.StorageMode)))
        {
            return NotValidatedForSource(profile, $"icebergSpec '{iceberg.IcebergSpec}' with storageMode '{iceberg.StorageMode}' is not supported yet");
        }

        // FULL_INGEST passes the gate rules but fails here for PostgreSQL, whose profile lists
        // only ADD_FILES_COPY.
        if (!profile.LoadModes.Any(mode => IsExact(iceberg.LoadMode, mode)))
        {
            return NotValidatedForSource(profile, $"loadMode '{iceberg.LoadMode}' is not supported");
        }

        return Result.Success();
    }

    private static string DescribeProfile(DialectProfile profile)
    {
        // For PostgreSQL this yields "extraction strategy 'cloud_direct', icebergSpec 'v2' with
        // storageMode 'compatible', and loadMode 'ADD_FILES_COPY'".
        return $"extraction strategy {string.Join(" or ", profile.ExtractionStrategies.Select(extractionStrategy => $"'{extractionStrategy}'"))}, " +
            $"{string.Join(" or ", profile.Shapes.Select(shape => $"icebergSpec '{shape.Spec}' with storageMode '{shape.StorageMode}'"))}, " +
            $"and loadMode {string.Join(" or ", profile.LoadModes.Select(mode => $"'{mode}'"))}";
    }

    private static bool IsIceberg(string? tableType) =>
        tableType is not null && tableType.Trim().Equals(TargetTypeIceberg, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Combina las propiedades iceberg de la tabla con las predeterminadas: cada propiedad
    /// ausente en la tabla se toma del bloque predeterminado.
    /// </summary>
    private static IcebergConfigDto? CoalesceIcebergConfig(IcebergConfigDto? table, IcebergConfigDto? defaults)
    {
        if (table is null)
        {
            return defaults;
        }

        if (defaults is null)
        {
            return table;
        }

        // A new object is built, so neither input is altered. A table value wins whenever it is
        // non-null, even if it is an empty string.
        return new IcebergConfigDto
        {
            Catalog = table.Catalog ?? defaults.Catalog,
            ExternalVolume = table.ExternalVolume ?? defaults.ExternalVolume,
            BaseLocationPrefix = table.BaseLocationPrefix ?? defaults.BaseLocationPrefix,
            CatalogTableName = table.CatalogTableName ?? defaults.CatalogTableName,
            CatalogSync = table.CatalogSync ?? defaults.CatalogSync,
            SourceDataStage = table.SourceDataStage ?? defaults.SourceDataStage,
            ExternalEngineAccess = table.ExternalEngineAccess ?? defaults.ExternalEngineAccess,
            MigrationStrategy = table.MigrationStrategy ?? defaults.MigrationStrategy,
            IcebergSpec = table.IcebergSpec ?? defaults.IcebergSpec,
            StorageMode = table.StorageMode ?? defaults.StorageMode,
            LoadMode = table.LoadMode ?? defaults.LoadMode,
            PostLoadOptimize = table.PostLoadOptimize ?? defaults.PostLoadOptimize,
        };
    }

    private static Result ValidateIcebergSyncStrategy(string? strategy)
    {
        if (string.IsNullOrWhiteSpace(strategy) ||
            IcebergSyncStrategies.Contains(strategy.Trim(), StringComparer.OrdinalIgnoreCase))
        {
            return Result.Success();
        }

        // The message echoes the trimmed value, for example "synchronization strategy 'cdc' is not
        // supported for Iceberg targets (use none, watermark or checksum)".
        return NotOfficial($"synchronization strategy '{strategy.Trim()}' is not supported for Iceberg targets (use none, watermark or checksum)");
    }

    private static Result ValidateEffectiveIcebergConfig(IcebergConfigDto? iceberg)
    {
        if (iceberg is null)
        {
            return NotOfficial("the icebergConfig block is missing");
        }

        return FirstUnmet(iceberg, GateRules);
    }

    /// <summary>
    /// Reglas exactas: native exige v3, compatible admite v2 o v3, y cualquier otro modo falla.
    /// </summary>
    private static Result ValidateSpecForStorageMode(IcebergConfigDto config)
    {
        // Native is checked first, so native with v2 gets the specific "requires icebergSpec 'v3'"
        // message. Comparisons are case-sensitive, so "Native" falls through to the storage mode
        // failure below.
        if (IsExact(config.StorageMode, StorageModeNative))
        {
            return IsExact(config.IcebergSpec, SpecV3)
                ? Result.Success()
                : NotOfficial($"storageMode 'native' requires icebergSpec '{SpecV3}'");
        }

        // A null or unknown storage mode fails here before the spec is looked at.
        if (!IsExact(config.StorageMode, StorageModeCompatible))
        {
            return NotOfficial($"storageMode must be '{StorageModeCompatible}' or '{StorageModeNative}'");
        }

        return IsExact(config.IcebergSpec, SpecV2) || IsExact(config.IcebergSpec, SpecV3)
            ? Result.Success()
            : NotOfficial($"icebergSpec must be '{SpecV2}' or '{SpecV3}'");
    }

    private static Func<IcebergConfigDto, Result> MustEqual(string field, Func<IcebergConfigDto, string?> get, string expected)
    {
        // A null value never equals expected, so an omitted catalog fails with "catalog must be
        // 'SNOWFLAKE'".
        return config => IsExact(get(config), expected) ? Result.Success() : NotOfficial($"{field} must be '{expected}'");
    }

    private static Func<IcebergConfigDto, Result> MustBeOneOf(string field, Func<IcebergConfigDto, string?> get, IReadOnlyList<string> allowed)
    {
        // The getter runs once for each allowed value until one matches; a null value fails.
        return config => allowed.Any(expected => IsExact(get(config), expected))
            ? Result.Success()
            : NotOfficial($"{field} must be {string.Join(" or ", allowed.Select(a => $"'{a}'"))}");
    }

    private static Func<IcebergConfigDto, Result> MustBePresent(string field, Func<IcebergConfigDto, string?> get)
    {
        // Whitespace-only values count as missing.
        return config => string.IsNullOrWhiteSpace(get(config))
            ? NotOfficial($"{field} is required")
            : Result.Success();
    }

    private static Func<IcebergConfigDto, Result> MustBeOmittedOrEqual(string field, Func<IcebergConfigDto, string?> get, string expected)
    {
        // Only null counts as omitted; an empty string is compared to expected and fails.
        return config => get(config) is null || IsExact(get(config), expected)
            ? Result.Success()
            : NotOfficial($"{field} must be omitted or '{expected}'");
    }

    private static Func<IcebergConfigDto, Result> MustBeAbsent(string field, Func<IcebergConfigDto, bool> isPresent)
    {
        return config => isPresent(config) ? NotOfficial($"{field} is not supported") : Result.Success();
    }

    /// <summary>
    /// The variable external is true when the volume is the managed one (trimmed, case ignored). A
    /// managed volume forbids a prefix, and any other volume, including a blank one, requires a
    /// prefix. For example, "snowflake_managed " with no prefix passes, and "MY_VOL" with prefix
    /// "p/" passes.
    /// </summary>
    private static Result ValidatePrefixConfig(string? externalVolume, string? baseLocationPrefix)
    {
        var external = IsManagedVolume(externalVolume);
        var hasBase = !string.IsNullOrWhiteSpace(baseLocationPrefix);

        if (external && hasBase)
        {
            return NotOfficial($"baseLocationPrefix must be omitted when externalVolume is {SnowflakeManagedVolume}");
        }

        if (!external && !hasBase)
        {
            return NotOfficial($"baseLocationPrefix is required unless externalVolume is {SnowflakeManagedVolume}");
        }

        return Result.Success();
    }

    /// <summary>
    /// Rules after the first failing one are not run.
    /// </summary>
    private static Result FirstUnmet<T>(T value, Func<T, Result>[] rules)
    {
        foreach (var rule in rules)
        {
            var result = rule(value);
            if (!result.Ok)
            {
                return result;
            }
        }

        return Result.Success();
    }

    private static bool IsManagedVolume(string? externalVolume) =>
        !string.IsNullOrWhiteSpace(externalVolume)
        && externalVolume.Trim().Equals(SnowflakeManagedVolume, StringComparison.OrdinalIgnoreCase);

    private static bool IsExact(string? value, string expected) =>
        string.Equals(value, expected, StringComparison.Ordinal);

    /// <summary>
    /// Every general profile failure uses diagnostic DMG0065 with the text as its "reason"
    /// argument.
    /// </summary>
    private static Result NotOfficial(string reason) =>
        Result.Failure(DiagnosticKeys.DMG0065IcebergProfileIsNotOfficial, ("reason", reason));

    /// <summary>
    /// Dialect-specific failures use DMG0082 with source, profile description and reason arguments.
    /// </summary>
    private static Result NotValidatedForSource(DialectProfile profile, string reason) =>
        Result.Failure(DiagnosticKeys.DMG0082OfficialIcebergProfileNotValidatedForSource, ("source", profile.Label), ("profile", DescribeProfile(profile)), ("reason", reason));
}
