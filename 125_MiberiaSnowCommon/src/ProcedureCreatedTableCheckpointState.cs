/*
 * Saves the procedure-created table references into a checkpoint repository and puts them back
 * later. Store serializes every current creation as JSON under ItemName. Restore reads that item
 * back and re-adds each reference through the calculator's AddCreation.
 */
using Zenletia.Common.Store;
using Miberia.Snow.Assessment;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Miberia.Snow.Common
{
    [System.ComponentModel.Composition.Export(typeof(ILineageCheckpointState))]
    public sealed class ProcedureCreatedTableCheckpointState : ILineageCheckpointState
    {
        public const string ItemName = "Lineage/ProcedureCreatedTables";

        private readonly Miberia.Snow.Assessment.IProcedureCreatedTableCalculator calculator;

        [System.ComponentModel.Composition.ImportingConstructor]
        public ProcedureCreatedTableCheckpointState(Miberia.Snow.Assessment.IProcedureCreatedTableCalculator calculator)
        {
            this.calculator = calculator;
        }

        public void Store(Repository repository)
        {
            var serialized = JsonSerializer.Serialize(calculator.GetCreations().ToList());
            repository.Store(ItemName, serialized);
        }

        public void Restore(Repository repository)
        {
            // Does nothing when the item is absent or deserializes to null. Restored references
            // are appended, so a calculator that already holds creations keeps them as well.
            if (!LineageCheckpoint.TryRetrieve<string>(repository, ItemName, out var serialized)) return;
            var references = JsonSerializer.Deserialize<List<Reference>>(serialized);
            if (references is null) return;
            foreach (var reference in references) calculator.AddCreation(reference);
        }
    }
}
