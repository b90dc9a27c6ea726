using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.SyToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.SyToSnow.Rules
{
    /// <summary>
    /// Ast Delegate to replace the Sy STRING function with Snowflake's ARRAY_TO_STRING function.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyStringFunctionReplacer: SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
    {
        /// <summary>
        /// A constant representing the ARRAY_TO_STRING SQL function.
        /// </summary>
        private const string ArrayToString = "ARRAY_TO_STRING";

        /// <summary>
        /// Gets the selection keys for this replacer.
        /// </summary>
        /// <returns>An array containing the function name selector.</returns>
        protected override object[] GetSelectionKeys()
        {
            return new object[] { "STRING" };
        }

        /// <summary>
        /// Creates a new SQL function node by using the string function in the replaced node.
        /// It takes the arguments list of the node, builds an `ArrayExpression` and then uses it in the function argument list.
        /// </summary>
        /// <param name="node">The original node representing a SQL function expression.</param>
        /// <param name="ctx">The context for converting SQL to Snow, providing necessary metadata and utilities.</param>
        /// <returns>A new SQL function expression of type `SqlFunctionExpr`, where the arguments have been converted to an array expression.</returns>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
        {
            // Every argument of STRING becomes one element of an array literal, keeping its
            // original order.
            List<SqlExpr> arrayExpressionBody = new();
            // Cast throws if an argument is not an SqlExpr.
            arrayExpressionBody.AddRange(node.ArgumentList.Arguments.Cast<SqlExpr>());
            // The explicit brackets make the array print as [a, b, c].
            SqlArrayExpression arrayExpression = (SqlArrayExpression)Sql.ArrayExpression(Sql.Lb(), Sql.Rb(), arrayElements: Sequence.Create<SqlExpr, SqlComma>(arrayExpressionBody));

            SqlArgument arrayExpressionArgument = Sql.Argument(arrayExpression);
            // The empty separator joins the elements with nothing between them, so STRING('a',
            // 'b') becomes ARRAY_TO_STRING(['a', 'b'], '') and yields 'ab'.
            SqlArgument stringSeparatorArgument = Sql.Argument(Sql.LiteralExpr(""));

            // Element order is fixed: the array first, then the separator, as ARRAY_TO_STRING
            // expects.
            List<SqlArgumentBase> newArguments = new() 
            { 
                arrayExpressionArgument,
                stringSeparatorArgument
            };

            // Copy keeps the rest of the original node; only the name and arguments change.
            return node.Copy(Sql.SingleNameExpr((SqlIdent)ArrayToString), Sql.ArgumentList(newArguments), ctx);
            
        }
    }
}
