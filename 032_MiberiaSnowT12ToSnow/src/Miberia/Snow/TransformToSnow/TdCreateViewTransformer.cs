/*
 * Transforms CREATE VIEW nodes in the T12->Javascript transformation by passing the node, its
 * target slot and the context to TransformNodeToSnowAndAddJSStat.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TransformToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCreateViewTransformer : TdBaseTransformAstDelegate<SqlCreateView, T12ToJsTransformerContext>
    {
        /// <summary>
        /// This is the same highest priority that the create-index transformer in this pipeline
        /// uses.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Highest;
        protected override void Transform(SqlCreateView node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            TdToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
