/*
 * Adds a connection profile for an ETL platform named by --platform. The settings go to an ETL
 * connection handler whose Execute call is synchronous. Unlike the database add commands, there is
 * no split between interactive and inline modes here.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddEtlConnectionCommand : SimpleCommandBase<AddEtlConnectionSettings>
{
    protected override string CommandName => "connection-add-etl";
    protected override bool RequiresProject => false;
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;
    private readonly EtlConnectionHandler _handler;

    public AddEtlConnectionCommand(
        CommandDependencies dependencies,
        EtlConnectionHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddEtlConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // The handler returns its result directly; Task.FromResult wraps it to fit the async
        // override.
        return Task.FromResult(_handler.Execute(settings));
    }

    protected override object GetTelemetryPayloadForStartedEvent(
        AddEtlConnectionSettings settings)
    {
        // Only the platform name and the number of --field values are reported; the field contents
        // stay out of telemetry.
        return new
        {
            platform = settings.Platform,
            fieldCount = settings.Fields.Length
        };
    }
}
