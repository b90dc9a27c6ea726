/*
 * Routes tree-walk callbacks for comparison, unary, predicate, pattern-matching and multiset SQL
 * nodes back into the enclosing provider. Each nested class fixes one node type through the
 * AstDelegate type argument. It keeps the provider it was built with and forwards every hook it
 * overrides to the provider method named by the hook plus the node suffix, passing the same node
 * and context. The classes hold no state besides that provider reference, so the context object is
 * the only thing carried from one callback to the next. The order in which hooks fire comes from
 * the AstDelegate base, not from these classes.
 */
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
	#nullable enable
	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
	
		private partial class LtDelegate : AstDelegate<SqlLt, TContext>
		{
			/// <summary>
			/// The entering hook for SqlLt hands the node and context unchanged to the owner's
			/// EnterNodeLt. Whatever the provider does on entering a less-than node happens there,
			/// and this delegate records nothing itself.
			/// </summary>
			protected override void EnterNode(SqlLt node, TContext ctx)
			{
				this.owner.EnterNodeLt(node, ctx);
			}
	
			/// <summary>
			/// This is the counterpart of the entering hook above and goes to ExitNodeLt with the
			/// same arguments. A provider that changes ctx on enter can therefore undo it here for
			/// the same SqlLt instance.
			/// </summary>
			protected override void ExitNode(SqlLt node, TContext ctx)
			{
				this.owner.ExitNodeLt(node, ctx);
			}
		}
	
		/// <summary>
		/// Binds SqlLtEq through the AstDelegate type argument, so every override below receives an
		/// already typed SqlLtEq and does no cast. All five hooks only forward, and none adds logic
		/// of its own.
		/// </summary>
		private  class LtEqDelegate : AstDelegate<SqlLtEq, TContext>
		{
			/// <summary>
			/// This field is set once in the constructor and is readonly afterwards, so one
			/// delegate instance forwards to the same provider for its whole life. It is the only
			/// state the class holds.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
	
			/// <summary>
			/// The request goes to the base constructor untouched, and the owner is stored without
			/// a null check. A null owner is accepted here and only shows up as a
			/// NullReferenceException when the first hook runs.
			/// </summary>
			public LtEqDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// The node and ctx pass through unchanged. Any change the provider makes to ctx inside
			/// VisitLtEq is what later hooks on this node, and callbacks on other nodes, will see.
			/// </summary>
			protected override void Visit(SqlLtEq node, TContext ctx)
			{
				this.owner.VisitLtEq(node, ctx);
			}
	
			/// <summary>
			/// BeforeChildrenLtEq and AfterChildrenLtEq bracket the children's callbacks only to
			/// the extent that the AstDelegate base calls them in that order. This class adds no
			/// ordering of its own.
			/// </summary>
			protected override void BeforeChildren(SqlLtEq node, TContext ctx)
			{
				this.owner.BeforeChildrenLtEq(node, ctx);
			}
	
			protected override void AfterChildren(SqlLtEq node, TContext ctx)
			{
				this.owner.AfterChildrenLtEq(node, ctx);
			}
	
			protected override void EnterNode(SqlLtEq node, TContext ctx)
			{
				this.owner.EnterNodeLtEq(node, ctx);
			}
	
			protected override void ExitNode(SqlLtEq node, TContext ctx)
			{
				this.owner.ExitNodeLtEq(node, ctx);
			}
		}
	
		/// <summary>
		/// This class has the same forwarding shape for SqlNotEq: the hook name plus the NotEq
		/// suffix picks the provider method. For example, AfterChildren on a SqlNotEq node ends up
		/// in AfterChildrenNotEq(node, ctx).
		/// </summary>
		private  class NotEqDelegate : AstDelegate<SqlNotEq, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			/// <summary>
			/// The class is a private nested type of SqlDelegateProvider&lt;TContext&gt;, so only
			/// code inside the provider can construct it. TContext here is the provider's own type
			/// parameter, so contexts match without any conversion.
			/// </summary>
			public NotEqDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// No try or catch surrounds the call, so an exception thrown by VisitNotEq passes
			/// straight out of this hook to whatever invoked the delegate.
			/// </summary>
			protected override void Visit(SqlNotEq node, TContext ctx)
			{
				this.owner.VisitNotEq(node, ctx);
			}
	
			protected override void BeforeChildren(SqlNotEq node, TContext ctx)
			{
				this.owner.BeforeChildrenNotEq(node, ctx);
			}
	
			protected override void AfterChildren(SqlNotEq node, TContext ctx)
			{
				this.owner.AfterChildrenNotEq(node, ctx);
			}
	
			protected override void EnterNode(SqlNotEq node, TContext ctx)
			{
				this.owner.EnterNodeNotEq(node, ctx);
			}
	
			protected override void ExitNode(SqlNotEq node, TContext ctx)
			{
				this.owner.ExitNodeNotEq(node, ctx);
			}
		}
	
		/// <summary>
		/// This is the delegate for SqlQuantifierAlias nodes. Its five overrides map one to one
		/// onto the owner's Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode methods
		/// with the QuantifierAlias suffix.
		/// </summary>
		private  class QuantifierAliasDelegate : AstDelegate<SqlQuantifierAlias, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public QuantifierAliasDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// When copying this pattern for a new node type, keep each hook paired with the
			/// provider method of the same prefix. Calling, say, BeforeChildrenQuantifierAlias from
			/// Visit would make the provider see the callback at a different point in the walk.
			/// </summary>
			protected override void Visit(SqlQuantifierAlias node, TContext ctx)
			{
				this.owner.VisitQuantifierAlias(node, ctx);
			}
	
			protected override void BeforeChildren(SqlQuantifierAlias node, TContext ctx)
			{
				this.owner.BeforeChildrenQuantifierAlias(node, ctx);
			}
	
			protected override void AfterChildren(SqlQuantifierAlias node, TContext ctx)
			{
				this.owner.AfterChildrenQuantifierAlias(node, ctx);
			}
	
			protected override void EnterNode(SqlQuantifierAlias node, TContext ctx)
			{
				this.owner.EnterNodeQuantifierAlias(node, ctx);
			}
	
			protected override void ExitNode(SqlQuantifierAlias node, TContext ctx)
			{
				this.owner.ExitNodeQuantifierAlias(node, ctx);
			}
		}
	
		/// <summary>
		/// This is the forwarding delegate for SqlOperator. Behavior for operator nodes belongs in
		/// the provider's Operator methods, since this class only relays the call.
		/// </summary>
		private  class OperatorDelegate : AstDelegate<SqlOperator, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			/// <summary>
			/// The owner reference stored here is what gives a nested instance access to the
			/// provider's members. Nested types in C# can reach members of the enclosing type
			/// whatever their accessibility.
			/// </summary>
			public OperatorDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlOperator node, TContext ctx)
			{
				this.owner.VisitOperator(node, ctx);
			}
	
			protected override void BeforeChildren(SqlOperator node, TContext ctx)
			{
				this.owner.BeforeChildrenOperator(node, ctx);
			}
	
			protected override void AfterChildren(SqlOperator node, TContext ctx)
			{
				this.owner.AfterChildrenOperator(node, ctx);
			}
	
			protected override void EnterNode(SqlOperator node, TContext ctx)
			{
				this.owner.EnterNodeOperator(node, ctx);
			}
	
			protected override void ExitNode(SqlOperator node, TContext ctx)
			{
				this.owner.ExitNodeOperator(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlBitwiseNot nodes. It is separate from NotDelegate and
		/// NegateDelegate, so each of these unary node types reaches its own set of provider
		/// methods.
		/// </summary>
		private  class BitwiseNotDelegate : AstDelegate<SqlBitwiseNot, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public BitwiseNotDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// VisitBitwiseNot receives the node typed as SqlBitwiseNot, because the AstDelegate
			/// type argument has already fixed the node type for this override.
			/// </summary>
			protected override void Visit(SqlBitwiseNot node, TContext ctx)
			{
				this.owner.VisitBitwiseNot(node, ctx);
			}
	
			protected override void BeforeChildren(SqlBitwiseNot node, TContext ctx)
			{
				this.owner.BeforeChildrenBitwiseNot(node, ctx);
			}
	
			protected override void AfterChildren(SqlBitwiseNot node, TContext ctx)
			{
				this.owner.AfterChildrenBitwiseNot(node, ctx);
			}
	
			protected override void EnterNode(SqlBitwiseNot node, TContext ctx)
			{
				this.owner.EnterNodeBitwiseNot(node, ctx);
			}
	
			protected override void ExitNode(SqlBitwiseNot node, TContext ctx)
			{
				this.owner.ExitNodeBitwiseNot(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlExists. It is distinct from ExistsPredicateDelegate further
		/// down, which takes SqlExistsPredicate, so the two node types arrive at VisitExists and
		/// VisitExistsPredicate respectively.
		/// </summary>
		private  class ExistsDelegate : AstDelegate<SqlExists, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public ExistsDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// The hook returns nothing and stores nothing. Any result for a SqlExists node has to
			/// be kept by the provider, for example in ctx.
			/// </summary>
			protected override void Visit(SqlExists node, TContext ctx)
			{
				this.owner.VisitExists(node, ctx);
			}
	
			protected override void BeforeChildren(SqlExists node, TContext ctx)
			{
				this.owner.BeforeChildrenExists(node, ctx);
			}
	
			protected override void AfterChildren(SqlExists node, TContext ctx)
			{
				this.owner.AfterChildrenExists(node, ctx);
			}
	
			protected override void EnterNode(SqlExists node, TContext ctx)
			{
				this.owner.EnterNodeExists(node, ctx);
			}
	
			protected override void ExitNode(SqlExists node, TContext ctx)
			{
				this.owner.ExitNodeExists(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlNegate nodes and relays all five hooks to the owner's Negate
		/// methods without inspecting the node.
		/// </summary>
		private  class NegateDelegate : AstDelegate<SqlNegate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public NegateDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// Both arguments are passed by reference as the caller supplied them. For a
			/// reference-type TContext, the provider therefore works on the caller's own context
			/// object.
			/// </summary>
			protected override void Visit(SqlNegate node, TContext ctx)
			{
				this.owner.VisitNegate(node, ctx);
			}
	
			protected override void BeforeChildren(SqlNegate node, TContext ctx)
			{
				this.owner.BeforeChildrenNegate(node, ctx);
			}
	
			protected override void AfterChildren(SqlNegate node, TContext ctx)
			{
				this.owner.AfterChildrenNegate(node, ctx);
			}
	
			protected override void EnterNode(SqlNegate node, TContext ctx)
			{
				this.owner.EnterNodeNegate(node, ctx);
			}
	
			protected override void ExitNode(SqlNegate node, TContext ctx)
			{
				this.owner.ExitNodeNegate(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlNot. It is not the same class as NotEqDelegate above, so a
		/// maintainer adding logic for NOT must edit the Not-suffixed provider methods, not the
		/// NotEq ones.
		/// </summary>
		private  class NotDelegate : AstDelegate<SqlNot, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public NotDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlNot node, TContext ctx)
			{
				this.owner.VisitNot(node, ctx);
			}
	
			protected override void BeforeChildren(SqlNot node, TContext ctx)
			{
				this.owner.BeforeChildrenNot(node, ctx);
			}
	
			protected override void AfterChildren(SqlNot node, TContext ctx)
			{
				this.owner.AfterChildrenNot(node, ctx);
			}
	
			protected override void EnterNode(SqlNot node, TContext ctx)
			{
				this.owner.EnterNodeNot(node, ctx);
			}
	
			protected override void ExitNode(SqlNot node, TContext ctx)
			{
				this.owner.ExitNodeNot(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlPositive and forwards to the Positive-suffixed methods on the
		/// owner, one call per hook.
		/// </summary>
		private  class PositiveDelegate : AstDelegate<SqlPositive, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public PositiveDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// A null node would be handed to VisitPositive as is, because no check happens here.
			/// How that case is treated is decided by the provider method.
			/// </summary>
			protected override void Visit(SqlPositive node, TContext ctx)
			{
				this.owner.VisitPositive(node, ctx);
			}
	
			protected override void BeforeChildren(SqlPositive node, TContext ctx)
			{
				this.owner.BeforeChildrenPositive(node, ctx);
			}
	
			protected override void AfterChildren(SqlPositive node, TContext ctx)
			{
				this.owner.AfterChildrenPositive(node, ctx);
			}
	
			protected override void EnterNode(SqlPositive node, TContext ctx)
			{
				this.owner.EnterNodePositive(node, ctx);
			}
	
			protected override void ExitNode(SqlPositive node, TContext ctx)
			{
				this.owner.ExitNodePositive(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlPrior, and each overridden hook is a single call into the
		/// owner's Prior methods.
		/// </summary>
		private  class PriorDelegate : AstDelegate<SqlPrior, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			/// <summary>
			/// Every delegate in this file has the same constructor shape: the provider first, then
			/// the VisitorRequest. Code that builds these delegates can therefore treat them
			/// uniformly.
			/// </summary>
			public PriorDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlPrior node, TContext ctx)
			{
				this.owner.VisitPrior(node, ctx);
			}
	
			protected override void BeforeChildren(SqlPrior node, TContext ctx)
			{
				this.owner.BeforeChildrenPrior(node, ctx);
			}
	
			protected override void AfterChildren(SqlPrior node, TContext ctx)
			{
				this.owner.AfterChildrenPrior(node, ctx);
			}
	
			protected override void EnterNode(SqlPrior node, TContext ctx)
			{
				this.owner.EnterNodePrior(node, ctx);
			}
	
			protected override void ExitNode(SqlPrior node, TContext ctx)
			{
				this.owner.ExitNodePrior(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlAllOrDistinctAlias nodes. Its callbacks go to the
		/// AllOrDistinctAlias-suffixed provider methods and nowhere else.
		/// </summary>
		private  class AllOrDistinctAliasDelegate : AstDelegate<SqlAllOrDistinctAlias, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public AllOrDistinctAliasDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// This Visit override adds nothing to the call, so removing it would leave
			/// SqlAllOrDistinctAlias nodes with whatever Visit the AstDelegate base supplies
			/// instead of VisitAllOrDistinctAlias.
			/// </summary>
			protected override void Visit(SqlAllOrDistinctAlias node, TContext ctx)
			{
				this.owner.VisitAllOrDistinctAlias(node, ctx);
			}
	
			protected override void BeforeChildren(SqlAllOrDistinctAlias node, TContext ctx)
			{
				this.owner.BeforeChildrenAllOrDistinctAlias(node, ctx);
			}
	
			protected override void AfterChildren(SqlAllOrDistinctAlias node, TContext ctx)
			{
				this.owner.AfterChildrenAllOrDistinctAlias(node, ctx);
			}
	
			protected override void EnterNode(SqlAllOrDistinctAlias node, TContext ctx)
			{
				this.owner.EnterNodeAllOrDistinctAlias(node, ctx);
			}
	
			protected override void ExitNode(SqlAllOrDistinctAlias node, TContext ctx)
			{
				this.owner.ExitNodeAllOrDistinctAlias(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlBetweenPredicate nodes. Its hooks feed the BetweenPredicate
		/// methods on the provider.
		/// </summary>
		private  class BetweenPredicateDelegate : AstDelegate<SqlBetweenPredicate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public BetweenPredicateDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlBetweenPredicate node, TContext ctx)
			{
				this.owner.VisitBetweenPredicate(node, ctx);
			}
	
			protected override void BeforeChildren(SqlBetweenPredicate node, TContext ctx)
			{
				this.owner.BeforeChildrenBetweenPredicate(node, ctx);
			}
	
			protected override void AfterChildren(SqlBetweenPredicate node, TContext ctx)
			{
				this.owner.AfterChildrenBetweenPredicate(node, ctx);
			}
	
			protected override void EnterNode(SqlBetweenPredicate node, TContext ctx)
			{
				this.owner.EnterNodeBetweenPredicate(node, ctx);
			}
	
			protected override void ExitNode(SqlBetweenPredicate node, TContext ctx)
			{
				this.owner.ExitNodeBetweenPredicate(node, ctx);
			}
		}
	
		/// <summary>
		/// SqlBetweenPredicatePart2 gets a delegate of its own, so its callbacks arrive separately
		/// from those of SqlBetweenPredicate, under the Part2 suffix.
		/// </summary>
		private  class BetweenPredicatePart2Delegate : AstDelegate<SqlBetweenPredicatePart2, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public BetweenPredicatePart2Delegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// VisitBetweenPredicatePart2 is called with a node already typed as
			/// SqlBetweenPredicatePart2. The provider never receives it under the
			/// SqlBetweenPredicate methods through this class.
			/// </summary>
			protected override void Visit(SqlBetweenPredicatePart2 node, TContext ctx)
			{
				this.owner.VisitBetweenPredicatePart2(node, ctx);
			}
	
			protected override void BeforeChildren(SqlBetweenPredicatePart2 node, TContext ctx)
			{
				this.owner.BeforeChildrenBetweenPredicatePart2(node, ctx);
			}
	
			protected override void AfterChildren(SqlBetweenPredicatePart2 node, TContext ctx)
			{
				this.owner.AfterChildrenBetweenPredicatePart2(node, ctx);
			}
	
			protected override void EnterNode(SqlBetweenPredicatePart2 node, TContext ctx)
			{
				this.owner.EnterNodeBetweenPredicatePart2(node, ctx);
			}
	
			protected override void ExitNode(SqlBetweenPredicatePart2 node, TContext ctx)
			{
				this.owner.ExitNodeBetweenPredicatePart2(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlDistinctExpression and forwards each hook to the matching
		/// DistinctExpression method on the owner.
		/// </summary>
		private  class DistinctExpressionDelegate : AstDelegate<SqlDistinctExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public DistinctExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlDistinctExpression node, TContext ctx)
			{
				this.owner.VisitDistinctExpression(node, ctx);
			}
	
			protected override void BeforeChildren(SqlDistinctExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenDistinctExpression(node, ctx);
			}
	
			protected override void AfterChildren(SqlDistinctExpression node, TContext ctx)
			{
				this.owner.AfterChildrenDistinctExpression(node, ctx);
			}
	
			protected override void EnterNode(SqlDistinctExpression node, TContext ctx)
			{
				this.owner.EnterNodeDistinctExpression(node, ctx);
			}
	
			protected override void ExitNode(SqlDistinctExpression node, TContext ctx)
			{
				this.owner.ExitNodeDistinctExpression(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlEscapeSpecifier nodes. The five overrides relay to the owner in
		/// the same way as the other delegates here.
		/// </summary>
		private  class EscapeSpecifierDelegate : AstDelegate<SqlEscapeSpecifier, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public EscapeSpecifierDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// The owner field is read on every call rather than cached in a local, but since it is
			/// readonly the same provider is reached each time.
			/// </summary>
			protected override void Visit(SqlEscapeSpecifier node, TContext ctx)
			{
				this.owner.VisitEscapeSpecifier(node, ctx);
			}
	
			protected override void BeforeChildren(SqlEscapeSpecifier node, TContext ctx)
			{
				this.owner.BeforeChildrenEscapeSpecifier(node, ctx);
			}
	
			protected override void AfterChildren(SqlEscapeSpecifier node, TContext ctx)
			{
				this.owner.AfterChildrenEscapeSpecifier(node, ctx);
			}
	
			protected override void EnterNode(SqlEscapeSpecifier node, TContext ctx)
			{
				this.owner.EnterNodeEscapeSpecifier(node, ctx);
			}
	
			protected override void ExitNode(SqlEscapeSpecifier node, TContext ctx)
			{
				this.owner.ExitNodeEscapeSpecifier(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlExistsPredicate, kept apart from the SqlExists delegate above
		/// so each node type has its own callbacks on the provider.
		/// </summary>
		private  class ExistsPredicateDelegate : AstDelegate<SqlExistsPredicate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public ExistsPredicateDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlExistsPredicate node, TContext ctx)
			{
				this.owner.VisitExistsPredicate(node, ctx);
			}
	
			protected override void BeforeChildren(SqlExistsPredicate node, TContext ctx)
			{
				this.owner.BeforeChildrenExistsPredicate(node, ctx);
			}
	
			protected override void AfterChildren(SqlExistsPredicate node, TContext ctx)
			{
				this.owner.AfterChildrenExistsPredicate(node, ctx);
			}
	
			protected override void EnterNode(SqlExistsPredicate node, TContext ctx)
			{
				this.owner.EnterNodeExistsPredicate(node, ctx);
			}
	
			protected override void ExitNode(SqlExistsPredicate node, TContext ctx)
			{
				this.owner.ExitNodeExistsPredicate(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlILikeExpression nodes. It is separate from the Like and
		/// LikeRegex delegates below, so the provider can treat the three expression kinds
		/// independently.
		/// </summary>
		private  class ILikeExpressionDelegate : AstDelegate<SqlILikeExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public ILikeExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// The call goes to VisitILikeExpression, not VisitLikeExpression, because each node
			/// class is wired to its own suffix.
			/// </summary>
			protected override void Visit(SqlILikeExpression node, TContext ctx)
			{
				this.owner.VisitILikeExpression(node, ctx);
			}
	
			protected override void BeforeChildren(SqlILikeExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenILikeExpression(node, ctx);
			}
	
			protected override void AfterChildren(SqlILikeExpression node, TContext ctx)
			{
				this.owner.AfterChildrenILikeExpression(node, ctx);
			}
	
			protected override void EnterNode(SqlILikeExpression node, TContext ctx)
			{
				this.owner.EnterNodeILikeExpression(node, ctx);
			}
	
			protected override void ExitNode(SqlILikeExpression node, TContext ctx)
			{
				this.owner.ExitNodeILikeExpression(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlInPredicate and forwards all five hooks to the owner's
		/// InPredicate methods.
		/// </summary>
		private  class InPredicateDelegate : AstDelegate<SqlInPredicate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public InPredicateDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlInPredicate node, TContext ctx)
			{
				this.owner.VisitInPredicate(node, ctx);
			}
	
			protected override void BeforeChildren(SqlInPredicate node, TContext ctx)
			{
				this.owner.BeforeChildrenInPredicate(node, ctx);
			}
	
			protected override void AfterChildren(SqlInPredicate node, TContext ctx)
			{
				this.owner.AfterChildrenInPredicate(node, ctx);
			}
	
			protected override void EnterNode(SqlInPredicate node, TContext ctx)
			{
				this.owner.EnterNodeInPredicate(node, ctx);
			}
	
			protected override void ExitNode(SqlInPredicate node, TContext ctx)
			{
				this.owner.ExitNodeInPredicate(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlLikeExpression nodes. Its callbacks go only to the
		/// LikeExpression-suffixed provider methods.
		/// </summary>
		private  class LikeExpressionDelegate : AstDelegate<SqlLikeExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public LikeExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlLikeExpression node, TContext ctx)
			{
				this.owner.VisitLikeExpression(node, ctx);
			}
	
			protected override void BeforeChildren(SqlLikeExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenLikeExpression(node, ctx);
			}
	
			protected override void AfterChildren(SqlLikeExpression node, TContext ctx)
			{
				this.owner.AfterChildrenLikeExpression(node, ctx);
			}
	
			protected override void EnterNode(SqlLikeExpression node, TContext ctx)
			{
				this.owner.EnterNodeLikeExpression(node, ctx);
			}
	
			protected override void ExitNode(SqlLikeExpression node, TContext ctx)
			{
				this.owner.ExitNodeLikeExpression(node, ctx);
			}
		}
		
		/// <summary>
		/// This delegate covers SqlLikeRegexExpression. It follows the same one-call-per-hook
		/// pattern as the other delegates, with the LikeRegexExpression suffix.
		/// </summary>
		private  class LikeRegexExpressionDelegate : AstDelegate<SqlLikeRegexExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public LikeRegexExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlLikeRegexExpression node, TContext ctx)
			{
				this.owner.VisitLikeRegexExpression(node, ctx);
			}
	
			protected override void BeforeChildren(SqlLikeRegexExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenLikeRegexExpression(node, ctx);
			}
	
			protected override void AfterChildren(SqlLikeRegexExpression node, TContext ctx)
			{
				this.owner.AfterChildrenLikeRegexExpression(node, ctx);
			}
	
			protected override void EnterNode(SqlLikeRegexExpression node, TContext ctx)
			{
				this.owner.EnterNodeLikeRegexExpression(node, ctx);
			}
	
			/// <summary>
			/// The exit hook here mirrors EnterNodeLikeRegexExpression above: both receive the same
			/// node instance and ctx for one SqlLikeRegexExpression.
			/// </summary>
			protected override void ExitNode(SqlLikeRegexExpression node, TContext ctx)
			{
				this.owner.ExitNodeLikeRegexExpression(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlMatchAlias nodes and relays each hook to the owner's MatchAlias
		/// methods.
		/// </summary>
		private  class MatchAliasDelegate : AstDelegate<SqlMatchAlias, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public MatchAliasDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlMatchAlias node, TContext ctx)
			{
				this.owner.VisitMatchAlias(node, ctx);
			}
	
			protected override void BeforeChildren(SqlMatchAlias node, TContext ctx)
			{
				this.owner.BeforeChildrenMatchAlias(node, ctx);
			}
	
			protected override void AfterChildren(SqlMatchAlias node, TContext ctx)
			{
				this.owner.AfterChildrenMatchAlias(node, ctx);
			}
	
			protected override void EnterNode(SqlMatchAlias node, TContext ctx)
			{
				this.owner.EnterNodeMatchAlias(node, ctx);
			}
	
			protected override void ExitNode(SqlMatchAlias node, TContext ctx)
			{
				this.owner.ExitNodeMatchAlias(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlMatchExpression. It is separate from MatchAliasDelegate, so the
		/// two node types keep distinct callbacks on the provider.
		/// </summary>
		private  class MatchExpressionDelegate : AstDelegate<SqlMatchExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public MatchExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlMatchExpression node, TContext ctx)
			{
				this.owner.VisitMatchExpression(node, ctx);
			}
	
			protected override void BeforeChildren(SqlMatchExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenMatchExpression(node, ctx);
			}
	
			protected override void AfterChildren(SqlMatchExpression node, TContext ctx)
			{
				this.owner.AfterChildrenMatchExpression(node, ctx);
			}
	
			protected override void EnterNode(SqlMatchExpression node, TContext ctx)
			{
				this.owner.EnterNodeMatchExpression(node, ctx);
			}
	
			protected override void ExitNode(SqlMatchExpression node, TContext ctx)
			{
				this.owner.ExitNodeMatchExpression(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlMemberExpression nodes. All five overrides pass node and ctx
		/// straight to the owner's MemberExpression methods.
		/// </summary>
		private  class MemberExpressionDelegate : AstDelegate<SqlMemberExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public MemberExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlMemberExpression node, TContext ctx)
			{
				this.owner.VisitMemberExpression(node, ctx);
			}
	
			protected override void BeforeChildren(SqlMemberExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenMemberExpression(node, ctx);
			}
	
			protected override void AfterChildren(SqlMemberExpression node, TContext ctx)
			{
				this.owner.AfterChildrenMemberExpression(node, ctx);
			}
	
			protected override void EnterNode(SqlMemberExpression node, TContext ctx)
			{
				this.owner.EnterNodeMemberExpression(node, ctx);
			}
	
			protected override void ExitNode(SqlMemberExpression node, TContext ctx)
			{
				this.owner.ExitNodeMemberExpression(node, ctx);
			}
		}
	
		/// <summary>
		/// This is the first of three multiset delegates. SqlMultisetExcept, SqlMultisetIntersect
		/// and SqlMultisetUnion each get their own class, so their callbacks never share a provider
		/// method.
		/// </summary>
		private  class MultisetExceptDelegate : AstDelegate<SqlMultisetExcept, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public MultisetExceptDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			/// <summary>
			/// VisitMultisetExcept receives the node exactly as the base hook got it, and nothing
			/// here reads or alters the node first.
			/// </summary>
			protected override void Visit(SqlMultisetExcept node, TContext ctx)
			{
				this.owner.VisitMultisetExcept(node, ctx);
			}
	
			protected override void BeforeChildren(SqlMultisetExcept node, TContext ctx)
			{
				this.owner.BeforeChildrenMultisetExcept(node, ctx);
			}
	
			protected override void AfterChildren(SqlMultisetExcept node, TContext ctx)
			{
				this.owner.AfterChildrenMultisetExcept(node, ctx);
			}
	
			protected override void EnterNode(SqlMultisetExcept node, TContext ctx)
			{
				this.owner.EnterNodeMultisetExcept(node, ctx);
			}
	
			protected override void ExitNode(SqlMultisetExcept node, TContext ctx)
			{
				this.owner.ExitNodeMultisetExcept(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlMultisetIntersect and forwards to the MultisetIntersect-suffixed
		/// methods, following the same pattern as the Except and Union delegates on either side.
		/// </summary>
		private  class MultisetIntersectDelegate : AstDelegate<SqlMultisetIntersect, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public MultisetIntersectDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlMultisetIntersect node, TContext ctx)
			{
				this.owner.VisitMultisetIntersect(node, ctx);
			}
	
			protected override void BeforeChildren(SqlMultisetIntersect node, TContext ctx)
			{
				this.owner.BeforeChildrenMultisetIntersect(node, ctx);
			}
	
			protected override void AfterChildren(SqlMultisetIntersect node, TContext ctx)
			{
				this.owner.AfterChildrenMultisetIntersect(node, ctx);
			}
	
			protected override void EnterNode(SqlMultisetIntersect node, TContext ctx)
			{
				this.owner.EnterNodeMultisetIntersect(node, ctx);
			}
	
			protected override void ExitNode(SqlMultisetIntersect node, TContext ctx)
			{
				this.owner.ExitNodeMultisetIntersect(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlMultisetUnion and relays each of its five hooks to the matching
		/// MultisetUnion method on the owner.
		/// </summary>
		private  class MultisetUnionDelegate : AstDelegate<SqlMultisetUnion, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public MultisetUnionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlMultisetUnion node, TContext ctx)
			{
				this.owner.VisitMultisetUnion(node, ctx);
			}
	
			protected override void BeforeChildren(SqlMultisetUnion node, TContext ctx)
			{
				this.owner.BeforeChildrenMultisetUnion(node, ctx);
			}
	
			protected override void AfterChildren(SqlMultisetUnion node, TContext ctx)
			{
				this.owner.AfterChildrenMultisetUnion(node, ctx);
			}
	
			protected override void EnterNode(SqlMultisetUnion node, TContext ctx)
			{
				this.owner.EnterNodeMultisetUnion(node, ctx);
			}
	
			protected override void ExitNode(SqlMultisetUnion node, TContext ctx)
			{
				this.owner.ExitNodeMultisetUnion(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate covers SqlNormalForm nodes. It is kept apart from
		/// NormalizedExpressionDelegate below, so the two node types reach different provider
		/// methods.
		/// </summary>
		private  class NormalFormDelegate : AstDelegate<SqlNormalForm, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public NormalFormDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlNormalForm node, TContext ctx)
			{
				this.owner.VisitNormalForm(node, ctx);
			}
	
			protected override void BeforeChildren(SqlNormalForm node, TContext ctx)
			{
				this.owner.BeforeChildrenNormalForm(node, ctx);
			}
	
			protected override void AfterChildren(SqlNormalForm node, TContext ctx)
			{
				this.owner.AfterChildrenNormalForm(node, ctx);
			}
	
			protected override void EnterNode(SqlNormalForm node, TContext ctx)
			{
				this.owner.EnterNodeNormalForm(node, ctx);
			}
	
			protected override void ExitNode(SqlNormalForm node, TContext ctx)
			{
				this.owner.ExitNodeNormalForm(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlNormalizedExpression and forwards every hook to the owner's
		/// NormalizedExpression methods.
		/// </summary>
		private  class NormalizedExpressionDelegate : AstDelegate<SqlNormalizedExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			public NormalizedExpressionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlNormalizedExpression node, TContext ctx)
			{
				this.owner.VisitNormalizedExpression(node, ctx);
			}
	
			protected override void BeforeChildren(SqlNormalizedExpression node, TContext ctx)
			{
				this.owner.BeforeChildrenNormalizedExpression(node, ctx);
			}
	
			protected override void AfterChildren(SqlNormalizedExpression node, TContext ctx)
			{
				this.owner.AfterChildrenNormalizedExpression(node, ctx);
			}
	
			protected override void EnterNode(SqlNormalizedExpression node, TContext ctx)
			{
				this.owner.EnterNodeNormalizedExpression(node, ctx);
			}
	
			protected override void ExitNode(SqlNormalizedExpression node, TContext ctx)
			{
				this.owner.ExitNodeNormalizedExpression(node, ctx);
			}
		}
	
		/// <summary>
		/// This delegate handles SqlNullPredicate, the last node type relayed here. Like the
		/// others, it adds no behavior beyond calling the owner.
		/// </summary>
		private  class NullPredicateDelegate : AstDelegate<SqlNullPredicate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
	
			/// <summary>
			/// The constructor stores the provider and passes the request to AstDelegate unchanged.
			/// Like the other constructors here, it does no validation, so a null argument is
			/// caught only where it is later used.
			/// </summary>
			public NullPredicateDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) {
				this.owner = owner;
			}
	
			protected override void Visit(SqlNullPredicate node, TContext ctx)
			{
				this.owner.VisitNullPredicate(node, ctx);
			}
	
			protected override void BeforeChildren(SqlNullPredicate node, TContext ctx)
			{
				this.owner.BeforeChildrenNullPredicate(node, ctx);
			}
	
			protected override void AfterChildren(SqlNullPredicate node, TContext ctx)
			{
				this.owner.AfterChildrenNullPredicate(node, ctx);
			}
	
			protected override void EnterNode(SqlNullPredicate node, TContext ctx)
			{
				this.owner.EnterNodeNullPredicate(node, ctx);
			}
	
			/// <summary>
			/// ExitNodeNullPredicate is the final forwarding call for this node type. Exceptions
			/// from it propagate unchanged, just as they do for every other hook in these
			/// delegates.
			/// </summary>
			protected override void ExitNode(SqlNullPredicate node, TContext ctx)
			{
				this.owner.ExitNodeNullPredicate(node, ctx);
			}
		}
	}
	#nullable restore
}
