namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Result of invoking the snowflake CLI.
/// </summary>
public sealed record SnowCliResult(bool Ok, string Output, string? ErrorMessage);
