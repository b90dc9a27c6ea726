/*
 * Drops an outer-join marker that cannot be converted. The bare inner expression is returned in
 * its place, decorated with an OperatorSignNotSupported issue.
 */
namespace Miberia.Snow.RSToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using System.ComponentModel.Composition;

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExprOuterJoinReplacer : SingleReplaceAstDelegate<SqlExprOuterJoin, SqlExpr, RSToSnowContext>
    {
        /// <summary>
        /// Applies only when the marker is not convertible for the current item instance.
        /// Convertible markers are left for other handling.
        /// </summary>
        protected override bool IsApplicable(
            SqlExprOuterJoin node,
            RSToSnowContext context)
            => !node.IsConvertibleOuterJoinExpression(context.ItemInstance);

        protected override SqlExpr NewNode(
            SqlExprOuterJoin node,
            RSToSnowContext ctx)
        {
            var expression = node.Expression;
            
            // The issue decoration is attached to the returned expression, so it stays in the
            // output where the marker used to be.
            EwiProcessor.AddEwiDecoration(
                expression,
                ctx,
                IssueName.OperatorSignNotSupported);

            return expression;
        }
    }
}
