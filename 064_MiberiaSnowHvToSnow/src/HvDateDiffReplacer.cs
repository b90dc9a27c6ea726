/*
 * Rewrites DATE_DIFF calls as Snowflake DATEDIFF with a day unit and records the function as
 * directly migrated for assessment.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvDateDiffReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        protected override object SelectionKey => "DATE_DIFF";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            AssessmentDecorations.SetMigrationStatus(ctx.OriginalNode as ISqlNodeWithSignature, ctx.ItemInstance, FunctionMigrationStatus.Direct);

            SqlSingleNameExpr dateDiffName = Sql.SingleNameExpr("DATEDIFF");
            SqlArgument firstArg = Sql.Argument(Sql.SingleNameExpr("day"));
            // Reversing swaps the two dates and the unit goes first, so DATE_DIFF(a, b) becomes
            // DATEDIFF(day, b, a). Snowflake's DATEDIFF counts from its second argument to its
            // third.
            var newArguments = node.ArgumentList.Arguments.Reverse().Prepend(firstArg);

            return node.Copy(dateDiffName, Sql.ArgumentList(newArguments.ToList()), ctx);
        }
    }
}
