/*
 * Resolves symbols, chiefly custom types, inside the scope of a given database. GetDatabaseKey
 * takes the parent of a three-part scope key as that database key. Resolve temporarily opens the
 * database scope, plus its default schema when one is set, runs a lookup, and then closes exactly
 * the scopes it opened. ResolveCustomType builds on Resolve and fills in the database name when
 * the found symbol carries none.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

public static class TSqlUseDatabaseTypeResolver
{
    private const int DatabaseSchemaAndNameKeyCount = 3;

    public static ISymbolKey GetDatabaseKey(
        ICompound definition,
        IDecorable instance)
    {
        // Only a scope key of exactly three parts qualifies, and its ParentKey is returned; any
        // other count or a null definition yields null.
        if (definition?.GetScopeKey(instance) is IQualifiedSymbolKey { KeyCount: DatabaseSchemaAndNameKeyCount } databaseSchemaAndName)
        {
            return databaseSchemaAndName.ParentKey;
        }

        return null;
    }

    public static ISymbolKey GetDeclaringRoutineDatabaseKey(TSqlPreProcessContext context)
    {
        // The first parent with a signature definition supplies the scope key for the current item
        // instance.
        return GetDatabaseKey(context.GetParents().FirstOfType<ISqlNodeWithSignatureDefinition>(context), context.ItemInstance);
    }

    public static ISqlCustomTypeSymbol ResolveCustomType(
        IAnsiSymbolResolver symbolResolver,
        ISqlName typeName,
        ISymbolKey databaseKey,
        out string databaseName)
    {
        ISqlCustomTypeSymbol customTypeSymbol = Resolve(
            symbolResolver,
            databaseKey,
            () => symbolResolver.GetSymbol<ISqlCustomTypeSymbol>(typeName));

        databaseName = (customTypeSymbol as IDdlSymbol)?.DatabaseName ?? string.Empty;
        // When the symbol has no database name, the database key's own text is used instead. This
        // happens only if a custom type is actually registered under the full database, schema and
        // object key, which ties the symbol to that database.
        if (string.IsNullOrEmpty(databaseName) &&
            databaseKey is not null &&
            customTypeSymbol is IDdlSymbol { SchemaName: { Length: > 0 } schemaName, ObjectName: { Length: > 0 } objectName } &&
            IsDefinedInDatabase(symbolResolver, databaseKey, schemaName, objectName))
        {
            databaseName = databaseKey.Key;
        }

        return customTypeSymbol;
    }

    public static T Resolve<T>(
        IAnsiSymbolResolver symbolResolver,
        ISymbolKey databaseKey,
        Func<T> lookup)
    {
        // The count is kept so the finally block closes exactly as many scopes as were opened,
        // even if the lookup throws.
        int openedScopeCount = OpenDatabaseScopes(symbolResolver, databaseKey);
        try
        {
            return lookup();
        }
        finally
        {
            for (int i = 0; i < openedScopeCount; i++)
            {
                symbolResolver.CloseScope();
            }
        }
    }

    private static bool IsDefinedInDatabase(
        IAnsiSymbolResolver symbolResolver,
        ISymbolKey databaseKey,
        string schemaName,
        string objectName)
    {
        SqlSymbolKeyFactory keyFactory = symbolResolver.KeyFactory;
        QualifiedSymbolKey symbolKey = new([
            databaseKey,
            keyFactory.CreateKey(schemaName),
            keyFactory.CreateKey(objectName),
        ]);
        return symbolResolver.GetSymbol(symbolKey) is ISqlCustomTypeSymbol;
    }

    /// <summary>
    /// Returns 0 when there is no key or the database scope fails to open. It returns 1 when only
    /// the database scope opened, and 2 when the default schema scope under it also opened.
    /// </summary>
    private static int OpenDatabaseScopes(IAnsiSymbolResolver symbolResolver, ISymbolKey databaseKey)
    {
        if (databaseKey is null || !symbolResolver.OpenScope(databaseKey))
        {
            return 0;
        }

        if (!string.IsNullOrEmpty(symbolResolver.DefaultSchema) &&
            symbolResolver.OpenScope(new QualifiedSymbolKey([
                databaseKey,
                symbolResolver.KeyFactory.CreateKey(symbolResolver.DefaultSchema),
            ])))
        {
            return 2;
        }

        return 1;
    }
}
