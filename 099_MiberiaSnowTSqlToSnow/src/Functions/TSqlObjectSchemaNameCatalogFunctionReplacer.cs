/*
 * Rewrites OBJECT_SCHEMA_NAME over a bare OBJECT_ID column into a reference to the SEQUENCE_SCHEMA
 * column. This happens only when the argument's SCHEMA_ID sibling maps to that column alone.
 * IsApplicable checks this through the base class's sibling-column mapping, and NewNode builds the
 * replacement column from the same argument. The class is exported for the TSql->Snow conversion.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlObjectSchemaNameCatalogFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
{
    private const string ObjectIdColumn = "OBJECT_ID";
    private const string SchemaIdColumn = "SCHEMA_ID";
    private const string SequenceSchemaColumn = "SEQUENCE_SCHEMA";

    [ImportingConstructor]
    public TSqlObjectSchemaNameCatalogFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    protected override object SelectionKey => "OBJECT_SCHEMA_NAME";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only the one-argument form is handled.
        if (node.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        var expression = node.GetArgumentAt<SqlArgument>(0)?.Expr;

        // Only a bare OBJECT_ID column is answered, and only when its SCHEMA_ID sibling maps to
        // the single schema column of the sequence catalog.
        return expression is not SqlFunctionExpr
            && GetSimpleName(expression).Equals(ObjectIdColumn, StringComparison.OrdinalIgnoreCase)
            && TryGetMappedSiblingColumn(expression, SchemaIdColumn, context, out _, out var tables)
            && tables.Count == 1
            && tables[0].Equals(SequenceSchemaColumn, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var original = node;
        // When the context's OriginalNode is a function call, the argument is read from it instead
        // of from the node being replaced.
        if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
        {
            original = originalFunction;
        }

        var expression = original.GetArgumentAt<SqlArgument>(0)?.Expr;
        if (expression is null)
        {
            // With no readable argument, the node is returned unchanged.
            return node;
        }

        // Replaces the whole call with the sibling column that holds the sequence's schema.
        return BuildSiblingColumn(expression, SequenceSchemaColumn);
    }
}
