/*
 * Routes visitor callbacks for a run of SQL syntax-tree node types to a few broader handlers, one
 * method per node type and visitor phase. Each method carries a DelegateRequest attribute that
 * pairs a number with a VisitorRequest phase, and methods sharing a number all take the same node
 * type. Every body passes its node and ctx unchanged to the handler of a wider category:
 * predicate, calculation operation, keyword, null-predicate option or period expression. All
 * methods are virtual, so a subclass can override one node type's phase on its own. It can instead
 * override a category handler to change every node type routed to it.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST {
	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext> {
		/// <summary>
		/// Exists predicates under 506 fall back to the predicate handlers for the phases bound
		/// here. An override of BeforeChildrenPredicate therefore also changes how an exists
		/// predicate is handled, unless this per-type method is overridden as well.
		/// </summary>
		[DelegateRequest(506, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExistsPredicate(SqlExistsPredicate node, TContext ctx) {
			// The same ctx instance goes on to the predicate handler, so anything that handler
			// records in it is shared with every other predicate type forwarded the same way.
			BeforeChildrenPredicate(node, ctx);
		}

		[DelegateRequest(506, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExistsPredicate(SqlExistsPredicate node, TContext ctx) {
			AfterChildrenPredicate(node, ctx);
		}

		[DelegateRequest(506, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExistsPredicate(SqlExistsPredicate node, TContext ctx) {
			EnterNodePredicate(node, ctx);
		}

		[DelegateRequest(506, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExistsPredicate(SqlExistsPredicate node, TContext ctx) {
			ExitNodePredicate(node, ctx);
		}

		/// <summary>
		/// ILIKE nodes are handled as calculation operations rather than predicates, unlike the IN,
		/// NULL and exists nodes in this file. A subclass that wants a pattern match treated like a
		/// predicate must override the calculation-operation handlers or these per-type methods,
		/// not the predicate ones.
		/// </summary>
		[DelegateRequest(507, VisitorRequest.Visit)]
		protected virtual void VisitILikeExpression(SqlILikeExpression node, TContext ctx) {
			// For a SqlILikeExpression in the Visit phase, the call chain is VisitILikeExpression
			// and then VisitCalculationOperation. An override here that does not call
			// base.VisitILikeExpression stops the calculation-operation handler from running for
			// ILIKE nodes only, and other types keep reaching it.
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(507, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenILikeExpression(SqlILikeExpression node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(507, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenILikeExpression(SqlILikeExpression node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(507, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeILikeExpression(SqlILikeExpression node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(507, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeILikeExpression(SqlILikeExpression node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// Number 508 binds all five phases, Visit through ExitNode, for IN predicates. Each maps
		/// one to one onto the predicate handler of the same phase, so forwarding never changes the
		/// phase.
		/// </summary>
		[DelegateRequest(508, VisitorRequest.Visit)]
		protected virtual void VisitInPredicate(SqlInPredicate node, TContext ctx) {
			VisitPredicate(node, ctx);
		}

		[DelegateRequest(508, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInPredicate(SqlInPredicate node, TContext ctx) {
			BeforeChildrenPredicate(node, ctx);
		}

		[DelegateRequest(508, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInPredicate(SqlInPredicate node, TContext ctx) {
			AfterChildrenPredicate(node, ctx);
		}

		[DelegateRequest(508, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInPredicate(SqlInPredicate node, TContext ctx) {
			EnterNodePredicate(node, ctx);
		}

		[DelegateRequest(508, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInPredicate(SqlInPredicate node, TContext ctx) {
			ExitNodePredicate(node, ctx);
		}

		/// <summary>
		/// The LIKE, LIKE_REGEX, MATCH, member, multiset and OVERLAPS nodes below all share the
		/// calculation-operation handlers, so a change to one of those handlers reaches each of
		/// these types in one place.
		/// </summary>
		[DelegateRequest(509, VisitorRequest.Visit)]
		protected virtual void VisitLikeExpression(SqlLikeExpression node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(509, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLikeExpression(SqlLikeExpression node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(509, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLikeExpression(SqlLikeExpression node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(509, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLikeExpression(SqlLikeExpression node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(509, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLikeExpression(SqlLikeExpression node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// Within each group the number stays fixed and only the VisitorRequest value differs. Here
		/// 510 appears with Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
		/// </summary>
		[DelegateRequest(510, VisitorRequest.Visit)]
		protected virtual void VisitLikeRegexExpression(SqlLikeRegexExpression node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(510, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLikeRegexExpression(SqlLikeRegexExpression node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(510, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLikeRegexExpression(SqlLikeRegexExpression node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(510, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLikeRegexExpression(SqlLikeRegexExpression node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(510, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLikeRegexExpression(SqlLikeRegexExpression node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// The match alias goes to the keyword handlers rather than the calculation-operation ones,
		/// and its number 971 sits apart from the 5xx values around it. Methods in this file are
		/// ordered by node type name, not by number.
		/// </summary>
		[DelegateRequest(971, VisitorRequest.Visit)]
		protected virtual void VisitMatchAlias(SqlMatchAlias node, TContext ctx) {
			// Passing the SqlMatchAlias to VisitKeyword means whatever the keyword handler does
			// with the node and ctx applies to it as well.
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(971, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMatchAlias(SqlMatchAlias node, TContext ctx) {
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(971, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMatchAlias(SqlMatchAlias node, TContext ctx) {
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(971, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMatchAlias(SqlMatchAlias node, TContext ctx) {
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(971, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMatchAlias(SqlMatchAlias node, TContext ctx) {
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// MATCH expressions use 511, apart from the 971 of the match alias above. The two types
		/// have separate methods and different fallbacks, calculation operation here and keyword
		/// there, even though their names overlap.
		/// </summary>
		[DelegateRequest(511, VisitorRequest.Visit)]
		protected virtual void VisitMatchExpression(SqlMatchExpression node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(511, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMatchExpression(SqlMatchExpression node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(511, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMatchExpression(SqlMatchExpression node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(511, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMatchExpression(SqlMatchExpression node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(511, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMatchExpression(SqlMatchExpression node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// Member expressions also forward as calculation operations. Overriding only
		/// EnterNodeMemberExpression changes that one phase, while the other four still reach the
		/// shared handlers.
		/// </summary>
		[DelegateRequest(512, VisitorRequest.Visit)]
		protected virtual void VisitMemberExpression(SqlMemberExpression node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(512, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMemberExpression(SqlMemberExpression node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(512, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMemberExpression(SqlMemberExpression node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(512, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMemberExpression(SqlMemberExpression node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(512, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMemberExpression(SqlMemberExpression node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// The three multiset operations, except, intersect and union under 513 to 515, are
		/// forwarded identically. A subclass that needs to tell them apart must override their
		/// per-type methods or check the node's runtime type inside the shared handler.
		/// </summary>
		[DelegateRequest(513, VisitorRequest.Visit)]
		protected virtual void VisitMultisetExcept(SqlMultisetExcept node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(513, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMultisetExcept(SqlMultisetExcept node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(513, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMultisetExcept(SqlMultisetExcept node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(513, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMultisetExcept(SqlMultisetExcept node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(513, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMultisetExcept(SqlMultisetExcept node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// Intersect follows the same one-to-one phase mapping as except, so both reach the same
		/// calculation-operation handler in each phase.
		/// </summary>
		[DelegateRequest(514, VisitorRequest.Visit)]
		protected virtual void VisitMultisetIntersect(SqlMultisetIntersect node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(514, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMultisetIntersect(SqlMultisetIntersect node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(514, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMultisetIntersect(SqlMultisetIntersect node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(514, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMultisetIntersect(SqlMultisetIntersect node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(514, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMultisetIntersect(SqlMultisetIntersect node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(515, VisitorRequest.Visit)]
		protected virtual void VisitMultisetUnion(SqlMultisetUnion node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(515, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMultisetUnion(SqlMultisetUnion node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(515, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMultisetUnion(SqlMultisetUnion node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(515, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMultisetUnion(SqlMultisetUnion node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(515, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMultisetUnion(SqlMultisetUnion node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// Normal forms go to the keyword handlers like the match alias, while the normalized
		/// expression that follows is forwarded as a predicate. The two are close in name but have
		/// different fallbacks.
		/// </summary>
		[DelegateRequest(972, VisitorRequest.Visit)]
		protected virtual void VisitNormalForm(SqlNormalForm node, TContext ctx) {
			VisitKeyword(node, ctx);
		}

		[DelegateRequest(972, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNormalForm(SqlNormalForm node, TContext ctx) {
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(972, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNormalForm(SqlNormalForm node, TContext ctx) {
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(972, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNormalForm(SqlNormalForm node, TContext ctx) {
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(972, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNormalForm(SqlNormalForm node, TContext ctx) {
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// Number 516 routes normalized expressions to the predicate handlers, so they share those
		/// overridable points with the exists, IN and NULL predicates.
		/// </summary>
		[DelegateRequest(516, VisitorRequest.Visit)]
		protected virtual void VisitNormalizedExpression(SqlNormalizedExpression node, TContext ctx) {
			VisitPredicate(node, ctx);
		}

		[DelegateRequest(516, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNormalizedExpression(SqlNormalizedExpression node, TContext ctx) {
			BeforeChildrenPredicate(node, ctx);
		}

		[DelegateRequest(516, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNormalizedExpression(SqlNormalizedExpression node, TContext ctx) {
			AfterChildrenPredicate(node, ctx);
		}

		[DelegateRequest(516, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNormalizedExpression(SqlNormalizedExpression node, TContext ctx) {
			EnterNodePredicate(node, ctx);
		}

		[DelegateRequest(516, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNormalizedExpression(SqlNormalizedExpression node, TContext ctx) {
			ExitNodePredicate(node, ctx);
		}

		/// <summary>
		/// The NULL predicate node itself counts as a predicate, whereas the IS NOT NULL option
		/// below forwards to the null-predicate-option handlers. Overriding the predicate handlers
		/// therefore does not reach the option node through this file.
		/// </summary>
		[DelegateRequest(517, VisitorRequest.Visit)]
		protected virtual void VisitNullPredicate(SqlNullPredicate node, TContext ctx) {
			VisitPredicate(node, ctx);
		}

		[DelegateRequest(517, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNullPredicate(SqlNullPredicate node, TContext ctx) {
			BeforeChildrenPredicate(node, ctx);
		}

		[DelegateRequest(517, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNullPredicate(SqlNullPredicate node, TContext ctx) {
			AfterChildrenPredicate(node, ctx);
		}

		[DelegateRequest(517, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNullPredicate(SqlNullPredicate node, TContext ctx) {
			EnterNodePredicate(node, ctx);
		}

		[DelegateRequest(517, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNullPredicate(SqlNullPredicate node, TContext ctx) {
			ExitNodePredicate(node, ctx);
		}

		[DelegateRequest(518, VisitorRequest.Visit)]
		protected virtual void VisitNullPredicateIsNotNull(SqlNullPredicateIsNotNull node, TContext ctx) {
			// An IS NOT NULL option reaches VisitNullPredicateOption with the same node and ctx,
			// so that handler receives the option node rather than a predicate node.
			VisitNullPredicateOption(node, ctx);
		}

		[DelegateRequest(518, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNullPredicateIsNotNull(SqlNullPredicateIsNotNull node, TContext ctx) {
			BeforeChildrenNullPredicateOption(node, ctx);
		}

		[DelegateRequest(518, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNullPredicateIsNotNull(SqlNullPredicateIsNotNull node, TContext ctx) {
			AfterChildrenNullPredicateOption(node, ctx);
		}

		[DelegateRequest(518, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNullPredicateIsNotNull(SqlNullPredicateIsNotNull node, TContext ctx) {
			EnterNodeNullPredicateOption(node, ctx);
		}

		[DelegateRequest(518, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNullPredicateIsNotNull(SqlNullPredicateIsNotNull node, TContext ctx) {
			ExitNodeNullPredicateOption(node, ctx);
		}

		/// <summary>
		/// OVERLAPS is treated as a calculation operation, while the period comparisons that follow
		/// use the period-expression handlers. Code that wants to handle these comparisons together
		/// has to cover both categories.
		/// </summary>
		[DelegateRequest(519, VisitorRequest.Visit)]
		protected virtual void VisitOverlapsExpression(SqlOverlapsExpression node, TContext ctx) {
			VisitCalculationOperation(node, ctx);
		}

		[DelegateRequest(519, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOverlapsExpression(SqlOverlapsExpression node, TContext ctx) {
			BeforeChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(519, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOverlapsExpression(SqlOverlapsExpression node, TContext ctx) {
			AfterChildrenCalculationOperation(node, ctx);
		}

		[DelegateRequest(519, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOverlapsExpression(SqlOverlapsExpression node, TContext ctx) {
			EnterNodeCalculationOperation(node, ctx);
		}

		[DelegateRequest(519, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOverlapsExpression(SqlOverlapsExpression node, TContext ctx) {
			ExitNodeCalculationOperation(node, ctx);
		}

		/// <summary>
		/// The period CONTAINS, EQUALS and PeriodImPrecedes nodes (520 to 522) share the
		/// period-expression handlers. An override of VisitPeriodExpression therefore applies to
		/// all three at once, unless a per-type method is overridden.
		/// </summary>
		[DelegateRequest(520, VisitorRequest.Visit)]
		protected virtual void VisitPeriodContainsExpression(SqlPeriodContainsExpression node, TContext ctx) {
			VisitPeriodExpression(node, ctx);
		}

		[DelegateRequest(520, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPeriodContainsExpression(SqlPeriodContainsExpression node, TContext ctx) {
			BeforeChildrenPeriodExpression(node, ctx);
		}

		[DelegateRequest(520, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPeriodContainsExpression(SqlPeriodContainsExpression node, TContext ctx) {
			AfterChildrenPeriodExpression(node, ctx);
		}

		[DelegateRequest(520, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePeriodContainsExpression(SqlPeriodContainsExpression node, TContext ctx) {
			EnterNodePeriodExpression(node, ctx);
		}

		[DelegateRequest(520, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePeriodContainsExpression(SqlPeriodContainsExpression node, TContext ctx) {
			ExitNodePeriodExpression(node, ctx);
		}

		/// <summary>
		/// Period EQUALS forwards each phase to the period-expression handler of the same phase,
		/// matching CONTAINS above.
		/// </summary>
		[DelegateRequest(521, VisitorRequest.Visit)]
		protected virtual void VisitPeriodEqualsExpression(SqlPeriodEqualsExpression node, TContext ctx) {
			VisitPeriodExpression(node, ctx);
		}

		[DelegateRequest(521, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPeriodEqualsExpression(SqlPeriodEqualsExpression node, TContext ctx) {
			BeforeChildrenPeriodExpression(node, ctx);
		}

		[DelegateRequest(521, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPeriodEqualsExpression(SqlPeriodEqualsExpression node, TContext ctx) {
			AfterChildrenPeriodExpression(node, ctx);
		}

		[DelegateRequest(521, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePeriodEqualsExpression(SqlPeriodEqualsExpression node, TContext ctx) {
			EnterNodePeriodExpression(node, ctx);
		}

		[DelegateRequest(521, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePeriodEqualsExpression(SqlPeriodEqualsExpression node, TContext ctx) {
			ExitNodePeriodExpression(node, ctx);
		}

		/// <summary>
		/// For a SqlPeriodImPrecedesExpression in the Visit phase, VisitPeriodImPrecedesExpression
		/// runs first and then VisitPeriodExpression, with the same node and ctx.
		/// </summary>
		[DelegateRequest(522, VisitorRequest.Visit)]
		protected virtual void VisitPeriodImPrecedesExpression(SqlPeriodImPrecedesExpression node, TContext ctx) {
			VisitPeriodExpression(node, ctx);
		}

		[DelegateRequest(522, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPeriodImPrecedesExpression(SqlPeriodImPrecedesExpression node, TContext ctx) {
			BeforeChildrenPeriodExpression(node, ctx);
		}

		[DelegateRequest(522, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPeriodImPrecedesExpression(SqlPeriodImPrecedesExpression node, TContext ctx) {
			AfterChildrenPeriodExpression(node, ctx);
		}

		/// <summary>
		/// EnterNode forwards like the other phases, so an override of EnterNodePeriodExpression
		/// changes this node together with the CONTAINS and EQUALS period nodes.
		/// </summary>
		[DelegateRequest(522, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePeriodImPrecedesExpression(SqlPeriodImPrecedesExpression node, TContext ctx) {
			EnterNodePeriodExpression(node, ctx);
		}

	}
}
