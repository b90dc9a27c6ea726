/*
 * Rewrites a SELECT that reads merge action counts into reads from the _ROWS JavaScript object.
 * IsApplicable asks the select body for a merge-action-count pattern and, when one is found,
 * stores it in the per-node SelectFromMergeActionContext that Transform receives by reference.
 * Transform emits a `_ROWS.next()` call the first time each output table is seen in the shared
 * context. It then assigns the transformed variable from the pattern's column index and marks the
 * node as migrated.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// Carries the pattern found by IsApplicable over to Transform.
/// </summary>
public struct SelectFromMergeActionContext
{
    public MergeActionCountPattern Pattern { get; set; }
}

[Export("TSql->Javascript", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSelectMergeActionCountTransformer : TSqlBaseTransformer<SqlSelect, TSqlToJSContext, SelectFromMergeActionContext>
{
    /// <summary>
    /// Maps the pattern's T-SQL variable to its JavaScript name; it is supplied through the
    /// importing constructor.
    /// </summary>
    private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    public override PriorityLevel SCPriority => PriorityLevel.High;
    
    [ImportingConstructor]
    public TSqlSelectMergeActionCountTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override bool IsApplicable(SqlSelect delegator, TSqlToJSContext context, out SelectFromMergeActionContext localCtx)
    {
        localCtx = default;
        // A null pattern means the select lacks the merge-action-count shape, so the transformer
        // is skipped.
        var pattern = delegator.SelectBody!.GetMergeActionCount(context.ItemInstance);
        if (pattern == null)
        {
            return false;
        }
        localCtx.Pattern = pattern ;
        return true;
    }

    protected override void Transform(SqlSelect node, IBuilderSlot target, TSqlToJSContext ctx, ref SelectFromMergeActionContext localCtx)
    {
        var rows = Js.SingleAccess("_ROWS");
        // VisitedOutputTables lives on the shared context, so a later select on the same table
        // emits no second next() call and reads from the same row.
        if (!ctx.VisitedOutputTables.Contains(localCtx.Pattern.Table))
        {
            ctx.VisitedOutputTables.Add(localCtx.Pattern.Table);
            target.Add(Js.ExpressionStat(Js.Call(Js.ExprMemberAccess(rows, Js.Ident("next")))));    
        }
        
        // Example: _R_ = _ROWS.getColumnValue(4);
        var comments = node.CopyNodeComments();
        var assignedVariable = ProcedureVariableTransformationProvider.TransformName(localCtx.Pattern.AssignedVariable, ctx);
        var expression = Js.Call(Js.ExprMemberAccess(rows, "getColumnValue"),
            Js.ArgList(new List<JSExpr> { Js.Literal(localCtx.Pattern.MergeActionIndex) }));
        var builder = new JSExpressionStat.Builder()
            .AddOriginalComments<JSExpressionStat.Builder, JSExpressionStat>(comments, JSLanguageServices.Instance);
        builder.Semicolon = true;
        builder.Expr = Js.Assign(Js.SingleAccess(assignedVariable), expression);
        target.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(builder);
        node.MarkTransformation(ctx, AssessmentStatus.Migrated);    
    }

}
