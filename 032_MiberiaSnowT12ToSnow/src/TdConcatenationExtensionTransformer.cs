/*
 * Translates a T12-specific concatenation node into JavaScript by passing the node, target and
 * context to the shared TransformConcatenationNode utility. The ANSI concatenation transformer
 * calls the same utility, so a change there affects both.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using ExternalTeradata = Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    using DefaultContext = T12ToJsTransformerContext;
    using TdConcatenationNodeUsing = ExternalTeradata.TdConcatenation;
    using sb = Zenletia.Common.AST.IBuilderSlot<Zenletia.JavaScript.AST.JSBinaryOperation>;
    using TargetNode = Zenletia.JavaScript.AST.JSExpr;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdConcatenationExtensionTransformer : TdBaseTransformAstDelegate<TdConcatenationNodeUsing, DefaultContext>
    {
        /// <summary>
        /// Normal priority, the same as the ANSI concatenation transformer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override void Transform(TdConcatenationNodeUsing node, IBuilderSlot target, DefaultContext ctx)
        {
            TdToJsTransformationUtilities.Instance.TransformConcatenationNode(node, target, ctx);
        }
    }
}
