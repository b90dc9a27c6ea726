using System.Text.RegularExpressions;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// A semantic rule for string columns: columns whose name matches
    /// <see cref="NamePattern"/> are assigned <see cref="SemanticClass"/>;
    /// <see cref="Order"/> ranks the rule among the others.
    /// </summary>
    public sealed record StringSemanticRule(
        int Order,
        Regex NamePattern,
        string SemanticClass) : ISemanticRule
    {
        /// <summary>
        /// Accepts any declared type whose <paramref name="category"/> is a string type;
        /// <paramref name="renderedTypeLower"/> is not consulted.
        /// </summary>
        public bool AcceptsType(string renderedTypeLower, TestbedTypeCategory category)
        {
            // Every string column qualifies; whether the rule applies is left to NamePattern and
            // Order.
            return category.IsString;
        }
    }
}
