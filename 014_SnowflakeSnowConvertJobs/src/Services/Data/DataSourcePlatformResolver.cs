using System;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Resolves the single source of truth for a data migration workflow: the orchestrator
/// `source_platform` id, which selects the per-platform defaults ("compass") JSON layer under
/// Sources/&lt;id&gt;/ data. The workflow config carries it as `sourcePlatform` and the other
/// precedence sources are the project's own dialect, or `--source-language` passed to scai
/// (which the scai CLI forwards to the orchestrator as `--source-platform`).
/// </summary>
public static class DataSourcePlatformResolver
{
    /// <summary>Remediation appended to the platform-required message.</summary>
    public const string RequiredHint =
        "Add `sourcePlatform: <platform>` to the workflow config, pass `--source-language <platform>` to " +
        "scai (or `--source-platform` to the orchestrator CLI), or run the command inside a scai project.";

    /// <summary>
    /// Resolved compass selector for an Azure Synapse Serverless SQL pool. Serverless has no
    /// dedicated `SourceDialect`, so it resolves to its own compass selector id even though the
    /// project dialect is the shared `azure_synapse` engine.
    /// </summary>
    public const string AzureSynapseServerlessId = "azure_synapse_serverless";

    /// <summary>
    /// Resolves the platform id by reconciling, in precedence order:
    /// 1. an explicitly passed flag,
    /// 2. the `sourcePlatform` carried in the workflow config,
    /// 3. the Synapse Dedicated/Serverless distinction read from the project connection,
    /// 4. the project's own source dialect.
    /// </summary>
    /// <param name="sourceLanguageFlag">Raw `--source-language` value (display name or legacy id), or null.</param>
    /// <param name="yamlSourcePlatform">`sourcePlatform` from the workflow config, or null.</param>
    /// <param name="projectMetadata">Metadata of the enclosing project, or null when not in one.</param>
    /// <param name="projectPlatformId">
    /// Optional probe that resolves the platform from the project connection (Synapse
    /// Dedicated/Serverless). Returns the compass id, or null for "no opinion".
    /// When null, the project's dialect is used.
    /// </param>
    public static Result<string> Resolve(
        string? sourceLanguageFlag,
        string? yamlSourcePlatform,
        ProjectMetadata? projectMetadata,
        Func<ProjectMetadata, string?>? projectPlatformId = null)
    {
        // A flag that is present but unrecognised fails here, before the config is consulted. An
        // unrecognised config value is instead passed on lowercased.
        var flagResolution = NormalizeFlag(sourceLanguageFlag);
        if (!flagResolution.Ok)
        {
            return flagResolution;
        }

        var fromFlag = flagResolution.Data;
        var fromYaml = NormalizeYaml(yamlSourcePlatform);
        // Flag and config must agree, ignoring case, once both are normalized to orchestrator ids.
        // A display name and a legacy id for the same platform therefore do not conflict.
        if (fromFlag is not null && fromYaml is not null && !string.Equals(fromFlag, fromYaml, StringComparison.OrdinalIgnoreCase))
        {
            return Result<string>.Failure(
                "DMG0079",
                ("detail",
                    $"--source-language '{sourceLanguageFlag}' conflicts with workflow config " +
                    $"sourcePlatform '{yamlSourcePlatform}'. Use one value, or make them match."));
        }

        // The flag takes precedence only in the sense that the two must match when both are set.
        var explicitId = fromFlag ?? fromYaml;

        // The project's current connection may determine the platform even when the YAML/flag
        // names only the generic dialect (e.g. Synapse Dedicated vs Serverless read from the
        // credentials file).
        var projectId = ResolveProjectId(projectMetadata, projectPlatformId);
        // When the explicit id is just the project's generic dialect id, the connection-derived id
        // wins. This is how "azure_synapse" becomes the serverless id for a serverless project.
        if (explicitId is not null && projectId is not null && projectMetadata is not null
            && string.Equals(explicitId, DialectPlatformId(projectMetadata), StringComparison.OrdinalIgnoreCase))
        {
            return Result<string>.Success(projectId);
        }

        // Any other mismatch between the explicit id and the project id is a conflict and is
        // reported as an error.
        if (explicitId is not null && projectId is not null && projectMetadata is not null
            && !string.Equals(explicitId, projectId, StringComparison.OrdinalIgnoreCase))
        {
            var dialect = projectMetadata.SourceDialect.ToString();
            return Result<string>.Failure(
                "DMG0079",
                ("detail",
                    $"resolved source platform '{explicitId}' conflicts with the project dialect " +
                    $"'{dialect}' ('{projectId}'). " +
                    $"Use one value, or make them match."));
        }

        // This can be Success(null) when no flag, no config value and no project mapping exist.
        // Callers must handle a null platform and can use RequiredMessage.
        return Result<string>.Success((explicitId ?? projectId)!);
    }

    /// <summary>
    /// Resolves the source platform id for a project, using the project's current connection
    /// to tell Synapse Dedicated from Serverless.
    /// </summary>
    public static Result<string> ResolveForProject(
        string? sourceLanguageFlag,
        string? yamlSourcePlatform,
        ProjectMetadata? projectMetadata,
        ICredentialsManager credentialsManager,
        Action<Exception> onCredentialsReadFailed)
    {
        return Resolve(
            sourceLanguageFlag,
            yamlSourcePlatform,
            projectMetadata,
            project => ProjectPlatformId(project, credentialsManager, onCredentialsReadFailed));
    }

