/*
 * Replaces a SQL function call that the Oracle binding manager marks as a binding with a bound
 * placeholder whose value comes from JavaScript. The function name is renamed when it refers to a
 * package element. The call is then printed as a CALL statement, wrapped in a back-quoted literal
 * and passed to the exec helper. Indexing that helper's result with 0 gives the context's only
 * binding.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraFunctionExpressionBindingReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraEmbeddedStatementContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlFunctionExpr node, OraEmbeddedStatementContext context) => OraBindingManager.Instance.IsBinding(node, context.ItemInstance);

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraEmbeddedStatementContext ctx)
    {
        var expr = EmitExecCall(node, ctx);
        // EmitExecCall runs first, so any bindings collected earlier are passed as the call's bind
        // array. The new list then replaces them with this single expression.
        ctx.Bindings = [expr];

        var bindingsTransformer = BindingTransformer.Instance;

        return bindingsTransformer.EmitBindedExpression();
    }

    private JSExpr EmitExecCall(SqlFunctionExpr node, OraEmbeddedStatementContext ctx)
    {
        var jsEmit = JSEmit.Instance;
        var sqlEmitter = SqlEmit.Instance;
        var functionName = CommonUtils.EmitSqlName((node.Name as SqlExprName)?.GetName(NameFormat.Original));
        // If renaming yields anything other than a SqlName, the original name is kept.
        var sfFunctionName = OraCreatePackageTransformationUtils.RenamePackageElementCall(functionName, ctx, SourceCalculator) as SqlName ?? functionName;
        var routineInvocation = sqlEmitter.RoutineInvocation(sfFunctionName, node.ArgumentList);
        var call = sqlEmitter.Call(routineInvocation);
        var functionExprText = CommonUtils.PrettyPrint(call, ctx.CurrentFileLocator, true, false, ctx.ItemInstance);

        var functionExpr = jsEmit.Literal(functionExprText.Trim(), QuoteType.BackTick);

        var exprs = new List<JSExpr> { functionExpr };
        // A null or empty binding list skips the bind array, so the helper receives only the
        // statement text.
        if (ctx.Bindings?.Count > 0)
        {
            exprs.Add(jsEmit.ArrayLiteral(ctx.Bindings));
        }

        var statementSegment = OraExecHelperGenerator.Instance.EmitExecStatement(exprs);

        // Element 0 of the helper's result is used as the function's value.
        return jsEmit.ExprElementAccess(statementSegment, jsEmit.Literal(0L));
    }
}
