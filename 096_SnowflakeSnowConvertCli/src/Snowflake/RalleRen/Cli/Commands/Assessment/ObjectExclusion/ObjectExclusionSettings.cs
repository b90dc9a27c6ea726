using Spectre.Console.Cli;

namespace Snowflake.RalleRen.Cli.Commands.Assessment.ObjectExclusion
{
    /// <summary>
    /// Settings for the object exclusion assessment command.
    /// </summary>
    public sealed class ObjectExclusionSettings : CommandSettings;
}
