/*
 * Routes visitor callbacks for T-SQL syntax tree nodes to the handlers of the broader node kinds
 * they fall under. It is part of an abstract delegate provider that is generic over a context type
 * and built on the ANSI SQL provider. Every method carries a DelegateRequest attribute that pairs
 * a node-kind number with one of five visitor requests: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. Each body passes the node and context on unchanged to the same request's
 * handler for a more general kind. The context is the only state that travels along, and nothing
 * here reads or changes it. A subclass customizes one node kind by overriding its methods, or many
 * kinds at once by overriding the shared handler they forward to.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Transact.Sql.Ast
	{	
		public abstract partial class TSqlDelegateProvider<TContext>
			:
			Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
		{
			
			/// <summary>
			/// Every handler here marked 87 takes TSqlWithAlterLoginOption. Each number in this
			/// file appears at most once per request value, so the number and request together
			/// single out one method.
			/// </summary>
			[DelegateRequest(87, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeWithAlterLoginOption(TSqlWithAlterLoginOption node, TContext ctx)
			{
				// The explicit base call binds at compile time to the inherited EnterNodeCompound.
				// An override of EnterNodeCompound declared in a class deriving from
				// TSqlDelegateProvider is therefore skipped for this kind. The unqualified
				// compound calls further down go through normal virtual dispatch and would reach
				// such an override.
				base.EnterNodeCompound(node, ctx);
			}
			
			[DelegateRequest(87, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeWithAlterLoginOption(TSqlWithAlterLoginOption node, TContext ctx)
			{
				// Exit mirrors the enter handler above, so the enter and exit calls for this kind
				// resolve to the same inherited compound pair.
				base.ExitNodeCompound(node, ctx);
			}
			
			/// <summary>
			/// TSqlAlterRoleMember is handled as a plain compound node. All of its callbacks go to
			/// the generic compound handlers, so it has no behavior of its own until a subclass
			/// overrides these methods.
			/// </summary>
			[DelegateRequest(88, VisitorRequest.Visit)]
			protected virtual void VisitAlterRoleMember(TSqlAlterRoleMember node, TContext ctx)
			{
				VisitCompound(node, ctx);
			}
			
			/// <summary>
			/// Before-children and after-children both forward to the compound pair, so the two
			/// callbacks around a node's children stay handled at the same level of generality.
			/// </summary>
			[DelegateRequest(88, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAlterRoleMember(TSqlAlterRoleMember node, TContext ctx)
			{
				BeforeChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(88, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAlterRoleMember(TSqlAlterRoleMember node, TContext ctx)
			{
				AfterChildrenCompound(node, ctx);
			}
			
			/// <summary>
			/// Because this call has no base qualifier, it dispatches virtually. A subclass
			/// override of EnterNodeCompound also runs for role-member nodes.
			/// </summary>
			[DelegateRequest(88, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAlterRoleMember(TSqlAlterRoleMember node, TContext ctx)
			{
				EnterNodeCompound(node, ctx);
			}
			
			[DelegateRequest(88, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAlterRoleMember(TSqlAlterRoleMember node, TContext ctx)
			{
				ExitNodeCompound(node, ctx);
			}
			
			/// <summary>
			/// Kind 89 takes the same compound route as kind 88, so an override of a compound
			/// handler affects both role kinds together.
			/// </summary>
			[DelegateRequest(89, VisitorRequest.Visit)]
			protected virtual void VisitAlterRoleWithName(TSqlAlterRoleWithName node, TContext ctx)
			{
				VisitCompound(node, ctx);
			}
			
			[DelegateRequest(89, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAlterRoleWithName(TSqlAlterRoleWithName node, TContext ctx)
			{
				BeforeChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(89, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAlterRoleWithName(TSqlAlterRoleWithName node, TContext ctx)
			{
				AfterChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(89, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAlterRoleWithName(TSqlAlterRoleWithName node, TContext ctx)
			{
				EnterNodeCompound(node, ctx);
			}
			
			[DelegateRequest(89, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAlterRoleWithName(TSqlAlterRoleWithName node, TContext ctx)
			{
				ExitNodeCompound(node, ctx);
			}
			
			/// <summary>
			/// Kinds 90, 91 and 93 all forward to the AddIndexBody handlers. Overriding
			/// VisitAddIndexBody changes all three at once, while overriding VisitAddClusteredBody
			/// changes only kind 90.
			/// </summary>
			[DelegateRequest(90, VisitorRequest.Visit)]
			protected virtual void VisitAddClusteredBody(TSqlAddClusteredBody node, TContext ctx)
			{
				VisitAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(90, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAddClusteredBody(TSqlAddClusteredBody node, TContext ctx)
			{
				BeforeChildrenAddIndexBody(node, ctx);
			}
			
			/// <summary>
			/// The AddIndexBody handler receives the node typed as the clustered body, so it must
			/// accept that type. The same holds for the filegroup and nonclustered bodies below.
			/// </summary>
			[DelegateRequest(90, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAddClusteredBody(TSqlAddClusteredBody node, TContext ctx)
			{
				AfterChildrenAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(90, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAddClusteredBody(TSqlAddClusteredBody node, TContext ctx)
			{
				EnterNodeAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(90, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAddClusteredBody(TSqlAddClusteredBody node, TContext ctx)
			{
				ExitNodeAddIndexBody(node, ctx);
			}
			
			/// <summary>
			/// The filegroup body shares the index-body path, so a change made in the AddIndexBody
			/// handlers also reaches this kind.
			/// </summary>
			[DelegateRequest(91, VisitorRequest.Visit)]
			protected virtual void VisitAddFileGroupBody(TSqlAddFileGroupBody node, TContext ctx)
			{
				VisitAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(91, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAddFileGroupBody(TSqlAddFileGroupBody node, TContext ctx)
			{
				BeforeChildrenAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(91, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAddFileGroupBody(TSqlAddFileGroupBody node, TContext ctx)
			{
				AfterChildrenAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(91, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAddFileGroupBody(TSqlAddFileGroupBody node, TContext ctx)
			{
				EnterNodeAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(91, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAddFileGroupBody(TSqlAddFileGroupBody node, TContext ctx)
			{
				ExitNodeAddIndexBody(node, ctx);
			}
			
			/// <summary>
			/// The add-index clause is routed one level above the bodies. Bodies go to the
			/// AddIndexBody handlers, while the clause goes to the AlterTableAction handlers, so
			/// each layer can be overridden separately.
			/// </summary>
			[DelegateRequest(92, VisitorRequest.Visit)]
			protected virtual void VisitAddIndexClause(TSqlAddIndexClause node, TContext ctx)
			{
				VisitAlterTableAction(node, ctx);
			}
			
			[DelegateRequest(92, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAddIndexClause(TSqlAddIndexClause node, TContext ctx)
			{
				BeforeChildrenAlterTableAction(node, ctx);
			}
			
			[DelegateRequest(92, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAddIndexClause(TSqlAddIndexClause node, TContext ctx)
			{
				AfterChildrenAlterTableAction(node, ctx);
			}
			
			[DelegateRequest(92, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAddIndexClause(TSqlAddIndexClause node, TContext ctx)
			{
				EnterNodeAlterTableAction(node, ctx);
			}
			
			[DelegateRequest(92, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAddIndexClause(TSqlAddIndexClause node, TContext ctx)
			{
				ExitNodeAlterTableAction(node, ctx);
			}
			
			/// <summary>
			/// The nonclustered body is the third kind that funnels into AddIndexBody, alongside
			/// the clustered and filegroup bodies.
			/// </summary>
			[DelegateRequest(93, VisitorRequest.Visit)]
			protected virtual void VisitAddNonClusteredBody(TSqlAddNonClusteredBody node, TContext ctx)
			{
				VisitAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(93, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAddNonClusteredBody(TSqlAddNonClusteredBody node, TContext ctx)
			{
				BeforeChildrenAddIndexBody(node, ctx);
			}
			
			/// <summary>
			/// After-children also forwards to AddIndexBody, keeping the before and after callbacks
			/// of kind 93 on the same shared pair.
			/// </summary>
			[DelegateRequest(93, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAddNonClusteredBody(TSqlAddNonClusteredBody node, TContext ctx)
			{
				AfterChildrenAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(93, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAddNonClusteredBody(TSqlAddNonClusteredBody node, TContext ctx)
			{
				EnterNodeAddIndexBody(node, ctx);
			}
			
			[DelegateRequest(93, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAddNonClusteredBody(TSqlAddNonClusteredBody node, TContext ctx)
			{
				ExitNodeAddIndexBody(node, ctx);
			}
			
			/// <summary>
			/// The bucket clause gets no dedicated shared handler and goes straight to the compound
			/// callbacks.
			/// </summary>
			[DelegateRequest(94, VisitorRequest.Visit)]
			protected virtual void VisitBucketClause(TSqlBucketClause node, TContext ctx)
			{
				VisitCompound(node, ctx);
			}
			
			[DelegateRequest(94, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenBucketClause(TSqlBucketClause node, TContext ctx)
			{
				BeforeChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(94, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenBucketClause(TSqlBucketClause node, TContext ctx)
			{
				AfterChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(94, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeBucketClause(TSqlBucketClause node, TContext ctx)
			{
				EnterNodeCompound(node, ctx);
			}
			
			[DelegateRequest(94, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeBucketClause(TSqlBucketClause node, TContext ctx)
			{
				ExitNodeCompound(node, ctx);
			}
			
			/// <summary>
			/// The hash bucket clause does not forward to the BucketClause handlers. It goes
			/// directly to the compound ones, so overriding VisitBucketClause leaves kind 95
			/// untouched.
			/// </summary>
			[DelegateRequest(95, VisitorRequest.Visit)]
			protected virtual void VisitHashBucketClause(TSqlHashBucketClause node, TContext ctx)
			{
				VisitCompound(node, ctx);
			}
			
			[DelegateRequest(95, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenHashBucketClause(TSqlHashBucketClause node, TContext ctx)
			{
				BeforeChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(95, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenHashBucketClause(TSqlHashBucketClause node, TContext ctx)
			{
				AfterChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(95, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeHashBucketClause(TSqlHashBucketClause node, TContext ctx)
			{
				EnterNodeCompound(node, ctx);
			}
			
			[DelegateRequest(95, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeHashBucketClause(TSqlHashBucketClause node, TContext ctx)
			{
				ExitNodeCompound(node, ctx);
			}
			
			/// <summary>
			/// The nonclustered clause forwards to the compound handlers. Kind 97 below then builds
			/// on this method instead of calling the compound one itself.
			/// </summary>
			[DelegateRequest(96, VisitorRequest.Visit)]
			protected virtual void VisitNonClusteredClause(TSqlNonClusteredClause node, TContext ctx)
			{
				VisitCompound(node, ctx);
			}
			
			[DelegateRequest(96, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenNonClusteredClause(TSqlNonClusteredClause node, TContext ctx)
			{
				BeforeChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(96, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenNonClusteredClause(TSqlNonClusteredClause node, TContext ctx)
			{
				AfterChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(96, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeNonClusteredClause(TSqlNonClusteredClause node, TContext ctx)
			{
				EnterNodeCompound(node, ctx);
			}
			
			[DelegateRequest(96, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeNonClusteredClause(TSqlNonClusteredClause node, TContext ctx)
			{
				ExitNodeCompound(node, ctx);
			}
			
			/// <summary>
			/// Kind 97 forms a two-step chain. VisitNonClusteredHashBucketClause calls
			/// VisitNonClusteredClause, which calls VisitCompound. An override at either of the
			/// first two levels intercepts the call before it reaches the compound handler.
			/// </summary>
			[DelegateRequest(97, VisitorRequest.Visit)]
			protected virtual void VisitNonClusteredHashBucketClause(TSqlNonClusteredHashBucketClause node, TContext ctx)
			{
				VisitNonClusteredClause(node, ctx);
			}
			
			[DelegateRequest(97, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenNonClusteredHashBucketClause(TSqlNonClusteredHashBucketClause node, TContext ctx)
			{
				BeforeChildrenNonClusteredClause(node, ctx);
			}
			
			[DelegateRequest(97, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenNonClusteredHashBucketClause(TSqlNonClusteredHashBucketClause node, TContext ctx)
			{
				AfterChildrenNonClusteredClause(node, ctx);
			}
			
			[DelegateRequest(97, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeNonClusteredHashBucketClause(TSqlNonClusteredHashBucketClause node, TContext ctx)
			{
				// Enter follows the same two-step chain as Visit, so overriding
				// EnterNodeNonClusteredClause also covers kind 97 unless kind 97 is overridden
				// itself.
				EnterNodeNonClusteredClause(node, ctx);
			}
			
			[DelegateRequest(97, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeNonClusteredHashBucketClause(TSqlNonClusteredHashBucketClause node, TContext ctx)
			{
				ExitNodeNonClusteredClause(node, ctx);
			}
			
			/// <summary>
			/// Kinds 98, 99 and 100 share the AlterColumnAction handlers. All three column changes
			/// reach one common handler unless they are overridden individually.
			/// </summary>
			[DelegateRequest(98, VisitorRequest.Visit)]
			protected virtual void VisitAlterColumnAddDropColumnMaskedOption(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
			{
				VisitAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(98, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAlterColumnAddDropColumnMaskedOption(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
			{
				BeforeChildrenAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(98, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAlterColumnAddDropColumnMaskedOption(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
			{
				AfterChildrenAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(98, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAlterColumnAddDropColumnMaskedOption(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
			{
				EnterNodeAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(98, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAlterColumnAddDropColumnMaskedOption(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
			{
				ExitNodeAlterColumnAction(node, ctx);
			}
			
			/// <summary>
			/// Kind 99 is routed exactly like kind 98. A difference between the two exists only if
			/// a subclass overrides one of them.
			/// </summary>
			[DelegateRequest(99, VisitorRequest.Visit)]
			protected virtual void VisitAlterColumnAddDropColumnProperty(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
			{
				VisitAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(99, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAlterColumnAddDropColumnProperty(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
			{
				BeforeChildrenAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(99, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAlterColumnAddDropColumnProperty(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
			{
				AfterChildrenAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(99, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAlterColumnAddDropColumnProperty(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
			{
				EnterNodeAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(99, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAlterColumnAddDropColumnProperty(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
			{
				ExitNodeAlterColumnAction(node, ctx);
			}
			
			/// <summary>
			/// The data-type change is the last of the three kinds that funnel into
			/// AlterColumnAction.
			/// </summary>
			[DelegateRequest(100, VisitorRequest.Visit)]
			protected virtual void VisitAlterColumnDataType(TSqlAlterColumnDataType node, TContext ctx)
			{
				VisitAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(100, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAlterColumnDataType(TSqlAlterColumnDataType node, TContext ctx)
			{
				BeforeChildrenAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(100, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAlterColumnDataType(TSqlAlterColumnDataType node, TContext ctx)
			{
				AfterChildrenAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(100, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAlterColumnDataType(TSqlAlterColumnDataType node, TContext ctx)
			{
				EnterNodeAlterColumnAction(node, ctx);
			}
			
			[DelegateRequest(100, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAlterColumnDataType(TSqlAlterColumnDataType node, TContext ctx)
			{
				ExitNodeAlterColumnAction(node, ctx);
			}
			
			/// <summary>
			/// Kind 101 forwards to the same-named handler of the inherited provider rather than to
			/// a broader kind. Without the base qualifier, overload resolution would pick this
			/// exact-match method again, and the call would recurse without end.
			/// </summary>
			[DelegateRequest(101, VisitorRequest.Visit)]
			protected virtual void VisitAlterColumnDefinition(TSqlAlterColumnDefinition node, TContext ctx)
			{
				base.VisitAlterColumnDefinition(node, ctx);
			}
			
			/// <summary>
			/// The same base qualification prevents self-recursion for every request of kind 101,
			/// since each method shares its name with the inherited handler it calls.
			/// </summary>
			[DelegateRequest(101, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenAlterColumnDefinition(TSqlAlterColumnDefinition node, TContext ctx)
			{
				base.BeforeChildrenAlterColumnDefinition(node, ctx);
			}
			
			[DelegateRequest(101, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenAlterColumnDefinition(TSqlAlterColumnDefinition node, TContext ctx)
			{
				base.AfterChildrenAlterColumnDefinition(node, ctx);
			}
			
			[DelegateRequest(101, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeAlterColumnDefinition(TSqlAlterColumnDefinition node, TContext ctx)
			{
				base.EnterNodeAlterColumnDefinition(node, ctx);
			}
			
			[DelegateRequest(101, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeAlterColumnDefinition(TSqlAlterColumnDefinition node, TContext ctx)
			{
				base.ExitNodeAlterColumnDefinition(node, ctx);
			}
			
			/// <summary>
			/// Like kind 87, these calls name base explicitly. They reach the inherited compound
			/// handlers directly and bypass any compound override added in a class deriving from
			/// this one.
			/// </summary>
			[DelegateRequest(102, VisitorRequest.Visit)]
			protected virtual void VisitWithOnlineClause(TSqlWithOnlineClause node, TContext ctx)
			{
				base.VisitCompound(node, ctx);
			}
			
			[DelegateRequest(102, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenWithOnlineClause(TSqlWithOnlineClause node, TContext ctx)
			{
				base.BeforeChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(102, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenWithOnlineClause(TSqlWithOnlineClause node, TContext ctx)
			{
				base.AfterChildrenCompound(node, ctx);
			}
			
			/// <summary>
			/// Enter and exit for kind 102 also use the base-qualified compound calls, so all of
			/// this kind's callbacks resolve the same way.
			/// </summary>
			[DelegateRequest(102, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeWithOnlineClause(TSqlWithOnlineClause node, TContext ctx)
			{
				base.EnterNodeCompound(node, ctx);
			}
			
			[DelegateRequest(102, VisitorRequest.ExitNode)]
			protected virtual void ExitNodeWithOnlineClause(TSqlWithOnlineClause node, TContext ctx)
			{
				base.ExitNodeCompound(node, ctx);
			}
			
			/// <summary>
			/// The data deletion body is treated as a compound node through unqualified calls, so
			/// compound overrides in subclasses apply to it.
			/// </summary>
			[DelegateRequest(103, VisitorRequest.Visit)]
			protected virtual void VisitDataDeletionBody(TSqlDataDeletionBody node, TContext ctx)
			{
				VisitCompound(node, ctx);
			}
			
			[DelegateRequest(103, VisitorRequest.BeforeChildren)]
			protected virtual void BeforeChildrenDataDeletionBody(TSqlDataDeletionBody node, TContext ctx)
			{
				BeforeChildrenCompound(node, ctx);
			}
			
			[DelegateRequest(103, VisitorRequest.AfterChildren)]
			protected virtual void AfterChildrenDataDeletionBody(TSqlDataDeletionBody node, TContext ctx)
			{
				AfterChildrenCompound(node, ctx);
			}
			
			/// <summary>
			/// Enter for the deletion body takes the same unqualified compound path as its Visit
			/// and child callbacks above.
			/// </summary>
			[DelegateRequest(103, VisitorRequest.EnterNode)]
			protected virtual void EnterNodeDataDeletionBody(TSqlDataDeletionBody node, TContext ctx)
			{
				EnterNodeCompound(node, ctx);
			}
		}
	}
