/*
 * Sorts the deployable units left outside every use case into estate categories and reports a
 * count and a capped sample for each. The first Classify overload takes every deployable unit not
 * in the covered set and passes it to the second. The second puts each unit in the first category
 * it meets, in this order: technicalGroup, copy, plumbing, dataOnly, then unknown. Every category
 * in EstateCategories.All appears in the result, even with a count of zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery
{
    internal static class EstateClassifier
    {
        public const int SampleCap = 20;

        public static UseCaseEstate Classify(CurGraph graph, IReadOnlySet<string> covered,
            IReadOnlySet<string> technicalReach)
            => Classify(graph,
                UseCaseMembership.Deployable(graph, graph.Units.Keys).Where(id => !covered.Contains(id)),
                technicalReach);

        public static UseCaseEstate Classify(CurGraph graph, IEnumerable<string> outside,
            IReadOnlySet<string> technicalReach)
        {
            var technicalObjects = new TechnicalObjects(graph.Units.Values);
            // The buckets are keyed only by EstateCategories.All, so each category string chosen
            // below must be in that list, or the Add on the bucket throws KeyNotFoundException.
            var buckets = EstateCategories.All.ToDictionary(category => category, _ => new List<string>(),
                StringComparer.Ordinal);
            foreach (var id in outside)
            {
                var unit = graph.Units[id];
                // Precedence matters: a unit in technicalReach counts as technicalGroup even when
                // it is also a copy or plumbing object.
                var category = technicalReach.Contains(id)
                                   ? "technicalGroup"
                                   : TechnicalObjects.AssessedCopyKind(unit) != null
                                       ? "copy"
                                   : technicalObjects.Kind(unit) != null
                                       ? "plumbing"
                        : IsDataOnly(graph, id, unit) ? "dataOnly" : "unknown";
                buckets[category].Add(id);
            }
            return new UseCaseEstate
            {
                Counts = buckets.ToDictionary(entry => entry.Key, entry => entry.Value.Count, StringComparer.Ordinal),
                Samples = buckets.ToDictionary(entry => entry.Key, entry => WaveBoundedList<WaveObjectSummary>.From(
                        entry.Value.Select(id => WaveUnitFacts.Summarize(graph.Units[id])).ToList(),
                        SampleCap), StringComparer.Ordinal)
            };
        }

        /// <summary>
        /// A unit is dataOnly only when all hold: it is a sql unit, it is not a job or stored
        /// procedure, nothing writes to it, and no unit that requires it is a job.
        /// </summary>
        private static bool IsDataOnly(CurGraph graph, string id, CodeUnit unit)
            => WaveUnitFacts.Category(unit) == "sql"
               && !AnchorScanner.IsJob(unit)
               && WaveUnitFacts.ObjectTypeOf(unit) != ObjectType.StoredProcedure
               && graph.WritersOf(id).Count == 0
               && !graph.RequiredBy(id).Any(dependent =>
                   graph.TryGetUnit(dependent, out var consumer) && AnchorScanner.IsJob(consumer));
    }
}
