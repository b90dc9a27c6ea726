/*
 * Drops the alternate optimizer form of COLLECT STATISTICS from the generated JavaScript.
 * Transform emits nothing into the target and only stops the visitor from descending into the
 * node, so neither the statement nor any of its parts leaves output.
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
    using TdCollectStatisticsAlternateOptimizerFormStatementNode = exq.TdCollectStatisticsAlternateOptimizerForm;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSEmptyStat>;
    using TargetNode = Zenletia.JavaScript.AST.JSEmptyStat;
    using TargetNodeBuilder = Zenletia.JavaScript.AST.JSEmptyStat.Builder;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCollectStatisticsAlternateOptimizerFormStatementTransformer : TdBaseTransformAstDelegate<TdCollectStatisticsAlternateOptimizerFormStatementNode, DefaultContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;
        protected override void Transform(TdCollectStatisticsAlternateOptimizerFormStatementNode node, IBuilderSlot target, DefaultContext ctx)
        {
            // With no target.Add call the statement produces nothing, and skipping children keeps
            // its nested nodes unvisited.
            ctx.Visitor.SkipChildren();
        }
    }
}
