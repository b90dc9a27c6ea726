/*
 * Removes the TYPE_NAME wrapper from a catalog type-id column when the system catalog mapper maps
 * that column to DATA_TYPE, so only the column expression remains in place of the function call.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces TYPE_NAME(USER_TYPE_ID) and TYPE_NAME(SYSTEM_TYPE_ID) over catalog columns that map
/// to INFORMATION_SCHEMA.COLUMNS.DATA_TYPE with the mapped column itself.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlTypeNameCatalogFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
{
    [ImportingConstructor]
    public TSqlTypeNameCatalogFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    protected override object SelectionKey => "TYPE_NAME";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (node.ArgumentList.Arguments.Count != 1)
            return false;

        var columnExpr = node.GetArgumentAt<SqlArgument>(0)?.Expr;
        var columnName = GetSimpleName(columnExpr);
        // The check uses the column's simple name and ignores case, so both user_type_id and
        // SYSTEM_TYPE_ID qualify.
        if (!columnName.Equals("USER_TYPE_ID", StringComparison.OrdinalIgnoreCase)
            && !columnName.Equals("SYSTEM_TYPE_ID", StringComparison.OrdinalIgnoreCase))
            return false;

        // The column must map to exactly one target column, and that column must be DATA_TYPE; any
        // other mapping leaves TYPE_NAME in place.
        if (!TryGetMappedCatalogColumn(columnExpr, context, out _, out var mappedColumns)
            || mappedColumns.Count != 1)
            return false;

        return mappedColumns[0].Equals("DATA_TYPE", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the single argument, so TYPE_NAME(c.user_type_id) becomes c.user_type_id.
    /// </summary>
    protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        => node.GetArgumentAt<SqlArgument>(0)?.Expr;
}
