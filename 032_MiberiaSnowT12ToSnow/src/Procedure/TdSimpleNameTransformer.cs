/*
 * Turns a SQL simple name into a JavaScript single access built from the name in JavaScript
 * identifier form.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdSimpleNameTransformer
  : TdBaseTransformAstDelegate<SqlSimpleName, T12ToJsTransformerContext>
  {
    protected override void Transform(
        SqlSimpleName node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
      var slot = target as IBuilderSlot<JSExpr>;
      // Only single expression slots are supported; any other target, such as a sequence, raises
      // an exception naming its type.
      if (slot != null)
      {
        slot.Value = JSEmit.Instance.SingleAccess(node.GetName(NameFormat.JavaScriptIdentifier));
      }
      else
      {
        throw new NotImplementedException($"Not implemented transform for the target type {target.GetType()}");
      }
    }
  }
}
