namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// A namespace-aware .value() XPath whose steps carry attribute or string-value predicates.
/// </summary>
public sealed record TSqlXmlNamespacedFilterPath
{
    /// <summary>
    /// Explicit constructor and Deconstruct cover only Steps; EndsInAttributeTest is set through
    /// init and is left out of deconstruction.
    /// </summary>
    public TSqlXmlNamespacedFilterPath(List<TSqlXmlNamespacedFilterPath.Step> Steps)
    {
        this.Steps = Steps;
    }

    /// <summary>The element steps of the relative expression, in document order.</summary>
    public List<TSqlXmlNamespacedFilterPath.Step> Steps { get; init; }

    /// <summary>Whether any step uses the descendant axis.</summary>
    public bool UsesDescendantAxis => Steps.Any(step => step.IsDescendant);

    /// <summary>Whether the path ends in an attribute test.</summary>
    public bool EndsInAttributeTest { get; init; }

    /// <summary>Externally bound variables any predicate compares against.</summary>
    public IEnumerable<string> VariableNames =>
        Steps.SelectMany(step => step.Predicates)
            .Select(predicate => predicate.Operand.VariableName)
            .OfType<string>();

    public void Deconstruct(out List<TSqlXmlNamespacedFilterPath.Step> Steps)
    {
        Steps = this.Steps;
    }

    /// <summary>One path step plus the predicates directly on it.</summary>
    public sealed record Step(bool IsDescendant, string Uri, string LocalName, List<Term> Predicates);

    /// <summary>A predicate on a path step.</summary>
    public sealed record Term(TermKind Kind, string AttributeUri, string AttributeLocalName, Operand Operand);

    /// <summary>How a predicate compares its operand.</summary>
    public enum TermKind
    {
        AttributeEquals,
        AttributeContains,
        StringValueContains,
        AttributePresentContains,
    }

    /// <summary>
    /// The operand of a predicate: a literal, or the name of a bound variable.
    /// </summary>
    public sealed record Operand(string? Literal, string? VariableName);
}
