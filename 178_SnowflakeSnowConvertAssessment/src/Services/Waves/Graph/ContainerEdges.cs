using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph;

/// <summary>
/// Emits Contains edges by name containment: a database holds the schemas whose
/// target database (or source database) matches it, and a schema holds the
/// declared units whose target schema (or source schema) matches it, qualified
/// by the unit's own database when it is recorded.
/// </summary>
internal static class ContainerEdges
{
    public static IEnumerable<(string From, string To)> Build(IReadOnlyCollection<CodeUnit> units)
    {
        // Units without an id or marked missing are excluded before any lookup, so they never
        // appear at either end of an edge.
        var uz = units.Where(
            unit => !string.IsNullOrEmpty(unit.Id) && unit.IsMissing != true).ToList();

        // Only a database name held by exactly one unit is used for placement.
        var dbByName = uz
            .Where(unit => TypeOf(unit) == ObjectType.Database)
            .GroupBy(unit => WaveIdentifiers.Resolve(unit.Target?.Name, unit.Source?.Name))
            .Where(group => group.Key.Length > 0 && group.Count() == 1)
            .ToDictionary(group => group.Key, group => group.Single().Id, StringComparer.Ordinal);

        var schemas = uz
            .Where(unit => TypeOf(unit) == ObjectType.Schema)
            .Select(unit => (Unit: unit,
                             Database: WaveIdentifiers.Resolve(unit.Target?.Database, unit.Source?.Database),
                             Name: WaveIdentifiers.Resolve(unit.Target?.Name, unit.Source?.Name)))
            .Where(schema => schema.Name.Length > 0)
            .ToList();
        // Keys pair database and name; a pair held by more than one schema is dropped so no unit
        // is attached to an ambiguous owner.
        var schemaByKey = schemas
            .GroupBy(schema => (schema.Database, schema.Name))
            .Where(group => group.Count() == 1)
            .ToDictionary(group => group.Key, group => group.Single().Unit.Id);
        // Keeps every id per name, duplicates included, so the fallback can tell a unique name
        // from a shared one.
        var schemasByName = schemas
            .GroupBy(schema => schema.Name, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.Select(schema => schema.Unit.Id).ToList(), StringComparer.Ordinal);

        foreach (var schema in schemas)
        {
            if (schema.Database.Length == 0)
            {
                continue;
            }
            // A database name shared by several units, or absent from the inventory, leaves the
            // schema unlinked rather than guessing.
            if (!dbByName.TryGetValue(schema.Database, out var db))
            {
                continue;
            }
            yield return (schema.Unit.Id, db);
        }

        // Every declared unit other than a database or schema belongs to the
        // schema it is declared under, when that schema can be resolved.
        foreach (var unit in uz.Where(unit => unit.Kind == CodeUnitKind.Declaration
                                              && TypeOf(unit) is not (ObjectType.Database or ObjectType.Schema)))
        {
            var schema = WaveIdentifiers.Resolve(unit.Target?.Schema, unit.Source?.Schema);
            if (schema.Length == 0)
            {
                continue;
            }
            var database = WaveIdentifiers.Resolve(unit.Target?.Database, unit.Source?.Database);
            // A null result means no single schema could be chosen, and the unit gets no edge.
            var schemaId = SchemaId(database, schema);
            if (schemaId != null)
            {
                yield return (unit.Id, schemaId);
            }
        }

        string SchemaId(string database, string schema)
        {
            if (schemaByKey.TryGetValue((database, schema), out var id))
            {
                return id;
            }

            // A schema recorded without a database is taken for the unit's
            // database; with no database on the unit, the schema name must be
            // held by exactly one schema.
            if (database.Length > 0)
            {
                // A schema recorded with no database is looked up under the empty-string database
                // key, so it serves any unit whose database has no exact match.
                return schemaByKey.GetValueOrDefault((string.Empty, schema));
            }

            return schemasByName.TryGetValue(schema, out var owners) && owners.Count == 1
                ? owners[0]
                : null;
        }
    }

    /// <summary>
    /// Target type wins over source type; a unit with neither is never a database or schema, so it
    /// is placed as an ordinary object.
    /// </summary>
    private static ObjectType? TypeOf(CodeUnit unit) => unit.Target?.ObjectType ?? unit.Source?.ObjectType;
}
