/*
 * Turns a SQL POSITION call into a JavaScript call with the same function name, passing the first
 * argument and, when present, the expression of the composite argument's using clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdPositionExpressionTransformer : TdBaseTransformAstDelegate<SqlFunctionExpr, T12ToJsTransformerContext>
  {
    /// <summary>
    /// Makes this delegate apply to function expressions named POSITION.
    /// </summary>
    protected override object SelectionKey { get => "POSITION"; }

    protected override void Transform(SqlFunctionExpr node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
      if (target is IBuilderSlot<JSExpr>)
      {
        var field = ((IBuilderSlot<JSExpr>)target).GetBuilder(JSCall.Factory);
        // Position(substring in string);
        field.Method = Js.SingleAccess(Js.Ident(node.GetFunctionName()));
        var arguments = field.GetArgumentsBuilder(JSArgList.Factory);
        // Index 0 is read twice, once as a plain argument and once as a composite argument, and
        // each typed lookup may find nothing.
        var firstArgument = node.GetArgumentAt<SqlArgument>(0);
        if (firstArgument != null)
        {
          firstArgument.Expr.SetTarget(arguments.ArgumentsBuilder, JSDefaults.DefaultExpression, ctx);
        }

        var compositeArgumentExpr = node.GetArgumentAt<SqlCompositeArgument>(0);
        var usingExpr = compositeArgumentExpr?.GetFirstPostArgumentOfType<SqlUsingExpression>();
        // Without a using clause the call keeps only its first argument.
        if (usingExpr == null) { return; }
        usingExpr.Expr.SetTarget(arguments.ArgumentsBuilder, JSDefaults.DefaultExpression, ctx);
      }
      else
      {
        // Any target other than a single expression slot raises an exception naming the target
        // type.
        throw new System.NotImplementedException($"Not implemented transform for the target type {target.GetType()}");
      }
    }
  }
}
