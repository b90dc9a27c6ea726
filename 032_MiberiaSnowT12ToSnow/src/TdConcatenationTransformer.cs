/*
 * Translates an ANSI SQL concatenation node to JavaScript by delegating to the shared
 * TransformConcatenationNode utility. The T12 concatenation transformer uses the same utility, so
 * both node kinds share one translation.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using ExternalAnsiSql = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdConcatenationNodeUsing = ExternalAnsiSql.SqlConcatenation;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSBinaryOperation>;
    using TargetNode = Zenletia.JavaScript.AST.JSExpr;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdConcatenationTransformer : TdBaseTransformAstDelegate<TdConcatenationNodeUsing, DefaultContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override void Transform(TdConcatenationNodeUsing node, IBuilderSlot target, DefaultContext ctx)
        {
            // No local work is done; the node, target and context go to the utility unchanged.
            TdToJsTransformationUtilities.Instance.TransformConcatenationNode(node, target, ctx);
        }
    }
}
