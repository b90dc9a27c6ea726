/*
 * Resolves column symbols whose names come from a derived table in the FROM clause of the nearest
 * enclosing SELECT, so that the column's type can be taken from its defining expression inside the
 * subquery. The public Create overloads wrap a context's symbol lookup: keys are looked up at the
 * site first, and only lazy or missing column symbols are traced into a subquery. Tracing walks
 * the join tree into table factors, matches the key against each factor's column list or projected
 * names, and types the matched projection with the type solver. The trace recurses through nested
 * derived tables, and an ambiguous match stops it. TryGetDefinition exposes the matched projection
 * and a lookup scoped to its subquery without typing it.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow.Utils;

public sealed class TSqlDerivedColumnSymbolResolver
{
    private const char VariablePrefix = '@';
    private readonly Func<ISymbolKey, ISymbol> siteGetSymbol;
    private readonly TSqlTypeSolver typeSolver;
    private readonly bool forceOriginalType;

    private TSqlDerivedColumnSymbolResolver(
        Func<ISymbolKey, ISymbol> siteGetSymbol,
        TSqlTypeSolver typeSolver,
        bool forceOriginalType)
    {
        this.siteGetSymbol = siteGetSymbol;
        this.typeSolver = typeSolver;
        this.forceOriginalType = forceOriginalType;
    }

    /// <summary>
    /// Returns a lookup over the context's symbol resolver, bound to the nearest SqlSelect
    /// ancestor; with no such ancestor, the plain resolver lookup is returned unchanged.
    /// </summary>
    public static Func<ISymbolKey, ISymbol> Create(
        TSqlToSnowContext ctx,
        TSqlTypeSolver typeSolver,
        bool forceOriginalType = false)
        => Create(
            key => ctx.SymbolResolver.GetSymbol(key),
            ctx.GetParents().FirstOfType<SqlSelect>(ctx),
            typeSolver,
            forceOriginalType);

    public static Func<ISymbolKey, ISymbol> Create(
        TSqlPreProcessContext ctx,
        TSqlTypeSolver typeSolver,
        bool forceOriginalType = false)
        => Create(
            key => ctx.SymbolResolver.GetSymbol(key),
            ctx.GetParents().FirstOfType<SqlSelect>(ctx),
            typeSolver,
            forceOriginalType);

    /// <summary>
    /// Returns false when there is no enclosing SELECT, no factor matches, the match is ambiguous,
    /// or the factor cannot be followed into a plain SELECT body. On success, getSymbol resolves
    /// '@' variables at the site and every other key inside the derived table's scope, found
    /// through the alias's table reference symbol; that scope may be null.
    /// </summary>
    public static bool TryGetDefinition(
        TSqlToSnowContext ctx,
        ISymbolKey key,
        [NotNullWhen(true)] out SqlExpr? definition,
        [NotNullWhen(true)] out Func<ISymbolKey, ISymbol>? getSymbol)
    {
        definition = null;
        getSymbol = null;

        var select = ctx.GetParents().FirstOfType<SqlSelect>(ctx);
        if (select is null || !TryFindColumn(key, select, out var column) || column is null)
        {
            return false;
        }

        Func<ISymbolKey, ISymbol> siteGetSymbol =
            siteKey => ctx.SymbolResolver.GetSymbol(siteKey);
        IScope? scope = siteGetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(column.Alias)) is ITableReferenceSymbol tableReference
            ? tableReference.TableReference
            : null;

        definition = column.Definition;
        getSymbol = innerKey => ResolveInDefinition(innerKey, scope, siteGetSymbol);
        return true;
    }

    /// <summary>
    /// Flattens a join tree into its table factors in left-to-right order, appending to the
    /// caller's list. A join element is followed only when its second table reference is present,
    /// and any other node kind adds nothing.
    /// </summary>
    public static void CollectFactors(Compound node, List<SqlTableFactor> factors)
    {
        switch (node)
        {
            case SqlJoinedTable joinedTable:
                CollectFactors(joinedTable.TableReference, factors);
                CollectFactors(joinedTable.Join, factors);
                break;
            case SqlJoinElement { TableReference2: { HasValue: true } option }:
                CollectFactors(option.Value, factors);
                break;
            case SqlParenthesizedJoinedTable parenthesized:
                CollectFactors(parenthesized.Element, factors);
                break;
            case SqlTableFactor factor:
                factors.Add(factor);
                break;
        }
    }

    /// <summary>
    /// The resolver instance captures the select, so each returned delegate is tied to one query
    /// site.
    /// </summary>
    private static Func<ISymbolKey, ISymbol> Create(
        Func<ISymbolKey, ISymbol> siteGetSymbol,
        SqlSelect? select,
        TSqlTypeSolver typeSolver,
        bool forceOriginalType)
    {
        if (select is null)
        {
            return siteGetSymbol;
        }

        var resolver = new TSqlDerivedColumnSymbolResolver(siteGetSymbol, typeSolver, forceOriginalType);
        return key => resolver.ResolveAtSite(key, select);
    }

    /// <summary>
    /// Only unqualified keys count as variables; a qualified key is never treated as one, even when
    /// its text starts with '@'.
    /// </summary>
    private static bool IsVariable(ISymbolKey key)
        => key is not IQualifiedSymbolKey && key.Key.StartsWith(VariablePrefix);

    /// <summary>
    /// A factor is followable only when it is a subquery whose body is a single SELECT without an
    /// asterisk column. A star projection has no expression per column, and set operations are not
    /// followed.
    /// </summary>
    private static SqlSelect? GetFollowableBody(SqlTableFactor factor)
    {
        if (factor is not SqlDerivedTableFactor { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect body } })
        {
            return null;
        }

        foreach (var column in body.SelectBody.Columns)
        {
            if (column is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return null;
            }
        }

        return body;
    }

    private static string? GetProjectedName(SqlExpr column)
        => column switch
        {
            ISqlColumnAlias alias => alias.GetAliasName(),
            SqlExprName name => name.GetName(),
            _ => null,
        };

    private sealed record DerivedColumn(
        string Alias,
        SqlExpr Definition,
        SqlSelect Body);

    /// <summary>
    /// A qualified key such as d.x matches only when the factor has a non-empty alias and "d.x"
    /// equals the key. An unqualified key such as x is compared to the bare name and ignores the
    /// alias.
    /// </summary>
    private static bool Matches(ISymbolKey key, string? alias, string name)
    {
        var keyFactory = TSqlSymbolKeyFactory.Instance;

        if (key is IQualifiedSymbolKey)
        {
            return !string.IsNullOrEmpty(alias)
                && key.Equals(keyFactory.CreateKey($"{alias}.{name}"));
        }

        return key.Equals(keyFactory.CreateKey(name));
    }

    /// <summary>
    /// A match on a second factor returns true with a null column, marking the name as ambiguous.
    /// Callers then fall back instead of picking one definition.
    /// </summary>
    private static bool TryFindColumn(
        ISymbolKey key,
        SqlSelect select,
        out DerivedColumn? column)
    {
        column = null;
        var from = select.SelectBody.FromClause;
        if (from is null)
        {
            return false;
        }

        var factors = new List<SqlTableFactor>();
        foreach (var element in from.Tables)
        {
            CollectFactors(element, factors);
        }

        var found = false;
        foreach (var factor in factors)
        {
            if (TryFindColumn(key, factor, out var candidate))
            {
                if (found)
                {
                    column = null;
                    return true;
                }

                found = true;
                column = candidate;
            }
        }

        return found;
    }

    /// <summary>
    /// Returns true for any name match, but fills column only when the definition can be traced.
    /// For example, with (SELECT a, b FROM t) d(p, q), key d.q matches index 1, so the definition
    /// is b. If the factor has an explicit column list, only that list is searched and the
    /// projections' own names are ignored. The definition is taken by index only when the body's
    /// projection count equals the list's count.
    /// </summary>
    private static bool TryFindColumn(
        ISymbolKey key,
        SqlTableFactor factor,
        out DerivedColumn? column)
    {
        column = null;

        var alias = factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value
            ?.GetName(NameFormat.Value);
        var body = GetFollowableBody(factor);

        if (factor.GetOption<SqlColumnNameList>()?.ColumnNames is { } names)
        {
            for (var index = 0; index < names.Count; index++)
            {
                if (Matches(key, alias, names[index].GetName(NameFormat.Value)))
                {
                    if (alias is not null && body is not null && body.SelectBody.Columns.Count == names.Count)
                    {
                        column = new DerivedColumn(
                            alias,
                            TSqlGroupedCteQuery.GetProjectedExpression(
                                body.SelectBody.Columns[index]),
                            body);
                    }

                    return true;
                }
            }

            return false;
        }

        // Without a column list, only subquery factors can supply names. Other factors return
        // false here, so their columns are left to the site's own resolver.
        if (factor is not SqlDerivedTableFactor { DerivedTable: SqlSubQuery subQuery }
            || subQuery.QueryExpression is not ISqlSelect)
        {
            return false;
        }

        // For a set operation, names come from the left SELECT. The body is null in that case, so
        // a match is reported but yields no definition.
        Sequence<SqlExpr, SqlComma>? columns = factor switch
        {
            SqlDerivedTableFactor { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect select } } =>
                select.SelectBody.Columns,
            SqlDerivedTableFactor { DerivedTable: SqlSubQuery { QueryExpression: SqlSetOperation { Left: SqlSelect left } } } =>
                left.SelectBody.Columns,
            _ => null,
        };
        if (columns is null)
        {
            return false;
        }

        foreach (var projected in columns)
        {
            var name = GetProjectedName(projected);
            if (name is null || !Matches(key, alias, name))
            {
                continue;
            }

            // Unaliased subqueries still report the match, which makes a later match in another
            // factor ambiguous.
            if (alias is not null && body is not null)
            {
                column = new DerivedColumn(
                    alias,
                    TSqlGroupedCteQuery.GetProjectedExpression(projected),
                    body);
            }

            return true;
        }

        return false;
    }

    private static ISymbol? ResolveInDefinition(
        ISymbolKey key,
        IScope? scope,
        Func<ISymbolKey, ISymbol> siteGetSymbol)
        => IsVariable(key)
            ? siteGetSymbol(key)
            : scope?.GetSymbol(key);

    /// <summary>
    /// A non-null site symbol that is not a lazy column, and any variable, is returned as is. Only
    /// missing or lazy column symbols trigger the derived-table trace.
    /// </summary>
    private ISymbol? ResolveAtSite(
        ISymbolKey key,
        SqlSelect select)
    {
        var siteSymbol = siteGetSymbol(key);
        if (siteSymbol is not null && siteSymbol is not ILazyColumn || IsVariable(key))
        {
            return siteSymbol;
        }

        if (!TryFindColumn(key, select, out var column) || column is null)
        {
            return siteSymbol;
        }

        // The table reference registered under the factor's alias becomes the scope for names
        // inside the subquery body. If the projection cannot be typed, the site symbol is kept.
        var tableReference = siteGetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(column.Alias))
            is ITableReferenceSymbol symbol
            ? symbol.TableReference
            : null;
        return TypeDerivedColumn(key, column, tableReference) ?? siteSymbol;
    }

    /// <summary>
    /// Called through the type solver while it types a definition. A key that names a derived
    /// column of a nested subquery in this body is typed recursively. A match that is ambiguous or
    /// cannot be traced yields null rather than a scope lookup. A key that matches nothing is
    /// looked up in the scope, or gives null when there is no scope.
    /// </summary>
    private ISymbol? ResolveInDerivedTable(
        ISymbolKey key,
        SqlSelect body,
        IScope? scope)
    {
        if (IsVariable(key))
        {
            return siteGetSymbol(key);
        }

        if (TryFindColumn(key, body, out var column))
        {
            if (column is null)
            {
                return null;
            }

            var tableReference = scope?.GetSymbol(
                TSqlSymbolKeyFactory.Instance.CreateKey(column.Alias)) is ITableReferenceSymbol symbol
                ? symbol.TableReference
                : null;
            return TypeDerivedColumn(key, column, tableReference);
        }

        return scope?.GetSymbol(key);
    }

    /// <summary>
    /// The projection is typed with a lookup bound to the subquery body, so names inside it resolve
    /// against that subquery, not the outer site. A successful result becomes a new ColumnSymbol
    /// named by the key text; no column symbol is produced when the type is unknown.
    /// </summary>
    private ColumnSymbol? TypeDerivedColumn(ISymbolKey key, DerivedColumn column, IScope? scope)
    {
        var type = typeSolver.GetType(
            column.Definition,
            innerKey => ResolveInDerivedTable(innerKey, column.Body, scope),
            forceOriginalType: forceOriginalType);

        return type is null
            ? null
            : new ColumnSymbol(
                key,
                key.Key,
                type,
                [],
                key.Key,
                null,
                null);
    }
}
