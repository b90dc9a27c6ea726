#nullable enable

using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Smooths the scraped table identity at the ETL join boundary: every join reference is
/// snapped onto the authoritative fleet table keys through the same exact → single-suffix →
/// owner-tiebreak ladder as COPY INTO <target>. SQL Server's oltp_build_* procedures state
/// predominantly 2-part names (OLTP_hybrid.tbl3) that must match the 7-part keys their
/// harness scripts create (SNOWFLAKE_SAMPLE_DATABASE.OLTP_hybrid.tbl3); oracle/postgres
/// sources state far-from-unique stems (worker.email). Without this pass every unstated join
/// endpoint invents a duplicate kfin_* node and the generator reads "no inbound constraint"
/// from a truncated neighbourhood. Unresolvable names are left verbatim: invented state
/// surfaces as a wait-talk failure rather than being erased, the constraint debt convention.
/// </summary>
internal sealed class EtlJoinEndpointResolver
{
    public IReadOnlyList<ITestbedConstraintSource> Resolve(
        IReadOnlyList<ITestbedConstraintSource> sources,
        IReadOnlyDictionary<string, TestbedTableState> tablesByName)
    {
        var shared = new EtlEdgeTableResolver<string>(tablesByName.Keys, name => name);
        // Tables are grouped by their last segment ignoring case, so a stated leaf finds every
        // qualified key that ends in it.
        var tablesByLeaf = tablesByName.Keys.Select(name =>
                new TableSegments(name, IdentifierNormalizer.SplitQualifiedName(name)))
            .ToLookup(table => table.Segments[table.Segments.Count - 1], StringComparer.OrdinalIgnoreCase);

        IReadOnlyList<ITestbedConstraintSource> resolved = [.. sources.Select(source =>
        {
            // Only ETL sources that carry concrete state have joins to rewrite; every other source
            // passes through as is.
            if (!source.IsEtlConstraintSource || source is not TestbedConstraintSourceState state)
            {
                return source;
            }

            var changed = false;
            var joins = new List<ProcedureJoinState>(state.Joins.Count);
            foreach (var join in state.Joins)
            {
                var left = Canonicalize(
                    join.LeftTable, state.ArtifactsPath, tablesByName, shared, tablesByLeaf);
                var right = Canonicalize(
                    join.RightTable, state.ArtifactsPath, tablesByName, shared, tablesByLeaf);
                // Names are compared ordinally, so a result that differs only in case still counts
                // as a change and is written back.
                if (!string.Equals(left, join.LeftTable, StringComparison.Ordinal) ||
                    !string.Equals(right, join.RightTable, StringComparison.Ordinal))
                {
                    changed = true;
                    joins.Add(join with { LeftTable = left, RightTable = right });
                }
                else
                {
                    joins.Add(join);
                }
            }

            // The original source object is returned when no join changed, so untouched sources
            // keep their identity.
            return changed ? (state with { Joins = joins }) : source;
        })];
        return resolved;
    }

    private static string Canonicalize(
        string name,
        string sourceArtifactsPath,
        IReadOnlyDictionary<string, TestbedTableState> tablesByName,
        EtlEdgeTableResolver<string> shared,
        ILookup<string, TableSegments> tablesByLeaf)
    {
        // A null, empty or already-exact key is returned untouched, so nothing else in the ladder
        // runs for it.
        if (string.IsNullOrEmpty(name) || tablesByName.ContainsKey(name))
        {
            return name;
        }

        // Shared exact → single-suffix ladder (same as mart-COPY and upstream-key targets).
        var viaShared = shared.Resolve(name);
        if (viaShared is not null)
        {
            return viaShared;
        }

        // Owner tiebreak: no fleet identity inside an ETL join. SQL Server's oltp_build_*
        // procedures state predominantly 2-part names (OLTP_hybrid.tbl3) that must snap onto
        // the 7-part key their harness scripts create (SNOWFLAKE_SAMPLE_DATABASE.
        // OLTP_hybrid.tbl3) — the same ladder COPY INTO's target uses, qualifiers and all.
        var stated = IdentifierNormalizer.SplitQualifiedName(name);
        // A name that splits into no segments has no leaf to look up, so it is kept as stated.
        if (stated.Count == 0)
        {
            return name;
        }

        // Candidates are sorted ordinally so the single-candidate pick and the tie list come out
        // the same on every run, whatever order the lookup yields.
        var ownerFiltered = tablesByLeaf[stated[stated.Count - 1]]
            .Where(table => stated.Count == 1 || StatedSegmentsAgree(stated, table.Segments))
            .Select(table => table.Object)
            .OrderBy(table => table, StringComparer.Ordinal)
            .ToList();
        // A bare one-segment name never takes this shortcut: with no qualifier to confirm it, it
        // is settled only by the shared ladder or the owner tiebreak.
        if (ownerFiltered.Count == 1 && stated.Count > 1)
        {
            // Single qualifier-matching candidate — unambiguous.
            return ownerFiltered[0];
        }

        // One bare candidate, or none at all, leaves the name verbatim; without an artifacts path
        // there is no owner to break a tie.
        if (ownerFiltered.Count < 2 || string.IsNullOrEmpty(sourceArtifactsPath))
        {
            return name;
        }

        var owner = TestbedTableState.NormalizeOwnerArtifactsPath(sourceArtifactsPath);
        var tied = ownerFiltered
            .Where(candidate =>
            {
                var owners = tablesByName[candidate].EtlOwnerArtifactsPaths;
                return owners is not null && owners.Contains(owner, StringComparer.Ordinal);
            })
            .ToList();
        // The owner tiebreak wins only when exactly one candidate lists this source's normalized
        // artifacts path; two or more owners leave the name unresolved.
        return tied.Count == 1 ? tied[0] : name;
    }

    // The stated segments' trailing segments must agree with the candidate's — a raw
    // two-part name matches an existing db.schema.leaf candidate only where its schema is
    // the final qualifier (the same rule as the exact ladder), so a different schema that
    // merely shares the leaf cannot win the owner tiebreak on bare uniqueness.
    private static bool StatedSegmentsAgree(
        IReadOnlyList<string> stated, IReadOnlyList<string> table)
    {
        if (stated.Count > table.Count)
        {
            return false;
        }

        // Stated segments line up against the candidate's trailing segments; a 2-part name against
        // a 3-part key starts at offset 1, skipping the database segment.
        var offset = table.Count - stated.Count;
        for (var index = 0; index < stated.Count; index++)
        {
            // `$$SF_DATABASE_NAME$$`/`$$SF_SCHEMA_NAME$$` are translation markers the parser
            // scraped from ported SQL Server routines; they expand at load time, so they
            // match anything — a literal `$$…$$` table never occurs and there is no wildcard
            // in real DDL.
            if (stated[index].StartsWith("$$", StringComparison.Ordinal))
            {
                continue;
            }

            // Segments are compared case-insensitively, so OLTP_hybrid.tbl3 agrees with
            // oltp_hybrid.TBL3 and still returns the candidate's own casing.
            if (!string.Equals(stated[index], table[offset + index], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// A table split into its case-preserved name and its case-preserved qualifier segments
    /// (db.schema.leaf): the normalized leaf keys the base match, and the qualifiers decide
    /// between an unstated PostgreSQL-origin endpoint and a stated SQL Server endpoint whose
    /// trailing segment merely shares the leaf.
    /// </summary>
    private readonly record struct TableSegments(string Object, IReadOnlyList<string> Segments);
}
