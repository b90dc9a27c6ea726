/*
 * Routes visitor callbacks for a group of Ora node types to the handlers of broader node
 * categories. Each method carries a DelegateRequestAttribute with the value 1, a number shared by
 * the handlers of one node type, and a VisitorRequest kind. Each method only passes the node and
 * context unchanged to the category handler of the same request kind. A subclass that overrides a
 * category handler, such as VisitCompound or EnterNodePlIterationControl, therefore changes every
 * node type here that forwards to it. Overriding one of these methods instead limits the change to
 * a single node type and request kind. This part of the class holds no state of its own, and ctx
 * is the only thing carried between calls.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The sharing-clause handlers at number 988 treat OraPlSharingClause as a property clause,
		/// so entering and leaving it runs whatever EnterNodePlPropertyClause and
		/// ExitNodePlPropertyClause do. The macro clause at 991 uses the same targets.
		/// </summary>
		[DelegateRequestAttribute(1, 988, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSharingClause(OraPlSharingClause node, TContext ctx)
		{
			// The node is passed as-is, so this call compiles only while OraPlSharingClause
			// converts to the parameter type of EnterNodePlPropertyClause. Changing the node
			// class's base type breaks this line and every similar forward below.
			EnterNodePlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 988, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSharingClause(OraPlSharingClause node, TContext ctx)
		{
			ExitNodePlPropertyClause(node, ctx);
		}
		/// <summary>
		/// Number 989 groups the five OraPlSqlBlock handlers. Each forwards to the statement
		/// handler of the same request kind, so a block is processed exactly like any other
		/// statement unless a subclass overrides one of these.
		/// </summary>
		[DelegateRequestAttribute(1, 989, VisitorRequest.Visit)]
		protected virtual void VisitPlSqlBlock(OraPlSqlBlock node, TContext ctx)
		{
			// Overriding VisitStat in a derived provider also changes how blocks are visited. To
			// affect blocks alone, override VisitPlSqlBlock instead.
			VisitStat(node, ctx);
		}
		/// <summary>
		/// Suppose a subclass overrides only one of BeforeChildrenPlSqlBlock and
		/// AfterChildrenPlSqlBlock without forwarding. The statement handler on the other side
		/// still runs, so any work one side sets up in ctx loses its counterpart.
		/// </summary>
		[DelegateRequestAttribute(1, 989, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSqlBlock(OraPlSqlBlock node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequestAttribute(1, 989, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSqlBlock(OraPlSqlBlock node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}
		/// <summary>
		/// The enter and exit handlers pair up the same way as the children handlers. Whatever
		/// EnterNodeStat and ExitNodeStat do around a statement also happens around each block.
		/// </summary>
		[DelegateRequestAttribute(1, 989, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSqlBlock(OraPlSqlBlock node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}
		[DelegateRequestAttribute(1, 989, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSqlBlock(OraPlSqlBlock node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}
		/// <summary>
		/// Function declarations (990) and procedure declarations (992) both forward to the
		/// PlSqlDeclaration handlers. Put behavior common to both there, and behavior specific to
		/// functions in overrides of these five methods.
		/// </summary>
		[DelegateRequestAttribute(1, 990, VisitorRequest.Visit)]
		protected virtual void VisitPlSqlFunctionDeclaration(OraPlSqlFunctionDeclaration node, TContext ctx)
		{
			VisitPlSqlDeclaration(node, ctx);
		}
		/// <summary>
		/// The request kind is preserved across the forward: BeforeChildren maps to
		/// BeforeChildrenPlSqlDeclaration and never to another phase. Every other node type in this
		/// class keeps the same rule.
		/// </summary>
		[DelegateRequestAttribute(1, 990, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSqlFunctionDeclaration(OraPlSqlFunctionDeclaration node, TContext ctx)
		{
			BeforeChildrenPlSqlDeclaration(node, ctx);
		}
		[DelegateRequestAttribute(1, 990, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSqlFunctionDeclaration(OraPlSqlFunctionDeclaration node, TContext ctx)
		{
			AfterChildrenPlSqlDeclaration(node, ctx);
		}
		[DelegateRequestAttribute(1, 990, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSqlFunctionDeclaration(OraPlSqlFunctionDeclaration node, TContext ctx)
		{
			EnterNodePlSqlDeclaration(node, ctx);
		}
		[DelegateRequestAttribute(1, 990, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSqlFunctionDeclaration(OraPlSqlFunctionDeclaration node, TContext ctx)
		{
			ExitNodePlSqlDeclaration(node, ctx);
		}
		/// <summary>
		/// Number 991 routes the macro clause through the property-clause handlers for all five
		/// request kinds. An override of a PlPropertyClause handler therefore reaches both this
		/// clause and the sharing clause.
		/// </summary>
		[DelegateRequestAttribute(1, 991, VisitorRequest.Visit)]
		protected virtual void VisitPlSqlMacroClause(OraPlSqlMacroClause node, TContext ctx)
		{
			VisitPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 991, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSqlMacroClause(OraPlSqlMacroClause node, TContext ctx)
		{
			BeforeChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 991, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSqlMacroClause(OraPlSqlMacroClause node, TContext ctx)
		{
			AfterChildrenPlPropertyClause(node, ctx);
		}
		/// <summary>
		/// Both this handler and EnterNodePlSharingClause call EnterNodePlPropertyClause. They
		/// differ only in the node type they accept and the number in their attribute.
		/// </summary>
		[DelegateRequestAttribute(1, 991, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSqlMacroClause(OraPlSqlMacroClause node, TContext ctx)
		{
			EnterNodePlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 991, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSqlMacroClause(OraPlSqlMacroClause node, TContext ctx)
		{
			ExitNodePlPropertyClause(node, ctx);
		}
		/// <summary>
		/// Procedure declarations share their category with function declarations. A change to
		/// VisitPlSqlDeclaration affects both unless one of the two specific methods is overridden.
		/// </summary>
		[DelegateRequestAttribute(1, 992, VisitorRequest.Visit)]
		protected virtual void VisitPlSqlProcedureDeclaration(OraPlSqlProcedureDeclaration node, TContext ctx)
		{
			VisitPlSqlDeclaration(node, ctx);
		}
		[DelegateRequestAttribute(1, 992, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSqlProcedureDeclaration(OraPlSqlProcedureDeclaration node, TContext ctx)
		{
			BeforeChildrenPlSqlDeclaration(node, ctx);
		}
		[DelegateRequestAttribute(1, 992, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSqlProcedureDeclaration(OraPlSqlProcedureDeclaration node, TContext ctx)
		{
			AfterChildrenPlSqlDeclaration(node, ctx);
		}
		[DelegateRequestAttribute(1, 992, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSqlProcedureDeclaration(OraPlSqlProcedureDeclaration node, TContext ctx)
		{
			EnterNodePlSqlDeclaration(node, ctx);
		}
		[DelegateRequestAttribute(1, 992, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSqlProcedureDeclaration(OraPlSqlProcedureDeclaration node, TContext ctx)
		{
			ExitNodePlSqlDeclaration(node, ctx);
		}
		/// <summary>
		/// Type attribute access nodes (993) are handled as type attributes. Each of the five
		/// request kinds goes to the TypeAttribute handler with the matching prefix.
		/// </summary>
		[DelegateRequestAttribute(1, 993, VisitorRequest.Visit)]
		protected virtual void VisitPlTypeAttributeAccess(OraPlTypeAttributeAccess node, TContext ctx)
		{
			// Because this call only forwards, a derived provider that needs the access node's own
			// members must override this method. VisitTypeAttribute receives the node only through
			// the category handler's parameter type.
			VisitTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 993, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlTypeAttributeAccess(OraPlTypeAttributeAccess node, TContext ctx)
		{
			BeforeChildrenTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 993, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlTypeAttributeAccess(OraPlTypeAttributeAccess node, TContext ctx)
		{
			AfterChildrenTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 993, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlTypeAttributeAccess(OraPlTypeAttributeAccess node, TContext ctx)
		{
			EnterNodeTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 993, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlTypeAttributeAccess(OraPlTypeAttributeAccess node, TContext ctx)
		{
			ExitNodeTypeAttribute(node, ctx);
		}
		/// <summary>
		/// Using-clause items (994) reuse the UsingItem handlers, so an item here is treated like
		/// the category's other using items by any override placed on those handlers.
		/// </summary>
		[DelegateRequestAttribute(1, 994, VisitorRequest.Visit)]
		protected virtual void VisitPlUsingClauseItem(OraPlUsingClauseItem node, TContext ctx)
		{
			VisitUsingItem(node, ctx);
		}
		[DelegateRequestAttribute(1, 994, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlUsingClauseItem(OraPlUsingClauseItem node, TContext ctx)
		{
			BeforeChildrenUsingItem(node, ctx);
		}
		[DelegateRequestAttribute(1, 994, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlUsingClauseItem(OraPlUsingClauseItem node, TContext ctx)
		{
			AfterChildrenUsingItem(node, ctx);
		}
		[DelegateRequestAttribute(1, 994, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlUsingClauseItem(OraPlUsingClauseItem node, TContext ctx)
		{
			EnterNodeUsingItem(node, ctx);
		}
		[DelegateRequestAttribute(1, 994, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlUsingClauseItem(OraPlUsingClauseItem node, TContext ctx)
		{
			ExitNodeUsingItem(node, ctx);
		}
		/// <summary>
		/// Variable declarations (995) forward to the LocalVariableDeclare handlers. Local-variable
		/// processing in a derived provider therefore also covers these declarations unless the
		/// methods below are overridden.
		/// </summary>
		[DelegateRequestAttribute(1, 995, VisitorRequest.Visit)]
		protected virtual void VisitPlVariableDeclaration(OraPlVariableDeclaration node, TContext ctx)
		{
			VisitLocalVariableDeclare(node, ctx);
		}
		[DelegateRequestAttribute(1, 995, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlVariableDeclaration(OraPlVariableDeclaration node, TContext ctx)
		{
			BeforeChildrenLocalVariableDeclare(node, ctx);
		}
		[DelegateRequestAttribute(1, 995, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlVariableDeclaration(OraPlVariableDeclaration node, TContext ctx)
		{
			AfterChildrenLocalVariableDeclare(node, ctx);
		}
		[DelegateRequestAttribute(1, 995, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlVariableDeclaration(OraPlVariableDeclaration node, TContext ctx)
		{
			EnterNodeLocalVariableDeclare(node, ctx);
		}
		[DelegateRequestAttribute(1, 995, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlVariableDeclaration(OraPlVariableDeclaration node, TContext ctx)
		{
			ExitNodeLocalVariableDeclare(node, ctx);
		}
		/// <summary>
		/// The macro type (996) has no narrower category here and falls back to the generic
		/// Compound handlers. The iterand declarator (998) and the iterator (1005) use the same
		/// fallback.
		/// </summary>
		[DelegateRequestAttribute(1, 996, VisitorRequest.Visit)]
		protected virtual void VisitSqlMacroType(OraSqlMacroType node, TContext ctx)
		{
			// Overriding VisitCompound affects the macro type, the iterand declarator and the
			// iterator in this file at once. Override VisitSqlMacroType to change only the macro
			// type.
			VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 996, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSqlMacroType(OraSqlMacroType node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 996, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSqlMacroType(OraSqlMacroType node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 996, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSqlMacroType(OraSqlMacroType node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 996, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSqlMacroType(OraSqlMacroType node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Cursor iteration controls (997) and of-controls (999) both forward to the
		/// PlIterationControl handlers. Shared iteration-control behavior therefore belongs in
		/// those handlers.
		/// </summary>
		[DelegateRequestAttribute(1, 997, VisitorRequest.Visit)]
		protected virtual void VisitPlCursorIterationControl(OraPlCursorIterationControl node, TContext ctx)
		{
			VisitPlIterationControl(node, ctx);
		}
		[DelegateRequestAttribute(1, 997, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlCursorIterationControl(OraPlCursorIterationControl node, TContext ctx)
		{
			BeforeChildrenPlIterationControl(node, ctx);
		}
		/// <summary>
		/// For example, after the children of a cursor iteration control are processed,
		/// AfterChildrenPlIterationControl runs with the cursor node itself. The node is not copied
		/// or wrapped first.
		/// </summary>
		[DelegateRequestAttribute(1, 997, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlCursorIterationControl(OraPlCursorIterationControl node, TContext ctx)
		{
			AfterChildrenPlIterationControl(node, ctx);
		}
		[DelegateRequestAttribute(1, 997, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlCursorIterationControl(OraPlCursorIterationControl node, TContext ctx)
		{
			EnterNodePlIterationControl(node, ctx);
		}
		[DelegateRequestAttribute(1, 997, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlCursorIterationControl(OraPlCursorIterationControl node, TContext ctx)
		{
			ExitNodePlIterationControl(node, ctx);
		}
		/// <summary>
		/// The iterand declarator is treated as a plain compound node. The five Compound handlers
		/// see it with no iteration-specific step in between.
		/// </summary>
		[DelegateRequestAttribute(1, 998, VisitorRequest.Visit)]
		protected virtual void VisitPlIterandDeclarator(OraPlIterandDeclarator node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 998, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterandDeclarator(OraPlIterandDeclarator node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 998, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterandDeclarator(OraPlIterandDeclarator node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 998, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterandDeclarator(OraPlIterandDeclarator node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 998, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterandDeclarator(OraPlIterandDeclarator node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Number 999 mirrors 997: all five request kinds go to the PlIterationControl handler of
		/// the same kind. The two control types act the same until one is overridden.
		/// </summary>
		[DelegateRequestAttribute(1, 999, VisitorRequest.Visit)]
		protected virtual void VisitPlIterationOfControl(OraPlIterationOfControl node, TContext ctx)
		{
			VisitPlIterationControl(node, ctx);
		}
		[DelegateRequestAttribute(1, 999, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterationOfControl(OraPlIterationOfControl node, TContext ctx)
		{
			BeforeChildrenPlIterationControl(node, ctx);
		}
		[DelegateRequestAttribute(1, 999, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterationOfControl(OraPlIterationOfControl node, TContext ctx)
		{
			AfterChildrenPlIterationControl(node, ctx);
		}
		[DelegateRequestAttribute(1, 999, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterationOfControl(OraPlIterationOfControl node, TContext ctx)
		{
			EnterNodePlIterationControl(node, ctx);
		}
		[DelegateRequestAttribute(1, 999, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterationOfControl(OraPlIterationOfControl node, TContext ctx)
		{
			ExitNodePlIterationControl(node, ctx);
		}
		/// <summary>
		/// The expression form (1000) and the parenthesized form (1001) of the of-control value
		/// both forward to the PlIterationOfControlValue handlers. One override there covers both
		/// forms.
		/// </summary>
		[DelegateRequestAttribute(1, 1000, VisitorRequest.Visit)]
		protected virtual void VisitPlIterationOfControlExpr(OraPlIterationOfControlExpr node, TContext ctx)
		{
			VisitPlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1000, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterationOfControlExpr(OraPlIterationOfControlExpr node, TContext ctx)
		{
			BeforeChildrenPlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1000, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterationOfControlExpr(OraPlIterationOfControlExpr node, TContext ctx)
		{
			AfterChildrenPlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1000, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterationOfControlExpr(OraPlIterationOfControlExpr node, TContext ctx)
		{
			EnterNodePlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1000, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterationOfControlExpr(OraPlIterationOfControlExpr node, TContext ctx)
		{
			ExitNodePlIterationOfControlValue(node, ctx);
		}
		/// <summary>
		/// The parenthesized form has no handling of its own here. Any difference from the
		/// expression form must come from a subclass overriding these methods.
		/// </summary>
		[DelegateRequestAttribute(1, 1001, VisitorRequest.Visit)]
		protected virtual void VisitPlIterationOfControlParenthesize(OraPlIterationOfControlParenthesize node, TContext ctx)
		{
			VisitPlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1001, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterationOfControlParenthesize(OraPlIterationOfControlParenthesize node, TContext ctx)
		{
			BeforeChildrenPlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1001, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterationOfControlParenthesize(OraPlIterationOfControlParenthesize node, TContext ctx)
		{
			AfterChildrenPlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1001, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterationOfControlParenthesize(OraPlIterationOfControlParenthesize node, TContext ctx)
		{
			EnterNodePlIterationOfControlValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1001, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterationOfControlParenthesize(OraPlIterationOfControlParenthesize node, TContext ctx)
		{
			ExitNodePlIterationOfControlValue(node, ctx);
		}
		/// <summary>
		/// Dynamic SQL (1002), expression (1003) and statement (1004) iteration values all forward
		/// to the PlIterationValue handlers, with the request kind preserved in each case.
		/// </summary>
		[DelegateRequestAttribute(1, 1002, VisitorRequest.Visit)]
		protected virtual void VisitPlIterationValueDynamicSql(OraPlIterationValueDynamicSql node, TContext ctx)
		{
			// Overriding VisitPlIterationValue changes all three iteration value kinds. Override
			// this method to special-case dynamic SQL values alone.
			VisitPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1002, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterationValueDynamicSql(OraPlIterationValueDynamicSql node, TContext ctx)
		{
			BeforeChildrenPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1002, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterationValueDynamicSql(OraPlIterationValueDynamicSql node, TContext ctx)
		{
			AfterChildrenPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1002, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterationValueDynamicSql(OraPlIterationValueDynamicSql node, TContext ctx)
		{
			EnterNodePlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1002, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterationValueDynamicSql(OraPlIterationValueDynamicSql node, TContext ctx)
		{
			ExitNodePlIterationValue(node, ctx);
		}
		/// <summary>
		/// Like its neighbors at 1002 and 1004, the expression iteration value passes ctx through
		/// untouched. Any state a handler keeps has to live in ctx or in a subclass.
		/// </summary>
		[DelegateRequestAttribute(1, 1003, VisitorRequest.Visit)]
		protected virtual void VisitPlIterationValueExpr(OraPlIterationValueExpr node, TContext ctx)
		{
			VisitPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1003, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterationValueExpr(OraPlIterationValueExpr node, TContext ctx)
		{
			BeforeChildrenPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1003, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterationValueExpr(OraPlIterationValueExpr node, TContext ctx)
		{
			AfterChildrenPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1003, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterationValueExpr(OraPlIterationValueExpr node, TContext ctx)
		{
			EnterNodePlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1003, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterationValueExpr(OraPlIterationValueExpr node, TContext ctx)
		{
			ExitNodePlIterationValue(node, ctx);
		}
		/// <summary>
		/// The statement iteration value uses the same PlIterationValue targets as the other two
		/// kinds. Only the attribute number and the accepted node type tell these methods apart.
		/// </summary>
		[DelegateRequestAttribute(1, 1004, VisitorRequest.Visit)]
		protected virtual void VisitPlIterationValueStat(OraPlIterationValueStat node, TContext ctx)
		{
			VisitPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1004, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterationValueStat(OraPlIterationValueStat node, TContext ctx)
		{
			BeforeChildrenPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1004, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterationValueStat(OraPlIterationValueStat node, TContext ctx)
		{
			AfterChildrenPlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1004, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterationValueStat(OraPlIterationValueStat node, TContext ctx)
		{
			EnterNodePlIterationValue(node, ctx);
		}
		[DelegateRequestAttribute(1, 1004, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterationValueStat(OraPlIterationValueStat node, TContext ctx)
		{
			ExitNodePlIterationValue(node, ctx);
		}
		/// <summary>
		/// The iterator (1005) is handled as a generic compound node. Its visit is delegated to
		/// VisitCompound, like the macro type and the iterand declarator.
		/// </summary>
		[DelegateRequestAttribute(1, 1005, VisitorRequest.Visit)]
		protected virtual void VisitPlIterator(OraPlIterator node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// BeforeChildrenCompound runs for the iterator node before its children are processed.
		/// </summary>
		[DelegateRequestAttribute(1, 1005, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlIterator(OraPlIterator node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
	}
}
