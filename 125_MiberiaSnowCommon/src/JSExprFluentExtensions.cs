// Added (E2): the JavaScript helper generators of this part (CursorHelperGenerator; 032 and 186 derive from it) build
// expressions in a fluent style of another version of the JavaScript AST (expr.Access(name).Call(), x.Assign(y),
// x.InstanceOf(y).Cond(a, b), x.ExprMemberAccess("name").ExprElementAccess(i)). 109_ZenletiaJavaScriptAST holds only the JSEmit
// factory methods; these extensions forward to them one to one and add nothing else.
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

public static class JSExprFluentExtensions
{
    private static JSEmit Js => JSEmit.Instance;

    /// <summary><c>owner.member</c>.</summary>
    public static JSExprMemberAccess Access(this JSExpr owner, JSIdent member) => Js.ExprMemberAccess(owner, member);

    /// <summary><c>owner.member</c>.</summary>
    public static JSExprMemberAccess ExprMemberAccess(this JSExpr owner, string member) => Js.ExprMemberAccess(owner, (JSIdent)member);

    /// <summary><c>owner[index]</c>.</summary>
    public static JSExprElementAccess ExprElementAccess(this JSExpr owner, JSExpr index) => Js.ExprElementAccess(owner, index);

    /// <summary><c>method(arguments)</c>; no arguments gives an empty argument list.</summary>
    public static JSCall Call(this JSExpr method, params JSExpr[] arguments) => Js.Call(method, arguments);

    /// <summary><c>left = right</c>.</summary>
    public static JSAssign Assign(this JSExpr left, JSExpr right) => Js.Assign(left, AsgOperator.Assign, right);

    /// <summary><c>left instanceof right</c>.</summary>
    public static JSInstanceOf InstanceOf(this JSExpr left, JSExpr right) => Js.InstanceOf(left, right);

    /// <summary><c>condition ? then : @else</c>.</summary>
    public static JSCond Cond(this JSExpr condition, JSExpr then, JSExpr @else) => Js.Cond(condition, then, @else);
}
