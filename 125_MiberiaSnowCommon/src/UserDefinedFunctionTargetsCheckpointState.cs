/*
 * Saves and reloads a shared map of function targets as one JSON item in a checkpoint repository.
 * Store copies the concurrent dictionary into a plain Dictionary and serializes that copy. Restore
 * merges stored entries into the same injected dictionary, overwriting matching keys and keeping
 * all others. A missing item or a JSON null leaves the map unchanged.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Text.Json;
using Zenletia.Common.Store;

namespace Miberia.Snow.Common
{
    [Export(typeof(ILineageCheckpointState))]
    public sealed class UserDefinedFunctionTargetsCheckpointState : ILineageCheckpointState
    {
        public const string ItemName = "Lineage/UserDefinedFunctionTargets";

        private readonly ConcurrentDictionary<string, FunctionTargetTransformation> targets;

        [ImportingConstructor]
        public UserDefinedFunctionTargetsCheckpointState(ConcurrentDictionary<string, FunctionTargetTransformation> targets)
        {
            this.targets = targets;
        }

        public void Store(Repository repository)
        {
            repository.Store(
                ItemName,
                JsonSerializer.Serialize(targets.ToDictionary(target => target.Key, target => target.Value)));
        }

        public void Restore(Repository repository)
        {
            // An absent item is not an error; the map keeps whatever it already holds.
            if (!LineageCheckpoint.TryRetrieve(repository, ItemName, out string? json))
                return;

            var restored = JsonSerializer.Deserialize<Dictionary<string, FunctionTargetTransformation>>(json);
            // JSON text "null" deserializes to null, which is treated like a missing item.
            if (restored is null)
                return;

            foreach (var (key, value) in restored)
                targets[key] = value;
        }
    }
}
