/*
 * Holds the one --json flag that switches project doctor from its formatted report to JSON output.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Project;

using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public class ProjectDoctorSettings : CommandSettings
{
    [CommandOption("--json")]
    public bool Json { get; set; }
}
