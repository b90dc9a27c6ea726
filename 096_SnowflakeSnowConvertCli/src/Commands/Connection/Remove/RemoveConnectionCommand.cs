/*
 * Removes a saved source connection profile. The profile lives either in the TOML credentials
 * manager, for a value that parses as a database type, or in the ETL connection store, for a value
 * that names an ETL platform. ExecuteCommandAsync checks the source language, tries the
 * database-type path first and falls back to the ETL catalog. It fails with CNX0019 when neither
 * matches. Both paths return the store's failed Result unchanged. On success they print a
 * confirmation and, when the store reports one, the file the credentials were removed from.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.Remove;

/// <summary>
/// Gets the credential store and the ETL catalog and store by constructor injection; it holds no
/// other state between calls.
/// </summary>
public class RemoveConnectionCommand : SimpleCommandBase<RemoveConnectionSettings>
{
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly IEtlPlatformCatalog _etlCatalog;
    private readonly IEtlConnectionStore _etlConnections;

    public RemoveConnectionCommand(
        CommandDependencies dependencies,
        ITomlCredentialsManager credentialsManager,
        IEtlPlatformCatalog etlCatalog,
        IEtlConnectionStore etlConnections
    )
        : base(dependencies)
    {
        _credentialsManager = credentialsManager;
        _etlCatalog = etlCatalog;
        _etlConnections = etlConnections;
    }

    protected override string CommandName => "remove";
    protected override bool RequiresProject => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.LocalMetadataOptional;
    protected override bool RequiresSnowflakeAccount => false;

    /// <summary>
    /// Only the source language goes into telemetry, never the connection name.
    /// </summary>
    protected override object? GetTelemetryPayloadForStartedEvent(RemoveConnectionSettings settings) =>
        new { SourceLanguage = settings.SourceLanguage };

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        RemoveConnectionSettings settings,
        CancellationToken cancellationToken
    )
    {
        // A null or empty language fails with CNX0018 before any parsing, so neither store is
        // touched.
        if (string.IsNullOrEmpty(settings.SourceLanguage))
        {
            return Result.Failure("CNX0018");
        }

        // Database types are tried first, so a value that both parses as a database type and names
        // an ETL platform goes to the credentials manager.
        if (!ConnectionCommandUtils.TryParseAndValidateDbType(settings.SourceLanguage, out var dbType))
        {
            // Not a first-class DbType — see if it's an ETL platform.
            return ConnectionCommandUtils.TryResolveEtlPlatform(_etlCatalog, settings.SourceLanguage, out var platform)
                ? RemoveEtlConnection(platform!, settings.ConnectionName!)
                : Result.Failure("CNX0019", ("sourceLanguage", settings.SourceLanguage));
        }

        // On failure nothing is printed here, so the message comes only from the returned Result.
        var result = await _credentialsManager.DeleteCredentialsAsync(dbType, settings.ConnectionName);
        if (!result.Ok)
        {
            return result;
        }

        this.Console.Success($"Connection '{settings.ConnectionName}' for {dbType} removed successfully.");
        // The path line is printed only when the manager returns a non-null path for this database
        // type.
        var configPath = _credentialsManager.GetConfigPathForDbType(dbType);
        if (configPath is not null)
        {
            this.Console.InfoLine("Credentials removed from", configPath);
        }

        return Result.Success();
    }

    /// <summary>
    /// This path runs synchronously. The store is keyed by platform.Name, while messages show
    /// platform.ConnectionTypeLabel.
    /// </summary>
    private Result RemoveEtlConnection(EtlPlatformManifest platform, string connectionName)
    {
        var result = _etlConnections.Delete(platform.Name, connectionName);
        if (!result.Ok)
        {
            return result;
        }

        this.Console.Success($"Connection '{connectionName}' for {platform.ConnectionTypeLabel} removed successfully.");
        var configPath = _etlConnections.GetFilePath(platform.Name);
        if (configPath is not null)
        {
            this.Console.InfoLine("Credentials removed from", configPath);
        }

        return Result.Success();
    }
}
