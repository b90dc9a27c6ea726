/*
 * Removes a stray BTEQ terminator, parsed as an empty statement, when the decoration check allows
 * it. Its comments are re-emitted on an empty query, and the node is marked migrated.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSStrayTerminatorTransformer : TdBaseTransformAstDelegate<TdsEmptyStat, T12ScriptsToSnowTransformerContext>
{
    protected override void BeforeChildren(TdsEmptyStat node, T12ScriptsToSnowTransformerContext ctx)
    {
        // Nested nodes are not visited; only the comments are carried over.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }
    protected override bool IsApplicable(TdsEmptyStat delegator, T12ScriptsToSnowTransformerContext context)
    {
        return TdDecorations.IsBteqStrayTerminatorRemovable(delegator, context.ItemInstance);
    }

    protected override void Transform(TdsEmptyStat node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        TdsEmptyStat node_copy = node;
        var comments = CommentUtils.CutNodeComments(ref node_copy, EmbeddedCommentsBehavior.All);

        // Comments that are both in the after list and the inline list stay only as inline, so
        // they are not emitted twice; LINQ Except also collapses repeats within the after list.
        comments[Zenletia.Common.AST.CommentPos.AFTER] = comments[Zenletia.Common.AST.CommentPos.AFTER].Except(comments[Zenletia.Common.AST.CommentPos.INLINE]).ToList();
        
        // Without comments, nothing is emitted.
        if (comments.Values.Any(commentList => commentList.Any()))
        {
            TargetUtils.Add(target, Sf.EmptyQuery().AddOriginalComments(comments));
        }

        node.MarkTransformation(ctx, AssessmentStatus.Migrated);
    }

}
