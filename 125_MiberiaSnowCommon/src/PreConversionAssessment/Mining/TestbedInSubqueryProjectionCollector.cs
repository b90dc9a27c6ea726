using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    // Inside a WHERE IN (subquery) capture scope, resolves the subquery's pending projected
    // name to its column when a FROM-clause table reference is reached, and records it on the
    // shared SemiAntiCaptureFrame.
	[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
	public class TestbedInSubqueryProjectionCollector : TestbedMiningCollectorBase<SqlTableOrQueryFactor>
    {
        [ImportingConstructor]
        public TestbedInSubqueryProjectionCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        {
        }

        protected sealed override void EnterNodeLogic(SqlTableOrQueryFactor node, PreConversionAssessmentContext ctx)
        {
            // Acts only while an IN-subquery frame is in scope and its projected name is still
            // pending, so only the first table reference reached resolves it.
            if (ctx.CurrentSemiAntiFrame is not { InScope: true, ProjectedName: { } projected })
                return;

            // The name is resolved here and not at IN-predicate entry because the subquery's
            // tables are in scope only from this point.
            ctx.CurrentSemiAntiFrame.ProjectedColumn = MiningResolution.ResolveColumn(projected, ctx.SymbolResolver);
            // Clearing the name stops later table references in the same subquery from overwriting
            // the resolved column.
            ctx.CurrentSemiAntiFrame.ProjectedName = null;
        }
    }
}
