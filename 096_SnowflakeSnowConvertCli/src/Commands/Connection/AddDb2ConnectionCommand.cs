/*
 * Adds a DB2 source connection profile through a DB2 credentials handler. The command does no work
 * on the options itself. It only checks --auth: a missing or empty value sends the settings to the
 * interactive flow, and any other value sends them to the inline flow. No project is required.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddDb2ConnectionCommand : SimpleCommandBase<AddDb2ConnectionSettings>
{
    protected override string CommandName => "connection-add-db2";
    protected override bool RequiresProject => false;
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;
    private readonly Db2CredentialsHandler _handler;

    public AddDb2ConnectionCommand(
        CommandDependencies dependencies,
        Db2CredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddDb2ConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // Only emptiness is tested here; whether a non-empty value names a supported method is
        // left to the inline flow.
        if (string.IsNullOrEmpty(settings.Auth))
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }

    protected override object GetTelemetryPayloadForStartedEvent(
        AddDb2ConnectionSettings settings)
    {
        // Telemetry gets just the interactive flag, computed with the same test as the dispatch,
        // and no connection details.
        var isInteractive = string.IsNullOrEmpty(settings.Auth);
        return new
        {
            isInteractive
        };
    }
}
