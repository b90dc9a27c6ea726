/*
 * Rewrites a one-argument OBJECT_NAME whose argument is not a call and whose simple name is
 * OBJECT_ID. The argument must also resolve through the base class's catalog-column and
 * object-name-target lookups. The rewrite is a sibling column built from the original TSql
 * argument and the resolved view.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.AnsiSql.AST.SqlFunctionExpr,
    Miberia.AnsiSql.AST.SqlExpr,
    Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Converts OBJECT_NAME over a recognized OBJECT_ID reference into the
    /// mapped catalog name column.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public sealed class TSqlObjectNameCatalogFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
    {
        [ImportingConstructor]
        public TSqlObjectNameCatalogFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        protected override object SelectionKey => "OBJECT_NAME";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Any argument count other than one is left to other replacers.
            if (node.ArgumentList.Arguments.Count != 1)
            {
                return false;
            }

            var argument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr;

            // A nested call such as OBJECT_NAME(OBJECT_ID('x')) is excluded here; only name
            // references to an object_id column continue.
            if (argument is SqlFunctionExpr)
            {
                return false;
            }

            return GetSimpleName(argument).Equals("OBJECT_ID", System.StringComparison.OrdinalIgnoreCase) &&
                TryGetMappedCatalogColumn(argument, context, out _, out _) &&
                TryGetObjectNameTarget(argument, context, out _);
        }

        protected override SqlExpr? NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var argument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr;
            // The boolean result is ignored because IsApplicable has already required this lookup
            // to succeed for the same argument.
            TryGetObjectNameTarget(argument, ctx, out var view);
            var original = (SqlFunctionExpr)ctx.OriginalNode;
            // The column family comes from the original TSql call's argument, not from the node
            // being replaced.
            var family = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(original, 0)?.Expr;

            return BuildSiblingColumn(family, view);
        }
    }
}
