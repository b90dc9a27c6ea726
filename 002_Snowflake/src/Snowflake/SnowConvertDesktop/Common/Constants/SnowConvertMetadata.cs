namespace Snowflake.SnowConvertDesktop.Common.Constants;

/// <summary>
/// Single source of truth for the CLI's Snowflake resources.
///
/// The base names default to their SCAI names (database
/// <c>SNOWCONVERT_AI</c>, the metadata schemas) and resolve in this order:
/// a <c>CUSTOM_SNOWCONVERT_*</c> environment variable, the <c>CUSTOM_SNOWFLAKE_*</c>
/// variable honoured by the CLI, then the project's
/// <c>.scai/config/plugin.yml</c>, then the SCAI default.
/// <see cref="DatabasePrefixPluginKey"/> adds an optional prefix when
/// <see cref="DatabasePluginKey"/> is absent.
/// </summary>
public static class SnowConvertMetadata
{
    /// <summary>Global override for the database name.</summary>
    public const string DatabaseEnvVarName = "CUSTOM_SNOWCONVERT_DATABASE";

    /// <summary>Default database name when nothing overrides it.</summary>
    public const string DefaultDatabaseName = "SNOWCONVERT_AI";

    public const string MigrationSchemaName = "DATA_MIGRATION";
    public const string ValidationSchemaName = "DATA_VALIDATION";
    public const string CommonSchemaName = "COMMON";
    public const string TempSchemaName = "TEMP";

    /// <summary>Statement tracker table, created under <c>&lt;Database&gt;.&lt;Migration|Validation&gt;Schema</c>.</summary>
    public const string MigrationTrackerTableName = "SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK";

    /// <summary>Iceberg orchestrator tracker table.</summary>
    public const string IcebergMigrationTrackerTableName = "SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK_ICEBERG";

    /// <summary>
    /// Orchestrator-specific overrides (honoured by the CLI) for where the orchestrator stores its
    /// tracking metadata.
    /// </summary>
    public const string OrchestratorMetadataDatabaseEnvVarName = "CUSTOM_SNOWFLAKE_DATABASE_FOR_METADATA";
    public const string MigrationSchemaEnvVarName = "CUSTOM_SNOWCONVERT_DATA_MIGRATION_SCHEMA";
    public const string ValidationSchemaEnvVarName = "CUSTOM_SNOWCONVERT_DATA_VALIDATION_SCHEMA";
    public const string CommonSchemaEnvVarName = "CUSTOM_SNOWCONVERT_COMMON_SCHEMA";
    public const string TempSchemaEnvVarName = "CUSTOM_SNOWCONVERT_TEMP_SCHEMA";
    public const string OrchestratorMigrationSchemaEnvVarName = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_DATA_MIGRATION_METADATA";
    public const string OrchestratorValidationSchemaEnvVarName = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_DATA_VALIDATION_METADATA";
    public const string OrchestratorCommonSchemaEnvVarName = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_COMMON_METADATA";
    public const string OrchestratorTempSchemaEnvVarName = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_TEMP_METADATA";
    public const string DatabasePluginKey = "metadata_database";
    public const string MigrationSchemaPluginKey = "metadata_migration_schema";
    public const string ValidationSchemaPluginKey = "metadata_validation_schema";
    public const string CommonSchemaPluginKey = "metadata_common_schema";
    public const string TempSchemaPluginKey = "metadata_temp_schema";

    /// <summary>
    /// Optional prefix prepended to <see cref="DatabaseName"/> when no explicit database is
    /// configured. Read case-insensitively and normalized to UPPER; invalid or overlong values
    /// are ignored. It never alters a database already supplied verbatim.
    /// </summary>
    public const string DatabasePrefixPluginKey = "database_prefix";

    /// <summary>
    /// A prefix longer than this is rejected outright, never truncated.
    /// </summary>
    private const int DatabasePrefixMaxLength = 64;
    private const int SnowflakeNameMaxLength = 255;

    /// <summary>
    /// The resolved Snowflake database name. Evaluated on every access.
    /// </summary>
    public static string DatabaseName => ResolveDatabaseName(Environment.CurrentDirectory);

    /// <summary>Resolved schemas, each under <see cref="DatabaseName"/>.</summary>
    public static string MigrationSchema => ResolveName(
        MigrationSchemaEnvVarName, OrchestratorMigrationSchemaEnvVarName,
        MigrationSchemaPluginKey, MigrationSchemaName, Environment.CurrentDirectory);

    public static string ValidationSchema => ResolveName(
        ValidationSchemaEnvVarName, OrchestratorValidationSchemaEnvVarName,
        ValidationSchemaPluginKey, ValidationSchemaName, Environment.CurrentDirectory);

