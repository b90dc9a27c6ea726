/*
 * Handles a T12 CREATE JOIN INDEX statement with no local processing. The node, target and context
 * go unchanged to TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat.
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
    using TdCreateJoinIndexNode = exq.TdCreateJoinIndex;
    using sb = Zenletia.Common.AST.IBuilderSlot;

    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCreateJoinIndexTransformer : TdBaseTransformAstDelegate<TdCreateJoinIndexNode, DefaultContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;
        protected override void Transform(TdCreateJoinIndexNode node, IBuilderSlot target, DefaultContext ctx)
        {
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
