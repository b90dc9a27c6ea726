using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.SyToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    /// <summary>
    /// Ast Delegate to replace the Sy LOG10 function with Snowflake's LOG function using base 10.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyLog10FunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
    {
        /// <summary>
        /// The name of the target function in Snowflake.
        /// </summary>
        private const string Log = "LOG";

        /// <summary>
        /// Gets the selection keys for this replacer.
        /// </summary>
        /// <returns>An array containing the function name selector.</returns>
        protected override object[] GetSelectionKeys()
        {
            return new object[] { "LOG10" };
        }

        /// <summary>
        /// Replaces the LOG10 function call with a call to LOG function with base 10 in Snowflake.
        /// </summary>
        /// <param name="node">The original function expression.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>A new function expression using Snowflake's LOG function.</returns>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
        {
            // The original arguments are kept in order behind the inserted base.
            var arguments = node.ArgumentList.Arguments.ToBuilder();

            // The base goes first, so LOG10(x) becomes LOG(10, x) with the same value.
            arguments.Insert(0, Sql.Argument(Sql.LiteralExpr(10)));

            // Copy keeps the rest of the original node and swaps in only the name and arguments.
            return node.Copy(Sql.SingleNameExpr((SqlIdent)Log), Sql.ArgumentList(arguments.Build()), ctx);
        }
    }
}
