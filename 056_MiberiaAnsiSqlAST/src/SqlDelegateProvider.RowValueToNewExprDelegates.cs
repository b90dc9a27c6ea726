/*
 * Adapts the generic visitor hooks of AstDelegate to per-node-type handler methods on the
 * enclosing SqlDelegateProvider, with one small nested class per SQL AST node type. Most adapters
 * declare a readonly field holding the provider they were built with, and pass the VisitorRequest
 * they receive to the AstDelegate base constructor. When the base class invokes an overridden hook
 * such as Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode for a node of the adapter's
 * type, the adapter calls the provider method named from that hook plus the node type, with the
 * same node and context. Adapters keep no state of their own beyond the provider reference, so
 * anything a traversal builds up lives in the TContext value or in the provider. Which hooks fire,
 * and in what order, is decided by AstDelegate when it calls these overrides, not by this code.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{ 
	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		private partial class ExplicitRowValueConstructorListDelegate
			: AstDelegate<SqlExplicitRowValueConstructorList, TContext>
		{
			/// <summary>
			/// Passes the list node and the traversal context straight to the provider's enter
			/// handler, so any work done on entering the list belongs in that provider method
			/// rather than here.
			/// </summary>
			protected override void EnterNode(SqlExplicitRowValueConstructorList node, TContext ctx)
			{
				owner.EnterNodeExplicitRowValueConstructorList(node, ctx);
			}
			/// <summary>
			/// This override adds nothing before or after the call, so an exception thrown by
			/// ExitNodeExplicitRowValueConstructorList propagates unchanged to whatever drives the
			/// traversal.
			/// </summary>
			protected override void ExitNode(SqlExplicitRowValueConstructorList node, TContext ctx)
			{
				owner.ExitNodeExplicitRowValueConstructorList(node, ctx);
			}
		}
		/// <summary>
		/// Routes hooks for SqlRowValueConstructorElement nodes to the provider; every adapter from
		/// here through NameReplacementExprDelegate repeats this five-hook forwarding, differing
		/// only in node type and target method names.
		/// </summary>
		private class RowValueConstructorElementDelegate
			: AstDelegate<SqlRowValueConstructorElement, TContext>
		{
			/// <summary>
			/// Provider whose handler methods receive every forwarded call; being readonly, it is
			/// fixed at construction, so one adapter never switches providers partway through a
			/// traversal.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// C# runs the base constructor with the request before this body assigns owner, so
			/// owner is only usable once construction has finished.
			/// </summary>
			public RowValueConstructorElementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// A null owner is not rejected here; it would only show up as a
				// NullReferenceException on the first forwarded hook.
				this.owner = owner;
			}
			/// <summary>
			/// Forwards the element and context without inspecting them, so the provider's
			/// VisitRowValueConstructorElement alone decides what visiting an element does.
			/// </summary>
			protected override void Visit(SqlRowValueConstructorElement node, TContext ctx)
			{
				owner.VisitRowValueConstructorElement(node, ctx);
			}
			/// <summary>
			/// Relays the pre-children hook to BeforeChildrenRowValueConstructorElement; nothing is
			/// done to the node beforehand, so any change to how children are handled must come
			/// from the provider or the base class.
			/// </summary>
			protected override void BeforeChildren(SqlRowValueConstructorElement node, TContext ctx)
			{
				owner.BeforeChildrenRowValueConstructorElement(node, ctx);
			}
			/// <summary>
			/// Counterpart of BeforeChildren, relayed to AfterChildrenRowValueConstructorElement
			/// with exactly the arguments it was given.
			/// </summary>
			protected override void AfterChildren(SqlRowValueConstructorElement node, TContext ctx)
			{
				owner.AfterChildrenRowValueConstructorElement(node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode are forwarded separately from the children hooks, giving the
			/// provider distinct callbacks for each; this class imposes no order between them.
			/// </summary>
			protected override void EnterNode(SqlRowValueConstructorElement node, TContext ctx)
			{
				owner.EnterNodeRowValueConstructorElement(node, ctx);
			}
			/// <summary>
			/// The void return means the provider can report results from leaving an element only
			/// through ctx or its own state.
			/// </summary>
			protected override void ExitNode(SqlRowValueConstructorElement node, TContext ctx)
			{
				owner.ExitNodeRowValueConstructorElement(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlArrayExpression: each of its five overrides passes its node and context
		/// to the provider method formed from the hook name plus ArrayExpression, for example Visit
		/// goes to VisitArrayExpression and ExitNode to ExitNodeArrayExpression.
		/// </summary>
		private class ArrayExpressionDelegate
			: AstDelegate<SqlArrayExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ArrayExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlArrayExpression node, TContext ctx)
			{
				owner.VisitArrayExpression(node, ctx);
			}
			protected override void BeforeChildren(SqlArrayExpression node, TContext ctx)
			{
				owner.BeforeChildrenArrayExpression(node, ctx);
			}
			protected override void AfterChildren(SqlArrayExpression node, TContext ctx)
			{
				owner.AfterChildrenArrayExpression(node, ctx);
			}
			protected override void EnterNode(SqlArrayExpression node, TContext ctx)
			{
				owner.EnterNodeArrayExpression(node, ctx);
			}
			protected override void ExitNode(SqlArrayExpression node, TContext ctx)
			{
				owner.ExitNodeArrayExpression(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlAsExpressionColumnOption; the constructor stores the provider after the
		/// base constructor has taken the request, and each hook then calls the provider's
		/// AsExpressionColumnOption handler of the same hook name.
		/// </summary>
		private class AsExpressionColumnOptionDelegate
			: AstDelegate<SqlAsExpressionColumnOption, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public AsExpressionColumnOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlAsExpressionColumnOption node, TContext ctx)
			{
				owner.VisitAsExpressionColumnOption(node, ctx);
			}
			protected override void BeforeChildren(SqlAsExpressionColumnOption node, TContext ctx)
			{
				owner.BeforeChildrenAsExpressionColumnOption(node, ctx);
			}
			protected override void AfterChildren(SqlAsExpressionColumnOption node, TContext ctx)
			{
				owner.AfterChildrenAsExpressionColumnOption(node, ctx);
			}
			protected override void EnterNode(SqlAsExpressionColumnOption node, TContext ctx)
			{
				owner.EnterNodeAsExpressionColumnOption(node, ctx);
			}
			protected override void ExitNode(SqlAsExpressionColumnOption node, TContext ctx)
			{
				owner.ExitNodeAsExpressionColumnOption(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlAsLiteral; because each hook's node parameter is typed as SqlAsLiteral,
		/// the provider handlers receive the typed node directly, with no cast in between.
		/// </summary>
		private class AsLiteralDelegate
			: AstDelegate<SqlAsLiteral, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public AsLiteralDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlAsLiteral node, TContext ctx)
			{
				owner.VisitAsLiteral(node, ctx);
			}
			protected override void BeforeChildren(SqlAsLiteral node, TContext ctx)
			{
				owner.BeforeChildrenAsLiteral(node, ctx);
			}
			protected override void AfterChildren(SqlAsLiteral node, TContext ctx)
			{
				owner.AfterChildrenAsLiteral(node, ctx);
			}
			protected override void EnterNode(SqlAsLiteral node, TContext ctx)
			{
				owner.EnterNodeAsLiteral(node, ctx);
			}
			protected override void ExitNode(SqlAsLiteral node, TContext ctx)
			{
				owner.ExitNodeAsLiteral(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlCaseElse; calls go to whichever SqlDelegateProvider&lt;TContext&gt; was
		/// passed as owner, which need not be the instance that created the adapter.
		/// </summary>
		private class CaseElseDelegate
			: AstDelegate<SqlCaseElse, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public CaseElseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCaseElse node, TContext ctx)
			{
				owner.VisitCaseElse(node, ctx);
			}
			protected override void BeforeChildren(SqlCaseElse node, TContext ctx)
			{
				owner.BeforeChildrenCaseElse(node, ctx);
			}
			protected override void AfterChildren(SqlCaseElse node, TContext ctx)
			{
				owner.AfterChildrenCaseElse(node, ctx);
			}
			protected override void EnterNode(SqlCaseElse node, TContext ctx)
			{
				owner.EnterNodeCaseElse(node, ctx);
			}
			protected override void ExitNode(SqlCaseElse node, TContext ctx)
			{
				owner.ExitNodeCaseElse(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlCaseExpr, kept apart from CaseElseDelegate and CaseWhenDelegate so that
		/// each of these node types reaches its own set of five provider methods.
		/// </summary>
		private class CaseExprDelegate
			: AstDelegate<SqlCaseExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public CaseExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCaseExpr node, TContext ctx)
			{
				owner.VisitCaseExpr(node, ctx);
			}
			protected override void BeforeChildren(SqlCaseExpr node, TContext ctx)
			{
				owner.BeforeChildrenCaseExpr(node, ctx);
			}
			protected override void AfterChildren(SqlCaseExpr node, TContext ctx)
			{
				owner.AfterChildrenCaseExpr(node, ctx);
			}
			protected override void EnterNode(SqlCaseExpr node, TContext ctx)
			{
				owner.EnterNodeCaseExpr(node, ctx);
			}
			protected override void ExitNode(SqlCaseExpr node, TContext ctx)
			{
				owner.ExitNodeCaseExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlCaseWhen; forwarding is one call per hook with no branching, so behavior
		/// for these nodes changes only by changing the provider's CaseWhen methods.
		/// </summary>
		private class CaseWhenDelegate
			: AstDelegate<SqlCaseWhen, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public CaseWhenDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCaseWhen node, TContext ctx)
			{
				owner.VisitCaseWhen(node, ctx);
			}
			protected override void BeforeChildren(SqlCaseWhen node, TContext ctx)
			{
				owner.BeforeChildrenCaseWhen(node, ctx);
			}
			protected override void AfterChildren(SqlCaseWhen node, TContext ctx)
			{
				owner.AfterChildrenCaseWhen(node, ctx);
			}
			protected override void EnterNode(SqlCaseWhen node, TContext ctx)
			{
				owner.EnterNodeCaseWhen(node, ctx);
			}
			protected override void ExitNode(SqlCaseWhen node, TContext ctx)
			{
				owner.ExitNodeCaseWhen(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlCastSpecification, distinct from ExplicitCastDelegate and
		/// ExplicitLiteralCastDelegate below, so the three node types never share a handler even
		/// though all three relay the same way.
		/// </summary>
		private class CastSpecificationDelegate
			: AstDelegate<SqlCastSpecification, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public CastSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCastSpecification node, TContext ctx)
			{
				owner.VisitCastSpecification(node, ctx);
			}
			protected override void BeforeChildren(SqlCastSpecification node, TContext ctx)
			{
				owner.BeforeChildrenCastSpecification(node, ctx);
			}
			protected override void AfterChildren(SqlCastSpecification node, TContext ctx)
			{
				owner.AfterChildrenCastSpecification(node, ctx);
			}
			protected override void EnterNode(SqlCastSpecification node, TContext ctx)
			{
				owner.EnterNodeCastSpecification(node, ctx);
			}
			protected override void ExitNode(SqlCastSpecification node, TContext ctx)
			{
				owner.ExitNodeCastSpecification(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlCharacterSubstringFunctionExpr; its hooks map one-to-one onto the
		/// provider's CharacterSubstringFunctionExpr methods, passing the context through
		/// untouched.
		/// </summary>
		private class CharacterSubstringFunctionExprDelegate
			: AstDelegate<SqlCharacterSubstringFunctionExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public CharacterSubstringFunctionExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlCharacterSubstringFunctionExpr node, TContext ctx)
			{
				owner.VisitCharacterSubstringFunctionExpr(node, ctx);
			}
			protected override void BeforeChildren(SqlCharacterSubstringFunctionExpr node, TContext ctx)
			{
				owner.BeforeChildrenCharacterSubstringFunctionExpr(node, ctx);
			}
			protected override void AfterChildren(SqlCharacterSubstringFunctionExpr node, TContext ctx)
			{
				owner.AfterChildrenCharacterSubstringFunctionExpr(node, ctx);
			}
			protected override void EnterNode(SqlCharacterSubstringFunctionExpr node, TContext ctx)
			{
				owner.EnterNodeCharacterSubstringFunctionExpr(node, ctx);
			}
			protected override void ExitNode(SqlCharacterSubstringFunctionExpr node, TContext ctx)
			{
				owner.ExitNodeCharacterSubstringFunctionExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlDimsExpr; the five provider methods it calls are the DimsExpr-suffixed
		/// ones, for example BeforeChildren calls BeforeChildrenDimsExpr.
		/// </summary>
		private class DimsExprDelegate
			: AstDelegate<SqlDimsExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DimsExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDimsExpr node, TContext ctx)
			{
				owner.VisitDimsExpr(node, ctx);
			}
			protected override void BeforeChildren(SqlDimsExpr node, TContext ctx)
			{
				owner.BeforeChildrenDimsExpr(node, ctx);
			}
			protected override void AfterChildren(SqlDimsExpr node, TContext ctx)
			{
				owner.AfterChildrenDimsExpr(node, ctx);
			}
			protected override void EnterNode(SqlDimsExpr node, TContext ctx)
			{
				owner.EnterNodeDimsExpr(node, ctx);
			}
			protected override void ExitNode(SqlDimsExpr node, TContext ctx)
			{
				owner.ExitNodeDimsExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlDollarExpression; like every adapter here it returns nothing from its
		/// hooks, so results flow back only through the context object or the provider.
		/// </summary>
		private class DollarExpressionDelegate
			: AstDelegate<SqlDollarExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DollarExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlDollarExpression node, TContext ctx)
			{
				owner.VisitDollarExpression(node, ctx);
			}
			protected override void BeforeChildren(SqlDollarExpression node, TContext ctx)
			{
				owner.BeforeChildrenDollarExpression(node, ctx);
			}
			protected override void AfterChildren(SqlDollarExpression node, TContext ctx)
			{
				owner.AfterChildrenDollarExpression(node, ctx);
			}
			protected override void EnterNode(SqlDollarExpression node, TContext ctx)
			{
				owner.EnterNodeDollarExpression(node, ctx);
			}
			protected override void ExitNode(SqlDollarExpression node, TContext ctx)
			{
				owner.ExitNodeDollarExpression(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExplicitCast; renaming a provider handler such as VisitExplicitCast means
		/// changing the matching call here, since the link is a direct method call, not a lookup.
		/// </summary>
		private class ExplicitCastDelegate
			: AstDelegate<SqlExplicitCast, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExplicitCastDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExplicitCast node, TContext ctx)
			{
				owner.VisitExplicitCast(node, ctx);
			}
			protected override void BeforeChildren(SqlExplicitCast node, TContext ctx)
			{
				owner.BeforeChildrenExplicitCast(node, ctx);
			}
			protected override void AfterChildren(SqlExplicitCast node, TContext ctx)
			{
				owner.AfterChildrenExplicitCast(node, ctx);
			}
			protected override void EnterNode(SqlExplicitCast node, TContext ctx)
			{
				owner.EnterNodeExplicitCast(node, ctx);
			}
			protected override void ExitNode(SqlExplicitCast node, TContext ctx)
			{
				owner.ExitNodeExplicitCast(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExplicitLiteralCast; its owner field is readonly and set once, so all
		/// five hooks reach the same provider instance for the adapter's whole life.
		/// </summary>
		private class ExplicitLiteralCastDelegate
			: AstDelegate<SqlExplicitLiteralCast, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExplicitLiteralCastDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExplicitLiteralCast node, TContext ctx)
			{
				owner.VisitExplicitLiteralCast(node, ctx);
			}
			protected override void BeforeChildren(SqlExplicitLiteralCast node, TContext ctx)
			{
				owner.BeforeChildrenExplicitLiteralCast(node, ctx);
			}
			protected override void AfterChildren(SqlExplicitLiteralCast node, TContext ctx)
			{
				owner.AfterChildrenExplicitLiteralCast(node, ctx);
			}
			protected override void EnterNode(SqlExplicitLiteralCast node, TContext ctx)
			{
				owner.EnterNodeExplicitLiteralCast(node, ctx);
			}
			protected override void ExitNode(SqlExplicitLiteralCast node, TContext ctx)
			{
				owner.ExitNodeExplicitLiteralCast(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExprAlias; each override calls exactly one provider method and nothing
		/// else, so an exception in that method leaves the hook with no cleanup of its own.
		/// </summary>
		private class ExprAliasDelegate
			: AstDelegate<SqlExprAlias, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExprAliasDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExprAlias node, TContext ctx)
			{
				owner.VisitExprAlias(node, ctx);
			}
			protected override void BeforeChildren(SqlExprAlias node, TContext ctx)
			{
				owner.BeforeChildrenExprAlias(node, ctx);
			}
			protected override void AfterChildren(SqlExprAlias node, TContext ctx)
			{
				owner.AfterChildrenExprAlias(node, ctx);
			}
			protected override void EnterNode(SqlExprAlias node, TContext ctx)
			{
				owner.EnterNodeExprAlias(node, ctx);
			}
			protected override void ExitNode(SqlExprAlias node, TContext ctx)
			{
				owner.ExitNodeExprAlias(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExprAsLiteral, separate from AsLiteralDelegate above: the two node types
		/// go to different provider methods, the ExprAsLiteral handlers versus the AsLiteral ones.
		/// </summary>
		private class ExprAsLiteralDelegate
			: AstDelegate<SqlExprAsLiteral, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExprAsLiteralDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExprAsLiteral node, TContext ctx)
			{
				owner.VisitExprAsLiteral(node, ctx);
			}
			protected override void BeforeChildren(SqlExprAsLiteral node, TContext ctx)
			{
				owner.BeforeChildrenExprAsLiteral(node, ctx);
			}
			protected override void AfterChildren(SqlExprAsLiteral node, TContext ctx)
			{
				owner.AfterChildrenExprAsLiteral(node, ctx);
			}
			protected override void EnterNode(SqlExprAsLiteral node, TContext ctx)
			{
				owner.EnterNodeExprAsLiteral(node, ctx);
			}
			protected override void ExitNode(SqlExprAsLiteral node, TContext ctx)
			{
				owner.ExitNodeExprAsLiteral(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExprByQuery; the hooks take the node by its concrete type, so the
		/// provider's ExprByQuery handlers can read its members directly.
		/// </summary>
		private class ExprByQueryDelegate
			: AstDelegate<SqlExprByQuery, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExprByQueryDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExprByQuery node, TContext ctx)
			{
				owner.VisitExprByQuery(node, ctx);
			}
			protected override void BeforeChildren(SqlExprByQuery node, TContext ctx)
			{
				owner.BeforeChildrenExprByQuery(node, ctx);
			}
			protected override void AfterChildren(SqlExprByQuery node, TContext ctx)
			{
				owner.AfterChildrenExprByQuery(node, ctx);
			}
			protected override void EnterNode(SqlExprByQuery node, TContext ctx)
			{
				owner.EnterNodeExprByQuery(node, ctx);
			}
			protected override void ExitNode(SqlExprByQuery node, TContext ctx)
			{
				owner.ExitNodeExprByQuery(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExprCollate; the VisitorRequest given to the constructor goes only to the
		/// base class and is not kept in a field of this adapter.
		/// </summary>
		private class ExprCollateDelegate
			: AstDelegate<SqlExprCollate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExprCollateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExprCollate node, TContext ctx)
			{
				owner.VisitExprCollate(node, ctx);
			}
			protected override void BeforeChildren(SqlExprCollate node, TContext ctx)
			{
				owner.BeforeChildrenExprCollate(node, ctx);
			}
			protected override void AfterChildren(SqlExprCollate node, TContext ctx)
			{
				owner.AfterChildrenExprCollate(node, ctx);
			}
			protected override void EnterNode(SqlExprCollate node, TContext ctx)
			{
				owner.EnterNodeExprCollate(node, ctx);
			}
			protected override void ExitNode(SqlExprCollate node, TContext ctx)
			{
				owner.ExitNodeExprCollate(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExprOuterJoin, relaying Visit, BeforeChildren, AfterChildren, EnterNode
		/// and ExitNode to the provider's ExprOuterJoin handlers with identical arguments.
		/// </summary>
		private class ExprOuterJoinDelegate
			: AstDelegate<SqlExprOuterJoin, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExprOuterJoinDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExprOuterJoin node, TContext ctx)
			{
				owner.VisitExprOuterJoin(node, ctx);
			}
			protected override void BeforeChildren(SqlExprOuterJoin node, TContext ctx)
			{
				owner.BeforeChildrenExprOuterJoin(node, ctx);
			}
			protected override void AfterChildren(SqlExprOuterJoin node, TContext ctx)
			{
				owner.AfterChildrenExprOuterJoin(node, ctx);
			}
			protected override void EnterNode(SqlExprOuterJoin node, TContext ctx)
			{
				owner.EnterNodeExprOuterJoin(node, ctx);
			}
			protected override void ExitNode(SqlExprOuterJoin node, TContext ctx)
			{
				owner.ExitNodeExprOuterJoin(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlExprS; the name carries through unchanged to the provider methods it
		/// calls, such as VisitExprS and ExitNodeExprS.
		/// </summary>
		private class ExprSDelegate
			: AstDelegate<SqlExprS, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExprSDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlExprS node, TContext ctx)
			{
				owner.VisitExprS(node, ctx);
			}
			protected override void BeforeChildren(SqlExprS node, TContext ctx)
			{
				owner.BeforeChildrenExprS(node, ctx);
			}
			protected override void AfterChildren(SqlExprS node, TContext ctx)
			{
				owner.AfterChildrenExprS(node, ctx);
			}
			protected override void EnterNode(SqlExprS node, TContext ctx)
			{
				owner.EnterNodeExprS(node, ctx);
			}
			protected override void ExitNode(SqlExprS node, TContext ctx)
			{
				owner.ExitNodeExprS(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlGeneralSetFunction; GeneralSetFunctionAnsiDelegate below handles
		/// SqlGeneralSetFunctionAnsi separately, so each node type has its own handler set.
		/// </summary>
		private class GeneralSetFunctionDelegate
			: AstDelegate<SqlGeneralSetFunction, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public GeneralSetFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlGeneralSetFunction node, TContext ctx)
			{
				owner.VisitGeneralSetFunction(node, ctx);
			}
			protected override void BeforeChildren(SqlGeneralSetFunction node, TContext ctx)
			{
				owner.BeforeChildrenGeneralSetFunction(node, ctx);
			}
			protected override void AfterChildren(SqlGeneralSetFunction node, TContext ctx)
			{
				owner.AfterChildrenGeneralSetFunction(node, ctx);
			}
			protected override void EnterNode(SqlGeneralSetFunction node, TContext ctx)
			{
				owner.EnterNodeGeneralSetFunction(node, ctx);
			}
			protected override void ExitNode(SqlGeneralSetFunction node, TContext ctx)
			{
				owner.ExitNodeGeneralSetFunction(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlGeneralSetFunctionAnsi, calling the provider's GeneralSetFunctionAnsi
		/// methods rather than the GeneralSetFunction ones used by the previous adapter.
		/// </summary>
		private class GeneralSetFunctionAnsiDelegate
			: AstDelegate<SqlGeneralSetFunctionAnsi, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public GeneralSetFunctionAnsiDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlGeneralSetFunctionAnsi node, TContext ctx)
			{
				owner.VisitGeneralSetFunctionAnsi(node, ctx);
			}
			protected override void BeforeChildren(SqlGeneralSetFunctionAnsi node, TContext ctx)
			{
				owner.BeforeChildrenGeneralSetFunctionAnsi(node, ctx);
			}
			protected override void AfterChildren(SqlGeneralSetFunctionAnsi node, TContext ctx)
			{
				owner.AfterChildrenGeneralSetFunctionAnsi(node, ctx);
			}
			protected override void EnterNode(SqlGeneralSetFunctionAnsi node, TContext ctx)
			{
				owner.EnterNodeGeneralSetFunctionAnsi(node, ctx);
			}
			protected override void ExitNode(SqlGeneralSetFunctionAnsi node, TContext ctx)
			{
				owner.ExitNodeGeneralSetFunctionAnsi(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlInterpolationExpr; since its AstDelegate base is closed over the
		/// enclosing provider's TContext, the context type here always matches the provider's
		/// handler signatures.
		/// </summary>
		private class InterpolationExprDelegate
			: AstDelegate<SqlInterpolationExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public InterpolationExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlInterpolationExpr node, TContext ctx)
			{
				owner.VisitInterpolationExpr(node, ctx);
			}
			protected override void BeforeChildren(SqlInterpolationExpr node, TContext ctx)
			{
				owner.BeforeChildrenInterpolationExpr(node, ctx);
			}
			protected override void AfterChildren(SqlInterpolationExpr node, TContext ctx)
			{
				owner.AfterChildrenInterpolationExpr(node, ctx);
			}
			protected override void EnterNode(SqlInterpolationExpr node, TContext ctx)
			{
				owner.EnterNodeInterpolationExpr(node, ctx);
			}
			protected override void ExitNode(SqlInterpolationExpr node, TContext ctx)
			{
				owner.ExitNodeInterpolationExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlIntervalExpr; supporting a further hook would take a new override here
		/// and a matching provider method, since every relay in this class is a direct call.
		/// </summary>
		private class IntervalExprDelegate
			: AstDelegate<SqlIntervalExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public IntervalExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlIntervalExpr node, TContext ctx)
			{
				owner.VisitIntervalExpr(node, ctx);
			}
			protected override void BeforeChildren(SqlIntervalExpr node, TContext ctx)
			{
				owner.BeforeChildrenIntervalExpr(node, ctx);
			}
			protected override void AfterChildren(SqlIntervalExpr node, TContext ctx)
			{
				owner.AfterChildrenIntervalExpr(node, ctx);
			}
			protected override void EnterNode(SqlIntervalExpr node, TContext ctx)
			{
				owner.EnterNodeIntervalExpr(node, ctx);
			}
			protected override void ExitNode(SqlIntervalExpr node, TContext ctx)
			{
				owner.ExitNodeIntervalExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlIsTrueFalsePredicate, passing each hook's node and context unmodified to
		/// the IsTrueFalsePredicate handlers on the owner.
		/// </summary>
		private class IsTrueFalsePredicateDelegate
			: AstDelegate<SqlIsTrueFalsePredicate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public IsTrueFalsePredicateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlIsTrueFalsePredicate node, TContext ctx)
			{
				owner.VisitIsTrueFalsePredicate(node, ctx);
			}
			protected override void BeforeChildren(SqlIsTrueFalsePredicate node, TContext ctx)
			{
				owner.BeforeChildrenIsTrueFalsePredicate(node, ctx);
			}
			protected override void AfterChildren(SqlIsTrueFalsePredicate node, TContext ctx)
			{
				owner.AfterChildrenIsTrueFalsePredicate(node, ctx);
			}
			protected override void EnterNode(SqlIsTrueFalsePredicate node, TContext ctx)
			{
				owner.EnterNodeIsTrueFalsePredicate(node, ctx);
			}
			protected override void ExitNode(SqlIsTrueFalsePredicate node, TContext ctx)
			{
				owner.ExitNodeIsTrueFalsePredicate(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlMemberAccessExpr; it declares no per-node state of its own, so one
		/// instance can relay hooks for any number of member access nodes.
		/// </summary>
		private class MemberAccessExprDelegate
			: AstDelegate<SqlMemberAccessExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public MemberAccessExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlMemberAccessExpr node, TContext ctx)
			{
				owner.VisitMemberAccessExpr(node, ctx);
			}
			protected override void BeforeChildren(SqlMemberAccessExpr node, TContext ctx)
			{
				owner.BeforeChildrenMemberAccessExpr(node, ctx);
			}
			protected override void AfterChildren(SqlMemberAccessExpr node, TContext ctx)
			{
				owner.AfterChildrenMemberAccessExpr(node, ctx);
			}
			protected override void EnterNode(SqlMemberAccessExpr node, TContext ctx)
			{
				owner.EnterNodeMemberAccessExpr(node, ctx);
			}
			protected override void ExitNode(SqlMemberAccessExpr node, TContext ctx)
			{
				owner.ExitNodeMemberAccessExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlMultiSetExpression, whose five one-line relays end with ExitNode
		/// forwarded to ExitNodeMultiSetExpression.
		/// </summary>
		private class MultiSetExpressionDelegate
			: AstDelegate<SqlMultiSetExpression, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public MultiSetExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlMultiSetExpression node, TContext ctx)
			{
				owner.VisitMultiSetExpression(node, ctx);
			}
			protected override void BeforeChildren(SqlMultiSetExpression node, TContext ctx)
			{
				owner.BeforeChildrenMultiSetExpression(node, ctx);
			}
			protected override void AfterChildren(SqlMultiSetExpression node, TContext ctx)
			{
				owner.AfterChildrenMultiSetExpression(node, ctx);
			}
			protected override void EnterNode(SqlMultiSetExpression node, TContext ctx)
			{
				owner.EnterNodeMultiSetExpression(node, ctx);
			}
			protected override void ExitNode(SqlMultiSetExpression node, TContext ctx)
			{
				owner.ExitNodeMultiSetExpression(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for SqlNameReplacementExpr, the last five-hook adapter in this file, built with
		/// the same owner-plus-request constructor as the others.
		/// </summary>
		private class NameReplacementExprDelegate
			: AstDelegate<SqlNameReplacementExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public NameReplacementExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(SqlNameReplacementExpr node, TContext ctx)
			{
				owner.VisitNameReplacementExpr(node, ctx);
			}
			protected override void BeforeChildren(SqlNameReplacementExpr node, TContext ctx)
			{
				owner.BeforeChildrenNameReplacementExpr(node, ctx);
			}
			protected override void AfterChildren(SqlNameReplacementExpr node, TContext ctx)
			{
				owner.AfterChildrenNameReplacementExpr(node, ctx);
			}
			protected override void EnterNode(SqlNameReplacementExpr node, TContext ctx)
			{
				owner.EnterNodeNameReplacementExpr(node, ctx);
			}
			protected override void ExitNode(SqlNameReplacementExpr node, TContext ctx)
			{
				owner.ExitNodeNameReplacementExpr(node, ctx);
			}
		}
		private partial class NewExprDelegate
			: AstDelegate<SqlNewExpr, TContext>
		{
			/// <summary>
			/// Provider reference for the SqlNewExpr adapter, which is declared partial; in this
			/// declaration it relays Visit and BeforeChildren in the same way as the other
			/// adapters.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Same constructor shape as the other adapters: the request goes to the base first,
			/// then the provider is stored for later relays.
			/// </summary>
			public NewExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Relays Visit for a SqlNewExpr to VisitNewExpr with the same node and context.
			/// </summary>
			protected override void Visit(SqlNewExpr node, TContext ctx)
			{
				owner.VisitNewExpr(node, ctx);
			}
			/// <summary>
			/// Relays BeforeChildren to BeforeChildrenNewExpr; as in the other adapters, nothing is
			/// checked or changed before the call.
			/// </summary>
			protected override void BeforeChildren(SqlNewExpr node, TContext ctx)
			{
				owner.BeforeChildrenNewExpr(node, ctx);
			}
		}
    }
}
