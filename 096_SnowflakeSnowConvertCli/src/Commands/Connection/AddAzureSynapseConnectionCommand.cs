/*
 * Adds an Azure Synapse source connection profile by handing the parsed options to a credentials
 * handler, which either prompts for the details or builds the profile from inline options. The
 * choice rests only on whether --auth was given. The started-event telemetry reports that same
 * null-or-empty test as isInteractive. No project is needed to run it.
 */
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddAzureSynapseConnectionCommand : SimpleCommandBase<AddAzureSynapseConnectionSettings>
{
    /// <summary>
    /// Injected once and used for both the interactive and the inline path.
    /// </summary>
    private readonly AzureSynapseCredentialsHandler _handler;

    protected override string CommandName => "connection-add-synapse";

    protected override bool RequiresProject => false;

    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    protected override object? GetTelemetryPayloadForStartedEvent(AddAzureSynapseConnectionSettings settings)
    {
        return new
        {
            isInteractive = string.IsNullOrEmpty(settings.Auth)
        };
    }

    public AddAzureSynapseConnectionCommand(
        CommandDependencies dependencies,
        AzureSynapseCredentialsHandler handler) : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddAzureSynapseConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(settings.Auth))
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }
}
