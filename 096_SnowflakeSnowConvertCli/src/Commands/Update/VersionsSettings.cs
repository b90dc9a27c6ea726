/*
 * Options for listing tool versions, with Validate rejecting a limit below one and rejecting
 * --limit or --channel unless --remote or --all-channels is also given.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Update;

[ExcludeFromCodeCoverage]
public class VersionsSettings : CommandSettings
{
    [CommandOption("--remote")]
    [Description("List downloadable versions from the resolved channel's version index.")]
    public bool Remote { get; set; }

    [CommandOption("--all-channels")]
    [Description("Show versions from all configured channels (implies --remote).")]
    public bool AllChannels { get; set; }

    [CommandOption("--limit <N>")]
    [Description("Maximum versions to show per channel (default: 5).")]
    public int? Limit { get; set; }

    [CommandOption("--channel <CHANNEL>")]
    [Description("One-shot channel override for --remote listing (stable|preview|dev).")]
    public string? Channel { get; set; }

    public override ValidationResult Validate()
    {
        // The pattern is false for null, so an omitted limit passes; 0 or any negative value is
        // rejected.
        if (Limit is < 1)
        {
            return ValidationResult.Error("--limit must be at least 1.");
        }

        // --all-channels counts as remote here, so --limit with only --all-channels is accepted.
        if (Limit is not null && !Remote && !AllChannels)
        {
            return ValidationResult.Error("--limit only applies with --remote or --all-channels.");
        }

        // Only the presence of a channel is checked here, not whether the name is a known channel.
        if (Channel is not null && !Remote && !AllChannels)
        {
            return ValidationResult.Error("--channel only applies with --remote or --all-channels.");
        }

        return ValidationResult.Success();
    }
}