    /// <summary>
    /// Resolves the platform id from the project's current connection. Only Synapse is special:
    /// `DedicatedSql` and `ServerlessSql` share the one `azure_synapse` SourceDialect but read
    /// different rows and defaults, so the serverless pool is resolved to
    /// <see cref="AzureSynapseServerlessId"/>. Every other dialect keeps the dialect's platform.
    /// </summary>
    public static string? ProjectPlatformId(
        ProjectMetadata projectMetadata,
        ICredentialsManager credentialsManager,
        Action<Exception> onCredentialsReadFailed)
    {
        // Only Synapse needs the credentials file. Every other dialect skips the credentials read
        // entirely.
        if (projectMetadata.SourceDialect != SourceDialect.AzureSynapse)
        {
            return DialectPlatformId(projectMetadata);
        }

        DbCredentials credentials;
        try
        {
            // This blocks synchronously on the async load. A missing SourceConnection looks up the
            // empty id, and any failure is caught below.
            credentials = credentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId
            {
                DbType = DbType.AzureSynapse,
                Id = projectMetadata.SourceConnection ?? string.Empty,
            }).GetAwaiter().GetResult();
        }
        catch (Exception exception)
        {
            // A failed credentials read is reported to the caller but does not fail the
            // resolution. It falls back to the generic Synapse id.
            onCredentialsReadFailed(exception);
            return DialectPlatformId(projectMetadata);
        }

        // Only a serverless pool type changes the id. Dedicated pools, and credentials of another
        // type, keep the dialect id.
        if (credentials is BaseAzureSynapseCredentials synapse &&
            synapse.PoolType == AzureSynapsePoolType.Serverless)
        {
            return AzureSynapseServerlessId;
        }

        return DialectPlatformId(projectMetadata);
    }

    /// <summary>Reads `sourcePlatform` from workflow-config content. Best-effort: null on any failure.</summary>
    public static string? ReadYamlSourcePlatform(string? configContent, Action<Exception> onUnreadable)
    {
        try
        {
            // Parse is handed null when the content is null, and anything it throws is caught. A
            // parse failure returns null without calling onUnreadable.
            var parsed = DataMigrationConfigValidations.Parse(configContent!);
            return parsed.Ok ? parsed.Data?.SourcePlatform : null;
        }
        catch (Exception exception)
        {
            onUnreadable(exception);
            return null;
        }
    }

    /// <summary>Message (with remediation hint) for a feature that needs the platform.</summary>
    public static string RequiredMessage(string feature, string? tableName = null)
    {
        // A blank table name adds no suffix. "X" with table "T" gives "X (table T) depends on
        // ...".
        var tableSuffix = string.IsNullOrWhiteSpace(tableName) ? string.Empty : $" (table {tableName})";
        return feature + tableSuffix + " depends on the source platform, but none was provided. " + RequiredHint;
    }

    private static Result<string> NormalizeFlag(string? sourceLanguageFlag)
    {
        if (string.IsNullOrWhiteSpace(sourceLanguageFlag))
        {
            return Result<string>.Success(null);
        }

        // The input is trimmed before parsing, so " snowflake " and "snowflake" resolve alike.
        var dialect = SourceDialectExtensions.ParseDialect(sourceLanguageFlag.Trim());
        if (dialect is null)
        {
            return Result<string>.Failure(
                "DMG0034",
                ("SourceLanguage", sourceLanguageFlag.Trim()),
                ("SupportedLanguages", DatabaseCapabilities.DataMigrationDialectsDisplayString));
        }

        // Some dialects parse but have no orchestrator id. They get the same unsupported-language
        // error as unparseable input.
        try
        {
            return Result<string>.Success(dialect.Value.ToOrchestratorSourceType());
        }
        catch (NotSupportedException)
        {
            return Result<string>.Failure(
                "DMG0034",
                ("SourceLanguage", sourceLanguageFlag.Trim()),
                ("SupportedLanguages", DatabaseCapabilities.DataMigrationDialectsDisplayString));
        }
    }

    private static string? NormalizeYaml(string? yamlSourcePlatform)
    {
        if (string.IsNullOrWhiteSpace(yamlSourcePlatform))
        {
            return null;
        }

        var trimmed = yamlSourcePlatform.Trim();
        var dialect = SourceDialectExtensions.ParseDialect(trimmed);
        if (dialect is not null)
        {
            try
            {
                return dialect.Value.ToOrchestratorSourceType();
            }
            catch (NotSupportedException)
            {
                // Fall through and trust the orchestrator's own unknown-platform error.
            }
        }

        // Unknown config values are lowercased so that the case-insensitive comparisons and the
        // orchestrator see one canonical form.
        return trimmed.ToLowerInvariant();
    }

    private static string? ResolveProjectId(
        ProjectMetadata? projectMetadata,
        Func<ProjectMetadata, string?>? projectPlatformId)
    {
        if (projectMetadata is null)
        {
            return null;
        }

        // When no probe is given, the project's dialect mapping is used, which can still be null
        // for an unmapped dialect.
        return projectPlatformId is not null
            ? projectPlatformId(projectMetadata)
            : DialectPlatformId(projectMetadata);
    }

    /// <summary>
    /// Maps the project's source dialect to the orchestrator source-platform id (the compass
    /// defaults layer folder under Sources/). Returns null when the dialect has no platform
    /// mapping.
    /// </summary>
    public static string? DialectPlatformId(ProjectMetadata projectMetadata)
    {
        // A dialect without an orchestrator mapping throws NotSupportedException. Here that
        // becomes null, meaning no opinion.
        try
        {
            return projectMetadata.SourceDialect.ToOrchestratorSourceType();
        }
        catch (NotSupportedException)
        {
            return null;
        }
    }
}
