namespace Miberia.Snow.TSqlToSnow.SystemTables;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// The shape of a read from a system catalog that holds object definitions, parsed for what the rewrite step needs: the catalog, the
/// <c>OBJECT_ID</c> key constraint inside the <c>WHERE</c> clause, and the references to the catalog's definition text column.
/// </summary>
public sealed class DefinitionCatalogRead
{
    /// <summary>
    /// The catalog's column holding the definition text, and its column holding the object id the key constraint filters by.
    /// </summary>
    private sealed record DefinitionCatalogColumns(string DefinitionTextColumn, string ObjectIdColumn);

    /// <summary>
    /// OBJECT_ID is both the function the key constraint must call and the key column of
    /// sys.sql_modules, so one constant serves both roles.
    /// </summary>
    private const string ObjectIdFunction = "OBJECT_ID";

    /// <summary>
    /// Keys are "SCHEMA.OBJECT" and are compared case-insensitively, so "sys.sql_modules" matches
    /// "SYS.SQL_MODULES". A catalog not listed here is never recognized.
    /// </summary>
    private static readonly ImmutableDictionary<string, DefinitionCatalogColumns> Catalogs = ImmutableDictionary
        .Create<string, DefinitionCatalogColumns>(StringComparer.OrdinalIgnoreCase)
        // `sys.syscomments` keeps the definition text in TEXT and the object id in ID.
        .Add("SYS.SYSCOMMENTS", new DefinitionCatalogColumns("TEXT", "ID"))
        // `sys.sql_modules` keeps the definition text in DEFINITION and the object id in OBJECT_ID.
        .Add("SYS.SQL_MODULES", new DefinitionCatalogColumns("DEFINITION", ObjectIdFunction));

    private DefinitionCatalogRead(SqlTableOrQueryFactor catalogFactor, SqlEql objectIdEquality, IReadOnlyList<TSqlSingleNameExpr> definitionTextReferences, DefinitionCatalogObjectKind objectKind, string writtenName, string signature, bool readsNothingButDefinitionText)
    {
        this.CatalogFactor = catalogFactor;
        this.ObjectIdEquality = objectIdEquality;
        this.DefinitionTextReferences = definitionTextReferences;
        this.ObjectKind = objectKind;
        this.WrittenName = writtenName;
        this.Signature = signature;
        this.ReadsNothingButDefinitionText = readsNothingButDefinitionText;
    }

    /// <summary>The catalog the query reads.</summary>
    public SqlTableOrQueryFactor CatalogFactor { get; }

    /// <summary>The equality that constrains the catalog's key by <c>OBJECT_ID</c>.</summary>
    public SqlEql ObjectIdEquality { get; }

    /// <summary>The references to the definition text column, in source order.</summary>
    public IReadOnlyList<TSqlSingleNameExpr> DefinitionTextReferences { get; }

    /// <summary>The kind of object the written name resolves to.</summary>
    public DefinitionCatalogObjectKind ObjectKind { get; }

    /// <summary>The name passed to <c>OBJECT_ID</c>.</summary>
    public string WrittenName { get; }

    /// <summary>The parameter signature of a procedure or function; empty for a view.</summary>
    public string Signature { get; }

    /// <summary>Gets whether the query reads nothing but the definition text.</summary>
    public bool ReadsNothingButDefinitionText { get; }

    /// <summary>
    /// The recognized read of an unaliased definition catalog whose constraint names one object by <c>OBJECT_ID</c>; or <c>null</c> when
    /// <paramref name="body"/> has any other shape.
    /// </summary>
    public static DefinitionCatalogRead TryRecognize(SqlSelectBody body, ISymbolResolverContext ctx, ISystemCatalogMapper mapper)
    {
        // The steps run in this order because each needs the one before it. The catalog decides
        // which columns count as key and text, and the written name from the key constraint
        // decides the object kind.
        if (!TryGetSoleDefinitionCatalog(body, ctx, mapper, out var catalogFactor, out var columns))
        {
            return null;
        }

        if (!TryGetObjectIdEquality(body, columns, out var objectIdEquality, out var writtenName))
        {
            return null;
        }

        // This step also rejects the whole query when a routine parameter has no signature
        // element, so such a read is never rewritten.
        if (!TryGetObjectKind(writtenName, ctx, out var objectKind, out var signature))
        {
            return null;
        }

        var definitionTextReferences = DefinitionTextReferencesOf(body, columns);
        // A query that touches any column other than the key or the definition text is rejected,
        // so a rewrite only has to re-target those two columns.
        if (!ReadsOnlyExpressibleColumns(body, columns, objectIdEquality, definitionTextReferences))
        {
            return null;
        }

        // The flag is stricter than the checks above. A recognized read may still carry extra
        // predicates or clauses, and this records whether it carries none.
        return new DefinitionCatalogRead(catalogFactor, objectIdEquality, definitionTextReferences, objectKind, writtenName, signature, ReadsNothingBut(body, objectIdEquality, definitionTextReferences));
    }

