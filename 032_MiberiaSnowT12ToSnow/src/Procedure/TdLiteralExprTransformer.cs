/*
 * Turns a SQL literal into a JavaScript expression through the shared literal emitter and adds
 * that expression to the target.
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
  public class TdLiteralExprTransformer
  : TdBaseTransformAstDelegate<SqlLiteralExpr, T12ToJsTransformerContext>
  {
    protected override void Transform(
        SqlLiteralExpr node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
      var embeddedTransformer = new TdEmbeddedTransformer<T12ToJsTransformerContext>(ctx, node);
      var transformed = LiteralEmitterUtils.CreateSimpleLiteral(node, embeddedTransformer, out IAst prefixNode);
      TargetUtils.Add(target, transformed);
      // When the emitter returns a prefix node, that node is checked against the parent node so
      // the context can mark a query that is invalid for a variable.
      if (prefixNode != null)
      {
        LocalVariablesUtilities.CheckAndMarkIfQueryIsInvalidForVariable(prefixNode, ctx.Parent, ctx);
      }
    }
  }
}
