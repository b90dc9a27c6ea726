/*
 * Handles PERIOD function calls with the SCC_23784_PERIOD_FUNCTION issue when periods are split
 * instead of kept as a datatype. The comment-out base drives the replacement and asks this class
 * for the issue and its argument list.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSplitPeriodFunctionReplacer : BaseCommentOutEwiReplacer<SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;
        protected override object SelectionKey => PeriodFunctionName;
        private const string PeriodFunctionName = "PERIOD";
        
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // This is checked before the datatype flags: a PERIOD call whose parent is owned by a
            // valid-time qualifier is never flagged, even when splitting is requested.
            if (PeriodConversionUtils.IsOwnedByValidTimeQualifier(context.Parent))
            {
                return false;
            }

            return !context.UsePeriodDatatype
                   && context.PeriodDataTypeShouldBeSplitted;
        }

        protected override IssueName IssueToApply(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            return IssueName.SCC_23784_PERIOD_FUNCTION;
        }

        /// <summary>
        /// Returns a fresh one-element array holding PERIOD on each call.
        /// </summary>
        protected override string[] EwiArguments(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            return new string[]
            {
                PeriodFunctionName
            };
        }
    }
}
