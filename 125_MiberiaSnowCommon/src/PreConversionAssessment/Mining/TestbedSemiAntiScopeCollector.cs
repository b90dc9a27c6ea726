using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Passes each subquery to the current SEMI/ANTI capture frame, so the table and column
/// collectors that follow report against a narrow scope. The frame decides which subquery
/// qualifies; this one only hands it the subqueries.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TestbedSemiAntiScopeCollector(
    ITestbedMiningStore store,
    IMigrationDataService migrationDataService)
    : TestbedMiningCollectorBase<SqlSubQuery>(store, migrationDataService)
{
    protected sealed override void EnterNodeLogic(SqlSubQuery node, PreConversionAssessmentContext ctx)
    {
        // Every subquery is offered, nested ones included; the frame alone decides whether to open
        // its scope.
        ctx.CurrentSemiAntiFrame?.EnterScope(node);
    }
}
