/*
 * Keeps connector nodes unchanged, adding only a warning decoration in front of each one. The
 * generic base does all the work, and the exported class applies it to the plain connector type.
 * Because the input and output types are the same, the node that comes in is the node that goes
 * out.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.T12Data.Sql.Ast.TdConnector,
    Miberia.T12Data.Sql.Ast.TdConnector,
    Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext
>;
namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdConnectorReplacer : TdConnectorReplacerBase<TdConnector>
    {
    }
    public abstract class TdConnectorReplacerBase<TConnector> : TdSingleReplaceAstDelegate<
    TConnector,
    TConnector,
    T12ToSnowReplacerContext
> where TConnector : class, ICompound
    {
        public override PriorityLevel SCPriority => PriorityLevel.EXTERNAL_NOT_FOUND;
        protected override void BeforeChildren(TConnector node, T12ToSnowReplacerContext ctx)
        {
            // The visitor is told to skip children before the base hook runs, so the connector's
            // nested nodes are not visited by further replacers.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }
        protected override TConnector NewNode(TConnector node, T12ToSnowReplacerContext ctx)
        {
            // The decoration is attached to the original node and placed before it, and that same
            // instance is returned.
            EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.ConnectorTransformationNotapplicable,
                position: CommentPos.Before);
            return node;
        }
    }
}
