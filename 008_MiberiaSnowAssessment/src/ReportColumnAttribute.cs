namespace Miberia.Snow.Assessment;

/// <summary>
/// Marks a property as a report column, with an optional title, visibility, placement after another
/// column, and position.
/// </summary>
public class ReportColumnAttribute : Attribute
{
    /// <summary>
    /// An index of -1 means no explicit position was given.
    /// </summary>
    public ReportColumnAttribute(string? title = null, bool hidden = false, string after = "", int index = -1)
    {
        Title = title;
        Hidden = hidden;
        After = after;
        Index = index;
    }
    public string? Title { get; set; }
    public bool Hidden { get; }
    public string After { get; }
    public int Index { get; set; } = -1;
}