    /// <summary>The SQL symbol <paramref name="lookupName"/> binds, or <c>null</c>; falls back to any overload of that name.</summary>
    public static IDdlSymbol ResolveObject(ISymbolResolverContext ctx, string lookupName)
        => ctx.SymbolResolver.GetSymbol<IDdlSymbol>(lookupName)
           ?? ctx.SymbolResolver.GetAnyOverload<IDdlSymbol>(lookupName);

    /// <summary>The parameters of <paramref name="routine"/>, resolved only for callable objects.</summary>
    public static IReadOnlyList<IParameterSymbol> RoutineParameters(IDdlSymbol routine, ISymbolResolverContext ctx)
        => routine switch
        {
            ISignatureSymbol signature => signature.GetParameters(ctx.SymbolResolver.KeyFactory),
            SignatureSymbol signature => signature.Parameters.ToList(),
            _ => [],
        };

    /// <summary>
    /// Gets the unaliased built-in catalog that is the query's sole source, and its column configuration.
    /// </summary>
    private static bool TryGetSoleDefinitionCatalog(
        SqlSelectBody body,
        ISymbolResolverContext ctx,
        ISystemCatalogMapper mapper,
        out SqlTableOrQueryFactor factor,
        out DefinitionCatalogColumns columns)
    {
        factor = null;
        columns = null;

        var sources = body.FromClause?.Tables;
        // The query must have exactly one source and no alias. That keeps every bare column bound
        // to the catalog, since IsUnqualifiedColumn only matches names with no qualifier.
        if (sources is not { Count: 1 } || sources[0] is not SqlTableOrQueryFactor unaliased || unaliased.GetTableAlias() is not null)
        {
            return false;
        }

        var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(unaliased.TableOrQuery.GetName(NameFormat.DefinitionAndDependencies));
        if (!mapper.IsBuiltinViewOrTable(symbol) || symbol is null)
        {
            return false;
        }

        // The key is built from the symbol's own schema and object names; for example, sys and
        // sql_modules give "sys.sql_modules".
        if (!Catalogs.TryGetValue(
                $"{symbol.SchemaName}.{symbol.ObjectName}",
                out var found))
        {
            return false;
        }

        factor = unaliased;
        columns = found;
        return true;
    }

    /// <summary>
    /// Gets the equality, within the <c>WHERE</c> clause, whose left operand is the catalog's key column and whose right operand is a call to
    /// <see cref="ObjectIdFunction"/> naming the object.
    /// </summary>
    private static bool TryGetObjectIdEquality(SqlSelectBody body, DefinitionCatalogColumns columns, out SqlEql equality, out string writtenName)
    {
        equality = null;
        writtenName = string.Empty;

        var condition = body.WhereClause?.Condition;
        if (condition is null)
        {
            return false;
        }

        // A `WHERE` clause may combine the key constraint with further predicates; the key constraint is the unique equality on the catalog's
        // key that names the object by its `OBJECT_ID`.
        var equalities = condition.Descendants().OfType<SqlEql>().ToList();
        // The whole condition is put first in case it is itself the equality, as in WHERE ID =
        // OBJECT_ID('dbo.v').
        if (condition is SqlEql direct)
        {
            equalities.Insert(0, direct);
        }

        var matches = equalities
            .Where(candidate => IsObjectIdKey(candidate, columns, out _))
            .ToList();
        // Zero matches, or two or more, leave no single object to name, so the query is rejected.
        // The second call only extracts the name from the one match.
        if (matches.Count != 1 || !IsObjectIdKey(matches[0], columns, out writtenName))
        {
            return false;
        }

        equality = matches[0];
        return true;
    }