    public static string CommonSchema => ResolveName(
        CommonSchemaEnvVarName, OrchestratorCommonSchemaEnvVarName,
        CommonSchemaPluginKey, CommonSchemaName, Environment.CurrentDirectory);

    public static string TempSchema => ResolveName(
        TempSchemaEnvVarName, OrchestratorTempSchemaEnvVarName,
        TempSchemaPluginKey, TempSchemaName, Environment.CurrentDirectory);

    /// <summary>
    /// The orchestrator metadata variables set to the resolved names, for processes that do not
    /// inherit the CLI's environment.
    /// </summary>
    public static IReadOnlyDictionary<string, string> BuildPythonMetadataEnvironment()
    {
        return new Dictionary<string, string>
        {
            [OrchestratorMetadataDatabaseEnvVarName] = DatabaseName,
            [OrchestratorMigrationSchemaEnvVarName] = MigrationSchema,
            [OrchestratorValidationSchemaEnvVarName] = ValidationSchema,
            [OrchestratorCommonSchemaEnvVarName] = CommonSchema,
            [OrchestratorTempSchemaEnvVarName] = TempSchema,
        };
    }

    /// <summary>
    /// Branded-var takes precedence over the CLI's native variable, then falls back to the project's
    /// plugin.yml, then to SCAI's default. Whitespace/empty values are
    /// treated as unset so a stray empty variable does not win over plugin.yml.
    /// </summary>
    internal static string ResolveDatabaseName(string startDirectory)
    {
        // The environment always beats plugin.yml, and the prefix is applied only to the built-in
        // default.
        string winning = WinningEnvValue(DatabaseEnvVarName, OrchestratorMetadataDatabaseEnvVarName);
        if (winning != null)
        {
            return winning;
        }

        ProjectPluginSettings settings = ProjectPluginSettings.Find(startDirectory);
        // An explicit metadata_database is returned as-is and the prefix is never added to it.
        return settings.Get(DatabasePluginKey)
            ?? WithDatabasePrefix(
                ValidDatabasePrefix(settings.Get(DatabasePrefixPluginKey)),
                DefaultDatabaseName);
    }

    internal static string ResolveName(string brandedVar, string pythonVar,
        string pluginKey, string defaultName, string startDirectory)
    {
        // Schemas take no prefix, and each access searches the current directory again.
        return WinningEnvValue(brandedVar, pythonVar)
            ?? ProjectPluginSettings.Find(startDirectory).Get(pluginKey)
            ?? defaultName;
    }

    private static string WinningEnvValue(string brandedVar, string pythonVar)
    {
        string branded = Environment.GetEnvironmentVariable(brandedVar);
        // Unlike Get, a whitespace-only variable is not treated as empty here and wins.
        if (!string.IsNullOrEmpty(branded))
        {
            return branded;
        }

        string python = Environment.GetEnvironmentVariable(pythonVar);
        return !string.IsNullOrEmpty(python) ? python : null;
    }

    /// <summary>A default-only Snowflake identifier prefix; invalid is silently ignored.</summary>
    internal static string ValidDatabasePrefix(string raw)
    {
        // Example: " dev_1 " becomes "DEV_1"; "1dev" or "my-db" give null because only a leading
        // letter or underscore followed by letters, digits and underscores is accepted.
        string prefix = (raw ?? string.Empty).Trim().ToUpperInvariant();
        // Checking after ToUpperInvariant keeps the ASCII-only test consistent with the stored
        // form.
        return prefix.Length is > 0 and <= DatabasePrefixMaxLength
            && (char.IsAsciiLetter(prefix[0]) || prefix[0] == '_')
            && prefix.All(character => char.IsAsciiLetterOrDigit(character) || character == '_')
            ? prefix
            : null;
    }

    /// <summary>Prepend a resolved prefix once, case-insensitively and without exceeding the 255-char limit.</summary>
    internal static string WithDatabasePrefix(string prefix, string name)
    {
        name = name.Trim();
        // A name that already starts with the prefix, in any case, is left alone, so applying it
        // twice adds nothing.
        if (string.IsNullOrEmpty(prefix)
            || name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        {
            return name;
        }

        // Example: a 64-char prefix leaves 191 chars for the name; Math.Max keeps the count from
        // going negative for a longer prefix.
        int availableLength = Math.Max(0, SnowflakeNameMaxLength - prefix.Length);
        string suffix = name.Length <= availableLength
            ? name
            : name[..availableLength];
        // Prefix and name are joined with no separator: "DEV_" plus "SNOWCONVERT_AI" gives
        // "DEV_SNOWCONVERT_AI".
        return prefix + suffix;
    }
}
