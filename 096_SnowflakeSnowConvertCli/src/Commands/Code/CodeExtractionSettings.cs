/*
 * Defines the options of a code extraction command as Spectre.Console.Cli settings, binding each
 * flag to a property through its attributes. It inherits Snowflake connection settings and
 * implements source-connection and driver-path interfaces, so code written against those
 * interfaces reads these same values. List options such as databases and object types arrive as
 * one raw string; this class does no splitting or validation.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

[ExcludeFromCodeCoverage]
public class CodeExtractionSettings : SnowflakeConnectionSettings, ISourceConnectionSettings, IDriverPathSettings
{
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection to extract code from")]
    public string? SourceConnection { get; set; }

    [CommandOption("-d|--database <DATABASES>")]
    [Description("Comma-separated list of databases to extract from, overriding the connection's " +
                 "own database. Use to target one or more databases on a server hosting several " +
                 "(SQL Server, Redshift, Teradata).")]
    public string? Database { get; set; }

    [CommandOption("--schema <SCHEMA>")]
    [Description("Schema name to extract code from")]
    public string? Schema { get; set; }

    [CommandOption("-t|--object-type <OBJECT_TYPE>")]
    [Description("Object types to extract (comma-separated). E.g., TABLE,VIEW,PROCEDURE")]
    public string? ObjectType { get; set; }

    [CommandOption("-n|--name <PATTERN>")]
    [Description("Filter objects by name. Exact match by default (case-insensitive). Use * for wildcards (e.g., 'Employees' or 'Emp*' or '*Employee*')")]
    public string? Name { get; set; }

    /// <summary>
    /// A flag without a value is set to true only when given; DefaultValue states the false case to
    /// Spectre.
    /// </summary>
    [CommandOption("-i|--interactive")]
    [Description("Interactive mode: browse and select schemas, object types, and filter by name")]
    [DefaultValue(false)]
    public bool Interactive { get; set; }

    [CommandOption("--source-id <SOURCE_ID>")]
    [Description("Source identifier for multi-source projects (default: primary)")]
    public string? SourceId { get; set; }

    [CommandOption("--driver-path <DRIVER_PATH>")]
    [Description("Path to the source database driver (.dll or .nupkg). Required for Oracle and Teradata if not previously cached.")]
    public string? DriverPath { get; set; }

    [CommandOption("--overwrite")]
    [Description("Overwrite existing files instead of skipping them")]
    [DefaultValue(false)]
    public bool Overwrite { get; set; }

    /// <summary>
    /// Overrides the inherited property only to attach the -c/--connection option and its help text
    /// for this command; the getter and setter stay plain auto-properties.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }
}
