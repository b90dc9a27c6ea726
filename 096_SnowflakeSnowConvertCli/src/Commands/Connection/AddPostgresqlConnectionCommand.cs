/*
 * Adds a PostgreSQL source connection profile through the PostgreSQL credentials handler. When
 * --auth is missing or empty, the handler's interactive flow runs. Any other value makes the
 * handler build the profile inline from the supplied options. The command needs no project.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddPostgresqlConnectionCommand : SimpleCommandBase<AddPostgresqlConnectionSettings>
{
    protected override string CommandName => "connection-add-postgresql";
    protected override bool RequiresProject => false;
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;
    private readonly PostgresqlCredentialsHandler _handler;

    public AddPostgresqlConnectionCommand(
        CommandDependencies dependencies,
        PostgresqlCredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddPostgresqlConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // An empty --auth is treated like an omitted one; checking a non-empty value is left to
        // the inline flow.
        if (string.IsNullOrEmpty(settings.Auth))
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }

    protected override object GetTelemetryPayloadForStartedEvent(
        AddPostgresqlConnectionSettings settings)
    {
        // Only the interactive flag is sent, computed with the same test as the dispatch above.
        var isInteractive = string.IsNullOrEmpty(settings.Auth);
        return new
        {
            isInteractive
        };
    }
}
