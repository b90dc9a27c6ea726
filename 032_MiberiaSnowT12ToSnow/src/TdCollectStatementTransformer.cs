/*
 * Drops a T12 COLLECT statement from the JavaScript output. Transform adds nothing to the target
 * and only tells the visitor to skip the node's children, so none of its parts are translated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using exq = Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdCollectStatementNode = exq.TdCollect;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSEmptyStat>;
    using TargetNode = Zenletia.JavaScript.AST.JSEmptyStat;
    using TargetNodeBuilder = Zenletia.JavaScript.AST.JSEmptyStat.Builder;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCollectStatementTransformer : TdBaseTransformAstDelegate<TdCollectStatementNode, DefaultContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;
        protected override void Transform(TdCollectStatementNode node, IBuilderSlot target, DefaultContext ctx)
        {
            // Skipping children keeps the statement's nested nodes from being visited and turned
            // into output.
            ctx.Visitor.SkipChildren();
        }
    }
}
