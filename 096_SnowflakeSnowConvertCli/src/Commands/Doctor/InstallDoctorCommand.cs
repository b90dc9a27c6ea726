using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Miberia.Common.Controller.Interfaces;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Doctor;

/// <summary>
/// The scai doctor command, the install health checks that run with no project and no database
/// login. The findings are printed as a table, or as JSON with --json, and the command fails when
/// any check fails.
/// </summary>
public class InstallDoctorCommand(
    CommandDependencies dependencies,
    InstallDoctorWriter writer,
    IVersionInfoProvider versionInfoProvider,
    InstallDoctorLocations locations) :
    SimpleCommandBase<InstallDoctorSettings>(dependencies)
{
    protected override string CommandName => "InstallDoctor";

    protected override bool RequiresProject => false;
    protected override bool RequiresSnowflakeAccount => false;
    protected override bool SupportsOfflineMode => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override object? GetTelemetryPayloadForStartedEvent(InstallDoctorSettings settings)
    {
        return new { json = settings.Json };
    }

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        InstallDoctorSettings settings,
        CancellationToken cancellationToken)
    {
        // The version is the same string scai --version prints, so the plugin gate sees what users
        // see.
        var scaiVersion = versionInfoProvider.GetVersionInfo().AppVersion;
        // The root is resolved once and shared by both plugin checks so they always look at the
        // same folder.
        var pluginRoot = InstallDoctorChecks.ResolvePluginRoot(settings.PluginRoot);

        // The finding order here is the row order in the table and the JSON output.
        var data = new ProjectDoctorData(new[]
        {
            InstallDoctorChecks.BundledPython(locations.ApplicationRoot),
            InstallDoctorChecks.AssessmentVenv(locations.VenvPath),
            InstallDoctorChecks.PluginVersion(scaiVersion, pluginRoot),
            InstallDoctorChecks.PluginCurVersion(locations.ApplicationRoot, pluginRoot),
        });

        if (settings.Json)
        {
            // JSON goes straight to standard output, bypassing the console writer, so no markup or
            // headers mix into the JSON.
            System.Console.Out.WriteLine(ProjectDoctorJsonWriter.Serialize(data));
        }
        else
        {
            writer.Write(data);
        }

        // Only Fail findings make the command fail; Warn and Info still return success.
        return Task.FromResult(data.HasFailure ? Result.Failure("PRJ0028") : Result.Success());
    }
}

/// <summary>
/// scai doctor locations. The assessment environment and the application folder are resolved
/// here, not inside the checks, so a test can point doctor at a fixture without depending on
/// what the host machine has installed.
/// </summary>
public class InstallDoctorLocations
{
    /// <summary>The folder that holds the scai binaries.</summary>
    public virtual string ApplicationRoot => AppContext.BaseDirectory.TrimEnd(
        Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

    /// <summary>The assessment Python environment.</summary>
    public virtual string VenvPath => InstallDoctorChecks.DefaultVenvPath();
}

/// <summary>scai doctor settings, the install checks run with no project and no database login.</summary>
[ExcludeFromCodeCoverage]
public class InstallDoctorSettings : CommandSettings
{
    [CommandOption("--json")]
    public bool Json { get; set; }

    [CommandOption("--plugin-root <PATH>")]
    public string? PluginRoot { get; set; }
}

/// <summary>
/// Renders scai doctor findings as a table with a summary line.
/// </summary>
public sealed class InstallDoctorWriter(IAnsiConsole console)
{
    public void Write(ProjectDoctorData data)
    {
        console.WriteLine();
        console.MarkupLine(ConsoleFormatters.Bold("Install check", noEscape: false));
        console.MarkupLine("[dim]Command: scai doctor — scai and AIM install. No project and no database login.[/]");
        console.WriteLine();

        var table = new Table();
        table.AddColumn("Check");
        table.AddColumn("Status");
        table.AddColumn("Details");

        foreach (var finding in data.Findings)
        {
            // Ids and messages are escaped because square brackets in paths or errors would
            // otherwise be read as Spectre markup.
            var area = Markup.Escape(Area(finding.Id));
            var status = ProjectDoctorDisplay.FormatStatusMarkup(finding.Severity);
            var message = Markup.Escape(finding.Message);
            if (!string.IsNullOrEmpty(finding.Detail))
            {
                // The detail is escaped before being wrapped, so only the dim tag added here is
                // treated as markup.
                message += "\n[dim]" + Markup.Escape(finding.Detail) + "[/]";
            }

            table.AddRow(area, status, message);
        }

        console.Write(table);
        console.WriteLine();

        var failCount = data.CountBySeverity(DoctorSeverity.Fail);
        var warnCount = data.CountBySeverity(DoctorSeverity.Warn);
        console.MarkupLine(
            $"[dim]Summary: {failCount} problem(s), {warnCount} warning(s), {data.CountBySeverity(DoctorSeverity.Info)} note(s), {data.CountBySeverity(DoctorSeverity.Pass)} OK[/]");

        if (failCount > 0)
        {
            console.WriteLine();
            console.MarkupLine("[yellow]Fix the items marked Problem before AIM runs. Then run [bold]scai doctor[/] again.[/]");
        }
    }

    private static string Area(string findingId)
    {
        if (findingId.StartsWith(InstallDoctorChecks.BundledPythonId, StringComparison.Ordinal))
        {
            return "Python sources";
        }

        if (findingId.StartsWith(InstallDoctorChecks.VenvId, StringComparison.Ordinal))
        {
            return "Assessment env";
        }

        // The registry id is matched before the general install.plugin prefix, because
        // install.plugin.cur also starts with that prefix.
        if (findingId.StartsWith(InstallDoctorChecks.PluginCurId, StringComparison.Ordinal))
        {
            return "Plugin registry";
        }

        // Any other install.plugin id, including the scai version gate, falls under Plugin
        // version.
        if (findingId.StartsWith("install.plugin", StringComparison.Ordinal))
        {
            return "Plugin version";
        }

        return "Install";
    }
}
