/*
 * Turns a T12 assignment statement into a JavaScript expression statement of the form `name =
 * value;`, keeping the original node's comments on the new assignment. The left side is the
 * variable name resolved through the context's symbol resolver, and the right side is produced by
 * transforming the node's right expression into the assignment's right slot. After the statement
 * is emitted, the assigned variable is checked against known queries or dynamic queries.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdAssignmentTransformer : TdBaseTransformAstDelegate<TdAssignmentStat, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override void Transform(TdAssignmentStat node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // Passing node by ref lets the call replace it with a comment-free node; the later reads
        // of node use that version, so the comments are not emitted twice.
        Dictionary<CommentPos, List<IComment>> originalNodeComments = 
            CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
        // The outer statement builder owns the assignment; Semicolon = true makes the emitted
        // statement end with ';'.
        var result =  new JSExpressionStat.Builder(null){Semicolon = true};
        var left = CommentUtils.AddOriginalComments<JSAssign.Builder, JSAssign>(result.GetExprBuilder<JSAssign, JSAssign.Builder>(JSAssign.Factory), originalNodeComments, JSLanguageServices.Instance);;
        var jsBuilder = JSEmit.Instance;
        left.Operator = AsgOperator.Assign;
        var dest = left.GetLeftSlot();
        var varName = T12Utils.GetVarName(node, ctx.SymbolResolver);
        TargetUtils.Add(dest, jsBuilder.SingleAccess(jsBuilder.Ident(varName)));
        // The right expression is transformed straight into the assignment's right slot, with
        // JSDefaults.DefaultExpression passed as the slot's default.
        node.Right.SetTarget(left.GetRightSlot(), JSDefaults.DefaultExpression, ctx);
        // The statement is added to the target only after both sides have been filled.
        TargetUtils.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(target, result);
        
        // checks if the assigned var points to a valid query or dynamic query
        T12Utils.CheckAssignedVariableValidQuery(node, ctx);
    }
}
