/*
 * Declares the options of the merged assessment report command. They cover the project root, the
 * HTML output path, explicit input paths that replace auto-discovery, and PDF controls. The input
 * paths are the registry, the SnowConvert reports, and the exclusion, dynamic SQL, waves,
 * anti-patterns, SSIS, Informatica and data lineage JSON files. Every option is optional. A path
 * left null means the default or discovery named in its description applies.
 */
using System.ComponentModel;
using Spectre.Console.Cli;


namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Report;

/// <summary>
/// Settings for the merged assessment report command.
/// </summary>
public sealed class AssessmentReportSettings : CommandSettings
{
    /// <summary>
    /// Null when omitted, in which case the root is discovered from the current working directory.
    /// </summary>
    [CommandOption("--project-dir <PATH>")]
    [Description("SCAI project root (default: discover from the current working directory)")]
    public string? ProjectDirectory { get; set; }

    /// <summary>
    /// The PDF, zip and timestamped copy all follow from this single HTML path.
    /// </summary>
    [CommandOption("-o|--output <FILE>")]
    [Description("Output path for the HTML report (default: <projectRoot>/assessment/report/index.html). A PDF of the index is written beside it. A zip and a timestamped copy are written under assessment/.")]
    public string? OutputPath { get; set; }

    [CommandOption("--registry-dir <PATH>")]
    [Description("Path to SnowConvert registry directory (overrides <projectRoot>/registry auto-discovery)")]
    public string? RegistryDir { get; set; }

    [CommandOption("--snowconvert-reports-dir <PATH>")]
    [Description("Path to SnowConvert reports directory (overrides project auto-discovery)")]
    public string? SnowConvertReportsDir { get; set; }

    [CommandOption("--exclusion-json <FILE>")]
    [Description("Path to object exclusion JSON (overrides auto-discovery)")]
    public string? ExclusionJsonPath { get; set; }

    [CommandOption("--dynamic-sql-json <FILE>")]
    [Description("Path to dynamic SQL analysis JSON (overrides auto-discovery)")]
    public string? DynamicSqlJsonPath { get; set; }

    [CommandOption("--waves-json <FILE>")]
    [Description("Path to waves analysis JSON (overrides auto-discovery)")]
    public string? WavesJsonPath { get; set; }

    [CommandOption("--anti-patterns-json <FILE>")]
    [Description("Path to anti-patterns assessment JSON (overrides auto-discovery)")]
    public string? AntiPatternsJsonPath { get; set; }

    [CommandOption("--ssis-json <FILE>")]
    [Description("Path to SSIS assessment JSON (overrides auto-discovery)")]
    public string? SsisJsonPath { get; set; }

    [CommandOption("--informatica-json <FILE>")]
    [Description("Path to Informatica assessment JSON (overrides auto-discovery)")]
    public string? InformaticaJsonPath { get; set; }

    [CommandOption("--data-lineage-json <FILE>")]
    [Description("Path to data lineage assessment JSON (overrides auto-discovery)")]
    public string? DataLineageJsonPath { get; set; }

    /// <summary>
    /// Unlike the JSON overrides, this has no discovery fallback in its description; supplying it
    /// enables the DAG connector edges.
    /// </summary>
    [CommandOption("--informatica-source-dir <PATH>")]
    [Description("Path to Informatica XML source directory (enables interactive DAG connector edges)")]
    public string? InformaticaSourceDir { get; set; }

    /// <summary>
    /// A value-less flag, false unless passed; it stops only the PDF.
    /// </summary>
    [CommandOption("--no-pdf")]
    [Description("Skip PDF generation. The HTML report is still written.")]
    public bool NoPdf { get; set; }

    /// <summary>
    /// Nullable so an omitted option stays null, which the description ties to a two-minute wait.
    /// </summary>
    [CommandOption("--pdf-timeout-minutes <N>")]
    [Description("Minutes to wait for the browser to write the PDF (default: 2).")]
    public int? PdfTimeoutMinutes { get; set; }
}
