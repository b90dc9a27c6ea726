/*
 * Turns the calculator's cached SQL items into testbed entries whose models are built lazily,
 * keeping only items that the where-filter selects and whose object type has a builder. Builders
 * are indexed by object type once, at construction. Enumerate is a deferred iterator, so the
 * filter settings and items are read only when a caller iterates.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// Enumerates testbed artifacts for the cached SQL objects exposed by
    /// <see cref="IObjectsCalculator"/>. Only objects that pass the where-filter selection
    /// and whose object type has a registered <see cref="ITestbedObjectArtifactBuilder"/>
    /// are emitted; the model itself is built lazily by that builder.
    /// </summary>
    [Export(typeof(ITestbedObjectSource))]
    public sealed class SqlObjectSource : ITestbedObjectSource
    {
        private readonly IReadOnlyDictionary<string, ITestbedObjectArtifactBuilder> buildersByType;
        private readonly IObjectsCalculator objectsCalculator;
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public SqlObjectSource(
            IObjectsCalculator objectsCalculator,
            IMigrationDataService migrationDataService,
            [ImportMany] IEnumerable<ITestbedObjectArtifactBuilder> builders)
        {
            this.objectsCalculator = objectsCalculator;
            this.migrationDataService = migrationDataService;
            // Keys ignore case, so a source type "table" finds a builder registered as "TABLE".
            // Two builders whose types differ only in case make ToDictionary throw, which fails
            // construction.
            this.buildersByType = builders.ToDictionary(
                builder => builder.ObjectType,
                System.StringComparer.OrdinalIgnoreCase);
        }

        public IEnumerable<TestbedObjectToEmit> Enumerate()
        {
            if (buildersByType.Count == 0)
            {
                yield break;
            }

            // These are read once per enumeration, so every item in one pass is judged against the
            // same filter settings.
            var filteredPaths = migrationDataService.WhereFilteredPaths;
            var inputPath = migrationDataService.InputPath;

            foreach (var source in objectsCalculator.Items)
            {
                if (!WhereFilterSelection.IsSelected(filteredPaths, inputPath, source.FilePath))
                {
                    continue;
                }

                if (!buildersByType.TryGetValue(source.ObjectType, out var builder))
                {
                    continue;
                }

                // Build is deferred: the entry carries only the id and path, and its delegate
                // builds from this item with the matched builder when invoked.
                var captured = source;
                yield return new TestbedObjectToEmit(
                    captured.ObjectId,
                    captured.FilePath,
                    () => builder.Build(captured));
            }
        }
    }
}
