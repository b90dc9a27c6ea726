/*
 * Flags the BEGIN, END and LAST functions when periods are split rather than kept as a datatype.
 * Each matched call keeps its shape, gets an SCC_23784_PERIOD_FUNCTION issue naming the specific
 * function, and its arguments are not walked.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSplitPeriodRelatedFunctionsReplacer
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;
        protected override object[] GetSelectionKeys() => new object[] { "BEGIN", "END", "LAST" };

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            return !context.UsePeriodDatatype
                   && context.PeriodDataTypeShouldBeSplitted;
        }

        protected override void BeforeChildren(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Children are skipped ahead of the base call, so nested period functions within the
            // arguments are not decorated separately.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // The denormalized name is upper-cased before building the argument, so a call written
            // end(p) yields PERIOD END FUNCTION whatever its original casing.
            var functionName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.Denormalized).ToUpper();
            var ewiArgument = "PERIOD " + functionName + " FUNCTION";

            var newNode = node;
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.SCC_23784_PERIOD_FUNCTION, CommentPos.Above,
                ewiArgument);
            return newNode;
        }
    }
}