    /// <summary>
    /// Gets whether <paramref name="equality"/> constrains the catalog's key column by <c>OBJECT_ID</c> of a written name; on a positive result, the
    /// name <c>OBJECT_ID</c> names.
    /// </summary>
    private static bool IsObjectIdKey(SqlEql equality, DefinitionCatalogColumns columns, out string writtenName)
    {
        writtenName = string.Empty;

        // Only the form key = OBJECT_ID('name') with the key on the left is recognized. Reversed
        // operands or OBJECT_ID with extra arguments fail.
        if (!IsUnqualifiedColumn(equality.Left, columns.ObjectIdColumn)
            || equality.Right.GetExpr() is not SqlFunctionExpr call
            || !call.CompareFunctionName(ObjectIdFunction, StringComparison.OrdinalIgnoreCase)
            || call.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        // The name may be written as a plain or as an `N` literal.
        writtenName = call.GetArgumentAt<SqlArgument>(0)?.Expr is { } argument
            ? argument switch
            {
                SqlLiteralExpr literal => literal.GetLiteral(),
                SqlNLiteralExpr literal => literal.GetLiteral(),
                _ => string.Empty,
            }
            : string.Empty;

        // A non-literal argument, such as a variable, or an empty literal yields no name and
        // rejects the query.
        return !string.IsNullOrEmpty(writtenName);
    }

    /// <summary>Gets which routine catalog the rewrite should read the object from, resolving <paramref name="writtenName"/> the way the session spells it.</summary>
    private static bool TryGetObjectKind(string writtenName, ISymbolResolverContext ctx, out DefinitionCatalogObjectKind objectKind, out string signature)
    {
        objectKind = DefinitionCatalogObjectKind.None;
        signature = string.Empty;

        // The object the written name resolves to decides which kind it is, and therefore which `INFORMATION_SCHEMA` catalog holds it;
        // a view is checked first, so a view shadowing a function is the view.
        if (!DefinitionCatalogRewrite.TryCreate(DefinitionCatalogObjectKind.View, writtenName, out var rewrite) || rewrite is null)
        {
            return false;
        }

        // Because the lookup falls back to any overload, an overloaded routine name still
        // resolves.
        var resolved = ResolveObject(ctx, rewrite.LookupName);
        switch (resolved)
        {
            case IViewSymbol:
                objectKind = DefinitionCatalogObjectKind.View;
                return true;
            case IProcedureSymbol:
                objectKind = DefinitionCatalogObjectKind.Procedure;
                // A procedure or function counts only when its full input signature can be
                // written.
                return DefinitionCatalogSignature.TryBuild(resolved, ctx, out signature);
            case IFunctionSymbol:
                objectKind = DefinitionCatalogObjectKind.Function;
                return DefinitionCatalogSignature.TryBuild(resolved, ctx, out signature);
            default:
                return false;
        }
    }

    /// <summary>The concrete references to the definition-text column within <paramref name="body"/>, in source order.</summary>
    private static IReadOnlyList<TSqlSingleNameExpr> DefinitionTextReferencesOf(SqlSelectBody body, DefinitionCatalogColumns columns)
        => body.Descendants().OfType<TSqlSingleNameExpr>()
            .Where(name => IsUnqualifiedColumn(name, columns.DefinitionTextColumn))
            .ToList();

    /// <summary>
    /// Gets whether every concrete column reference in <paramref name="body"/> is the key constraint's left operand or one of
    /// <paramref name="definitionTextReferences"/>.
    /// </summary>
    private static bool ReadsOnlyExpressibleColumns(SqlSelectBody body, DefinitionCatalogColumns columns, SqlEql equality, IReadOnlyList<TSqlSingleNameExpr> definitionTextReferences)
    {
        // The name of a called function is a name expression too, but not a column reference.
        var functionNames = body.Descendants().OfType<SqlFunctionExpr>().Select(call => call.Name).ToHashSet();

        foreach (var name in body.Descendants().OfType<TSqlSingleNameExpr>())
        {
            // A star and the name of a called function are not column references, so they are
            // skipped.
            if (name.HasAsterisk || functionNames.Contains(name))
            {
                continue;
            }

            // The key column may be the equality's left operand itself or the expression it wraps,
            // so both are accepted.
            if (definitionTextReferences.Contains(name)
                || ReferenceEquals(name, equality.Left.GetExpr())
                || ReferenceEquals(name, equality.Left))
            {
                continue;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets whether <paramref name="body"/> reads nothing but <paramref name="definitionTextReferences"/> — one source, a key constraint on it as the
    /// whole <c>WHERE</c> condition, and selected columns that are all definition text.
    /// </summary>
    private static bool ReadsNothingBut(SqlSelectBody body, SqlEql equality, IReadOnlyList<TSqlSingleNameExpr> definitionTextReferences)
    {
        // Any start option, or any clause besides FROM and WHERE, means the query reads more than
        // the definition text.
        if (body.StartOptions.Count > 0
            || body.SelectBodyClauses.Any(clause => clause is not SqlFromClause and not SqlWhereClause)
            || body.WhereClause?.Condition is not { } condition
            || (!ReferenceEquals(condition, equality) && !ReferenceEquals(condition.GetExpr(), equality)))
        {
            return false;
        }

        // An empty select list does not count as reading only the definition text.
        return body.Columns.Count > 0 && body.Columns.All(column => column.GetExpr() is TSqlSingleNameExpr name && definitionTextReferences.Contains(name));
    }

    /// <summary>
    /// Gets whether <paramref name="expr"/> is exactly <paramref name="columnName"/> with no qualifying name.
    /// </summary>
    private static bool IsUnqualifiedColumn(SqlExpr expr, string columnName)
        => expr?.GetExpr() is TSqlSingleNameExpr { HasAsterisk: false } name
            && IsUnqualifiedColumn(name, columnName);

    /// <summary>
    /// Delimiters are stripped first, so [TEXT] and "text" both match TEXT.
    /// </summary>
    private static bool IsUnqualifiedColumn(TSqlSingleNameExpr name, string columnName)
        => name is { HasAsterisk: false }
            && CommonUtils.StripIdentifierDelimiters(name.GetName(NameFormat.DefinitionAndDependencies))
                .Equals(columnName, StringComparison.OrdinalIgnoreCase);
}
