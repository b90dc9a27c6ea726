/*
 * Turns a SQL TRIM into JavaScript, using a plain string trim call when possible and the exec
 * helper's output otherwise.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdTrimFunctionTransformer : TdBaseTransformAstDelegate<SqlTrimFunction, T12ToJsTransformerContext>
  {
    protected override void Transform(SqlTrimFunction node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
      // Only a bare variable with no trim specification qualifies; for example TRIM(v) becomes
      // v.trim(), while any TRIM with a specification goes to the exec helper.
      if (node.Operands?.Source is SqlSingleNameExpr variableReceiver &&
          node.Operands.Specification.HasValue is false)
      {
        var trimCall = Js.ExprMemberAccess(
                          Js.SingleAccess(variableReceiver.Name.Text),
                          Js.Ident("trim"));
        var execCall = Js.Call(trimCall, []);
        target.Add(execCall);
      }
      else
      {
        target.Add(
          TdExecHelperGenerator.Instance.GetExecInto(node, ctx));
      }
    }
  }
}
