/*
 * Flags period difference expressions when periods are split rather than kept as a datatype. The
 * node keeps its shape and receives the SCC_23784_PERIOD_FUNCTION issue with the PERIOD DIFF
 * OPERATORS argument, and its subtree is not walked further.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSplitPeriodDiffFunctionExprReplacer
        : TdSingleReplaceAstDelegate<TdPeriodDiffFunctionExpr, TdPeriodDiffFunctionExpr, T12ToSnowReplacerContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;
        private const string Argument = "PERIOD DIFF OPERATORS";

        /// <summary>
        /// evaluate the node if the period column is splitted.
        /// </summary>
        protected override bool IsApplicable(TdPeriodDiffFunctionExpr node, T12ToSnowReplacerContext context) =>
            !context.UsePeriodDatatype && context.PeriodDataTypeShouldBeSplitted;

        /// <summary>
        /// SkipChildren is requested before the base call, so nested period expressions inside the
        /// difference are not visited and not decorated a second time.
        /// </summary>
        protected override void BeforeChildren(TdPeriodDiffFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override TdPeriodDiffFunctionExpr NewNode(TdPeriodDiffFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Returning the same instance means the node is replaced by itself; the only effect is
            // the decoration placed above it.
            var ret = node;
            EwiProcessor.AddEwiDecoration(ret, ctx, IssueName.SCC_23784_PERIOD_FUNCTION, CommentPos.Above, Argument);
            return ret;
        }
    }
}
