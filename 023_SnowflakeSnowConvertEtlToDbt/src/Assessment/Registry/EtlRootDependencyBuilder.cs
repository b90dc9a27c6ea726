using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System;
using System.Collections.Generic;
using CodeUnitModel = Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    /// <summary>
    /// Projects semantic <see cref="Reference"/> objects into registry-local
    /// <see cref="Dependency"/> objects, owned by the code units whose source
    /// name prefixes the reference's <see cref="Reference.CallerCodeUnitFullName"/>.
    /// </summary>
    public static class EtlRootDependencyBuilder
    {
        /// <summary>
        /// The <see cref="CodeUnitModel.Dependencies"/> contract field name used as
        /// the key of each unit's update fields.
        /// </summary>
        public const string DependenciesFieldName = "dependencies";

        /// <summary>The only sanctioned producer of an outgoing hard edge.</summary>
        private const string EtlProcessCallerCodeUnit = "ETL PROCESS";

        /// <summary>Component boundary '.' (identity segment separator).</summary>
        private const char Boundary = '.';

        /// <summary>
        /// Collects every reference produced by
        /// <see cref="EtlProcessCallerCodeUnit"/> and returns, per owner
        /// <see cref="CodeUnitModel"/>, ONE deduplicated <see cref="Dependency"/>
        /// per referenced element name. A callee found through
        /// <paramref name="findExisting"/> carries its registry Id and IsMissing;
        /// an unknown callee gets no Id and IsMissing=true. Relation types are
        /// added in order, de-duplicated on first occurrence.
        /// </summary>
        /// <param name="units">The unit set whose source names are matched as owner prefixes.</param>
        /// <param name="allReferences">The references to project.</param>
        /// <param name="findExisting">Looks up the referenced unit in the registry; null when unknown.</param>
        /// <param name="nameComparer">Comparer for the referenced element names.</param>
        public static IReadOnlyDictionary<CodeUnitModel, IReadOnlyList<Dependency>> Build(
            IReadOnlyList<CodeUnitModel> units,
            IEnumerable<Reference> allReferences,
            Func<Reference, CodeUnitModel?> findExisting,
            IEqualityComparer<string> nameComparer)
        {
            // Units with no source name cannot own edges, because they never enter the index.
            var prefixIndex = BuildPrefixIndex(units);
            // Accumulator per owner unit, then per referenced element name.
            var acc = new Dictionary<CodeUnitModel, Dictionary<string, DependencyAccumulator>>();

            foreach (var reference in allReferences)
            {
                // ONLY the ETL process owner mints outgoing edges.
                if (!string.Equals(
                        reference.CallerCodeUnit,
                        EtlProcessCallerCodeUnit,
                        StringComparison.Ordinal))
                {
                    // References from any other caller are ignored, so only ETL process references
                    // become hard edges.
                    continue;
                }

                // A reference can belong to several units when their source names nest at dot
                // boundaries, for example "A" and "A.B" both own "A.B.C".
                var owningUnits = ResolveOwningUnits(reference, prefixIndex);
                if (owningUnits.Count == 0)
                    continue;

                // The lookup runs once per reference, not once per owner, and only the first
                // reference per key sets the id and missing flag.
                var existing = findExisting(reference);

                // The coalescing key is the referenced element name.
                var dedupKey = reference.ReferencedElementFullName ?? string.Empty;

                foreach (var ownerUnit in owningUnits)
                {
                    if (!acc.TryGetValue(ownerUnit, out var byCallee))
                    {
                        byCallee = new Dictionary<string, DependencyAccumulator>(nameComparer);
                        acc[ownerUnit] = byCallee;
                    }

                    if (!byCallee.TryGetValue(dedupKey, out var accum))
                    {
                        // When the callee is known its own IsMissing is copied, which may still be
                        // null.
                        accum = existing is null
                            // unresolved: not tracked in the registry
                            ? new DependencyAccumulator(null, true)
                            // resolved: the referenced unit's id
                            : new DependencyAccumulator(existing.Id, existing.IsMissing);
                        byCallee[dedupKey] = accum;
                    }

                    accum.AddRelationType(reference.RelationType);
                }
            }

            var result = new Dictionary<CodeUnitModel, IReadOnlyList<Dependency>>(acc.Count);
            foreach (var (ownerUnit, byCallee) in acc)
            {
                var deps = new List<Dependency>(byCallee.Count);
                foreach (var callee in byCallee.Values)
                {
                    deps.Add(new Dependency
                    {
                        Id = callee.Id,
                        IsMissing = callee.IsMissing,
                        RelationTypes = callee.RelationTypes
                    });
                }

                result[ownerUnit] = deps;
            }
            return result;
        }

        /// <summary>
        /// Builds the per-unit update batch, writing each owner's own computed hard
        /// dependencies into the <see cref="DependenciesFieldName"/> field. Key is
        /// the owner's own registry <see cref="CodeUnitModel.Id"/>; a null/empty Id
        /// or a unit absent from the dependency map is SKIPPED.
        /// </summary>
        public static List<(string Key, IDictionary<string, object?> UpdateFields)> BuildUnitUpdateBatch(
            IEnumerable<CodeUnitModel> units,
            IReadOnlyDictionary<CodeUnitModel, IReadOnlyList<Dependency>> depsByUnit)
        {
            var batch = new List<(string Key, IDictionary<string, object?> UpdateFields)>();
            foreach (var unit in units)
            {
                var key = unit.Id;
                // (1) key absent => no unit edit at all
                if (string.IsNullOrEmpty(key))
                    continue;
                // (2) absent from the map => no fabricated empty value
                if (!depsByUnit.TryGetValue(unit, out var deps))
                    continue;

                // Set this unit's OWN DependsOn to exactly the computed list —
                // overwriting any prior producer value, never merging.
                unit.Dependencies ??= new Dependencies();
                // Replaces the list rather than appending, so an edge dropped from the source
                // disappears on the next run.
                unit.Dependencies.DependsOn = new List<Dependency>(deps);

                // The update carries the whole Dependencies object, so any other members it
                // already held are written back as well.
                batch.Add((key, new Dictionary<string, object?>
                {
                    [DependenciesFieldName] = unit.Dependencies
                }));
            }
            return batch;
        }

        // --- helpers ----------------------------------------------------

        /// <summary>Pairs every unit that has a source name with that name.</summary>
        private static List<(string SourceName, CodeUnitModel Unit)> BuildPrefixIndex(
            IReadOnlyList<CodeUnitModel> units)
        {
            var indexed = new List<(string, CodeUnitModel)>();
            foreach (var unit in units)
            {
                var prefixName = unit.Source?.Name;
                if (!string.IsNullOrEmpty(prefixName))
                    indexed.Add((prefixName!, unit));
            }
            return indexed;
        }

        /// <summary>
        /// Returns every indexed unit the reference is attributed to.
        /// </summary>
        private static List<CodeUnitModel> ResolveOwningUnits(
            Reference reference,
            List<(string SourceName, CodeUnitModel Unit)> indexed)
        {
            var matched = new List<CodeUnitModel>();
            foreach (var (sourceName, unit) in indexed)
            {
                if (IsAttributedTo(reference, sourceName))
                    matched.Add(unit);
            }
            return matched;
        }

        /// <summary>
        /// True when <see cref="Reference.CallerCodeUnitFullName"/> equals the
        /// prefix or continues it at a component boundary.
        /// </summary>
        private static bool IsAttributedTo(Reference reference, string callerPrefix)
        {
            var full = reference.CallerCodeUnitFullName ?? string.Empty;
            // Ordinal comparison, so prefix matching is case-sensitive whatever comparer is used
            // for element names.
            if (!full.StartsWith(callerPrefix, StringComparison.Ordinal))
                return false;
            // Exact-unit match, or a component-boundary prefix — never a bare
            // prefix-of-sibling name bleed.
            return full.Length == callerPrefix.Length || full[callerPrefix.Length] == Boundary;
        }

    }
}
