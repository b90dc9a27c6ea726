/*
 * Turns a SQL negation into JavaScript through the shared negate factory helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdNegateTransformer
  : TdBaseTransformAstDelegate<SqlNegate, T12ToJsTransformerContext>
  {
    protected override void Transform(
        SqlNegate node,
        IBuilderSlot target,
        T12ToJsTransformerContext ctx)
    {
      // The node is marked as migrated only when the helper reports that it added the negation;
      // otherwise no status is recorded here.
      if (LiteralEmitterUtils.AddNegateWithFactory(node, target, ctx))
      {
        node.MarkTransformation(ctx, status: AssessmentStatus.Migrated);
      }
    }
  }
}
