using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// INSERT INTO target (cols…) SELECT …: opens a per-INSERT bookkeeping frame (target name, column list and
// the source SELECT body) at the insert node and closes it at exit. The collector's recording hook fires
// later, on the child SqlSelectBody, and reads the innermost frame.
[Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public sealed class TestbedInsertProvenanceScopeVisitor : BaseScopeAssessmentVisitor<SqlInsertIntoBody, PreConversionAssessmentContext>
{
    protected override void EnterNodeLogic(SqlInsertIntoBody node, PreConversionAssessmentContext ctx)
    {
        // A target that is not a plain name gives a null name, and the collector then skips this
        // frame.
        var target = (node.InsertionTarget as SqlInsertionTargetName)?.GetName();
        // For a set operation only the first arm is linked to the frame, so later arms do not
        // match and record nothing.
        var sourceBody = FirstArmSelectBody(node.GetInsertSourceQuery());
        // The frame is pushed even when target or columns are missing so that the pop on exit
        // stays balanced for nested inserts.
        ctx.PushInsertTarget(new InsertTargetFrame(
            target, ExtractColumnNames(node), sourceBody));
    }

    // For a set operation the source body is the SELECT of its first (left-most) arm.
    private static SqlSelectBody? FirstArmSelectBody(object? queryExpression)
        => queryExpression switch
        {
            SqlSelect s => s.SelectBody,
            SqlSetOperation op => FirstArmSelectBody(op.Left),
            _ => null,
        };

    protected override void ExitNodeLogic(SqlInsertIntoBody node, PreConversionAssessmentContext ctx)
    {
        ctx.PopInsertTarget();
    }

    // The insert's explicit column names, or null when it has no column list.
    private static IReadOnlyList<string>? ExtractColumnNames(SqlInsertIntoBody node)
    {
        Sequence<SqlExpr, SqlComma> cols = node.GetInsertColumnList();
        if (cols == null)
            return null;
        // Items without a simple name are dropped, which shifts later names and so changes
        // positional matching with the select items.
        return cols.Select(MiningResolution.GetSimpleColumnName).Where(name => !string.IsNullOrEmpty(name)).Select(name => name!).ToList();
    }
}
