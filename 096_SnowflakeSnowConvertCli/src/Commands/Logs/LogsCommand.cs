/*
 * Prints where scai log files are kept and lists the most recent ones. The directory is taken from
 * the resolved log file path, shown as a clickable file link, and then checked for existence. A
 * missing or empty directory ends with a dim message, and a read error is displayed and logged;
 * all three cases still return success. Otherwise files matching scai*.log are sorted newest
 * first, the first --last of them go into a table of name, size and age, and a total count
 * follows. With --open the directory is also opened in the file explorer, and a failure there only
 * produces a logged warning.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Logs;

/// <summary>
/// Command to display location of SCAI log files and recent logs in the default log directory.
/// </summary>
public class LogsCommand : SimpleCommandBase<LogsSettings>
{
    /// <inheritdoc />
    protected override string CommandName => "logs";

    /// <inheritdoc />
    protected override bool RequiresProject => false;

    /// <inheritdoc />
    protected override bool SupportsOfflineMode => true;

    /// <inheritdoc />
    protected override bool HandleOfflineMode() => true;

    /// <inheritdoc />
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    public LogsCommand(CommandDependencies dependencies) : base(dependencies)
    {
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        LogsSettings settings,
        CancellationToken cancellationToken)
    {
        // resolve default log directory
        var logDirectory = Path.GetDirectoryName(ProjectPathUtils.ResolveLogFilePath(StartupOptions));

        Console.Spacing();
        var logDirectoryLink = logDirectory is not null
            ? $"[link={new Uri(logDirectory).AbsoluteUri}]{logDirectory.EscapeMarkup()}[/]"
            : "Unknown";
        Console.MarkupLine($"[bold]Log directory:[/] {logDirectoryLink}");
        Console.Spacing();

        // This also handles an empty string from GetDirectoryName (a bare file name with no
        // directory part) and a directory that hasn't been created yet. Neither is treated as a
        // failure.
        if (string.IsNullOrEmpty(logDirectory) || !Directory.Exists(logDirectory))
        {
            Console.DimLine("No log directory found. Logs are created when you run scai commands.");
            return Task.FromResult(Result.Success());
        }

        // list scai log files sorted by last write time (newest first)
        List<FileInfo> logFiles;
        // ToList runs inside the try, so errors raised while enumerating the directory are caught
        // too, not only those from starting the search.
        try
        {
            logFiles = Directory.EnumerateFiles(logDirectory, "scai*.log")
                .Select(f => new FileInfo(f))
                .OrderByDescending(f => f.LastWriteTimeUtc)
                .ToList();
        }
        catch (Exception ex)
        {
            // The error is shown and logged, but the method still returns Result.Success.
            DisplayAndLogError(ex, "Failed to read log directory");
            return Task.FromResult(Result.Success());
        }

        if (logFiles.Count == 0)
        {
            Console.DimLine("No log files found.");
            return Task.FromResult(Result.Success());
        }

        // build table with recent logs
        var table = ConsoleFormatters.CreateTable();
        table.AddColumn("File");
        table.AddColumn(new TableColumn("Size").RightAligned());
        table.AddColumn("Age");

        // Take caps the rows. With the default Last of 5 and 12 matching files, the five newest
        // are shown, the heading reads "last 5" and the total line reports 12.
        foreach (var file in logFiles.Take(settings.Last))
        {
            // Both timestamps are UTC, so the age isn't shifted by the local time zone.
            var age = DateTime.UtcNow - file.LastWriteTimeUtc;
            var fileUri = new Uri(file.FullName).AbsoluteUri;
            var fileLink = $"[link={fileUri}]{file.Name.EscapeMarkup()}[/]";

            table.AddRow(
                fileLink,
                ConsoleFormatters.FormatFileSize(file.Length),
                ConsoleFormatters.FormatAge(age));
        }

        Console.MarkupLine($"Recent log files (last {Math.Min(settings.Last, logFiles.Count)}):");
        Console.Write(table);
        Console.Spacing();
        Console.DimLine($"Total: {logFiles.Count} log file(s) in directory");

        // optionally open directory
        if (settings.Open)
        {
            // TryOpenDirectory reports failure through its return value and an out exception. That
            // exception may be null, hence the ?. when building the warning text.
            if (FileSystemUtils.TryOpenDirectory(logDirectory, out var openLogfolderException))
            {
                Console.DimLine("Opened directory in file explorer.");
            }
            else
            {
                Logger.LogWarning(openLogfolderException, "Failed to open directory in file explorer");
                Console.Warning($"Could not open directory: {openLogfolderException?.Message}");
            }
        }

        return Task.FromResult(Result.Success());
    }
}

public class LogsSettings : CommandSettings
{
    [CommandOption("--open")]
    [Description("Open the log directory in the system file explorer.")]
    [DefaultValue(false)]
    public bool Open { get; set; }

    /// <summary>
    /// The initializer and DefaultValue both give 5, so the value starts at 5 even before the
    /// parser applies attribute defaults.
    /// </summary>
    [CommandOption("--last <COUNT>")]
    [Description("Number of recent log files to display. Defaults to 5.")]
    [DefaultValue(5)]
    public int Last { get; set; } = 5;
}
