/*
 * Handles a SELECT whose column list contains at least one local-variable assignment, such as
 * `SELECT @a = col FROM t`. Transform turns on the context's HasScalarValue flag, registers the
 * SELECT helper and emits the select body. AfterChildren turns the flag off again, so
 * TSqlScalarSelectTransformer sees it on only while this node's children are processed.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSelectVariableTransformer: TSqlBaseTransformer<SqlSelect, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlSelect delegator, TSqlToJSContext context)
    {
        // A null body is rejected here, which keeps the null-forgiving access in Transform valid.
        return delegator.SelectBody != null
            && HasLocalVariableAssigment(delegator.SelectBody);
    }

    protected override void Transform(SqlSelect node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        ctx.HasScalarValue = true;
        ctx.HelpersManager.AddHelperAdderMethod<TSqlToJSContext>(
            "SELECT",
            TSqlExecHelperGenerator.Instance.EmitSelectHelper);
        TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node.SelectBody!, target, ctx);
    }

    protected override void AfterChildren(SqlSelect node, TSqlToJSContext ctx)
    {
        ctx.HasScalarValue = false;
    }

    private bool HasLocalVariableAssigment(SqlSelectBody body)
    {
        return body.Columns.Any(column => column is TSqlLocalVariableAssignExpression);
    }
}
