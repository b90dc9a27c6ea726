/*
 * Adds a BigQuery source connection profile by passing the parsed options to a BigQuery
 * credentials handler. Whether --auth was given decides the path: if it is absent or empty, the
 * handler's interactive flow runs; otherwise the handler builds the profile inline from the
 * options. No open project is needed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public class AddBigQueryConnectionCommand : SimpleCommandBase<AddBigQueryConnectionSettings>
{
    protected override string CommandName => "connection-add-bigquery";
    protected override bool RequiresProject => false;
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;
    private readonly BigQueryCredentialsHandler _handler;

    public AddBigQueryConnectionCommand(
        CommandDependencies dependencies,
        BigQueryCredentialsHandler handler)
        : base(dependencies)
    {
        _handler = handler;
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        AddBigQueryConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // An empty string counts the same as an omitted flag, so --auth "" also leads to the
        // interactive flow.
        if (string.IsNullOrEmpty(settings.Auth))
        {
            return await _handler.ExecuteInteractiveAsync(settings);
        }

        return await _handler.ExecuteInlineAsync(settings);
    }

    protected override object GetTelemetryPayloadForStartedEvent(
        AddBigQueryConnectionSettings settings)
    {
        // This repeats the dispatch test, so the reported isInteractive flag matches the path the
        // command takes.
        var isInteractive = string.IsNullOrEmpty(settings.Auth);
        return new
        {
            isInteractive
        };
    }
}
