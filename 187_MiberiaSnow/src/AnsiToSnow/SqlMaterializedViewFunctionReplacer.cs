/*
 * Flags calls to user defined functions anywhere inside a CREATE MATERIALIZED VIEW when the
 * context maps those functions to a procedure target. IsApplicable first checks that the topmost
 * code unit in the context's hierarchy came from a materialized view, then defers to the
 * overridable CustomIsApplicable. That method resolves the call through the type solver and symbol
 * resolver and checks the configured transformation. NewNode decorates the call and returns it
 * unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow
{
    /// <summary>
    /// Flags user defined functions used inside materialized views.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlMaterializedViewFunctionReplacer :
        SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <inheritdoc/>
        protected override bool IsApplicable(SqlFunctionExpr node, ToSnowContext context)
        {
            var highestCodeUnit = context.CodeUnitInformationHierarchy.GetHighestCodeUnit();

            // With the null-conditional, a missing code unit fails the type test, so the call is
            // skipped.
            if (highestCodeUnit?.OriginalNode is not SqlCreateMaterializedView)
            {
                return false;
            }

            return this.CustomIsApplicable(node, context);
        }

        /// <inheritdoc/>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, ToSnowContext ctx)
        {
            // The issue attached is UDFDefaultValueColumn, the same name the column default
            // replacer uses.
            this.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UDFDefaultValueColumn);

            return node;
        }

        /// <summary>
        /// Custom logic to determine if the function should be replaced.
        /// </summary>
        /// <param name="node">SqlFunctionExpr node.</param>
        /// <param name="context">Transpiler context.</param>
        /// <returns>If the function should be replaced.</returns>
        protected virtual bool CustomIsApplicable(SqlFunctionExpr node, ToSnowContext context)
        {
            if (context.TypeSolver.IsUserDefinedFunction(node, key => context.SymbolResolver.GetSymbol(key), out _, out var symbol))
            {
                // Returns true only when a transformation map exists, it has an entry for the
                // symbol's key, and that entry is ToSsProcedure.
                return context.UserDefinedFunctionTargetTransformation is not null
                       && UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                           context.UserDefinedFunctionTargetTransformation,
                           symbol.Key.Key,
                           out var target)
                       && target is FunctionTargetTransformation.ToSsProcedure;
            }

            return false;
        }
    }
}
