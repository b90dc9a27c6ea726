/*
 * Saves the calculator's collected source fields into a repository entry as JSON, and later adds
 * them back to the calculator. Store splits the fields by kind: count items become a key-to-count
 * map and multiple-value items become a key-to-list map. Restore reads that entry and replays each
 * count and each value through the calculator's Add methods.
 */
using System.Text.Json;

using Zenletia.Common.Store;
using Zenletia.JavaScript.AST;

using Miberia.Snow.Assessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common;

/// <summary>
/// Persists/restores the <see cref="IAssessmentSourceCalculator"/> counters at a lineage
/// checkpoint. Serializes raw counter state only.
/// </summary>
[Export(typeof(ILineageCheckpointState))]
public sealed class AssessmentSourceFieldsCheckpointState : ILineageCheckpointState
{
    public const string ItemName = "Lineage/AssessmentSourceFields";
    private readonly IAssessmentSourceCalculator calculator;

    [ImportingConstructor]
    public AssessmentSourceFieldsCheckpointState(IAssessmentSourceCalculator calculator)
    {
        this.calculator = calculator;
    }

    public void Store(Repository repository)
    {
        var fields = calculator.GetFields();
        var snapshot = new Fields(
            Counts: fields.OfType<PreConversionItem>().ToDictionary(field => field.Key, field => field.Count),
            Values: fields.OfType<PreConversionMultipleValueItem>().ToDictionary(field => field.Key, field => field.Values.ToList()));
        repository.Store(ItemName, JsonSerializer.Serialize(snapshot));
    }

    public void Restore(Repository repository)
    {
        // Restore returns early if the entry is missing or deserializes to null, and leaves the
        // calculator's counters as they were.
        if (!LineageCheckpoint.TryRetrieve<string>(repository, ItemName, out var item) ||
            JsonSerializer.Deserialize<Fields>(item) is not Fields snapshot)
        {
            return;
        }

        foreach (var (key, count) in snapshot.Counts)
        {
            // Counts are replayed with overrideValue set to false. Values go through the other Add
            // overload one at a time, so a key with three stored values makes three Add calls.
            calculator.Add(key, count, overrideValue: false);
        }
        foreach (var (key, values) in snapshot.Values)
        {
            foreach (var value in values)
            {
                calculator.Add(key, value);
            }
        }
    }

    private sealed record Fields(Dictionary<string, int> Counts, Dictionary<string, List<string>> Values);
}
