using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.Json;
using Zenletia.Common.Store;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

/// <summary>
/// Checkpoint-state owner for the parameterized reference items captured during the
/// assessment lineage pass. The items are stored as JSON under <see cref="ItemName"/>
/// and added back to the parameterized reference calculator on restore.
/// </summary>
[Export(typeof(ILineageCheckpointState))]
public sealed class ParameterizedReferencesCheckpointState : ILineageCheckpointState
{
    /// <summary>Checkpoint-store key.</summary>
    public const string ItemName = "Lineage/ParameterizedReferences";
    private readonly IParameterizedReferenceCalculator references;

    [ImportingConstructor]
    public ParameterizedReferencesCheckpointState(IParameterizedReferenceCalculator references)
    {
        this.references = references;
    }

    public void Store(Repository repository)
    {
        // The whole item list is written as one JSON string under ItemName, replacing any prior
        // value.
        string json = JsonSerializer.Serialize(references.Items);
        repository.Store(ItemName, json);
    }

    public void Restore(Repository repository)
    {
        var json = LineageCheckpoint.TryRetrieve<string>(repository, ItemName, out var serialized);
        // A run with no saved checkpoint restores nothing and leaves the calculator untouched.
        if (json is false)
        {
            return;
        }

        // A JSON null literal deserializes to null and is treated as nothing to restore.
        var items = JsonSerializer.Deserialize<List<ParameterizedReferenceItem>>(serialized!);
        if (items is null)
        {
            return;
        }

        // Items are added on top of any already held, so restoring twice would add them twice.
        foreach (var item in items)
        {
            references.Add(item);
        }
    }
}
