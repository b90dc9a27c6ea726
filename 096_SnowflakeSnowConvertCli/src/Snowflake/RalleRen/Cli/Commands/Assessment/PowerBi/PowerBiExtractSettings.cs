using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.PowerBi
{
    /// <summary>
    /// Settings for extracting Power BI assessment inputs.
    /// </summary>
    public sealed class PowerBiExtractSettings : CommandSettings;
}
