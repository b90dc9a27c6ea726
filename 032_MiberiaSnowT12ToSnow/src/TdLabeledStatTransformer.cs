/*
 * Wraps a labeled SQL statement in a JavaScript labeled statement whose body is a block, carrying
 * the node's comments over. Transform first adds the labeled-statement builder to the target and
 * then replaces the target with the block's statement list. Because of that order, the inner
 * statement is translated into the block rather than beside the label.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;


namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdLabeledStatTransformer : TdBaseTransformAstDelegate<SqlLabeledStat, T12ToJsTransformerContext>
    {
        protected override void Transform(SqlLabeledStat node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            //let builder for the node
            var builder = new JSLabeledStat.Builder();
            // Upper-cased and trimmed the same way as the label in TdLeaveStatementTransformer, so
            // a label written loop1 and a LEAVE loop1 both become LOOP1 and the emitted break
            // finds its label.
            builder.Label = node.Label.LabelName.GetName(NameFormat.AsTSqlSource).ToUpper().Trim();

            AddComments(node, builder);

            TargetUtils.AddWithBuilder<JSLabeledStat, JSLabeledStat.Builder>(target, builder);
            target = builder.GetStatBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory).StatsBuilder;
            TargetUtils.SetTarget(node.Statement, target, ctx);
        }

        private void AddComments<TCompound>(SqlLabeledStat node, CompoundBuilder<TCompound> builder) where TCompound : class, ICompound
        {
            Dictionary<CommentPos, List<IComment>> comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            CommentUtils.AddOriginalComments<CompoundBuilder<TCompound>, TCompound>(builder, comments, JSLanguageServices.Instance);

            List<IComment> commentList = new List<IComment>();
            builder.Comments = JSEmit.Instance.Comments(commentList.ToSeq());
        }
    }
}
