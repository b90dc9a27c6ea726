/*
 * Converts owner.member accesses into JavaScript member accesses. BeforeChildren and Transform
 * make the same check. If the access is not a qualified name, or the collection helper says it
 * should be commented, children are skipped and the node becomes a null literal. That literal
 * carries the pretty-printed source as a block comment above it and a not-supported EWI. Otherwise
 * the owner is marked to ignore the unusable-object decoration, and the transformed owner and
 * member are joined.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraMemberAccessExprTransformer : OraBaseTransformAstDelegate<SqlMemberAccessExpr, OraToJsContext>
{
    readonly IdentifierConverter ProceduralIdentifierConverter;

    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Low; }
    }

    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

    [ImportingConstructor]
    public OraMemberAccessExprTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
    {
        ProceduralIdentifierConverter = proceduralIdentifierConverter;
    }

    protected override void BeforeChildren(SqlMemberAccessExpr node, OraToJsContext ctx)
    {
        // This condition must match the one in Transform. Skipped children leave postfixResult
        // without the owner and member entries that Transform casts.
        if(!node.IsMemberAccessAQualifiedName() || OraCollectionHelper.ShouldBeCommented(node, ctx.SymbolResolver))
        {
            ctx.Visitor.SkipChildren();
            return;
        }

        Decorations.SetDecorationIgnoreUnusableObject(node.Owner, ctx.ItemInstance);
    }

    protected override bool Transform(SqlMemberAccessExpr node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        if (!node.IsMemberAccessAQualifiedName() || OraCollectionHelper.ShouldBeCommented(node, context.SymbolResolver))
        {
            result = CommentOutNode(node, context);
            return true;
        }

        // postfixResult[0] holds the owner and postfixResult[1] the member, which must be a single
        // access or the cast throws.
        var owner = (JSExpr)postfixResult[0];
        var memberAccessExpr = (JSSingleAccess)postfixResult[1];

        result = TransformMemberAccessExpr(node, owner, memberAccessExpr.Name, context);

        // EWIs already attached to the member access are carried over to the new expression.
        context.PreserveEwisDecoration(memberAccessExpr, result);
        context.SaveInterpolatedExpressionDecoration(node, result); 
        return true;
    }

    private JSExpr CommentOutNode(SqlMemberAccessExpr node, OraToJsContext ctx)
    {
        var replacement = Js.Null();
        replacement = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(
            CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, true, false, null), replacement, "", false, true);
        base.EwiProcessor?.AddEwiDecoration(replacement, node, ctx, Issues.IssueName.NotSupported);
        return replacement;
    }

    private JSExpr TransformMemberAccessExpr(SqlMemberAccessExpr node, JSExpr owner, JSIdent member, OraToJsContext context)
    {
        var originalComments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

        var result = Js.ExprMemberAccess(owner, member)
            .AddOriginalComments(originalComments);

        // For a.b.c, the inner a.b has a member-access parent and gets no EWI. Only the outermost
        // access is checked, and only when its own owner is a name.
        if (context.Parent is not SqlMemberAccessExpr
            && node.Owner is ISqlName)
            OraToJsTransformationUtils.AddUnusableObjectEwi(node, result, context, base.EwiProcessor);

        return result;
    }
}
