/*
 * Decides whether the receiver of a method call such as col.query(...) is an XML-typed column. The
 * public entry points wrap the resolver, the parent chain and any routine CTE names in a
 * ReceiverLookup record, and every private helper reads from it. The private IsXmlColumn tries
 * three checks in turn: the type solver on the receiver, a projected column defined by a
 * one-argument query call, and a scan of the enclosing query's table sources. The forMarker flag
 * loosens these checks: it accepts solved Xml types without ownership checks, reads CTE columns,
 * and accepts an ambiguous match when one candidate is Xml.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.XML;

public static class TSqlXmlMethodReceiver
{
        /// <summary>
        /// Routine CTE names come from the context. When every check fails in marker mode, the
        /// call's left side is passed to TSqlXmlNodesAliasScope.DeclaresColumn as a last fallback.
        /// </summary>
        public static bool IsXmlColumn(TSqlQualifiedNameExpr callName, TSqlToSnowContext ctx, bool forMarker)
        {
        var receiverLookup = new ReceiverLookup(ctx.SymbolResolver, ctx.GetParents(), ctx.SourceCteNames);

        if (IsXmlColumn(callName, receiverLookup, forMarker))
        {
            return true;
        }

        return forMarker
            && TSqlXmlNodesAliasScope.DeclaresColumn(
                callName.Left, ctx.GetParents(), ctx.SymbolResolver.KeyFactory, ctx.ItemInstance);
    }

    /// <summary>
    /// Runs without a full context, so no routine CTE names are known. It always runs in strict
    /// mode (forMarker false).
    /// </summary>
    public static bool IsDeclaredXmlColumn(TSqlQualifiedNameExpr callName,
        IAnsiSymbolResolver resolver, ArrayList<Compound>.Array parents)
    {
        return IsXmlColumn(callName, new ReceiverLookup(resolver, parents, Array.Empty<string>()), forMarker: false);
    }

    private static bool IsXmlColumn(TSqlQualifiedNameExpr callName,
        ReceiverLookup lookup,
        bool forMarker)
    {
        var receiver = callName.Left;
        // For a receiver t.col, only col is handed to the type solver; the qualifier is used later
        // to find the owning table.
        var receiverType = receiver is TSqlQualifiedNameExpr qualifiedReceiver
            ? qualifiedReceiver.Right
            : receiver;

        var resolvedType = TSqlTypeSolver.Instance.GetType(receiverType, key => lookup.Resolver.GetSymbol(key));
        if (resolvedType is not null && resolvedType == SqlType.Xml)
        {
            // In strict mode an Xml type is not enough: the column must also come from a declared
            // table that no CTE shadows.
            return forMarker || ReadsDeclaredColumn(receiver, lookup);
        }

        // Only marker mode accepts a column whose defining expression is itself an XML query call.
        if (forMarker && ProjectsXmlQuery(receiver, lookup))
        {
            return true;
        }

        // Last resort: the type found by matching the column name against the sources of the
        // enclosing query.
        var fromTableType = GetFromTableColumnType(receiver, forMarker, lookup);
        return fromTableType is not null && fromTableType == SqlType.Xml;
    }

    public static void WithdrawFromMissingObjects(ICompound replacement, TSqlToSnowContext ctx)
    {
        // Does nothing unless the node being converted is a SqlFunctionExpr. In that case its name
        // is passed with the replacement to TSqlMissingObjectNameRemover.
        if (ctx.OriginalNode is SqlFunctionExpr functionCall)
        {
            Utils.TSqlMissingObjectNameRemover.RemoveCallFromMissingObjects(replacement, ctx, functionCall.GetNodeName());
        }
    }

    private static bool ReadsDeclaredColumn(SqlExpr receiver, ReceiverLookup lookup)
    {
        var symbol = GetReceiverColumn(receiver, lookup, out var qualifierTable);
        // With a qualifier, the column's declared type must be Xml and the qualifying table must
        // not be shadowed.
        if (qualifierTable is { } tableQualifier)
        {
            return !IsShadowedTable(tableQualifier, lookup)
                && symbol is IColumnSymbol { Type: { } columnType }
                && columnType == SqlType.Xml;
        }

        // Unqualified receivers were already typed Xml by the caller. Here only the owner is
        // checked: it must be an unshadowed table, or any other parent that is not a table
        // reference.
        return symbol is IColumnSymbol { Parent: { } parent }
            && (parent is ITableSymbol table
                ? !IsShadowedTable(table, lookup)
                : parent is not ITableReferenceSymbol);
    }

    private static bool ProjectsXmlQuery(SqlExpr receiver, ReceiverLookup lookup)
    {
        var symbol = GetReceiverColumn(receiver, lookup, out _);
        // Matches a lazy column defined, for example, as x.query('/a'). The defining call's method
        // part must be named query in any case, and it must have exactly one argument, which must
        // be a literal.
        return symbol is ILazyColumnExpressionSymbol lazyColumn
               && lazyColumn.NodeReference is SqlFunctionExpr
               {
                   Name: TSqlQualifiedNameExpr
                   {
                       Right: { } method
                   },
                   ArgumentList.Arguments.Count: 1
               } functionCall
               && method.GetName(NameFormat.KeepOriginal) is { } methodName
               && string.Equals(methodName, "query", StringComparison.OrdinalIgnoreCase)
               && TSqlXmlFunctionHandler.TryGetLiteralArgument(functionCall.ArgumentList.Arguments, 0) is not null;
    }

    /// <summary>
    /// State shared by the helpers; RoutineCteNames is empty when the caller has no context.
    /// </summary>
    private sealed record ReceiverLookup(
        IAnsiSymbolResolver Resolver,
        ArrayList<Compound>.Array Parents,
        IEnumerable<string> RoutineCteNames);

    private static ISymbol? GetReceiverColumn(SqlExpr receiver, ReceiverLookup lookup, out ITableSymbol? qualifierTable)
    {
        // qualifierTable is set only when the qualifier resolves to a table. Callers use it to
        // tell the qualified path from the unqualified one.
        qualifierTable = null;
        if (receiver is TSqlQualifiedNameExpr
            {
                Left: { } qualifier,
                Right: { } receiverName
            })
        {
            var qualifierSymbol = GetSymbol(qualifier, lookup);
            if (qualifierSymbol is IAliasSymbol alias)
            {
                // A qualifier that is an alias is followed to the symbol it refers to before the
                // table test.
                qualifierSymbol = alias.GetReference<ISymbol>();
            }

            if (qualifierSymbol is not ITableSymbol table)
            {
                return null;
            }

            qualifierTable = table;
            return table.GetSymbol(
                lookup.Resolver.KeyFactory.CreateKey(receiverName.GetName(NameFormat.KeepOriginal)));
        }

        // A bare name is resolved in the resolver's current scope; any other expression shape
        // yields null.
        return receiver is SqlExprName name ? GetSymbol(name, lookup) : null;
    }

    private static bool IsShadowedTable(ITableSymbol table, ReceiverLookup lookup)
    {
        var keyFactory = lookup.Resolver.KeyFactory;
        // A table name that produces no key is treated as shadowed, so it never counts as
        // declared.
        if (keyFactory.CreateKey(table.ObjectName)?.Key is not { } tableKey)
        {
            return true;
        }

        if (IsRoutineCommonTableExpression(tableKey, lookup))
        {
            return true;
        }

        // Also shadowed when a WITH clause found along Parents defines a CTE with the same key.
        return TSqlXmlQuerySourceIndex
            .EnclosingCommonTableExpressions(lookup.Parents, keyFactory)
            .ContainsKey(tableKey);
    }

    private static ISymbol? GetSymbol(SqlExprName name, ReceiverLookup lookup)
    {
        // Uses NameFormat.MatchOriginal, while column names inside tables are keyed from
        // KeepOriginal.
        return lookup.Resolver.GetSymbol(
            lookup.Resolver.KeyFactory.CreateKey(name.GetName(NameFormat.MatchOriginal)));
    }

    private static IReadOnlyList<TSqlXmlQuerySourceIndex.Source> GetQuerySources(
        bool forMarker,
        ReceiverLookup lookup)
    {
        var parents = lookup.Parents;
        // Takes the sources of the first matching parent in Parents order. UPDATE and DELETE
        // parents qualify only in marker mode, and the result is empty when no parent matches.
        foreach (var parent in parents)
        {
            if (parent is SqlSelect || forMarker && parent is SqlUpdateStatement or SqlDelete)
            {
                return TSqlXmlQuerySourceIndex.Get(parent, parents, lookup.Resolver.KeyFactory)
                    .Sources;
            }
        }

        return Array.Empty<TSqlXmlQuerySourceIndex.Source>();
    }

    // When the receiver is a plain column name, T-SQL resolves it against the tables in
    // scope, so check the enclosing query's sources directly (only one of them can
    // legitimately own the column).
    private static SqlSymbolType? GetFromTableColumnType(
        SqlExpr receiver,
        bool forMarker,
        ReceiverLookup lookup)
    {
        string receiverName;
        string? qualifierName = null;
        // Only a bare name, or a name with a single-name qualifier, is handled. For example, t.col
        // gives receiverName col and qualifierName t, while deeper names return null.
        switch (receiver)
        {
            case TSqlSingleNameExpr nameExpr:
                receiverName = nameExpr.GetName(NameFormat.KeepOriginal);
                break;
            case TSqlQualifiedNameExpr { Left: TSqlSingleNameExpr qualifier, Right: { } name }:
                receiverName = name.GetName(NameFormat.KeepOriginal);
                qualifierName = qualifier.GetName(NameFormat.KeepOriginal);
                break;
            default:
                return null;
        }

        var keyFactory = lookup.Resolver.KeyFactory;
        var columnKey = keyFactory.CreateKey(receiverName);
        string? qualifierKey = qualifierName is { } raw
            ? keyFactory.CreateKey(raw)?.Key
            : null;

        SqlSymbolType? resolved = null;
        SqlSymbolType? xmlType = null;
        var matches = 0;
        // Every matching source increments matches. resolved keeps the last type seen, and xmlType
        // records whether any match was Xml.
        void TakeColumn(SqlSymbolType? type)
        {
            resolved = type;
            matches++;
            if (type == SqlType.Xml)
            {
                xmlType = type;
            }
        }

        foreach (var source in GetQuerySources(forMarker, lookup))
        {
            // A qualifier limits the scan to the source whose exposed key equals the qualifier
            // key, compared case-insensitively.
            if (qualifierName is not null
                && !string.Equals(qualifierKey, source.ExposedKey, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // CTE columns are read only in marker mode. Either way the loop moves on, so a CTE
            // source is never looked up as a table.
            if (source.CteColumns is { } cteColumns)
            {
                if (forMarker
                    && columnKey?.Key is { } columnName
                    && cteColumns.TryGetValue(columnName, out var cteColumnDefinition))
                {
                    TakeColumn(TSqlTypeSolver.Instance.GetType(cteColumnDefinition, key => lookup.Resolver.GetSymbol(key)));
                }

                continue;
            }

            if (ReadDeclaredTable(source, lookup) is not { } table)
            {
                continue;
            }

            // In strict mode, tables with altered columns are skipped. The null-forgiving
            // columnKey is passed to the lookup as is.
            if (!table.HasAlteredColumns || forMarker)
            {
                if (table.GetSymbol(columnKey!) is IColumnSymbol column)
                {
                    TakeColumn(column.Type);
                }
            }
        }

        // Example: col found in two joined tables, one typed Xml, gives matches 2. Strict mode
        // returns null, while marker mode returns Xml. With zero matches, both modes return null.
        if (matches != 1)
        {
            return forMarker ? xmlType : null;
        }

        return resolved;
    }

    private static ITableSymbol? ReadDeclaredTable(TSqlXmlQuerySourceIndex.Source source, ReceiverLookup lookup)
    {
        // Rejects sources without a TableKey, routine CTEs, and names the resolver maps to a CTE
        // symbol. This name check uses TSqlSymbolKeyFactory.Instance rather than the resolver's
        // key factory.
        if (source.TableKey is not { } tableKey
            || IsRoutineCommonTableExpression(tableKey, lookup)
            || lookup.Resolver.GetSymbol(
                    TSqlSymbolKeyFactory.Instance.CreateKey(source.TableName))
                is ICommonTableExpressionSymbol)
        {
            return null;
        }

        return lookup.Resolver.GetSymbol<ITableSymbol>(source.TableName);
    }

    private static bool IsRoutineCommonTableExpression(string tableKey, ReceiverLookup lookup)
    {
        foreach (var cteName in lookup.RoutineCteNames)
        {
            // Each routine CTE name is turned into a key before the case-insensitive comparison,
            // so it is compared the same way as table keys.
            if (string.Equals(lookup.Resolver.KeyFactory.CreateKey(cteName)?.Key, tableKey, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }
}
