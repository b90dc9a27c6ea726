/*
 * Renames YEARNUMBER_OF_CALENDAR calls to YEAR, or to YEAROFWEEKISO when a second argument reads
 * 'ISO' in any letter case, and keeps only the first argument.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Functions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdYearNumberOfCalendarFunctionReplacer: TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.SimpleRename;

        protected override object SelectionKey => "YEARNUMBER_OF_CALENDAR";

        protected override SqlFunctionExpr NewNode( SqlFunctionExpr node,  T12ToSnowReplacerContext ctx)
        {
            string targetName = "YEAR";
            // The comparison includes the quotes, so 'iso' matches after upper-casing but an
            // unquoted ISO does not; a call with three or more arguments falls back to YEAR.
            if (node.ArgumentList.Arguments.Count == 2 &&
                node.ArgumentList.Arguments.GetArgumentAt(1).GetNonTopLevelObjectName().ToUpperInvariant().Equals("'ISO'"))
                targetName = "YEAROFWEEKISO";
            // Only the first argument is kept, so YEARNUMBER_OF_CALENDAR(d, 'ISO') becomes
            // YEAROFWEEKISO(d).
            List<SqlArgumentBase> arguments = new List<SqlArgumentBase>
            {
                node.ArgumentList.Arguments.First,
            };
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident(targetName)),
                Sql.ArgumentList(arguments));
        }
    }
}
