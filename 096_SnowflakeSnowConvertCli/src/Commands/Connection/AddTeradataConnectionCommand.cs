/*
 * Adds a Teradata source connection profile by handing the settings to TeradataCredentialsHandler.
 * It uses the handler's interactive flow when --auth is empty and its inline flow otherwise.
 * Unlike the SQL Server command, no password-from-environment step runs first.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddTeradataConnectionCommand : SimpleCommandBase<AddTeradataConnectionSettings>
{
    private readonly TeradataCredentialsHandler _handler;

    protected override string CommandName => "connection-add-teradata";
    protected override bool RequiresProject => false;

    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    protected override object GetTelemetryPayloadForStartedEvent(AddTeradataConnectionSettings settings)
    {
        // Mirrors the empty-Auth check in ExecuteCommandAsync, so the reported mode matches the
        // flow taken.
        return new { WasRunInInteractiveMode = string.IsNullOrEmpty(settings.Auth) };
    }

    public AddTeradataConnectionCommand(CommandDependencies dependencies, TeradataCredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        AddTeradataConnectionSettings settings,
        CancellationToken cancellationToken
    )
    {
        // Uses IsNullOrEmpty, not IsNullOrWhiteSpace, so an --auth made only of spaces still goes
        // to the inline flow.
        if (string.IsNullOrEmpty(settings.Auth))
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }
}
