/*
 * Holds the options of the test seed command, which scaffolds test YAML for each code unit. It
 * implements both the Snowflake and the source connection-settings interfaces, so one command can
 * name a connection on each side; null names leave the choice to the defaults described. The three
 * repeatable options start as empty arrays, so they are never null even when not given. MaxCases
 * starts at 10 both through its initializer and through its DefaultValue attribute. The seed
 * options --where, --database-bindings and --source-binding-wrapper share their names and syntax
 * with the validate command's options.
 */
using Spectre.Console.Cli;
using System.ComponentModel;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

/// <summary>
/// Command settings for test seed.
/// </summary>
[ExcludeFromCodeCoverage]
public class TestSeedSettings : CommandSettings, ISnowflakeConnectionSettings, ISourceConnectionSettings
{
    /// <summary>
    /// Null is the unset state and means the default source connection is used.
    /// </summary>
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection to use (from configured source connections). Uses default if not specified.")]
    public string? SourceConnection { get; set; }

    /// <summary>
    /// Null defers to the project or default Snowflake connection.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use. Uses project/default connection if not specified.")]
    public string? Connection { get; set; }

    /// <summary>
    /// False, the default, replaces existing test files.
    /// </summary>
    [CommandOption("-a|--append")]
    [Description("Append test cases to existing test files instead of replacing them. Note: comments inside the YAML body are not preserved on --append.")]
    public bool Append { get; set; }

    /// <summary>
    /// When this is null and --no-execution-log is false, the seed looks for the synthetic log
    /// itself. This class does not check the pairing with --no-execution-log.
    /// </summary>
    [CommandOption("-e|--execution-log <EXECUTION_LOG>")]
    [Description("Path to the execution log file produced by running the original stored procedures. Optional — when omitted, seed uses the synthetic execution log under .scai/testbed/ (written by 'scai testbed generate') if present; only when neither exists does every code unit get a stub YAML with a commented test_cases placeholder.")]
    public string? ExecutionLog { get; set; }

    /// <summary>
    /// When set, the seed skips the synthetic execution log entirely — no path argument,
    /// no auto-discovery — and every code unit gets a stub YAML. Use this on projects
    /// that author tests against source data.
    /// </summary>
    [CommandOption("--no-execution-log")]
    [Description("Do not look for the synthetic execution log under .scai/testbed/: every code unit gets a stub YAML. Use on projects that test against source data. Cannot be combined with --execution-log.")]
    public bool NoExecutionLog { get; set; }

    /// <summary>
    /// Null leaves the column choice to the seed.
    /// </summary>
    [CommandOption("--log-column <LOG_COLUMN>")]
    [Description("Name of the CSV column containing the SQL statement in the execution log")]
    public string? LogColumnName { get; set; }

    /// <summary>
    /// With --append, files for units outside the filter are still left as they are on disk.
    /// </summary>
    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause to filter code units (same syntax as 'scai test capture --where' / 'scai test validate --where'). When set, only matching units are scaffolded; non-matching files on disk are left untouched, including under --append.")]
    public string? Where { get; set; }

    /// <summary>
    /// Seed only checks the bindings. Validate accepts the same option and uses it to route
    /// execution.
    /// </summary>
    [CommandOption("--database-bindings <PATH|NAME>")]
    [Description("A filesystem path, or a name listed under database_bindings in .scai/config/project.local.yml. The file maps canonical database names to physical databases. Validated here but not applied: seed emits one canonical test suite for every worker, and capture/validate resolve the physical database per run.")]
    public string? DatabaseBindings { get; set; }

    /// <summary>
    /// Null leaves the default target in place. Units that run natively ignore this value.
    /// </summary>
    [CommandOption("--etl-target <TARGET>")]
    [Description("Orchestrator that seeded ETL units point their target at when the converted output does not show their own (default: dbt_cloud). Run with an unknown value to list the registered targets. Ignored by units converted into a Snowflake task DAG or a dbt project, which run natively.")]
    public string? EtlTarget { get; set; }

    /// <summary>
    /// The initializer and the attribute agree, so the value is 10 whether the object comes from
    /// the parser or is built directly.
    /// </summary>
    [CommandOption("-m|--max-cases <MAX_CASES>")]
    [Description("Maximum number of test cases to generate per procedure")]
    [DefaultValue(10)]
    public int MaxCases { get; set; } = 10;

    /// <summary>
    /// Each repeat of the flag adds one entry. A directory entry is scanned recursively, so one
    /// value can contribute many wrappers.
    /// </summary>
    [CommandOption("--bindings-from <BINDINGS_SOURCE>")]
    [Description("Path to a bash/ksh wrapper that invokes bteq, or a directory of them. Static KEY=VALUE / 'export KEY=VALUE' assignments pre-fill shared (global) binding values in test_config.yaml; references to earlier variables are resolved and '. file' / 'source file' includes are followed when locatable. Values from command substitution, args, or unresolved references are skipped. Repeatable; a directory is scanned recursively for *.sh / *.ksh / *.bash.")]
    public string[] BindingsSources { get; set; } = [];

    /// <summary>
    /// Order is positional. Given --bindings-args x --bindings-args y, a wrapper's $1 reads x and
    /// $2 reads y. A $3 reference stays __REPLACE_ME__ with a warning.
    /// </summary>
    [CommandOption("--bindings-args <BINDINGS_ARG>")]
    [Description("Invocation argument for the --bindings-from wrapper(s), applied as the positional parameters $1, $2, … in order (the first --bindings-args fills $1). Inlined statically — no shell runs at seed time. A wrapper that references a position not supplied here leaves the dependent binding as __REPLACE_ME__ and the seed warns. Repeatable.")]
    public string[] BindingsArgs { get; set; } = [];

    /// <summary>
    /// The template written here into test_config.yaml can be overridden per run by the validate
    /// command's option of the same name, without re-seeding.
    /// </summary>
    [CommandOption("--source-binding-wrapper <WRAPPER>")]
    [Description("Source-side binding wrapper template with a '{name}' slot, e.g. '@{name}@' or '<{name}>'. Lets the seed discover @PARAM@-style placeholders from each .btq and read their values from the wrapper's sed substitutions (sed 's/@PARAM1@/'$3'/g' resolved via --bindings-args). Also written to the generated test_config.yaml so the runner normalizes the same grammar. Repeatable for scripts that mix grammars.")]
    public string[] SourceBindingWrappers { get; set; } = [];
}
