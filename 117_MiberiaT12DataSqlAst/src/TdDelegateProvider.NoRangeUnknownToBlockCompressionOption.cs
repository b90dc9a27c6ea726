/*
 * Routes visitor callbacks for a run of T12Data-specific AST node types to the handlers of broader
 * node categories. Each protected virtual method carries a DelegateRequest attribute that pairs a
 * per-type number with one VisitorRequest kind. Its body passes the same node and context straight
 * to the matching category handler, such as the Compound, TableElement, Option or OnOverlapsValues
 * variant. The context is never read or changed here, only handed along. A subclass can override
 * one method to change a single node type, or override a category handler to affect every type
 * that forwards to it.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The number 576 ties this method and ExitNodeNoRangeUnknown to TdNoRangeUnknown. Methods
        /// for one node type share the second attribute argument and differ only in the
        /// VisitorRequest value, so keep the number and the node parameter type in step when adding
        /// or editing a method.
        /// </summary>
        [DelegateRequest(1, 576, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoRangeUnknown(TdNoRangeUnknown node, TContext ctx)
		{
            // TdNoRangeUnknown is treated as a generic compound node: entering it runs exactly
            // what entering any compound runs. An override here that omits this call drops
            // compound behaviour for this type only.
            EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(1, 576, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoRangeUnknown(TdNoRangeUnknown node, TContext ctx)
		{
            // This is the counterpart of the enter hook above. If a subclass overrides only one of
            // the two, the compound handler still receives the other call, so work done on entry
            // and undone on exit can end up unbalanced.
            ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// 577 identifies TdNormalizeAllBut across the five hook kinds that follow. Like
        /// TdNoRangeUnknown, TdNotNamed, TdOnEmpty and TdOptions, it is routed to compound
        /// handling.
        /// </summary>
        [DelegateRequest(1, 577, VisitorRequest.Visit)]
        protected virtual void VisitNormalizeAllBut(TdNormalizeAllBut node, TContext ctx)
		{
            // Visit forwards unchanged, so the node type adds nothing of its own while visiting.
            // Any behaviour comes from VisitCompound or from a subclass override of this method.
            VisitCompound(node, ctx);
		}
        [DelegateRequest(1, 577, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNormalizeAllBut(TdNormalizeAllBut node, TContext ctx)
		{
            // BeforeChildren and AfterChildren forward to their compound counterparts as a pair.
            // Keep any override symmetric, so that work started before the children is finished
            // after them.
            BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(1, 577, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNormalizeAllBut(TdNormalizeAllBut node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
		}
        /// <summary>
        /// The enter and exit hooks for TdNormalizeAllBut reach the same compound handlers as every
        /// other compound-routed type in this file.
        /// </summary>
        [DelegateRequest(1, 577, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNormalizeAllBut(TdNormalizeAllBut node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(1, 577, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNormalizeAllBut(TdNormalizeAllBut node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// TdNormalizeOption (578) is handled as a table element rather than a compound. It
        /// therefore shares behaviour with the other nodes that reach the TableElement handlers,
        /// not with the compound types around it.
        /// </summary>
        [DelegateRequest(1, 578, VisitorRequest.Visit)]
        protected virtual void VisitNormalizeOption(TdNormalizeOption node, TContext ctx)
		{
            // Changing VisitTableElement changes this node's visit as well; override this method
            // to diverge for TdNormalizeOption alone.
            VisitTableElement(node, ctx);
		}
        [DelegateRequest(1, 578, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNormalizeOption(TdNormalizeOption node, TContext ctx)
		{
            BeforeChildrenTableElement(node, ctx);
		}
        /// <summary>
        /// The after-children step mirrors the before-children step above, so both use the
        /// table-element path.
        /// </summary>
        [DelegateRequest(1, 578, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNormalizeOption(TdNormalizeOption node, TContext ctx)
		{
            AfterChildrenTableElement(node, ctx);
		}
        [DelegateRequest(1, 578, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNormalizeOption(TdNormalizeOption node, TContext ctx)
		{
            EnterNodeTableElement(node, ctx);
		}
        /// <summary>
        /// Exit follows the same table-element routing as enter, keeping the pair consistent for
        /// this type.
        /// </summary>
        [DelegateRequest(1, 578, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNormalizeOption(TdNormalizeOption node, TContext ctx)
		{
            ExitNodeTableElement(node, ctx);
		}
        /// <summary>
        /// 579 maps TdNormalizeSetQuantifier onto the general set-quantifier handlers. Logic
        /// written for set quantifiers in general therefore applies to it without a dedicated
        /// override.
        /// </summary>
        [DelegateRequest(1, 579, VisitorRequest.Visit)]
        protected virtual void VisitNormalizeSetQuantifier(TdNormalizeSetQuantifier node, TContext ctx)
		{
            VisitSetQuantifier(node, ctx);
		}
        [DelegateRequest(1, 579, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNormalizeSetQuantifier(TdNormalizeSetQuantifier node, TContext ctx)
		{
            BeforeChildrenSetQuantifier(node, ctx);
		}
        [DelegateRequest(1, 579, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNormalizeSetQuantifier(TdNormalizeSetQuantifier node, TContext ctx)
		{
            AfterChildrenSetQuantifier(node, ctx);
		}
        /// <summary>
        /// Enter and exit for the set quantifier both delegate, so any state the set-quantifier
        /// handlers keep per node sees a matching pair here.
        /// </summary>
        [DelegateRequest(1, 579, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNormalizeSetQuantifier(TdNormalizeSetQuantifier node, TContext ctx)
		{
            EnterNodeSetQuantifier(node, ctx);
		}
        [DelegateRequest(1, 579, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNormalizeSetQuantifier(TdNormalizeSetQuantifier node, TContext ctx)
		{
            ExitNodeSetQuantifier(node, ctx);
		}
        /// <summary>
        /// TdNotNamed (580) is again a plain compound; its five hooks are one-line forwards to the
        /// Compound handlers.
        /// </summary>
        [DelegateRequest(1, 580, VisitorRequest.Visit)]
        protected virtual void VisitNotNamed(TdNotNamed node, TContext ctx)
		{
            VisitCompound(node, ctx);
		}
        [DelegateRequest(1, 580, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotNamed(TdNotNamed node, TContext ctx)
		{
            BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(1, 580, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotNamed(TdNotNamed node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(1, 580, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotNamed(TdNotNamed node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(1, 580, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotNamed(TdNotNamed node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// TdNullKeyword (581) and TdEmptyKeyword (582) both forward to the NullOrEmptyKeyword
        /// handlers, so a change to VisitNullOrEmptyKeyword affects both. To treat the two keywords
        /// differently, override these type-specific methods instead.
        /// </summary>
        [DelegateRequest(1, 581, VisitorRequest.Visit)]
        protected virtual void VisitNullKeyword(TdNullKeyword node, TContext ctx)
		{
            VisitNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 581, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullKeyword(TdNullKeyword node, TContext ctx)
		{
            BeforeChildrenNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 581, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullKeyword(TdNullKeyword node, TContext ctx)
		{
            AfterChildrenNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 581, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullKeyword(TdNullKeyword node, TContext ctx)
		{
            EnterNodeNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 581, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullKeyword(TdNullKeyword node, TContext ctx)
		{
            ExitNodeNullOrEmptyKeyword(node, ctx);
		}
        /// <summary>
        /// Routing matches the null keyword above. The two types keep separate numbers, 581 and
        /// 582, even though their handling converges.
        /// </summary>
        [DelegateRequest(1, 582, VisitorRequest.Visit)]
        protected virtual void VisitEmptyKeyword(TdEmptyKeyword node, TContext ctx)
		{
            VisitNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 582, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyKeyword(TdEmptyKeyword node, TContext ctx)
		{
            BeforeChildrenNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 582, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyKeyword(TdEmptyKeyword node, TContext ctx)
		{
            AfterChildrenNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 582, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyKeyword(TdEmptyKeyword node, TContext ctx)
		{
            EnterNodeNullOrEmptyKeyword(node, ctx);
		}
        [DelegateRequest(1, 582, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyKeyword(TdEmptyKeyword node, TContext ctx)
		{
            ExitNodeNullOrEmptyKeyword(node, ctx);
		}
        /// <summary>
        /// TdOnEmpty (583) goes to compound handling, not to the NullOrEmptyKeyword handlers used
        /// by the two keyword types just before it.
        /// </summary>
        [DelegateRequest(1, 583, VisitorRequest.Visit)]
        protected virtual void VisitOnEmpty(TdOnEmpty node, TContext ctx)
		{
            VisitCompound(node, ctx);
		}
        [DelegateRequest(1, 583, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnEmpty(TdOnEmpty node, TContext ctx)
		{
            BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(1, 583, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnEmpty(TdOnEmpty node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(1, 583, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnEmpty(TdOnEmpty node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(1, 583, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnEmpty(TdOnEmpty node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// TdOnExpression (584) is handled as an ordinary expression through the Expr handlers, so
        /// expression-wide logic covers it.
        /// </summary>
        [DelegateRequest(1, 584, VisitorRequest.Visit)]
        protected virtual void VisitOnExpression(TdOnExpression node, TContext ctx)
		{
            VisitExpr(node, ctx);
		}
        [DelegateRequest(1, 584, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnExpression(TdOnExpression node, TContext ctx)
		{
            BeforeChildrenExpr(node, ctx);
		}
        [DelegateRequest(1, 584, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnExpression(TdOnExpression node, TContext ctx)
		{
            AfterChildrenExpr(node, ctx);
		}
        [DelegateRequest(1, 584, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnExpression(TdOnExpression node, TContext ctx)
		{
            EnterNodeExpr(node, ctx);
		}
        [DelegateRequest(1, 584, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnExpression(TdOnExpression node, TContext ctx)
		{
            ExitNodeExpr(node, ctx);
		}
        /// <summary>
        /// 585, 586 and 587 (TdOnOverlaps, TdOnMeetsOrOverlaps, TdOnOverlapsOrMeets) all funnel
        /// into the OnOverlapsValues handlers. The shared handlers receive the same node object, so
        /// telling the three apart means checking its type there or overriding these per-type
        /// methods.
        /// </summary>
        [DelegateRequest(1, 585, VisitorRequest.Visit)]
        protected virtual void VisitOnOverlaps(TdOnOverlaps node, TContext ctx)
		{
            VisitOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 585, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOverlaps(TdOnOverlaps node, TContext ctx)
		{
            BeforeChildrenOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 585, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOverlaps(TdOnOverlaps node, TContext ctx)
		{
            AfterChildrenOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 585, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOverlaps(TdOnOverlaps node, TContext ctx)
		{
            EnterNodeOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 585, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOverlaps(TdOnOverlaps node, TContext ctx)
		{
            ExitNodeOnOverlapsValues(node, ctx);
		}
        /// <summary>
        /// TdOnMeetsOrOverlaps takes the same shared path as TdOnOverlaps; only its number, 586,
        /// differs.
        /// </summary>
        [DelegateRequest(1, 586, VisitorRequest.Visit)]
        protected virtual void VisitOnMeetsOrOverlaps(TdOnMeetsOrOverlaps node, TContext ctx)
		{
            VisitOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 586, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnMeetsOrOverlaps(TdOnMeetsOrOverlaps node, TContext ctx)
		{
            BeforeChildrenOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 586, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnMeetsOrOverlaps(TdOnMeetsOrOverlaps node, TContext ctx)
		{
            AfterChildrenOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 586, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnMeetsOrOverlaps(TdOnMeetsOrOverlaps node, TContext ctx)
		{
            EnterNodeOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 586, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnMeetsOrOverlaps(TdOnMeetsOrOverlaps node, TContext ctx)
		{
            ExitNodeOnOverlapsValues(node, ctx);
		}
        /// <summary>
        /// TdOnOverlapsOrMeets (587) is the third type sharing the OnOverlapsValues path, with the
        /// operand order reversed in its name relative to 586.
        /// </summary>
        [DelegateRequest(1, 587, VisitorRequest.Visit)]
        protected virtual void VisitOnOverlapsOrMeets(TdOnOverlapsOrMeets node, TContext ctx)
		{
            VisitOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 587, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOverlapsOrMeets(TdOnOverlapsOrMeets node, TContext ctx)
		{
            BeforeChildrenOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 587, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOverlapsOrMeets(TdOnOverlapsOrMeets node, TContext ctx)
		{
            AfterChildrenOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 587, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOverlapsOrMeets(TdOnOverlapsOrMeets node, TContext ctx)
		{
            EnterNodeOnOverlapsValues(node, ctx);
		}
        [DelegateRequest(1, 587, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOverlapsOrMeets(TdOnOverlapsOrMeets node, TContext ctx)
		{
            ExitNodeOnOverlapsValues(node, ctx);
		}
        /// <summary>
        /// TdOptions (588) is a compound container, while the individual option types that follow
        /// go to the Option handlers instead.
        /// </summary>
        [DelegateRequest(1, 588, VisitorRequest.Visit)]
        protected virtual void VisitOptions(TdOptions node, TContext ctx)
		{
            VisitCompound(node, ctx);
		}
        [DelegateRequest(1, 588, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptions(TdOptions node, TContext ctx)
		{
            BeforeChildrenCompound(node, ctx);
		}
        [DelegateRequest(1, 588, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptions(TdOptions node, TContext ctx)
		{
            AfterChildrenCompound(node, ctx);
		}
        [DelegateRequest(1, 588, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptions(TdOptions node, TContext ctx)
		{
            EnterNodeCompound(node, ctx);
		}
        [DelegateRequest(1, 588, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptions(TdOptions node, TContext ctx)
		{
            ExitNodeCompound(node, ctx);
		}
        /// <summary>
        /// From 589 on, TdAccount, TdAfterJournal and the block compression option types all route
        /// to the Option handlers. They behave as single options, while the TdOptions container
        /// above behaves as a compound.
        /// </summary>
        [DelegateRequest(1, 589, VisitorRequest.Visit)]
        protected virtual void VisitAccount(TdAccount node, TContext ctx)
		{
            VisitOption(node, ctx);
		}
        [DelegateRequest(1, 589, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccount(TdAccount node, TContext ctx)
		{
            BeforeChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 589, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccount(TdAccount node, TContext ctx)
		{
            AfterChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 589, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccount(TdAccount node, TContext ctx)
		{
            EnterNodeOption(node, ctx);
		}
        [DelegateRequest(1, 589, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccount(TdAccount node, TContext ctx)
		{
            ExitNodeOption(node, ctx);
		}
        /// <summary>
        /// TdAfterJournal (590) shares the Option path with TdAccount, so an override of
        /// VisitOption reaches both.
        /// </summary>
        [DelegateRequest(1, 590, VisitorRequest.Visit)]
        protected virtual void VisitAfterJournal(TdAfterJournal node, TContext ctx)
		{
            VisitOption(node, ctx);
		}
        [DelegateRequest(1, 590, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAfterJournal(TdAfterJournal node, TContext ctx)
		{
            BeforeChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 590, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAfterJournal(TdAfterJournal node, TContext ctx)
		{
            AfterChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 590, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAfterJournal(TdAfterJournal node, TContext ctx)
		{
            EnterNodeOption(node, ctx);
		}
        [DelegateRequest(1, 590, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAfterJournal(TdAfterJournal node, TContext ctx)
		{
            ExitNodeOption(node, ctx);
		}
        /// <summary>
        /// 591, 592 and 593 cover the block compression algorithm, level and general option types.
        /// All three forward to the same Option handlers as the account and journal options.
        /// </summary>
        [DelegateRequest(1, 591, VisitorRequest.Visit)]
        protected virtual void VisitBlockCompressionAlgorithmOption(TdBlockCompressionAlgorithmOption node, TContext ctx)
		{
            VisitOption(node, ctx);
		}
        [DelegateRequest(1, 591, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockCompressionAlgorithmOption(TdBlockCompressionAlgorithmOption node, TContext ctx)
		{
            BeforeChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 591, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockCompressionAlgorithmOption(TdBlockCompressionAlgorithmOption node, TContext ctx)
		{
            AfterChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 591, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockCompressionAlgorithmOption(TdBlockCompressionAlgorithmOption node, TContext ctx)
		{
            EnterNodeOption(node, ctx);
		}
        [DelegateRequest(1, 591, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockCompressionAlgorithmOption(TdBlockCompressionAlgorithmOption node, TContext ctx)
		{
            ExitNodeOption(node, ctx);
		}
        /// <summary>
        /// The level variant differs from the algorithm variant only in its node type and its
        /// number, 592.
        /// </summary>
        [DelegateRequest(1, 592, VisitorRequest.Visit)]
        protected virtual void VisitBlockCompressionLevelOption(TdBlockCompressionLevelOption node, TContext ctx)
		{
            VisitOption(node, ctx);
		}
        [DelegateRequest(1, 592, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockCompressionLevelOption(TdBlockCompressionLevelOption node, TContext ctx)
		{
            BeforeChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 592, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockCompressionLevelOption(TdBlockCompressionLevelOption node, TContext ctx)
		{
            AfterChildrenOption(node, ctx);
		}
        [DelegateRequest(1, 592, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockCompressionLevelOption(TdBlockCompressionLevelOption node, TContext ctx)
		{
            EnterNodeOption(node, ctx);
		}
        [DelegateRequest(1, 592, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockCompressionLevelOption(TdBlockCompressionLevelOption node, TContext ctx)
		{
            ExitNodeOption(node, ctx);
		}
        /// <summary>
        /// 593 maps TdBlockCompressionOption to VisitOption, matching the algorithm and level
        /// variants at 591 and 592.
        /// </summary>
        [DelegateRequest(1, 593, VisitorRequest.Visit)]
        protected virtual void VisitBlockCompressionOption(TdBlockCompressionOption node, TContext ctx)
		{
            VisitOption(node, ctx);
		}
	}
}
