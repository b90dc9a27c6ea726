using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for SQL Server SCHEMA_NAME() when it is nested inside catalog metadata functions
    /// such as COL_NAME() or OBJECT_NAME().
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlSchemaNameCatalogFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlSchemaNameCatalogFunctionReplacer"/> class.
        /// </summary>
        /// <param name="systemCatalogMapper">Common SQL Server catalog metadata mapper.</param>
        [ImportingConstructor]
        public TSqlSchemaNameCatalogFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        /// <inheritdoc/>
        protected override object SelectionKey => "SCHEMA_NAME";

        /// <inheritdoc/>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Only the single-argument form is handled; any other arity is left to other
            // replacers.
            if (node.ArgumentList.Arguments.Count != 1)
            {
                return false;
            }

            var nestedArgument = node.GetArgumentAt<SqlArgument>(0)?.Expr;

            // Exactly one candidate column is required, because with several the schema column
            // would be ambiguous.
            if (!TryGetMappedCatalogColumn(nestedArgument, context, out var baseColumn, out var candidateColumns)
                || candidateColumns.Count != 1)
            {
                return false;
            }

            baseColumn = candidateColumns[0];

            // Only these catalog columns already hold a schema name, so wrapping them in
            // SCHEMA_NAME would be redundant.
            return baseColumn is "TABLE_SCHEMA" or "OBJECT_SCHEMA" or "SCHEMA_NAME";
        }

        /// <inheritdoc/>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Unwraps SCHEMA_NAME and returns the nested catalog expression, which already yields
            // the schema name.
            return node.GetArgumentAt<SqlArgument>(0)?.Expr;
        }
    }
}
