namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

/// <summary>
/// Declarative description of a custom CLI argument.
/// Used to add validated options to the CLI for a specific command or job.
/// </summary>
public class CliArgument
{
    /// <summary>
    /// Unique name used to identify the argument internally (e.g. "--my-custom-flag").
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Optional values the argument accepts. Exposed directly as CLI options to avoid typos and ensure validation.
    /// </summary>
    public List<string> Values { get; set; } = new();

}
