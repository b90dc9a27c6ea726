namespace Miberia.Snow.Common;

/// <summary>
/// Defines a helper for logs (issues, metrics)
/// </summary>
public abstract class FileHelper
{
    /// <summary>
    /// Gets or sets the name of the file
    /// </summary>
    public string? FileName { get; set; }

    /// <summary>
    /// Gets or sets the DMBS that is going to be migrated
    /// </summary>
    public SourceLanguage DatabaseMgmtSystem { get; set; }
}
