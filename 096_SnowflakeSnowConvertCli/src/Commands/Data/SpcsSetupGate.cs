using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Common gate for setup commands that replace an SPCS service: when the
/// service already exists, warn if the deployed definition is out of date,
/// and recreate it only with <c>--yes</c>; otherwise report the deployed
/// version and exit early. When the status check reports nothing (service
/// not yet provisioned), the deployment proceeds as a fresh create.
/// </summary>
internal sealed class SpcsSetupGate
{
    private readonly IAnsiConsole console;
    private readonly IJsonEnvelopeWriter jsonEnvelope;

    public SpcsSetupGate(IAnsiConsole console, IJsonEnvelopeWriter jsonEnvelope)
    {
        this.console = console;
        this.jsonEnvelope = jsonEnvelope;
    }

    internal Decision Evaluate(SpcsServiceStatus status, bool yes, SpcsSetupContext context)
    {
        // A failed status is read as "service not yet provisioned". Any status error therefore
        // leads to a create, not a failure.
        if (!status.Ok)
        {
            return Decision.FreshCreate;
        }

        // The out-of-date warning is advisory and is emitted whether or not --yes is given.
        if (status.IsOutOfDate)
        {
            var message = SpcsUpgradeGate.FormatUpdateAvailableMessage(
                context.ServiceLabel,
                status,
                "re-run with --yes to drop and recreate the service at the pinned version");

            if (jsonEnvelope.IsActive)
            {
                jsonEnvelope.AddWarning("SERVICE_UPDATE_AVAILABLE", message);
            }
            else
            {
                console.Warning(message);
            }
        }

        // With --yes the service is recreated even when it is up to date, so the settings passed
        // to setup are applied.
        if (yes)
        {
            return Decision.Recreate;
        }

        // The version falls back to the target version when the deployed version is unknown.
        // FormatVersion receives null if both are missing.
        var deployedMessage = context.AlreadyDeployedMessage + " (" +
            SpcsUpgradeGate.FormatVersion(status.DeployedVersion ?? status.TargetVersion) + ")";
        if (jsonEnvelope.IsActive)
        {
            jsonEnvelope.AddWarning("SERVICE_ALREADY_DEPLOYED", deployedMessage);
            // In JSON mode the early exit sets the command's result payload from the context, in
            // addition to adding the warning.
            jsonEnvelope.SetResult(context.EarlyExitJson());
        }
        else
        {
            console.Warning(deployedMessage);
            console.MarkupLine("To apply the settings above, re-run with --yes to drop and recreate the service (this briefly interrupts it).");
            console.Spacing();
        }

        return Decision.ExitEarly;
    }

    internal enum Decision
    {
        FreshCreate,
        Recreate,
        ExitEarly,
    }
}

/// <summary>Per-command wording for the shared update gate (<see cref="SpcsSetupGate"/>).</summary>
internal sealed record SpcsSetupContext(
    string ServiceLabel,
    string AlreadyDeployedMessage,
    Func<object> EarlyExitJson);
