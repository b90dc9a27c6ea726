/*
 * Marks additions and subtractions mixing periods and intervals as unsupported when the period
 * datatype is kept and the interval datatype is not enabled. IsApplicable fills a
 * TdPeriodIntervalArithmeticParts through TdIntervalPeriodExpressionHelper, and that type is the
 * local context BeforeChildren and NewNode take by ref. NewNode copies the plus or minus node and
 * decorates the copy with SCC_24435_INTERVAL_DATATYPE_NOT_SUPPORTED.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public sealed class TdUnsupportedPeriodIntervalArithmeticReplacer
        : TdSingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, T12ToSnowReplacerContext, TdPeriodIntervalArithmeticParts>
    {
        /// <summary>
        /// Optional import; it is null when nothing is exported, which the final applicability
        /// check treats like the interval datatype being off.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;

        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;
        [ImportingConstructor]
        public TdUnsupportedPeriodIntervalArithmeticReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(
            SqlCalculationOperation node,
            T12ToSnowReplacerContext context,
            out TdPeriodIntervalArithmeticParts localCtx)
        {
            // The out parameter must be assigned on every path, so it is reset to default before
            // any early return. The helper only runs, and overwrites it, once the error and
            // datatype checks pass.
            localCtx = default;

            if (node.IsError
                || !context.UsePeriodDatatype
                || !TdIntervalPeriodExpressionHelper.TryGetArithmeticParts(node, context, out localCtx))
            {
                return false;
            }

            // A missing service or a false flag leaves the replacer active; only true turns it
            // off.
            return migrationDataService?.UseIntervalDatatype != true;
        }

        protected override void BeforeChildren(
            SqlCalculationOperation node,
            T12ToSnowReplacerContext ctx,
            ref TdPeriodIntervalArithmeticParts localCtx)
        {
            // Children are skipped before the base call, so the operands are not visited
            // separately.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        protected override SqlExpr NewNode(
            SqlCalculationOperation node,
            T12ToSnowReplacerContext ctx,
            ref TdPeriodIntervalArithmeticParts localCtx)
        {
            // Plus and minus nodes are copied with null arguments, so the decoration goes on a new
            // node. The minus copy is cast so the switch arms share the SqlCalculationOperation
            // type. Any other calculation subclass reaching here throws InvalidOperationException
            // naming its runtime type.
            var replacementNode = node switch
            {
                SqlPlus plusNode => plusNode.Copy(null, null, ctx),
                SqlMinus minusNode => (SqlCalculationOperation)minusNode.Copy(null, null, ctx),
                _ => throw new InvalidOperationException(
                    $"Unsupported PERIOD interval arithmetic operation: {node.GetType().Name}.")
            };

            EwiProcessor.AddEwiDecoration(
                replacementNode,
                ctx,
                IssueName.SCC_24435_INTERVAL_DATATYPE_NOT_SUPPORTED);

            return replacementNode;
        }
    }
}
