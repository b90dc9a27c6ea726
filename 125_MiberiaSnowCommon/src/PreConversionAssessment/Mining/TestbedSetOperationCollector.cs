using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records an ANTI-JOIN written as `(SELECT … EXCEPT SELECT …)` / `(… MINUS …)` rather than a
/// correlated `NOT EXISTS`. Opens a capture frame over the set operation without column
/// capture, so the inner table is recorded.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TestbedSetOperationCollector(
    ITestbedMiningStore store,
    IMigrationDataService migrationDataService)
    : TestbedMiningCollectorBase<SqlSetOperationPart>(store, migrationDataService)
{
    protected sealed override void EnterNodeLogic(SqlSetOperationPart node, PreConversionAssessmentContext ctx)
    {
        if (ctx.IsMineableObjectScope && IsAntiSetOperator(node))
        {
            // The frame is opened on entry so the table collector sees the operand references
            // while it is active.
            ctx.BeginSemiAnti("ANTI", captureColumns: false);
        }
    }

    protected sealed override void ExitNode(SqlSetOperationPart node, PreConversionAssessmentContext ctx)
    {
        // This must repeat the entry test exactly, or an exit would close a frame this node never
        // opened.
        if (!ctx.IsMineableObjectScope || !IsAntiSetOperator(node))
        {
            return;
        }

        var frame = ctx.EndSemiAnti();
        if (frame is not null && !string.IsNullOrEmpty(frame.Table))
        {
            // A set difference records no join columns, hence the empty column list.
            GetObjectRecord(ctx).SemiAnti.Add(new SemiAntiRecord("ANTI", frame.Table!, []));
        }
    }

    /// <summary>EXCEPT and MINUS both remove rows of the left operand present in the right — the
    /// ANTI shape.</summary>
    private static bool IsAntiSetOperator(SqlSetOperationPart node)
    {
        return node.Operator is SqlExcept or SqlMinusSet;
    }
}
