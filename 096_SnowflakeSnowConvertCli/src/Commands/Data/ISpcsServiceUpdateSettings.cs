namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Settings for changing an installed SPCS service in place.
/// </summary>
public interface ISpcsServiceUpdateSettings
{
    /// <summary>
    /// When true, confirmation prompts are skipped.
    /// </summary>
    bool Yes { get; }

    string? Warehouse { get; }

    string? CustomImage { get; }

    bool Force { get; }
}
