/*
 * Marks INTERVAL calls over a period as unsupported when the period datatype is kept but the
 * interval datatype is not enabled. Applicability combines the node's error state, the context
 * flag, duration-part and element-type lookups from TdIntervalPeriodExpressionHelper, and the
 * optional migration data service. The replacement is the call itself, or a copy for composite
 * functions, decorated with SCC_24435_INTERVAL_DATATYPE_NOT_SUPPORTED.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public sealed class TdUnsupportedIntervalPeriodDurationReplacer
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;
        protected override object SelectionKey => "INTERVAL";

        /// <summary>
        /// Imported with AllowDefault, so it is null when no IMigrationDataService is exported; the
        /// only use goes through ?. and treats null like the interval datatype being off.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TdUnsupportedIntervalPeriodDurationReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(SqlFunctionExpr node,
            T12ToSnowReplacerContext context)
        {
            // Conditions run left to right and stop at the first false, so error nodes and
            // non-period contexts never reach the helpers. The final != true makes both a missing
            // service and UseIntervalDatatype false count as applicable; only an explicit true
            // disables this replacer.
            return !node.IsError
                   && context.UsePeriodDatatype
                   && TdIntervalPeriodExpressionHelper.TryGetDurationParts(node, out var startExpression, out var qualifier)
                   && TdIntervalPeriodExpressionHelper.TryGetPeriodElementType(startExpression, context, out _)
                   && migrationDataService?.UseIntervalDatatype != true;
        }

        protected override void BeforeChildren(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var replacementNode = node;
            // Composite functions are decorated on a copy made by Copy with null arguments, so the
            // decoration goes on the new node; any other function node is decorated in place.
            if (node is SqlCompositeFunction functionNode)
            {
                replacementNode = functionNode.Copy(null, null, null, ctx);
            }

            EwiProcessor.AddEwiDecoration(
                replacementNode,
                ctx,
                IssueName.SCC_24435_INTERVAL_DATATYPE_NOT_SUPPORTED);

            return replacementNode;
        }
    }
}
