/*
 * Turns SqlCastSpecification and TdCast nodes into JavaScript. The TdExecHelperGenerator singleton
 * builds an exec-into expression from the node and context, and that expression is appended to the
 * target slot. Both exported delegates follow the same two steps and differ only in the node type
 * they accept.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;


namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCastSpecificationTransformer : TdBaseTransformAstDelegate<SqlCastSpecification, T12ToJsTransformerContext>
    {
        protected override void Transform(SqlCastSpecification node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // The whole node goes to the generator, so no operand is translated separately here.
            var jsExpr = TdExecHelperGenerator.Instance.GetExecInto(node, ctx);

            TargetUtils.Add(target, jsExpr);
        }
    }

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCastTransformer : TdBaseTransformAstDelegate<TdCast, T12ToJsTransformerContext>
    {
        protected override void Transform(TdCast node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TargetUtils.Add(target, TdExecHelperGenerator.Instance.GetExecInto(node, ctx));
        }
    }
}
