/*
 * Renames a LOCATE call with exactly two arguments to CHARINDEX. Calls with three arguments fail
 * this check and match the companion three-argument replacer instead, which passes GREATEST(start,
 * 1) as CHARINDEX's third argument so a start below 1 is raised to 1.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdLocateTwoArgumentFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Immediate;
        protected override object SelectionKey => "LOCATE";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            return node.Copy(Sql.SingleNameExpr("CHARINDEX"), null, ctx);
        }
    }
}
