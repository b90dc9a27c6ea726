/*
 * Comments out DROP INDEX statements and marks them with an unsupported-feature EWI, because the
 * index name is not carried into the target. The statement is registered as a code unit on entry
 * and its children are left unvisited. After it is commented out, the same node is returned and
 * its code-unit flags are updated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Miberia.Snow.T12ToSnow;

[Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
public class TdDropIndexReplacer :   TdSingleReplaceAstDelegate<TdDropIndex, TdDropIndex, T12ToSnowReplacerContext>
{
    private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;

    [ImportingConstructor]
    public TdDropIndexReplacer([Import("Unit")] ISqlCodeUnitStateHandler codeUnitStateHandler)
    {
        this.codeUnitStateHandler = codeUnitStateHandler;
    }

    public override PriorityLevel SCPriority => PriorityLevel.RunBeforeNormal;

    protected override void EnterNode(TdDropIndex node, T12ToSnowReplacerContext ctx)
    {
        // The unit is registered before the base call so that it exists when NewNode later updates
        // its flags.
        codeUnitStateHandler.AddCodeUnit(node, ctx);

        base.EnterNode(node, ctx);
    }

    protected override void BeforeChildren(TdDropIndex node, T12ToSnowReplacerContext ctx)
    {
        // Because the index name is not maintained in the target version
        // we must skip the replacement of the children
        ctx.Visitor.SkipChildren(false);
    }

    protected override TdDropIndex NewNode(TdDropIndex node, T12ToSnowReplacerContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedFeature, CommentPos.Leading);
        PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        node.SetHasCommentOutMarker(ctx.ItemInstance);

        // The node is passed as both the old and the new node because it is returned unchanged
        // apart from the EWI and the comment-out marker.
        codeUnitStateHandler.UpdateCodeUnitContextFlags(node, node, ctx);
        return node;
    }
}
