/*
 * Mines ILIKE predicates by binding TestbedLikePredicateCollectorBase to SqlILikeExpression; all
 * behaviour comes from that base.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Exported under the same contract name and delegate type as the other collectors, so it is
    /// composed alongside them.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedILikePredicateCollector : TestbedLikePredicateCollectorBase<SqlILikeExpression>
    {
        [ImportingConstructor]
        public TestbedILikePredicateCollector(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService,
            IValueExpressionClassifier classifier,
            ICopiedColumnTracer copiedColumnTracer)
            : base(store, migrationDataService, classifier, copiedColumnTracer)
        {
        }
    }
}
