/*
 * Moves SSIS table references that come from the ETL process caller off the package unit and onto
 * the DTSX part that issued them. Plan keeps only the SSIS units that have parts. It indexes every
 * SsisTable unit in a TableIndex and the package units in an OwnerIndex. For each qualifying
 * reference it finds the owning unit, then the part, then one resolved table, and AddEdge edits
 * that part's dependency list in place. Plan records a Signature of each unit before the loop and
 * returns only the units whose signature changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Rebinds accepted SSIS object references to their DTSX parts.
///
/// A control-flow task's table references are attributed to "ETL PROCESS" and land on the package
/// unit, so the dependency lives on the unit rather than on the Parts node.
/// This pass moves exactly those references.
///
/// The owning part is recovered from the CallerCodeUnitFullName virtual path (the text after its
/// first dot), which is nested when control-flow tasks sit inside loops or sequence containers.
///
/// The target node is a single matched non-missing catalog object only. Missing stubs with the same
/// schema and name are replaced on the part. Unresolved rows remain only in the unit-level
/// dependency list.
/// </summary>
internal sealed class SsisPartDependencyRebinder
{
    private const string EtlProcessCaller = "ETL PROCESS";

    /// <summary>
    /// Returns the same unit instances it mutated, not copies. The result is empty when no unit
    /// qualifies or the reference list is empty.
    /// </summary>
    public IReadOnlyList<CodeUnit> Plan(IReadOnlyList<CodeUnit> units, IReadOnlyList<SsisObjectReferenceRow> references)
    {
        // A unit qualifies only if both its Kind and its Source.Platform are SSIS, its Id is not
        // blank, and it has at least one part.
        var ssisUnits = units.Where(unit => unit.Kind == CodeUnitKind.Ssis && unit.Source?.Platform == SourcePlatform.Ssis)
            .Where(unit => !string.IsNullOrWhiteSpace(unit.Id) && unit.Parts is { Count: > 0 }).ToList();

        if (ssisUnits.Count == 0 || references.Count == 0)
        {
            return [];
        }

        // Built from all units rather than ssisUnits, because table units have kind SsisTable and
        // the filter above drops them.
        var index = new TableIndex(units);
        var owners = new OwnerIndex(ssisUnits);
        // Reference equality gives each unit object its own snapshot even when two units compare
        // equal by value.
        var before = ssisUnits.ToDictionary(unit => unit, Signature, ReferenceEqualityComparer.Instance);

        foreach (var reference in references)
        {
            // References from any other caller, and those with no relation type, stay only on the
            // unit.
            if (!string.Equals(reference.CallerCodeUnit, EtlProcessCaller, StringComparison.OrdinalIgnoreCase) ||
                string.IsNullOrWhiteSpace(reference.RelationType))
            {
                continue;
            }

            var partPath = PartPath(reference.CallerCodeUnitFullName);
            if (partPath is null)
            {
                continue;
            }

            var owner = owners.Owner(reference.FileName, partPath);
            if (owner is null)
            {
                continue;
            }

            var part = BestPart(owner, partPath);
            if (part is null)
            {
                continue;
            }

            // Resolve yields null for zero or several matches, so an ambiguous reference is never
            // attached to a part.
            var target = index.Resolve(reference);
            if (target?.Id is null)
            {
                continue;
            }

            // Trimming lets "Read " and "Read" merge under the ordinal comparison in AddEdge.
            AddEdge(part, target, reference, reference.RelationType.Trim(), index);
        }

        // A reference that re-adds an edge already present with the same relation type leaves the
        // signature unchanged, so its unit is not returned.
        return ssisUnits.Where(unit => !string.Equals(before[unit], Signature(unit), StringComparison.Ordinal)).ToList();
    }

    /// <summary>
    /// Drops missing stubs that stand for the same table, then adds a new edge or merges into an
    /// existing one with the same Id.
    /// </summary>
    private void AddEdge(Parts part, CodeUnit target, SsisObjectReferenceRow reference, string relationType,
        TableIndex tables)
    {
        // Creates the containers lazily, so a part with no dependencies can receive its first
        // edge.
        part.Dependencies ??= new Dependencies();
        part.Dependencies.DependsOn ??= [];
        var platform = target.Source?.Platform;
        var targetDatabase = Canonical(target.Source?.Database, platform);
        var referenceDatabase = Canonical(reference.ReferencedElementDatabase, platform);
        // Example: target DB1.dbo.T and reference database DB2. Stubs for dbo/T with no database,
        // with DB1 or with DB2 are replaced, but a stub with DB3 is kept.
        var replaced = tables.Stubs(platform, Canonical(target.Source?.Schema, platform), Canonical(target.Source?.Name, platform))
            .Where(stub => stub.Database is null || SameDatabase(stub.Database, targetDatabase) || SameDatabase(stub.Database, referenceDatabase))
            .Select(stub => stub.Id).ToHashSet(StringComparer.Ordinal);

        if (replaced.Count > 0)
        {
            // Entries with a null Id are always kept. The list is rebuilt rather than edited in
            // place.
            part.Dependencies.DependsOn = part.Dependencies.DependsOn
                .Where(dependency => dependency.Id is null || !replaced.Contains(dependency.Id)).ToList();
        }

        // Matching by Id means several references to one table collapse into a single edge with
        // merged relation types.
        var existing = part.Dependencies.DependsOn.FirstOrDefault(dependency => dependency.Id == target.Id);
        if (existing is null)
        {
            part.Dependencies.DependsOn.Add(new Dependency { Id = target.Id, IsMissing = false, RelationTypes = [relationType] });
            return;
        }

        // A prior entry for this Id may have been marked missing; it is now a resolved catalog
        // object.
        existing.IsMissing = false;
        existing.RelationTypes ??= [];
        if (!existing.RelationTypes.Contains(relationType, StringComparer.Ordinal))
        {
            existing.RelationTypes.Add(relationType);
        }
    }

    /// <summary>
    /// A null canonical database never matches, so an unknown target or reference database cannot
    /// select a stub that names a database.
    /// </summary>
    private static bool SameDatabase(string stubDatabase, string? other) =>
        other is not null && string.Equals(stubDatabase, other, StringComparison.Ordinal);

    /// <summary>
    /// Picks the longest part name that equals the path or is a prefix ending at a backslash. For
    /// example, with parts "Loop" and "Loop\Task" and path "Loop\Task\Inner", "Loop\Task" (length
    /// 9) beats "Loop" (4). Two different parts tied at the best length give null. A longer match
    /// clears an earlier tie.
    /// </summary>
    private static Parts? BestPart(CodeUnit unit, string partPath)
    {
        Parts? best = null;
        var bestLength = -1;
        var ambiguous = false;

        foreach (var part in unit.Parts ?? [])
        {
            if (string.IsNullOrEmpty(part.Name) || !IsBoundaryPrefix(part.Name, partPath))
            {
                continue;
            }

            if (part.Name.Length > bestLength)
            {
                best = part;
                bestLength = part.Name.Length;
                ambiguous = false;
            }
            else if (part.Name.Length == bestLength && !ReferenceEquals(best, part))
            {
                ambiguous = true;
            }
        }

        return ambiguous ? null : best;
    }

    /// <summary>
    /// The backslash boundary keeps a part named "Load" from matching the path "Loader".
    /// </summary>
    private static bool IsBoundaryPrefix(string partName, string partPath) =>
        partPath.Equals(partName, StringComparison.OrdinalIgnoreCase) ||
        partPath.StartsWith(partName + "\\", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Example: "Package.Loop\Task" gives "Loop\Task". A name with no dot, or with the dot as its
    /// last character, gives null.
    /// </summary>
    private static string? PartPath(string? callerFullName)
    {
        if (string.IsNullOrWhiteSpace(callerFullName))
        {
            return null;
        }

        var separator = callerFullName.IndexOf('.');
        return separator < 0 || separator == callerFullName.Length - 1 ? null : callerFullName[(separator + 1)..];
    }

    private static string? Canonical(string? value, SourcePlatform? platform)
    {
        var canonical = CodeUnitSourceIdentity.Canonical(value, platform);
        // "N/A" after canonicalization counts as absent, the same as null.
        return canonical is null || canonical.Equals("N/A", StringComparison.OrdinalIgnoreCase)
            ? null
            : canonical;
    }

    /// <summary>
    /// Tests the raw value, so callers can spot a value that was given but did not canonicalize,
    /// and skip that row instead of treating it as unqualified.
    /// </summary>
    private static bool IsSpecified(string? value) =>
        !string.IsNullOrWhiteSpace(value) && !value.Trim().Equals("N/A", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The separator character keeps ("a","bc") and ("ab","c") distinct. Null components join as
    /// empty text.
    /// </summary>
    private static string Key(params string?[] parts) => string.Join("\u001F", parts);

    /// <summary>
    /// Serializes part Ids, dependency Ids, missing flags and relation types. Relation types are
    /// sorted ordinally, so their order does not count, but a change in dependency order does.
    /// </summary>
    private static string Signature(CodeUnit unit)
    {
        var builder = new System.Text.StringBuilder();
        foreach (var part in unit.Parts ?? [])
        {
            builder.Append(part.Id).Append('=');
            foreach (var dependency in part.Dependencies?.DependsOn ?? [])
            {
                builder.Append(dependency.Id).Append(':').Append(dependency.IsMissing).Append(':');
                if (dependency.RelationTypes is not null)
                {
                    foreach (var type in dependency.RelationTypes.OrderBy(type => type, StringComparer.Ordinal))
                    {
                        builder.Append(type).Append(',');
                    }
                }

                builder.Append(';');
            }

            builder.Append('|');
        }

        return builder.ToString();
    }

    /// <summary>
    /// Indexes non-missing SsisTable units by platform, both by database.schema.name and by
    /// schema.name, and keeps missing stubs apart for AddEdge to replace.
    /// </summary>
    private sealed class TableIndex
    {
        /// <summary>
        /// Holds only platforms of non-missing tables that have a name. Resolve canonicalizes the
        /// reference once per platform in this set.
        /// </summary>
        private readonly HashSet<SourcePlatform?> platforms = [];
        /// <summary>
        /// Databases that some real table lives in; Resolve skips the bare-name lookup for a
        /// reference naming one of them.
        /// </summary>
        private readonly HashSet<(SourcePlatform? Platform, string Database)> knownDatabases = [];
        private readonly Dictionary<(SourcePlatform? Platform, string Key), List<CodeUnit>> byFullName = [];
        private readonly Dictionary<(SourcePlatform? Platform, string Key), List<CodeUnit>> bySchemaAndName = [];
        private readonly Dictionary<(SourcePlatform? Platform, string Key), List<(string Id, string? Database)>> stubsBySchemaAndName = [];

        public TableIndex(IReadOnlyList<CodeUnit> units)
        {
            foreach (var unit in units)
            {
                if (unit.Kind != CodeUnitKind.SsisTable || unit.Id is null)
                {
                    continue;
                }

                var platform = unit.Source?.Platform;
                var database = Canonical(unit.Source?.Database, platform);
                var schema = Canonical(unit.Source?.Schema, platform);
                var name = Canonical(unit.Source?.Name, platform);
                // A table whose database or schema was given but does not canonicalize is left out
                // of every index.
                if ((IsSpecified(unit.Source?.Database) && database is null)
                    || (IsSpecified(unit.Source?.Schema) && schema is null))
                {
                    continue;
                }

                // Missing stubs are never resolve targets; they are stored only so AddEdge can
                // remove them.
                if (unit.IsMissing == true)
                {
                    if (name is not null)
                    {
                        Bucket(stubsBySchemaAndName, (platform, Key(schema, name))).Add((unit.Id, database));
                    }

                    continue;
                }

                if (database is not null)
                {
                    knownDatabases.Add((platform, database));
                }

                if (name is not null)
                {
                    platforms.Add(platform);
                    Bucket(bySchemaAndName, (platform, Key(schema, name))).Add(unit);
                    if (database is not null && schema is not null)
                    {
                        Bucket(byFullName, (platform, Key(database, schema, name))).Add(unit);
                    }
                }
            }
        }

        /// <summary>
        /// Example: with tables DB1.dbo.T and DB2.dbo.T, a reference to DB1.dbo.T hits the exact
        /// index and skips the bare lookup because DB1 is known, giving one match. A reference to
        /// X.dbo.T, with X unknown, finds both through schema and name, and returns null.
        /// </summary>
        public CodeUnit? Resolve(SsisObjectReferenceRow reference)
        {
            var candidates = new List<CodeUnit>();
            var bareNameCandidates = new List<CodeUnit>();
            foreach (var platform in platforms)
            {
                var database = Canonical(reference.ReferencedElementDatabase, platform);
                var schema = Canonical(reference.ReferencedElementSchema, platform);
                var name = Canonical(reference.ReferencedElementName, platform);
                if (name is null
                    || (IsSpecified(reference.ReferencedElementDatabase) && database is null)
                    || (IsSpecified(reference.ReferencedElementSchema) && schema is null))
                {
                    continue;
                }

                if (database is not null && schema is not null
                    && byFullName.TryGetValue((platform, Key(database, schema, name)), out var exact))
                {
                    candidates.AddRange(exact);
                }

                // The bare schema-and-name fallback runs only when the reference has no database
                // or names a database no real table uses.
                if ((database is null || !knownDatabases.Contains((platform, database)))
                    && bySchemaAndName.TryGetValue((platform, Key(schema, name)), out var loose))
                {
                    bareNameCandidates.AddRange(loose);
                }
            }

            var matches = candidates.Concat(bareNameCandidates).ToList();
            // Counted across all platforms, so the same table found under two platforms is
            // ambiguous.
            return matches.Count == 1 ? matches[0] : null;
        }

        public IReadOnlyList<(string Id, string? Database)> Stubs(SourcePlatform? platform, string? schema, string? name) =>
            stubsBySchemaAndName.GetValueOrDefault((platform, Key(schema, name))) ?? [];

        /// <summary>
        /// Gets the list stored under the key, creating and storing an empty one first if there is
        /// none.
        /// </summary>
        private static List<T> Bucket<T>(Dictionary<(SourcePlatform? Platform, string Key), List<T>> index,
            (SourcePlatform? Platform, string Key) key)
        {
            if (!index.TryGetValue(key, out var bucket))
            {
                bucket = [];
                index[key] = bucket;
            }

            return bucket;
        }
    }

    /// <summary>
    /// Finds the package unit for a reference, first by file name matched against every trailing
    /// suffix of each unit's source path, then by part path.
    /// </summary>
    private sealed class OwnerIndex
    {
        private readonly IReadOnlyList<CodeUnit> ssisUnits;
        /// <summary>
        /// For example, "C:\proj\A.dtsx" normalizes to "C:/proj/A.dtsx" and is stored under that,
        /// "proj/A.dtsx" and "A.dtsx".
        /// </summary>
        private readonly Dictionary<string, List<CodeUnit>> bySourcePathSuffix = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Caches the fallback result per part path, including null, so the scan over units runs
        /// once per distinct path.
        /// </summary>
        private readonly Dictionary<string, CodeUnit?> byPartPath = new(StringComparer.OrdinalIgnoreCase);

        public OwnerIndex(IReadOnlyList<CodeUnit> ssisUnits)
        {
            this.ssisUnits = ssisUnits;
            foreach (var unit in ssisUnits)
            {
                var sourcePath = unit.Files?.Source?.Path;
                if (string.IsNullOrWhiteSpace(sourcePath))
                {
                    continue;
                }

                var normalized = NormalizePath(sourcePath);
                var start = 0;
                while (true)
                {
                    var suffix = normalized[start..];
                    if (!bySourcePathSuffix.TryGetValue(suffix, out var owners))
                    {
                        owners = [];
                        bySourcePathSuffix[suffix] = owners;
                    }

                    owners.Add(unit);
                    var slash = normalized.IndexOf('/', start);
                    if (slash < 0)
                    {
                        break;
                    }

                    start = slash + 1;
                }
            }
        }

        public CodeUnit? Owner(string? referenceFileName, string partPath)
        {
            // A matched file name decides the owner, even when it is ambiguous: several owners
            // give null with no fallback to the part path.
            if (!string.IsNullOrWhiteSpace(referenceFileName) &&
                bySourcePathSuffix.TryGetValue(NormalizePath(referenceFileName), out var owners))
            {
                return owners.Count == 1 ? owners[0] : null;
            }

            if (!byPartPath.TryGetValue(partPath, out var owner))
            {
                // Two results are enough to tell a unique owner from an ambiguous one. Units whose
                // best part is tied count as non-matching.
                var matches = ssisUnits.Where(unit => BestPart(unit, partPath) is not null).Take(2).ToList();
                owner = matches.Count == 1 ? matches[0] : null;
                byPartPath[partPath] = owner;
            }

            return owner;
        }

        /// <summary>
        /// Backslashes become slashes and slashes at either end are removed, so leading separators
        /// do not stop a suffix match.
        /// </summary>
        private static string NormalizePath(string path) => path.Replace('\\', '/').Trim('/');
    }
}
