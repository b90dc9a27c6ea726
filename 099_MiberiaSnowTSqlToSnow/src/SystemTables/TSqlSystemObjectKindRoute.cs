using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// One retained-catalog row in the Snowflake <c>INFORMATION_SCHEMA</c> data model,
/// with the kind mapping this source dialect can honour. A target view with only
/// part of its row-kind set retains the kind predicate, the rewritten query's
/// only clause narrowing across the wrong kind; a view admitting every code
/// threads no predicate at all. Targets whose rows the engine cannot distinguish
/// do not appear here.
/// </summary>
public sealed class TSqlSystemObjectKindRoute
{
    private const string ConstraintCatalogKey = "SYS.SYSCONSTRAINTS";
    private const string TablesCatalogKey = "SYS.TABLES";
    private const string ViewsCatalogKey = "SYS.VIEWS";
    private const string ProceduresCatalogKey = "SYS.PROCEDURES";
    private const string FunctionsCatalogKey = "SYS.FUNCTIONS";
    private const string TableTypeColumn = "TABLE_TYPE";
    private const string ConstraintTypeColumn = "CONSTRAINT_TYPE";

    private TSqlSystemObjectKindRoute(string sourceCatalogKey, string? kindColumn, IReadOnlyDictionary<string, string> kindLabels, bool requiresDeclaredNameLookup = false)
    {
        SourceCatalogKey = sourceCatalogKey;
        KindColumn = kindColumn;
        KindLabels = kindLabels;
        // Codes mirror the label keys, so the two never diverge for label-carrying routes.
        Codes = [.. kindLabels.Keys];
        RequiresDeclaredNameLookup = requiresDeclaredNameLookup;
    }

    private TSqlSystemObjectKindRoute(string sourceCatalogKey, string? kindColumn, IReadOnlyList<string> codes)
    {
        SourceCatalogKey = sourceCatalogKey;
        KindColumn = kindColumn;
        // Routes built with codes alone carry no labels; LabelsFor on such a route would throw for
        // any code.
        KindLabels = ImmutableDictionary<string, string>.Empty;
        Codes = codes;
    }

    public string SourceCatalogKey { get; }

    /// <summary>
    /// Source catalog column holding the row kind, or <c>null</c> when the
    /// projection carries none to retain a predicate against.
    /// </summary>
    public string? KindColumn { get; }

    public IReadOnlyDictionary<string, string> KindLabels { get; }

    public IReadOnlyList<string> Codes { get; }

    public bool RetainsKindPredicate => KindColumn is not null;

    public bool RequiresDeclaredNameLookup { get; }

    private static readonly ImmutableArray<TSqlSystemObjectKindRoute> Routes =
    [
        new TSqlSystemObjectKindRoute(
            TablesCatalogKey,
            kindColumn: TableTypeColumn,
            new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
            {
                ["U"] = "BASE TABLE"
            }),
        new TSqlSystemObjectKindRoute(
            ConstraintCatalogKey,
            kindColumn: ConstraintTypeColumn,
            new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
            {
                ["PK"] = "PRIMARY KEY",
                ["UQ"] = "UNIQUE",
                ["F"] = "FOREIGN KEY"
            },
            requiresDeclaredNameLookup: true),
        new TSqlSystemObjectKindRoute(ViewsCatalogKey, kindColumn: null, ["V"]),
        new TSqlSystemObjectKindRoute(ProceduresCatalogKey, kindColumn: null, ["P"]),
        new TSqlSystemObjectKindRoute(FunctionsCatalogKey, kindColumn: null, ["FN", "TF", "IF"]),
    ];

    /// <summary>
    /// Building this dictionary throws if two routes share a code, so each code must belong to
    /// exactly one route.
    /// </summary>
    private static readonly ImmutableDictionary<string, TSqlSystemObjectKindRoute> RouteByCode =
        Routes
            .SelectMany(route => route.Codes.Select(code => KeyValuePair.Create(code, route)))
            .ToImmutableDictionary(entry => entry.Key, entry => entry.Value, System.StringComparer.OrdinalIgnoreCase);

    public static bool TryResolve(IReadOnlyList<string> codes, out TSqlSystemObjectKindRoute? route)
    {
        route = null;
        if (codes.Count == 0)
            return false;

        foreach (var code in codes)
        {
            // One unknown code rejects the whole set, so a mixed list such as ('U','X') never
            // routes part of it.
            if (!RouteByCode.TryGetValue(code, out var codeRoute))
                return false;
            // Codes spanning two routes, such as ('U','V'), do not resolve, since one rewritten
            // query reads one target.
            if (route is not null && !ReferenceEquals(route, codeRoute))
                return false;
            route = codeRoute;
        }

        if (route is null)
            return false;

        // A route with a kind column retains the label predicate, so any subset
        // of its codes resolves.
        if (route.RetainsKindPredicate)
            return true;

        // Without a kind column, only a predicate naming every code of the route
        // resolves.
        var codeSet = codes.ToImmutableHashSet(System.StringComparer.OrdinalIgnoreCase);
        return route.Codes.All(codeSet.Contains);
    }

    public static bool TryResolveByCatalogKey(string? catalogKey, out TSqlSystemObjectKindRoute? route)
    {
        // A null or unknown key matches no route and returns false.
        route = Routes.FirstOrDefault(candidate => candidate.SourceCatalogKey.Equals(catalogKey, System.StringComparison.OrdinalIgnoreCase));
        return route is not null;
    }

    public IReadOnlyList<string> LabelsFor(IReadOnlyList<string> codes)
        => codes.Select(code => KindLabels[code]).Distinct(System.StringComparer.Ordinal).ToImmutableArray();
}
