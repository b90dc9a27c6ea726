/*
 * Extension helpers for placing generated nodes into builder slots and for turning nodes into
 * commented placeholders. AddNode and the *WithBuilder methods dispatch on the runtime type of the
 * slot. A compound-element sequence is tried first, then the node kind each method accepts.
 * Unmatched slots are ignored, except in AddNode, which throws. The two comment helpers emit a
 * NULL-valued SELECT or literal that carries the original source text as a block comment.
 */
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using TSql = Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlTransformerExtensions
    {
        #region Extension AddNode
        public static void AddNode<TItem>(this IBuilderSlot target, TItem node) where TItem : class, IAst
        {
            // Cases are tested top to bottom and the first match wins, so a slot implementing
            // several of these interfaces goes to the earliest one. Any other slot type raises
            // through TargetUtils with the node's type name.
            switch (target)
            {
                case ISequenceBuilder<SqlWithElement> sequenceBuilder:
                    TargetUtils.AddToBuilder(sequenceBuilder, node);
                    break;
                case ISequenceBuilder<SqlExpr> sequenceBuilder:
                    TargetUtils.AddToBuilder(sequenceBuilder, node);
                    break;
                case IBuilderSlot<SqlName> sequenceBuilder:
                    TargetUtils.AddToBuilder(sequenceBuilder, node);
                    break;
                case IBuilderSlot<SqlExpr> sequenceBuilder:
                    TargetUtils.AddToBuilder(sequenceBuilder, node);
                    break;
                case ISequenceBuilder<ISqlStatement> stat:
                    TargetUtils.AddToBuilder(stat, node);
                    break;
                default:
                    TargetUtils.ThrowNotImplementedException(target, node.GetType().Name);
                    break;
            }
        }
        #endregion Extension AddNode

        #region Transformer ISharedContext extensions
        public static void CommentOutFunctionNodeAsCte(
            this ICompound node,
            IBuilderSlot target,
            IssueName issueName,
            TSqlFunctionToSqlContext ctx,
            bool recursive,
            params string[] formatForOutputParams)
        {
            // Comments are copied from the source node first and reattached to the new CTE at the
            // end, so they survive the replacement.
            var comments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.All);
            // The placeholder body is SELECT NULL, with the pretty-printed source node placed as a
            // block comment above it.
            var selectSnippet = SfEmit.Instance.SelectBody(null, new List<SqlExpr>
            {
                SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(LiteralValue.Null)),
            });
            var selectExpression = SqlEmit.Instance.Select(selectSnippet);
            selectExpression = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove([CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, true)], selectExpression);
            // The CTE's name comes from ctx.CteNameManager for this node.
            SqlCommonTableExpression sqlCommonTableExpression = SqlEmit.Instance.CommonTableExpression(
                SqlEmit.Instance.SimpleName(ctx.CteNameManager.GetObjectInfoName(node)),
                selectExpression, null, null, true);

            // The issue decoration takes formatForOutputParams as its message arguments and is
            // attached to the new CTE, with the source node passed alongside.
            ctx.EwiProcessor.AddEwiDecoration(sqlCommonTableExpression, node, ctx, issueName, args: formatForOutputParams);
            target.AddNode(sqlCommonTableExpression.AddOriginalComments(comments));
        }

        public static SqlExpr CommentNodeAsExpression(
            this ICompound node,
            IssueName issueName,
            TSqlFunctionToSqlContext ctx,
            bool recursive, 
            params object[] formatForOutputParams)
        {
            // The result evaluates to NULL in the output. Above it, as a block comment, sit the
            // issue text from ProcessEWI and then the pretty-printed source; recursive is passed
            // on to ProcessEWI.
            var litNull = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(LiteralValue.Null));

            SqlExpr expression = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(
                [ctx.EwiManager.ProcessEWI(node, ctx, issueName, recursive, formatForOutputParams), CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator)],
                litNull
            );
            return expression;
        }
        #endregion Transformer ISharedContext extensions

        #region BuilderAdds
        public static void AddCaseOptionWithBuilder<TNode, TBuilder>(this IBuilderSlot slot, TBuilder builder)
            where TNode : SqlCaseOption, ICompound
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // A compound-element sequence takes precedence. Otherwise only a SqlCaseOption
            // sequence accepts the builder, and any other slot is left untouched with no error.
            if (AddProgramElementWithBuilder<TNode, TBuilder>(slot, builder))
                return;

            switch (slot)
            {
                case ISequenceBuilder<SqlCaseOption> sequenceBuilder:
                    sequenceBuilder.AddWithBuilder(builder);
                    break;
            }
        }


        public static void AddWithBuilder<TNode, TBuilder>(this IBuilderSlot slot, TBuilder builder)
            where TNode : SqlStat, ICompound
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            if (AddProgramElementWithBuilder<TNode, TBuilder>(slot, builder))
                return;

            switch (slot)
            {
                case ISequenceBuilder<ISqlStatement> stat:
                    stat.AddWithBuilder(builder);
                    break;
            }
        }

        public static void AddExprWithBuilder<TNode, TBuilder>(this IBuilderSlot slot, TBuilder builder)
            where TNode : SqlExpr, ICompound
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Unlike the sibling methods, this one has no early return after the compound-sequence
            // add. Whenever the SqlExpr sequence branch does not return, a slot that is also a
            // single SqlExpr slot gets the builder set on it below.
            if (!AddProgramElementWithBuilder<TNode, TBuilder>(slot, builder))
            {
                if (slot is ISequenceBuilder<SqlExpr> sequenceBuilder)
                {
                    sequenceBuilder.AddWithBuilder(builder);
                    return;
                }
            }

            if (slot is IBuilderSlot<SqlExpr> builderSlot)
            {
                builderSlot.SetBuilder(builder);
            }
        }

        public static void AddCommonTableExpr<TNode, TBuilder>(this IBuilderSlot slot, TBuilder builder)
            where TNode : SqlCommonTableExpression, ICompound
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            if (AddProgramElementWithBuilder<TNode, TBuilder>(slot, builder))
                return;

            switch (slot)
            {
                case ISequenceBuilder<SqlWithElement> sequenceBuilder:
                    sequenceBuilder.AddWithBuilder(builder);
                    break;
            }
        }

        /// <summary>
        /// Returns true only for an ISequenceBuilder&lt;ICompound&gt; slot, after adding to it.
        /// False tells the caller to try its own node-specific slot.
        /// </summary>
        private static bool AddProgramElementWithBuilder<TNode, TBuilder>(IBuilderSlot slot, TBuilder builder)
            where TNode : class, ICompound
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            switch (slot)
            {
                case ISequenceBuilder<ICompound> blockTable:
                    blockTable.AddWithBuilder(builder);
                    return true;
            }
            return false;
        }
        #endregion BuilderAdds
    }
}
