/*
 * Resolves unqualified references to missing units by their bare names. The first pass indexes
 * every non-missing data unit (tables, views, materialized views, external tables and dynamic
 * tables) by bare name, ignoring case. The second pass takes each missing unit with no schema and
 * no database and looks its bare name up in that index. A lone candidate is taken as it is. When
 * several units share the name, the match is made only if exactly one of them is loadable data.
 * `IsPipeline` stands apart and is not used by `Resolve`.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph
{
    /// <summary>
    /// Matches missing units that carry neither schema nor database to the one
    /// known data unit with the same bare name.
    /// </summary>
    internal static class UnqualifiedReferences
    {
        /// <summary>
        /// Maps the id of each unqualified missing unit to the id of the data
        /// unit it names, where exactly one such unit can be told apart.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="units" /> is <c>null</c>.</exception>
        public static IReadOnlyDictionary<string, string> Resolve(IReadOnlyDictionary<string, CodeUnit> units)
        {
            ArgumentNullException.ThrowIfNull(units);

            // Names are compared ignoring case, so "Orders" and "ORDERS" land in the same
            // candidate list.
            var byName = new Dictionary<string, List<CodeUnit>>(StringComparer.OrdinalIgnoreCase);
            // Sorting by ordinal id fixes the order of each candidate list, whatever order the
            // dictionary enumerates in.
            foreach (var unit in units.Values.Where(IsData).OrderBy(unit => unit.Id, StringComparer.Ordinal))
            {
                var name = BareName(unit);
                if (name == null)
                {
                    continue;
                }

                if (!byName.TryGetValue(name, out var candidates))
                {
                    candidates = new List<CodeUnit>();
                    byName[name] = candidates;
                }

                candidates.Add(unit);
            }

            var resolved = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var (id, unit) in units)
            {
                // Only missing units with neither schema nor database get through, so a missing
                // reference such as "sales.Orders" is never matched here.
                if (!WaveUnitFacts.IsMissing(unit) || WaveUnitFacts.Schema(unit) != null || WaveUnitFacts.Database(unit) != null)
                {
                    continue;
                }

                var name = BareName(unit);
                if (name == null || !byName.TryGetValue(name, out var candidates))
                {
                    continue;
                }

                // For example, with a table "dbo.Orders" and a view "stage.Orders", only those
                // passing `IsLoadableData` are kept. One survivor is chosen; zero or two give
                // null, and the reference stays unresolved.
                var match = candidates.Count == 1
                    ? candidates[0]
                    : Single(candidates.Where(WaveUnitFacts.IsLoadableData));
                var target = match?.Id;
                if (target != null)
                {
                    resolved[id] = target;
                }
            }

            return resolved;
        }

        /// <summary>
        /// Whether the unit is a pipeline rather than a database object.
        /// </summary>
        public static bool IsPipeline(CodeUnit unit)
        {
            return unit.Kind is CodeUnitKind.Etl or CodeUnitKind.Orchestration;
        }

        private static bool IsData(CodeUnit unit)
        {
            return !WaveUnitFacts.IsMissing(unit)
                && unit.Kind == CodeUnitKind.Database
                && WaveUnitFacts.ObjectTypeOf(unit) is ObjectType.Table
                    or ObjectType.View
                    or ObjectType.MaterializedView
                    or ObjectType.ExternalTable
                    or ObjectType.DynamicTable;
        }

        private static string? BareName(CodeUnit unit)
        {
            // The target name is used only when the source, or its name, is null.
            var name = unit.Source?.Name ?? unit.Target?.Name;
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            // For example, "[dbo].[Orders]" keeps "[Orders]" after the last dot and trims to
            // "Orders". A name with no dot is kept whole, because `LastIndexOf` returns -1.
            // "Orders." leaves an empty string and yields null.
            var bare = name.Substring(name.LastIndexOf('.') + 1).Trim().Trim('"', '[', ']', '`').Trim();
            return bare.Length != 0 ? bare : null;
        }

        private static CodeUnit? Single(IEnumerable<CodeUnit> candidates)
        {
            CodeUnit? single = null;
            foreach (var candidate in candidates)
            {
                // Returns null as soon as a second candidate appears, so the result is null for
                // zero or for two or more candidates.
                if (single != null)
                {
                    return null;
                }

                single = candidate;
            }

            return single;
        }
    }
}
