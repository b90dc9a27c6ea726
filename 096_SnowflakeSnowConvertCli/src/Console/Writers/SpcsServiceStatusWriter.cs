using System;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Data;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Spectre.Console;
using Spectre.Console.Cli;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Shared output writer for SPCS service status/logs commands.
/// </summary>
public class SpcsServiceStatusWriter
{
    public const int DefaultLogLines = 20;
    private readonly IAnsiConsole _console;

    public SpcsServiceStatusWriter(IAnsiConsole console)
    {
        _console = console;
    }

    /// <summary>
    /// Resolves the effective <c>--lines</c> value. Unset (or a non-positive value) falls back to
    /// <see cref="DefaultLogLines" />; a positive value is the caller's explicit request.
    /// </summary>
    public static int ResolveLogLines(FlagValue<int> flag)
        => flag.IsSet && flag.Value > 0 ? flag.Value : DefaultLogLines;

    /// <summary>
    /// Writes the common header with the supplied service title (e.g. "Desktop", "Customer").
    /// </summary>
    public void WriteHeader(string serviceTitle)
    {
        _console.CliHeader($"{serviceTitle} Service Status");
    }

    /// <summary>
    /// Renders the SPCS data identity configuration table via the shared
    /// <see cref="DataIdentitySection.WriteConfigTable"/> helper.
    /// </summary>
    public void WriteConfiguration(DataConnectionIdentity identity)
    {
        DataIdentitySection.WriteConfigTable(_console, identity);
        _console.WriteLine();
    }

    /// <summary>
    /// Writes the status with optional logs and update hint.
    /// </summary>
    public void WriteStatusWithLogs(
        string status,
        string logs,
        SpcsServiceStatus? serviceStatus = null,
        string? updateCommandHint = null)
    {
        var display = BuildLiveDisplay(status, logs, serviceStatus, updateCommandHint);
        _console.Write(display);
        _console.WriteLine();
    }

    /// <summary>
    /// Runs a live-updating display for the service, invoking the supplied action to refresh it.
    /// </summary>
    /// <param name="serviceTitle">Display name for the service (e.g. "Desktop", "Customer").</param>
    /// <param name="action">
    /// Per-iteration action that fetches fresh status/logs and updates the live display.
    /// </param>
    public async Task WriteLiveUpdatesAsync(string serviceTitle, Func<LiveDisplayContext, Task> action)
    {
        await LiveDisplayRunner.RunAsync(
            _console,
            $"Fetching {serviceTitle} Service status...",
            autoClear: false,
            swallowCancellation: true,
            action);
    }

    /// <summary>
    /// Builds a display panel for the current status and logs.
    /// </summary>
    public static IRenderable BuildLiveDisplay(
        string status,
        string? logs,
        SpcsServiceStatus? serviceStatus = null,
        string? updateCommandHint = null)
    {
        // Local wall-clock time, so the user can see when a live refresh last happened.
        var timestamp = DateTime.Now.ToString("HH:mm:ss");

        var grid = new Grid()
            .AddColumn()
            .AddColumn();

        grid.AddRow(
            new Text("Status:", new Style(Color.Grey)),
            new Text(status, GetStatusStyle(status))
        );

        // The container row is shown only when the status carries container details.
        if (serviceStatus?.Container is { } container)
        {
            grid.AddRow(
                new Text("Container:", new Style(Color.Grey)),
                new Text(container.Describe(), GetContainerStyle(container.Status))
            );
        }

        // No version row at all when there is no service status to read versions from.
        var versionCell = BuildVersionCell(serviceStatus, updateCommandHint);
        if (versionCell is not null)
        {
            grid.AddRow(
                new Text("Version:", new Style(Color.Grey)),
                versionCell
            );
        }

        grid.AddRow(
            new Text("Last updated:", new Style(Color.Grey)),
            new Text(timestamp, new Style(Color.Grey))
        );

        var statusPanel = new Panel(grid)
            .Header(ConsoleFormatters.Colored("Status", AnsiColor.Grey))
            .RoundedBorder()
            .BorderColor(Color.Grey)
            .Expand();

        // A null log string drops the logs panel, while an empty or blank one still shows the
        // panel with a placeholder.
        if (logs is null)
            return statusPanel;

        var logsPanel = new Panel(new Text(FormatLogsForDisplay(logs, status)))
            .Header(ConsoleFormatters.Colored("Logs", AnsiColor.Grey))
            .RoundedBorder()
            .BorderColor(Color.Grey)
            .Expand();

        return new Rows(statusPanel, logsPanel);
    }

    private static Text? BuildVersionCell(SpcsServiceStatus? serviceStatus, string? updateCommandHint)
    {
        if (serviceStatus is null)
        {
            return null;
        }

        if (serviceStatus.IsOutOfDate)
        {
            // Highlighted (not raw markup) — Spectre's `[url]...[/url]` rendering leaves a stray `[/url]`
            // tail in non-ANSI captures, which is unreadable and breaks exact-text assertions.
            var hint = string.IsNullOrWhiteSpace(updateCommandHint) ? "" : $" — run '{updateCommandHint}'";
            var target = SpcsUpgradeGate.FormatVersion(serviceStatus.TargetVersion);
            return new Text(
                $"{SpcsUpgradeGate.FormatVersion(serviceStatus.DeployedVersion)} " +
                $"(update available: {target}{hint})",
                new Style(Color.Yellow));
        }

        // When no deployed version is known, the target version is shown in its place.
        return new Text(SpcsUpgradeGate.FormatVersion(serviceStatus.DeployedVersion ?? serviceStatus.TargetVersion),
                        new Style(Color.Grey));
    }

    private static string FormatLogsForDisplay(string logs, string status)
        => string.IsNullOrWhiteSpace(logs)
            ? $"(no logs available — service is {status})"
            : logs;

    private static Style GetContainerStyle(string status) => status switch
    {
        "READY" => new Style(Color.Green),
        "FAILED" => new Style(Color.Red),
        _ => new Style(Color.Yellow), // PENDING or anything unrecognised → still waiting
    };

    /// <summary>
    /// Unknown status strings fall back to white rather than failing; matching is case-sensitive.
    /// </summary>
    private static Style GetStatusStyle(string status) => status switch
    {
        "RUNNING" => new Style(Color.Green),
        "FAILED" or "INTERNAL_ERROR" => new Style(Color.Red),
        "SUSPENDED" or "SUSPENDING" or "DELETING" or "DELETED" => new Style(Color.Yellow),
        _ => new Style(Color.White)
    };
}
