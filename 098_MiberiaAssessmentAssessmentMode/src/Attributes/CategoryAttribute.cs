/*
 * Declares an attribute that carries a category name along with the caching and error-only flags
 * it inherits from UniverseDefinitionAttribute.
 */
namespace Miberia.Assessment.AssessmentMode.Attributes;

/// <summary>
/// A category related to the assessment.
/// </summary>
public class CategoryAttribute : UniverseDefinitionAttribute
{
    public CategoryAttribute(string category, bool isCacheable = true, bool useOnlyOnError = false)
    {
        Category = category;
        IsCacheable = isCacheable;
        UseOnlyOnError = useOnlyOnError;
    }

    public string Category { get; }
}
