/*
 * Adds visitor hooks for a group of Hv node types to HvDelegateProvider, five per type: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Every hook is virtual, and by default it
 * hands the node to the hook of the same phase for a more general node kind, such as view
 * specification, atom, compound or expression. A subclass that overrides only the general hook
 * therefore still sees these nodes. The DelegateRequest attribute tags each hook with its
 * VisitorRequest phase and a pair of numbers, and all five hooks of one node type share that pair.
 * The hooks keep no state of their own, so anything a visit needs travels in the TContext
 * argument, which is passed along unchanged.
 */
using System.Collections.Immutable;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using AST = Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	[DelegateProviderRoot(1, 115)]
	public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// HvViewTableProperties reuses the view specification hooks, so by default a view's table
		/// properties are handled exactly like a view specification. Overriding one of these five
		/// hooks replaces that handling for that phase only, unless the override also calls base.
		/// </summary>
		[DelegateRequest(1, 98, VisitorRequest.Visit)]
		protected virtual void VisitViewTableProperties(AST.HvViewTableProperties node, TContext ctx)
		{
			// No cast is used here, so the compiler binds to whichever VisitViewSpecification
			// overload best fits the node's static type.
			this.VisitViewSpecification(node, ctx);
		}
	
		/// <summary>
		/// The BeforeChildren and AfterChildren hooks follow the same forwarding as Visit, phase
		/// for phase, so the order in which the phases fire is left to the caller.
		/// </summary>
		[DelegateRequest(1, 98, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenViewTableProperties(AST.HvViewTableProperties node, TContext ctx)
		{
			this.BeforeChildrenViewSpecification(node, ctx);
		}
	
		[DelegateRequest(1, 98, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenViewTableProperties(AST.HvViewTableProperties node, TContext ctx)
		{
			this.AfterChildrenViewSpecification(node, ctx);
		}
	
		[DelegateRequest(1, 98, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeViewTableProperties(AST.HvViewTableProperties node, TContext ctx)
		{
			this.EnterNodeViewSpecification(node, ctx);
		}
		
		[DelegateRequest(1, 98, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeViewTableProperties(AST.HvViewTableProperties node, TContext ctx)
		{
			this.ExitNodeViewSpecification(node, ctx);
		}

		/// <summary>
		/// HvAtom hooks hand off to the SqlAtom overloads of the same name. The explicit SqlAtom
		/// cast makes that happen: without it, overload resolution would pick this HvAtom overload
		/// again, and the hook would call itself until the stack overflows.
		/// </summary>
		[DelegateRequest(1, 115, VisitorRequest.Visit)]
		protected virtual void VisitAtom(AST.HvAtom node, TContext ctx)
		{
			this.VisitAtom((SqlAtom)node, ctx);
		}
	
		[DelegateRequest(1, 115, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAtom(AST.HvAtom node, TContext ctx)
		{
			// This needs the same cast as VisitAtom, and so does every other HvAtom phase, for the
			// same reason.
			this.BeforeChildrenAtom((SqlAtom)node, ctx);
		}
	
		[DelegateRequest(1, 115, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAtom(AST.HvAtom node, TContext ctx)
		{
			this.AfterChildrenAtom((SqlAtom)node, ctx);
		}
	
		[DelegateRequest(1, 115, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAtom(AST.HvAtom node, TContext ctx)
		{
			this.EnterNodeAtom((SqlAtom)node, ctx);
		}
		
		[DelegateRequest(1, 115, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAtom(AST.HvAtom node, TContext ctx)
		{
			this.ExitNodeAtom((SqlAtom)node, ctx);
		}

		/// <summary>
		/// HvEnableOrDisable forwards to the Compound hooks with no cast, so the compiler binds to
		/// the most specific Compound overload that the node's type converts to. If that is the
		/// HvCompound overload, the call goes on from there to SqlCompound, a chain of two hops,
		/// and an override of the HvCompound hook changes how this node is handled too.
		/// </summary>
		[DelegateRequest(1, 116, VisitorRequest.Visit)]
		protected virtual void VisitEnableOrDisable(AST.HvEnableOrDisable node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 116, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEnableOrDisable(AST.HvEnableOrDisable node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 116, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEnableOrDisable(AST.HvEnableOrDisable node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 116, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEnableOrDisable(AST.HvEnableOrDisable node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 116, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEnableOrDisable(AST.HvEnableOrDisable node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// HvStoredOption defaults to the Compound hooks, like the other option and statement nodes
		/// below. Overriding VisitStoredOption alone leaves its other four phases on that default
		/// path.
		/// </summary>
		[DelegateRequest(1, 117, VisitorRequest.Visit)]
		protected virtual void VisitStoredOption(AST.HvStoredOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 117, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStoredOption(AST.HvStoredOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 117, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStoredOption(AST.HvStoredOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 117, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStoredOption(AST.HvStoredOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 117, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStoredOption(AST.HvStoredOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// HvRowFormatDelimitedOption and HvRowFormatOption each have their own DelegateRequest
		/// entries, even though both default to the Compound hooks. A subclass can therefore treat
		/// the delimited form differently from the general one by overriding only one of the two
		/// sets.
		/// </summary>
		[DelegateRequest(1, 118, VisitorRequest.Visit)]
		protected virtual void VisitRowFormatDelimitedOption(AST.HvRowFormatDelimitedOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 118, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowFormatDelimitedOption(AST.HvRowFormatDelimitedOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 118, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowFormatDelimitedOption(AST.HvRowFormatDelimitedOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 118, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowFormatDelimitedOption(AST.HvRowFormatDelimitedOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 118, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowFormatDelimitedOption(AST.HvRowFormatDelimitedOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// This is the general row format option; its handling is kept separate from the delimited
		/// form above, and the two sets do not call each other.
		/// </summary>
		[DelegateRequest(1, 119, VisitorRequest.Visit)]
		protected virtual void VisitRowFormatOption(AST.HvRowFormatOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 119, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowFormatOption(AST.HvRowFormatOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 119, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowFormatOption(AST.HvRowFormatOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 119, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowFormatOption(AST.HvRowFormatOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 119, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowFormatOption(AST.HvRowFormatOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// HvAllocateCursorProcedureOrResult takes the same Compound forwarding, so by default it
		/// is handled no differently from any other compound node.
		/// </summary>
		[DelegateRequest(1, 120, VisitorRequest.Visit)]
		protected virtual void VisitAllocateCursorProcedureOrResult(AST.HvAllocateCursorProcedureOrResult node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 120, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAllocateCursorProcedureOrResult(AST.HvAllocateCursorProcedureOrResult node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 120, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAllocateCursorProcedureOrResult(AST.HvAllocateCursorProcedureOrResult node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 120, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAllocateCursorProcedureOrResult(AST.HvAllocateCursorProcedureOrResult node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 120, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAllocateCursorProcedureOrResult(AST.HvAllocateCursorProcedureOrResult node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// HvQueryOrExpression is routed through the Compound hooks, not the Expr hooks, so an
		/// override of the Expr hooks does not reach this node unless the Compound hooks lead
		/// there.
		/// </summary>
		[DelegateRequest(1, 121, VisitorRequest.Visit)]
		protected virtual void VisitQueryOrExpression(AST.HvQueryOrExpression node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 121, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQueryOrExpression(AST.HvQueryOrExpression node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 121, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQueryOrExpression(AST.HvQueryOrExpression node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 121, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQueryOrExpression(AST.HvQueryOrExpression node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 121, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQueryOrExpression(AST.HvQueryOrExpression node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// HvDescribe follows the same Compound forwarding in all five phases.
		/// </summary>
		[DelegateRequest(1, 122, VisitorRequest.Visit)]
		protected virtual void VisitDescribe(AST.HvDescribe node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 122, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDescribe(AST.HvDescribe node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 122, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDescribe(AST.HvDescribe node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 122, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDescribe(AST.HvDescribe node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 122, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDescribe(AST.HvDescribe node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// HvUnaryExpr goes to the Expr hooks rather than the Compound hooks. With no cast,
		/// overload resolution again picks the most specific VisitExpr overload for the node's
		/// type.
		/// </summary>
		[DelegateRequest(1, 123, VisitorRequest.Visit)]
		protected virtual void VisitUnaryExpr(AST.HvUnaryExpr node, TContext ctx)
		{
			this.VisitExpr(node, ctx);
		}
	
		[DelegateRequest(1, 123, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUnaryExpr(AST.HvUnaryExpr node, TContext ctx)
		{
			this.BeforeChildrenExpr(node, ctx);
		}
	
		[DelegateRequest(1, 123, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUnaryExpr(AST.HvUnaryExpr node, TContext ctx)
		{
			this.AfterChildrenExpr(node, ctx);
		}
	
		[DelegateRequest(1, 123, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUnaryExpr(AST.HvUnaryExpr node, TContext ctx)
		{
			this.EnterNodeExpr(node, ctx);
		}
		
		[DelegateRequest(1, 123, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUnaryExpr(AST.HvUnaryExpr node, TContext ctx)
		{
			this.ExitNodeExpr(node, ctx);
		}

		/// <summary>
		/// Unlike HvUnaryExpr, HvBinaryOperation is cast to SqlExpr before each call. This pins the
		/// target to the SqlExpr overload of each Expr hook, whatever more specific Expr overloads
		/// exist for its type.
		/// </summary>
		[DelegateRequest(1, 124, VisitorRequest.Visit)]
		protected virtual void VisitBinaryOperation(AST.HvBinaryOperation node, TContext ctx)
		{
			// If the cast is removed, the target of this call can change to a more specific
			// overload, and with it the path that binary operations take by default.
			this.VisitExpr((SqlExpr)node, ctx);
		}
	
		[DelegateRequest(1, 124, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBinaryOperation(AST.HvBinaryOperation node, TContext ctx)
		{
			this.BeforeChildrenExpr((SqlExpr)node, ctx);
		}
	
		[DelegateRequest(1, 124, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBinaryOperation(AST.HvBinaryOperation node, TContext ctx)
		{
			this.AfterChildrenExpr((SqlExpr)node, ctx);
		}
	
		[DelegateRequest(1, 124, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBinaryOperation(AST.HvBinaryOperation node, TContext ctx)
		{
			this.EnterNodeExpr((SqlExpr)node, ctx);
		}
		
		[DelegateRequest(1, 124, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBinaryOperation(AST.HvBinaryOperation node, TContext ctx)
		{
			this.ExitNodeExpr((SqlExpr)node, ctx);
		}

		/// <summary>
		/// Most of the node types above call hooks named Compound. This group is the HvCompound
		/// overload, and it passes the node on to the SqlCompound hooks. The SqlCompound cast keeps
		/// each call from resolving back to itself, as in the HvAtom hooks.
		/// </summary>
		[DelegateRequest(1, 125, VisitorRequest.Visit)]
		protected virtual void VisitCompound(AST.HvCompound node, TContext ctx)
		{
			// Without this cast the call would bind to VisitCompound(HvCompound) again and recurse
			// without end.
			this.VisitCompound((SqlCompound)node, ctx);
		}
	
		[DelegateRequest(1, 125, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompound(AST.HvCompound node, TContext ctx)
		{
			this.BeforeChildrenCompound((SqlCompound)node, ctx);
		}
	
		[DelegateRequest(1, 125, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompound(AST.HvCompound node, TContext ctx)
		{
			this.AfterChildrenCompound((SqlCompound)node, ctx);
		}
	
		[DelegateRequest(1, 125, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompound(AST.HvCompound node, TContext ctx)
		{
			this.EnterNodeCompound((SqlCompound)node, ctx);
		}
		
		/// <summary>
		/// ExitNode is forwarded the same way as EnterNode, so a subclass that pairs work between
		/// the two can override both on HvCompound and still have it apply to compound nodes that
		/// forward here.
		/// </summary>
		[DelegateRequest(1, 125, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompound(AST.HvCompound node, TContext ctx)
		{
			this.ExitNodeCompound((SqlCompound)node, ctx);
		}

		/// <summary>
		/// HvSetItem follows the same Compound forwarding as the option nodes. Each of its five
		/// phases is a separate virtual method, so changing how set items are handled in every
		/// phase means overriding all five.
		/// </summary>
		[DelegateRequest(1, 126, VisitorRequest.Visit)]
		protected virtual void VisitSetItem(AST.HvSetItem node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
	
		[DelegateRequest(1, 126, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetItem(AST.HvSetItem node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 126, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetItem(AST.HvSetItem node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
	
		[DelegateRequest(1, 126, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetItem(AST.HvSetItem node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(1, 126, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetItem(AST.HvSetItem node, TContext ctx)
		{
			// Like every hook in this class, this passes ctx through unchanged, so any state a
			// subclass puts in the context is still there in the more general hook.
			this.ExitNodeCompound(node, ctx);
		}
	}
}
