/*
 * Maps T-SQL system catalog routes such as SYS.TABLES, SYS.VIEWS, SYS.PROCEDURES and
 * SYS.SYSCONSTRAINTS to the name columns that stand in for object_id and parent_object_id when
 * those catalogs are rewritten. TryResolveColumn is the entry point. It tries the object_id and
 * parent_object_id lowerings first, and uses the supplied ISystemCatalogMapper for other columns.
 * The object_id lowering has two paths. A decorated identity comparison yields only the name
 * column. An equality against a one-argument OBJECT_ID call yields as many trailing name columns
 * as that argument has emitted parts.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Runtime.InteropServices;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

public static class TSqlSystemObjectKindColumns
{
    /// <summary>
    /// Matched in TryResolveColumn without identifier delimiters and case-insensitively.
    /// </summary>
    public const string ParentObjectIdColumn = "parent_object_id";

    /// <summary>
    /// Ordered from the widest part to the narrowest, so the last entry is the name column, the one
    /// before it is the schema, and a suffix of length n matches an n-part object name.
    /// </summary>
    private static readonly System.Collections.Immutable.ImmutableArray<string> TableNameColumns = ImmutableCollectionsMarshal.AsImmutableArray(new[]
    {
        "TABLE_CATALOG",
        "TABLE_SCHEMA",
        "TABLE_NAME"
    });

    /// <summary>
    /// Catalogs whose object_id has a static lowering. Keys compare case-insensitively, so
    /// "sys.tables" also matches.
    /// </summary>
    private static readonly System.Collections.Immutable.ImmutableDictionary<string, System.Collections.Immutable.ImmutableArray<string>> ObjectIdColumnsByRoute =
        System.Collections.Immutable.ImmutableDictionary.CreateRange(System.StringComparer.OrdinalIgnoreCase,
        [
            System.Collections.Generic.KeyValuePair.Create("SYS.TABLES", TableNameColumns),
            System.Collections.Generic.KeyValuePair.Create("SYS.VIEWS", TableNameColumns)
        ]);

    private static readonly System.Collections.Immutable.ImmutableArray<string> ProcedureNameColumns = ImmutableCollectionsMarshal.AsImmutableArray(new[]
    {
        "PROCEDURE_SCHEMA",
        "PROCEDURE_NAME"
    });

    /// <summary>
    /// Same as ObjectIdColumnsByRoute plus SYS.PROCEDURES. Procedures get schema and name columns
    /// for name matching but no object_id lowering, so HasStaticObjectIdLowering is false for them.
    /// </summary>
    private static readonly System.Collections.Immutable.ImmutableDictionary<string, System.Collections.Immutable.ImmutableArray<string>> NameMatchColumnsByRoute =
        ObjectIdColumnsByRoute.SetItem("SYS.PROCEDURES", ProcedureNameColumns);

    /// <summary>
    /// For each route, lists the catalogs whose object_id may be compared with it as an identity.
    /// SYS.VIEWS does not admit SYS.TABLES.
    /// </summary>
    private static readonly System.Collections.Immutable.ImmutableDictionary<string, System.Collections.Immutable.ImmutableHashSet<string>> IdentityComparandsByRoute =
        System.Collections.Immutable.ImmutableDictionary.CreateRange<string, System.Collections.Immutable.ImmutableHashSet<string>>(System.StringComparer.OrdinalIgnoreCase,
        [
            System.Collections.Generic.KeyValuePair.Create("SYS.TABLES",
                System.Collections.Immutable.ImmutableHashSet.Create(System.StringComparer.OrdinalIgnoreCase, ["SYS.TABLES", "SYS.COLUMNS", "SYS.ALL_COLUMNS"])),
            System.Collections.Generic.KeyValuePair.Create("SYS.VIEWS",
                System.Collections.Immutable.ImmutableHashSet.Create(System.StringComparer.OrdinalIgnoreCase, ["SYS.COLUMNS", "SYS.ALL_COLUMNS"]))
        ]);

    /// <summary>
    /// For SYS.SYSCONSTRAINTS, parent_object_id is lowered only when it is compared with an
    /// object_id from SYS.TABLES.
    /// </summary>
    private static readonly System.Collections.Immutable.ImmutableDictionary<string, System.Collections.Immutable.ImmutableHashSet<string>> ParentIdentityComparandsByRoute =
        System.Collections.Immutable.ImmutableDictionary.CreateRange(System.StringComparer.OrdinalIgnoreCase,
        [
            System.Collections.Generic.KeyValuePair.Create("SYS.SYSCONSTRAINTS",
                System.Collections.Immutable.ImmutableHashSet.Create(System.StringComparer.OrdinalIgnoreCase, "SYS.TABLES"))
        ]);

    /// <summary>
    /// Returns TABLE_SCHEMA when nameColumn is TABLE_NAME after stripping delimiters, e.g.
    /// "[table_name]". Any other column returns false and leaves schemaColumn empty.
    /// </summary>
    public static bool TryGetIdentitySchemaColumn(string nameColumn, out string schemaColumn)
    {
        schemaColumn = string.Empty;

        if (!TableNameColumns[^1].Equals(CommonUtils.StripIdentifierDelimiters(nameColumn), System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        schemaColumn = TableNameColumns[^2];
        return true;
    }

    /// <summary>
    /// A null or empty key returns false without a route lookup.
    /// </summary>
    public static bool IsKindReroute(string? catalogKey)
    {
        return !string.IsNullOrEmpty(catalogKey)
            && TSqlSystemObjectKindRoute.TryResolveByCatalogKey(catalogKey, out _);
    }

    public static bool TryResolveColumn(string catalogKey, string columnName, SqlExpr node, TSqlToSnowContext ctx, ISystemCatalogMapper mapper, out IReadOnlyList<string> targets)
    {
        targets = System.Array.Empty<string>();

        // An object_id column never reaches the mapper. If its lowering fails, false is returned
        // here.
        if (CommonUtils.StripIdentifierDelimiters(columnName).Equals("OBJECT_ID", System.StringComparison.OrdinalIgnoreCase))
        {
            return TryResolveObjectId(catalogKey, node, ctx, out targets);
        }

        // A parent_object_id column that cannot be lowered still falls through to the mapper
        // below.
        if (CommonUtils.StripIdentifierDelimiters(columnName).Equals(ParentObjectIdColumn, System.StringComparison.OrdinalIgnoreCase)
            && TryResolveParentObjectId(catalogKey, node, ctx, out targets))
        {
            return true;
        }

        return mapper.TryToMapColumn(catalogKey, columnName, out targets);
    }

    /// <summary>
    /// Yields the last two route columns, e.g. TABLE_SCHEMA and TABLE_NAME for SYS.VIEWS, or
    /// PROCEDURE_SCHEMA and PROCEDURE_NAME for SYS.PROCEDURES. Unknown or empty keys return false
    /// with empty outputs.
    /// </summary>
    public static bool TryGetObjectIdNameColumns(string catalogKey, out string schemaColumn, out string nameColumn)
    {
        schemaColumn = string.Empty;
        nameColumn = string.Empty;

        if (string.IsNullOrEmpty(catalogKey) || !NameMatchColumnsByRoute.TryGetValue(catalogKey, out var columns))
        {
            return false;
        }

        schemaColumn = columns[^2];
        nameColumn = columns[^1];
        return true;
    }

    public static bool HasStaticObjectIdLowering(string catalogKey)
    {
        return !string.IsNullOrEmpty(catalogKey)
            && ObjectIdColumnsByRoute.ContainsKey(catalogKey);
    }

    private static bool TryResolveObjectId(string catalogKey, SqlExpr node, TSqlToSnowContext ctx, out IReadOnlyList<string> targets)
    {
        targets = System.Array.Empty<string>();

        if (!ObjectIdColumnsByRoute.TryGetValue(catalogKey, out var columns))
        {
            return false;
        }

        var comparandCatalog = TSqlSystemObjectKindIdentityDecorations.GetObjectIdIdentityComparandCatalog(node, ctx.ItemInstance);

        // A decorated comparison is settled here and never tries the OBJECT_ID path below, even
        // when its comparand catalog is not admitted.
        if (!string.IsNullOrEmpty(comparandCatalog))
        {
            // The parenthesized tuple assigns the name column alone to targets and then yields
            // true, so targets is set only when both checks pass.
            return IdentityComparandsByRoute.TryGetValue(catalogKey, out var comparands)
                && comparands.Contains(comparandCatalog)
                && (targets = new[] { columns[^1] },
                    true).Item2;
        }

        // Qualifies only when the parent is an equality with node on one side and a one-argument
        // OBJECT_ID call on the other. A part count below one or above the route's three columns
        // is rejected.
        if (ctx.Parent is SqlEql comparison && TryGetComparand(comparison, node, out var comparand)
            && comparand is SqlFunctionExpr function && IsGenericObjectId(function)
            && TSqlObjectIdArgument.TryGetEmittedPartCount(function, ctx, out var partCount)
            && partCount >= 1 && partCount <= columns.Length)
        {
            // Keeps the trailing partCount columns. For example, OBJECT_ID('dbo.t') emitted with
            // two parts gives RemoveRange(0, 3 - 2), which leaves TABLE_SCHEMA and TABLE_NAME.
            targets = columns.RemoveRange(0, columns.Length - partCount).AsSpan().ToArray();
            return true;
        }

        return false;
    }

    private static bool TryResolveParentObjectId(string catalogKey, SqlExpr node, TSqlToSnowContext ctx, out IReadOnlyList<string> targets)
    {
        targets = System.Array.Empty<string>();

        var comparandCatalog = TSqlSystemObjectKindIdentityDecorations.GetObjectIdIdentityComparandCatalog(node, ctx.ItemInstance);

        // Needs a decoration, a route listed in ParentIdentityComparandsByRoute and an admitted
        // comparand catalog. Otherwise the caller falls back to the mapper.
        if (string.IsNullOrEmpty(comparandCatalog)
            || !ParentIdentityComparandsByRoute.TryGetValue(catalogKey, out var comparands)
            || !comparands.Contains(comparandCatalog))
        {
            return false;
        }

        // The parent is a table, so the lowering is its TABLE_NAME column.
        targets = new[] { TableNameColumns[^1] };
        return true;
    }

    /// <summary>
    /// Returns the other side of the equality. It returns false when node is on neither side, and
    /// comparand must not be used then.
    /// </summary>
    private static bool TryGetComparand(SqlEql comparison, SqlExpr node, out SqlExpr comparand)
    {
        if (comparison.Left == node)
        {
            comparand = comparison.Right;
            return true;
        }

        if (comparison.Right == node)
        {
            comparand = comparison.Left;
            return true;
        }

        comparand = null!;
        return false;
    }

    /// <summary>
    /// Matches OBJECT_ID by its name as written, case-insensitively, and only with exactly one
    /// argument.
    /// </summary>
    private static bool IsGenericObjectId(SqlFunctionExpr function)
    {
        return function.ArgumentList.Arguments.Count == 1
            && FunctionArgumentUtils.GetFunctionName(function, NameFormat.Original)
                .Equals("OBJECT_ID", System.StringComparison.OrdinalIgnoreCase);
    }
}
