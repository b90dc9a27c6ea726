using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Equality holds only when Key is non-null, so two attributes that both have a null key are never
/// equal.
/// </summary>
public class AssessmentFieldAttribute(string? key = null, string value = "")
    : Attribute, IAssessmentField
{
    public string? Key { get; set; } = key;

    public string Value { get; set; } = value;

    // Named arguments the calculators set on their fields (AssessmentOverallCalculator): the field's
    // position and label in the report, and the format of its value.
    public int DisplayOrder { get; set; }

    public string? DisplayName { get; set; }

    public string? FormatString { get; set; }

    public override bool Equals([NotNullWhen(true)] object? obj)
        => obj is AssessmentFieldAttribute a &&
           Key != null &&
           Key.Equals(a.Key) &&
           Value.Equals(a.Value);

    /// <summary>
    /// The hash comes from the "Key: Value" text, so items that are equal give the same hash.
    /// </summary>
    public override int GetHashCode()
        => EqualityComparer<object>.Default.GetHashCode(ToString()!);

    public override string ToString()
        => $"{Key}: {Value}";
}
