/*
 * Declares the command-line options of the test capture command, which Spectre.Console.Cli binds
 * into this object before TestCaptureCommand runs. TestCaptureCommand copies most values straight
 * onto TestCaptureOptions in BuildOptions. KeepBaselines is also read earlier, in ExecuteAsync, so
 * the Snowflake resolution policy can depend on it. DatabaseBindings is resolved to a file path
 * before it is passed on.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

[ExcludeFromCodeCoverage]
public class TestCaptureSettings : CommandSettings, ISnowflakeConnectionSettings, IDriverPathSettings, ISourceConnectionSettings
{
    /// <summary>
    /// Null when the flag is absent; BuildOptions does not read this property itself but builds the
    /// source credentials from ResolvedSourceConnectionId.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection to use (from configured source connections). Uses default if not specified.")]
    public string? SourceConnection { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (for baseline stage upload). Uses project/default connection if not specified.")]
    public string? Connection { get; set; }

    [CommandOption("--driver-path <DRIVER_PATH>")]
    [Description("Path to the source database driver (.dll or .nupkg). Required for Oracle and Teradata if not previously cached.")]
    public string? DriverPath { get; set; }

    /// <summary>
    /// TestCaptureCommand reads this twice: in ExecuteAsync, before the base run, to switch
    /// SnowflakePolicy to LocalMetadataOptional, and in BuildOptions, where it is copied onto the
    /// options.
    /// </summary>
    [CommandOption("--keep-baselines")]
    [Description("Also persist baselines locally under artifacts/**/baselines/<YYYYMMDD>/. Default: baselines are uploaded to Snowflake only and not written to disk. When set without -c/--connection, capture runs fully offline.")]
    public bool KeepBaselines { get; set; }

    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause to filter code units (same syntax as 'scai code deploy --where').")]
    public string? Where { get; set; }

    [CommandOption("--include-dependencies")]
    [Description("When used with --where, also include dependencies of matched code units.")]
    public bool IncludeDependencies { get; set; }

    /// <summary>
    /// Null when omitted and passed to the options unchanged, so no range check happens here.
    /// </summary>
    [CommandOption("--workers <WORKERS>")]
    [Description("Number of parallel workers (default: 1 = sequential).")]
    public int? Workers { get; set; }

    /// <summary>
    /// Null, empty or whitespace means no bindings file, and DatabaseBindingsPreflight.ResolveFile
    /// then succeeds with null. Otherwise ResolveSpec turns a name into a path, and for Oracle
    /// sources that file's Source section overrides the resolved source bindings key by key,
    /// ignoring case.
    /// </summary>
    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description("A filesystem path, or a name listed under database_bindings in .scai/config/project.local.yml. The file maps canonical database names to physical databases. Lets parallel workers run the same seeded tests against their own database. Routes execution only: baseline identity is unchanged, so baselines captured before the binding still match.")]
    public string? DatabaseBindings { get; set; }

    /// <summary>
    /// Initialized to an empty array so an absent flag yields no wrappers rather than null; each
    /// repeat of the flag adds one entry.
    /// </summary>
    [CommandOption("--source-binding-wrapper <WRAPPER>")]
    [Description("Source-side binding wrapper template with a '{name}' slot, e.g. '@{name}@' or '<{name}>'. Overrides the grammar seeded into test_config.yaml so @PARAM@-style bindings are normalized without re-seeding. Repeatable for scripts that mix grammars.")]
    public string[] SourceBindingWrappers { get; set; } = [];
}
