/*
 * Rewrites DATE_ADD calls as Snowflake DATEADD with a day unit and records the function as a
 * direct migration in the assessment data.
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
    public class HvDateAddReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        protected override object SelectionKey => "DATE_ADD";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            AssessmentDecorations.SetMigrationStatus(ctx.OriginalNode as ISqlNodeWithSignature, ctx.ItemInstance, FunctionMigrationStatus.Direct);

            SqlSingleNameExpr dateDiffName = Sql.SingleNameExpr("DATEADD");
            SqlArgument firstArg = Sql.Argument(Sql.SingleNameExpr("day"));
            // The original arguments are reversed and the unit is put first, so DATE_ADD(d, 7)
            // becomes DATEADD(day, 7, d). This relies on the source order being the date followed
            // by the count.
            var newArguments = node.ArgumentList.Arguments.Reverse().Prepend(firstArg);

            return node.Copy(dateDiffName, Sql.ArgumentList(newArguments.ToList()), ctx);
        }
    }
}
