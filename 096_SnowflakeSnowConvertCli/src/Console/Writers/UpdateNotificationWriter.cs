/*
 * Renders the console output of a CLI's update and version commands: an update-available table,
 * progress, success and failure lines, passive and deferred notices, local and remote version
 * listings, and cross-channel hints. Every message goes through the injected Spectre.Console
 * `IAnsiConsole`, with `ConsoleFormatters` helpers building the markup. `UpdateNotificationWriter`
 * keeps no state between calls beyond its injected services, so callers can invoke its methods in
 * any order. Only `WriteUpdateNotification` consults the channel resolver, platform utilities,
 * install detector and logger, and only it traps exceptions. A static renderer, fed by two small
 * record structs, prints a failed-tables table and a numbered Next Steps list.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.Channels;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Core;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public class UpdateNotificationWriter : IUpdateNotificationWriter
{
    private readonly ILogger _logger;
    private readonly IAnsiConsole _console;
    /// <summary>
    /// Used here only for `SettingsFilePath`, which is quoted in the auto-update hints.
    /// </summary>
    private readonly IScaiSettingsService _settingsService;
    private readonly IPlatformUtils _platformUtils;
    /// <summary>
    /// Decides whether the PATH-shadowing hint is added to the update table.
    /// </summary>
    private readonly IInstallLocationDetector _installLocationDetector;
    private readonly IChannelResolver _channelResolver;

    public UpdateNotificationWriter(
        ILogger logger,
        IAnsiConsole console,
        IScaiSettingsService settingsService,
        IPlatformUtils platformUtils,
        IInstallLocationDetector installLocationDetector,
        IChannelResolver channelResolver)
    {
        _logger = logger;
        _console = console;
        _settingsService = settingsService;
        _platformUtils = platformUtils;
        _installLocationDetector = installLocationDetector;
        _channelResolver = channelResolver;
    }

    /// <summary>
    /// Builds a one-column table with hidden headers; the `AddRow("")` calls act as blank spacer
    /// rows. Any exception from building, resolving or writing is logged as a warning and not
    /// rethrown, so a failed notice never stops the caller.
    /// </summary>
    public void WriteUpdateNotification(UpdateInfo updateInfo, string currentVersion)
    {
        try
        {
            var table = ConsoleFormatters.CreateTable()
                .AddColumns("SnowConvert AI Updates")
                .HideHeaders()
                .AddRow(ConsoleFormatters.Bold("A new version of SnowConvert AI CLI is available!"))
                .AddRow("")
                .AddRow("Current version: " + ConsoleFormatters.Bold(currentVersion))
                .AddRow("New version:     " + ConsoleFormatters.Highlight(updateInfo.Version, AnsiColor.Teal));

            // The download row is added only for a non-null, non-empty URL. The URL is escaped so
            // that square brackets in it are not parsed as Spectre markup.
            if (!string.IsNullOrEmpty(updateInfo.DownloadUrl))
            {
                table.AddRow("Download:        " + updateInfo.DownloadUrl.EscapeMarkup());
            }

            table.AddRow("");

            // When the resolver gives no channel value, Stable is used, so the tip always names an
            // installer command.
            var updateInstallerCommand = _channelResolver.ResolveUpdateChannel().Value ?? Channel.Stable;
            table.AddRow(ConsoleFormatters.Dim(
                $"Tip: install via '{_platformUtils.GetUpdateInstallerCommand(updateInstallerCommand)}' for auto-updates"));

            // The extra uninstall hint appears only when the install type is `Unknown`; any
            // recognised type skips it.
            if (_installLocationDetector.GetInstallType() == InstallType.Unknown)
            {
                table.AddRow(ConsoleFormatters.Dim(
                    $"(If you previously installed scai via {_platformUtils.GetCommonInstallerExamples()}, " +
                    $"uninstall it first so the two don't shadow each other on PATH.)"));
            }

            // The info log comes after the write, so it is recorded only if `Write` did not throw;
            // a throw logs the warning instead.
            _console.Write(table);

            _logger.LogInformation("Update notification displayed for version {Version}", updateInfo.Version);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Error displaying update notification");
        }
    }

    /// <summary>
    /// Prints the current and latest versions, then the download message. The disable hint is shown
    /// only for automatic updates. The settings path is escaped because file paths may contain
    /// brackets.
    /// </summary>
    public void WriteUpdateProgress(UpdateInfo updateInfo, string currentVersion, bool isAuto)
    {
        _console.Spacing();
        _console.MarkupLine(ConsoleFormatters.Bold("Update available!"));
        _console.WriteLine($"Current: {currentVersion}");
        _console.WriteLine($"Latest:  {updateInfo.Version}");
        _console.Spacing();
        _console.WriteLine("Downloading and installing update...");

        if (isAuto)
        {
            _console.MarkupLine(ConsoleFormatters.Dim(
                $"(To disable auto-update, set SCAI_AUTO_UPDATE=false or set \"autoUpdate\": false in {Markup.Escape(_settingsService.SettingsFilePath)})"));
        }
    }

    public void WriteUpdateSuccess(string newVersion)
    {
        _console.MarkupLine(
            $"{ConsoleFormatters.SuccessColor(ConsoleFormatters.Checkmark)} Updated successfully to {ConsoleFormatters.Bold(newVersion)}!");
    }

    /// <summary>
    /// The error text is escaped before it is embedded, because text such as `[x]` would otherwise
    /// be read as markup and could make `MarkupLine` throw.
    /// </summary>
    public void WriteUpdateFailure(string errorMessage)
    {
        _console.Spacing();
        _console.MarkupLine(
            $"{ConsoleFormatters.WarningColor(ConsoleFormatters.WarningSign)} Update failed: {Markup.Escape(errorMessage)}");
    }

    /// <summary>
    /// Both version strings are escaped. The enable hint appears only when `autoUpdateDisabled` is
    /// true.
    /// </summary>
    public void WritePassiveNotification(UpdateInfo updateInfo, string currentVersion, bool autoUpdateDisabled)
    {
        _console.MarkupLine(
            $"A new version of {ConsoleFormatters.Highlight("scai", AnsiColor.Teal)} is available: {updateInfo.Version.EscapeMarkup()} (current: {currentVersion.EscapeMarkup()})");

        if (autoUpdateDisabled)
        {
            _console.MarkupLine(
                ConsoleFormatters.Dim(
                    $"(Auto-update is disabled. To enable, set \"autoUpdate\": true in {Markup.Escape(_settingsService.SettingsFilePath)})"));
        }
    }

    public void WriteAutoUpdateDeferred(
        string currentVersion,
        string latestVersion,
        AutoUpdateDeferralCause cause,
        int? blockingProcessId)
    {
        _console.MarkupLine(
            $"A new version of {ConsoleFormatters.Highlight("scai", AnsiColor.Teal)} is available: {latestVersion.EscapeMarkup()} (current: {currentVersion.EscapeMarkup()})");

        // The guarded `CommandRunning` arm must precede the unguarded one, or a known PID would
        // never be printed. `{ } pid` matches only a non-null `int?` and binds its value.
        // Invariant culture keeps a PID such as 12345 free of locale group separators. An unlisted
        // cause throws `ArgumentOutOfRangeException`, which this method does not catch.
        var causeDescription = cause switch
        {
            AutoUpdateDeferralCause.CommandRunning when blockingProcessId is { } pid =>
                $"another scai command is running (PID {pid.ToString(CultureInfo.InvariantCulture)})",
            AutoUpdateDeferralCause.CommandRunning =>
                "another scai command is running",
            AutoUpdateDeferralCause.UpdateInProgress =>
                "another scai process is installing an update",
            AutoUpdateDeferralCause.UpdateLockUnavailable =>
                "scai could not take its update lock",
            AutoUpdateDeferralCause.RegistryUnreadable =>
                "scai could not check whether another scai command is running",
            _ => throw new ArgumentOutOfRangeException(nameof(cause), cause, null)
        };

        _console.MarkupLine(ConsoleFormatters.Dim($"(Auto-update skipped: {causeDescription}. It will be installed on a later run.)"));
    }

    public void WriteAlreadyUpToDate(string currentVersion)
    {
        _console.MarkupLine(
            $"{ConsoleFormatters.SuccessColor(ConsoleFormatters.Checkmark)} Already on the latest version: {ConsoleFormatters.Bold(currentVersion)}");
    }

    public void WriteAlreadyOnVersion(string version)
    {
        _console.MarkupLine(
            $"{ConsoleFormatters.SuccessColor(ConsoleFormatters.Checkmark)} Already on version {ConsoleFormatters.Bold(version)}");
    }

    public void WriteDowngradeNotice(string currentVersion, string targetVersion)
    {
        _console.MarkupLine(
            $"{ConsoleFormatters.WarningColor(ConsoleFormatters.WarningSign)} Downgrading from {ConsoleFormatters.Bold(currentVersion)} → {ConsoleFormatters.Bold(targetVersion)}");
    }

    /// <summary>
    /// An empty list yields a table with only its header row; `WriteNoVersionsInstalled` is the
    /// separate message for that case.
    /// </summary>
    public void WriteInstalledVersions(IReadOnlyList<LocalVersion> versions)
    {
        var table = ConsoleFormatters.CreateTable()
            .AddColumns("Version", "Last activated");

        foreach (var version in versions)
        {
            // The current version is shown bold green with a dim "(current)" suffix; other
            // versions are shown bold only.
            var versionCell = version.IsCurrent
                ? ConsoleFormatters.BoldColored(version.VersionString.EscapeMarkup(), AnsiColor.Green) + " " + ConsoleFormatters.Dim("(current)")
                : ConsoleFormatters.Bold(version.VersionString);

            // `LastActivated` is subtracted from `UtcNow`. An activation 3 days ago gives a 3-day
            // span, rendered by `FormatAge`. One 20 days ago is at least 14 days, so it is shown
            // as a local `yyyy-MM-dd` date.
            var age = DateTime.UtcNow - version.LastActivated;
            var ageCell = age < TimeSpan.FromDays(14)
                ? ConsoleFormatters.FormatAge(age)
                : version.LastActivated.ToLocalTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            table.AddRow(versionCell, ageCell);
        }

        _console.Write(table);
    }

    public void WriteNoVersionsInstalled()
    {
        _console.MarkupLine(
            $"{ConsoleFormatters.Dim("No versions installed locally.")} Run {ConsoleFormatters.Highlight("scai update", AnsiColor.Teal)} to install the latest.");
    }

    public void WriteSystemLevelVersionInfo(string currentVersion)
    {
        _console.MarkupLine($"Running: {ConsoleFormatters.Bold(currentVersion)}");
        _console.MarkupLine(ConsoleFormatters.Dim("(System-level install — version directories are managed by your package manager.)"));
    }

    public void WriteInstallRootHeader(string baseDir)
    {
        // The following empty `WriteLine` separates this header from the version table that comes
        // after it.
        _console.MarkupLine($"Installed at: {ConsoleFormatters.Bold(Markup.Escape(baseDir))}");
        _console.WriteLine();
    }

    /// <summary>
    /// `freedBytes` is converted to a readable size by `FormatFileSize` before it is embedded.
    /// </summary>
    public void WriteVersionRemoved(string version, long freedBytes)
    {
        _console.MarkupLine(
            $"{ConsoleFormatters.SuccessColor(ConsoleFormatters.Checkmark)} Removed {ConsoleFormatters.Bold(version)} ({ConsoleFormatters.FormatFileSize(freedBytes)} freed).");
    }

    public void WriteVersionRemoveAborted(string version)
    {
        _console.MarkupLine($"Aborted; {Markup.Escape(version)} was not removed.");
    }

    /// <summary>
    /// Both channels are rendered with `ToCanonicalString`. The suggested command reuses the
    /// channel where the artifact was found, e.g. `scai update &lt;requested&gt; --channel
    /// &lt;found&gt;`. The whole command is escaped before it is highlighted.
    /// </summary>
    public void WriteCrossChannelHint(string requestedVersion, string foundArtifact, Channel currentChannel, Channel foundOnChannel)
    {
        var currentChannelDisplay = currentChannel.ToCanonicalString();
        var foundOnChannelDisplay = foundOnChannel.ToCanonicalString();
        _console.MarkupLine(
            $"{ConsoleFormatters.WarningColor(ConsoleFormatters.WarningSign)} " +
            $"Version {Markup.Escape(requestedVersion)} not on {ConsoleFormatters.Bold(currentChannelDisplay)}. " +
            $"Found {ConsoleFormatters.Bold(Markup.Escape(foundArtifact))} on {ConsoleFormatters.Bold(foundOnChannelDisplay)}.");
        _console.MarkupLine(
            $"  Run: {ConsoleFormatters.Highlight(Markup.Escape($"scai update {requestedVersion} --channel {foundOnChannelDisplay}"), AnsiColor.Teal)}");
    }

    /// <summary>
    /// Prints the channel header and a blank line, then one escaped version per row in the order
    /// given. An empty list writes an empty, headerless table.
    /// </summary>
    public void WriteRemoteVersions(string channelDisplay, IReadOnlyList<string> versions)
    {
        _console.MarkupLine($"Channel: {ConsoleFormatters.Bold(Markup.Escape(channelDisplay))}");
        _console.WriteLine();

        var table = ConsoleFormatters.CreateTable()
            .AddColumns("Version")
            .HideHeaders();

        foreach (var version in versions)
        {
            table.AddRow(version.EscapeMarkup());
        }

        _console.Write(table);
    }

    public void WriteRemoteIndexUnavailable(string channelDisplay)
    {
        // Used when no version list could be obtained for the channel; it prints only this warning
        // line.
        _console.MarkupLine(
            $"{ConsoleFormatters.WarningColor(ConsoleFormatters.WarningSign)} " +
            $"Version index unavailable for channel {ConsoleFormatters.Bold(Markup.Escape(channelDisplay))}.");
    }
}

/// <summary>
/// `StatusMarkup` is inserted as markup unchanged, while `TableName` and `Error` are escaped when
/// rendered, so only the status may carry styling.
/// </summary>
internal readonly record struct FailureRow(
    string TableName,
    string StatusMarkup,
    string Error);

/// <summary>
/// Caller-supplied markup for Next Steps items 2 and 3; item 1 is always generated from the failure
/// count.
/// </summary>
internal readonly record struct NextStepsCopy(
    string DetailsBullet,
    string RerunBullet);

/// <summary>
/// Renders the table of failed tables and the standard Next Steps panel.
/// </summary>
internal static class WorkflowFailureRenderer
{
    /// <summary>
    /// An empty list short-circuits with a dim explanation and spacing, and no table is drawn.
    /// </summary>
    public static void WriteTableErrors(IAnsiConsole console, IReadOnlyList<FailureRow> failed)
    {
        if (failed.Count == 0)
        {
            console.MarkupLine(ConsoleFormatters.Dim("No per-table details available. The workflow may have failed before any tables were processed."));
            console.Spacing();
            return;
        }

        console.MarkupLine(ConsoleFormatters.Bold("Failed Tables", noEscape: true));
        console.Spacing();

        // The Table and Status columns are fixed at 40 and 25 characters, and the Error column
        // takes the remaining width.
        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Table")).Width(40))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Status")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Error")));

        // Row separators keep long, wrapping error messages visibly tied to their own row.
        table.ShowRowSeparators = true;

        // Deconstructs each positional record struct into its three fields, in declaration order.
        foreach (var (tableName, statusMarkup, error) in failed)
        {
            table.AddRow(
                tableName.EscapeMarkup(),
                statusMarkup,
                ConsoleFormatters.ErrorColor(error.EscapeMarkup())
            );
        }

        console.Write(table);
        console.Spacing();
    }

    /// <summary>
    /// Items are numbered 1 to 3 with dim numerals and indented two spaces. For a failedCount of 3,
    /// the first item reads "Review and fix 3 failed table(s)" in the warning colour.
    /// </summary>
    public static void WriteNextSteps(IAnsiConsole console, int failedCount, NextStepsCopy copy)
    {
        console.MarkupLine(ConsoleFormatters.Bold("Next Steps", noEscape: true));
        console.Spacing();

        string[] steps =
        [
            $"{ConsoleFormatters.Dim("1.")} {ConsoleFormatters.WarningColor($"Review and fix {failedCount} failed table(s)")}",
            $"{ConsoleFormatters.Dim("2.")} {copy.DetailsBullet}",
            $"{ConsoleFormatters.Dim("3.")} {copy.RerunBullet}"
        ];

        foreach (var step in steps)
        {
            console.MarkupLine($"  {step}");
        }

        console.Spacing();
    }
}
