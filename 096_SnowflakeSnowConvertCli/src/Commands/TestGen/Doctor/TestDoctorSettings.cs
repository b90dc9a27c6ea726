/*
 * Command-line options for the test doctor: an optional Snowflake connection name, exposed through
 * ISnowflakeConnectionSettings, and a --json switch that selects machine-readable output.
 */
namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public class TestDoctorSettings : CommandSettings, ISnowflakeConnectionSettings
{
    /// <summary>
    /// Null means -c was not given.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use. Uses project/default connection if not specified.")]
    public string? Connection { get; set; }

    [CommandOption("--json")]
    [Description("Emit machine-readable JSON on stdout (no Spectre markup).")]
    public bool Json { get; set; }
}
