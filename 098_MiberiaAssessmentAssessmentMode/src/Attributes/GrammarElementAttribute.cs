/*
 * Declares an attribute that carries a grammar element name along with the inherited caching and
 * error-only flags, both set through optional constructor arguments.
 */
namespace Miberia.Assessment.AssessmentMode.Attributes;

public class GrammarElementAttribute : UniverseDefinitionAttribute
{
    public GrammarElementAttribute(string grammarElement, bool isCacheable = true, bool useOnlyOnError = false)
    {
        GrammarElement = grammarElement;
        IsCacheable = isCacheable;
        UseOnlyOnError = useOnlyOnError;
    }

    public string GrammarElement { get; }
}
