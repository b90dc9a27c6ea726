/*
 * Turns a SQL NOT into a JavaScript not-expression whose operand is the transformed inner
 * expression.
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
  public class TdNotExpressionTransformer
  : TdBaseTransformAstDelegate<SqlNot, T12ToJsTransformerContext>
  {
    protected override void Transform(
        SqlNot node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
      var jsEmit = JSEmit.Instance;
      // Only single expression slots and expression sequences are handled; any other target gets
      // nothing and no error is raised.
      if (target is IBuilderSlot<JSExpr> || target is ISequenceBuilder<JSExpr>)
      {
        var notExpr = TargetUtils.AddWithFactory(target, JSNot.Factory);
                // The inner expression is written into the new not-node's own expression slot, not
                // into the outer target.
                node.Expr
            .SetTarget(
                notExpr.GetExprSlot(),
                JSDefaults.DefaultCondition,
                ctx);
      }
    }
  }
}
