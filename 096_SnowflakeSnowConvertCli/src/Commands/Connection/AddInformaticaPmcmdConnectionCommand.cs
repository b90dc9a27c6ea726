/*
 * Adds an Informatica pmcmd connection profile through the pmcmd credentials handler. The command
 * adds no logic of its own. If --auth is missing or empty, the settings go to the handler's
 * interactive flow. If --auth is set (for example pmcmd or pmcmd-ssh), they go to the inline flow.
 * No project has to be open.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddInformaticaPmcmdConnectionCommand : SimpleCommandBase<AddInformaticaPmcmdConnectionSettings>
{
    protected override string CommandName => "connection-add-informatica-pmcmd";
    protected override bool RequiresProject => false;
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;
    private readonly InformaticaPmcmdCredentialsHandler _handler;

    public AddInformaticaPmcmdConnectionCommand(
        CommandDependencies dependencies,
        InformaticaPmcmdCredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddInformaticaPmcmdConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // Only absence is tested here; choosing between local pmcmd and pmcmd-ssh is left to the
        // handler.
        if (string.IsNullOrEmpty(settings.Auth))
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }

    protected override object GetTelemetryPayloadForStartedEvent(
        AddInformaticaPmcmdConnectionSettings settings)
    {
        // The same emptiness test yields the interactive flag, so the telemetry matches the
        // dispatch and carries no paths or credentials.
        var isInteractive = string.IsNullOrEmpty(settings.Auth);
        return new
        {
            isInteractive
        };
    }
}
