/*
 * Decides whether a comparison operand is a name column that is rerouted to an INFORMATION_SCHEMA
 * object. The operand must be a simple column called name under the identifier comparer. The
 * case-fold helper can confirm it directly. Otherwise the column's symbol must belong to a
 * built-in catalog view or table that is not a key-constraints object, and the mapper must map
 * name from a single source column on an object whose target starts with the prefix.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Detects <c>name</c> operands that will be rerouted to Snowflake
/// <c>INFORMATION_SCHEMA.*</c> objects during T-SQL → Snow conversion.
/// </summary>
public static class TSqlReroutedCatalogNameOperand
{
    const string InformationSchemaPrefix = "INFORMATION_SCHEMA.";

    public static bool IsReroutedCatalogName(
        SqlExpr operand,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper)
    {
        if (!TSqlSystemTablesUtilities.IdentifierComparer.Equals(
                TSqlSystemObjectKindPredicate.GetSimpleColumnName(operand),
                "name"))
        {
            return false;
        }

        if (TSqlSystemCatalogNameCaseFold.IsReroutedNameColumn(operand, ctx, mapper))
        {
            return true;
        }

        string? columnName;
        IDdlSymbol? dd;
        if (operand.TryGetName(NameFormat.Default, out columnName)
            && ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName)
                is {} columnSymbol
            && columnSymbol.Parent is IDdlSymbol parent
            && mapper.IsBuiltinViewOrTable(parent)
            && !TSqlSystemTablesUtilities.IsKeyConstraintsObject(parent))
        {
            dd = parent;
        }
        else
        {
            return false;
        }

        // A mapping whose target is information_schema.tables still passes because the prefix
        // check ignores case; a target outside that schema, or name built from two source columns,
        // returns false.
        if (mapper.TryToMapColumn(dd, "name", out _, out var sourceColumns)
            && sourceColumns.Count == 1
            && mapper.TryGetMapping(dd, out var mapping)
            && mapping is not null
            && mapping.TargetObject.StartsWith(InformationSchemaPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }
}
