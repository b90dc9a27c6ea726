using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Mines column-shaped <c>[NOT] LIKE</c> / <c>[NOT] ILIKE</c> predicates
    /// with compiled pattern evidence (ADR-0049 item 6). The shared value
    /// collector base does the resolution, population and classification;
    /// this derived only selects the node type.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedLikePredicateCollector :
        TestbedLikePredicateCollectorBase<Miberia.AnsiSql.AST.SqlLikeExpression>
    {
        /// <summary>
        /// Needs the classifier and the copied-column tracer only so it can pass them to the
        /// value-collector base.
        /// </summary>
        [ImportingConstructor]
        public TestbedLikePredicateCollector(
            Miberia.Snow.Assessment.Testbed.ITestbedMiningStore store,
            Miberia.Snow.Assessment.IMigrationDataService migrationDataService,
            IValueExpressionClassifier classifier,
            ICopiedColumnTracer copiedColumnTracer)
            : base(store, migrationDataService, classifier, copiedColumnTracer)
        {
        }
    }
}
