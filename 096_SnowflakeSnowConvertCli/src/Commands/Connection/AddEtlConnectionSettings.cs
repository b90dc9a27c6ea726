/*
 * Holds the options of the ETL connection-add command. A platform name picks which connection
 * profile to fill, and repeated --field key=value pairs supply its fields. The handler receives
 * the whole object and, according to the help text, prompts for missing required fields when the
 * terminal is interactive.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

[ExcludeFromCodeCoverage(Justification = "Settings classes contain only property definitions with no logic to test")]
public class AddEtlConnectionSettings : SnowflakeConnectionSettings, IReplaceableConnectionSettings
{
    /// <summary>
    /// The handler resolves this against the platforms it knows; the help text says an unknown
    /// value lists them.
    /// </summary>
    [CommandOption("--platform <PLATFORM>")]
    [Description("ETL platform whose connection to add, by its plugin name. Run with an unknown value to list the platforms that have a connection profile.")]
    public string? Platform { get; set; }

    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name for this connection profile")]
    public string? ConnectionName { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--replace")]
    [Description("Update the connection profile in place when one with this name already exists")]
    public bool Replace { get; set; }

    /// <summary>
    /// This defaults to an empty array rather than null, so with no --field given the telemetry's
    /// Fields.Length is 0 instead of a null dereference.
    /// </summary>
    [CommandOption("--field <KEY=VALUE>")]
    [Description("One field of the platform's connection profile, as key=value. Repeatable. Required fields that are not given are prompted for when the terminal is interactive (secrets without echo).")]
    public string[] Fields { get; set; } = [];
}
