/*
 * Renames BigQuery COUNTIF to Snowflake COUNT_IF by copying the call under the new name, and
 * leaves DISTINCT uses unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCountIfReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey { get { return "COUNTIF"; } }

        /// <summary>
        /// Returning false leaves the original COUNTIF node in place.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Only rename the function when no DISTINCT keyword is used.
            // Snowflake doesn't have a COUNT_IF DISTINCT equivalent.
            if (FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 0) is SqlCompositeArgument first)
            {
                // Only the first pre-argument of the first argument is checked, so
                // COUNTIF(DISTINCT x) is skipped.
                return !(first.PreArguments.First is SqlSetQuantifierDistinct);
            }
            return true;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The copy keeps the original argument list and swaps only the function name.
            return node.Copy(Sql.SingleNameExpr((SqlIdent)"COUNT_IF"), null, ctx);
        }
    }
}
