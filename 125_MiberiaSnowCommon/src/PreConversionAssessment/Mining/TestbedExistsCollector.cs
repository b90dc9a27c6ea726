using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records a correlated EXISTS / NOT EXISTS gate and the columns the outer query correlates over, so resolve-back can
/// tell whether an anti-join's stale side is the row source or the gate that protects the join from empty source
/// partitions.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedExistsCollector : TestbedMiningCollectorBase<SqlExistsPredicate>
{
    [ImportingConstructor]
    public TestbedExistsCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
        : base(store, migrationDataService) { }

    protected sealed override void EnterNodeLogic(SqlExistsPredicate node,
                                                  PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope) return;
        // Opens a frame that nested nodes fill with table and columns; it must be closed in
        // ExitNode under the same scope check.
        ctx.BeginSemiAnti(KindOf(node, ctx), true);
    }

    protected sealed override void ExitNode(SqlExistsPredicate node,
                                            PreConversionAssessmentContext ctx)
    {
        // Must mirror the Enter check; otherwise an End would pop a frame that was never begun.
        if (!ctx.IsMineableObjectScope) return;
        var frame = ctx.EndSemiAnti();
        // A gate whose table was never set records nothing, but its frame is still popped.
        if (frame == null || string.IsNullOrEmpty(frame.Table)) return;
        // Correlated columns are deduplicated, as the same column may be seen more than once.
        GetObjectRecord(ctx).SemiAnti.Add(new SemiAntiRecord(
            frame.Kind, frame.Table, frame.Columns.Distinct().ToList()));
    }

    // A negated EXISTS is an anti-join; any other EXISTS is a semi-join.
    private static string KindOf(SqlExistsPredicate node, PreConversionAssessmentContext ctx)
        => ctx.IsNegatedExists(node) ? "ANTI" : "SEMI";
}
