/*
 * Collects parameterized-reference items in memory, keyed by ObjectId without regard to case, and
 * hands them back as a snapshot. No database is involved: the calculator needs no dependencies,
 * and Clear empties the dictionary.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Providers;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// A source object the code reads or writes through a parameterized or dynamic
/// reference.
/// </summary>
public sealed class ParameterizedReferenceItem : ICodeUnitItem
{
    public CodeUnitKind Kind => CodeUnitKind.ParameterizedReference;
    public string ObjectType => "ParameterizedReference";
    public SourcePlatform? SourcePlatform { get; set; }
    public string SourceDatabase { get; set; }
    public string SourceSchema { get; set; }
    public string TargetDatabase { get; set; }
    public string TargetSchema { get; set; }

    public string FilePath { get; set; } = string.Empty;
    public string ObjectId { get; set; } = string.Empty;
    public string SourceName { get; set; } = string.Empty;
    public string TargetName { get; set; } = string.Empty;
}

public interface IParameterizedReferenceCalculator
{
    IReadOnlyCollection<ParameterizedReferenceItem> Items { get; }

    void Add(ParameterizedReferenceItem item);

    void Clear();
}

[Export(typeof(IParameterizedReferenceCalculator))]
public class ParameterizedReferenceCalculator : IParameterizedReferenceCalculator, IAssessmentComponent
{
    private readonly ConcurrentDictionary<string, ParameterizedReferenceItem> items =
        new(StringComparer.OrdinalIgnoreCase);

    [ImportingConstructor]
    public ParameterizedReferenceCalculator()
    {
    }

    /// <summary>
    /// Copies the values into a new array, so callers can enumerate it while other threads keep
    /// adding.
    /// </summary>
    public IReadOnlyCollection<ParameterizedReferenceItem> Items => items.Values.ToArray();

    public void Add(ParameterizedReferenceItem item)
    {
        // TryAdd keeps the first item for an ObjectId, and later ones are dropped silently; "Tab1"
        // and "TAB1" count as the same key. Items left with the default empty ObjectId all share
        // the single "" slot.
        items.TryAdd(item.ObjectId, item);
    }

    public void Clear()
    {
        items.Clear();
    }
}
