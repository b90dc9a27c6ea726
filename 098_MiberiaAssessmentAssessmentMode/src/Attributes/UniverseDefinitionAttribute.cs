namespace Miberia.Assessment.AssessmentMode.Attributes;

/// <summary>
/// This attribute maintains information about the universe definition.
/// </summary>
public class UniverseDefinitionAttribute : Attribute
{
    /// <summary>
    /// Both flags are settable by name in attribute usages, and they default to false when set
    /// directly.
    /// </summary>
    public bool IsCacheable { get; set; }

    public bool UseOnlyOnError { get; set; }
}
