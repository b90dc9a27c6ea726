/*
 * Builds JavaScript syntax trees for SQL function calls and a shared helper: `let CALL = (SQL,
 * binds = <array>, ...args) => {...}`, whose body passes "CALL " plus SQL and the binds to EXEC,
 * moves _ROWS forward with next, then returns its column 1 value. Subclasses choose how each call
 * is emitted and may override any body statement.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.JavaScript.AST;


namespace Miberia.Snow.Common;

public abstract class CallHelperGenerator<T> where T : ToJsContext
{
    private readonly JSEmit js = JSEmit.Instance;

    protected JSEmit Js => js;

    public abstract void TransformFunctionCall(SqlFunctionExpr node, IBuilderSlot target, T ctx);

    protected abstract void TransformFunctionToHelperCall(SqlFunctionExpr node, IBuilderSlot target, T ctx);

    protected virtual JSStat GetCallHelper()
    {
        // Statement order is the helper's contract: the statement runs before _ROWS advances, and
        // the value is read only after advancing.
        var callBlock = Js.Block(GetExecCall(), GetRowsNext(), GetReturn());
        // Parameters are SQL, binds defaulting to an array literal, then any extra arguments
        // collected by spread.
        var args = Js.ArgList(Js.SingleAccess((JSIdent)"SQL"), Js.Assign(Js.SingleAccess((JSIdent)"binds"), Js.ArrayLiteral(default, default)), Js.Spread(Js.SingleAccess((JSIdent)"args")));
        var arrow = Js.ArrowFunction(args, callBlock);
        var decl = Js.VarInit(arrow);
        var varDecl = Js.VarDeclarator((JSIdent)"CALL", decl);
        return Js.VarStat(VarDeclarationKeyword.Let, varDecl);
    }

    protected virtual JSStat GetExecCall()
    {
        return Js.ExpressionStat(Js.Call(Js.SingleAccess((JSIdent)"EXEC"), Js.ArgList(Js.Plus(Js.Literal((JSSimpleLiteral)"CALL "), Js.SingleAccess((JSIdent)"SQL")), Js.SingleAccess((JSIdent)"binds"))), true);
    }

    protected virtual JSStat GetRowsNext()
    {
        return Js.ExpressionStat(Js.Call(Js.ExprMemberAccess(Js.SingleAccess((JSIdent)"_ROWS"), (JSIdent)"next"), Js.ArgList(null, default)), true);
    }

    protected virtual JSStat GetReturn()
    {
        // Column 1 of the current row becomes the single value the generated helper returns.
        return Js.Return(Js.Call(Js.ExprMemberAccess(Js.SingleAccess((JSIdent)"_ROWS"), (JSIdent)"getColumnValue"), Js.Literal((JSSimpleLiteral)1L)), true);
    }
}
