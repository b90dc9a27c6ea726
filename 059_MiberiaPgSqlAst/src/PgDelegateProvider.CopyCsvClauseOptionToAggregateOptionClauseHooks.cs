/*
 * Supplies overridable traversal hooks for PostgreSQL COPY statement nodes, their options and
 * clauses, and for aggregate argument and aggregate option nodes, with one method per node type
 * and visitor phase. No hook does any work of its own. Each passes the node and context unchanged
 * to the hook of a more general node kind: mostly the compound-node hooks, the where-clause hooks
 * for the COPY WHERE option, and the statement hooks for the COPY statement. The aggregate option
 * subtypes forward to the aggregate option hooks, which in turn forward to the compound hooks, so
 * one override at a general level reaches every kind that chains to it. Every method carries a
 * DelegateRequest attribute whose leading number is 1 throughout, followed by a per-type number
 * and the phase handled.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Provides means to register delegates for a set of nodes of related
    /// AST node types.
    /// </summary>
    /// <typeparam name="TContext">The type containig the scoped information for traversing
    /// nodes (e.g. in an inherited attributes situation).</typeparam>
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {			
    		/// <summary>
    		/// The five hooks for PgCopyCsvClauseOption share the per-type number 101, and only the
    		/// VisitorRequest argument tells them apart. The per-type number rises by one for each
    		/// node type in this file, from 101 up to 118 at the end.
    		/// </summary>
    		[DelegateRequest(1, 101, VisitorRequest.Visit)]
		protected virtual void VisitCopyCsvClauseOption(PgCopyCsvClauseOption node, TContext ctx)
		{
			// Forwarding makes the CSV option behave like any compound node. A subclass that
			// overrides this method without calling base stops that link for this node type only,
			// and the other compound-routed types here keep reaching VisitCompound.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 101, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyCsvClauseOption(PgCopyCsvClauseOption node, TContext ctx)
		{
			// Each phase forwards to the general hook of the same phase, so the order in which
			// phases fire for a compound node also holds for this option. This method changes only
			// what happens at this one phase.
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 101, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyCsvClauseOption(PgCopyCsvClauseOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 101, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyCsvClauseOption(PgCopyCsvClauseOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 101, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyCsvClauseOption(PgCopyCsvClauseOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Number 102 groups the delimiters option's hooks. Like the CSV option, all five route to
		/// the compound hooks rather than to an option-specific hook of their own.
		/// </summary>
		[DelegateRequest(1, 102, VisitorRequest.Visit)]
		protected virtual void VisitCopyDelimitersOption(PgCopyDelimitersOption node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyDelimitersOption(PgCopyDelimitersOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyDelimitersOption(PgCopyDelimitersOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyDelimitersOption(PgCopyDelimitersOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyDelimitersOption(PgCopyDelimitersOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.Visit)]
		protected virtual void VisitCopyFromOrToClauseOption(PgCopyFromOrToClauseOption node, TContext ctx)
		{
			// The FROM/TO option (number 103) is handled as a plain compound node. Specific
			// behaviour for it belongs in an override of this family of five methods.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyFromOrToClauseOption(PgCopyFromOrToClauseOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyFromOrToClauseOption(PgCopyFromOrToClauseOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyFromOrToClauseOption(PgCopyFromOrToClauseOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyFromOrToClauseOption(PgCopyFromOrToClauseOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Unlike its sibling COPY options, the WHERE option (number 104) is routed to the
		/// where-clause hooks instead of the compound ones. Logic written for ordinary WHERE
		/// clauses therefore also runs on it. The call compiles only because
		/// PgCopyWhereClauseOption converts to the node type those hooks accept.
		/// </summary>
		[DelegateRequest(1, 104, VisitorRequest.Visit)]
		protected virtual void VisitCopyWhereClauseOption(PgCopyWhereClauseOption node, TContext ctx)
		{
			VisitWhereClause(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyWhereClauseOption(PgCopyWhereClauseOption node, TContext ctx)
		{
			// The before-children step also goes to the where-clause family, so any context set up
			// there for ordinary WHERE clauses is set up here as well.
			BeforeChildrenWhereClause(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyWhereClauseOption(PgCopyWhereClauseOption node, TContext ctx)
		{
			AfterChildrenWhereClause(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyWhereClauseOption(PgCopyWhereClauseOption node, TContext ctx)
		{
			EnterNodeWhereClause(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyWhereClauseOption(PgCopyWhereClauseOption node, TContext ctx)
		{
			// The exit hook closes the where-clause route. Overriding Enter without Exit, or Exit
			// without Enter, leaves whatever the where-clause hooks pair up only half applied for
			// this node type.
			ExitNodeWhereClause(node, ctx);
		}
		/// <summary>
		/// Number 105 covers the clause-level WITH construct. The per-option hooks under number 106
		/// are a separate set of methods, so overriding one set does not affect the other.
		/// </summary>
		[DelegateRequest(1, 105, VisitorRequest.Visit)]
		protected virtual void VisitCopyWithClauseOption(PgCopyWithClauseOption node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyWithClauseOption(PgCopyWithClauseOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyWithClauseOption(PgCopyWithClauseOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyWithClauseOption(PgCopyWithClauseOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyWithClauseOption(PgCopyWithClauseOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The WITH option (106) has its own hooks that forward straight to compound, not through
		/// the WITH clause hooks above. A change to the clause hooks never reaches individual
		/// options.
		/// </summary>
		[DelegateRequest(1, 106, VisitorRequest.Visit)]
		protected virtual void VisitCopyWithOption(PgCopyWithOption node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyWithOption(PgCopyWithOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyWithOption(PgCopyWithOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyWithOption(PgCopyWithOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyWithOption(PgCopyWithOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The column option (107) is another direct compound route, with the same five phases as
		/// the other COPY options.
		/// </summary>
		[DelegateRequest(1, 107, VisitorRequest.Visit)]
		protected virtual void VisitCopyColumnOption(PgCopyColumnOption node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyColumnOption(PgCopyColumnOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyColumnOption(PgCopyColumnOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyColumnOption(PgCopyColumnOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyColumnOption(PgCopyColumnOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The query option (108) forwards each phase to the compound hooks. Any query nested
		/// inside it gets its own hooks when visited as a separate node.
		/// </summary>
		[DelegateRequest(1, 108, VisitorRequest.Visit)]
		protected virtual void VisitCopyQueryOption(PgCopyQueryOption node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyQueryOption(PgCopyQueryOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyQueryOption(PgCopyQueryOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyQueryOption(PgCopyQueryOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyQueryOption(PgCopyQueryOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Number 109 groups the COPY statement hooks, which route to the statement family instead
		/// of compound. Code that handles every statement kind in one place therefore covers COPY
		/// too.
		/// </summary>
		[DelegateRequest(1, 109, VisitorRequest.Visit)]
		protected virtual void VisitCopyStatement(PgCopyStatement node, TContext ctx)
		{
			// Overriding VisitStat affects this statement as well as every other node routed to
			// the statement hooks. Overriding this method affects COPY alone.
			VisitStat(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCopyStatement(PgCopyStatement node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCopyStatement(PgCopyStatement node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCopyStatement(PgCopyStatement node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCopyStatement(PgCopyStatement node, TContext ctx)
		{
			// This exit hook ends the COPY statement's statement-level route and mirrors
			// EnterNodeCopyStatement, so both should change together when that pairing matters.
			ExitNodeStat(node, ctx);
		}
		/// <summary>
		/// The aggregate argument (110) and its list clause (111) both go straight to compound.
		/// Neither passes through the aggregate option hooks used by numbers 112 to 117.
		/// </summary>
		[DelegateRequest(1, 110, VisitorRequest.Visit)]
		protected virtual void VisitAggregateArgument(PgAggregateArgument node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateArgument(PgAggregateArgument node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateArgument(PgAggregateArgument node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateArgument(PgAggregateArgument node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateArgument(PgAggregateArgument node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The argument list clause is handled independently of its element type: overriding the
		/// argument hooks does not change how the list clause itself is visited.
		/// </summary>
		[DelegateRequest(1, 111, VisitorRequest.Visit)]
		protected virtual void VisitAggregateArgumentListClause(PgAggregateArgumentListClause node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateArgumentListClause(PgAggregateArgumentListClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateArgumentListClause(PgAggregateArgumentListClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateArgumentListClause(PgAggregateArgumentListClause node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateArgumentListClause(PgAggregateArgumentListClause node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The expression option (112) goes one level up, to the aggregate option hooks. For
		/// example, at Visit the call runs VisitAggregateExpressionOption, then
		/// VisitAggregateOption, then VisitCompound. That is two forwarding steps before reaching
		/// the general handler.
		/// </summary>
		[DelegateRequest(1, 112, VisitorRequest.Visit)]
		protected virtual void VisitAggregateExpressionOption(PgAggregateExpressionOption node, TContext ctx)
		{
			// Forwarding to VisitAggregateOption instead of directly to VisitCompound lets a
			// single override of the aggregate option hooks cover this subtype without touching
			// compound nodes in general.
			VisitAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateExpressionOption(PgAggregateExpressionOption node, TContext ctx)
		{
			BeforeChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateExpressionOption(PgAggregateExpressionOption node, TContext ctx)
		{
			AfterChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateExpressionOption(PgAggregateExpressionOption node, TContext ctx)
		{
			EnterNodeAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateExpressionOption(PgAggregateExpressionOption node, TContext ctx)
		{
			ExitNodeAggregateOption(node, ctx);
		}
		/// <summary>
		/// The final-function modify option (113) follows the same two-step route through the
		/// aggregate option hooks.
		/// </summary>
		[DelegateRequest(1, 113, VisitorRequest.Visit)]
		protected virtual void VisitAggregateFinalFuncModifyOption(PgAggregateFinalFuncModifyOption node, TContext ctx)
		{
			VisitAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateFinalFuncModifyOption(PgAggregateFinalFuncModifyOption node, TContext ctx)
		{
			BeforeChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateFinalFuncModifyOption(PgAggregateFinalFuncModifyOption node, TContext ctx)
		{
			AfterChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateFinalFuncModifyOption(PgAggregateFinalFuncModifyOption node, TContext ctx)
		{
			EnterNodeAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateFinalFuncModifyOption(PgAggregateFinalFuncModifyOption node, TContext ctx)
		{
			ExitNodeAggregateOption(node, ctx);
		}
		/// <summary>
		/// The name option (114) shares that route, so it is treated exactly like the other
		/// aggregate option subtypes unless its own hooks are overridden.
		/// </summary>
		[DelegateRequest(1, 114, VisitorRequest.Visit)]
		protected virtual void VisitAggregateNameOption(PgAggregateNameOption node, TContext ctx)
		{
			VisitAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateNameOption(PgAggregateNameOption node, TContext ctx)
		{
			BeforeChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateNameOption(PgAggregateNameOption node, TContext ctx)
		{
			AfterChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateNameOption(PgAggregateNameOption node, TContext ctx)
		{
			EnterNodeAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateNameOption(PgAggregateNameOption node, TContext ctx)
		{
			ExitNodeAggregateOption(node, ctx);
		}
		/// <summary>
		/// These hooks (115) are the hub for five subtypes: the expression, final-function modify,
		/// name, parallel and type options (112, 113, 114, 116, 117). An override here reaches all
		/// five unless one of them overrides its own hook without calling base.
		/// </summary>
		[DelegateRequest(1, 115, VisitorRequest.Visit)]
		protected virtual void VisitAggregateOption(PgAggregateOption node, TContext ctx)
		{
			// A PgAggregateOption reaches compound in one step, and each subtype reaches it in
			// two. If an override here does not call base, all five subtypes stop reaching
			// VisitCompound through this route.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateOption(PgAggregateOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateOption(PgAggregateOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateOption(PgAggregateOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateOption(PgAggregateOption node, TContext ctx)
		{
			// The exit hook at this hub is where every aggregate option subtype's ExitNode passes
			// on its way to compound handling.
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The parallel option (116) forwards each phase to the aggregate option hub, like its
		/// siblings numbered 112 to 114.
		/// </summary>
		[DelegateRequest(1, 116, VisitorRequest.Visit)]
		protected virtual void VisitAggregateParallelOption(PgAggregateParallelOption node, TContext ctx)
		{
			VisitAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateParallelOption(PgAggregateParallelOption node, TContext ctx)
		{
			BeforeChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateParallelOption(PgAggregateParallelOption node, TContext ctx)
		{
			AfterChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateParallelOption(PgAggregateParallelOption node, TContext ctx)
		{
			EnterNodeAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateParallelOption(PgAggregateParallelOption node, TContext ctx)
		{
			ExitNodeAggregateOption(node, ctx);
		}
		/// <summary>
		/// The type option (117) is the last subtype routed through the hub. Its five hooks mirror
		/// the parallel option's hooks one for one.
		/// </summary>
		[DelegateRequest(1, 117, VisitorRequest.Visit)]
		protected virtual void VisitAggregateTypeOption(PgAggregateTypeOption node, TContext ctx)
		{
			VisitAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateTypeOption(PgAggregateTypeOption node, TContext ctx)
		{
			BeforeChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateTypeOption(PgAggregateTypeOption node, TContext ctx)
		{
			AfterChildrenAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateTypeOption(PgAggregateTypeOption node, TContext ctx)
		{
			EnterNodeAggregateOption(node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAggregateTypeOption(PgAggregateTypeOption node, TContext ctx)
		{
			ExitNodeAggregateOption(node, ctx);
		}
		/// <summary>
		/// The option clause (118) that holds aggregate options forwards straight to compound.
		/// Overriding the aggregate option hub therefore does not change how the enclosing clause
		/// is visited.
		/// </summary>
		[DelegateRequest(1, 118, VisitorRequest.Visit)]
		protected virtual void VisitAggregateOptionClause(PgAggregateOptionClause node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 118, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAggregateOptionClause(PgAggregateOptionClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 118, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAggregateOptionClause(PgAggregateOptionClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 118, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAggregateOptionClause(PgAggregateOptionClause node, TContext ctx)
		{
			// The enter step passes the clause and context to the compound enter hook unchanged,
			// as every other compound-routed type in this file does.
			EnterNodeCompound(node, ctx);
		}
}
}
