/*
 * Rewrites COL_NAME(object_id, column_id) into a reference to a COLUMN_NAME column when both
 * arguments are catalog columns. The constructor receives the system catalog mapper through MEF
 * import and passes it to the base class. IsApplicable checks the argument shape, and NewNode
 * builds the sibling column from the second argument.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlColNameCatalogFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
    {
        [ImportingConstructor]
        public TSqlColNameCatalogFunctionReplacer(
            ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        protected override object SelectionKey => "COL_NAME";

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            TSqlToSnowContext context)
        {
            // Any other argument count goes unmatched and is left for other replacers.
            if (node.ArgumentList.Arguments.Count != 2)
            {
                return false;
            }

            var objectIdExpression = FunctionArgumentUtils
                .GetArgumentAt<SqlArgument>(node, 0)?.Expr;
            var columnIdExpression = FunctionArgumentUtils
                .GetArgumentAt<SqlArgument>(node, 1)?.Expr;
            // Both simple names are compared without regard to case. Both arguments must map to
            // catalog columns, and both mapped columns must share one catalog parent. So
            // COL_NAME(c.object_id, c.column_id) qualifies only when c's two columns come from the
            // same mapped catalog source.
            return GetSimpleName(objectIdExpression)
                    .Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase)
                && GetSimpleName(columnIdExpression)
                    .Equals("COLUMN_ID", StringComparison.OrdinalIgnoreCase)
                && TryGetMappedCatalogColumn(
                    objectIdExpression,
                    context,
                    out var objectIdColumn,
                    out _)
                && TryGetMappedCatalogColumn(
                    columnIdExpression,
                    context,
                    out var columnIdColumn,
                    out _)
                && SameCatalogParent(objectIdColumn, columnIdColumn);
        }

        protected override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            // Only the column_id argument is needed, because BuildSiblingColumn derives the
            // COLUMN_NAME column from it; the object_id argument is dropped.
            var columnIdExpression = FunctionArgumentUtils
                .GetArgumentAt<SqlArgument>(node, 1)?.Expr;
            return BuildSiblingColumn(columnIdExpression, "COLUMN_NAME");
        }
    }
}
