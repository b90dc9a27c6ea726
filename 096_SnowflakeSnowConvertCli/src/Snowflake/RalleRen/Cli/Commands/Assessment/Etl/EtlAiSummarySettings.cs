/*
 * Declares the one positional argument of etl ai-summary and inherits everything else from
 * EtlTrackingSettings.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>Settings for the etl ai-summary command.</summary>
public sealed class EtlAiSummarySettings : EtlTrackingSettings
{
    /// <summary>
    /// Defaults to an empty string rather than null, so readers of HtmlPath never see null.
    /// </summary>
    [CommandArgument(0, "<html_path>")]
    [Description("Relative or absolute path of the HTML summary report to register (Informatica: recorded relative to the assessment JSON)")]
    public string HtmlPath { get; init; } = string.Empty;
}
