using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Mines column-subject <c>IS NULL</c> / <c>IS NOT NULL</c> predicates as
    /// enforceable candidate evidence (ADR-0049 item 1). The value collector
    /// base does the resolution, population and classification; this derived
    /// selects the node and emits the operator spelling.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedNullPredicateCollector : TestbedValuePredicateCollectorBase<ISqlNullCheck>
    {
        private const string IsNullOperator = "IS NULL";
        private const string IsNotNullOperator = "IS NOT NULL";

        [ImportingConstructor]
        public TestbedNullPredicateCollector(
            Miberia.Snow.Assessment.Testbed.ITestbedMiningStore store,
            Miberia.Snow.Assessment.IMigrationDataService migrationDataService,
            IValueExpressionClassifier classifier,
            ICopiedColumnTracer copiedColumnTracer)
            : base(store, migrationDataService, classifier, copiedColumnTracer)
        {
        }

        /// <summary>
        /// Unlike the null filter collector, both polarities record here, and only through the
        /// named-column operand rule.
        /// </summary>
        protected sealed override void EnterNodeLogic(ISqlNullCheck node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
            {
                return;
            }

            SqlExpr subject = node.GetNullCheckOperand();
            IColumnSymbol? column = MiningResolution.ResolveNamedColumnOperand(subject, ctx.SymbolResolver);
            if (column == null)
            {
                return;
            }

            // No values or pattern nodes: the operator carries the polarity.
            AddClassifiedConstantPredicate(
                ctx,
                column,
                node.IsNegated() ? IsNotNullOperator : IsNullOperator,
                [],
                [],
                subject,
                null);
        }
    }
}
