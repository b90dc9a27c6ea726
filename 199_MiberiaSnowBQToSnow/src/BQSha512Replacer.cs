/*
 * Rewrites a one-argument SHA512 call into SHA2_BINARY with the original argument followed by a
 * literal 512. IsApplicable accepts only that arity. NewNode then copies the node with the new
 * function name and a rebuilt two-item argument list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// BigQuery's <c>SHA512</c> has no Snowflake builtin of the same name.
    /// Append 512 to get SHA2_BINARY(expr, 512).
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQSha512Replacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "SHA512";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // Only the single-argument form is accepted here; calls with any other number of
            // arguments are rejected.
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var arg512 = Sql.SignedNumericLiteral(512);
            // The original first argument node is reused as is, so the hashed expression is kept,
            // and 512 is the digest size that SHA2_BINARY takes as its second argument.
            var argList = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                node.ArgumentList.Arguments[0],
                Sql.Argument(arg512)
            });
            return node.Copy(
                Sql.SingleNameExpr((SqlIdent)"SHA2_BINARY"),
                argList, ctx);
        }
    }
}
