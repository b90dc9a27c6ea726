/*
 * Rewrites single-argument IS_NAN calls as a text comparison. IS_NAN(x) becomes TO_VARCHAR(x) =
 * 'NaN', so the check relies on how NaN renders as text. Calls with any other argument count are
 * not handled here.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.BQToSnow.MathematicalFunctions
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQIsNanReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// The constant holds its own single quotes, so it is emitted as the quoted string literal
        /// 'NaN'.
        /// </summary>
        private const string NanSqlLiteral = "'NaN'";

        protected override object SelectionKey => "IS_NAN";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var originalArgument = node.ArgumentList.Arguments[0].GetExpression();
            // An argument with no plain expression cannot be wrapped, so the call is returned
            // unchanged.
            if (originalArgument == null)
            {
                return node;
            }

            var arg = new List<SqlArgumentBase>{
                Sql.Argument(originalArgument)
            };
            var leftOperand = Sql.FunctionExpr(
                                Sql.SingleNameExpr("TO_VARCHAR"),
                                Sql.ArgumentList(arg));
            var rightOperand = Sql.LiteralExpr(Sql.Literal(NanSqlLiteral, LiteralKind.String));

            // For example, IS_NAN(ratio) becomes TO_VARCHAR(ratio) = 'NaN'.
            return Sql.Eql(leftOperand, rightOperand);
        }
    }
}
