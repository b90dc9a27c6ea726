/*
 * Routes visitor callbacks for a batch of syntax node types to shared category handlers inherited
 * from SqlDelegateProvider. Each method carries a DelegateRequest attribute that pairs a numeric
 * id with one VisitorRequest kind, and the hooks for one node type share the same id. Every body
 * makes a single call to the handler of the same kind in one category: Compound for ids 58 to 61,
 * 63 and 64, Query for PgAnalyzeStatement, and Keyword for ids 373 to 384. Because every hook is
 * protected virtual, a subclass can override one node type's hook while all others keep falling
 * back to the category handler. The methods share no state beyond the TContext they pass on, and
 * warning CS0108 is silenced so that a member here can hide an inherited one without the new
 * keyword.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common.AST;

    using Zenletia.Common.Tools;

    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public abstract partial class PgDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Exiting a PgAlterViewSetResetExpression passes the node and context straight to
        /// ExitNodeCompound, so at this point it is handled like any other compound node.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterViewSetResetExpression(
            PgAlterViewSetResetExpression node, TContext ctx)
        {
            // An override that returns without calling this or the base method drops
            // ExitNodeCompound's handling for this node type alone, and other compound nodes are
            // unaffected.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Id 59 is shared by this method and the next four, one per VisitorRequest kind, all for
        /// PgAlterViewSetSchema.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.Visit)]
        protected virtual void VisitAlterViewSetSchema(
            PgAlterViewSetSchema node, TContext ctx)
        {
            // The node is handed on unchanged along with ctx, so VisitCompound sees the same node
            // and context that were passed here.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterViewSetSchema(
            PgAlterViewSetSchema node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Like the BeforeChildren hook above it, this one adds nothing of its own, so any work
        /// done around PgAlterViewSetSchema's children comes from AfterChildrenCompound or from an
        /// override in a subclass.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterViewSetSchema(
            PgAlterViewSetSchema node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry and exit for PgAlterViewSetSchema also go to the compound handlers, so all five
        /// request kinds for id 59 end up in the same category of base methods.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterViewSetSchema(
            PgAlterViewSetSchema node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterViewSetSchema(
            PgAlterViewSetSchema node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Id 60 groups the PgAnalyzeSkipLocked hooks, and like id 59 they map each request kind to
        /// its compound counterpart: Visit to VisitCompound, BeforeChildren to
        /// BeforeChildrenCompound, and so on.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeSkipLocked(
            PgAnalyzeSkipLocked node, TContext ctx)
        {
            // For example, a subclass that overrides VisitCompound changes what happens here as
            // well, while one that overrides only VisitAnalyzeSkipLocked changes
            // PgAnalyzeSkipLocked and leaves other compound nodes alone.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeSkipLocked(
            PgAnalyzeSkipLocked node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeSkipLocked(
            PgAnalyzeSkipLocked node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The TContext instance is the only value shared across these calls; each hook receives it
        /// from the caller and passes it on without reading or replacing it.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeSkipLocked(
            PgAnalyzeSkipLocked node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeSkipLocked(
            PgAnalyzeSkipLocked node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Id 61 covers PgAnalyzeSpecification, which goes to the compound handlers like the nodes
        /// around it, not to the query handlers used for id 62.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeSpecification(
            PgAnalyzeSpecification node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Each body makes one call and returns, so the order in which these hooks run is set by
        /// their caller, not by anything here.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeSpecification(
            PgAnalyzeSpecification node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeSpecification(
            PgAnalyzeSpecification node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeSpecification(
            PgAnalyzeSpecification node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit handling for PgAnalyzeSpecification ends in ExitNodeCompound, matching the entry
        /// hook above, so a node that enters through the compound path also leaves through it.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeSpecification(
            PgAnalyzeSpecification node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Id 62 is the one group in this file mapped to the query handlers. PgAnalyzeStatement
        /// goes to VisitQuery and its siblings instead of the compound ones, so overrides of the
        /// Query methods reach it and overrides of the Compound methods do not.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeStatement(
            PgAnalyzeStatement node, TContext ctx)
        {
            // Switching only this call to VisitCompound would move PgAnalyzeStatement's Visit out
            // of query handling while its other four hooks still call the Query versions, leaving
            // the kinds for one node split across two categories.
            VisitQuery(node, ctx);
        }

        [DelegateRequest(62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeStatement(
            PgAnalyzeStatement node, TContext ctx)
        {
            BeforeChildrenQuery(node, ctx);
        }

        /// <summary>
        /// Keep this in step with BeforeChildrenAnalyzeStatement. If one of them is overridden so
        /// that it stops calling its Query handler while the other still calls, the query handlers
        /// see only one side of the children bracket for this node.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeStatement(
            PgAnalyzeStatement node, TContext ctx)
        {
            AfterChildrenQuery(node, ctx);
        }

        [DelegateRequest(62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeStatement(
            PgAnalyzeStatement node, TContext ctx)
        {
            EnterNodeQuery(node, ctx);
        }

        [DelegateRequest(62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeStatement(
            PgAnalyzeStatement node, TContext ctx)
        {
            // Exit goes to ExitNodeQuery, so for PgAnalyzeStatement both entry and exit pass
            // through the query category, the same as Visit and the children hooks.
            ExitNodeQuery(node, ctx);
        }

        /// <summary>
        /// Id 63 returns to the compound pattern for PgAnalyzeTableColumn, and its five hooks match
        /// those of ids 59 to 61 apart from the node type.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeTableColumn(
            PgAnalyzeTableColumn node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeTableColumn(
            PgAnalyzeTableColumn node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeTableColumn(
            PgAnalyzeTableColumn node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeTableColumn(
            PgAnalyzeTableColumn node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeTableColumn(
            PgAnalyzeTableColumn node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Id 64 sends PgAnalyzeVerbose through the compound handlers and closes the run of ids 59
        /// to 64 in this file; the next group starts at 373.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeVerbose(
            PgAnalyzeVerbose node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeVerbose(
            PgAnalyzeVerbose node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeVerbose(
            PgAnalyzeVerbose node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// For example, with an override of EnterNodeAnalyzeVerbose that does not call the base
        /// method, entering a PgAnalyzeVerbose node skips EnterNodeCompound, while its Visit,
        /// BeforeChildren, AfterChildren and ExitNode hooks still reach the compound handlers.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeVerbose(
            PgAnalyzeVerbose node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeVerbose(
            PgAnalyzeVerbose node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// From id 373 onward the node types are keywords, and each hook forwards to the Keyword
        /// handler of its request kind: VisitKeyword, BeforeChildrenKeyword, AfterChildrenKeyword,
        /// EnterNodeKeyword or ExitNodeKeyword.
        /// </summary>
        [DelegateRequest(373, VisitorRequest.Visit)]
        protected virtual void VisitActionKeyword(
            PgActionKeyword node, TContext ctx)
        {
            // PgActionKeyword gets exactly the generic keyword handling. To give it its own
            // behaviour, override this method in a subclass rather than changing VisitKeyword,
            // which every keyword node here shares.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(373, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActionKeyword(
            PgActionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(373, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActionKeyword(
            PgActionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(373, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActionKeyword(
            PgActionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(373, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActionKeyword(
            PgActionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 374, PgAfterOrBeforeKeyword, follows the same five-way mapping. Nothing in these
        /// hooks inspects the node, so any distinction between its forms has to come from the
        /// keyword handlers or from an override.
        /// </summary>
        [DelegateRequest(374, VisitorRequest.Visit)]
        protected virtual void VisitAfterOrBeforeKeyword(
            PgAfterOrBeforeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(374, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAfterOrBeforeKeyword(
            PgAfterOrBeforeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(374, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAfterOrBeforeKeyword(
            PgAfterOrBeforeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(374, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAfterOrBeforeKeyword(
            PgAfterOrBeforeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(374, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAfterOrBeforeKeyword(
            PgAfterOrBeforeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 375 for PgAggregateOptionKeyword keeps the keyword mapping. The methods are virtual,
        /// so an override here replaces the delegation only for this node type.
        /// </summary>
        [DelegateRequest(375, VisitorRequest.Visit)]
        protected virtual void VisitAggregateOptionKeyword(
            PgAggregateOptionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(375, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAggregateOptionKeyword(
            PgAggregateOptionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(375, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAggregateOptionKeyword(
            PgAggregateOptionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(375, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAggregateOptionKeyword(
            PgAggregateOptionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(375, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAggregateOptionKeyword(
            PgAggregateOptionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 376 assigns PgAllSchemaObjectKeyword to the keyword handlers. Ids in this run rise by
        /// one per node type from 373 to 384, with no gaps or repeats among the types shown.
        /// </summary>
        [DelegateRequest(376, VisitorRequest.Visit)]
        protected virtual void VisitAllSchemaObjectKeyword(
            PgAllSchemaObjectKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(376, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllSchemaObjectKeyword(
            PgAllSchemaObjectKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(376, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllSchemaObjectKeyword(
            PgAllSchemaObjectKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(376, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllSchemaObjectKeyword(
            PgAllSchemaObjectKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(376, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllSchemaObjectKeyword(
            PgAllSchemaObjectKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// PgAllUserKeyword, under id 377, is treated the same as the other keyword nodes, and both
        /// parameters are forwarded in the same order, node first and ctx second.
        /// </summary>
        [DelegateRequest(377, VisitorRequest.Visit)]
        protected virtual void VisitAllUserKeyword(
            PgAllUserKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(377, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllUserKeyword(
            PgAllUserKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(377, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllUserKeyword(
            PgAllUserKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(377, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllUserKeyword(
            PgAllUserKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(377, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllUserKeyword(
            PgAllUserKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 378, PgAnalyseOrAnalyzeKeyword, is separate from the id 62 statement group: this node
        /// goes to the keyword handlers, not the query ones.
        /// </summary>
        [DelegateRequest(378, VisitorRequest.Visit)]
        protected virtual void VisitAnalyseOrAnalyzeKeyword(
            PgAnalyseOrAnalyzeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(378, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyseOrAnalyzeKeyword(
            PgAnalyseOrAnalyzeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(378, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyseOrAnalyzeKeyword(
            PgAnalyseOrAnalyzeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(378, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyseOrAnalyzeKeyword(
            PgAnalyseOrAnalyzeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(378, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyseOrAnalyzeKeyword(
            PgAnalyseOrAnalyzeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 379 routes PgClassFamilyKeyword to the keyword handlers without checking the node, so
        /// a null node reaches VisitKeyword and the other handlers unchanged, and what happens then
        /// depends on those handlers.
        /// </summary>
        [DelegateRequest(379, VisitorRequest.Visit)]
        protected virtual void VisitClassFamilyKeyword(
            PgClassFamilyKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(379, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClassFamilyKeyword(
            PgClassFamilyKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(379, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClassFamilyKeyword(
            PgClassFamilyKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(379, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClassFamilyKeyword(
            PgClassFamilyKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(379, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClassFamilyKeyword(
            PgClassFamilyKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 380 is for PgClusterOidsKeyword. As with the other hooks, none returns a value, so
        /// any result of visiting this keyword has to be carried in ctx or in the handlers' own
        /// effects.
        /// </summary>
        [DelegateRequest(380, VisitorRequest.Visit)]
        protected virtual void VisitClusterOidsKeyword(
            PgClusterOidsKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(380, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClusterOidsKeyword(
            PgClusterOidsKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(380, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClusterOidsKeyword(
            PgClusterOidsKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(380, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClusterOidsKeyword(
            PgClusterOidsKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(380, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClusterOidsKeyword(
            PgClusterOidsKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Ids 381, 382 and 383 are three distinct keyword types that all end up in the same
        /// keyword handlers. They can be told apart only by an override or by a handler that checks
        /// the node's runtime type.
        /// </summary>
        [DelegateRequest(381, VisitorRequest.Visit)]
        protected virtual void VisitCommentOnObjectKeyword(
            PgCommentOnObjectKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(381, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentOnObjectKeyword(
            PgCommentOnObjectKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(381, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentOnObjectKeyword(
            PgCommentOnObjectKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(381, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentOnObjectKeyword(
            PgCommentOnObjectKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(381, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentOnObjectKeyword(
            PgCommentOnObjectKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// PgCommentOnObjectOnKeyword, under id 382, follows the same keyword mapping as id 381
        /// before it.
        /// </summary>
        [DelegateRequest(382, VisitorRequest.Visit)]
        protected virtual void VisitCommentOnObjectOnKeyword(
            PgCommentOnObjectOnKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(382, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentOnObjectOnKeyword(
            PgCommentOnObjectOnKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(382, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentOnObjectOnKeyword(
            PgCommentOnObjectOnKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(382, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentOnObjectOnKeyword(
            PgCommentOnObjectOnKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(382, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentOnObjectOnKeyword(
            PgCommentOnObjectOnKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 383, PgCommentOnTextKeyword, calls the matching keyword handler in each of its five
        /// hooks, in line with the rest of the keyword group.
        /// </summary>
        [DelegateRequest(383, VisitorRequest.Visit)]
        protected virtual void VisitCommentOnTextKeyword(
            PgCommentOnTextKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(383, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentOnTextKeyword(
            PgCommentOnTextKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(383, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentOnTextKeyword(
            PgCommentOnTextKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(383, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentOnTextKeyword(
            PgCommentOnTextKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(383, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentOnTextKeyword(
            PgCommentOnTextKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Id 384, PgConcurrentlyFinalizeKeyword, has Visit, BeforeChildren and AfterChildren hooks
        /// here, and each forwards to the keyword handler of the same kind.
        /// </summary>
        [DelegateRequest(384, VisitorRequest.Visit)]
        protected virtual void VisitConcurrentlyFinalizeKeyword(
            PgConcurrentlyFinalizeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(384, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConcurrentlyFinalizeKeyword(
            PgConcurrentlyFinalizeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// Like the two hooks before it, this one only delegates, so overriding
        /// AfterChildrenKeyword changes the handling of PgConcurrentlyFinalizeKeyword and of every
        /// other keyword type here at once.
        /// </summary>
        [DelegateRequest(384, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConcurrentlyFinalizeKeyword(
            PgConcurrentlyFinalizeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
    }
}
