/*
 * Emits JavaScript helper code for exec calls in a transformed script. ValidateExec uses the
 * context's HasExec flag so that the exec declaration is created at most once per context, and
 * only when the context allows exec-related helpers. CreateExec puts that declaration at the front
 * of the target and then adds the bind-fix helper. GetExecSelectExpression wraps a SQL expression
 * in a one-column SELECT, runs it through the Snow transform and returns the JavaScript to run
 * inside exec.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common;

/// <summary>
/// Base Generator for Exec Helpers
/// </summary>
public abstract class ExecHelperGenerator<T> : BaseExecHelperGenerator<T> where T : ToJsContext
{
    #region Create

    protected ExecHelperGenerator() { }

    public virtual void ValidateExec(IBuilderSlot target, T ctx)
    {
        // Repeat calls, or contexts that disable exec helpers, add nothing.
        if (ctx.HasExec || !ctx.ShouldEmitExecRelatedHelpers)
            return;

        // The flag is set before emitting, so later calls on the same context skip CreateExec.
        ctx.HasExec = true;
        CreateExec(target, ctx);
    }
    #endregion

    protected virtual void CreateExec(IBuilderSlot target, T ctx)
    {
        JSVarStat jsVarStat = CreateExec();

        // Index 0 places the declaration ahead of every statement already in the target.
        TargetUtils.Insert(target, jsVarStat, 0);

        AddFixBindFunction(target, ctx);
    }

    protected virtual void AddFixBindFunction(IBuilderSlot target, T ctx)
    {
        TransformToJsHelper.Instance.AddFixBindFunction(target, ctx);
    }

    protected JSExpr GetExecSelectExpression(SqlExpr node, T ctx)
    {
        IAst ast = Sql.Select(
            selectBody: Sql.SelectBody(
                null,
                new ArrayList<SqlExpr>() { node },
                null),
            null,
            null,
            null);
        this.TransformNodeToSnow(ref ast, ctx, out IEmbeddedStatementContext embeddedStatementContext);
        // The cast throws InvalidCastException if the transform yields anything other than a
        // SqlCompound.
        var compound = (SqlCompound)ast;
        return this.ObtainCodeToExecuteInsideExec(compound, embeddedStatementContext, out _);
    }

    /// <summary>
    /// Builds `if (INTO) return { INTO: function () { return INTO(); } };`.
    /// </summary>
    protected virtual JSStat IfInto()
    {
        var propertyNameInto = Js.PropertyName("INTO");
        var returnInto = Js.Return(
            expr: Js.Call(Js.SingleAccess("INTO"))
        );
        var blockInto = Js.Block(returnInto);
        var functionInto = Js.FunctionExpr(body: blockInto);
        var arrowFunctionPropertyValueInto = Js.NameValuePropertyAssignment(propertyNameInto, functionInto);
        var propertyInto = Js.ObjectLiteral(
            properties: [arrowFunctionPropertyValueInto]
        );
        var returnObject = Js.Return(expr: propertyInto);
        var ifInto = Js.If(condition: Js.SingleAccess("INTO"), then: returnObject);

        return ifInto;
    }
}
