#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 642
namespace Miberia.Pg.Sql.Ast
{
	using static Zenletia.Common.Tools.DelegateProviderBase;
	using Zenletia.Common.Visitor;
	using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:Elements must appear in the correct order")]
	[DelegateProviderRoot(1, 426)]
	public abstract partial class PgDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		#region PgUserDefinedOperator methods

        /// <summary>
        /// Visit hook for PgUserDefinedOperator, which routes straight to VisitOperator; a subclass
        /// that overrides only VisitOperator therefore also handles user-defined operators, unless
        /// it overrides this method as well.
        /// </summary>
        [DelegateRequest(1, 420, VisitorRequest.Visit)]
		protected virtual void VisitUserDefinedOperator(PgUserDefinedOperator node, TContext ctx)
		{ VisitOperator(node, ctx); }

        /// <summary>
        /// The node is passed on as-is, so BeforeChildrenOperator receives the
        /// PgUserDefinedOperator instance itself and can still test its runtime type.
        /// </summary>
        [DelegateRequest(1, 420, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUserDefinedOperator(PgUserDefinedOperator node, TContext ctx)
		{ BeforeChildrenOperator(node, ctx); }

        /// <summary>
        /// AfterChildren counterpart that defers to AfterChildrenOperator; overriding this without
        /// calling base cuts user-defined operators off from whatever the Operator hook does.
        /// </summary>
        [DelegateRequest(1, 420, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUserDefinedOperator(PgUserDefinedOperator node, TContext ctx)
		{ AfterChildrenOperator(node, ctx); }

        /// <summary>
        /// Within this group every hook carries 420 as the second DelegateRequest argument, and the
        /// VisitorRequest value is the only part of the attribute that changes.
        /// </summary>
        [DelegateRequest(1, 420, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUserDefinedOperator(PgUserDefinedOperator node, TContext ctx)
		{ EnterNodeOperator(node, ctx); }

        /// <summary>
        /// Last of the five user-defined operator hooks, forwarding to ExitNodeOperator with the
        /// context unchanged.
        /// </summary>
        [DelegateRequest(1, 420, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUserDefinedOperator(PgUserDefinedOperator node, TContext ctx)
		{ ExitNodeOperator(node, ctx); }

		#endregion

		#region PgAggregateSignatureAll methods

        /// <summary>
        /// The three aggregate signature nodes below (All, ArgType and OrderBy) all fall through to
        /// the same AggregateSignature hooks. By default a visitor cannot tell them apart unless it
        /// overrides these specific methods or inspects the node's type.
        /// </summary>
        [DelegateRequest(1, 65, VisitorRequest.Visit)]
		protected virtual void VisitAggregateSignatureAll(PgAggregateSignatureAll node, TContext ctx)
		{ VisitAggregateSignature(node, ctx); }

        /// <summary>
        /// Forwards to BeforeChildrenAggregateSignature; the call compiles only because a
        /// PgAggregateSignatureAll is accepted where that hook expects its general signature node.
        /// </summary>
        [DelegateRequest(1, 65, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateSignatureAll(PgAggregateSignatureAll node, TContext ctx)
		{ BeforeChildrenAggregateSignature(node, ctx); }

        /// <summary>
        /// Within a group the second DelegateRequest argument stays fixed, here 65 for every All
        /// hook, while the ArgType and OrderBy groups use 66 and 67.
        /// </summary>
        [DelegateRequest(1, 65, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateSignatureAll(PgAggregateSignatureAll node, TContext ctx)
		{ AfterChildrenAggregateSignature(node, ctx); }

        [DelegateRequest(1, 65, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateSignatureAll(PgAggregateSignatureAll node, TContext ctx)
		{ EnterNodeAggregateSignature(node, ctx); }

        /// <summary>
        /// Exit hook for the All signature, with the same pass-through behaviour as the other four
        /// hooks of this group.
        /// </summary>
        [DelegateRequest(1, 65, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateSignatureAll(PgAggregateSignatureAll node, TContext ctx)
		{ ExitNodeAggregateSignature(node, ctx); }

		#endregion

		#region PgAggregateSignatureArgType methods

        /// <summary>
        /// Visit hook for the argument-type signature node, which adds nothing of its own and
        /// defers to VisitAggregateSignature.
        /// </summary>
        [DelegateRequest(1, 66, VisitorRequest.Visit)]
		protected virtual void VisitAggregateSignatureArgType(PgAggregateSignatureArgType node, TContext ctx)
		{ VisitAggregateSignature(node, ctx); }

        [DelegateRequest(1, 66, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateSignatureArgType(PgAggregateSignatureArgType node, TContext ctx)
		{ BeforeChildrenAggregateSignature(node, ctx); }

        /// <summary>
        /// Skipping base.AfterChildrenAggregateSignatureArgType in an override would also skip the
        /// shared AggregateSignature handling for this node.
        /// </summary>
        [DelegateRequest(1, 66, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateSignatureArgType(PgAggregateSignatureArgType node, TContext ctx)
		{ AfterChildrenAggregateSignature(node, ctx); }

        [DelegateRequest(1, 66, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateSignatureArgType(PgAggregateSignatureArgType node, TContext ctx)
		{ EnterNodeAggregateSignature(node, ctx); }

        [DelegateRequest(1, 66, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateSignatureArgType(PgAggregateSignatureArgType node, TContext ctx)
		{ ExitNodeAggregateSignature(node, ctx); }

		#endregion

		#region PgAggregateSignatureOrderBy methods

        /// <summary>
        /// Order-by signature hooks; like the other two signature groups, all five defer to the
        /// matching AggregateSignature method.
        /// </summary>
        [DelegateRequest(1, 67, VisitorRequest.Visit)]
		protected virtual void VisitAggregateSignatureOrderBy(PgAggregateSignatureOrderBy node, TContext ctx)
		{ VisitAggregateSignature(node, ctx); }

        [DelegateRequest(1, 67, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateSignatureOrderBy(PgAggregateSignatureOrderBy node, TContext ctx)
		{ BeforeChildrenAggregateSignature(node, ctx); }

        [DelegateRequest(1, 67, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateSignatureOrderBy(PgAggregateSignatureOrderBy node, TContext ctx)
		{ AfterChildrenAggregateSignature(node, ctx); }

        /// <summary>
        /// EnterNode for the order-by signature; ctx reaches EnterNodeAggregateSignature untouched,
        /// so any state the general hook records lands in the caller's context.
        /// </summary>
        [DelegateRequest(1, 67, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateSignatureOrderBy(PgAggregateSignatureOrderBy node, TContext ctx)
		{ EnterNodeAggregateSignature(node, ctx); }

        [DelegateRequest(1, 67, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateSignatureOrderBy(PgAggregateSignatureOrderBy node, TContext ctx)
		{ ExitNodeAggregateSignature(node, ctx); }

		#endregion

		#region PgCommentOnAccess methods

        /// <summary>
        /// COMMENT ON access node: the five hooks of this group send it to the Compound hooks, so
        /// by default it is treated like any other compound node, with no access-specific handling
        /// here.
        /// </summary>
        [DelegateRequest(1, 68, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnAccess(PgCommentOnAccess node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnAccess(PgCommentOnAccess node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// The call works only because PgCommentOnAccess is accepted where AfterChildrenCompound
        /// expects its parameter; a node type that is not would fail to compile at this line.
        /// </summary>
        [DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnAccess(PgCommentOnAccess node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 68, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnAccess(PgCommentOnAccess node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 68, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnAccess(PgCommentOnAccess node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnAggregate methods

        /// <summary>
        /// Aggregate variant of COMMENT ON; the 69 in the attribute is shared by all five of its
        /// hooks, and each forwards to the Compound hook of the same kind.
        /// </summary>
        [DelegateRequest(1, 69, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnAggregate(PgCommentOnAggregate node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnAggregate(PgCommentOnAggregate node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnAggregate(PgCommentOnAggregate node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 69, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnAggregate(PgCommentOnAggregate node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        /// <summary>
        /// Exit hook for the aggregate comment, forwarding to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 69, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnAggregate(PgCommentOnAggregate node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnCast methods

        /// <summary>
        /// Cast variant of COMMENT ON, which falls through to VisitCompound.
        /// </summary>
        [DelegateRequest(1, 70, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnCast(PgCommentOnCast node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnCast(PgCommentOnCast node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnCast(PgCommentOnCast node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// An override placed here affects only PgCommentOnCast nodes, whereas overriding
        /// EnterNodeCompound would change every COMMENT ON variant that forwards to it.
        /// </summary>
        [DelegateRequest(1, 70, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnCast(PgCommentOnCast node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 70, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnCast(PgCommentOnCast node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnConstraint methods

        /// <summary>
        /// Constraint variant of COMMENT ON with the same Compound forwarding as its sibling
        /// groups.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnConstraint(PgCommentOnConstraint node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnConstraint(PgCommentOnConstraint node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnConstraint(PgCommentOnConstraint node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// EnterNode for the constraint comment, handing node and context to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnConstraint(PgCommentOnConstraint node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 71, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnConstraint(PgCommentOnConstraint node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnEvent methods

        /// <summary>
        /// Event variant of COMMENT ON; its hooks carry 72 in the attribute and defer to Compound.
        /// </summary>
        [DelegateRequest(1, 72, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnEvent(PgCommentOnEvent node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 72, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnEvent(PgCommentOnEvent node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 72, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnEvent(PgCommentOnEvent node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// Passes the event comment node on to EnterNodeCompound unchanged.
        /// </summary>
        [DelegateRequest(1, 72, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnEvent(PgCommentOnEvent node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 72, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnEvent(PgCommentOnEvent node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnForeign methods

        /// <summary>
        /// Foreign variant of COMMENT ON, forwarding to the Compound hooks like the other variants
        /// here.
        /// </summary>
        [DelegateRequest(1, 73, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnForeign(PgCommentOnForeign node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 73, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnForeign(PgCommentOnForeign node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 73, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnForeign(PgCommentOnForeign node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 73, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnForeign(PgCommentOnForeign node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        /// <summary>
        /// Exit hook for the foreign comment node; ExitNodeCompound receives the same node and
        /// context.
        /// </summary>
        [DelegateRequest(1, 73, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnForeign(PgCommentOnForeign node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnLanguage methods

        /// <summary>
        /// Language variant of COMMENT ON, routed to VisitCompound.
        /// </summary>
        [DelegateRequest(1, 74, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnLanguage(PgCommentOnLanguage node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 74, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnLanguage(PgCommentOnLanguage node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 74, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnLanguage(PgCommentOnLanguage node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// Enter hook for the language comment node, deferring to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(1, 74, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnLanguage(PgCommentOnLanguage node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 74, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnLanguage(PgCommentOnLanguage node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnLargeObject methods

        /// <summary>
        /// Large-object variant of COMMENT ON, whose hooks are marked with 75 and forward to
        /// Compound.
        /// </summary>
        [DelegateRequest(1, 75, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnLargeObject(PgCommentOnLargeObject node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnLargeObject(PgCommentOnLargeObject node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// AfterChildren for the large-object comment; it passes straight through to
        /// AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnLargeObject(PgCommentOnLargeObject node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 75, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnLargeObject(PgCommentOnLargeObject node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 75, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnLargeObject(PgCommentOnLargeObject node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnObject methods

        /// <summary>
        /// Object variant of COMMENT ON, handled at this level exactly like the other compound
        /// variants.
        /// </summary>
        [DelegateRequest(1, 76, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnObject(PgCommentOnObject node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnObject(PgCommentOnObject node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnObject(PgCommentOnObject node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 76, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnObject(PgCommentOnObject node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 76, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnObject(PgCommentOnObject node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnObjectOn methods

        /// <summary>
        /// The ObjectOn variant is a separate node type with its own attribute value, 77, yet its
        /// hooks reach the same Compound methods as PgCommentOnObject.
        /// </summary>
        [DelegateRequest(1, 77, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnObjectOn(PgCommentOnObjectOn node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnObjectOn(PgCommentOnObjectOn node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnObjectOn(PgCommentOnObjectOn node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 77, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnObjectOn(PgCommentOnObjectOn node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        /// <summary>
        /// Exit hook for the ObjectOn comment, forwarding to ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 77, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnObjectOn(PgCommentOnObjectOn node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnOperator methods

        /// <summary>
        /// Besides serving PgCommentOnOperator nodes, this hook is the target of
        /// VisitCommentOnOperatorFunction and VisitCommentOnOperatorUsing, so an override here is
        /// reached by three node kinds. For a PgCommentOnOperatorUsing node the path is
        /// VisitCommentOnOperatorUsing, then this method, then VisitCompound.
        /// </summary>
        [DelegateRequest(1, 78, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnOperator(PgCommentOnOperator node, TContext ctx)
		{ VisitCompound(node, ctx); }

        /// <summary>
        /// The Function and Using variants call this before-children hook, so it runs for them too
        /// and still receives their own node instances.
        /// </summary>
        [DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnOperator(PgCommentOnOperator node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnOperator(PgCommentOnOperator node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        [DelegateRequest(1, 78, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnOperator(PgCommentOnOperator node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        /// <summary>
        /// Ends the operator comment chain; both operator variants arrive here before
        /// ExitNodeCompound.
        /// </summary>
        [DelegateRequest(1, 78, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnOperator(PgCommentOnOperator node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnOperatorFunction methods

        /// <summary>
        /// Unlike the other COMMENT ON variants, the operator-function node does not go straight to
        /// Compound. It passes through VisitCommentOnOperator, which adds one level of virtual
        /// dispatch so operator-specific overrides apply to it as well.
        /// </summary>
        [DelegateRequest(1, 79, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnOperatorFunction(PgCommentOnOperatorFunction node, TContext ctx)
		{ VisitCommentOnOperator(node, ctx); }

        /// <summary>
        /// Relies on PgCommentOnOperatorFunction being accepted as a PgCommentOnOperator; the call
        /// resolves to the virtual method, so a subclass override of
        /// BeforeChildrenCommentOnOperator is the one that runs.
        /// </summary>
        [DelegateRequest(1, 79, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnOperatorFunction(PgCommentOnOperatorFunction node, TContext ctx)
		{ BeforeChildrenCommentOnOperator(node, ctx); }

        [DelegateRequest(1, 79, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnOperatorFunction(PgCommentOnOperatorFunction node, TContext ctx)
		{ AfterChildrenCommentOnOperator(node, ctx); }

        [DelegateRequest(1, 79, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnOperatorFunction(PgCommentOnOperatorFunction node, TContext ctx)
		{ EnterNodeCommentOnOperator(node, ctx); }

        /// <summary>
        /// Exit hook for the operator-function comment; its route to ExitNodeCompound goes through
        /// ExitNodeCommentOnOperator.
        /// </summary>
        [DelegateRequest(1, 79, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnOperatorFunction(PgCommentOnOperatorFunction node, TContext ctx)
		{ ExitNodeCommentOnOperator(node, ctx); }

		#endregion

		#region PgCommentOnOperatorUsing methods

        /// <summary>
        /// The operator-using comment node follows the same two-step route as the function variant:
        /// first the CommentOnOperator hook, then Compound.
        /// </summary>
        [DelegateRequest(1, 80, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnOperatorUsing(PgCommentOnOperatorUsing node, TContext ctx)
		{ VisitCommentOnOperator(node, ctx); }

        [DelegateRequest(1, 80, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnOperatorUsing(PgCommentOnOperatorUsing node, TContext ctx)
		{ BeforeChildrenCommentOnOperator(node, ctx); }

        /// <summary>
        /// Overriding this method without calling base also drops the
        /// AfterChildrenCommentOnOperator step and the Compound step behind it.
        /// </summary>
        [DelegateRequest(1, 80, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnOperatorUsing(PgCommentOnOperatorUsing node, TContext ctx)
		{ AfterChildrenCommentOnOperator(node, ctx); }

        [DelegateRequest(1, 80, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnOperatorUsing(PgCommentOnOperatorUsing node, TContext ctx)
		{ EnterNodeCommentOnOperator(node, ctx); }

        /// <summary>
        /// Exit hook for the using variant, delegating to ExitNodeCommentOnOperator.
        /// </summary>
        [DelegateRequest(1, 80, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnOperatorUsing(PgCommentOnOperatorUsing node, TContext ctx)
		{ ExitNodeCommentOnOperator(node, ctx); }

		#endregion

		#region PgCommentOnText methods

        /// <summary>
        /// Text variant of COMMENT ON, routed directly to VisitCompound rather than through any
        /// intermediate comment hook.
        /// </summary>
        [DelegateRequest(1, 81, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnText(PgCommentOnText node, TContext ctx)
		{ VisitCompound(node, ctx); }

        [DelegateRequest(1, 81, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnText(PgCommentOnText node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }

        [DelegateRequest(1, 81, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnText(PgCommentOnText node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// Enter hook for the text comment node, forwarding to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(1, 81, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnText(PgCommentOnText node, TContext ctx)
		{ EnterNodeCompound(node, ctx); }

        [DelegateRequest(1, 81, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnText(PgCommentOnText node, TContext ctx)
		{ ExitNodeCompound(node, ctx); }

		#endregion

		#region PgCommentOnTransform methods

        /// <summary>
        /// Transform variant of COMMENT ON, marked with 82; this Visit hook defers to
        /// VisitCompound.
        /// </summary>
        [DelegateRequest(1, 82, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnTransform(PgCommentOnTransform node, TContext ctx)
		{ VisitCompound(node, ctx); }

        /// <summary>
        /// BeforeChildren hook for the transform comment, passing the node and context to
        /// BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 82, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnTransform(PgCommentOnTransform node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); }
		#endregion
	}
}
#pragma warning restore 108
#pragma warning restore 114
#pragma warning restore 642
