/*
 * Decides whether a table reference names sys.partition_functions, sys.partition_schemes or
 * sys.destination_data_spaces. The written name must itself contain the sys schema segment. The
 * symbol resolved from the full name must also be a built-in the mapper accepts, in schema sys,
 * with one of those three object names.
 */
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Recognizes an explicitly sys-qualified reference to one of the built-in
/// partition catalog views.
/// </summary>
public static class TSqlPartitionCatalogMatch
{
    private const int QualifiedNameMinimumSegmentCount = 2;

    public static bool TryGetViewName(
        SqlTableOrQueryFactor factor,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper mapper,
        out string viewName)
    {
        viewName = string.Empty;
        // An unqualified partition_schemes fails here even if it would resolve into sys, because
        // only the written segments are checked.
        if (!HasExplicitSysSchema(factor.TableOrQuery))
        {
            return false;
        }

        var qualifiedName = factor.TableOrQuery.GetName();
        if (string.IsNullOrEmpty(qualifiedName))
        {
            return false;
        }

        var symbol = symbolResolver.GetSymbol<IDdlSymbol>(qualifiedName);
        if (!mapper.IsBuiltinViewOrTable(symbol) || symbol is null || !"sys".Equals(symbol.SchemaName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (!"partition_functions".Equals(symbol.ObjectName, StringComparison.OrdinalIgnoreCase)
            && !"partition_schemes".Equals(symbol.ObjectName, StringComparison.OrdinalIgnoreCase)
            && !"destination_data_spaces".Equals(symbol.ObjectName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The symbol's spelling is returned rather than the query text, so callers compare it
        // case-insensitively.
        viewName = symbol.ObjectName;
        return true;
    }

    private static bool HasExplicitSysSchema(ISqlName tableOrQuery)
    {
        var names = tableOrQuery.Names.ToList();
        if (names.Count < QualifiedNameMinimumSegmentCount)
        {
            return false;
        }

        // The segment before the last is the schema: for db.[sys].partition_schemes, names[1] is
        // [sys], which is stripped to sys.
        return "sys".Equals(CommonUtils.StripIdentifierDelimiters(names[names.Count - 2]), StringComparison.OrdinalIgnoreCase);
    }
}
