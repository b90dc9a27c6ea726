/*
 * Marks a saved source connection profile as the default. For a value that parses as a database
 * type it goes through the TOML credentials manager, and for a value that names an ETL platform it
 * goes through the ETL connection store. Validation and routing match the remove command: an empty
 * language gives CNX0018, database types are tried before ETL platforms, and an unmatched value
 * gives CNX0019. A failed store Result is returned as is. On success only a confirmation line is
 * printed, without any file path.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.SetDefault;

public class SetDefaultConnectionCommand : SimpleCommandBase<SetDefaultConnectionSettings>
{
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly IEtlPlatformCatalog _etlCatalog;
    private readonly IEtlConnectionStore _etlConnections;

    public SetDefaultConnectionCommand(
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

    protected override string CommandName => "set-default";
    protected override bool RequiresProject => false;
    /// <summary>
    /// Unlike the remove command, this one asks the base to explain Snowflake authentication and
    /// keeps the base defaults for the Snowflake account and resolution policy.
    /// </summary>
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    protected override object? GetTelemetryPayloadForStartedEvent(SetDefaultConnectionSettings settings) =>
        new { SourceLanguage = settings.SourceLanguage };

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SetDefaultConnectionSettings settings,
        CancellationToken cancellationToken
    )
    {
        // Checked before parsing so that a missing language gets its own error code.
        if (string.IsNullOrEmpty(settings.SourceLanguage))
        {
            return Result.Failure("CNX0018");
        }

        // A value matching both a database type and an ETL platform takes the database-type
        // branch.
        if (!ConnectionCommandUtils.TryParseAndValidateDbType(settings.SourceLanguage, out var dbType))
        {
            // Not a first-class DbType — see if it's an ETL platform.
            return ConnectionCommandUtils.TryResolveEtlPlatform(_etlCatalog, settings.SourceLanguage, out var platform)
                ? SetDefaultEtlConnection(platform!, settings.ConnectionName!)
                : Result.Failure("CNX0019", ("sourceLanguage", settings.SourceLanguage));
        }

        // The connection name is passed as given, and the manager's Result decides success or
        // failure.
        var result = await _credentialsManager.SetDefaultCredentials(dbType, settings.ConnectionName);
        if (!result.Ok)
        {
            return result;
        }

        this.Console.Success($"Default connection for {dbType} set to '{settings.ConnectionName}'");
        return Result.Success();
    }

    /// <summary>
    /// Keyed by platform.Name, but the confirmation shows platform.ConnectionTypeLabel.
    /// </summary>
    private Result SetDefaultEtlConnection(EtlPlatformManifest platform, string connectionName)
    {
        var result = _etlConnections.SetDefault(platform.Name, connectionName);
        if (!result.Ok)
        {
            return result;
        }

        this.Console.Success($"Default connection for {platform.ConnectionTypeLabel} set to '{connectionName}'");
        return Result.Success();
    }
}
