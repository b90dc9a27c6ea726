/*
 * Adds an Amazon Redshift source connection profile through the Redshift credentials handler. If
 * --auth is missing or empty, the interactive flow collects the values. If --auth is set, the
 * profile is built inline from the options. No open project is required.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddRedshiftConnectionCommand : SimpleCommandBase<AddRedshiftConnectionSettings>
{
    protected override string CommandName => "connection-add-redshift";
    protected override bool RequiresProject => false;
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;
    private readonly RedshiftCredentialsHandler _handler;

    public AddRedshiftConnectionCommand(
        CommandDependencies dependencies,
        RedshiftCredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddRedshiftConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // This uses the same emptiness test as the other add commands, so --auth "" also runs the
        // interactive flow.
        if (string.IsNullOrEmpty(settings.Auth))
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }

    protected override object GetTelemetryPayloadForStartedEvent(
        AddRedshiftConnectionSettings settings)
    {
        // This reports only whether the run was interactive; no host, user or password values
        // reach telemetry.
        var isInteractive = string.IsNullOrEmpty(settings.Auth);
        return new
        {
            isInteractive
        };
    }
}
