/*
 * Maps a data-exchange engine or source dialect to the pip extra group to install, and reads
 * worker export bucket settings from a migration config. The engine name is trimmed and matched
 * case-insensitively against a fixed table. The "sqlserver" extra is withheld on macOS hosts whose
 * major version is below 15. Unknown, blank or unconvertible inputs give null rather than an
 * error.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;

public readonly record struct DewSourceRef(string Engine, string ConnectionName);

public readonly record struct DewUnloadSettings(string Bucket, string IamRoleArn, string Prefix = null);

public readonly record struct UnloadS3Location(string Url, bool PrefixIsPlaceholder);

public readonly record struct ExtractionLocation(string Url, bool PrefixIsPlaceholder);

public readonly record struct DewConfigFile(string Content, DewSourceRef? Source);

public static class DewPipInstallExtraGroups
{
    private const int SqlServerNativeDriverMinimumMacOsMajorVersion = 15;

    /// <summary>
    /// Engines not listed here resolve to null through GetValueOrDefault.
    /// </summary>
    private static readonly System.Collections.Frozen.FrozenDictionary<string, string> ExtraByEngine =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["teradata"] = "teradata",
            ["oracle"] = "oracle",
            ["bigquery"] = "bigquery",
            ["db2"] = "db2",
            ["sqlserver"] = "sqlserver",
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    public static string ForSourceDialect(Databases.Abstractions.SourceDialect dialect)
    {
        try
        {
            // If the dialect cannot be converted and NotSupportedException is thrown, the caller
            // gets null instead of an exception.
            return ForDewEngine(dialect.ToOrchestratorSourceType());
        }
        catch (NotSupportedException)
        {
            return null;
        }
    }

    public static string ForDewEngine(string engine)
        => ForDewEngine(engine, HostHasSqlServerNativeDriverWheels());

    /// <summary>
    /// Example: " SQLServer " is trimmed and found as "sqlserver"; with the flag false (macOS 14)
    /// the result is null, while with it true (macOS 15 or non-macOS) the result is "sqlserver".
    /// </summary>
    internal static string ForDewEngine(string engine, bool hostHasSqlServerNativeDriverWheels)
    {
        if (string.IsNullOrWhiteSpace(engine))
        {
            return null;
        }

        var extra = ExtraByEngine.GetValueOrDefault(engine.Trim());
        if (!hostHasSqlServerNativeDriverWheels &&
            string.Equals(extra, "sqlserver", StringComparison.Ordinal))
        {
            return null;
        }

        return extra;
    }

    internal static bool HostHasSqlServerNativeDriverWheels()
        => HostHasSqlServerNativeDriverWheels(
            OperatingSystem.IsMacOS(),
            Environment.OSVersion.Version.Major);

    /// <summary>
    /// Non-macOS hosts always qualify; on macOS the major version must be at least 15.
    /// </summary>
    internal static bool HostHasSqlServerNativeDriverWheels(
        bool isMacOs,
        int macOsMajorVersion)
        => !isMacOs ||
            macOsMajorVersion >= SqlServerNativeDriverMinimumMacOsMajorVersion;

    /// <summary>
    /// A null read result gives a null engine, which yields null.
    /// </summary>
    public static string FromWorkerConfigPath(string configPath)
        => ForDewEngine(DewConfigReader.TryRead(configPath, null)?.Engine);
}

public sealed record WorkerExportDataSettings(string Bucket, string Prefix)
{
    public static WorkerExportDataSettings FromConfig(Databases.Abstractions.Models.CloudDataMigration.CloudDataMigrationConfigDto config)
    {
        // A missing or blank bucket yields no settings at all; a blank prefix becomes null, and
        // any value kept is trimmed.
        var bucket = config?.ExportDataGcsBucket;
        if (string.IsNullOrWhiteSpace(bucket))
            return null;
        var prefix = config?.ExportDataGcsPrefix;
        return new WorkerExportDataSettings(
            Bucket: bucket.Trim(),
            Prefix: string.IsNullOrWhiteSpace(prefix) ? null : prefix.Trim());
    }
}
