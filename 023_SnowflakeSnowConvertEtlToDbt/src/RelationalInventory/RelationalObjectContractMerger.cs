/*
 * Merges relational objects into one contract holding one object per ordinal id. Each input is
 * first validated alone. Objects that share an id are then checked for conflicting physical
 * definitions and combined: usages are joined by id, projected columns are deduplicated by name
 * ignoring case, and identity and query are picked by a fixed sort key, so the input order does
 * not change the result. The merged contract is sorted by id and validated again before it is
 * returned.
 */
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

public static class RelationalObjectContractMerger {
    public static RelationalObjectContract MergeObjects(IEnumerable<RelationalObject> objects) {
        var sourceObjects = objects.ToList();
        foreach (var relationalObject in sourceObjects) {
            // Wrapping each object in its own one-element contract makes every input pass
            // validation alone, before grouping combines it with others.
            RelationalObjectContractValidator.Validate(
                RelationalObjectContract.Create([relationalObject]));
        }

        var merged = RelationalObjectContract.Create(
            [.. sourceObjects
                .GroupBy(relationalObject => relationalObject.Id, StringComparer.Ordinal)
                .Select(MergeObjectGroup)
                .OrderBy(relationalObject => relationalObject.Id, StringComparer.Ordinal)]);
        RelationalObjectContractValidator.Validate(merged);
        return merged;
    }

