using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.ObjectExclusion
{
    /// <summary>
    /// Settings for the object exclusion assessment command.
    /// </summary>
    public sealed class ObjectExclusionSettings : CommandSettings;
}
