using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Waves;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Extensions;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Builds the Empty Schemas list: schema code units that no other in-scope object in the export lands in.
/// A schema referenced only by out-of-scope objects also counts as empty.
/// </summary>
internal static class EmptySchemasBuilder
{
    public static WavesEmptySchemas Build(System.Collections.Generic.IReadOnlyList<CodeUnit> codeUnits)
    {
        // Only schema rows can be listed as empty, so keep just those.
        var schemas = codeUnits
            .Where(cu =>
                !string.IsNullOrEmpty(cu.Id)
                && IsSchema(cu)
                && cu.IsMissing != true
            )
            .ToList();

        // With no live schema rows there is nothing to list, so the scan of the other rows is
        // skipped.
        if (schemas.Count == 0)
        {
            return new WavesEmptySchemas();
        }

        // Collect the (database, schema) pairs that non-schema objects land in. A row without a database
        // counts for a schema of that name in any database. Rows with an empty schema name, missing rows
        // and out-of-scope rows are skipped.
        var targeted = new HashSet<(string Db, string Name)>();
        var targetedInAnyDatabase = new HashSet<string>(StringComparer.Ordinal);
        foreach (var row in codeUnits)
        {
            // Schema rows do not place objects in a schema, so only non-schema, present and
            // in-scope rows make a schema non-empty.
            if (IsSchema(row) || row.IsMissing == true || row.IsOutOfScope())
            {
                continue;
            }

            var name = Resolve(row.Target?.Schema, row.Source?.Schema);
            if (name.Length == 0)
            {
                continue;
            }

            var db = Resolve(row.Target?.Database, row.Source?.Database);
            if (db.Length == 0)
            {
                // A row without a database would match this schema name in any database, so it
                // rules out every schema of that name.
                targetedInAnyDatabase.Add(name);
                continue;
            }

            targeted.Add((db, name));
        }

        // A schema without a database is matched by name alone. It counts as non-empty when any
        // database holds an object in a schema of that name.
        var targetedAnywhere = targeted.Select(t => t.Name).ToHashSet(StringComparer.Ordinal);

        var entries = schemas
            .Where(s =>
            {
                var name = Resolve(s.Target?.Name, s.Source?.Name);
                if (name.Length == 0)
                {
                    // A schema whose name cannot be resolved is never listed.
                    return false;
                }

                if (targetedInAnyDatabase.Contains(name))
                {
                    return false;
                }

                var db = Resolve(s.Target?.Database, s.Source?.Database);
                return db.Length != 0
                    ? !targeted.Contains((db, name))
                    : !targetedAnywhere.Contains(name);
            })
            .OrderBy(s => s.Id, System.StringComparer.Ordinal)
            .Select(s =>
            {
                // The Id filter applied earlier makes this throw unreachable for the rows kept
                // here.
                var id = s.Id ?? throw new InvalidOperationException("Schema code unit has no Id.");
                // The display name prefers the source canonical name, then the target name, then
                // the Id.
                return new WaveEmptySchema { Id = id, CanonicalName = s.Source?.CanonicalName ?? s.Target?.Name ?? id };
            })
            .ToList();

        return new WavesEmptySchemas
        {
            TotalCount = entries.Count,
            CodeUnits = entries,
        };
    }

    private static bool IsSchema(CodeUnit cu) =>
        (cu.Target?.ObjectType ?? cu.Source?.ObjectType) == ObjectType.Schema;

    /// <summary>
    /// Prefer the target-side value; fall back to the source side when the target value is
    /// empty or missing. Returns an empty string when both sides are empty.
    /// </summary>
    private static string Resolve(string preferred, string fallback) => WaveIdentifiers.Resolve(preferred, fallback);
}
