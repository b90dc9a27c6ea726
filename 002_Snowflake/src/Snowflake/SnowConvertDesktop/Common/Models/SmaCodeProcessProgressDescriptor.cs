namespace Snowflake.SnowConvertDesktop.Common.Models;

/// <summary>
/// Progress descriptor for SMA code processing operations.
/// </summary>
public class SmaCodeProcessProgressDescriptor
{
    public required string Title { get; set; }
    public double Percentage { get; set; }
    public SmaCodeProcessStepStatus Status { get; set; }
    public required string CurrentAction { get; set; }
    /// <summary>
    /// Nested steps form a tree; it starts empty, never null unless assigned.
    /// </summary>
    public List<SmaCodeProcessProgressDescriptor> SubProgressDescriptors { get; set; } = new();
}
