/*
 * Forwards visitor callbacks for a set of BQ node types to the handlers of more general node
 * shapes: compounds, statements, casts, language names, expression names, parameter declarations,
 * start options, constraint names, exception conditions and function creation. A BQ node therefore
 * gets the same treatment as its general shape unless a subclass overrides its handler here. Each
 * method carries a DelegateRequest attribute whose first argument is 1, whose second argument is
 * shared by all handlers of one node type (16 through 31 in this file), and whose VisitorRequest
 * names the phase. Each forwarder calls the handler of that same phase. The methods keep no state
 * of their own: the node and the caller's TContext pass through unchanged.
 */
#nullable disable
using Zenletia.Common.Tools;
#pragma warning disable CS1591
#pragma warning disable CS0109
#pragma warning restore CS8019
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Miberia.BQ.Sql.Ast
{
	public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Column definition lists are handled as plain compounds. This group declares
		/// AfterChildren, EnterNode and ExitNode handlers, and each one maps to the compound
		/// handler of the same phase.
		/// </summary>
		[DelegateRequest(1, 16, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColumnDefinitionList(BQColumnDefinitionList node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// The EnterNode phase of a column definition list reuses EnterNodeCompound. Overriding
		/// this method changes entry behaviour for column definition lists without touching any
		/// other compound node.
		/// </summary>
		[DelegateRequest(1, 16, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColumnDefinitionList(BQColumnDefinitionList node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 16, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColumnDefinitionList(BQColumnDefinitionList node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}


		/// <summary>
		/// The cast to SqlConstraintNameDefinition keeps this call from binding back to this same
		/// method. With a BQConstraintNameDefinition argument, overload resolution picks the BQ
		/// overload, so the uncast call would recurse until the stack overflows. The same cast
		/// appears in each of the five handlers below.
		/// </summary>
		[DelegateRequest(1, 17, VisitorRequest.Visit)]
		protected virtual void VisitConstraintNameDefinition(BQConstraintNameDefinition node, TContext ctx)
		{
			VisitConstraintNameDefinition((SqlConstraintNameDefinition)node, ctx);
		}

		[DelegateRequest(1, 17, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstraintNameDefinition(BQConstraintNameDefinition node, TContext ctx)
		{
			BeforeChildrenConstraintNameDefinition((SqlConstraintNameDefinition)node, ctx);
		}

		[DelegateRequest(1, 17, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstraintNameDefinition(BQConstraintNameDefinition node, TContext ctx)
		{
			AfterChildrenConstraintNameDefinition((SqlConstraintNameDefinition)node, ctx);
		}

		[DelegateRequest(1, 17, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstraintNameDefinition(BQConstraintNameDefinition node, TContext ctx)
		{
			EnterNodeConstraintNameDefinition((SqlConstraintNameDefinition)node, ctx);
		}

		[DelegateRequest(1, 17, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConstraintNameDefinition(BQConstraintNameDefinition node, TContext ctx)
		{
			ExitNodeConstraintNameDefinition((SqlConstraintNameDefinition)node, ctx);
		}


		/// <summary>
		/// A default collate node has no handling of its own and is processed purely as a compound
		/// in every phase. No cast is needed because no VisitCompound overload taking a BQ type is
		/// declared in this class.
		/// </summary>
		[DelegateRequest(1, 18, VisitorRequest.Visit)]
		protected virtual void VisitDefaultCollate(BQDefaultCollate node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 18, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefaultCollate(BQDefaultCollate node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 18, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefaultCollate(BQDefaultCollate node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 18, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefaultCollate(BQDefaultCollate node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 18, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefaultCollate(BQDefaultCollate node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}


		/// <summary>
		/// Exception conditions are routed to the SqlExceptionCondition handlers. As with
		/// constraint names, the cast is what selects the general overload instead of this one, so
		/// removing it from any of these five calls turns the call into self-recursion.
		/// </summary>
		[DelegateRequest(1, 19, VisitorRequest.Visit)]
		protected virtual void VisitExceptionCondition(BQExceptionCondition node, TContext ctx)
		{
			VisitExceptionCondition((SqlExceptionCondition)node, ctx);
		}

		[DelegateRequest(1, 19, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExceptionCondition(BQExceptionCondition node, TContext ctx)
		{
			BeforeChildrenExceptionCondition((SqlExceptionCondition)node, ctx);
		}

		[DelegateRequest(1, 19, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExceptionCondition(BQExceptionCondition node, TContext ctx)
		{
			AfterChildrenExceptionCondition((SqlExceptionCondition)node, ctx);
		}

		[DelegateRequest(1, 19, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExceptionCondition(BQExceptionCondition node, TContext ctx)
		{
			EnterNodeExceptionCondition((SqlExceptionCondition)node, ctx);
		}

		[DelegateRequest(1, 19, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExceptionCondition(BQExceptionCondition node, TContext ctx)
		{
			ExitNodeExceptionCondition((SqlExceptionCondition)node, ctx);
		}


		/// <summary>
		/// Options nodes are processed as compounds. A subclass that needs to inspect options
		/// overrides these handlers and can still call the base method to keep the compound
		/// behaviour.
		/// </summary>
		[DelegateRequest(1, 20, VisitorRequest.Visit)]
		protected virtual void VisitOptions(BQOptions node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 20, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOptions(BQOptions node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 20, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOptions(BQOptions node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 20, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOptions(BQOptions node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 20, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOptions(BQOptions node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}


		/// <summary>
		/// The node is passed without a cast, so the call binds to whichever LanguageName overload
		/// accepts a BQPythonLanguage. The specific-language group below reaches the same family
		/// through an explicit SqlLanguageName cast.
		/// </summary>
		[DelegateRequest(1, 21, VisitorRequest.Visit)]
		protected virtual void VisitPythonLanguage(BQPythonLanguage node, TContext ctx)
		{
			VisitLanguageName(node, ctx);
		}

		[DelegateRequest(1, 21, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPythonLanguage(BQPythonLanguage node, TContext ctx)
		{
			BeforeChildrenLanguageName(node, ctx);
		}

		[DelegateRequest(1, 21, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPythonLanguage(BQPythonLanguage node, TContext ctx)
		{
			AfterChildrenLanguageName(node, ctx);
		}

		[DelegateRequest(1, 21, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePythonLanguage(BQPythonLanguage node, TContext ctx)
		{
			EnterNodeLanguageName(node, ctx);
		}

		[DelegateRequest(1, 21, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePythonLanguage(BQPythonLanguage node, TContext ctx)
		{
			ExitNodeLanguageName(node, ctx);
		}


		/// <summary>
		/// A safe cast is processed as an ordinary SqlCast in every phase, so any logic attached to
		/// casts also runs for safe casts. A subclass that must tell the two apart overrides these
		/// handlers.
		/// </summary>
		[DelegateRequest(1, 22, VisitorRequest.Visit)]
		protected virtual void VisitSafeCast(BQSafeCast node, TContext ctx)
		{
			VisitCast((SqlCast)node, ctx);
		}

		[DelegateRequest(1, 22, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSafeCast(BQSafeCast node, TContext ctx)
		{
			BeforeChildrenCast((SqlCast)node, ctx);
		}

		[DelegateRequest(1, 22, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSafeCast(BQSafeCast node, TContext ctx)
		{
			AfterChildrenCast((SqlCast)node, ctx);
		}

		[DelegateRequest(1, 22, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSafeCast(BQSafeCast node, TContext ctx)
		{
			EnterNodeCast((SqlCast)node, ctx);
		}

		[DelegateRequest(1, 22, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSafeCast(BQSafeCast node, TContext ctx)
		{
			ExitNodeCast((SqlCast)node, ctx);
		}


		/// <summary>
		/// Setting a local variable is treated as a plain SqlStat. The explicit cast names the
		/// SqlStat overload of each target, so the call does not depend on how BQSetLocalVariable
		/// relates to BQStat, whose own overloads are declared in this class.
		/// </summary>
		[DelegateRequest(1, 23, VisitorRequest.Visit)]
		protected virtual void VisitSetLocalVariable(BQSetLocalVariable node, TContext ctx)
		{
			VisitStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 23, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetLocalVariable(BQSetLocalVariable node, TContext ctx)
		{
			BeforeChildrenStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 23, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetLocalVariable(BQSetLocalVariable node, TContext ctx)
		{
			AfterChildrenStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 23, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetLocalVariable(BQSetLocalVariable node, TContext ctx)
		{
			EnterNodeStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 23, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetLocalVariable(BQSetLocalVariable node, TContext ctx)
		{
			ExitNodeStat((SqlStat)node, ctx);
		}


		/// <summary>
		/// The SqlLanguageName cast pins each call to that overload of the LanguageName handlers.
		/// </summary>
		[DelegateRequest(1, 24, VisitorRequest.Visit)]
		protected virtual void VisitSpecificLanguage(BQSpecificLanguage node, TContext ctx)
		{
			VisitLanguageName((SqlLanguageName)node, ctx);
		}

		[DelegateRequest(1, 24, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSpecificLanguage(BQSpecificLanguage node, TContext ctx)
		{
			BeforeChildrenLanguageName((SqlLanguageName)node, ctx);
		}

		[DelegateRequest(1, 24, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSpecificLanguage(BQSpecificLanguage node, TContext ctx)
		{
			AfterChildrenLanguageName((SqlLanguageName)node, ctx);
		}

		[DelegateRequest(1, 24, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSpecificLanguage(BQSpecificLanguage node, TContext ctx)
		{
			EnterNodeLanguageName((SqlLanguageName)node, ctx);
		}

		[DelegateRequest(1, 24, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSpecificLanguage(BQSpecificLanguage node, TContext ctx)
		{
			ExitNodeLanguageName((SqlLanguageName)node, ctx);
		}


		/// <summary>
		/// Each handler in this group shares its name with the SqlStat handler it calls, so the
		/// cast is required. Trace for a BQStat in the Visit phase: VisitStat(BQStat) receives it,
		/// casts it to SqlStat, and VisitStat(SqlStat) does the work. Without the cast, the call
		/// would bind to VisitStat(BQStat) again and never return.
		/// </summary>
		[DelegateRequest(1, 25, VisitorRequest.Visit)]
		protected virtual void VisitStat(BQStat node, TContext ctx)
		{
			VisitStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 25, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStat(BQStat node, TContext ctx)
		{
			BeforeChildrenStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 25, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStat(BQStat node, TContext ctx)
		{
			AfterChildrenStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 25, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStat(BQStat node, TContext ctx)
		{
			EnterNodeStat((SqlStat)node, ctx);
		}

		[DelegateRequest(1, 25, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStat(BQStat node, TContext ctx)
		{
			ExitNodeStat((SqlStat)node, ctx);
		}


		/// <summary>
		/// System variable names are visited as expression names, so handling written for ExprName
		/// nodes also applies to them.
		/// </summary>
		[DelegateRequest(1, 26, VisitorRequest.Visit)]
		protected virtual void VisitSystemVariableName(BQSystemVariableName node, TContext ctx)
		{
			VisitExprName(node, ctx);
		}

		[DelegateRequest(1, 26, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSystemVariableName(BQSystemVariableName node, TContext ctx)
		{
			BeforeChildrenExprName(node, ctx);
		}

		[DelegateRequest(1, 26, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSystemVariableName(BQSystemVariableName node, TContext ctx)
		{
			AfterChildrenExprName(node, ctx);
		}

		[DelegateRequest(1, 26, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSystemVariableName(BQSystemVariableName node, TContext ctx)
		{
			EnterNodeExprName(node, ctx);
		}

		[DelegateRequest(1, 26, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSystemVariableName(BQSystemVariableName node, TContext ctx)
		{
			ExitNodeExprName(node, ctx);
		}


		/// <summary>
		/// Aggregate parameter declarations reuse the ParameterDeclarationValue handlers in all
		/// five phases.
		/// </summary>
		[DelegateRequest(1, 27, VisitorRequest.Visit)]
		protected virtual void VisitAggregateParameterDeclaration(BQAggregateParameterDeclaration node, TContext ctx)
		{
			VisitParameterDeclarationValue(node, ctx);
		}

		[DelegateRequest(1, 27, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateParameterDeclaration(BQAggregateParameterDeclaration node, TContext ctx)
		{
			BeforeChildrenParameterDeclarationValue(node, ctx);
		}

		[DelegateRequest(1, 27, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateParameterDeclaration(BQAggregateParameterDeclaration node, TContext ctx)
		{
			AfterChildrenParameterDeclarationValue(node, ctx);
		}

		[DelegateRequest(1, 27, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateParameterDeclaration(BQAggregateParameterDeclaration node, TContext ctx)
		{
			EnterNodeParameterDeclarationValue(node, ctx);
		}

		[DelegateRequest(1, 27, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateParameterDeclaration(BQAggregateParameterDeclaration node, TContext ctx)
		{
			ExitNodeParameterDeclarationValue(node, ctx);
		}


		/// <summary>
		/// Aggregate start options are forwarded to the StartOption handlers of the same phase.
		/// </summary>
		[DelegateRequest(1, 28, VisitorRequest.Visit)]
		protected virtual void VisitAggregateStartOption(BQAggregateStartOption node, TContext ctx)
		{
			VisitStartOption(node, ctx);
		}

		[DelegateRequest(1, 28, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateStartOption(BQAggregateStartOption node, TContext ctx)
		{
			BeforeChildrenStartOption(node, ctx);
		}

		[DelegateRequest(1, 28, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateStartOption(BQAggregateStartOption node, TContext ctx)
		{
			AfterChildrenStartOption(node, ctx);
		}

		[DelegateRequest(1, 28, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateStartOption(BQAggregateStartOption node, TContext ctx)
		{
			EnterNodeStartOption(node, ctx);
		}

		[DelegateRequest(1, 28, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateStartOption(BQAggregateStartOption node, TContext ctx)
		{
			ExitNodeStartOption(node, ctx);
		}


		/// <summary>
		/// Connection clauses are handled as compounds. The SqlCompound cast pins each call to that
		/// overload of the compound handlers.
		/// </summary>
		[DelegateRequest(1, 29, VisitorRequest.Visit)]
		protected virtual void VisitConnectionClause(BQConnectionClause node, TContext ctx)
		{
			VisitCompound((SqlCompound)node, ctx);
		}

		[DelegateRequest(1, 29, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConnectionClause(BQConnectionClause node, TContext ctx)
		{
			BeforeChildrenCompound((SqlCompound)node, ctx);
		}

		[DelegateRequest(1, 29, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConnectionClause(BQConnectionClause node, TContext ctx)
		{
			AfterChildrenCompound((SqlCompound)node, ctx);
		}

		[DelegateRequest(1, 29, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConnectionClause(BQConnectionClause node, TContext ctx)
		{
			EnterNodeCompound((SqlCompound)node, ctx);
		}

		[DelegateRequest(1, 29, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConnectionClause(BQConnectionClause node, TContext ctx)
		{
			ExitNodeCompound((SqlCompound)node, ctx);
		}


		/// <summary>
		/// Same-name forwarding again. Casting to SqlCreateFunction is what reaches the general
		/// create-function logic, and without the cast every phase here would call itself.
		/// </summary>
		[DelegateRequest(1, 30, VisitorRequest.Visit)]
		protected virtual void VisitCreateFunction(BQCreateFunction node, TContext ctx)
		{
			VisitCreateFunction((SqlCreateFunction)node, ctx);
		}

		[DelegateRequest(1, 30, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateFunction(BQCreateFunction node, TContext ctx)
		{
			BeforeChildrenCreateFunction((SqlCreateFunction)node, ctx);
		}

		[DelegateRequest(1, 30, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateFunction(BQCreateFunction node, TContext ctx)
		{
			AfterChildrenCreateFunction((SqlCreateFunction)node, ctx);
		}

		[DelegateRequest(1, 30, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateFunction(BQCreateFunction node, TContext ctx)
		{
			EnterNodeCreateFunction((SqlCreateFunction)node, ctx);
		}

		[DelegateRequest(1, 30, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateFunction(BQCreateFunction node, TContext ctx)
		{
			ExitNodeCreateFunction((SqlCreateFunction)node, ctx);
		}


		/// <summary>
		/// Remote functions are processed as compounds. This group declares Visit and
		/// BeforeChildren handlers that forward to VisitCompound and BeforeChildrenCompound.
		/// </summary>
		[DelegateRequest(1, 31, VisitorRequest.Visit)]
		protected virtual void VisitRemoteFunction(BQRemoteFunction node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		/// <summary>
		/// The BeforeChildren phase of a remote function reuses the compound handler. Override this
		/// method to act on a remote function before its children are processed.
		/// </summary>
		[DelegateRequest(1, 31, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRemoteFunction(BQRemoteFunction node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

	}
}
