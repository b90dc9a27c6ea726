/*
 * Rewrites each non-error Oracle statement wrapper into one or more statements. It tries, in turn,
 * a DbmsSql pipeline lowering, a SELECT INTO write-back rewrite and a RETURNING INTO rewrite, and
 * otherwise either comments the statement or applies no-data-found emulation. Before children are
 * visited, it pushes the context's RETURNING INTO flag onto a stack and sets the flag for this
 * statement; after the children, it pops the saved value back. This way nested statements see
 * their own flag and the outer statement gets its value back. The local context records whether
 * lowering happened, which switches off automatic comment preservation.
 */
using System.ComponentModel.Composition;
using System.Buffers;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraStatReplacer : OraMultiReplaceAstDelegate<OraStat, OraStat, OraToSnowContext, OraStatReplacerContext>
    {
        private readonly OraConversionService conversionService;
        private readonly Snow.Common.Utils.RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        [ImportingConstructor]
        public OraStatReplacer(OraConversionService conversionService, Snow.Common.Utils.RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

        /// <summary>
        /// When the statement was lowered, NewNodes itself carries the original comments, minus
        /// markers, onto the first lowered statement, so automatic preservation is turned off for
        /// that case.
        /// </summary>
        public override bool AutoPreserveComments(OraStatReplacerContext localCtx)
        {
            return !localCtx.LoweredDbmsSqlPipeline;
        }

        protected override bool IsApplicable(OraStat node, OraToSnowContext context, out OraStatReplacerContext localCtx)
        {
            // No local state is prepared here; NewNodes fills LoweredDbmsSqlPipeline later.
            localCtx = default;
            return !node.Stat.IsError;
        }

        protected override void BeforeChildren(OraStat node, OraToSnowContext ctx, ref OraStatReplacerContext localCtx)
        {
            ctx.ReturningIntoRewriteState.Push(ctx.IsRewritingReturningInto);
            ctx.IsRewritingReturningInto = OraReturningIntoRewriter.CanRewrite(node, ctx, conversionService, rowIdLocatorTablesRegistry);
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        protected override void AfterChildren(OraStat node, OraToSnowContext ctx, ref OraStatReplacerContext localCtx)
        {
            // The count check keeps Pop from running on an empty stack.
            if (ctx.ReturningIntoRewriteState.Count > 0)
            {
                ctx.IsRewritingReturningInto = ctx.ReturningIntoRewriteState.Pop();
            }

            base.AfterChildren(node, ctx, ref localCtx);
        }

        protected override OraStat[] NewNodes(OraStat node, OraToSnowContext ctx, ref OraStatReplacerContext localCtx)
        {
            // The decision is stored in the local context so AutoPreserveComments can read it
            // afterwards.
            localCtx.LoweredDbmsSqlPipeline = OraDbmsSqlPipelineRewriter.CanRewrite(node, ctx);
            if (localCtx.LoweredDbmsSqlPipeline)
            {
                var loweredResult = OraDbmsSqlPipelineRewriter.Rewrite(node, ctx, EwiProcessor);
                // An empty lowered result skips comment copying because there is no first
                // statement to receive the comments.
                if (loweredResult.Length > 0)
                {
                    var firstLoweredStat = loweredResult[0];
                    // The statement is passed by ref and may come back as a different instance, so
                    // it is written back into slot zero.
                    MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(node, ref firstLoweredStat, ctx, PreserveInnerComments);
                    loweredResult[0] = firstLoweredStat;
                }

                return loweredResult;
            }

            // A null result means this rewriter produced nothing, and control moves on to the next
            // one. A write-back result still goes through no-data-found emulation, while a
            // RETURNING INTO result is returned as is.
            OraStat[] selectIntoWriteBackRewriteResult = OraSelectIntoWriteBackRewriter.Rewrite(node, ctx, EwiProcessor);
            if (selectIntoWriteBackRewriteResult != null)
            {
                return OraNoDataFoundEmulationHelper.ApplyEmulation(selectIntoWriteBackRewriteResult, ctx, EwiProcessor);
            }

            OraStat[] returnIntoRewriteStats = OraReturningIntoRewriter.Rewrite(node, ctx, conversionService, rowIdLocatorTablesRegistry);
            if (returnIntoRewriteStats != null)
            {
                return returnIntoRewriteStats;
            }

            // A statement with a semicolon is commented when it is an empty query, wraps a null
            // inner statement, or is marked commented. For example, an OraStat with a semicolon
            // around SfEmptyQuery returns a copy here, while the same node without a semicolon
            // falls through to emulation.
            bool mustBeCommented = node.Semicolon.HasValue && (node.Stat is SfEmptyQuery || node.Stat is OraStat { Stat: null } || Decorations.IsCommented(node.Stat, ctx.ItemInstance));
            if (mustBeCommented)
                return new[] { node.Copy(null, false, ctx) }; //Empty queries can be ignored, no NoDataFound emulation is needed.

            return OraNoDataFoundEmulationHelper.ApplyEmulation(new[] { node }, ctx, EwiProcessor);
        }
    }
}
