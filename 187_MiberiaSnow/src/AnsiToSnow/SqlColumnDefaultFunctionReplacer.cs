/*
 * Attaches an issue to a column DEFAULT constraint when its default expression calls a user
 * defined function that the context maps to a procedure target. IsApplicable only accepts default
 * clauses that have an option set and whose expression is a function call, then passes the call to
 * the overridable CustomIsApplicable. That method resolves the function through the type solver
 * and symbol resolver and checks the configured transformation. NewNode decorates the expression
 * with UDFDefaultValueColumn and returns the same constraint, so the tree shape does not change.
 */
namespace Miberia.Snow.AnsiToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;

    /// <summary>
    /// Flags user defined functions used as column default values.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlColumnDefaultFunctionReplacer :
        SingleReplaceAstDelegate<SqlDefaultColumnConstraint, SqlDefaultColumnConstraint, ToSnowContext>
    {
        /// <inheritdoc/>
        protected override bool IsApplicable(SqlDefaultColumnConstraint node, ToSnowContext context)
        {
            // Both tests must pass, so a default with no option or with a non-function expression
            // such as a literal is skipped.
            if (node.DefaultClause.DefaultOption.HasValue &&
                node.DefaultClause.GetExpressionValue() is SqlFunctionExpr functionExpr)
            {
                return this.CustomIsApplicable(functionExpr, context);
            }

            return false;
        }

        /// <inheritdoc/>
        protected override SqlDefaultColumnConstraint NewNode(SqlDefaultColumnConstraint node, ToSnowContext ctx)
        {
            this.EwiProcessor.AddEwiDecoration(node.DefaultClause.GetExpressionValue(), ctx, IssueName.UDFDefaultValueColumn);

            return node;
        }

        /// <summary>
        /// Custom logic to determine if column default function should be replaced.
        /// </summary>
        /// <param name="node">SqlFunctionExpr node.</param>
        /// <param name="context">Transpiler context.</param>
        /// <returns>If column default function should be replaced.</returns>
        protected virtual bool CustomIsApplicable(SqlFunctionExpr node, ToSnowContext context)
        {
            // Only calls that the type solver identifies as user defined go further, and symbol
            // lookups are delegated to the context's resolver.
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
