/*
 * Declares the command-line options of the lineage command, each read once when TestLineageCommand
 * builds the runner input. Paths and the workflow name stay null when not given. EtlType defaults
 * to "informatica". Each flag defaults to false.
 */
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Lineage;

/// <summary>
/// Settings for <c>scai test lineage</c>.
/// </summary>
[ExcludeFromCodeCoverage]
public class TestLineageSettings : CommandSettings
{
    [CommandOption("--registry-dir <DIR>")]
    [Description("Path to the CUR registry directory.")]
    public string? RegistryDir { get; set; }

    [CommandOption("--xml-dir <DIR>")]
    [Description("Path to the ETL source XML/DTSX directory.")]
    public string? XmlDir { get; set; }

    [CommandOption("--ddl-dir <DIR>")]
    [Description("Path to the DDL directory used to resolve table lineage.")]
    public string? DdlDir { get; set; }

    /// <summary>
    /// The default applies when the option is omitted; any other text is passed through as given,
    /// without checking it against the two documented platforms.
    /// </summary>
    [CommandOption("--etl-type <TYPE>")]
    [Description("ETL source platform: informatica or ssis.")]
    public string EtlType { get; set; } = "informatica";

    [CommandOption("--cur-only")]
    [Description("Derive lineage from the CUR registry only (skip source parsing).")]
    public bool CurOnly { get; set; }

    [CommandOption("--xml-only")]
    [Description("Derive lineage from the source XML/DTSX only (skip the registry).")]
    public bool XmlOnly { get; set; }

    [CommandOption("--output <PATH>")]
    [Description("Output path for the generated cur_lineage.json report.")]
    public string? Output { get; set; }

    /// <summary>
    /// This value reaches the runner as OnlyWorkflow; null means no single-workflow filter is
    /// passed.
    /// </summary>
    [CommandOption("--only <WORKFLOW>")]
    [Description("Restrict extraction to a single workflow by name.")]
    public string? Only { get; set; }

    [CommandOption("--emit-mermaid")]
    [Description("Also emit a Mermaid diagram of the cross-workflow DAG.")]
    public bool EmitMermaid { get; set; }

    /// <summary>
    /// The setting is only forwarded here; the exit decision it describes is made from the runner's
    /// result.
    /// </summary>
    [CommandOption("--fail-on-gap")]
    [Description("Exit non-zero when the diff against the CUR registry has gaps.")]
    public bool FailOnGap { get; set; }
}
