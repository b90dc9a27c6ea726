/*
 * Holds the optional --review-mode value for etl generate. Any value outside SsisReviewModes.All
 * is rejected before the command runs, whichever ETL platform is in use.
 */
using System.ComponentModel;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>
/// Settings for the etl generate command.
/// </summary>
public sealed class EtlGenerateSettings : CommandSettings
{
    [CommandOption("--review-mode <MODE>")]
    [Description("The parent assessment's review mode, recorded in the SSIS or Informatica assessment JSON: generate-only or auto-review-all")]
    public string? ReviewMode { get; set; }

    public override ValidationResult Validate()
    {
        // An omitted option (null) passes; only a supplied value is checked against the list.
        if (ReviewMode is not null && !SsisReviewModes.All.Contains(ReviewMode))
        {
            // The message lists every accepted mode and quotes the rejected input, for example got
            // 'fast'.
            return ValidationResult.Error($"--review-mode must be one of {string.Join(", ", SsisReviewModes.All)}, got '{ReviewMode}'.");
        }

        return ValidationResult.Success();
    }
}
