namespace Miberia.Snow.TSqlToSnow.Contexts;

/// <summary>
/// Describes the AtName.
/// </summary>
public struct TSqlAtNameLocalContext
{
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; set; }
}
