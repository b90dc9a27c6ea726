/*
 * Tracks the distinct strings seen for one key and reports how many there are as Value.
 */
using ConcurrentCollections;

namespace Miberia.Snow.Assessment;

public class PreConversionMultipleValueItem (string code, string value) : IAssessmentField
{
    private readonly ConcurrentHashSet<string> values = [value];

    public string Key { get; private set; } = code;

    /// <summary>
    /// Built with "a", then given "b" and "a", the item holds two values, so Value is "2".
    /// </summary>
    public string Value => values.Count.ToString();
    public IReadOnlyCollection<string> Values => values;

    public void Add(string newElement)
    {
        if(values.Contains(newElement))
        {
            return;
        }
        values.Add(newElement);
    }

    /// <summary>
    /// Compares only the key and the count, so items holding {"x"} and {"y"} under one key are
    /// equal.
    /// </summary>
    public override bool Equals(object? obj) =>
        obj is PreConversionMultipleValueItem a &&
        Key.Equals(a.Key) &&
        Value.Equals(a.Value);

    public override int GetHashCode()
        => EqualityComparer<object>.Default.GetHashCode(ToString()!);

    public override string ToString()
        => $"{Key}: {Value}";
}
