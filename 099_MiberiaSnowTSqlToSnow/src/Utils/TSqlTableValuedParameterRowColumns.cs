/*
 * Builds column symbols for table-valued parameter variables in a FROM clause from the table type
 * each variable was declared with, so that bare column names can resolve to them. Collect and
 * CollectExclusiveRowSources both pass each variable's fields through AddDeclaredColumns into a
 * shared dictionary and ambiguity set, then drop the ambiguous names. SymbolLookup and
 * RowSourceOnlyLookup wrap such a dictionary as resolver functions. The private helpers and
 * SymbolLookup's function dereference ctx.SymbolResolver without checking it, so the collecting
 * methods test it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlTableValuedParameterRowColumns
{
    public static IReadOnlyDictionary<string, ISymbol> Collect(ICompound? fromClause, TSqlPreProcessContext ctx)
    {
        var columns = new Dictionary<string, ISymbol>(StringComparer.Ordinal);
        if (fromClause is null || ctx.SymbolResolver is null)
            return columns;

        var ambiguous = new HashSet<string>(StringComparer.Ordinal);
        // Descendants walks the whole subtree, so variables nested anywhere under the clause
        // contribute, not only top-level tables.
        foreach (var variableFactor in fromClause.Descendants(includeSelf: false).OfType<TSqlVariableFactor>())
        {
            // A variable with an argument list is skipped; only a bare reference to a declared
            // table-valued parameter adds columns.
            if (variableFactor.ArgumentList.HasValue) continue;
            if (!ctx.TryGetTableValuedParameterDeclaredType(variableFactor.Variable, out var declaredTypeName)) continue;

            AddDeclaredColumns(declaredTypeName, ctx, columns, ambiguous);
        }

        // Removal waits until every variable is processed, so a name that two variables declare
        // with different types resolves to neither, whichever came first.
        foreach (var name in ambiguous)
            columns.Remove(name);

        return columns;
    }

    public static IReadOnlyDictionary<string, ISymbol>? CollectExclusiveRowSources(
        ICompound? fromClause,
        TSqlPreProcessContext ctx)
    {
        // Null, not an empty map, signals that the clause cannot be treated as consisting only of
        // parameter row sources.
        if (fromClause is not SqlFromClause { Tables: { Count: > 0 } tables } || ctx.SymbolResolver is null)
            return null;

        var columns = new Dictionary<string, ISymbol>(StringComparer.Ordinal);
        var ambiguous = new HashSet<string>(StringComparer.Ordinal);
        foreach (var fromElement in tables)
        {
            // One non-qualifying element voids the whole result: a clause with one qualifying
            // parameter plus an ordinary table returns null. Only the direct Tables list is
            // checked, and a type with no usable fields also disqualifies.
            if (fromElement is not TSqlVariableFactor variableFactor ||
                variableFactor.ArgumentList.HasValue ||
                !ctx.TryGetTableValuedParameterDeclaredType(variableFactor.Variable, out var declaredTypeName) ||
                !DeclaredFields(declaredTypeName, ctx).Any())
            {
                return null;
            }

            AddDeclaredColumns(declaredTypeName, ctx, columns, ambiguous);
        }

        foreach (var name in ambiguous)
            columns.Remove(name);

        return columns;
    }

    public static HashSet<string> CollectColumnNames(
        IEnumerable<SqlFromElement>? fromElements,
        TSqlPreProcessContext ctx)
    {
        // Unlike the dictionaries above, names compare case-insensitively and duplicates simply
        // merge, with no ambiguity check.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (fromElements is null || ctx.SymbolResolver is null)
            return names;

        foreach (var variableFactor in fromElements.OfType<TSqlVariableFactor>())
        {
            if (variableFactor.ArgumentList.HasValue) continue;
            if (!ctx.TryGetTableValuedParameterDeclaredType(variableFactor.Variable, out var declaredTypeName)) continue;

            foreach (var field in DeclaredFields(declaredTypeName, ctx))
                names.Add(field.ItemName);
        }

        return names;
    }

    public static Func<ISymbolKey?, ISymbol?> SymbolLookup(
        IReadOnlyDictionary<string, ISymbol> columns,
        TSqlPreProcessContext ctx)
    {
        return key =>
        {
            // The resolver's symbol wins whenever it carries a type or custom kind. Only a missing
            // or untyped symbol falls back to a row column, and if none matches, the original,
            // possibly null, symbol is returned.
            var symbol = ctx.SymbolResolver!.GetSymbol(key);
            if (key is null || HasUsableType(symbol))
                return symbol;
            return columns.TryGetValue(key.Key, out var rowSymbol) ? rowSymbol : symbol;
        };
    }

    public static Func<ISymbolKey?, ISymbol?> RowSourceOnlyLookup(IReadOnlyDictionary<string, ISymbol> columns)
    {
        // The resolver is never consulted, so anything absent from columns resolves to null.
        return key => columns.TryGetValue(key?.Key ?? string.Empty, out var symbol) ? symbol : null;
    }

    private static bool HasUsableType(ISymbol? symbol)
        => (symbol is ISqlTypeSymbol { Type: not null }) ||
           (symbol is ISqlCustomTypeSymbol { Kind: not null });

    private static IEnumerable<TypedFieldInfo> DeclaredFields(string declaredTypeName, TSqlPreProcessContext ctx)
    {
        // Returns nothing unless the name resolves to a custom type whose kind is a table type
        // with contents.
        if (ctx.SymbolResolver!.GetSymbol<ISqlCustomTypeSymbol>(declaredTypeName)?.Kind is not
            SqlTableTypeSymbolType { Contents: not null } tableType)
        {
            return [];
        }

        // Fields lacking a name or a type are skipped, so they never become columns.
        return tableType.Contents.Where(field =>
            field is not null &&
            !string.IsNullOrWhiteSpace(field.ItemName) &&
            field.SymbolType is not null);
    }

    private static void AddDeclaredColumns(
        string declaredTypeName,
        TSqlPreProcessContext ctx,
        Dictionary<string, ISymbol> columns,
        HashSet<string> ambiguous)
    {
        foreach (var field in DeclaredFields(declaredTypeName, ctx))
        {
            var key = SqlSymbolKeyFactory.Instance.CreateKey(field.ItemName).Key;
            // The first declaration of a name is kept. A repeat with the same type is ignored,
            // while a differing type only flags the key, and the caller removes it later.
            if (columns.TryGetValue(key, out var existing))
            {
                if (existing is ISqlTypeSymbol existingType && !Equals(existingType.Type, field.SymbolType))
                    ambiguous.Add(key);
                continue;
            }

            columns[key] = new ColumnSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(field.ItemName),
                field.ItemName,
                field.SymbolType,
                [],
                field.ItemName);
        }
    }
}
