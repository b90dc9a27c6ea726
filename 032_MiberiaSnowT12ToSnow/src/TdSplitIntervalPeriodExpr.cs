/*
 * Flags functions selected by the INTERVAL key when the period datatype is off and splitting is
 * requested. The node is not rebuilt, only decorated with the SCC_23784_PERIOD_FUNCTION issue, and
 * its children are not visited.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSplitIntervalPeriodExpr
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {

        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

        protected override object SelectionKey => "INTERVAL";

        private const string Argument = "PERIOD INTERVAL OPERATOR";

        protected override bool IsApplicable(SqlFunctionExpr node,
            T12ToSnowReplacerContext context)
        {
            // This is the opposite UsePeriodDatatype condition from
            // TdUnsupportedIntervalPeriodDurationReplacer, which shares the INTERVAL key, so at
            // most one of the two applies in a given context.
            return !context.UsePeriodDatatype
                   && context.PeriodDataTypeShouldBeSplitted;
        }

        protected override void BeforeChildren(SqlFunctionExpr node,
            T12ToSnowReplacerContext ctx)
        {
            // Skipping children before the base call keeps the visitor from walking inside the
            // flagged call.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // The original instance is returned, so the decoration lands on the existing node,
            // with Argument passed as the issue argument.
            var ret = node;
            EwiProcessor.AddEwiDecoration(ret, ctx, IssueName.SCC_23784_PERIOD_FUNCTION, CommentPos.Above, Argument);
            return ret;
        }
    }
}
