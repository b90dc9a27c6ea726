/*
 * Decides whether a column reference names a given sys.parameters column and reports the qualifier
 * it was written with. HelperColumn can then build further references under that same qualifier.
 * Resolution tries the symbol resolver first. If the column does not resolve to a built-in table
 * or view, it falls back to the source mapped for the alias.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Resolves sys.parameters column references, including references through a mapped source alias.
/// </summary>
public static class SystemParametersColumnScope
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static bool IsParametersColumn(
        SqlExpr operand,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper,
        string sourceColumnName,
        out string alias)
    {
        alias = string.Empty;
        // The cheap name check comes first. It ignores case and delimiters, so p.[Object_Id]
        // passes for "object_id".
        if (!GetSimpleColumnName(operand).StripIdentifierDelimiters().Equals(sourceColumnName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        string? resolvableName = GetResolvableName(operand);
        if (resolvableName == null)
        {
            return false;
        }

        // The alias keeps its delimiters and stays set even when a later step returns false.
        if (operand is TSqlQualifiedNameExpr qualified)
        {
            alias = qualified.Left.GetName(NameFormat.Ascii);
        }

        IColumnSymbol? column = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(resolvableName);
        // When the column resolves to a built-in object, that object's schema.object name alone
        // decides the result. There is no fallback to the alias mapping in that case.
        if (column?.Parent is IDdlSymbol { } builtinTable && mapper.IsBuiltinViewOrTable(column.Parent))
        {
            return TSqlSystemParametersCatalog.IsParametersView(builtinTable.SchemaName + "." + builtinTable.ObjectName);
        }

        // The fallback needs a qualifier, so an unresolved unqualified name is rejected.
        if (string.IsNullOrEmpty(alias) ||
            !SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(ctx, mapper, alias, out string sourceBuiltin))
        {
            return false;
        }

        IDdlSymbol? mapped = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(sourceBuiltin);
        return mapped != null && TSqlSystemParametersCatalog.IsParametersView(mapped.SchemaName + "." + mapped.ObjectName);
    }

    /// <summary>
    /// An empty alias gives a bare column name. Any other alias gives alias.column.
    /// </summary>
    public static SqlExpr HelperColumn(string column, string alias) =>
        string.IsNullOrEmpty(alias)
            ? Sql.SingleNameExpr(column)
            : Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(alias),
                Sql.SingleNameExpr(column));

    private static string GetSimpleColumnName(SqlExpr operand) =>
        operand switch
        {
            TSqlQualifiedNameExpr qualified => qualified.Right.GetName(NameFormat.Ascii),
            TSqlSingleNameExpr single => single.GetName(NameFormat.Ascii),
            _ => string.Empty
        };

    private static string? GetResolvableName(SqlExpr operand) =>
        operand switch
        {
            TSqlQualifiedNameExpr qualified => qualified.GetName(NameFormat.Ascii),
            TSqlSingleNameExpr single => single.GetName(NameFormat.Ascii),
            _ => null
        };
}
