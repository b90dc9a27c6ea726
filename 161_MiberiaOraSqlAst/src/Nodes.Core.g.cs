using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Schema;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
namespace Miberia.Ora.Sql.Ast
{
	#region Nodes
	#region Program Units Nodes
	public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		#region OraPlDefaultExprAssign
		[DelegateRequest(1, 941, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlDefaultExprAssign(OraPlDefaultExprAssign node,TContext ctx) {
			AfterChildrenCompound(node,ctx);
		}

		[DelegateRequest(1, 941, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlDefaultExprAssign(OraPlDefaultExprAssign node,TContext ctx) {
			EnterNodeCompound(node,ctx);
		}

		[DelegateRequest(1, 941, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlDefaultExprAssign(OraPlDefaultExprAssign node,TContext ctx) {
			ExitNodeCompound(node,ctx);
		}
		#endregion
		#region OraPlExceptionDeclaration
		[DelegateRequest(1, 942, VisitorRequest.Visit)]
		protected virtual void VisitPlExceptionDeclaration(OraPlExceptionDeclaration node,TContext ctx) {
			VisitCompound(node,ctx);
		}

		[DelegateRequest(1, 942, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlExceptionDeclaration(OraPlExceptionDeclaration node,TContext ctx) {
			BeforeChildrenCompound(node,ctx);
		}

		[DelegateRequest(1, 942, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlExceptionDeclaration(OraPlExceptionDeclaration node,TContext ctx) {
			AfterChildrenCompound(node,ctx);
		}

		[DelegateRequest(1, 942, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlExceptionDeclaration(OraPlExceptionDeclaration node,TContext ctx) {
			EnterNodeCompound(node,ctx);
		}

		[DelegateRequest(1, 942, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlExceptionDeclaration(OraPlExceptionDeclaration node,TContext ctx) {
			ExitNodeCompound(node,ctx);
		}
		#endregion
		#region OraGeneralizedInvocationTarget
		[DelegateRequest(1, 943, VisitorRequest.Visit)]
		protected virtual void VisitGeneralizedInvocationTarget(OraGeneralizedInvocationTarget node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 943, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGeneralizedInvocationTarget(OraGeneralizedInvocationTarget node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 943, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGeneralizedInvocationTarget(OraGeneralizedInvocationTarget node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 943, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGeneralizedInvocationTarget(OraGeneralizedInvocationTarget node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 943, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGeneralizedInvocationTarget(OraGeneralizedInvocationTarget node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlCollectionExists
		[DelegateRequest(1, 944, VisitorRequest.Visit)]
		protected virtual void VisitPlCollectionExists(OraPlCollectionExists node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 944, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlCollectionExists(OraPlCollectionExists node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 944, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlCollectionExists(OraPlCollectionExists node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 944, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlCollectionExists(OraPlCollectionExists node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 944, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlCollectionExists(OraPlCollectionExists node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlCollectionNumericSubExpr
		[DelegateRequest(1, 945, VisitorRequest.Visit)]
		protected virtual void VisitPlCollectionNumericSubExpr(OraPlCollectionNumericSubExpr node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 945, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlCollectionNumericSubExpr(OraPlCollectionNumericSubExpr node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 945, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlCollectionNumericSubExpr(OraPlCollectionNumericSubExpr node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 945, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlCollectionNumericSubExpr(OraPlCollectionNumericSubExpr node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 945, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlCollectionNumericSubExpr(OraPlCollectionNumericSubExpr node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlConditionalPredicate
		[DelegateRequest(1, 946, VisitorRequest.Visit)]
		protected virtual void VisitPlConditionalPredicate(OraPlConditionalPredicate node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 946, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlConditionalPredicate(OraPlConditionalPredicate node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 946, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlConditionalPredicate(OraPlConditionalPredicate node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 946, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlConditionalPredicate(OraPlConditionalPredicate node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 946, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlConditionalPredicate(OraPlConditionalPredicate node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlExponentExpr
		[DelegateRequest(1, 947, VisitorRequest.Visit)]
		protected virtual void VisitPlExponentExpr(OraPlExponentExpr node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 947, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlExponentExpr(OraPlExponentExpr node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 947, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlExponentExpr(OraPlExponentExpr node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 947, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlExponentExpr(OraPlExponentExpr node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 947, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlExponentExpr(OraPlExponentExpr node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlNamedCursorPercentBoolean
		[DelegateRequest(1, 948, VisitorRequest.Visit)]
		protected virtual void VisitPlNamedCursorPercentBoolean(OraPlNamedCursorPercentBoolean node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 948, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlNamedCursorPercentBoolean(OraPlNamedCursorPercentBoolean node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 948, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlNamedCursorPercentBoolean(OraPlNamedCursorPercentBoolean node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 948, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlNamedCursorPercentBoolean(OraPlNamedCursorPercentBoolean node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 948, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlNamedCursorPercentBoolean(OraPlNamedCursorPercentBoolean node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlNamedCursorPercentNumeric
		[DelegateRequest(1, 949, VisitorRequest.Visit)]
		protected virtual void VisitPlNamedCursorPercentNumeric(OraPlNamedCursorPercentNumeric node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 949, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlNamedCursorPercentNumeric(OraPlNamedCursorPercentNumeric node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 949, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlNamedCursorPercentNumeric(OraPlNamedCursorPercentNumeric node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 949, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlNamedCursorPercentNumeric(OraPlNamedCursorPercentNumeric node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 949, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlNamedCursorPercentNumeric(OraPlNamedCursorPercentNumeric node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlPlaceHolderExpr
		[DelegateRequest(1, 950, VisitorRequest.Visit)]
		protected virtual void VisitPlPlaceHolderExpr(OraPlPlaceHolderExpr node,TContext ctx) {
			VisitExpr(node,ctx);
		}

		[DelegateRequest(1, 950, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPlaceHolderExpr(OraPlPlaceHolderExpr node,TContext ctx) {
			BeforeChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 950, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPlaceHolderExpr(OraPlPlaceHolderExpr node,TContext ctx) {
			AfterChildrenExpr(node,ctx);
		}

		[DelegateRequest(1, 950, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPlaceHolderExpr(OraPlPlaceHolderExpr node,TContext ctx) {
			EnterNodeExpr(node,ctx);
		}

		[DelegateRequest(1, 950, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPlaceHolderExpr(OraPlPlaceHolderExpr node,TContext ctx) {
			ExitNodeExpr(node,ctx);
		}
		#endregion
		#region OraPlSqlPercentBoolean
		[DelegateRequest(1, 951, VisitorRequest.Visit)]
		protected virtual void VisitPlSqlPercentBoolean(OraPlSqlPercentBoolean node,TContext ctx) {
			VisitPlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 951, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSqlPercentBoolean(OraPlSqlPercentBoolean node,TContext ctx) {
			BeforeChildrenPlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 951, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSqlPercentBoolean(OraPlSqlPercentBoolean node,TContext ctx) {
			AfterChildrenPlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 951, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSqlPercentBoolean(OraPlSqlPercentBoolean node,TContext ctx) {
			EnterNodePlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 951, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSqlPercentBoolean(OraPlSqlPercentBoolean node,TContext ctx) {
			ExitNodePlSqlCursorAttribute(node,ctx);
		}
		#endregion
		#region OraPlSqlPercentNumeric
		[DelegateRequest(1, 952, VisitorRequest.Visit)]
		protected virtual void VisitPlSqlPercentNumeric(OraPlSqlPercentNumeric node,TContext ctx) {
			VisitPlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 952, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSqlPercentNumeric(OraPlSqlPercentNumeric node,TContext ctx) {
			BeforeChildrenPlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 952, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSqlPercentNumeric(OraPlSqlPercentNumeric node,TContext ctx) {
			AfterChildrenPlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 952, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSqlPercentNumeric(OraPlSqlPercentNumeric node,TContext ctx) {
			EnterNodePlSqlCursorAttribute(node,ctx);
		}

		[DelegateRequest(1, 952, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSqlPercentNumeric(OraPlSqlPercentNumeric node,TContext ctx) {
			ExitNodePlSqlCursorAttribute(node,ctx);
		}
		#endregion
		#region OraPlExpressionTarget
		[DelegateRequest(1, 953, VisitorRequest.Visit)]
		protected virtual void VisitPlExpressionTarget(OraPlExpressionTarget node,TContext ctx) {
			VisitPlAssignStatementTarget(node,ctx);
		}

		[DelegateRequest(1, 953, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlExpressionTarget(OraPlExpressionTarget node,TContext ctx) {
			BeforeChildrenPlAssignStatementTarget(node,ctx);
		}

		[DelegateRequest(1, 953, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlExpressionTarget(OraPlExpressionTarget node,TContext ctx) {
			AfterChildrenPlAssignStatementTarget(node,ctx);
		}

		[DelegateRequest(1, 953, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlExpressionTarget(OraPlExpressionTarget node,TContext ctx) {
			EnterNodePlAssignStatementTarget(node,ctx);
		}

		[DelegateRequest(1, 953, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlExpressionTarget(OraPlExpressionTarget node,TContext ctx) {
			ExitNodePlAssignStatementTarget(node,ctx);
		}
		#endregion
		#region OraPlForAllStatement
		[DelegateRequest(1, 954, VisitorRequest.Visit)]
		protected virtual void VisitPlForAllStatement(OraPlForAllStatement node,TContext ctx) {
			VisitStat(node,ctx);
		}

		[DelegateRequest(1, 954, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlForAllStatement(OraPlForAllStatement node,TContext ctx) {
			BeforeChildrenStat(node,ctx);
		}

		[DelegateRequest(1, 954, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlForAllStatement(OraPlForAllStatement node,TContext ctx) {
			AfterChildrenStat(node,ctx);
		}

		[DelegateRequest(1, 954, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlForAllStatement(OraPlForAllStatement node,TContext ctx) {
			EnterNodeStat(node,ctx);
		}

		[DelegateRequest(1, 954, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlForAllStatement(OraPlForAllStatement node,TContext ctx) {
			ExitNodeStat(node,ctx);
		}
		#endregion
		#region OraPlForLoopStatement
		[DelegateRequest(1, 955, VisitorRequest.Visit)]
		protected virtual void VisitPlForLoopStatement(OraPlForLoopStatement node,TContext ctx) {
			VisitStat(node,ctx);
		}

		[DelegateRequest(1, 955, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlForLoopStatement(OraPlForLoopStatement node,TContext ctx) {
			BeforeChildrenStat(node,ctx);
		}

		[DelegateRequest(1, 955, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlForLoopStatement(OraPlForLoopStatement node,TContext ctx) {
			AfterChildrenStat(node,ctx);
		}

		[DelegateRequest(1, 955, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlForLoopStatement(OraPlForLoopStatement node,TContext ctx) {
			EnterNodeStat(node,ctx);
		}

		[DelegateRequest(1, 955, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlForLoopStatement(OraPlForLoopStatement node,TContext ctx) {
			ExitNodeStat(node,ctx);
		}
		#endregion
		#region OraPlFunctionDeclaration
		[DelegateRequest(1, 956, VisitorRequest.Visit)]
		protected virtual void VisitPlFunctionDeclaration(OraPlFunctionDeclaration node,TContext ctx) {
			VisitPlRoutineElement(node,ctx);
		}

		[DelegateRequest(1, 956, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlFunctionDeclaration(OraPlFunctionDeclaration node,TContext ctx) {
			BeforeChildrenPlRoutineElement(node,ctx);
		}

		[DelegateRequest(1, 956, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlFunctionDeclaration(OraPlFunctionDeclaration node,TContext ctx) {
			AfterChildrenPlRoutineElement(node,ctx);
		}

		[DelegateRequest(1, 956, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlFunctionDeclaration(OraPlFunctionDeclaration node,TContext ctx) {
			EnterNodePlRoutineElement(node,ctx);
		}
		#endregion
	}
	#endregion
	#endregion
}
