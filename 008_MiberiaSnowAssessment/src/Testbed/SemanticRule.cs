using System.Text.RegularExpressions;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// <c>SEMANTIC</c> — an ordered rule that names a column's meaning so the
/// assessment's profiler can route it to the matching detector instead of
/// sampling it generically. Each rule pairs a column-NAME pattern with the
/// column TYPES it governs. An unmatched column simply stays unannotated.
/// </summary>
public sealed record SemanticRule(
    int Order,
    Regex NamePattern,
    System.Collections.Generic.IReadOnlySet<string> Types,
    string SemanticClass) : ISemanticRule
{
    /// <summary>
    /// Only the exact lower-cased rendering is checked against the set, and the category is
    /// ignored, so "varchar(6)" does not accept "varchar(7)".
    /// </summary>
    public bool AcceptsType(string renderedTypeLower, TestbedTypeCategory category)
        => Types.Contains(renderedTypeLower);
}
