/*
 * Answers prerequisite questions about a workflow's saved JSON configuration by parsing the text
 * as a validation config, a migration config, or both, and reading the resolved settings. Every
 * public method takes the raw text and parses it again through TryValidation and TryMigration, so
 * the methods share no state and can be called in any order. Settings resolve from the most
 * specific level (the table or entry) down to the configuration defaults. Content that is blank or
 * fails parsing yields false, null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// Pure facts derived from a workflow's saved .json configuration content (the validation
/// <see cref="CloudDataValidationConfigDto"/> or the migration <see cref="CloudDataMigrationConfigDto"/>).
/// </summary>
internal static class WorkflowPrerequisiteFacts
{
    // The Snowflake-side object kind of a view entry.
    private const string ViewObjectType = "view";

    public static bool IsValidation(string? configContent)
    {
        // TryValidation also requires a non-blank SourcePlatform, so content that parses as a
        // validation config but has no source platform counts as not validation.
        return TryValidation(configContent) is not null;
    }

    /// <summary>Whether the .json (either workflow kind) targets the given source dialect.</summary>
    public static bool IsSourcePlatform(string? configContent, string platform)
    {
        var validation = TryValidation(configContent);
        // If the validation parse fails or its platform differs, the migration parse is still
        // tried, so content that parses as both kinds matches when either kind names the platform.
        if (validation is not null &&
            string.Equals(validation.SourcePlatform, platform, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        var migration = TryMigration(configContent);
        return migration is not null &&
               string.Equals(migration.SourcePlatform, platform, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The workflow's MD5 hash function, or null when none is configured.
    /// </summary>
    public static string? HashMd5Function(string? configContent)
    {
        // The validation value wins whenever it is non-null, because ?? skips only null; a
        // whitespace-only validation value therefore gives null here even when the migration
        // config sets a function.
        var function = TryValidation(configContent)?.HashMd5Function ?? TryMigration(configContent)?.HashMd5Function;
        return string.IsNullOrWhiteSpace(function) ? null : function.Trim();
    }

    /// <summary>
    /// Whether the .json (migration kind) opted any table into the adoption row check.
    /// Table-level <c>check</c> overrides the inherited <c>synchronization.adoption.check</c>.
    /// </summary>
    public static bool RequestsAdoptionRowCheck(string? configContent)
    {
        var migration = TryMigration(configContent);
        if (migration is null)
        {
            return false;
        }

        // The per-table check replaces this inherited value through ??, so a table check of "hash"
        // beats a default of "row". With no tables the Any below is false, even when the default
        // is "row".
        string? fallback = migration.DefaultTableConfiguration?.Synchronization?.Adoption?.Check;
        return (migration.Tables ?? []).Any(table =>
            string.Equals(table.Synchronization?.Adoption?.Check ?? fallback, "row",
                StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Whether the .json (validation kind) opts any table into row validation.</summary>
    public static bool RequestsRowValidation(string? configContent)
    {
        var validation = TryValidation(configContent);
        if (validation is null)
        {
            return false;
        }

        // The root validation configuration takes precedence over the table-configuration
        // defaults. A null at both levels means off.
        bool global = validation.ValidationConfiguration?.RowValidation ??
                      validation.DefaultTableConfiguration?.ValidationConfiguration?.RowValidation ?? false;
        var entries = EnumerateValidationEntries(validation).ToList();
        if (entries.Count == 0)
        {
            // With no entries in tables, views or objects, the global flag decides alone; for
            // example, a root rowValidation of true with empty lists returns true.
            return global;
        }

        // An entry's own setting overrides the global one in both directions: an entry set to
        // false stays off even when the global flag is true, and true is returned if any single
        // entry resolves to on.
        return entries.Any(
            entry => (entry.ValidationConfiguration?.RowValidation ?? global));
    }

    /// <summary>Whether the .json (either workflow kind) requests the on-demand <c>unload</c> extraction strategy.</summary>
    public static bool RequestsUnload(string? configContent)
    {
        return RequestsStrategy(configContent, "unload");
    }

    /// <summary>Whether the .json (either workflow kind) requests the on-demand <c>cloud_direct</c> extraction strategy.</summary>
    public static bool RequestsCloudDirect(string? configContent)
    {
        return RequestsStrategy(configContent, "cloud_direct");
    }

    /// <summary>Whether the .json (either workflow kind) requests the on-demand <c>export_data</c> extraction strategy.</summary>
    public static bool RequestsExportData(string? configContent)
    {
        return RequestsStrategy(configContent, "export_data");
    }

    /// <summary>The (migration kind) <c>exportDataGcsBucket</c>, or null when unset.</summary>
    public static string? ExportDataGcsBucket(string? configContent)
    {
        var migration = TryMigration(configContent);
        var bucket = migration?.ExportDataGcsBucket;
        return string.IsNullOrWhiteSpace(bucket) ? null : bucket.Trim();
    }

    private static bool RequestsStrategy(string? configContent, string strategy)
    {
        // The migration reading is tried first, and the validation reading is consulted only when
        // it does not request the strategy. A match in either config kind is enough.
        return MigrationRequests(TryMigration(configContent), strategy) ||
               ValidationRequests(TryValidation(configContent), strategy);
    }

    /// <summary>The lower-cased extraction strategy the .json (either workflow kind) requests, or null when unset.</summary>
    public static string? CloudExtractionStrategy(string? configContent)
    {
        // The migration result wins when it finds a recognized strategy, and the validation result
        // is used only when it does not. Within each kind, the first entry whose resolved strategy
        // is a recognized cloud strategy decides.
        return MigrationCloudStrategy(TryMigration(configContent)) ?? ValidationCloudStrategy(TryValidation(configContent));
    }

    /// <summary>
    /// Snowflake-side tables the .json (validation kind) compares. Tables whose name cannot be
    /// parsed are skipped.
    /// </summary>
    public static IReadOnlyList<CatalogTable> ValidationTables(string? configContent)
    {
        var validation = TryValidation(configContent);
        if (validation is null)
        {
            return [];
        }

        var tables = new List<CatalogTable>();
        foreach (var entry in EnumerateValidationEntries(validation))
        {
            // Entries whose name does not parse are dropped without error, so the list can be
            // shorter than the configured entries.
            var parsed = CatalogTable.TryParseQualifiedName(entry.FullyQualifiedName);
            if (parsed is not null)
            {
                tables.Add(parsed);
            }
        }

        return tables;
    }

    /// <summary>
    /// Validation tables with their per-table resolved flags. LOB columns are included when set
    /// at the table-configuration defaults, at the config root, or per table (most specific wins).
    /// </summary>
    public static IReadOnlyList<RowValidationTable> RowValidationTables(string? configContent)
    {
        var validation = TryValidation(configContent);
        if (validation is null)
        {
            return [];
        }

        // The precedence here is the reverse of the row-validation flag: the table-configuration
        // defaults are read before the root validation configuration.
        bool globalIncludeLobColumns = validation.DefaultTableConfiguration?.ValidationConfiguration?.IncludeLobColumnsInRowValidation ??
                                       validation.ValidationConfiguration?.IncludeLobColumnsInRowValidation ?? false;

        var tables = new List<RowValidationTable>();
        foreach (var entry in EnumerateValidationEntries(validation))
        {
            var parsed = CatalogTable.TryParseQualifiedName(entry.FullyQualifiedName);
            if (parsed is null)
            {
                continue;
            }

            // A per-entry LOB setting overrides the global one. A null index-column list becomes
            // empty, so consumers never see null.
            bool includeLobColumns = entry.ValidationConfiguration?.IncludeLobColumnsInRowValidation ?? globalIncludeLobColumns;
            tables.Add(new RowValidationTable(parsed, includeLobColumns, entry.IndexColumnList ?? []));
        }

        return tables;
    }

    /// <summary>
    /// Tables with row validation enabled and at least one index column. The returned flag is
    /// true for entries listed under <c>views</c> and for entries whose <c>objectType</c> is
    /// <c>view</c>.
    /// </summary>
    public static IReadOnlyList<KeyedValidationEntry> KeyedRowValidationEntries(string? configContent)
    {
        var validation = TryValidation(configContent);
        if (validation is null)
        {
            return [];
        }

        // Same precedence as RequestsRowValidation: the root setting first, then the
        // table-configuration defaults, then false.
        bool globalRowValidation = validation.ValidationConfiguration?.RowValidation ??
                                   validation.DefaultTableConfiguration?.ValidationConfiguration?.RowValidation ?? false;
        // Entries that compare equal to an item of the views array are treated as views, even
        // though EnumerateValidationEntries merges all three arrays.
        var inViewsSection = new HashSet<TableValidationConfigDto>(validation.Views ?? []);

        var entries = new List<KeyedValidationEntry>();
        foreach (var entry in EnumerateValidationEntries(validation))
        {
            if (!(entry.ValidationConfiguration?.RowValidation ?? globalRowValidation))
            {
                continue;
            }

            // Matches both a null list and an empty array.
            if (entry.IndexColumnList is not { Length: > 0 })
            {
                // Configurations without index columns are skipped.
                continue;
            }

            var parsed = CatalogTable.TryParseQualifiedName(entry.FullyQualifiedName);
            if (parsed is null)
            {
                continue;
            }

            // Either signal marks a view. An entry under objects with objectType "VIEW" counts,
            // because the comparison ignores case.
            bool isView = inViewsSection.Contains(entry) ||
                          string.Equals(entry.ObjectType, ViewObjectType, StringComparison.OrdinalIgnoreCase);
            entries.Add(new KeyedValidationEntry(parsed, entry.IndexColumnList, isView));
        }

        return entries;
    }

    /// <summary>Source-side tables the .json (migration kind) extracts (prestaged tables excluded).</summary>
    public static IReadOnlyList<CatalogTable> MigrationTables(string? configContent)
    {
        var migration = TryMigration(configContent);
        if (migration is null)
        {
            return [];
        }

        var tables = new List<CatalogTable>();
        // A table's own extraction strategy overrides this default. The resolved value decides
        // whether the table is prestaged and left out.
        string? defaultStrategy = migration.DefaultTableConfiguration?.Extraction?.Strategy;
        foreach (var table in migration.Tables ?? [])
        {
            string? strategy = table.Extraction?.Strategy ?? defaultStrategy;
            if (ExtractionStrategyCatalog.IsPrestaged(strategy))
            {
                continue;
            }

            // A table with no source of its own falls back to the default source. Unparseable
            // identifiers are skipped.
            var source = table.Source ?? migration.DefaultTableConfiguration?.Source;
            var parsed = CatalogTable.TryFromIdentifier(source);
            if (parsed is not null)
            {
                tables.Add(parsed);
            }
        }

        return tables;
    }

    /// <summary>
    /// Whether the .json maps the named column for the named source table — via
    /// <c>columnTypeMappings</c>/<c>customColumnTransforms</c> on the table, or maps a bare
    /// numeric type on the table or the config-level defaults.
    /// </summary>
    public static bool HasExplicitNumericTarget(string? configContent, string tableName, string columnName)
    {
        var migration = TryMigration(configContent);
        if (migration is null)
        {
            return false;
        }

        // Tables are matched by source table name, ignoring case, with each table's missing name
        // falling back to the default source name. Only the first match is used, and table is null
        // when none matches.
        var table = (migration.Tables ?? []).FirstOrDefault(entry =>
            string.Equals(entry.Source?.TableName ??
                          migration.DefaultTableConfiguration?.Source?.TableName, tableName,
                StringComparison.OrdinalIgnoreCase));
        if (table is not null && MapsColumn(table, columnName))
        {
            return true;
        }

        // This is reached when the named column has no mapping. A bare numeric type mapped on the
        // matched table or on the defaults counts for any column name, so a config that retypes
        // any column to a bare numeric type returns true for every column.
        return MapsBareNumericType(table) || MapsBareNumericType(migration.DefaultTableConfiguration);
    }

    private static bool MapsColumn(TableMigrationConfigDto table, string columnName)
    {
        // A column counts as mapped if either a type mapping names it as its source column or a
        // custom transform targets it. Both comparisons ignore case.
        bool typeMapped = (table.ColumnTypeMappings ?? [])
            .Any(mapping => string.Equals(mapping.SourceColumnName, columnName, StringComparison.OrdinalIgnoreCase));
        bool transformed = (table.CustomColumnTransforms ?? [])
            .Any(rule => string.Equals(rule.Column, columnName, StringComparison.OrdinalIgnoreCase));
        return typeMapped || transformed;
    }

    private static bool MapsBareNumericType(TableMigrationConfigDto? table)
    {
        if (table is null)
        {
            return false;
        }

        // Type mappings are judged by their SourceType, and transforms by their DataType.
        bool retyped = (table.ColumnTypeMappings ?? [])
            .Any(mapping => IsBareNumericType(mapping.SourceType));
        bool transformed = (table.CustomColumnTransforms ?? [])
            .Any(rule => IsBareNumericType(rule.DataType));
        return retyped || transformed;
    }

    private static bool IsBareNumericType(string? dataType)
    {
        if (string.IsNullOrWhiteSpace(dataType))
        {
            return false;
        }

        // Split with a limit of 2 keeps only the text before the first parenthesis, so
        // "BIGNUMERIC(38, 9)" becomes "BIGNUMERIC" and is then compared case-insensitively against
        // BareTypes.
        string baseType = dataType.Split('(', 2)[0].Trim();
        return BigQueryBareBignumericPrerequisiteCheck.BareTypes.Any(type =>
            baseType.Equals(type, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Parses the content through the same validations the workflow commands use, so an
    /// invalid config contributes no facts.
    /// </summary>
    private static CloudDataValidationConfigDto? TryValidation(string? configContent)
    {
        if (string.IsNullOrWhiteSpace(configContent))
        {
            return null;
        }

        Result<CloudDataValidationConfigDto> result =
            DataValidationConfigValidations.ValidateConfigContent(configContent!);
        // All three conditions must hold, so a successful parse without a SourcePlatform is
        // treated as not a validation config.
        return result.Ok && result.Data is not null && !string.IsNullOrWhiteSpace(result.Data.SourcePlatform)
            ? result.Data
            : null;
    }

    private static CloudDataMigrationConfigDto? TryMigration(string? configContent)
    {
        if (string.IsNullOrWhiteSpace(configContent))
        {
            return null;
        }

        Result<CloudDataMigrationConfigDto> result = DataMigrationConfigValidations.Parse(configContent!);
        // Only Ok is checked, so a successful result returns whatever Data holds.
        return result.Ok ? result.Data : null;
    }

    private static IEnumerable<TableValidationConfigDto> EnumerateValidationEntries(
        CloudDataValidationConfigDto dto)
    {
        // Yields tables, then views, then objects, lazily. Null or empty arrays contribute
        // nothing, and this order decides which entry wins in ValidationCloudStrategy.
        if (dto.Tables is { Length: > 0 })
        {
            foreach (var table in dto.Tables)
            {
                yield return table;
            }
        }

        if (dto.Views is { Length: > 0 })
        {
            foreach (var view in dto.Views)
            {
                yield return view;
            }
        }

        if (dto.Objects is { Length: > 0 })
        {
            foreach (var obj in dto.Objects)
            {
                yield return obj;
            }
        }
    }

    private static bool MigrationRequests(CloudDataMigrationConfigDto? dto, string strategy)
    {
        if (dto is null)
        {
            return false;
        }

        string? defaultStrategy = dto.DefaultTableConfiguration?.Extraction?.Strategy;
        var tables = dto.Tables ?? [];
        // With no tables, only the default is tested. Otherwise each table's own strategy, or the
        // default when it has none, is tested, and any single match is enough.
        return tables.Length == 0
            ? IsStrategy(defaultStrategy, strategy)
            : tables.Any(table => IsStrategy(table.Extraction?.Strategy ?? defaultStrategy, strategy));
    }

    private static bool ValidationRequests(CloudDataValidationConfigDto? dto, string strategy)
    {
        if (dto is null)
        {
            return false;
        }

        // The root extraction strategy outranks the table-configuration defaults, as a fallback
        // for entries that set none.
        string? defaultStrategy = dto.ValidationConfiguration?.Extraction?.Strategy ??
                                  dto.DefaultTableConfiguration?.ValidationConfiguration?.Extraction?.Strategy;
        var entries = EnumerateValidationEntries(dto).ToList();
        return entries.Count == 0
            ? IsStrategy(defaultStrategy, strategy)
            : entries.Any(entry =>
                IsStrategy(entry.ValidationConfiguration?.Extraction?.Strategy ?? defaultStrategy, strategy));
    }

    private static string? MigrationCloudStrategy(CloudDataMigrationConfigDto? dto)
    {
        if (dto is null)
        {
            return null;
        }

        string? defaultStrategy = dto.DefaultTableConfiguration?.Extraction?.Strategy;
        var tables = dto.Tables ?? [];
        if (tables.Length == 0)
        {
            // With no tables, the default alone decides, and it is normalized the same way as
            // per-table values.
            return CanonicalCloudStrategy(defaultStrategy);
        }

        foreach (var t in tables)
        {
            // Tables whose resolved strategy is unrecognized are skipped rather than ending the
            // search. For example, a first table with an unknown strategy and a second with
            // "UNLOAD" returns "unload".
            var s = CanonicalCloudStrategy(t.Extraction?.Strategy ?? defaultStrategy);
            if (s is not null)
            {
                return s;
            }
        }

        return null;
    }

    private static string? ValidationCloudStrategy(CloudDataValidationConfigDto? dto)
    {
        if (dto is null)
        {
            return null;
        }

        string? defaultStrategy = dto.ValidationConfiguration?.Extraction?.Strategy ??
                                  dto.DefaultTableConfiguration?.ValidationConfiguration?.Extraction?.Strategy;
        var entries = EnumerateValidationEntries(dto).ToList();
        // Mirrors MigrationCloudStrategy, walking entries in tables, views, objects order.
        if (entries.Count == 0)
        {
            return CanonicalCloudStrategy(defaultStrategy);
        }

        foreach (var entry in entries)
        {
            var s = CanonicalCloudStrategy(entry.ValidationConfiguration?.Extraction?.Strategy ?? defaultStrategy);
            if (s is not null)
            {
                return s;
            }
        }

        return null;
    }

    private static string? CanonicalCloudStrategy(string? strategy)
    {
        if (string.IsNullOrWhiteSpace(strategy))
        {
            return null;
        }

        // Trimming and lower-casing make " Export_Data " become "export_data" before the check
        // below.
        var s = strategy!.Trim().ToLowerInvariant();
        // Only these six values are returned. Any other strategy text yields null, which callers
        // treat the same as unset.
        return s is "unload" or "export_data" or "cet_as" or "write_nos" or "dbms_cloud" or "cloud_direct"
            ? s
            : null;
    }

    private static bool IsStrategy(string? value, string strategy)
    {
        // The comparison ignores case and does not trim, so " unload" does not match "unload". A
        // null value never equals the non-null strategy names passed by this class's callers.
        return string.Equals(value, strategy, StringComparison.OrdinalIgnoreCase);
    }
}

/// <summary>A Snowflake-side validation table plus its resolved row-validation flags.</summary>
internal sealed record RowValidationTable(
    CatalogTable Table,
    bool IncludesLobColumns,
    IReadOnlyList<string> IndexColumns);
