namespace Miberia.Snow.Assessment.Testbed;

using System.Text.RegularExpressions;

/// <summary>
/// Rule assigning a semantic class to names that match a pattern.
/// </summary>
public interface ISemanticRule
{
    int Order { get; }

    Regex NamePattern { get; }

    string SemanticClass { get; }

    /// <summary>
    /// A name match alone is not enough; the column type must be accepted as well, given in
    /// lowercase.
    /// </summary>
    bool AcceptsType(string renderedTypeLower, TestbedTypeCategory category);
}
