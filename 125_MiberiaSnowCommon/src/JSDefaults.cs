/*
 * Shared placeholder JavaScript nodes: a null expression, a `defaultStatement` expression
 * statement and a `defaultCondition` identifier access.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

public static class JSDefaults
{
    public static JSExpr DefaultExpression => DefaultExpressionValue;
    /// <summary>
    /// Built once during static initialization, so each property access returns the same node
    /// instance.
    /// </summary>
    private static readonly JSExpr DefaultExpressionValue = JSEmit.Instance.Null();

    public static JSStat DefaultStatement => DefaultStatementValue;
    private static readonly JSStat DefaultStatementValue = JSEmit.Instance.ExpressionStat(JSEmit.Instance.SingleAccess(JSEmit.Instance.Ident("defaultStatement")));

    public static JSExpr DefaultCondition => DefaultConditionValue;
    private static readonly JSExpr DefaultConditionValue = JSEmit.Instance.SingleAccess(JSEmit.Instance.Ident("defaultCondition"));
}
