/*
 * Assigns a semantic class to a column by checking its flags in a fixed priority, then falling
 * back to MEF-imported rules kept in a stable order. An enum domain always wins, a check predicate
 * suppresses any class, and a format comes next; only then are the rules tried, and the first one
 * matching both type and name wins.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Testbed;

[Export]
public sealed class TestbedSemanticClassifier
{
    private const string EnumClass = "enum";
    private const string FormattedClass = "formatted";
    private readonly IReadOnlyList<ISemanticRule> rules;

    [ImportingConstructor]
    public TestbedSemanticClassifier([ImportMany] IEnumerable<ISemanticRule> rules)
    {
        // Ties on Order are broken by the rule's type name and then its class, so equal-order
        // rules run in the same order whatever order they were imported in.
        this.rules = rules.OrderBy(rule => rule.Order)
            .ThenBy(rule => rule.GetType().Name, StringComparer.Ordinal)
            .ThenBy(rule => rule.SemanticClass, StringComparer.Ordinal)
            .ToList();
    }

    public string? Classify(
        string name,
        string? renderedTypeLower,
        TestbedTypeCategory category,
        bool hasEnumDomain,
        bool hasCheck,
        bool hasFormat)
    {
        if (hasEnumDomain)
        {
            return EnumClass;
        }

        // This is checked before the format, so a column with both a check and a format gets null,
        // not the formatted class.
        if (hasCheck)
        {
            return null;
        }

        if (hasFormat)
        {
            return FormattedClass;
        }

        if (renderedTypeLower is null)
        {
            return null;
        }

        foreach (var rule in rules)
        {
            if (rule.AcceptsType(renderedTypeLower, category) && rule.NamePattern.IsMatch(name))
            {
                return rule.SemanticClass;
            }
        }

        return null;
    }
}
