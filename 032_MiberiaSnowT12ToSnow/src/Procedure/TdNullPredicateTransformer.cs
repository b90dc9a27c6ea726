/*
 * Hands a SQL null predicate to the shared null-predicate transformer when the target is a single
 * JavaScript expression slot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdNullPredicateTransformer
  : TdBaseTransformAstDelegate<SqlNullPredicate, T12ToJsTransformerContext>
  {
    protected override void Transform(
        SqlNullPredicate node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
      // Sequence targets and other slot kinds fall through: nothing is added for them.
      var slot = target as IBuilderSlot<JSExpr>;
      if (slot != null)
      {
        NullPredicateTransformer.TransformNullPredicate(node, slot, ctx);
      }
    }
  }
}
