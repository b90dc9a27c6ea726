/*
 * Lists cloud workflows for a Snowflake connection as a console table or a JSON result.
 * ListWorkflowsSettings carries the options. ListWorkflowsCommandBase runs the shared flow:
 * validate the status filter, resolve the affinity filter, fetch one row past the limit to detect
 * more results, then render. Subclasses supply which ICloudOperations to query, the default config
 * path, the empty-result message and how to read an affinity from config content.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Spectre.Console;
using Spectre.Console.Cli;
using Microsoft.Extensions.Logging;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

[ExcludeFromCodeCoverage]
public class ListWorkflowsSettings : DataSnowflakeOverrideSettings, IListWorkflowSettings
{
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("The Snowflake connection name to use")]
    public override string? Connection { get; set; }

    [CommandOption("-s|--status <STATUS>")]
    [Description("Filter workflows by status (pending, initializing, running, finished, failed)")]
    public string? StatusFilter { get; set; }

    [CommandOption("--affinity")]
    [Description("Filter workflows by affinity group. Case-insensitive; supports wildcards (e.g. 'team-*'). If omitted, the affinity is inferred from the workflow configuration file (--config or the project default).")]
    public string? AffinityFilter { get; set; }

    [CommandOption("--config")]
    [Description("Path to the workflow configuration file. If omitted, defaults to the project's default under .scai/config directory.")]
    public string? ConfigPath { get; set; }

    /// <summary>
    /// Any value below 1, such as -1 or 0, disables the limit in ExecuteCommandAsync.
    /// </summary>
    [CommandOption("--limit <LIMIT>")]
    [Description("Maximum number of workflows to display, most recent first (default: 20). Use -1 to show all.")]
    [DefaultValue(20)]
    public int Limit { get; set; } = 20;
}

/// <summary>
/// TSettings must be both a Snowflake connection settings type and IListWorkflowSettings, so one
/// flow can read connection, status, affinity, config and limit options.
/// </summary>
public abstract class ListWorkflowsCommandBase<TSettings>(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : SnowflakeSimpleCommandBase<TSettings>(dependencies)
    where TSettings : CommandSettings, ISnowflakeConnectionSettings, IListWorkflowSettings
{
    protected override bool RequiresProject => false;

    /// <summary>
    /// Virtual so a subclass can report a different code for a rejected --status value.
    /// </summary>
    protected virtual string InvalidStatusFilterErrorCode => "CDW0001";

    protected abstract string EmptyResultMessage { get; }

    protected abstract ICloudOperations GetCloudOperations(ITargetDatabaseOperations targetOperations);

    protected abstract string DefaultConfigPath { get; }

    /// <summary>
    /// Reads the affinity configured in a workflow configuration file, if any.
    /// Returns null when the file cannot be parsed or the affinity is absent.
    /// </summary>
    protected abstract string? ReadConfigAffinity(string configContent);

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, TSettings settings, CancellationToken cancellationToken)
    {
        // The status is checked before any connection is opened, so a bad --status fails early and
        // lists the accepted values.
        if (settings.StatusFilter != null &&
            !WorkflowStatusValues.IsValid(settings.StatusFilter))
        {
            var validValues = string.Join(", ", WorkflowStatusValues.All);
            return Result.Failure(
                InvalidStatusFilterErrorCode,
                ("status", settings.StatusFilter),
                ("validValues", validValues));
        }

        // Affinity is resolved before connecting, so a warning about an ignored --config appears
        // ahead of any results.
        var (affinityFilter, affinityFromConfig) = await ResolveAffinityFilterAsync(settings);

        var connectionString = await ResolvedSnowflakeCredentials.ToConnectionString();
        var targetOperations = databaseOperationsFactory.CreateTargetOperations(connectionString, cancellationToken);

        // Fetch one extra row to detect whether more workflows exist than the display limit.
        var noLimit = settings.Limit < 1;
        // For example, limit 20 fetches 21, and limit -1 or 0 fetches int.MaxValue. A limit of
        // int.MaxValue is passed unchanged because adding one would overflow.
        var fetchLimit = noLimit
            ? int.MaxValue
            : settings.Limit == int.MaxValue ? settings.Limit : settings.Limit + 1;

        var workflows = await GetCloudOperations(targetOperations).ListWorkflowsAsync(settings.StatusFilter, fetchLimit, affinityFilter);
        // With limit 20 and 21 rows returned, hasMore is true and the list is cut back to 20.
        // Without a limit, hasMore stays false.
        var hasMore = !noLimit && workflows.Count > settings.Limit;
        if (hasMore)
        {
            workflows = [.. workflows.Take(settings.Limit)];
        }

        // The identity always names the migration metadata schema, whatever the subclass queries.
        var identity = DataConnectionIdentity.For(ResolvedSnowflakeConnectionId, null, SnowConvertMetadata.MigrationSchema);

        // In JSON mode the result, including the raw limit and hasMore flag, goes into the
        // envelope and nothing is drawn on the console.
        if (JsonEnvelope.IsActive)
        {
            var jsonResult = new CloudListWorkflowsJsonResult(
                settings.StatusFilter,
                settings.Limit,
                workflows,
                identity,
                affinityFilter,
                affinityFromConfig,
                hasMore);

            JsonEnvelope.SetResult(jsonResult);
            return Result.Success();
        }

        // The identity box is written even when no workflows are found, so the user still sees
        // which connection and affinity were used.
        WriteIdentityBox(identity, affinityFilter, affinityFromConfig);

        if (workflows.Count == 0)
        {
            Console.MarkupLine(EmptyResultMessage);
            return Result.Success();
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn(ColumnIndex)
            .AddColumn(ColumnWorkflowName)
            .AddColumn(ColumnStatus)
            .AddColumn(ColumnAffinity)
            .AddColumn(ColumnCreated)
            .AddColumn(ColumnEnded)
            .AddColumn(ColumnError);

        // The # column is 1-based, and user-supplied text is escaped so Spectre markup characters
        // in names, affinities or errors print literally.
        for (var i = 0; i < workflows.Count; i++)
        {
            var w = workflows[i];
            table.AddRow(
                $"{i + 1}",
                w.Name.EscapeMarkup(),
                FormatStatus(w.Status),
                (w.Affinity ?? "-").EscapeMarkup(),
                $"{w.CreationTime:yyyy-MM-dd HH:mm:ss}",
                w.EndTime?.ToString("yyyy-MM-dd HH:mm:ss") ?? "-",
                TruncateError(w.LastErrorMessage));
        }

        Console.Write(table);

        if (hasMore)
        {
            Console.MarkupLine(ConsoleFormatters.Dim(
                $"Showing the {settings.Limit} most recent. More workflows exist — use --limit <N> or --limit -1 to see them all."));
        }

        return Result.Success();
    }

    /// <summary>
    /// Adds an affinity row only when a filter is in effect, labelled to show whether it came from
    /// --affinity or from a config file.
    /// </summary>
    private void WriteIdentityBox(DataConnectionIdentity identity, string? affinityFilter, bool affinityFromConfig)
    {
        var box = ConsoleFormatters.CreateConfigTable(20);
        DataIdentitySection.AppendTo(box, identity);

        if (!string.IsNullOrEmpty(affinityFilter))
        {
            var label = affinityFromConfig ? AffinityFromConfigLabel : AffinityLabel;
            box.AddRow(ConsoleFormatters.Highlight(label, AnsiColor.Teal), affinityFilter.EscapeMarkup());
        }

        Console.Write(box);
        Console.WriteLine();
    }

    /// <summary>
    /// Returns the affinity to filter by and whether it was inferred from a config file. A
    /// non-blank --affinity wins. Otherwise the given or default config path is resolved and read,
    /// and any failure along the way leaves the list unfiltered.
    /// </summary>
    private async Task<(string? Value, bool FromConfig)> ResolveAffinityFilterAsync(TSettings settings)
    {
        var explicitAffinity = settings.AffinityFilter?.Trim();
        if (!string.IsNullOrEmpty(explicitAffinity))
        {
            // The warning is not printed while the JSON envelope is active.
            if (!string.IsNullOrWhiteSpace(settings.ConfigPath) && !JsonEnvelope.IsActive)
            {
                Console.MarkupLine(ConsoleFormatters.WarningColor("--config is ignored because --affinity was provided explicitly."));
            }

            return (explicitAffinity, false);
        }

        // Infer the affinity from the workflow configuration file (or the project default).
        var configPath = string.IsNullOrWhiteSpace(settings.ConfigPath) ? DefaultConfigPath : settings.ConfigPath;
        // If no existing config file is resolved, listing proceeds with no affinity filter.
        var resolvedPath = DoctorChecksHelpers.ResolveExistingConfigPath(configPath);
        if (resolvedPath is null)
        {
            return (null, false);
        }

        try
        {
            // Reading uses CancellationToken.None, so the command's cancellation token does not
            // interrupt this read.
            var content = await File.ReadAllTextAsync(resolvedPath, CancellationToken.None);
            var affinity = ReadConfigAffinity(content)?.Trim();
            // An affinity that is empty after trimming counts as absent, so it is never shown as
            // coming from the config.
            return string.IsNullOrEmpty(affinity) ? (null, false) : (affinity, true);
        }
        catch (Exception ex)
        {
            // Read or parse errors are logged and swallowed, so a bad config only drops the
            // inferred filter and never fails the command.
            Logger.LogWarning(ex, "Failed to infer affinity from workflow config {ConfigPath}", resolvedPath);
            return (null, false);
        }
    }

    private const string ColumnIndex = "#";
    private const string ColumnWorkflowName = "Workflow Name";
    private const string ColumnStatus = "Status";
    private const string ColumnAffinity = "Affinity";
    private const string ColumnCreated = "Created";
    private const string ColumnEnded = "Ended";
    private const string ColumnError = "Error";

    private const string AffinityFromConfigLabel = "Affinity (from config)";
    private const string AffinityLabel = "Affinity";

    /// <summary>
    /// Matching ignores case, but the status is displayed in its original casing. Unknown statuses
    /// are shown escaped and uncolored.
    /// </summary>
    private static string FormatStatus(string status)
    {
        return status.ToLowerInvariant() switch
        {
            "finished" => ConsoleFormatters.SuccessColor(status),
            "failed" => ConsoleFormatters.ErrorColor(status),
            "paused" or "running" or "pending" or "initializing" => ConsoleFormatters.WarningColor(status),
            "cancelled" => ConsoleFormatters.ErrorColor(status),
            _ => status.EscapeMarkup()
        };
    }

    private static string TruncateError(string? error)
    {
        if (string.IsNullOrEmpty(error))
            return "-";

        // A 75-character message becomes its first 60 characters plus "...". Slicing happens
        // before escaping, so an escape sequence is never cut in half.
        return error.Length <= 60 ? error.EscapeMarkup() : $"{error[..60].EscapeMarkup()}...";
    }
}
