/*
 * Removes SQL COMMIT statements from the JavaScript output: Transform writes nothing to the target
 * and only tells the visitor to skip the node's children.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using exq = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdCommitStatementNode = exq.SqlCommit;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSEmptyStat>;
    using TargetNode = Zenletia.JavaScript.AST.JSEmptyStat;
    using TargetNodeBuilder = Zenletia.JavaScript.AST.JSEmptyStat.Builder;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCommitStatementTransformer : TdBaseTransformAstDelegate<TdCommitStatementNode, DefaultContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;
        protected override void Transform(TdCommitStatementNode node, IBuilderSlot target, DefaultContext ctx)
        {
            // With no target.Add call, a COMMIT leaves no statement in the generated code.
            ctx.Visitor.SkipChildren();
        }
    }
}
