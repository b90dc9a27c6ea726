/*
 * Supplies per-node-type visitor hooks for a range of SQL syntax-tree node types, each tagged with
 * a DelegateRequest attribute that names the visitor phase it answers. None of the hooks in this
 * file does work of its own. Each passes its node and context, unchanged, to the handler for the
 * same phase of a broader category: compound nodes, iteration controls, property clauses or
 * partition-by-value arguments. Every hook is protected virtual, so a subclass can change one node
 * type's phase alone. It can also override a category handler, which changes every node type
 * routed to that handler here at once. No field or shared state is read or written here; whatever
 * the context object carries passes straight through to the category handler.
 */
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Every attribute here takes three arguments. The first is 1 throughout. The second is
		/// shared by all phase hooks of one node type and differs from one node type to the next,
		/// 1005 up to 1022. The third selects the phase this method serves.
		/// </summary>
		[DelegateRequest(1,1005,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlIterator(global::Miberia.Ora.Sql.Ast.OraPlIterator node, TContext ctx)
		{
			// An OraPlIterator gets exactly the AfterChildren behaviour of any other compound
			// node. An override of this method that still wants that behaviour must call
			// AfterChildrenCompound itself or call this base version.
			AfterChildrenCompound( node, ctx );
		}
		/// <summary>
		/// The enter and exit hooks for this node type both forward to the compound handlers. If a
		/// subclass overrides only one of them, the other side keeps the compound behaviour.
		/// </summary>
		[DelegateRequest(1,1005,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlIterator(global::Miberia.Ora.Sql.Ast.OraPlIterator node, TContext ctx)
		{
			// The node is handed over as is, with no cast or check, so a null node reaches
			// EnterNodeCompound unchanged and whatever that handler does with it applies.
			EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1005,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlIterator(global::Miberia.Ora.Sql.Ast.OraPlIterator node, TContext ctx)
		{
			// The exit phase mirrors the enter phase above. Each reaches the compound handler of
			// the same name.
			ExitNodeCompound( node, ctx );
		}
		/// <summary>
		/// Node type 1006 receives one hook for each of the five phases. All of them forward to the
		/// matching Compound handler.
		/// </summary>
		[DelegateRequest(1,1006,VisitorRequest.Visit)]
		protected virtual void VisitPlPredClauseSeqWhen(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhen node, TContext ctx)
		{
			// Because this call is virtual, a subclass override of VisitCompound runs here too.
			// That change would reach every compound-routed node type in this file, not just this
			// one.
			VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1006,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPredClauseSeqWhen(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhen node, TContext ctx)
		{
			// The before-children and after-children hooks of a node type are separate methods.
			// Overriding one leaves the other forwarding to its compound counterpart.
			BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1006,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPredClauseSeqWhen(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhen node, TContext ctx)
		{
			AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1006,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPredClauseSeqWhen(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhen node, TContext ctx)
		{
			EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1006,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPredClauseSeqWhen(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhen node, TContext ctx)
		{
			ExitNodeCompound( node, ctx );
		}
		/// <summary>
		/// Node type 1007 is wired exactly like 1006 above. Changing a Compound handler therefore
		/// alters both node types together unless either one is overridden on its own.
		/// </summary>
		[DelegateRequest(1,1007,VisitorRequest.Visit)]
		protected virtual void VisitPlPredClauseSeqWhile(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhile node, TContext ctx)
		{
			// The visit phase forwards to VisitCompound, the same target as the hook for 1006.
			VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1007,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPredClauseSeqWhile(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhile node, TContext ctx)
		{
			BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1007,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPredClauseSeqWhile(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhile node, TContext ctx)
		{
			AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1007,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPredClauseSeqWhile(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhile node, TContext ctx)
		{
			EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1007,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPredClauseSeqWhile(global::Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhile node, TContext ctx)
		{
			// The exit hook is the last of the five for this node type and forwards to
			// ExitNodeCompound like its siblings.
			ExitNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1008,VisitorRequest.Visit)]
		protected virtual void VisitPlQualIterationCtl(global::Miberia.Ora.Sql.Ast.OraPlQualIterationCtl node, TContext ctx)
		{
			// The explicit this qualifier makes no difference to dispatch. The call is still
			// virtual, so an override of VisitCompound in a subclass still runs for this node
			// type.
			this.VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1008,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlQualIterationCtl(global::Miberia.Ora.Sql.Ast.OraPlQualIterationCtl node, TContext ctx)
		{
			this.BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1008,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlQualIterationCtl(global::Miberia.Ora.Sql.Ast.OraPlQualIterationCtl node, TContext ctx)
		{
			this.AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1008,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlQualIterationCtl(global::Miberia.Ora.Sql.Ast.OraPlQualIterationCtl node, TContext ctx)
		{
			// The same applies to the enter hook: qualifying the call with this does not bypass a
			// derived override of EnterNodeCompound.
			this.EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1008,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlQualIterationCtl(global::Miberia.Ora.Sql.Ast.OraPlQualIterationCtl node, TContext ctx)
		{
			this.ExitNodeCompound( node, ctx );
		}
		/// <summary>
		/// Node type 1009 leaves the compound route. Its hooks forward to the iteration-control
		/// handlers, so repeat expressions share whatever those handlers do.
		/// </summary>
		[DelegateRequest(1,1009,VisitorRequest.Visit)]
		protected virtual void VisitPlRepeatExpr(global::Miberia.Ora.Sql.Ast.OraPlRepeatExpr node, TContext ctx)
		{
			// This call compiles only because VisitPlIterationControl accepts an OraPlRepeatExpr
			// as its node argument. If the parameter type of that method changes, this forwarding
			// must change with it.
			VisitPlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1009,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlRepeatExpr(global::Miberia.Ora.Sql.Ast.OraPlRepeatExpr node, TContext ctx)
		{
			BeforeChildrenPlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1009,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlRepeatExpr(global::Miberia.Ora.Sql.Ast.OraPlRepeatExpr node, TContext ctx)
		{
			AfterChildrenPlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1009,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlRepeatExpr(global::Miberia.Ora.Sql.Ast.OraPlRepeatExpr node, TContext ctx)
		{
			EnterNodePlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1009,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlRepeatExpr(global::Miberia.Ora.Sql.Ast.OraPlRepeatExpr node, TContext ctx)
		{
			ExitNodePlIterationControl( node, ctx );
		}
		/// <summary>
		/// Node type 1010 also goes to the iteration-control handlers. Repeat expressions and
		/// stepped controls therefore get the same default behaviour in every phase.
		/// </summary>
		[DelegateRequest(1,1010,VisitorRequest.Visit)]
		protected virtual void VisitPlSteppedControl(global::Miberia.Ora.Sql.Ast.OraPlSteppedControl node, TContext ctx)
		{
			// An override of VisitPlIterationControl affects both 1009 and 1010 unless one of
			// their own Visit hooks is overridden as well.
			VisitPlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1010,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSteppedControl(global::Miberia.Ora.Sql.Ast.OraPlSteppedControl node, TContext ctx)
		{
			BeforeChildrenPlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1010,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSteppedControl(global::Miberia.Ora.Sql.Ast.OraPlSteppedControl node, TContext ctx)
		{
			AfterChildrenPlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1010,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlSteppedControl(global::Miberia.Ora.Sql.Ast.OraPlSteppedControl node, TContext ctx)
		{
			EnterNodePlIterationControl( node, ctx );
		}
		[DelegateRequest(1,1010,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlSteppedControl(global::Miberia.Ora.Sql.Ast.OraPlSteppedControl node, TContext ctx)
		{
			ExitNodePlIterationControl( node, ctx );
		}
		/// <summary>
		/// Node types 1011, 1012 and 1017 form a third group. Their hooks forward to the
		/// property-clause handlers rather than to the compound ones.
		/// </summary>
		[DelegateRequest(1,1011,VisitorRequest.Visit)]
		protected virtual void VisitPlDeterministicClause(global::Miberia.Ora.Sql.Ast.OraPlDeterministicClause node, TContext ctx)
		{
			// The deterministic clause is handed to VisitPlPropertyClause unchanged. Any
			// node-specific handling has to go in an override of this method.
			VisitPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1011,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlDeterministicClause(global::Miberia.Ora.Sql.Ast.OraPlDeterministicClause node, TContext ctx)
		{
			BeforeChildrenPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1011,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlDeterministicClause(global::Miberia.Ora.Sql.Ast.OraPlDeterministicClause node, TContext ctx)
		{
			AfterChildrenPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1011,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlDeterministicClause(global::Miberia.Ora.Sql.Ast.OraPlDeterministicClause node, TContext ctx)
		{
			EnterNodePlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1011,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlDeterministicClause(global::Miberia.Ora.Sql.Ast.OraPlDeterministicClause node, TContext ctx)
		{
			ExitNodePlPropertyClause( node, ctx );
		}
		/// <summary>
		/// The parallel-enable clause takes the same property-clause route as the deterministic
		/// clause, phase for phase.
		/// </summary>
		[DelegateRequest(1,1012,VisitorRequest.Visit)]
		protected virtual void VisitPlParallelEnableClause(global::Miberia.Ora.Sql.Ast.OraPlParallelEnableClause node, TContext ctx)
		{
			VisitPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1012,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlParallelEnableClause(global::Miberia.Ora.Sql.Ast.OraPlParallelEnableClause node, TContext ctx)
		{
			BeforeChildrenPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1012,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlParallelEnableClause(global::Miberia.Ora.Sql.Ast.OraPlParallelEnableClause node, TContext ctx)
		{
			// The after-children phase again pairs with AfterChildrenPlPropertyClause, keeping all
			// five phases of this node type inside one category.
			AfterChildrenPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1012,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlParallelEnableClause(global::Miberia.Ora.Sql.Ast.OraPlParallelEnableClause node, TContext ctx)
		{
			EnterNodePlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1012,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlParallelEnableClause(global::Miberia.Ora.Sql.Ast.OraPlParallelEnableClause node, TContext ctx)
		{
			ExitNodePlPropertyClause( node, ctx );
		}
		/// <summary>
		/// The general partition-argument node, 1013, forwards to the compound handlers. The three
		/// specific partition forms that follow, 1014 to 1016, forward to the partition-by-value
		/// handlers instead. The two paths are independent.
		/// </summary>
		[DelegateRequest(1,1013,VisitorRequest.Visit)]
		protected virtual void VisitPlPartitionArgumentBy(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentBy node, TContext ctx)
		{
			// Overriding VisitPlPartitionArgumentByValue does not change this node type, because
			// its visit phase reaches VisitCompound directly.
			VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1013,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPartitionArgumentBy(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentBy node, TContext ctx)
		{
			BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1013,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPartitionArgumentBy(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentBy node, TContext ctx)
		{
			AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1013,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPartitionArgumentBy(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentBy node, TContext ctx)
		{
			EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1013,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPartitionArgumentBy(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentBy node, TContext ctx)
		{
			ExitNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1014,VisitorRequest.Visit)]
		protected virtual void VisitPlPartitionArgumentByAny(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByAny node, TContext ctx)
		{
			// The any form forwards to the by-value handler. It shares that handler's default
			// behaviour with the hash-range and value-column forms below.
			VisitPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1014,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPartitionArgumentByAny(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByAny node, TContext ctx)
		{
			BeforeChildrenPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1014,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPartitionArgumentByAny(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByAny node, TContext ctx)
		{
			AfterChildrenPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1014,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPartitionArgumentByAny(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByAny node, TContext ctx)
		{
			EnterNodePlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1014,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPartitionArgumentByAny(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByAny node, TContext ctx)
		{
			ExitNodePlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1015,VisitorRequest.Visit)]
		protected virtual void VisitPlPartitionArgumentByHashRange(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByHashRange node, TContext ctx)
		{
			// The hash-range form is routed the same way as the any form. An override of the
			// by-value handler changes both at once.
			VisitPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1015,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPartitionArgumentByHashRange(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByHashRange node, TContext ctx)
		{
			BeforeChildrenPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1015,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPartitionArgumentByHashRange(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByHashRange node, TContext ctx)
		{
			AfterChildrenPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1015,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPartitionArgumentByHashRange(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByHashRange node, TContext ctx)
		{
			EnterNodePlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1015,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPartitionArgumentByHashRange(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByHashRange node, TContext ctx)
		{
			ExitNodePlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1016,VisitorRequest.Visit)]
		protected virtual void VisitPlPartitionArgumentByValueColumn(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn node, TContext ctx)
		{
			// The value-column form completes the by-value group. Its five hooks each call the
			// by-value handler of the same phase.
			VisitPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1016,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPartitionArgumentByValueColumn(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn node, TContext ctx)
		{
			BeforeChildrenPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1016,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPartitionArgumentByValueColumn(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn node, TContext ctx)
		{
			AfterChildrenPlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1016,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPartitionArgumentByValueColumn(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn node, TContext ctx)
		{
			EnterNodePlPartitionArgumentByValue( node, ctx );
		}
		[DelegateRequest(1,1016,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPartitionArgumentByValueColumn(global::Miberia.Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn node, TContext ctx)
		{
			// The exit hook closes the by-value group. After this point the routing returns to the
			// property-clause and compound handlers.
			ExitNodePlPartitionArgumentByValue( node, ctx );
		}
		/// <summary>
		/// The pipelined clause rejoins the property-clause group, alongside the deterministic and
		/// parallel-enable clauses.
		/// </summary>
		[DelegateRequest(1,1017,VisitorRequest.Visit)]
		protected virtual void VisitPlPipelinedClause(global::Miberia.Ora.Sql.Ast.OraPlPipelinedClause node, TContext ctx)
		{
			// Forwarding here goes through VisitPlPropertyClause. A change made in that handler is
			// seen by three node types in this file.
			VisitPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1017,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlPipelinedClause(global::Miberia.Ora.Sql.Ast.OraPlPipelinedClause node, TContext ctx)
		{
			BeforeChildrenPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1017,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlPipelinedClause(global::Miberia.Ora.Sql.Ast.OraPlPipelinedClause node, TContext ctx)
		{
			AfterChildrenPlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1017,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlPipelinedClause(global::Miberia.Ora.Sql.Ast.OraPlPipelinedClause node, TContext ctx)
		{
			EnterNodePlPropertyClause( node, ctx );
		}
		[DelegateRequest(1,1017,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlPipelinedClause(global::Miberia.Ora.Sql.Ast.OraPlPipelinedClause node, TContext ctx)
		{
			ExitNodePlPropertyClause( node, ctx );
		}
		/// <summary>
		/// Node types 1018, 1019 and 1020 go back to the compound handlers. Their default behaviour
		/// is identical to that of node types 1005 through 1008.
		/// </summary>
		[DelegateRequest(1,1018,VisitorRequest.Visit)]
		protected virtual void VisitPlRowTablePolymorphic(global::Miberia.Ora.Sql.Ast.OraPlRowTablePolymorphic node, TContext ctx)
		{
			// The polymorphic row-table node gets no handling of its own and is visited as a
			// generic compound node.
			VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1018,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlRowTablePolymorphic(global::Miberia.Ora.Sql.Ast.OraPlRowTablePolymorphic node, TContext ctx)
		{
			BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1018,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlRowTablePolymorphic(global::Miberia.Ora.Sql.Ast.OraPlRowTablePolymorphic node, TContext ctx)
		{
			AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1018,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlRowTablePolymorphic(global::Miberia.Ora.Sql.Ast.OraPlRowTablePolymorphic node, TContext ctx)
		{
			EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1018,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlRowTablePolymorphic(global::Miberia.Ora.Sql.Ast.OraPlRowTablePolymorphic node, TContext ctx)
		{
			ExitNodeCompound( node, ctx );
		}
		/// <summary>
		/// The streaming clause forwards phase by phase to the compound handlers, with the node and
		/// context passed unchanged.
		/// </summary>
		[DelegateRequest(1,1019,VisitorRequest.Visit)]
		protected virtual void VisitPlStreamingClause(global::Miberia.Ora.Sql.Ast.OraPlStreamingClause node, TContext ctx)
		{
			VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1019,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlStreamingClause(global::Miberia.Ora.Sql.Ast.OraPlStreamingClause node, TContext ctx)
		{
			BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1019,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlStreamingClause(global::Miberia.Ora.Sql.Ast.OraPlStreamingClause node, TContext ctx)
		{
			AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1019,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlStreamingClause(global::Miberia.Ora.Sql.Ast.OraPlStreamingClause node, TContext ctx)
		{
			EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1019,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlStreamingClause(global::Miberia.Ora.Sql.Ast.OraPlStreamingClause node, TContext ctx)
		{
			ExitNodeCompound( node, ctx );
		}
		/// <summary>
		/// Node type 1020 follows the same compound routing. Its enter and exit hooks pair with
		/// EnterNodeCompound and ExitNodeCompound.
		/// </summary>
		[DelegateRequest(1,1020,VisitorRequest.Visit)]
		protected virtual void VisitPlUsingSchemaImplementation(global::Miberia.Ora.Sql.Ast.OraPlUsingSchemaImplementation node, TContext ctx)
		{
			VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1020,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlUsingSchemaImplementation(global::Miberia.Ora.Sql.Ast.OraPlUsingSchemaImplementation node, TContext ctx)
		{
			BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1020,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlUsingSchemaImplementation(global::Miberia.Ora.Sql.Ast.OraPlUsingSchemaImplementation node, TContext ctx)
		{
			AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1020,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlUsingSchemaImplementation(global::Miberia.Ora.Sql.Ast.OraPlUsingSchemaImplementation node, TContext ctx)
		{
			EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1020,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlUsingSchemaImplementation(global::Miberia.Ora.Sql.Ast.OraPlUsingSchemaImplementation node, TContext ctx)
		{
			ExitNodeCompound( node, ctx );
		}
		/// <summary>
		/// The item-member node is routed like its compound neighbours. Nothing in this file
		/// handles it differently from other compound nodes.
		/// </summary>
		[DelegateRequest(1,1021,VisitorRequest.Visit)]
		protected virtual void VisitPlItemMemberError(global::Miberia.Ora.Sql.Ast.OraPlItemMemberError node, TContext ctx)
		{
			// As with 1008, the this qualifier leaves the call virtual, so derived overrides of
			// the Compound handlers still apply.
			this.VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1021,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlItemMemberError(global::Miberia.Ora.Sql.Ast.OraPlItemMemberError node, TContext ctx)
		{
			this.BeforeChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1021,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlItemMemberError(global::Miberia.Ora.Sql.Ast.OraPlItemMemberError node, TContext ctx)
		{
			this.AfterChildrenCompound( node, ctx );
		}
		[DelegateRequest(1,1021,VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlItemMemberError(global::Miberia.Ora.Sql.Ast.OraPlItemMemberError node, TContext ctx)
		{
			this.EnterNodeCompound( node, ctx );
		}
		[DelegateRequest(1,1021,VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlItemMemberError(global::Miberia.Ora.Sql.Ast.OraPlItemMemberError node, TContext ctx)
		{
			this.ExitNodeCompound( node, ctx );
		}
		/// <summary>
		/// Node type 1022 forwards its visit and before-children phases to the compound handlers.
		/// </summary>
		[DelegateRequest(1,1022,VisitorRequest.Visit)]
		protected virtual void VisitPlAssociateArrayIndexByClause(global::Miberia.Ora.Sql.Ast.OraPlAssociateArrayIndexByClause node, TContext ctx)
		{
			VisitCompound( node, ctx );
		}
		[DelegateRequest(1,1022,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlAssociateArrayIndexByClause(global::Miberia.Ora.Sql.Ast.OraPlAssociateArrayIndexByClause node, TContext ctx)
		{
			// The before-children hook forwards the node and context unchanged, so any override of
			// BeforeChildrenCompound also runs for this node type.
			BeforeChildrenCompound( node, ctx );
		}
	}

}
