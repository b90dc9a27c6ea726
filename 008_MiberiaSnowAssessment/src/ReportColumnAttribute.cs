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
    public ReportColumnAttribute(string? header = null, bool includeOnlyIfHasValue = false, string after = "", int order = -1)
    {
        Title = header;
        IncludeOnlyIfHasValue = includeOnlyIfHasValue;
        After = after;
        Index = order;
    }

    // The forms the report items use to give only a position, or a title and a position:
    // [ReportColumn(index: 0)], [ReportColumn("Title", index: 1)].
    public ReportColumnAttribute(int index) : this(order: index)
    {
    }

    public ReportColumnAttribute(string? title, int index) : this(header: title, order: index)
    {
    }

    public string? Title { get; set; }
    public bool Hidden { get; }

    // The column is meant to be written only when it holds a value (set by the report items; the
    // converter of this version writes every column that is not hidden).
    public bool IncludeOnlyIfHasValue { get; }
    public string After { get; }
    public int Index { get; set; } = -1;
}
