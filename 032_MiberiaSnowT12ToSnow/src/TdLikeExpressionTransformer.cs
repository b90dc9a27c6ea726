/*
 * Hands SQL LIKE expressions in the T12->Javascript pass to an injected TdlLikeHelperGenerator,
 * which receives the node, the target slot and the context unchanged.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdLikeExpressionTransformer : TdBaseTransformAstDelegate<SqlLikeExpression, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.OptionalQueryConcern; }
        }
        /// <summary>
        /// Supplied once by MEF through the importing constructor and reused for every LIKE
        /// expression this delegate handles.
        /// </summary>
        private readonly TdlLikeHelperGenerator tdlLikeHelperGenerator;

        [ImportingConstructor]
        public TdLikeExpressionTransformer(TdlLikeHelperGenerator tdlLikeHelperGenerator)
        {
            this.tdlLikeHelperGenerator = tdlLikeHelperGenerator;
        }
        protected override void Transform(SqlLikeExpression node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            tdlLikeHelperGenerator.TransformLikeExpression(node, target, ctx);
        }
    }
}
