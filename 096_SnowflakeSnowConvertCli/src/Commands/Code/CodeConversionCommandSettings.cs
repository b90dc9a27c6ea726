/*
 * Declares the command-line options for code conversion, which Spectre.Console.Cli binds onto the
 * properties below. Each property's CommandOption attribute gives its flag text, and each
 * Description gives its help text. Boolean properties are switches that stay false unless given;
 * string properties stay null unless given. The class extends SnowflakeConnectionSettings and
 * overrides Connection to attach its own -c/--connection option. Four legacy options are hidden
 * from help.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Jobs.Orchestrators;
using Snowflake.SnowConvert.Results;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// The class holds only auto-properties with binding attributes, so it is excluded from code
/// coverage measurement.
/// </summary>
[ExcludeFromCodeCoverage]
public class CodeConversionCommandSettings : SnowflakeConnectionSettings
{
    /// <summary>
    /// The &lt;CONNECTION&gt; value template makes this option take a value. Leaving it null
    /// selects the default connection named in the description.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// ShowHelp is an ordinary switch here. It is set to true only when -h or --help appears on the
    /// command line.
    /// </summary>
    [CommandOption("-h|--help")]
    [Description("Display all the conversion settings available for the specified source language")]
    public bool ShowHelp { get; set; }

    /// <summary>
    /// --json is not declared in this class, although the description mentions it.
    /// </summary>
    [CommandOption("--list-settings")]
    [Description("List the source language's conversion settings and exit (no conversion). Add --json for a machine-readable catalog.")]
    public bool ListSettings { get; set; }

    [CommandOption("-e|--etl-replatform-sources-path")]
    [Description("Path to ETL replatform source files for cross-project code analysis. Must be provided for each conversion run.")]
    public string? EtlReplatformSourcesPath { get; set; }

    [CommandOption("-p|--powerbi-repointing")]
    [Description("Path to Power BI files for input repointing. Must be provided for each conversion run.")]
    public string? InputRepointing { get; set; }

    /// <summary>
    /// Seldavex repointing happens only when this path is given; leaving it null skips that step.
    /// </summary>
    [CommandOption("--seldavexRepointing")]
    [Description("Optional. Path to Seldavex workbooks (.twb / .tds) for opt-in repointing. Omit this flag to skip Seldavex repointing.")]
    public string? SeldavexRepointing { get; set; }

    /// <summary>
    /// The description limits this switch to Teradata Power BI repointing. It stays false unless
    /// the flag is passed.
    /// </summary>
    [CommandOption("--pbi-multi-db")]
    [Description("Detect additional (non-primary) source databases referenced inside a Power BI embedded native query and splice an extra SF_DB_<NAME> parameter for each (Teradata Power BI repointing only).")]
    public bool PbiMultiDb { get; set; }

    [CommandOption("-x|--show-ewis")]
    [Description("Show detailed EWI (Early Warning Issues) table instead of summary")]
    public bool ShowDetailedEwis { get; set; }

    /// <summary>
    /// A null value means no migration context is read, as the description states.
    /// </summary>
    [CommandOption("--context-path")]
    [Description("Path to read migration context from. None is read by default.")]
    public string? ContextPath { get; set; }

    [CommandOption("--enable-ewi-skills")]
    [Description("[EXPERIMENTAL] Path to EWI-specific AI skills. Generates a dynamic orchestration skill to resolve EWIs based on migration context.")]
    public string? EnableEwiSkills { get; set; }

    /// <summary>
    /// The default of false leaves existing output and registry files in place unless this switch
    /// is given.
    /// </summary>
    [CommandOption("--overwrite-working-directory")]
    [Description("Overwrite the output files in the snowflake/ directory and the Code Unit Registry Files. Off by default.")]
    public bool OverwriteWorkingDir { get; set; }

    /// <summary>
    /// A null value applies no filter. The string is kept exactly as typed, for example "objectType
    /// = 'Procedure'".
    /// </summary>
    [CommandOption("--where <WHERE>")]
    [Description("SQL-like filter to select which code units to convert (e.g. \"objectType = 'Procedure'\"). Only matched units are transformed; dependencies are still parsed for symbol resolution.")]
    public string? Where { get; set; }

    [CommandOption("--ssis-to-snowflake-scripting")]
    [Description("If set, SSIS data flows will be converted to Snowflake Scripting stored procedures instead of dbt projects")]
    public bool SsisToSnowflakeScripting { get; set; }

    [CommandOption("--informatica-to-snowflake-scripting")]
    [Description("If set, Informatica mappings will be converted to Snowflake Scripting stored procedures instead of dbt projects")]
    public bool InformaticaToSnowflakeScripting { get; set; }

    [CommandOption("--consolidate-dbt-projects")]
    [Description("If set, consolidates SSIS dbt projects into one dbt project per package instead of one per Data Flow, and Informatica PowerCenter dbt projects into one dbt project per folder instead of one per mapping")]
    public bool ConsolidateDbtProjects { get; set; }

    /// <summary>
    /// This switch is separate from --consolidate-dbt-projects, and both are read as independent
    /// booleans.
    /// </summary>
    [CommandOption("--consolidate-as-single-dbt-project")]
    [Description("If set, consolidates the generated dbt output into a single dbt project. Off by default.")]
    public bool ConsolidateAsSingleDbtProject { get; set; }

    [CommandOption("--materialize-as-dynamic-table")]
    [Description("If set, materializes SSIS dbt marts whose destination is fully replaced (TRUNCATE or DELETE, then reload) as dynamic tables")]
    public bool MaterializeAsDynamicTable { get; set; }

    [CommandOption("--dbt")]
    [Description("If set, enables dbt Jinja repointing — rewrites ref()/source() macros so converted SQL resolves against Snowflake objects.")]
    public bool Dbt { get; set; }

    /// <summary>
    /// Saving stays on by default, because this property is false unless --no-save is passed.
    /// </summary>
    [CommandOption("--no-save")]
    [Description("Do not save the conversion settings used for this run to .scai/config/code-conversion-config.yaml. By default, settings are remembered and reused on the next conversion.")]
    public bool NoSave { get; set; }

    /// <summary>
    /// IsHidden keeps this option and the three below it out of the help listing, but they still
    /// bind when typed.
    /// </summary>
    [CommandOption("--legacy-mode", IsHidden = true)]
    [Description("[LEGACY] Convert a file or directory directly, without a SnowConvert project or registry.")]
    public bool LegacyMode { get; set; }

    /// <summary>
    /// This option is hidden, and &lt;LANGUAGE&gt; marks it as taking a value.
    /// </summary>
    [CommandOption("-l|--language <LANGUAGE>", IsHidden = true)]
    [Description("[LEGACY] Source language/dialect to convert. Required with --legacy-mode.")]
    public string? Language { get; set; }

    [CommandOption("--input <PATH>", IsHidden = true)]
    [Description("[LEGACY] Path to the source file or directory to convert. Required with --legacy-mode.")]
    public string? Input { get; set; }

    [CommandOption("--output <PATH>", IsHidden = true)]
    [Description("[LEGACY] Destination directory for converted code. Required with --legacy-mode.")]
    public string? Output { get; set; }
}
