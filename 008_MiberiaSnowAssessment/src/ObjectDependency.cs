namespace Miberia.Snow.Assessment;

/// <summary>
/// Represents an object dependency in the assessment report.
/// </summary>
public class ObjectDependency : ReportItem
{
    /// <summary>
    /// Gets or sets the caller object identifier.
    /// </summary>
    [ReportColumn(Title = "caller_id")]
    public string Caller_Id { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the referenced object identifier.
    /// </summary>
    [ReportColumn(Title = "referenced_id")]
    public string Referenced_Id { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether the dependency is missing.
    /// </summary>
    [ReportColumn(Title = "is_missing")]
    public string IsMissing { get; set; } = string.Empty;

    /// <inheritdoc/>
    public override bool Equals(object obj) =>
        obj is not ObjectDependency other ? false :
        Caller_Id == other.Caller_Id &&
        Referenced_Id == other.Referenced_Id &&
        IsMissing == other.IsMissing;
}
