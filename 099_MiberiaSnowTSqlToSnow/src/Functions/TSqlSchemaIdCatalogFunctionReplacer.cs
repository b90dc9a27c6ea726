/*
 * Replaces a one-argument SCHEMA_ID call with that argument itself. This applies only when the
 * argument is a simple name NAME and the catalog mapping of the base class resolves it to exactly
 * one column, SCHEMA_NAME. IsApplicable does all the checking, and NewNode just returns the
 * argument expression.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces T-SQL <c>SCHEMA_ID(name)</c>, where <c>name</c> maps to the single catalog column
/// <c>SCHEMA_NAME</c>, with that argument itself.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlSchemaIdCatalogFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
{
    [ImportingConstructor]
    public TSqlSchemaIdCatalogFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    protected override object SelectionKey { get; } = "SCHEMA_ID";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // SCHEMA_ID with no argument, or with more than one, is left to other handling.
        if (node.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        SqlExpr nameArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr;
        // The name test comes before the mapper lookup, and all string comparisons ignore case.
        return GetSimpleName(nameArgument)
                   .Equals("NAME", StringComparison.OrdinalIgnoreCase) &&
               TryGetMappedCatalogColumn(nameArgument, context, out _, out var columns) &&
               columns.Count == 1 &&
               columns[0].Equals("SCHEMA_NAME", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// For example, `SCHEMA_ID(name)` over a view mapped to SCHEMA_NAME becomes just `name`.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx) =>
        FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr;
}
