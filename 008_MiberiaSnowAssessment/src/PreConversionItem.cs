/*
 * A named counter for assessment data whose Value is its Count as text.
 */
namespace Miberia.Snow.Assessment;

public class PreConversionItem(string code, int value) : IAssessmentField
{
    public string Key { get; private set; } = code;

    /// <summary>
    /// Count 3 gives Value "3"; equality and the hash use this text, so changing Count changes
    /// both.
    /// </summary>
    public string Value => Count.ToString();

    public int Count { get; set; } = value;

    public override bool Equals(object? obj) =>
        obj is PreConversionItem a &&
        Key.Equals(a.Key) &&
        Value.Equals(a.Value);

    public override int GetHashCode()
        => EqualityComparer<object>.Default.GetHashCode(ToString()!);

    public override string ToString()
        => $"{Key}: {Value}";
}
