namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// One step of a qualified (namespace-aware) observed XML path. A step with
    /// <c>HasExplicitPredicate</c> false is "implicitly 1" per SQL Server's rule that
    /// an unpredicated step names the first occurrence.
    /// </summary>
    public class TSqlXmlPathStep
    {
        /// <summary>
        /// An instance of 1 names the first occurrence; the attribute predicate is active only when
        /// an attribute name is given.
        /// </summary>
        public TSqlXmlPathStep(string name, int instance, bool hasExplicitPredicate = false, string predicateAttributeName = null, int predicateAttributeValue = 0)
        {
            Name = name;
            Instance = instance;
            HasExplicitPredicate = hasExplicitPredicate;
            PredicateAttributeName = predicateAttributeName;
            PredicateAttributeValue = predicateAttributeValue;
        }

        public string Name { get; }
        public int Instance { get; set; }
        public bool HasExplicitPredicate { get; set; }

        /// <summary>When set, the step also requires this attribute on the matched node
        /// to equal <see cref="PredicateAttributeValue"/>.</summary>
        public string PredicateAttributeName { get; }
        public int PredicateAttributeValue { get; }
        /// <summary>
        /// The default value of 0 for PredicateAttributeValue means nothing on its own; only a
        /// non-null attribute name switches the check on.
        /// </summary>
        public bool HasAttributeValuePredicate => PredicateAttributeName is not null;
    }
}
