namespace Snowflake.SnowConvertDesktop.Common.Models;

/// <summary>
/// Job state for SMA code processing operations.
/// </summary>
public class SmaCodeProcessJobState
{
    /// <summary>
    /// Owning project of the job; required at initialisation.
    /// </summary>
    public required string MigrationProjectId { get; set; }
    public required string JobId { get; set; }
    public double Percentage { get; set; }
    public required string Status { get; set; }
    public DateTime Timestamp { get; set; }
    /// <summary>
    /// Data may be left null since it is not marked required.
    /// </summary>
    public SmaCodeProcessStateData Data { get; set; }
}
