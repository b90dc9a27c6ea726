/*
 * Converts interval literals whose direct parent is not a binary operation. Inside an INSERT
 * VALUES constructor or a local variable assignment, the literal becomes a plain string literal
 * holding the Snowflake interval text, and it gets an extra EWI when an assignment is among its
 * ancestors. Anywhere else the node is kept and decorated with an EWI.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Sql = Miberia.AnsiSql.AST.SqlEmit;
namespace Miberia.Snow.BQToSnow{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQIntervalExpReplacer : SingleReplaceAstDelegate<SqlIntervalLiteral, SqlLiteralExpr, BQToSnowContext>
    {
        #region Methods
        /// <summary>
        /// Only the direct parent is checked, so an interval nested deeper under a binary operation
        /// still qualifies.
        /// </summary>
        protected override bool IsApplicable(SqlIntervalLiteral node, BQToSnowContext context)
            => context.Parent is not SqlBinaryOperation;
        protected override SqlLiteralExpr NewNode(SqlIntervalLiteral node, BQToSnowContext ctx){
            SqlLiteralExpr newNode;
            // Any ancestor counts, not only the direct parent.
            if (ctx.GetParents().Any(ctx, (n, x) => x is SqlInsertValuesConstructor or SqlLocalVariableAssignExpression))
            {
                // Create the literal inside an intermediate constructor or as direct value of an assigment in a local variable declaration
                string literalValue = BQIntervalLiteralUtils.GenerateSfIntervalLiteral(node);
                var createdLiteral = Sql.Literal(literalValue);
                newNode = Sql.LiteralExpr(createdLiteral);
                if (ctx.GetParents().Any(ctx, (n, x) => x is SqlLocalVariableAssignExpression))
                {
                    EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName._993);
                }
            }
            else
            {
                // The original interval node is returned unchanged apart from its decoration.
                newNode = node;
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName._407, args: [string.Empty]);
            }
            return newNode;
        }
        #endregion
    }
}
