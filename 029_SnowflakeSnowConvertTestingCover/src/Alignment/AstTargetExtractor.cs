using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// Extracts the normalized target table from a Snowflake SQL AST compound node.
/// Uses the typed AST accessors for known DML statement types, falling back to the
/// first descendant that carries a relation name for other compounds.
/// </summary>
internal static class AstTargetExtractor
{
    /// <summary>
    /// Extracts the normalized target table name from the given AST node.
    /// Returns null when the node has no referencing element or no target table.
    /// </summary>
    public static string? ExtractTargetTable(ICompound node)
    {
        // Only insert, merge, update and delete kinds in either the T-SQL or ANSI grammar have a
        // target; any other node returns null.
        if (Models.LeafKindMap.KindOf(node) is not { } kind || !HasTargetTable(kind))
            return null;

        ISqlName? target = ResolveTypedTarget(node);
        // Insert and other compounds without a typed accessor fall back to the first descendant
        // carrying a name, in traversal order.
        target ??= node.DescendentCompounds(false)
            .OfType<ISqlNamedElement>()
            .Select(e => e.GetName())
            .FirstOrDefault(n => n != null);

        if (target is null)
            return null;

        var raw = target.GetName(NameFormat.FullyQualified);
        if (string.IsNullOrEmpty(raw))
            return null;

        // An unqualified name may be an alias, as in UPDATE t ... FROM orders t, so it is swapped
        // for the base table it aliases when one is found.
        if (!raw.Contains('.'))
        {
            var resolved = ResolveAliasToBaseTable(node, raw);
            if (resolved != null)
                raw = resolved;
        }

        return NormalizeIdentifier(raw);
    }

    private static ISqlName? ResolveTypedTarget(ICompound node)
    {
        return node switch
        {
            SqlUpdateStatement update => update.TargetTable.OfType<SqlUpdateTargetName>().FirstOrDefault()?.GetName(),
            SqlDelete delete => delete.GetTableName(),
            SqlMergeStatement merge => merge.GetTargetTable(),
            _ => null
        };
    }

    private static string? ResolveAliasToBaseTable(ICompound node, string alias)
    {
        // The first factor whose alias matches case-insensitively and has a base name wins; later
        // matches are ignored.
        foreach (var factor in node.DescendentCompounds(false).OfType<SqlTableOrQueryFactor>())
        {
            var factorAlias = factor.GetTableAlias()?.GetName(NameFormat.FullyQualified);
            if (string.IsNullOrEmpty(factorAlias))
                continue;

            if (!string.Equals(factorAlias, alias, StringComparison.OrdinalIgnoreCase))
                continue;

            var baseName = factor.GetName()?.GetName(NameFormat.FullyQualified);
            if (!string.IsNullOrEmpty(baseName))
                return baseName;
        }

        return null;
    }

    private static bool HasTargetTable(ElementKind kind) => kind switch
    {
        ElementKind.Insert
            or ElementKind.Merge
            or ElementKind.Update
            or ElementKind.Delete => true,
        _ => false
    };

    /// <summary>
    /// Extracts the identifier the verb-level spec detectors fingerprint: the
    /// callee as written for calls, the primary FROM relation for queries, and
    /// the DML target otherwise. Everything problem-side reads the AST; this is
    /// the single surface.
    /// </summary>
    public static string? ExtractFingerprintIdentifier(ICompound node)
    {
        if (node is SqlCall call)
            return FingerprintName(NestedCalls.CalleeAsWritten(call));

        if (node is SqlSetQuery query)
            return FingerprintName(FirstSourceTable(query)?.GetName(NameFormat.FullyQualified));

        var target = ExtractTargetTable(node);
        if (target == null)
            return null;

        // Keys are bare unless the spec's own grammar carries the qualifier:
        // DML dispatches on the unqualified name, and external scanners treat
        // qualified keys as configured names to preserve, not to derive.
        var dot = target.LastIndexOf('.');
        // For example, "db.sales.orders" becomes "orders".
        return dot < 0 ? target : target[(dot + 1)..];
    }

    private static string? FingerprintName(string? written)
        => string.IsNullOrEmpty(written) ? null : IdentifierExtractor.NormalizeIdentifier(written);

    private static ISqlName? FirstSourceTable(ICompound query) => query switch
    {
        SqlSelect select => FirstNamedTable(select.SelectBody?.FromClause),
        SqlNestedQuery nested => FirstSourceTable(nested.Select),
        SqlSetOperation set => new ICompound[] { set.Left }
            .Concat(set.Parts.OfType<SqlSetOperationPart>().Select(part => part.Query))
            .Select(FirstSourceTable).FirstOrDefault(table => table != null),
        _ => null
    };

    // A FROM clause also holds table functions and VALUES constructors; this
    // domain key is the primary named relation. It deliberately avoids the
    // generic first-name descendant path, which can walk into pivot columns.
    private static ISqlName? FirstNamedTable(SqlFromClause? from)
    {
        if (from is null)
            return null;
        ISqlName? first = null;
        // The first factor's name is kept even if later factors match, because the assignment
        // happens only while first is null.
        SpecDef<SearchState> spec = RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SearchState>(
            (factor, _) => first ??= factor.GetName());
        // Child traversal is stopped at nested queries so a subquery's table is never taken as the
        // primary relation.
        spec += RSpec<ReplaceState>.New<ISqlQuery, SearchState>(
            (_, state) => state.Visitor.SkipChildren(false));
        var searcher = new Searcher<SearchState> { Spec = spec };
        searcher.Execute(from, Traversal.TopDown, new SearchState());
        return first;
    }

    private static string NormalizeIdentifier(string raw)
        => IdentifierExtractor.StripQuotesAndLower(raw);
}
