/*
 * Converts `object_id(...) IS [NOT] NULL` at maximum priority into a JavaScript equality or
 * inequality comparison against null, with the object_id call transformed into the left side.
 * After the children are processed, it clears ctx.ObjectIdIsNull.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlIsWithObjectIdTransformer : TSqlBaseTransformer<TSqlIs, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Maximum;

    private const string ObjectId = "object_id";

    protected override bool IsApplicable(TSqlIs delegator, TSqlToJSContext context) 
        => HasObjectId(delegator);

    protected override void Transform(TSqlIs node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Non-expression targets get no output.
        if (target is not IBuilderSlot<JSExpr> jsTarget) return;

        IBuilderSlot<JSExpr> jsIdent;
        // The NOT flag picks the node. For example, object_id('t') IS NOT NULL builds a not-equal
        // node with null on the right; without NOT, an equal node is built.
        if (node.Not.HasValue)
        {
            var notEqualBuilder = jsTarget.GetBuilder<JSNotEql, JSNotEql.Builder>(JSNotEql.Factory);
            jsIdent = notEqualBuilder.GetLeftSlot();
            notEqualBuilder.Right = Js.Null();
        }
        else
        {
            var equalBuilder = jsTarget.GetBuilder<JSEql, JSEql.Builder>(JSEql.Factory);
            jsIdent = equalBuilder.GetLeftSlot();
            equalBuilder.Right = Js.Null();
        }
        
        // The function call fills the left slot of whichever comparison was built.
        node.Left.SetTarget(jsIdent, JSDefaults.DefaultExpression, ctx);
    }

    protected override void AfterChildren(TSqlIs node, TSqlToJSContext ctx)
    {
        // Clears the flag whatever value the operands left in it, so it does not carry over to
        // later nodes.
        ctx.ObjectIdIsNull = false;
        base.AfterChildren(node, ctx);
    }

    private bool HasObjectId(TSqlIs delegator)
    {
        // Only the direct left operand is checked; this node is already the IS test itself.
        var objectIdFunction = ((delegator.Left as SqlFunctionExpr));
        var functionName = objectIdFunction?.GetFunctionName();
        return !string.IsNullOrEmpty(functionName) && functionName.Equals(ObjectId, StringComparison.OrdinalIgnoreCase);
    }
}
