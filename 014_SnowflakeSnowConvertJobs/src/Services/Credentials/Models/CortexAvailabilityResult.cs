namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Represents the result of checking Cortex Code availability.
/// </summary>
public class CortexAvailabilityResult
{
    /// <summary>
    /// Gets or sets a value indicating whether Cortex is available for use.
    /// </summary>
    public bool IsAvailable { get; set; }

    /// <summary>
    /// Gets or sets the error type if Cortex is not available. Null when IsAvailable is true.
    /// </summary>
    public string? ErrorType { get; set; }
}
