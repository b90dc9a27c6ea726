/*
 * Gives a group of dialect syntax-tree node types (the Sf-prefixed classes) their default visitor
 * callbacks. Each callback passes its node and context straight to the handler for the same phase
 * on a more general node kind: expression, compound, statement, name, for-body and so on. Every
 * method has a DelegateRequestAttribute that gives a VisitorRequest phase and a number shared by
 * all handlers of one node type. No state is kept here, so these methods only route calls. A
 * derived provider changes behaviour for one node type and phase by overriding that method, and
 * inherits the general handling for anything it leaves alone.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.SnowFlake.Script.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast
{
	#region delegate-provider
	public abstract partial class SfDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		#region Virtual/Abstract Methods
		/// <summary>
		/// The SfExprOuterJoin handlers forward to the SqlExpr handler of the same phase. By
		/// default this node gets exactly the processing any other expression gets, and nothing
		/// specific to outer joins happens here.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 277, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExprOuterJoin(SfExprOuterJoin node, TContext ctx)
		{
			// An override that does not call base.AfterChildrenExprOuterJoin skips the general
			// SqlExpr after-children step for this node type. Call base to keep that step and add
			// to it.
			this.AfterChildrenExpr(((Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
		}
		
		/// <summary>
		/// The enter and exit handlers for this type use the same attribute number as the
		/// after-children handler and differ only in the VisitorRequest value. That pattern holds
		/// for every node type in this file.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 277, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExprOuterJoin(SfExprOuterJoin node, TContext ctx)
		{
			// The argument is only widened to SqlExpr; the node object itself is unchanged. A base
			// handler that checks its runtime type will still see an SfExprOuterJoin.
			this.EnterNodeExpr(((Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
		}
		
		/// <summary>
		/// Exit handling for SfExprOuterJoin likewise forwards unchanged, so any cleanup the
		/// SqlExpr exit handler does also runs for this node.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 277, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExprOuterJoin(SfExprOuterJoin node, TContext ctx)
		{
			this.ExitNodeExpr(((Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
		}
		
		/// <summary>
		/// SfFile handlers all use the number 278; each node type in this file has the next number
		/// after the previous type's. Every SfFile phase goes to the matching compound handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 278, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitFile(SfFile node, TContext ctx)
		{
			// No cast is written here. SfFile converts implicitly to the compound handler's
			// parameter type, and that handler has a different name from this method, so the call
			// cannot resolve back to VisitFile.
			this.VisitCompound(node, ctx);
		}
		
		/// <summary>
		/// Before-children for a file node reuses the compound before-children step, so anything
		/// the compound handler prepares before children are walked is also prepared for files.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 278, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFile(SfFile node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 278, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFile(SfFile node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		
		/// <summary>
		/// Enter and exit for SfFile pair with the compound enter and exit handlers in the same
		/// way. An override of one without the other can leave compound-level enter/exit work
		/// unbalanced for this node type.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 278, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFile(SfFile node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 278, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFile(SfFile node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// SfFileLiteral takes the same compound route as SfFile. Unless one of them is overridden,
		/// a file node and a file-literal node are handled identically.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 279, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitFileLiteral(SfFileLiteral node, TContext ctx)
		{
			// Passes the literal node as a compound; ctx is handed on untouched.
			this.VisitCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 279, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFileLiteral(SfFileLiteral node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 279, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFileLiteral(SfFileLiteral node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 279, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFileLiteral(SfFileLiteral node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 279, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFileLiteral(SfFileLiteral node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// SfFileUri is a third type sent through the compound handlers. To tell file, literal and
		/// URI nodes apart, override the type-specific method here rather than the shared compound
		/// one.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 280, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitFileUri(SfFileUri node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 280, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFileUri(SfFileUri node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 280, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFileUri(SfFileUri node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 280, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFileUri(SfFileUri node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 280, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFileUri(SfFileUri node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// SfForCursorBody is routed to the SqlBaseForBody handlers, the general for-loop body
		/// kind, not to the range-body handlers further down.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 281, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitForCursorBody(SfForCursorBody node, TContext ctx)
		{
			// The explicit cast picks the SqlBaseForBody parameter type. The method name already
			// differs from this one, so the call reaches the base-for-body handler rather than
			// this method.
			this.VisitBaseForBody(((Miberia.AnsiSql.AST.SqlBaseForBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 281, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForCursorBody(SfForCursorBody node, TContext ctx)
		{
			this.BeforeChildrenBaseForBody(((Miberia.AnsiSql.AST.SqlBaseForBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 281, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForCursorBody(SfForCursorBody node, TContext ctx)
		{
			this.AfterChildrenBaseForBody(((Miberia.AnsiSql.AST.SqlBaseForBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 281, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForCursorBody(SfForCursorBody node, TContext ctx)
		{
			this.EnterNodeBaseForBody(((Miberia.AnsiSql.AST.SqlBaseForBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 281, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForCursorBody(SfForCursorBody node, TContext ctx)
		{
			this.ExitNodeBaseForBody(((Miberia.AnsiSql.AST.SqlBaseForBody)(node)), ctx);
		}
		
		/// <summary>
		/// SfForRangeBody handlers have the same names as the base handlers they call, so they are
		/// overloads told apart only by parameter type. That makes the cast in each of these five
		/// methods essential.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 282, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitForRangeBody(SfForRangeBody node, TContext ctx)
		{
			// Without the cast to SqlForRangeBody, overload resolution would pick this
			// SfForRangeBody overload as the better match. VisitForRangeBody would then call
			// itself until the stack overflows.
			this.VisitForRangeBody(((Miberia.AnsiSql.AST.SqlForRangeBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 282, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForRangeBody(SfForRangeBody node, TContext ctx)
		{
			// Same rule as the visit handler: the cast selects the SqlForRangeBody overload of
			// BeforeChildrenForRangeBody instead of recursing into this method.
			this.BeforeChildrenForRangeBody(((Miberia.AnsiSql.AST.SqlForRangeBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 282, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForRangeBody(SfForRangeBody node, TContext ctx)
		{
			this.AfterChildrenForRangeBody(((Miberia.AnsiSql.AST.SqlForRangeBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 282, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForRangeBody(SfForRangeBody node, TContext ctx)
		{
			// The cast again routes enter handling to the base SqlForRangeBody overload. Any edit
			// to these calls must keep it, or the method calls itself without end.
			this.EnterNodeForRangeBody(((Miberia.AnsiSql.AST.SqlForRangeBody)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 282, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForRangeBody(SfForRangeBody node, TContext ctx)
		{
			this.ExitNodeForRangeBody(((Miberia.AnsiSql.AST.SqlForRangeBody)(node)), ctx);
		}
		
		/// <summary>
		/// SfForWithDeclarationStat is handled as a plain statement in every phase. Here the first
		/// attribute argument is written as 1 without the (byte) cast used by most other handlers.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 283, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitForWithDeclarationStat(SfForWithDeclarationStat node, TContext ctx)
		{
			// The node converts implicitly to the statement handler's parameter; since the target
			// name differs, no cast is needed to avoid calling this method again.
			this.VisitStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 283, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForWithDeclarationStat(SfForWithDeclarationStat node, TContext ctx)
		{
			this.BeforeChildrenStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 283, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForWithDeclarationStat(SfForWithDeclarationStat node, TContext ctx)
		{
			this.AfterChildrenStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 283, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForWithDeclarationStat(SfForWithDeclarationStat node, TContext ctx)
		{
			this.EnterNodeStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 283, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForWithDeclarationStat(SfForWithDeclarationStat node, TContext ctx)
		{
			this.ExitNodeStat(node, ctx);
		}
		
		/// <summary>
		/// SfGet also falls back to the general statement handlers, so it is treated as a statement
		/// and not as a get-option node.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 284, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitGet(SfGet node, TContext ctx)
		{
			// Visiting an SfGet node does only what VisitStat does, until a derived provider
			// overrides this method.
			this.VisitStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 284, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGet(SfGet node, TContext ctx)
		{
			this.BeforeChildrenStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 284, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGet(SfGet node, TContext ctx)
		{
			this.AfterChildrenStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 284, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGet(SfGet node, TContext ctx)
		{
			this.EnterNodeStat(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 284, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGet(SfGet node, TContext ctx)
		{
			this.ExitNodeStat(node, ctx);
		}
		
		/// <summary>
		/// SfGlobal and SfLocal both forward to the shared GlobalOrLocal handlers. By default the
		/// two kinds behave the same, and only an override of the type-specific method here can
		/// separate them.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 285, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitGlobal(SfGlobal node, TContext ctx)
		{
			// Passes the global node to the shared handler with no cast; the name difference
			// already prevents self-calls.
			this.VisitGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 285, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGlobal(SfGlobal node, TContext ctx)
		{
			this.BeforeChildrenGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 285, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGlobal(SfGlobal node, TContext ctx)
		{
			this.AfterChildrenGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 285, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGlobal(SfGlobal node, TContext ctx)
		{
			this.EnterNodeGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 285, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGlobal(SfGlobal node, TContext ctx)
		{
			this.ExitNodeGlobalOrLocal(node, ctx);
		}
		
		/// <summary>
		/// SfLocal handlers mirror the SfGlobal ones phase for phase, each under its own attribute
		/// number.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 286, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLocal(SfLocal node, TContext ctx)
		{
			// Same target as VisitGlobal, so global and local nodes reach identical visit logic.
			this.VisitGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 286, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocal(SfLocal node, TContext ctx)
		{
			this.BeforeChildrenGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 286, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocal(SfLocal node, TContext ctx)
		{
			this.AfterChildrenGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 286, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocal(SfLocal node, TContext ctx)
		{
			this.EnterNodeGlobalOrLocal(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 286, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocal(SfLocal node, TContext ctx)
		{
			this.ExitNodeGlobalOrLocal(node, ctx);
		}
		
		/// <summary>
		/// SfIdentifierName handlers forward to the SqlName handlers. An identifier gets the same
		/// name processing as any other SqlName by default.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 287, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitIdentifierName(SfIdentifierName node, TContext ctx)
		{
			// The cast to SqlName selects the general name handler. The method names differ, so
			// the call cannot turn back into VisitIdentifierName.
			this.VisitName(((Miberia.AnsiSql.AST.SqlName)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 287, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIdentifierName(SfIdentifierName node, TContext ctx)
		{
			this.BeforeChildrenName(((Miberia.AnsiSql.AST.SqlName)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 287, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIdentifierName(SfIdentifierName node, TContext ctx)
		{
			this.AfterChildrenName(((Miberia.AnsiSql.AST.SqlName)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 287, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIdentifierName(SfIdentifierName node, TContext ctx)
		{
			this.EnterNodeName(((Miberia.AnsiSql.AST.SqlName)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 287, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIdentifierName(SfIdentifierName node, TContext ctx)
		{
			this.ExitNodeName(((Miberia.AnsiSql.AST.SqlName)(node)), ctx);
		}
		
		/// <summary>
		/// SfIfStatement handlers share their names with the SqlIfStatement handlers they call, as
		/// the range-body handlers do, so each call depends on its cast.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 288, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitIfStatement(SfIfStatement node, TContext ctx)
		{
			// Casting to SqlIfStatement makes overload resolution choose the base handler. Without
			// it the call would bind to this SfIfStatement overload and recurse with no end.
			this.VisitIfStatement(((Miberia.AnsiSql.AST.SqlIfStatement)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 288, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIfStatement(SfIfStatement node, TContext ctx)
		{
			// The cast keeps before-children handling on the SqlIfStatement overload rather than
			// this method.
			this.BeforeChildrenIfStatement(((Miberia.AnsiSql.AST.SqlIfStatement)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 288, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIfStatement(SfIfStatement node, TContext ctx)
		{
			// The same cast requirement applies to after-children handling of if statements.
			this.AfterChildrenIfStatement(((Miberia.AnsiSql.AST.SqlIfStatement)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 288, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIfStatement(SfIfStatement node, TContext ctx)
		{
			this.EnterNodeIfStatement(((Miberia.AnsiSql.AST.SqlIfStatement)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 288, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIfStatement(SfIfStatement node, TContext ctx)
		{
			this.ExitNodeIfStatement(((Miberia.AnsiSql.AST.SqlIfStatement)(node)), ctx);
		}
		
		/// <summary>
		/// SfInlineDeclaration is handled as a statement in every phase. Its arguments are cast to
		/// SqlStat explicitly, while the SfGet and SfForWithDeclarationStat handlers pass theirs
		/// uncast.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 289, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitInlineDeclaration(SfInlineDeclaration node, TContext ctx)
		{
			// Visiting an inline declaration runs only the general statement visit unless this
			// method is overridden.
			this.VisitStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 289, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInlineDeclaration(SfInlineDeclaration node, TContext ctx)
		{
			this.BeforeChildrenStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 289, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInlineDeclaration(SfInlineDeclaration node, TContext ctx)
		{
			this.AfterChildrenStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 289, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInlineDeclaration(SfInlineDeclaration node, TContext ctx)
		{
			this.EnterNodeStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 289, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInlineDeclaration(SfInlineDeclaration node, TContext ctx)
		{
			this.ExitNodeStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		/// <summary>
		/// SfList, whatever its name suggests, is sent to the statement handlers here, the same as
		/// SfGet and SfInlineDeclaration.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 290, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitList(SfList node, TContext ctx)
		{
			// Visit for SfList is the SqlStat visit with the argument widened.
			this.VisitStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 290, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenList(SfList node, TContext ctx)
		{
			this.BeforeChildrenStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 290, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenList(SfList node, TContext ctx)
		{
			this.AfterChildrenStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 290, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeList(SfList node, TContext ctx)
		{
			this.EnterNodeStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 290, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeList(SfList node, TContext ctx)
		{
			this.ExitNodeStat(((Miberia.AnsiSql.AST.SqlStat)(node)), ctx);
		}
		
		/// <summary>
		/// SfMaxDataExtensionTime goes through the compound handlers, so by default it gets the
		/// same treatment as the file node types above.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 291, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMaxDataExtensionTime(SfMaxDataExtensionTime node, TContext ctx)
		{
			// The cast to SqlCompound only widens the argument; the compound handler sees the
			// original SfMaxDataExtensionTime object.
			this.VisitCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 291, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMaxDataExtensionTime(SfMaxDataExtensionTime node, TContext ctx)
		{
			this.BeforeChildrenCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 291, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMaxDataExtensionTime(SfMaxDataExtensionTime node, TContext ctx)
		{
			this.AfterChildrenCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 291, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMaxDataExtensionTime(SfMaxDataExtensionTime node, TContext ctx)
		{
			this.EnterNodeCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 291, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMaxDataExtensionTime(SfMaxDataExtensionTime node, TContext ctx)
		{
			this.ExitNodeCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
		}
		
		/// <summary>
		/// SfNameExprGetOption forwards to the GetOption handlers, so each name-expression get
		/// option is handled like any other get option.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 292, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitNameExprGetOption(SfNameExprGetOption node, TContext ctx)
		{
			// No cast is used: the node converts implicitly to the get-option parameter, and the
			// target method has a different name.
			this.VisitGetOption(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 292, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNameExprGetOption(SfNameExprGetOption node, TContext ctx)
		{
			this.BeforeChildrenGetOption(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 292, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNameExprGetOption(SfNameExprGetOption node, TContext ctx)
		{
			this.AfterChildrenGetOption(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 292, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNameExprGetOption(SfNameExprGetOption node, TContext ctx)
		{
			this.EnterNodeGetOption(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 292, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNameExprGetOption(SfNameExprGetOption node, TContext ctx)
		{
			this.ExitNodeGetOption(node, ctx);
		}
		
		/// <summary>
		/// SfNameExprPutOption is the put-side counterpart and forwards each phase to the matching
		/// PutOption handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 293, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitNameExprPutOption(SfNameExprPutOption node, TContext ctx)
		{
			// Visiting a name-expression put option runs only VisitPutOption, passing the same
			// context object.
			this.VisitPutOption(node, ctx);
		}
		
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 293, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNameExprPutOption(SfNameExprPutOption node, TContext ctx)
		{
			// Before-children for this put option reuses the general put-option step, so
			// preparation done there also applies to name-expression put options.
			this.BeforeChildrenPutOption(node, ctx);
		}
		#endregion
	}
	#endregion delegate-provider
}
