/*
 * Routes visitor callbacks for a set of AST node types back to the enclosing generic provider.
 * Each nested class is an AstDelegate bound to one node type. Its constructor keeps a reference to
 * the provider and hands the VisitorRequest to the base class. Each overridden hook passes the
 * node and the context object unchanged to a provider method named after the hook plus the node
 * type. The delegates hold no state besides that reference, so anything that must persist between
 * hooks, or across nodes, has to live in the TContext value or in the provider.
 * CursorWithReturnDelegate overrides only the enter and exit hooks, and ExponentiateDelegate
 * declares only its owner field and constructor.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class CursorWithReturnDelegate : AstDelegate<TdCursorWithReturn, TContext>
		{
			/// <summary>
			/// Sends the enter hook for a TdCursorWithReturn node to the provider's
			/// EnterNodeCursorWithReturn, with node and ctx passed through untouched. There is no
			/// catch here, so an exception thrown by the provider method reaches whatever invoked
			/// this hook.
			/// </summary>
			protected override void EnterNode(TdCursorWithReturn node, TContext ctx)
			{
				// The owner reference used here is the same provider that receives the exit call
				// below, so both hooks for one node reach one provider instance.
				owner.EnterNodeCursorWithReturn(node, ctx);
			}

			/// <summary>
			/// Pairs with the enter hook: the same node and context go to ExitNodeCursorWithReturn,
			/// so work the provider began at entry can be finished against the same ctx.
			/// </summary>
			protected override void ExitNode(TdCursorWithReturn node, TContext ctx)
			{
				owner.ExitNodeCursorWithReturn(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdDateCastCurlyBraces nodes. The generic argument fixes which node type the
		/// base AstDelegate hands to these overrides. Each override calls the provider method whose
		/// name joins the hook name with DateCastCurlyBraces.
		/// </summary>
		private class DateCastCurlyBracesDelegate : AstDelegate<TdDateCastCurlyBraces, TContext>
		{
			/// <summary>
			/// The provider that receives every forwarded call. It is readonly, so it cannot change
			/// after construction. No hook checks it, so a null owner makes the first forwarded
			/// call throw NullReferenceException.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the provider and passes the VisitorRequest to the AstDelegate base
			/// constructor. Nothing else is set up, so any behaviour beyond forwarding comes from
			/// the base class and the request.
			/// </summary>
			public DateCastCurlyBracesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Each of the five overrides is a single call. To change how these nodes are handled,
			/// override the provider's DateCastCurlyBraces methods rather than editing this class.
			/// </summary>
			protected override void Visit(TdDateCastCurlyBraces node, TContext ctx)
			{
				owner.VisitDateCastCurlyBraces(node, ctx);
			}

			/// <summary>
			/// The hook name is mirrored exactly in the target method,
			/// BeforeChildrenDateCastCurlyBraces. Keep that correspondence so each base hook
			/// reaches the matching provider method.
			/// </summary>
			protected override void BeforeChildren(TdDateCastCurlyBraces node, TContext ctx)
			{
				owner.BeforeChildrenDateCastCurlyBraces(node, ctx);
			}

			protected override void AfterChildren(TdDateCastCurlyBraces node, TContext ctx)
			{
				owner.AfterChildrenDateCastCurlyBraces(node, ctx);
			}

			protected override void EnterNode(TdDateCastCurlyBraces node, TContext ctx)
			{
				owner.EnterNodeDateCastCurlyBraces(node, ctx);
			}

			protected override void ExitNode(TdDateCastCurlyBraces node, TContext ctx)
			{
				owner.ExitNodeDateCastCurlyBraces(node, ctx);
			}
		}

		/// <summary>
		/// The same five-hook forwarding, for TdDateExpression. The pairing with provider methods
		/// such as VisitDateExpression is by name in a direct call. Renaming one of those methods
		/// means renaming the call here too.
		/// </summary>
		private class DateExpressionDelegate : AstDelegate<TdDateExpression, TContext>
		{
			/// <summary>
			/// Same role as every other owner field in this file: the only link from this delegate
			/// back to the provider.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			public DateExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDateExpression node, TContext ctx)
			{
				owner.VisitDateExpression(node, ctx);
			}

			protected override void BeforeChildren(TdDateExpression node, TContext ctx)
			{
				owner.BeforeChildrenDateExpression(node, ctx);
			}

			protected override void AfterChildren(TdDateExpression node, TContext ctx)
			{
				owner.AfterChildrenDateExpression(node, ctx);
			}

			protected override void EnterNode(TdDateExpression node, TContext ctx)
			{
				owner.EnterNodeDateExpression(node, ctx);
			}

			protected override void ExitNode(TdDateExpression node, TContext ctx)
			{
				owner.ExitNodeDateExpression(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdDeferredByName. It has no field besides owner, so two hooks on the same
		/// node can share information only through ctx or through the provider.
		/// </summary>
		private class DeferredByNameDelegate : AstDelegate<TdDeferredByName, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DeferredByNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the node as the concrete TdDeferredByName type, so the provider method
			/// receives it already typed and needs no cast.
			/// </summary>
			protected override void Visit(TdDeferredByName node, TContext ctx)
			{
				owner.VisitDeferredByName(node, ctx);
			}

			protected override void BeforeChildren(TdDeferredByName node, TContext ctx)
			{
				owner.BeforeChildrenDeferredByName(node, ctx);
			}

			protected override void AfterChildren(TdDeferredByName node, TContext ctx)
			{
				owner.AfterChildrenDeferredByName(node, ctx);
			}

			protected override void EnterNode(TdDeferredByName node, TContext ctx)
			{
				owner.EnterNodeDeferredByName(node, ctx);
			}

			protected override void ExitNode(TdDeferredByName node, TContext ctx)
			{
				owner.ExitNodeDeferredByName(node, ctx);
			}
		}

		/// <summary>
		/// Routes TdDelete hooks to the provider's Delete methods. The context is typed as
		/// TContext, the provider's own type parameter, so whatever context type a concrete
		/// provider picks flows from the base hooks into these methods unchanged.
		/// </summary>
		private class DeleteDelegate : AstDelegate<TdDelete, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DeleteDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Returns nothing and inspects nothing, so the outcome of visiting a TdDelete node
			/// depends entirely on VisitDelete in the provider.
			/// </summary>
			protected override void Visit(TdDelete node, TContext ctx)
			{
				owner.VisitDelete(node, ctx);
			}

			protected override void BeforeChildren(TdDelete node, TContext ctx)
			{
				owner.BeforeChildrenDelete(node, ctx);
			}

			protected override void AfterChildren(TdDelete node, TContext ctx)
			{
				owner.AfterChildrenDelete(node, ctx);
			}

			protected override void EnterNode(TdDelete node, TContext ctx)
			{
				owner.EnterNodeDelete(node, ctx);
			}

			protected override void ExitNode(TdDelete node, TContext ctx)
			{
				owner.ExitNodeDelete(node, ctx);
			}
		}

		/// <summary>
		/// Forwarder for TdDerivedPeriodColumn. Each of its five overrides maps one-to-one to a
		/// provider method ending in DerivedPeriodColumn, in the same order as the other adapters.
		/// </summary>
		private class DerivedPeriodColumnDelegate : AstDelegate<TdDerivedPeriodColumn, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DerivedPeriodColumnDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDerivedPeriodColumn node, TContext ctx)
			{
				owner.VisitDerivedPeriodColumn(node, ctx);
			}

			protected override void BeforeChildren(TdDerivedPeriodColumn node, TContext ctx)
			{
				owner.BeforeChildrenDerivedPeriodColumn(node, ctx);
			}

			protected override void AfterChildren(TdDerivedPeriodColumn node, TContext ctx)
			{
				owner.AfterChildrenDerivedPeriodColumn(node, ctx);
			}

			protected override void EnterNode(TdDerivedPeriodColumn node, TContext ctx)
			{
				owner.EnterNodeDerivedPeriodColumn(node, ctx);
			}

			protected override void ExitNode(TdDerivedPeriodColumn node, TContext ctx)
			{
				owner.ExitNodeDerivedPeriodColumn(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdDropConstraint. It is one of several Drop adapters that differ only in
		/// node type and target method names. A new node type would follow the same template: a
		/// field, a constructor and five forwards.
		/// </summary>
		private class DropConstraintDelegate : AstDelegate<TdDropConstraint, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropConstraint node, TContext ctx)
			{
				owner.VisitDropConstraint(node, ctx);
			}

			protected override void BeforeChildren(TdDropConstraint node, TContext ctx)
			{
				owner.BeforeChildrenDropConstraint(node, ctx);
			}

			protected override void AfterChildren(TdDropConstraint node, TContext ctx)
			{
				owner.AfterChildrenDropConstraint(node, ctx);
			}

			protected override void EnterNode(TdDropConstraint node, TContext ctx)
			{
				owner.EnterNodeDropConstraint(node, ctx);
			}

			protected override void ExitNode(TdDropConstraint node, TContext ctx)
			{
				owner.ExitNodeDropConstraint(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdDropErrorTable hooks to the provider. The class is private, so only the
		/// enclosing provider can create it and supply the owner and request it needs.
		/// </summary>
		private class DropErrorTableDelegate : AstDelegate<TdDropErrorTable, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropErrorTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropErrorTable node, TContext ctx)
			{
				owner.VisitDropErrorTable(node, ctx);
			}

			protected override void BeforeChildren(TdDropErrorTable node, TContext ctx)
			{
				owner.BeforeChildrenDropErrorTable(node, ctx);
			}

			protected override void AfterChildren(TdDropErrorTable node, TContext ctx)
			{
				owner.AfterChildrenDropErrorTable(node, ctx);
			}

			protected override void EnterNode(TdDropErrorTable node, TContext ctx)
			{
				owner.EnterNodeDropErrorTable(node, ctx);
			}

			protected override void ExitNode(TdDropErrorTable node, TContext ctx)
			{
				owner.ExitNodeDropErrorTable(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdDropHashIndex. Like its neighbours it relies on the base class to decide
		/// when each hook runs, and this class affects only where the call goes.
		/// </summary>
		private class DropHashIndexDelegate : AstDelegate<TdDropHashIndex, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropHashIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropHashIndex node, TContext ctx)
			{
				owner.VisitDropHashIndex(node, ctx);
			}

			protected override void BeforeChildren(TdDropHashIndex node, TContext ctx)
			{
				owner.BeforeChildrenDropHashIndex(node, ctx);
			}

			protected override void AfterChildren(TdDropHashIndex node, TContext ctx)
			{
				owner.AfterChildrenDropHashIndex(node, ctx);
			}

			protected override void EnterNode(TdDropHashIndex node, TContext ctx)
			{
				owner.EnterNodeDropHashIndex(node, ctx);
			}

			protected override void ExitNode(TdDropHashIndex node, TContext ctx)
			{
				owner.ExitNodeDropHashIndex(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the five hooks for TdDropIndex. Because TdDropHashIndex and TdDropJoinIndex
		/// have their own adapters, each of those node types reaches its own provider methods
		/// rather than the DropIndex ones.
		/// </summary>
		private class DropIndexDelegate : AstDelegate<TdDropIndex, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropIndex node, TContext ctx)
			{
				owner.VisitDropIndex(node, ctx);
			}

			protected override void BeforeChildren(TdDropIndex node, TContext ctx)
			{
				owner.BeforeChildrenDropIndex(node, ctx);
			}

			protected override void AfterChildren(TdDropIndex node, TContext ctx)
			{
				owner.AfterChildrenDropIndex(node, ctx);
			}

			protected override void EnterNode(TdDropIndex node, TContext ctx)
			{
				owner.EnterNodeDropIndex(node, ctx);
			}

			protected override void ExitNode(TdDropIndex node, TContext ctx)
			{
				owner.ExitNodeDropIndex(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdDropJoinIndex. Each override passes its arguments in the same order, node
		/// then ctx, matching the parameter order of the provider methods it calls.
		/// </summary>
		private class DropJoinIndexDelegate : AstDelegate<TdDropJoinIndex, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropJoinIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropJoinIndex node, TContext ctx)
			{
				owner.VisitDropJoinIndex(node, ctx);
			}

			protected override void BeforeChildren(TdDropJoinIndex node, TContext ctx)
			{
				owner.BeforeChildrenDropJoinIndex(node, ctx);
			}

			protected override void AfterChildren(TdDropJoinIndex node, TContext ctx)
			{
				owner.AfterChildrenDropJoinIndex(node, ctx);
			}

			protected override void EnterNode(TdDropJoinIndex node, TContext ctx)
			{
				owner.EnterNodeDropJoinIndex(node, ctx);
			}

			protected override void ExitNode(TdDropJoinIndex node, TContext ctx)
			{
				owner.ExitNodeDropJoinIndex(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdDropMacro hooks to the matching provider methods. It takes no decision of its
		/// own, so every node of this type gets identical forwarding.
		/// </summary>
		private class DropMacroDelegate : AstDelegate<TdDropMacro, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropMacroDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropMacro node, TContext ctx)
			{
				owner.VisitDropMacro(node, ctx);
			}

			protected override void BeforeChildren(TdDropMacro node, TContext ctx)
			{
				owner.BeforeChildrenDropMacro(node, ctx);
			}

			protected override void AfterChildren(TdDropMacro node, TContext ctx)
			{
				owner.AfterChildrenDropMacro(node, ctx);
			}

			protected override void EnterNode(TdDropMacro node, TContext ctx)
			{
				owner.EnterNodeDropMacro(node, ctx);
			}

			protected override void ExitNode(TdDropMacro node, TContext ctx)
			{
				owner.ExitNodeDropMacro(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdDropMap. The constructor signature matches the other adapters, so the
		/// provider can build all of them the same way from itself and a VisitorRequest.
		/// </summary>
		private class DropMapDelegate : AstDelegate<TdDropMap, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropMapDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropMap node, TContext ctx)
			{
				owner.VisitDropMap(node, ctx);
			}

			protected override void BeforeChildren(TdDropMap node, TContext ctx)
			{
				owner.BeforeChildrenDropMap(node, ctx);
			}

			protected override void AfterChildren(TdDropMap node, TContext ctx)
			{
				owner.AfterChildrenDropMap(node, ctx);
			}

			protected override void EnterNode(TdDropMap node, TContext ctx)
			{
				owner.EnterNodeDropMap(node, ctx);
			}

			protected override void ExitNode(TdDropMap node, TContext ctx)
			{
				owner.ExitNodeDropMap(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdDropTable hooks. Since ctx is passed by value of its type, a struct TContext
		/// would reach the provider as a copy, while a class instance is shared with the caller;
		/// this follows from C# parameter passing.
		/// </summary>
		private class DropTableDelegate : AstDelegate<TdDropTable, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropTable node, TContext ctx)
			{
				owner.VisitDropTable(node, ctx);
			}

			protected override void BeforeChildren(TdDropTable node, TContext ctx)
			{
				owner.BeforeChildrenDropTable(node, ctx);
			}

			protected override void AfterChildren(TdDropTable node, TContext ctx)
			{
				owner.AfterChildrenDropTable(node, ctx);
			}

			protected override void EnterNode(TdDropTable node, TContext ctx)
			{
				owner.EnterNodeDropTable(node, ctx);
			}

			protected override void ExitNode(TdDropTable node, TContext ctx)
			{
				owner.ExitNodeDropTable(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdDropZone that forwards all five hooks to the provider's DropZone methods
		/// without changing the arguments.
		/// </summary>
		private class DropZoneDelegate : AstDelegate<TdDropZone, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public DropZoneDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropZone node, TContext ctx)
			{
				owner.VisitDropZone(node, ctx);
			}

			protected override void BeforeChildren(TdDropZone node, TContext ctx)
			{
				owner.BeforeChildrenDropZone(node, ctx);
			}

			protected override void AfterChildren(TdDropZone node, TContext ctx)
			{
				owner.AfterChildrenDropZone(node, ctx);
			}

			protected override void EnterNode(TdDropZone node, TContext ctx)
			{
				owner.EnterNodeDropZone(node, ctx);
			}

			protected override void ExitNode(TdDropZone node, TContext ctx)
			{
				owner.ExitNodeDropZone(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdEachRangeSize hooks. As elsewhere, the override keyword means these calls
		/// replace the base AstDelegate hook bodies for this node type.
		/// </summary>
		private class EachRangeSizeDelegate : AstDelegate<TdEachRangeSize, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EachRangeSizeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEachRangeSize node, TContext ctx)
			{
				owner.VisitEachRangeSize(node, ctx);
			}

			protected override void BeforeChildren(TdEachRangeSize node, TContext ctx)
			{
				owner.BeforeChildrenEachRangeSize(node, ctx);
			}

			protected override void AfterChildren(TdEachRangeSize node, TContext ctx)
			{
				owner.AfterChildrenEachRangeSize(node, ctx);
			}

			protected override void EnterNode(TdEachRangeSize node, TContext ctx)
			{
				owner.EnterNodeEachRangeSize(node, ctx);
			}

			protected override void ExitNode(TdEachRangeSize node, TContext ctx)
			{
				owner.ExitNodeEachRangeSize(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdEcho. The five provider methods it reaches carry the Echo suffix, so a
		/// provider that handles these nodes overrides or implements those methods.
		/// </summary>
		private class EchoDelegate : AstDelegate<TdEcho, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EchoDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEcho node, TContext ctx)
			{
				owner.VisitEcho(node, ctx);
			}

			protected override void BeforeChildren(TdEcho node, TContext ctx)
			{
				owner.BeforeChildrenEcho(node, ctx);
			}

			protected override void AfterChildren(TdEcho node, TContext ctx)
			{
				owner.AfterChildrenEcho(node, ctx);
			}

			protected override void EnterNode(TdEcho node, TContext ctx)
			{
				owner.EnterNodeEcho(node, ctx);
			}

			protected override void ExitNode(TdEcho node, TContext ctx)
			{
				owner.ExitNodeEcho(node, ctx);
			}
		}

		/// <summary>
		/// Forwards hooks for TdEmptyExpr just as for any other node; this class has no special
		/// case for it, so every hook still reaches the provider.
		/// </summary>
		private class EmptyExprDelegate : AstDelegate<TdEmptyExpr, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EmptyExprDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEmptyExpr node, TContext ctx)
			{
				owner.VisitEmptyExpr(node, ctx);
			}

			protected override void BeforeChildren(TdEmptyExpr node, TContext ctx)
			{
				owner.BeforeChildrenEmptyExpr(node, ctx);
			}

			protected override void AfterChildren(TdEmptyExpr node, TContext ctx)
			{
				owner.AfterChildrenEmptyExpr(node, ctx);
			}

			protected override void EnterNode(TdEmptyExpr node, TContext ctx)
			{
				owner.EnterNodeEmptyExpr(node, ctx);
			}

			protected override void ExitNode(TdEmptyExpr node, TContext ctx)
			{
				owner.ExitNodeEmptyExpr(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdEncodingXml. It has the same owner field and constructor shape as its
		/// siblings and forwards to the EncodingXml methods.
		/// </summary>
		private class EncodingXmlDelegate : AstDelegate<TdEncodingXml, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EncodingXmlDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEncodingXml node, TContext ctx)
			{
				owner.VisitEncodingXml(node, ctx);
			}

			protected override void BeforeChildren(TdEncodingXml node, TContext ctx)
			{
				owner.BeforeChildrenEncodingXml(node, ctx);
			}

			protected override void AfterChildren(TdEncodingXml node, TContext ctx)
			{
				owner.AfterChildrenEncodingXml(node, ctx);
			}

			protected override void EnterNode(TdEncodingXml node, TContext ctx)
			{
				owner.EnterNodeEncodingXml(node, ctx);
			}

			protected override void ExitNode(TdEncodingXml node, TContext ctx)
			{
				owner.ExitNodeEncodingXml(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdEndFunction hooks. The separate adapters for TdEndIsUntilChangedFunction and
		/// TdEndIsUntilClosedFunction below send those node types to their own provider methods,
		/// not to these.
		/// </summary>
		private class EndFunctionDelegate : AstDelegate<TdEndFunction, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EndFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEndFunction node, TContext ctx)
			{
				owner.VisitEndFunction(node, ctx);
			}

			protected override void BeforeChildren(TdEndFunction node, TContext ctx)
			{
				owner.BeforeChildrenEndFunction(node, ctx);
			}

			protected override void AfterChildren(TdEndFunction node, TContext ctx)
			{
				owner.AfterChildrenEndFunction(node, ctx);
			}

			protected override void EnterNode(TdEndFunction node, TContext ctx)
			{
				owner.EnterNodeEndFunction(node, ctx);
			}

			protected override void ExitNode(TdEndFunction node, TContext ctx)
			{
				owner.ExitNodeEndFunction(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdEndIsUntilChangedFunction, forwarding each hook to the provider method
		/// with the EndIsUntilChangedFunction suffix.
		/// </summary>
		private class EndIsUntilChangedFunctionDelegate : AstDelegate<TdEndIsUntilChangedFunction, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EndIsUntilChangedFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEndIsUntilChangedFunction node, TContext ctx)
			{
				owner.VisitEndIsUntilChangedFunction(node, ctx);
			}

			protected override void BeforeChildren(TdEndIsUntilChangedFunction node, TContext ctx)
			{
				owner.BeforeChildrenEndIsUntilChangedFunction(node, ctx);
			}

			protected override void AfterChildren(TdEndIsUntilChangedFunction node, TContext ctx)
			{
				owner.AfterChildrenEndIsUntilChangedFunction(node, ctx);
			}

			protected override void EnterNode(TdEndIsUntilChangedFunction node, TContext ctx)
			{
				owner.EnterNodeEndIsUntilChangedFunction(node, ctx);
			}

			protected override void ExitNode(TdEndIsUntilChangedFunction node, TContext ctx)
			{
				owner.ExitNodeEndIsUntilChangedFunction(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdEndIsUntilClosedFunction. Its method names differ from the one above only
		/// in Closed versus Changed, so take care that each call keeps the matching suffix.
		/// </summary>
		private class EndIsUntilClosedFunctionDelegate : AstDelegate<TdEndIsUntilClosedFunction, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public EndIsUntilClosedFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdEndIsUntilClosedFunction node, TContext ctx)
			{
				owner.VisitEndIsUntilClosedFunction(node, ctx);
			}

			protected override void BeforeChildren(TdEndIsUntilClosedFunction node, TContext ctx)
			{
				owner.BeforeChildrenEndIsUntilClosedFunction(node, ctx);
			}

			protected override void AfterChildren(TdEndIsUntilClosedFunction node, TContext ctx)
			{
				owner.AfterChildrenEndIsUntilClosedFunction(node, ctx);
			}

			protected override void EnterNode(TdEndIsUntilClosedFunction node, TContext ctx)
			{
				owner.EnterNodeEndIsUntilClosedFunction(node, ctx);
			}

			protected override void ExitNode(TdEndIsUntilClosedFunction node, TContext ctx)
			{
				owner.ExitNodeEndIsUntilClosedFunction(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdET hooks to VisitET, BeforeChildrenET, AfterChildrenET, EnterNodeET and
		/// ExitNodeET on the provider, with the same field and constructor shape as the other
		/// adapters.
		/// </summary>
		private class ETDelegate : AstDelegate<TdET, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ETDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdET node, TContext ctx)
			{
				owner.VisitET(node, ctx);
			}

			protected override void BeforeChildren(TdET node, TContext ctx)
			{
				owner.BeforeChildrenET(node, ctx);
			}

			protected override void AfterChildren(TdET node, TContext ctx)
			{
				owner.AfterChildrenET(node, ctx);
			}

			protected override void EnterNode(TdET node, TContext ctx)
			{
				owner.EnterNodeET(node, ctx);
			}

			protected override void ExitNode(TdET node, TContext ctx)
			{
				owner.ExitNodeET(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdExcludeKeyword that forwards all five hooks unchanged to the
		/// ExcludeKeyword methods of the provider.
		/// </summary>
		private class ExcludeKeywordDelegate : AstDelegate<TdExcludeKeyword, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExcludeKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExcludeKeyword node, TContext ctx)
			{
				owner.VisitExcludeKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdExcludeKeyword node, TContext ctx)
			{
				owner.BeforeChildrenExcludeKeyword(node, ctx);
			}

			protected override void AfterChildren(TdExcludeKeyword node, TContext ctx)
			{
				owner.AfterChildrenExcludeKeyword(node, ctx);
			}

			protected override void EnterNode(TdExcludeKeyword node, TContext ctx)
			{
				owner.EnterNodeExcludeKeyword(node, ctx);
			}

			protected override void ExitNode(TdExcludeKeyword node, TContext ctx)
			{
				owner.ExitNodeExcludeKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdExpandInterval hooks. TdExpandIntervalAnchor and TdExpandIntervalLiteral have
		/// their own adapters, so each of the three types reaches its own provider methods.
		/// </summary>
		private class ExpandIntervalDelegate : AstDelegate<TdExpandInterval, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExpandIntervalDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExpandInterval node, TContext ctx)
			{
				owner.VisitExpandInterval(node, ctx);
			}

			protected override void BeforeChildren(TdExpandInterval node, TContext ctx)
			{
				owner.BeforeChildrenExpandInterval(node, ctx);
			}

			protected override void AfterChildren(TdExpandInterval node, TContext ctx)
			{
				owner.AfterChildrenExpandInterval(node, ctx);
			}

			protected override void EnterNode(TdExpandInterval node, TContext ctx)
			{
				owner.EnterNodeExpandInterval(node, ctx);
			}

			protected override void ExitNode(TdExpandInterval node, TContext ctx)
			{
				owner.ExitNodeExpandInterval(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdExpandIntervalAnchor, routing each hook to the provider method ending in
		/// ExpandIntervalAnchor.
		/// </summary>
		private class ExpandIntervalAnchorDelegate : AstDelegate<TdExpandIntervalAnchor, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExpandIntervalAnchorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExpandIntervalAnchor node, TContext ctx)
			{
				owner.VisitExpandIntervalAnchor(node, ctx);
			}

			protected override void BeforeChildren(TdExpandIntervalAnchor node, TContext ctx)
			{
				owner.BeforeChildrenExpandIntervalAnchor(node, ctx);
			}

			protected override void AfterChildren(TdExpandIntervalAnchor node, TContext ctx)
			{
				owner.AfterChildrenExpandIntervalAnchor(node, ctx);
			}

			protected override void EnterNode(TdExpandIntervalAnchor node, TContext ctx)
			{
				owner.EnterNodeExpandIntervalAnchor(node, ctx);
			}

			protected override void ExitNode(TdExpandIntervalAnchor node, TContext ctx)
			{
				owner.ExitNodeExpandIntervalAnchor(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdExpandIntervalLiteral, routing each hook to the provider method ending in
		/// ExpandIntervalLiteral.
		/// </summary>
		private class ExpandIntervalLiteralDelegate : AstDelegate<TdExpandIntervalLiteral, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExpandIntervalLiteralDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExpandIntervalLiteral node, TContext ctx)
			{
				owner.VisitExpandIntervalLiteral(node, ctx);
			}

			protected override void BeforeChildren(TdExpandIntervalLiteral node, TContext ctx)
			{
				owner.BeforeChildrenExpandIntervalLiteral(node, ctx);
			}

			protected override void AfterChildren(TdExpandIntervalLiteral node, TContext ctx)
			{
				owner.AfterChildrenExpandIntervalLiteral(node, ctx);
			}

			protected override void EnterNode(TdExpandIntervalLiteral node, TContext ctx)
			{
				owner.EnterNodeExpandIntervalLiteral(node, ctx);
			}

			protected override void ExitNode(TdExpandIntervalLiteral node, TContext ctx)
			{
				owner.ExitNodeExpandIntervalLiteral(node, ctx);
			}
		}

		/// <summary>
		/// Forwards TdExpandOn hooks. Apart from the node type and method suffix, it is identical
		/// to the other adapters.
		/// </summary>
		private class ExpandOnDelegate : AstDelegate<TdExpandOn, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExpandOnDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExpandOn node, TContext ctx)
			{
				owner.VisitExpandOn(node, ctx);
			}

			protected override void BeforeChildren(TdExpandOn node, TContext ctx)
			{
				owner.BeforeChildrenExpandOn(node, ctx);
			}

			protected override void AfterChildren(TdExpandOn node, TContext ctx)
			{
				owner.AfterChildrenExpandOn(node, ctx);
			}

			protected override void EnterNode(TdExpandOn node, TContext ctx)
			{
				owner.EnterNodeExpandOn(node, ctx);
			}

			protected override void ExitNode(TdExpandOn node, TContext ctx)
			{
				owner.ExitNodeExpandOn(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for TdExplainClause. Its ExitNode override is the last forward in this run of
		/// complete adapters and has the same shape as the rest.
		/// </summary>
		private class ExplainClauseDelegate : AstDelegate<TdExplainClause, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExplainClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExplainClause node, TContext ctx)
			{
				owner.VisitExplainClause(node, ctx);
			}

			protected override void BeforeChildren(TdExplainClause node, TContext ctx)
			{
				owner.BeforeChildrenExplainClause(node, ctx);
			}

			protected override void AfterChildren(TdExplainClause node, TContext ctx)
			{
				owner.AfterChildrenExplainClause(node, ctx);
			}

			protected override void EnterNode(TdExplainClause node, TContext ctx)
			{
				owner.EnterNodeExplainClause(node, ctx);
			}

			protected override void ExitNode(TdExplainClause node, TContext ctx)
			{
				owner.ExitNodeExplainClause(node, ctx);
			}
		}

		private partial class ExponentiateDelegate : AstDelegate<TdExponentiate, TContext>
		{
			/// <summary>
			/// The provider that hook overrides for TdExponentiate would call. It is readonly and
			/// set only by the constructor below.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the provider and passes the VisitorRequest to the base class. No hook
			/// override for TdExponentiate appears alongside it, so only construction is defined at
			/// this point.
			/// </summary>
			public ExponentiateDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
		}
	}
}