    private static RelationalObject MergeObjectGroup(IGrouping<string, RelationalObject> objectGroup) {
        var group = objectGroup.ToList();
        // GroupBy never yields an empty group, so group[0] exists, and each other member is
        // checked only against this first one.
        var first = group[0];
        foreach (var incoming in group.Skip(1))
            EnsureCompatible(first, incoming);

        // Usages from all members are regrouped by id. Equal duplicates collapse into one, and
        // differing ones throw in MergeUsageGroup.
        var usages = group
            .SelectMany(relationalObject => relationalObject.Usages)
            .GroupBy(usage => usage.Id, StringComparer.Ordinal)
            .Select(MergeUsageGroup)
            .OrderBy(usage => usage.Id, StringComparer.Ordinal)
            .ToList();
        // Columns whose names differ only in case count as one, and the variant with the smallest
        // ordinal ColumnSortKey wins. For example, 'ID' int beats 'id' bigint because 'I' sorts
        // before 'i'.
        var projectedColumns = group
            .SelectMany(relationalObject => relationalObject.ProjectedColumns)
            .GroupBy(column => column.Name, StringComparer.OrdinalIgnoreCase)
            .Select(group => group
                .OrderBy(ColumnSortKey, StringComparer.Ordinal)
                .First())
            .OrderBy(column => column.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();
        // EnsureCompatible already required the identities to be equal ignoring case, so this only
        // picks a spelling: the one with the smallest ordinal key, or null when no member has an
        // identity.
        var identity = group
            .Select(relationalObject => relationalObject.Identity)
            .Where(identity => identity is not null)
            .OrderBy(IdentitySortKey, StringComparer.Ordinal)
            .FirstOrDefault();
        var query = group
            .Select(relationalObject => relationalObject.Query)
            .Where(queryDescriptor => queryDescriptor is not null)
            .OrderBy(QuerySortKey, StringComparer.Ordinal)
            .FirstOrDefault();

        // Every property not set here, such as Kind or UnresolvedReason, comes from the group's
        // first object. The ingestion-source flag is true if any member sets it.
        return first with {
            Identity = identity,
            Query = query,
            ProjectedColumns = projectedColumns,
            Usages = usages,
            SqlServerIngestionSource = group.Any(relationalObject => relationalObject.SqlServerIngestionSource),
        };
    }

    private static RelationalObjectUsage MergeUsageGroup(IGrouping<string, RelationalObjectUsage> usageGroup) {
        var usages = usageGroup.ToList();
        var first = usages[0];
        // Duplicates are compared with the usage type's != operator, and only the first of equal
        // duplicates is kept.
        if (usages.Skip(1).Any(usage => usage != first))
            throw new ArgumentException(
                $"Relational usage '{first.Id}' has conflicting definitions.");
        return first;
    }

    private static void EnsureCompatible(
        RelationalObject existing,
        RelationalObject incoming) {
        // Kind, resolution state, schema authority and unresolved reason must match exactly, while
        // identity and query are compared through the helpers below.
        if (existing.Kind != incoming.Kind ||
            existing.ResolutionState != incoming.ResolutionState ||
            existing.ProjectedSchemaIsAuthoritative !=
                incoming.ProjectedSchemaIsAuthoritative ||
            !IdentitiesEqual(existing.Identity, incoming.Identity) ||
            !QueriesEqual(existing.Query, incoming.Query) ||
            !string.Equals(
                existing.UnresolvedReason,
                incoming.UnresolvedReason,
                StringComparison.Ordinal))
            throw new ArgumentException(
                $"Relational object '{incoming.Id}' has conflicting physical definitions.");
    }

    private static bool IdentitiesEqual(
        RelationalObjectIdentity? existing,
        RelationalObjectIdentity? incoming) {
        if (existing is null || incoming is null)
            return existing is null && incoming is null;
        return existing.Server.Kind == incoming.Server.Kind &&
            StringEquals(existing.Server.Value, incoming.Server.Value) &&
            StringEquals(existing.Database, incoming.Database) &&
            StringEquals(existing.Schema, incoming.Schema) &&
            StringEquals(existing.Table, incoming.Table);
    }

    private static bool QueriesEqual(
        RelationalQueryDescriptor? existing,
        RelationalQueryDescriptor? incoming) {
        if (existing is null || incoming is null)
            return existing is null && incoming is null;
        // Server kind must match exactly and names match ignoring case. Query text must match
        // ordinally after normalization. Parameter names are compared as ordinally sorted lists,
        // so their order does not matter but casing and duplicates do.
        return existing.Server.Kind == incoming.Server.Kind &&
            StringEquals(existing.Server.Value, incoming.Server.Value) &&
            StringEquals(existing.Database, incoming.Database) &&
            StringEquals(existing.Dialect, incoming.Dialect) &&
            string.Equals(
                RelationalObjectIdentityFactory.NormalizeQueryText(existing.SourceExpression),
                RelationalObjectIdentityFactory.NormalizeQueryText(incoming.SourceExpression),
                StringComparison.Ordinal) &&
            existing.ParameterNames
                .OrderBy(parameter => parameter, StringComparer.Ordinal)
                .SequenceEqual(
                    incoming.ParameterNames.OrderBy(parameter => parameter, StringComparer.Ordinal),
                    StringComparer.Ordinal);
    }

    private static bool StringEquals(string? existing, string? incoming) =>
        string.Equals(existing, incoming, StringComparison.OrdinalIgnoreCase);

    private static string IdentitySortKey(RelationalObjectIdentity? identity) {
        if (identity is null)
            return string.Empty;
        // The NUL separator keeps the fields apart, so server 'ab' with database 'c' does not give
        // the same key as 'a' with 'bc'.
        return string.Join(
            '\0',
            [identity.Server.Value, identity.Database, identity.Schema, identity.Table]);
    }

    /// <summary>
    /// string.Join writes null parts as empty and formats non-string parts with ToString, so the
    /// key covers every column attribute.
    /// </summary>
    private static string ColumnSortKey(RelationalObjectProjectedColumn column) =>
        string.Join(
            '\0',
            [
                column.Name,
                column.SourceDataType,
                column.Length,
                column.Precision,
                column.Scale,
                column.Nullable,
            ]);

    /// <summary>
    /// Uses the same normalized text and sorted parameters as QueriesEqual, so queries that are
    /// equal there differ here only by letter case in server, database or dialect.
    /// </summary>
    private static string QuerySortKey(RelationalQueryDescriptor? query) {
        if (query is null)
            return string.Empty;
        return string.Join(
            '\0',
            query.Server.Value,
            query.Database,
            query.Dialect,
            RelationalObjectIdentityFactory.NormalizeQueryText(query.SourceExpression),
            string.Join('\0', query.ParameterNames.OrderBy(parameter => parameter, StringComparer.Ordinal)));
    }
}
