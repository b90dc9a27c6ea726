/*
 * Turns a parenthesized SQL expression list into JavaScript, choosing the shape by the target kind
 * and by how many expressions are inside.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdParenthesizedExprTransformer
  : TdBaseTransformAstDelegate<SqlParenthesizedExpr, T12ToJsTransformerContext>
  {
    protected override void Transform(
        SqlParenthesizedExpr node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
      var targetExpr = target as IBuilderSlot<JSExpr>;
      if (targetExpr != null)
      {
        // Two or more expressions, for example (a, b), become a JavaScript array literal whose
        // items are the transformed expressions.
        if (node.Expr != null && node.Expr.Count > 1)
        {
          var targetArray = targetExpr.GetBuilder(JSArrayLiteral.Factory);
          node.Expr.SetTarget(targetArray.ExprsBuilder, ctx);
          return;
        }
        // Otherwise the first expression is sent straight to the slot.
        var expr = node.Expr.First;
        // With no first expression, nothing is added to the slot.
        if (expr == null)
        {
          return;
        }
        expr.SetTarget(targetExpr, JSDefaults.DefaultExpression, ctx);
        return;
      }
      // A sequence target receives every expression in the list, with no array wrapping.
      var targetSequence = target as ISequenceBuilder<JSExpr>;
      if (targetSequence != null)
      {
        node.Expr.SetTarget(targetSequence, ctx);
      }
    }
  }
}
