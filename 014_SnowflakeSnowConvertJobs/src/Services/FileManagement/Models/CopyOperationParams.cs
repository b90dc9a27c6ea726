namespace Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;

/// <summary>
/// Parameters for recursive directory copy operations with filtering capabilities.
/// </summary>
public class CopyOperationParams
{
    /// <summary>
    /// Gets or sets the source directory path to copy from.
    /// </summary>
    public string Source { get; set; }

    /// <summary>
    /// Gets or sets the destination directory path to copy to.
    /// </summary>
    public string Destination { get; set; }

    /// <summary>
    /// Gets or sets the path to exclude from copying (can be a subdirectory of source).
    /// Files within this path will be skipped during copy.
    /// </summary>
    public string ExcludePath { get; set; }

    /// <summary>
    /// Indicates whether to allow copying to a non-empty destination directory.
    /// If false, the copy operation will fail if the destination directory is not empty.
    /// </summary>
    public bool AllowNonEmptyDestination { get; set; }

    /// <summary>
    /// Gets or sets whether to delete each source file immediately after it is
    /// successfully copied.
    /// </summary>
    public bool DeleteSourceAfterCopy { get; set; }
}
