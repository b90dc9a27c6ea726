/*
 * Routes visitor callbacks for a set of T-SQL node types to handler methods on the enclosing
 * TSqlDelegateProvider. The node types cover update targets, table hints, UPDATE options and
 * OUTPUT options, UPDATE STATISTICS parts and OPENXML WITH clauses. Each nested delegate is built
 * from the provider and a VisitorRequest and keeps the provider as its owner. It overrides the
 * five AstDelegate hooks so that each one calls the provider method for the same hook and node
 * type, passing the same node and context. The delegates keep no state apart from that owner, so
 * any state a traversal needs lives in the provider or in the TContext value, which is passed on
 * unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SM=SnowFlake.Common.Script;
using SF=SnowFlake.Common.Script.Ast;
using T=Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    public 
    abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {

		partial class UpdateTargetNameDelegate : AstDelegate<TSqlUpdateTargetName,TContext>
		{
			/// <summary>
			/// The request goes to the AstDelegate base and the provider is kept as owner, the
			/// target of every hook below; each delegate in this file is built from this same pair
			/// of arguments.
			/// </summary>
			public UpdateTargetNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node is passed on as SqlUpdateTargetName, so the compiler binds the provider's
			/// handler declared for that type rather than one for TSqlUpdateTargetName; this is the
			/// only delegate in the file that converts its node before forwarding.
			/// </summary>
			protected override void Visit(TSqlUpdateTargetName node, TContext ctx)
			{
				owner.VisitUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}

			/// <summary>
			/// The context is handed on as received; if TContext is a value type the provider gets
			/// a copy, and changes it makes to that copy are not seen by whoever called the hook.
			/// </summary>
			protected override void BeforeChildren(TSqlUpdateTargetName node, TContext ctx)
			{
				owner.BeforeChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}

			/// <summary>
			/// The AfterChildren hook forwards with the same SqlUpdateTargetName cast, so handler
			/// overloads chosen for the other hooks stay consistent for this node type.
			/// </summary>
			protected override void AfterChildren(TSqlUpdateTargetName node, TContext ctx)
			{
				owner.AfterChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}
			/// <summary>
			/// Any pairing between EnterNode and ExitNode, such as pushing state on enter and
			/// popping it on exit, has to be kept in the provider, because this delegate holds
			/// nothing between calls.
			/// </summary>
			protected override void EnterNode(TSqlUpdateTargetName node, TContext ctx)
			{
				owner.EnterNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}
			protected override void ExitNode(TSqlUpdateTargetName node, TContext ctx)
			{
				owner.ExitNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}
		} 

		/// <summary>
		/// Forwards hooks for TSqlWithTableHintLimitedClause without a cast, so the provider
		/// handlers receive the T-SQL node type itself, unlike the update-target delegate above.
		/// </summary>
		class WithTableHintLimitedClauseDelegate : AstDelegate<TSqlWithTableHintLimitedClause,TContext>
		{
			/// <summary>
			/// Assigned once in the constructor and never replaced, so every hook of one delegate
			/// reaches the same provider; a null owner is not checked here and would only surface
			/// as a NullReferenceException at the first forwarded hook.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;

			/// <summary>
			/// The base constructor runs before owner is assigned, so if AstDelegate invoked a hook
			/// during construction it would find owner still null.
			/// </summary>
			public WithTableHintLimitedClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit passes the node unchanged; what it means to visit this clause is decided
			/// entirely by the provider's VisitWithTableHintLimitedClause.
			/// </summary>
			protected override void Visit(TSqlWithTableHintLimitedClause node, TContext ctx)
			{
				owner.VisitWithTableHintLimitedClause(node, ctx);
			}

			protected override void BeforeChildren(TSqlWithTableHintLimitedClause node, TContext ctx)
			{
				owner.BeforeChildrenWithTableHintLimitedClause(node, ctx);
			}

			protected override void AfterChildren(TSqlWithTableHintLimitedClause node, TContext ctx)
			{
				owner.AfterChildrenWithTableHintLimitedClause(node, ctx);
			}
			protected override void EnterNode(TSqlWithTableHintLimitedClause node, TContext ctx)
			{
				owner.EnterNodeWithTableHintLimitedClause(node, ctx);
			}
			protected override void ExitNode(TSqlWithTableHintLimitedClause node, TContext ctx)
			{
				owner.ExitNodeWithTableHintLimitedClause(node, ctx);
			}
		} 

		/// <summary>
		/// The generic argument of AstDelegate fixes which node type these overrides accept, and
		/// each override names the provider method for that same type; adding a node type means
		/// adding a delegate of this shape and matching provider methods.
		/// </summary>
		class UpdateOptionsClauseOptionDelegate : AstDelegate<TSqlUpdateOptionsClauseOption,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateOptionsClauseOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the options-clause node to the provider; the delegate adds no checks, so a
			/// null node reaches the provider as is.
			/// </summary>
			protected override void Visit(TSqlUpdateOptionsClauseOption node, TContext ctx)
			{
				owner.VisitUpdateOptionsClauseOption(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateOptionsClauseOption node, TContext ctx)
			{
				owner.BeforeChildrenUpdateOptionsClauseOption(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateOptionsClauseOption node, TContext ctx)
			{
				owner.AfterChildrenUpdateOptionsClauseOption(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateOptionsClauseOption node, TContext ctx)
			{
				owner.EnterNodeUpdateOptionsClauseOption(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateOptionsClauseOption node, TContext ctx)
			{
				owner.ExitNodeUpdateOptionsClauseOption(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateOutputClauseOption; to change how these nodes are handled,
		/// change the provider methods, since this class only passes calls through.
		/// </summary>
		class UpdateOutputClauseOptionDelegate : AstDelegate<TSqlUpdateOutputClauseOption,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateOutputClauseOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Each of the five overrides below calls exactly one provider method and returns
			/// nothing, so no hook here can skip or stop a traversal itself.
			/// </summary>
			protected override void Visit(TSqlUpdateOutputClauseOption node, TContext ctx)
			{
				owner.VisitUpdateOutputClauseOption(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateOutputClauseOption node, TContext ctx)
			{
				owner.BeforeChildrenUpdateOutputClauseOption(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateOutputClauseOption node, TContext ctx)
			{
				owner.AfterChildrenUpdateOutputClauseOption(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateOutputClauseOption node, TContext ctx)
			{
				owner.EnterNodeUpdateOutputClauseOption(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateOutputClauseOption node, TContext ctx)
			{
				owner.ExitNodeUpdateOutputClauseOption(node, ctx);
			}
		} 

		/// <summary>
		/// Relays all five hooks for TSqlFullscanPersist; nothing here filters nodes, so every call
		/// these overrides receive reaches the provider.
		/// </summary>
		class FullscanPersistDelegate : AstDelegate<TSqlFullscanPersist,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public FullscanPersistDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node and context are passed by the same reference or value they arrived with;
			/// the delegate creates no wrapper or new context.
			/// </summary>
			protected override void Visit(TSqlFullscanPersist node, TContext ctx)
			{
				owner.VisitFullscanPersist(node, ctx);
			}

			protected override void BeforeChildren(TSqlFullscanPersist node, TContext ctx)
			{
				owner.BeforeChildrenFullscanPersist(node, ctx);
			}

			protected override void AfterChildren(TSqlFullscanPersist node, TContext ctx)
			{
				owner.AfterChildrenFullscanPersist(node, ctx);
			}
			protected override void EnterNode(TSqlFullscanPersist node, TContext ctx)
			{
				owner.EnterNodeFullscanPersist(node, ctx);
			}
			protected override void ExitNode(TSqlFullscanPersist node, TContext ctx)
			{
				owner.ExitNodeFullscanPersist(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlPersistSamplePercent nodes to the provider's PersistSamplePercent
		/// handlers, one method per hook.
		/// </summary>
		class PersistSamplePercentDelegate : AstDelegate<TSqlPersistSamplePercent,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public PersistSamplePercentDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlPersistSamplePercent node, TContext ctx)
			{
				// If the provider handler throws, the exception leaves this override unhandled,
				// because there is no try block here.
				owner.VisitPersistSamplePercent(node, ctx);
			}

			protected override void BeforeChildren(TSqlPersistSamplePercent node, TContext ctx)
			{
				owner.BeforeChildrenPersistSamplePercent(node, ctx);
			}

			protected override void AfterChildren(TSqlPersistSamplePercent node, TContext ctx)
			{
				owner.AfterChildrenPersistSamplePercent(node, ctx);
			}
			protected override void EnterNode(TSqlPersistSamplePercent node, TContext ctx)
			{
				owner.EnterNodePersistSamplePercent(node, ctx);
			}
			protected override void ExitNode(TSqlPersistSamplePercent node, TContext ctx)
			{
				owner.ExitNodePersistSamplePercent(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlResampleOnPartitions to the provider; the mapping is fixed by name,
		/// so renaming a provider method breaks only the matching override.
		/// </summary>
		class ResampleOnPartitionsDelegate : AstDelegate<TSqlResampleOnPartitions,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public ResampleOnPartitionsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlResampleOnPartitions node, TContext ctx)
			{
				owner.VisitResampleOnPartitions(node, ctx);
			}

			protected override void BeforeChildren(TSqlResampleOnPartitions node, TContext ctx)
			{
				owner.BeforeChildrenResampleOnPartitions(node, ctx);
			}

			protected override void AfterChildren(TSqlResampleOnPartitions node, TContext ctx)
			{
				owner.AfterChildrenResampleOnPartitions(node, ctx);
			}
			protected override void EnterNode(TSqlResampleOnPartitions node, TContext ctx)
			{
				owner.EnterNodeResampleOnPartitions(node, ctx);
			}
			protected override void ExitNode(TSqlResampleOnPartitions node, TContext ctx)
			{
				owner.ExitNodeResampleOnPartitions(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlSamplePersist; it works like the FullscanPersist and
		/// PersistSamplePercent delegates above but calls a separate set of provider methods.
		/// </summary>
		class SamplePersistDelegate : AstDelegate<TSqlSamplePersist,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public SamplePersistDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlSamplePersist node, TContext ctx)
			{
				owner.VisitSamplePersist(node, ctx);
			}

			protected override void BeforeChildren(TSqlSamplePersist node, TContext ctx)
			{
				owner.BeforeChildrenSamplePersist(node, ctx);
			}

			protected override void AfterChildren(TSqlSamplePersist node, TContext ctx)
			{
				owner.AfterChildrenSamplePersist(node, ctx);
			}
			protected override void EnterNode(TSqlSamplePersist node, TContext ctx)
			{
				owner.EnterNodeSamplePersist(node, ctx);
			}
			protected override void ExitNode(TSqlSamplePersist node, TContext ctx)
			{
				owner.ExitNodeSamplePersist(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsName; the handlers receive the typed node, so they
		/// can read its members without casting.
		/// </summary>
		class UpdateStatisticsNameDelegate : AstDelegate<TSqlUpdateStatisticsName,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatisticsName node, TContext ctx)
			{
				owner.VisitUpdateStatisticsName(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsName node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsName(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsName node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsName(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsName node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsName(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsName node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsName(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsSeqName, kept separate from the single-name
		/// delegate above so the provider can treat the two node types differently.
		/// </summary>
		class UpdateStatisticsSeqNameDelegate : AstDelegate<TSqlUpdateStatisticsSeqName,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsSeqNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatisticsSeqName node, TContext ctx)
			{
				owner.VisitUpdateStatisticsSeqName(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsSeqName node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsSeqName(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsSeqName node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsSeqName(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsSeqName node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsSeqName(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsSeqName node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsSeqName(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsStatement; its child nodes, such as names and WITH
		/// options, reach their own delegates in this file rather than being handled here.
		/// </summary>
		class UpdateStatisticsStatementDelegate : AstDelegate<TSqlUpdateStatisticsStatement,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit calls only VisitUpdateStatisticsStatement; it does not call handlers for child
			/// nodes, which get their own calls through their delegates.
			/// </summary>
			protected override void Visit(TSqlUpdateStatisticsStatement node, TContext ctx)
			{
				owner.VisitUpdateStatisticsStatement(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsStatement node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsStatement(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsStatement node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsStatement(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsStatement node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsStatement(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsStatement node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsStatement(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsWith, the node type that the Incremental, Keyword,
		/// Maxop and Norecompute delegates below sit alongside.
		/// </summary>
		class UpdateStatisticsWithDelegate : AstDelegate<TSqlUpdateStatisticsWith,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsWithDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatisticsWith node, TContext ctx)
			{
				owner.VisitUpdateStatisticsWith(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsWith node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsWith(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsWith node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsWith(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsWith node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsWith(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsWith node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsWith(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsWithIncremental to its own provider methods, so
		/// handlers for this option need no type test on a shared option node.
		/// </summary>
		class UpdateStatisticsWithIncrementalDelegate : AstDelegate<TSqlUpdateStatisticsWithIncremental,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsWithIncrementalDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
			{
				owner.VisitUpdateStatisticsWithIncremental(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsWithIncremental(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsWithIncremental(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsWithIncremental(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsWithIncremental(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsWithKeyword; like every delegate here it holds only
		/// the owner, so one instance can be reused across nodes of this type.
		/// </summary>
		class UpdateStatisticsWithKeywordDelegate : AstDelegate<TSqlUpdateStatisticsWithKeyword,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsWithKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
			{
				owner.VisitUpdateStatisticsWithKeyword(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsWithKeyword(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsWithKeyword(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsWithKeyword(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsWithKeyword(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsWithMaxop to the provider's
		/// UpdateStatisticsWithMaxop methods.
		/// </summary>
		class UpdateStatisticsWithMaxopDelegate : AstDelegate<TSqlUpdateStatisticsWithMaxop,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsWithMaxopDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
			{
				owner.VisitUpdateStatisticsWithMaxop(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsWithMaxop(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsWithMaxop(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsWithMaxop(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsWithMaxop(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatisticsWithNorecompute to the provider's
		/// UpdateStatisticsWithNorecompute methods.
		/// </summary>
		class UpdateStatisticsWithNorecomputeDelegate : AstDelegate<TSqlUpdateStatisticsWithNorecompute,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatisticsWithNorecomputeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
			{
				owner.VisitUpdateStatisticsWithNorecompute(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatisticsWithNorecompute(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatisticsWithNorecompute(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
			{
				owner.EnterNodeUpdateStatisticsWithNorecompute(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
			{
				owner.ExitNodeUpdateStatisticsWithNorecompute(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlUpdateStatsStreamOption; note the provider methods use the shorter
		/// UpdateStats prefix taken from the node type name.
		/// </summary>
		class UpdateStatsStreamOptionDelegate : AstDelegate<TSqlUpdateStatsStreamOption,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public UpdateStatsStreamOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlUpdateStatsStreamOption node, TContext ctx)
			{
				owner.VisitUpdateStatsStreamOption(node, ctx);
			}

			protected override void BeforeChildren(TSqlUpdateStatsStreamOption node, TContext ctx)
			{
				owner.BeforeChildrenUpdateStatsStreamOption(node, ctx);
			}

			protected override void AfterChildren(TSqlUpdateStatsStreamOption node, TContext ctx)
			{
				owner.AfterChildrenUpdateStatsStreamOption(node, ctx);
			}
			protected override void EnterNode(TSqlUpdateStatsStreamOption node, TContext ctx)
			{
				owner.EnterNodeUpdateStatsStreamOption(node, ctx);
			}
			protected override void ExitNode(TSqlUpdateStatsStreamOption node, TContext ctx)
			{
				owner.ExitNodeUpdateStatsStreamOption(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlCommaSeparatedTableHints, which is distinct from the TableHints and
		/// KeywordTableHint node types that have their own delegates below.
		/// </summary>
		class CommaSeparatedTableHintsDelegate : AstDelegate<TSqlCommaSeparatedTableHints,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public CommaSeparatedTableHintsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit forwards the list node as a whole; the delegate does not iterate over the
			/// hints it contains.
			/// </summary>
			protected override void Visit(TSqlCommaSeparatedTableHints node, TContext ctx)
			{
				owner.VisitCommaSeparatedTableHints(node, ctx);
			}

			protected override void BeforeChildren(TSqlCommaSeparatedTableHints node, TContext ctx)
			{
				owner.BeforeChildrenCommaSeparatedTableHints(node, ctx);
			}

			protected override void AfterChildren(TSqlCommaSeparatedTableHints node, TContext ctx)
			{
				owner.AfterChildrenCommaSeparatedTableHints(node, ctx);
			}
			protected override void EnterNode(TSqlCommaSeparatedTableHints node, TContext ctx)
			{
				owner.EnterNodeCommaSeparatedTableHints(node, ctx);
			}
			protected override void ExitNode(TSqlCommaSeparatedTableHints node, TContext ctx)
			{
				owner.ExitNodeCommaSeparatedTableHints(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlKeywordTableHint to the provider's KeywordTableHint methods.
		/// </summary>
		class KeywordTableHintDelegate : AstDelegate<TSqlKeywordTableHint,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public KeywordTableHintDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlKeywordTableHint node, TContext ctx)
			{
				owner.VisitKeywordTableHint(node, ctx);
			}

			protected override void BeforeChildren(TSqlKeywordTableHint node, TContext ctx)
			{
				owner.BeforeChildrenKeywordTableHint(node, ctx);
			}

			protected override void AfterChildren(TSqlKeywordTableHint node, TContext ctx)
			{
				owner.AfterChildrenKeywordTableHint(node, ctx);
			}
			protected override void EnterNode(TSqlKeywordTableHint node, TContext ctx)
			{
				owner.EnterNodeKeywordTableHint(node, ctx);
			}
			protected override void ExitNode(TSqlKeywordTableHint node, TContext ctx)
			{
				owner.ExitNodeKeywordTableHint(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlOpenXmlWithTableNameClause to the provider; it is grouped here with
		/// the table-hint delegates but shares no code with them beyond the forwarding shape.
		/// </summary>
		class OpenXmlWithTableNameClauseDelegate : AstDelegate<TSqlOpenXmlWithTableNameClause,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public OpenXmlWithTableNameClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlOpenXmlWithTableNameClause node, TContext ctx)
			{
				owner.VisitOpenXmlWithTableNameClause(node, ctx);
			}

			protected override void BeforeChildren(TSqlOpenXmlWithTableNameClause node, TContext ctx)
			{
				owner.BeforeChildrenOpenXmlWithTableNameClause(node, ctx);
			}

			protected override void AfterChildren(TSqlOpenXmlWithTableNameClause node, TContext ctx)
			{
				owner.AfterChildrenOpenXmlWithTableNameClause(node, ctx);
			}
			protected override void EnterNode(TSqlOpenXmlWithTableNameClause node, TContext ctx)
			{
				owner.EnterNodeOpenXmlWithTableNameClause(node, ctx);
			}
			protected override void ExitNode(TSqlOpenXmlWithTableNameClause node, TContext ctx)
			{
				owner.ExitNodeOpenXmlWithTableNameClause(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlTableHints to the provider's TableHints methods.
		/// </summary>
		class TableHintsDelegate : AstDelegate<TSqlTableHints,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public TableHintsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlTableHints node, TContext ctx)
			{
				owner.VisitTableHints(node, ctx);
			}

			protected override void BeforeChildren(TSqlTableHints node, TContext ctx)
			{
				owner.BeforeChildrenTableHints(node, ctx);
			}

			protected override void AfterChildren(TSqlTableHints node, TContext ctx)
			{
				owner.AfterChildrenTableHints(node, ctx);
			}
			protected override void EnterNode(TSqlTableHints node, TContext ctx)
			{
				owner.EnterNodeTableHints(node, ctx);
			}
			protected override void ExitNode(TSqlTableHints node, TContext ctx)
			{
				owner.ExitNodeTableHints(node, ctx);
			}
		} 

		/// <summary>
		/// Relays hooks for TSqlWithTableHintClause; unlike WithTableHintLimitedClauseDelegate at
		/// the top of the file, it calls the WithTableHintClause set of provider methods.
		/// </summary>
		class WithTableHintClauseDelegate : AstDelegate<TSqlWithTableHintClause,TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;

			public WithTableHintClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TSqlWithTableHintClause node, TContext ctx)
			{
				owner.VisitWithTableHintClause(node, ctx);
			}

			protected override void BeforeChildren(TSqlWithTableHintClause node, TContext ctx)
			{
				owner.BeforeChildrenWithTableHintClause(node, ctx);
			}

			protected override void AfterChildren(TSqlWithTableHintClause node, TContext ctx)
			{
				owner.AfterChildrenWithTableHintClause(node, ctx);
			}
			protected override void EnterNode(TSqlWithTableHintClause node, TContext ctx)
			{
				owner.EnterNodeWithTableHintClause(node, ctx);
			}
			/// <summary>
			/// ExitNode forwards the node to the provider's ExitNodeWithTableHintClause method; as
			/// with every delegate in this file, the call order of the hooks is set by AstDelegate,
			/// not by this class.
			/// </summary>
			protected override void ExitNode(TSqlWithTableHintClause node, TContext ctx)
			{
				owner.ExitNodeWithTableHintClause(node, ctx);
			}
		} 



    }
}
