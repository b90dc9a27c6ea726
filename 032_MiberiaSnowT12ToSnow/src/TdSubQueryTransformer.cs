/*
 * Turns a subquery inside an expression into JavaScript that runs the query beforehand. It finds
 * the enclosing statement sequence and puts statements in front of it that execute the Snow query
 * and store its result in a numbered variable. That variable then stands where the subquery was,
 * and an INTO helper is registered for the generated call.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdSubQueryTransformer
    : TdBaseTransformAstDelegate<SqlSubQuery, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Highest; }
    }

    protected override void Transform(
    SqlSubQuery node,
    IBuilderSlot target,
    T12ToJsTransformerContext ctx)
    {
        // Finds the nearest enclosing builder that is a sequence of program elements or
        // statements, where the execution statements can be placed before the current statement.
        var builder = target.GetOwner<BaseBuilder>(b =>
                b is ISequenceBuilder<IJSProgramElement> || b is ISequenceBuilder<JSStat>);
        
        // Without such a builder nothing is emitted for the subquery, but its children are still
        // skipped below.
        if (builder != null)
        {
            var emit = JSEmit.Instance;
            IAst currentNode = node;
            
            if (TdToSnowTransformationUtilities.ApplyTransformToSnow(ref currentNode,
                ctx, out var queryWrapper))
            {
                if (currentNode is SqlCompound querySnow)
                {
                    // The counter from the context keeps names distinct; if it returns 2, the name
                    // is subQueryVariable2.
                    string subQueryVariableName = "subQueryVariable" + ctx.GetSubQueryVariable();
                    JSVarDeclarator jSVarDeclaration = emit.VarDeclarator(subQueryVariableName, null);
                    List<JSStat> jsSubquery = jsHelper.CreateJSStatementExecuteRes(querySnow, queryWrapper);
                    jsSubquery.Add(emit.VarStat(jSVarDeclaration));
                    // Emits [subQueryVariableN] = INTO(); which takes the first element of the
                    // array that INTO returns.
                    jsSubquery.Add(emit.ExpressionStat(emit.Assign(emit.ArrayLiteral(new List<JSExpr> { emit.SingleAccess(emit.Ident(subQueryVariableName)) }), emit.Call(emit.SingleAccess("INTO"))), true));
                    TdToSnowTransformationUtilities.PrependJSStat((IBuilderSlot)(object)builder, jsSubquery);
                    // The subquery's place in the expression is filled by a reference to the new
                    // variable.
                    target.Add(JSEmit.Instance.SingleAccess(subQueryVariableName));
                    ctx.HelpersManager.AddHelperAdderMethod<ToJsContext>("INTO", TdToJsTransformationUtilities.Instance.CreateInto);
                }
            }
        }
        // The subquery was handled here as a whole, so its children are never visited.
        ctx.Visitor.SkipChildren(true);
    }
}
