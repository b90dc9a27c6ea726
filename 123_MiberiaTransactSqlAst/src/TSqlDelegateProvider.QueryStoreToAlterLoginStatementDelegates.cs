/*
 * Nested delegate classes connect a traversal of the T-SQL syntax tree to the provider that
 * encloses them. Each class is tied to one node type. Each hook it overrides calls the provider
 * method whose name is the hook name followed by the node kind, passing the same node and context
 * along unchanged. A delegate holds no state except its owner reference, which it receives at
 * construction along with a VisitorRequest that it passes to the base constructor. All real
 * behavior therefore lives in the provider's methods, and changing how a node kind is handled
 * means changing the provider method that its delegate calls.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		private partial class QueryStoreOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlQueryStoreOption, TContext>
		{
			/// <summary>
			/// Hands a query store option node to the provider's AfterChildrenQueryStoreOption,
			/// adding no logic of its own; node and ctx pass through exactly as received.
			/// </summary>
			protected override void AfterChildren(TSqlQueryStoreOption node, TContext ctx)
			{
				owner.AfterChildrenQueryStoreOption(node, ctx);
			}
			/// <summary>
			/// The enter hook maps to its own provider method, separate from the children hooks, so
			/// the provider receives entry and the children moments as distinct calls.
			/// </summary>
			protected override void EnterNode(TSqlQueryStoreOption node, TContext ctx)
			{
				owner.EnterNodeQueryStoreOption(node, ctx);
			}
			/// <summary>
			/// Exit pairs with EnterNode above; a provider that changes ctx on entry can undo that
			/// change here for the same node.
			/// </summary>
			protected override void ExitNode(TSqlQueryStoreOption node, TContext ctx)
			{
				owner.ExitNodeQueryStoreOption(node, ctx);
			}
		}
		/// <summary>
		/// Binds recovery option nodes to the provider. This class overrides all five hooks, Visit,
		/// BeforeChildren, AfterChildren, EnterNode and ExitNode, and every one forwards to the
		/// provider method ending in RecoveryOption.
		/// </summary>
		private class RecoveryOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRecoveryOption, TContext>
		{
			/// <summary>
			/// Readonly, so for its whole life the delegate stays tied to the provider it was built
			/// with; every hook below calls through this one reference.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes only to the base constructor and is not kept here. The owner is
			/// stored without a null check, so a null owner would surface only when the first hook
			/// calls through it.
			/// </summary>
			public RecoveryOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards to VisitRecoveryOption and returns nothing. Whatever the provider
			/// produces must be kept by the provider itself or in ctx, because the delegate keeps
			/// nothing.
			/// </summary>
			protected override void Visit(TSqlRecoveryOption node, TContext ctx)
			{
				owner.VisitRecoveryOption(node, ctx);
			}
			/// <summary>
			/// Forwards the moment before this node's children; the delegate decides nothing about
			/// whether or how children are walked.
			/// </summary>
			protected override void BeforeChildren(TSqlRecoveryOption node, TContext ctx)
			{
				owner.BeforeChildrenRecoveryOption(node, ctx);
			}
			/// <summary>
			/// Counterpart of BeforeChildren; both receive the same node instance and context
			/// object.
			/// </summary>
			protected override void AfterChildren(TSqlRecoveryOption node, TContext ctx)
			{
				owner.AfterChildrenRecoveryOption(node, ctx);
			}
			/// <summary>
			/// Enter forwards under the name EnterNodeRecoveryOption. If the provider renames that
			/// method, this call has to change with it, since the link is only by name.
			/// </summary>
			protected override void EnterNode(TSqlRecoveryOption node, TContext ctx)
			{
				owner.EnterNodeRecoveryOption(node, ctx);
			}
			/// <summary>
			/// Closes the recovery option forwarding set; no hook of this class swallows or wraps
			/// exceptions, so anything the provider throws passes straight up.
			/// </summary>
			protected override void ExitNode(TSqlRecoveryOption node, TContext ctx)
			{
				owner.ExitNodeRecoveryOption(node, ctx);
			}
		}
		/// <summary>
		/// Follows the same five-hook pattern for remote data archive option nodes. Any hook
		/// override added to a delegate needs a provider method named by the hook followed by the
		/// node kind, here RemoteDataArchiveOption.
		/// </summary>
		private class RemoteDataArchiveOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRemoteDataArchiveOption, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Like every constructor in this group, this one only stores the owner and passes the
			/// request on; the delegate does not read the request itself.
			/// </summary>
			public RemoteDataArchiveOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit for a remote data archive option node goes to VisitRemoteDataArchiveOption
			/// with node and ctx untouched.
			/// </summary>
			protected override void Visit(TSqlRemoteDataArchiveOption node, TContext ctx)
			{
				owner.VisitRemoteDataArchiveOption(node, ctx);
			}
			protected override void BeforeChildren(TSqlRemoteDataArchiveOption node, TContext ctx)
			{
				owner.BeforeChildrenRemoteDataArchiveOption(node, ctx);
			}
			protected override void AfterChildren(TSqlRemoteDataArchiveOption node, TContext ctx)
			{
				owner.AfterChildrenRemoteDataArchiveOption(node, ctx);
			}
			protected override void EnterNode(TSqlRemoteDataArchiveOption node, TContext ctx)
			{
				owner.EnterNodeRemoteDataArchiveOption(node, ctx);
			}
			protected override void ExitNode(TSqlRemoteDataArchiveOption node, TContext ctx)
			{
				owner.ExitNodeRemoteDataArchiveOption(node, ctx);
			}
		}
		/// <summary>
		/// Forwards remote data archive server nodes. Each AstDelegate is closed over one node
		/// type, so a server node gets these hooks rather than those of the option delegate above.
		/// </summary>
		private class RemoteDataArchiveServerDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRemoteDataArchiveServer, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public RemoteDataArchiveServerDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// A server node visited here reaches VisitRemoteDataArchiveServer, not the option
			/// method, even though the two node names share a prefix.
			/// </summary>
			protected override void Visit(TSqlRemoteDataArchiveServer node, TContext ctx)
			{
				owner.VisitRemoteDataArchiveServer(node, ctx);
			}
			protected override void BeforeChildren(TSqlRemoteDataArchiveServer node, TContext ctx)
			{
				owner.BeforeChildrenRemoteDataArchiveServer(node, ctx);
			}
			protected override void AfterChildren(TSqlRemoteDataArchiveServer node, TContext ctx)
			{
				owner.AfterChildrenRemoteDataArchiveServer(node, ctx);
			}
			protected override void EnterNode(TSqlRemoteDataArchiveServer node, TContext ctx)
			{
				owner.EnterNodeRemoteDataArchiveServer(node, ctx);
			}
			protected override void ExitNode(TSqlRemoteDataArchiveServer node, TContext ctx)
			{
				owner.ExitNodeRemoteDataArchiveServer(node, ctx);
			}
		}
		/// <summary>
		/// Forwards server credential nodes to the provider's ServerCredential methods, one
		/// provider call per hook.
		/// </summary>
		private class ServerCredentialDelegate : Zenletia.Common.Tools.AstDelegate<TSqlServerCredential, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ServerCredentialDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit passes the server credential node through as typed, so the provider method
			/// receives TSqlServerCredential directly and does not need to cast.
			/// </summary>
			protected override void Visit(TSqlServerCredential node, TContext ctx)
			{
				owner.VisitServerCredential(node, ctx);
			}
			protected override void BeforeChildren(TSqlServerCredential node, TContext ctx)
			{
				owner.BeforeChildrenServerCredential(node, ctx);
			}
			protected override void AfterChildren(TSqlServerCredential node, TContext ctx)
			{
				owner.AfterChildrenServerCredential(node, ctx);
			}
			protected override void EnterNode(TSqlServerCredential node, TContext ctx)
			{
				owner.EnterNodeServerCredential(node, ctx);
			}
			protected override void ExitNode(TSqlServerCredential node, TContext ctx)
			{
				owner.ExitNodeServerCredential(node, ctx);
			}
		}
		/// <summary>
		/// Forwards set encryption option nodes; all five overrides keep the same pattern, so one
		/// delegate can be checked against the others line by line.
		/// </summary>
		private class SetEncryptionOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetEncryptionOption, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SetEncryptionOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitSetEncryptionOption receives exactly the node the delegate was invoked with; no
			/// copy or wrapper is made.
			/// </summary>
			protected override void Visit(TSqlSetEncryptionOption node, TContext ctx)
			{
				owner.VisitSetEncryptionOption(node, ctx);
			}
			protected override void BeforeChildren(TSqlSetEncryptionOption node, TContext ctx)
			{
				owner.BeforeChildrenSetEncryptionOption(node, ctx);
			}
			protected override void AfterChildren(TSqlSetEncryptionOption node, TContext ctx)
			{
				owner.AfterChildrenSetEncryptionOption(node, ctx);
			}
			protected override void EnterNode(TSqlSetEncryptionOption node, TContext ctx)
			{
				owner.EnterNodeSetEncryptionOption(node, ctx);
			}
			protected override void ExitNode(TSqlSetEncryptionOption node, TContext ctx)
			{
				owner.ExitNodeSetEncryptionOption(node, ctx);
			}
		}
		/// <summary>
		/// Forwards on/off keyword set nodes. Its name is close to SetKeywordOptionDelegate below,
		/// and each hook has to call the method with the matching suffix, SetKeywordOnOff, or the
		/// two node kinds would share handlers.
		/// </summary>
		private class SetKeywordOnOffDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetKeywordOnOff, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SetKeywordOnOffDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit calls VisitSetKeywordOnOff; a slip to VisitSetKeywordOption would still
			/// compile only if that method accepted this node type.
			/// </summary>
			protected override void Visit(TSqlSetKeywordOnOff node, TContext ctx)
			{
				owner.VisitSetKeywordOnOff(node, ctx);
			}
			protected override void BeforeChildren(TSqlSetKeywordOnOff node, TContext ctx)
			{
				owner.BeforeChildrenSetKeywordOnOff(node, ctx);
			}
			protected override void AfterChildren(TSqlSetKeywordOnOff node, TContext ctx)
			{
				owner.AfterChildrenSetKeywordOnOff(node, ctx);
			}
			protected override void EnterNode(TSqlSetKeywordOnOff node, TContext ctx)
			{
				owner.EnterNodeSetKeywordOnOff(node, ctx);
			}
			protected override void ExitNode(TSqlSetKeywordOnOff node, TContext ctx)
			{
				owner.ExitNodeSetKeywordOnOff(node, ctx);
			}
		}
		/// <summary>
		/// Forwards keyword option nodes to the methods ending in SetKeywordOption, kept separate
		/// from the on/off variant above.
		/// </summary>
		private class SetKeywordOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetKeywordOption, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SetKeywordOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards to VisitSetKeywordOption, with ctx shared as the same object the
			/// caller passed in.
			/// </summary>
			protected override void Visit(TSqlSetKeywordOption node, TContext ctx)
			{
				owner.VisitSetKeywordOption(node, ctx);
			}
			protected override void BeforeChildren(TSqlSetKeywordOption node, TContext ctx)
			{
				owner.BeforeChildrenSetKeywordOption(node, ctx);
			}
			protected override void AfterChildren(TSqlSetKeywordOption node, TContext ctx)
			{
				owner.AfterChildrenSetKeywordOption(node, ctx);
			}
			protected override void EnterNode(TSqlSetKeywordOption node, TContext ctx)
			{
				owner.EnterNodeSetKeywordOption(node, ctx);
			}
			protected override void ExitNode(TSqlSetKeywordOption node, TContext ctx)
			{
				owner.ExitNodeSetKeywordOption(node, ctx);
			}
		}
		/// <summary>
		/// Forwards suspend-for-snapshot nodes; every hook reaches the provider through the single
		/// owner field.
		/// </summary>
		private class SuspendForSnapshotDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSuspendForSnapshot, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SuspendForSnapshotDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit hands the node to VisitSuspendForSnapshot with no filtering, so each node of
			/// this type that this hook receives reaches the provider.
			/// </summary>
			protected override void Visit(TSqlSuspendForSnapshot node, TContext ctx)
			{
				owner.VisitSuspendForSnapshot(node, ctx);
			}
			protected override void BeforeChildren(TSqlSuspendForSnapshot node, TContext ctx)
			{
				owner.BeforeChildrenSuspendForSnapshot(node, ctx);
			}
			protected override void AfterChildren(TSqlSuspendForSnapshot node, TContext ctx)
			{
				owner.AfterChildrenSuspendForSnapshot(node, ctx);
			}
			protected override void EnterNode(TSqlSuspendForSnapshot node, TContext ctx)
			{
				owner.EnterNodeSuspendForSnapshot(node, ctx);
			}
			protected override void ExitNode(TSqlSuspendForSnapshot node, TContext ctx)
			{
				owner.ExitNodeSuspendForSnapshot(node, ctx);
			}
		}
		/// <summary>
		/// Forwards target recovery time nodes to the provider's TargetRecoveryTime methods.
		/// </summary>
		private class TargetRecoveryTimeDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTargetRecoveryTime, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public TargetRecoveryTimeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitTargetRecoveryTime receives the node as given; any value held in the node is
			/// read by the provider, not here.
			/// </summary>
			protected override void Visit(TSqlTargetRecoveryTime node, TContext ctx)
			{
				owner.VisitTargetRecoveryTime(node, ctx);
			}
			protected override void BeforeChildren(TSqlTargetRecoveryTime node, TContext ctx)
			{
				owner.BeforeChildrenTargetRecoveryTime(node, ctx);
			}
			protected override void AfterChildren(TSqlTargetRecoveryTime node, TContext ctx)
			{
				owner.AfterChildrenTargetRecoveryTime(node, ctx);
			}
			protected override void EnterNode(TSqlTargetRecoveryTime node, TContext ctx)
			{
				owner.EnterNodeTargetRecoveryTime(node, ctx);
			}
			protected override void ExitNode(TSqlTargetRecoveryTime node, TContext ctx)
			{
				owner.ExitNodeTargetRecoveryTime(node, ctx);
			}
		}
		/// <summary>
		/// Forwards two-digit year nodes. For example, when such a node reaches EnterNode, the call
		/// becomes owner.EnterNodeTwoDigitYear(node, ctx) with the same two arguments, and the
		/// other four hooks map the same way.
		/// </summary>
		private class TwoDigitYearDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTwoDigitYear, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public TwoDigitYearDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit for a two-digit year node becomes owner.VisitTwoDigitYear(node, ctx).
			/// </summary>
			protected override void Visit(TSqlTwoDigitYear node, TContext ctx)
			{
				owner.VisitTwoDigitYear(node, ctx);
			}
			protected override void BeforeChildren(TSqlTwoDigitYear node, TContext ctx)
			{
				owner.BeforeChildrenTwoDigitYear(node, ctx);
			}
			protected override void AfterChildren(TSqlTwoDigitYear node, TContext ctx)
			{
				owner.AfterChildrenTwoDigitYear(node, ctx);
			}
			protected override void EnterNode(TSqlTwoDigitYear node, TContext ctx)
			{
				owner.EnterNodeTwoDigitYear(node, ctx);
			}
			protected override void ExitNode(TSqlTwoDigitYear node, TContext ctx)
			{
				owner.ExitNodeTwoDigitYear(node, ctx);
			}
		}
		/// <summary>
		/// Forwards ALTER DATABASE nodes. The delegate handles only this node type itself; nodes of
		/// other types are dispatched through their own delegates in this provider.
		/// </summary>
		private class AlterDatabaseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterDatabase, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public AlterDatabaseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitAlterDatabase gets the statement node itself; its parts of other node types are
			/// forwarded by their own delegates, not by this one.
			/// </summary>
			protected override void Visit(TSqlAlterDatabase node, TContext ctx)
			{
				owner.VisitAlterDatabase(node, ctx);
			}
			/// <summary>
			/// BeforeChildren forwards just before this statement's children, which lets the
			/// provider prepare ctx for them.
			/// </summary>
			protected override void BeforeChildren(TSqlAlterDatabase node, TContext ctx)
			{
				owner.BeforeChildrenAlterDatabase(node, ctx);
			}
			/// <summary>
			/// AfterChildren forwards once the children have been handled, so the provider can
			/// combine what they left in ctx.
			/// </summary>
			protected override void AfterChildren(TSqlAlterDatabase node, TContext ctx)
			{
				owner.AfterChildrenAlterDatabase(node, ctx);
			}
			protected override void EnterNode(TSqlAlterDatabase node, TContext ctx)
			{
				owner.EnterNodeAlterDatabase(node, ctx);
			}
			protected override void ExitNode(TSqlAlterDatabase node, TContext ctx)
			{
				owner.ExitNodeAlterDatabase(node, ctx);
			}
		}
		/// <summary>
		/// Forwards collate name nodes under ALTER DATABASE to the methods ending in
		/// AlterDatabaseCollateName.
		/// </summary>
		private class AlterDatabaseCollateNameDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterDatabaseCollateName, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public AlterDatabaseCollateNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards the collate name node to VisitAlterDatabaseCollateName.
			/// </summary>
			protected override void Visit(TSqlAlterDatabaseCollateName node, TContext ctx)
			{
				owner.VisitAlterDatabaseCollateName(node, ctx);
			}
			protected override void BeforeChildren(TSqlAlterDatabaseCollateName node, TContext ctx)
			{
				owner.BeforeChildrenAlterDatabaseCollateName(node, ctx);
			}
			protected override void AfterChildren(TSqlAlterDatabaseCollateName node, TContext ctx)
			{
				owner.AfterChildrenAlterDatabaseCollateName(node, ctx);
			}
			protected override void EnterNode(TSqlAlterDatabaseCollateName node, TContext ctx)
			{
				owner.EnterNodeAlterDatabaseCollateName(node, ctx);
			}
			protected override void ExitNode(TSqlAlterDatabaseCollateName node, TContext ctx)
			{
				owner.ExitNodeAlterDatabaseCollateName(node, ctx);
			}
		}
		/// <summary>
		/// Forwards database-scoped ALTER nodes; this is a different node type from
		/// TSqlAlterDatabase, so it has its own provider methods.
		/// </summary>
		private class AlterDatabaseScopedDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterDatabaseScoped, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public AlterDatabaseScopedDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitAlterDatabaseScoped is reached only for TSqlAlterDatabaseScoped nodes.
			/// </summary>
			protected override void Visit(TSqlAlterDatabaseScoped node, TContext ctx)
			{
				owner.VisitAlterDatabaseScoped(node, ctx);
			}
			protected override void BeforeChildren(TSqlAlterDatabaseScoped node, TContext ctx)
			{
				owner.BeforeChildrenAlterDatabaseScoped(node, ctx);
			}
			protected override void AfterChildren(TSqlAlterDatabaseScoped node, TContext ctx)
			{
				owner.AfterChildrenAlterDatabaseScoped(node, ctx);
			}
			protected override void EnterNode(TSqlAlterDatabaseScoped node, TContext ctx)
			{
				owner.EnterNodeAlterDatabaseScoped(node, ctx);
			}
			protected override void ExitNode(TSqlAlterDatabaseScoped node, TContext ctx)
			{
				owner.ExitNodeAlterDatabaseScoped(node, ctx);
			}
		}
		/// <summary>
		/// Forwards scoped set value nodes to the methods ending in AlterScopedSetValue.
		/// </summary>
		private class AlterScopedSetValueDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterScopedSetValue, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public AlterScopedSetValueDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit passes the set value node on unchanged.
			/// </summary>
			protected override void Visit(TSqlAlterScopedSetValue node, TContext ctx)
			{
				owner.VisitAlterScopedSetValue(node, ctx);
			}
			protected override void BeforeChildren(TSqlAlterScopedSetValue node, TContext ctx)
			{
				owner.BeforeChildrenAlterScopedSetValue(node, ctx);
			}
			protected override void AfterChildren(TSqlAlterScopedSetValue node, TContext ctx)
			{
				owner.AfterChildrenAlterScopedSetValue(node, ctx);
			}
			protected override void EnterNode(TSqlAlterScopedSetValue node, TContext ctx)
			{
				owner.EnterNodeAlterScopedSetValue(node, ctx);
			}
			protected override void ExitNode(TSqlAlterScopedSetValue node, TContext ctx)
			{
				owner.ExitNodeAlterScopedSetValue(node, ctx);
			}
		}
		/// <summary>
		/// Forwards clear procedure cache nodes; the five hooks map one to one onto provider
		/// methods ending in ClearProcedureCache.
		/// </summary>
		private class ClearProcedureCacheDelegate : Zenletia.Common.Tools.AstDelegate<TSqlClearProcedureCache, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ClearProcedureCacheDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitClearProcedureCache receives the node and the caller's context.
			/// </summary>
			protected override void Visit(TSqlClearProcedureCache node, TContext ctx)
			{
				owner.VisitClearProcedureCache(node, ctx);
			}
			protected override void BeforeChildren(TSqlClearProcedureCache node, TContext ctx)
			{
				owner.BeforeChildrenClearProcedureCache(node, ctx);
			}
			protected override void AfterChildren(TSqlClearProcedureCache node, TContext ctx)
			{
				owner.AfterChildrenClearProcedureCache(node, ctx);
			}
			protected override void EnterNode(TSqlClearProcedureCache node, TContext ctx)
			{
				owner.EnterNodeClearProcedureCache(node, ctx);
			}
			protected override void ExitNode(TSqlClearProcedureCache node, TContext ctx)
			{
				owner.ExitNodeClearProcedureCache(node, ctx);
			}
		}
		/// <summary>
		/// Forwards database user access option nodes to the methods ending in DbUserAccessOption.
		/// </summary>
		private class DbUserAccessOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlDbUserAccessOption, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public DbUserAccessOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards to VisitDbUserAccessOption without inspecting the node.
			/// </summary>
			protected override void Visit(TSqlDbUserAccessOption node, TContext ctx)
			{
				owner.VisitDbUserAccessOption(node, ctx);
			}
			protected override void BeforeChildren(TSqlDbUserAccessOption node, TContext ctx)
			{
				owner.BeforeChildrenDbUserAccessOption(node, ctx);
			}
			protected override void AfterChildren(TSqlDbUserAccessOption node, TContext ctx)
			{
				owner.AfterChildrenDbUserAccessOption(node, ctx);
			}
			protected override void EnterNode(TSqlDbUserAccessOption node, TContext ctx)
			{
				owner.EnterNodeDbUserAccessOption(node, ctx);
			}
			protected override void ExitNode(TSqlDbUserAccessOption node, TContext ctx)
			{
				owner.ExitNodeDbUserAccessOption(node, ctx);
			}
		}
		/// <summary>
		/// Forwards for-secondary nodes to the provider methods ending in ForSecondary.
		/// </summary>
		private class ForSecondaryDelegate : Zenletia.Common.Tools.AstDelegate<TSqlForSecondary, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ForSecondaryDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitForSecondary receives the node exactly as the traversal delivered it.
			/// </summary>
			protected override void Visit(TSqlForSecondary node, TContext ctx)
			{
				owner.VisitForSecondary(node, ctx);
			}
			protected override void BeforeChildren(TSqlForSecondary node, TContext ctx)
			{
				owner.BeforeChildrenForSecondary(node, ctx);
			}
			protected override void AfterChildren(TSqlForSecondary node, TContext ctx)
			{
				owner.AfterChildrenForSecondary(node, ctx);
			}
			protected override void EnterNode(TSqlForSecondary node, TContext ctx)
			{
				owner.EnterNodeForSecondary(node, ctx);
			}
			protected override void ExitNode(TSqlForSecondary node, TContext ctx)
			{
				owner.ExitNodeForSecondary(node, ctx);
			}
		}
		/// <summary>
		/// Forwards modify database name nodes to the methods ending in ModifyDatabaseName.
		/// </summary>
		private class ModifyDatabaseNameDelegate : Zenletia.Common.Tools.AstDelegate<TSqlModifyDatabaseName, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ModifyDatabaseNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit hands the rename node to VisitModifyDatabaseName; any name it carries is read
			/// by the provider.
			/// </summary>
			protected override void Visit(TSqlModifyDatabaseName node, TContext ctx)
			{
				owner.VisitModifyDatabaseName(node, ctx);
			}
			protected override void BeforeChildren(TSqlModifyDatabaseName node, TContext ctx)
			{
				owner.BeforeChildrenModifyDatabaseName(node, ctx);
			}
			protected override void AfterChildren(TSqlModifyDatabaseName node, TContext ctx)
			{
				owner.AfterChildrenModifyDatabaseName(node, ctx);
			}
			protected override void EnterNode(TSqlModifyDatabaseName node, TContext ctx)
			{
				owner.EnterNodeModifyDatabaseName(node, ctx);
			}
			protected override void ExitNode(TSqlModifyDatabaseName node, TContext ctx)
			{
				owner.ExitNodeModifyDatabaseName(node, ctx);
			}
		}
		/// <summary>
		/// Forwards no-wait nodes. Each of the five hooks is still forwarded, so the provider sees
		/// a call for every hook this class overrides.
		/// </summary>
		private class NoWaitDelegate : Zenletia.Common.Tools.AstDelegate<TSqlNoWait, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public NoWaitDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitNoWait receives the node even though the delegate reads nothing from it.
			/// </summary>
			protected override void Visit(TSqlNoWait node, TContext ctx)
			{
				owner.VisitNoWait(node, ctx);
			}
			protected override void BeforeChildren(TSqlNoWait node, TContext ctx)
			{
				owner.BeforeChildrenNoWait(node, ctx);
			}
			protected override void AfterChildren(TSqlNoWait node, TContext ctx)
			{
				owner.AfterChildrenNoWait(node, ctx);
			}
			protected override void EnterNode(TSqlNoWait node, TContext ctx)
			{
				owner.EnterNodeNoWait(node, ctx);
			}
			protected override void ExitNode(TSqlNoWait node, TContext ctx)
			{
				owner.ExitNodeNoWait(node, ctx);
			}
		}
		/// <summary>
		/// Forwards rollback-after value nodes to the methods ending in RollbackAfterValue.
		/// </summary>
		private class RollbackAfterValueDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRollbackAfterValue, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public RollbackAfterValueDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards the node to VisitRollbackAfterValue; any value it holds is read by
			/// the provider, not here.
			/// </summary>
			protected override void Visit(TSqlRollbackAfterValue node, TContext ctx)
			{
				owner.VisitRollbackAfterValue(node, ctx);
			}
			protected override void BeforeChildren(TSqlRollbackAfterValue node, TContext ctx)
			{
				owner.BeforeChildrenRollbackAfterValue(node, ctx);
			}
			protected override void AfterChildren(TSqlRollbackAfterValue node, TContext ctx)
			{
				owner.AfterChildrenRollbackAfterValue(node, ctx);
			}
			protected override void EnterNode(TSqlRollbackAfterValue node, TContext ctx)
			{
				owner.EnterNodeRollbackAfterValue(node, ctx);
			}
			protected override void ExitNode(TSqlRollbackAfterValue node, TContext ctx)
			{
				owner.ExitNodeRollbackAfterValue(node, ctx);
			}
		}
		/// <summary>
		/// Forwards rollback-immediate nodes. This is a separate type from the rollback-after value
		/// node above, and each has its own method set.
		/// </summary>
		private class RollbackImmediateDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRollbackImmediate, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public RollbackImmediateDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitRollbackImmediate is reached only for TSqlRollbackImmediate nodes.
			/// </summary>
			protected override void Visit(TSqlRollbackImmediate node, TContext ctx)
			{
				owner.VisitRollbackImmediate(node, ctx);
			}
			protected override void BeforeChildren(TSqlRollbackImmediate node, TContext ctx)
			{
				owner.BeforeChildrenRollbackImmediate(node, ctx);
			}
			protected override void AfterChildren(TSqlRollbackImmediate node, TContext ctx)
			{
				owner.AfterChildrenRollbackImmediate(node, ctx);
			}
			protected override void EnterNode(TSqlRollbackImmediate node, TContext ctx)
			{
				owner.EnterNodeRollbackImmediate(node, ctx);
			}
			protected override void ExitNode(TSqlRollbackImmediate node, TContext ctx)
			{
				owner.ExitNodeRollbackImmediate(node, ctx);
			}
		}
		/// <summary>
		/// Forwards scoped configuration set option nodes to the methods ending in
		/// ScopedConfigurationSetOption.
		/// </summary>
		private class ScopedConfigurationSetOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlScopedConfigurationSetOption, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public ScopedConfigurationSetOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards the option node and ctx as received.
			/// </summary>
			protected override void Visit(TSqlScopedConfigurationSetOption node, TContext ctx)
			{
				owner.VisitScopedConfigurationSetOption(node, ctx);
			}
			protected override void BeforeChildren(TSqlScopedConfigurationSetOption node, TContext ctx)
			{
				owner.BeforeChildrenScopedConfigurationSetOption(node, ctx);
			}
			protected override void AfterChildren(TSqlScopedConfigurationSetOption node, TContext ctx)
			{
				owner.AfterChildrenScopedConfigurationSetOption(node, ctx);
			}
			protected override void EnterNode(TSqlScopedConfigurationSetOption node, TContext ctx)
			{
				owner.EnterNodeScopedConfigurationSetOption(node, ctx);
			}
			protected override void ExitNode(TSqlScopedConfigurationSetOption node, TContext ctx)
			{
				owner.ExitNodeScopedConfigurationSetOption(node, ctx);
			}
		}
		/// <summary>
		/// Forwards keyword expression nodes of set options to the methods ending in
		/// SetOptionKeywordExpr.
		/// </summary>
		private class SetOptionKeywordExprDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetOptionKeywordExpr, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SetOptionKeywordExprDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitSetOptionKeywordExpr receives the expression node itself, not a value computed
			/// from it.
			/// </summary>
			protected override void Visit(TSqlSetOptionKeywordExpr node, TContext ctx)
			{
				owner.VisitSetOptionKeywordExpr(node, ctx);
			}
			protected override void BeforeChildren(TSqlSetOptionKeywordExpr node, TContext ctx)
			{
				owner.BeforeChildrenSetOptionKeywordExpr(node, ctx);
			}
			protected override void AfterChildren(TSqlSetOptionKeywordExpr node, TContext ctx)
			{
				owner.AfterChildrenSetOptionKeywordExpr(node, ctx);
			}
			protected override void EnterNode(TSqlSetOptionKeywordExpr node, TContext ctx)
			{
				owner.EnterNodeSetOptionKeywordExpr(node, ctx);
			}
			protected override void ExitNode(TSqlSetOptionKeywordExpr node, TContext ctx)
			{
				owner.ExitNodeSetOptionKeywordExpr(node, ctx);
			}
		}
		/// <summary>
		/// Forwards set option spec nodes that carry a termination clause. Each hook calls the
		/// provider method ending in SetOptionSpecWithTermination, which is distinct from the plain
		/// WithTermination methods below.
		/// </summary>
		private class SetOptionSpecWithTerminationDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetOptionSpecWithTermination, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public SetOptionSpecWithTerminationDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards to VisitSetOptionSpecWithTermination with the same arguments.
			/// </summary>
			protected override void Visit(TSqlSetOptionSpecWithTermination node, TContext ctx)
			{
				owner.VisitSetOptionSpecWithTermination(node, ctx);
			}
			protected override void BeforeChildren(TSqlSetOptionSpecWithTermination node, TContext ctx)
			{
				owner.BeforeChildrenSetOptionSpecWithTermination(node, ctx);
			}
			protected override void AfterChildren(TSqlSetOptionSpecWithTermination node, TContext ctx)
			{
				owner.AfterChildrenSetOptionSpecWithTermination(node, ctx);
			}
			protected override void EnterNode(TSqlSetOptionSpecWithTermination node, TContext ctx)
			{
				owner.EnterNodeSetOptionSpecWithTermination(node, ctx);
			}
			protected override void ExitNode(TSqlSetOptionSpecWithTermination node, TContext ctx)
			{
				owner.ExitNodeSetOptionSpecWithTermination(node, ctx);
			}
		}
		/// <summary>
		/// Forwards termination nodes to the methods ending in WithTermination. This node type is
		/// separate from the spec node above, so each gets its own provider calls.
		/// </summary>
		private class WithTerminationDelegate : Zenletia.Common.Tools.AstDelegate<TSqlWithTermination, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public WithTerminationDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// VisitWithTermination receives the termination node itself.
			/// </summary>
			protected override void Visit(TSqlWithTermination node, TContext ctx)
			{
				owner.VisitWithTermination(node, ctx);
			}
			protected override void BeforeChildren(TSqlWithTermination node, TContext ctx)
			{
				owner.BeforeChildrenWithTermination(node, ctx);
			}
			protected override void AfterChildren(TSqlWithTermination node, TContext ctx)
			{
				owner.AfterChildrenWithTermination(node, ctx);
			}
			protected override void EnterNode(TSqlWithTermination node, TContext ctx)
			{
				owner.EnterNodeWithTermination(node, ctx);
			}
			protected override void ExitNode(TSqlWithTermination node, TContext ctx)
			{
				owner.ExitNodeWithTermination(node, ctx);
			}
		}
		/// <summary>
		/// Forwards add/drop credential nodes to the methods ending in AddDropCredential.
		/// </summary>
		private class AddDropCredentialDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAddDropCredential, TContext>
		{
			private readonly TSqlDelegateProvider<TContext> owner;
			public AddDropCredentialDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Visit forwards the credential node and ctx unchanged.
			/// </summary>
			protected override void Visit(TSqlAddDropCredential node, TContext ctx)
			{
				owner.VisitAddDropCredential(node, ctx);
			}
			protected override void BeforeChildren(TSqlAddDropCredential node, TContext ctx)
			{
				owner.BeforeChildrenAddDropCredential(node, ctx);
			}
			protected override void AfterChildren(TSqlAddDropCredential node, TContext ctx)
			{
				owner.AfterChildrenAddDropCredential(node, ctx);
			}
			protected override void EnterNode(TSqlAddDropCredential node, TContext ctx)
			{
				owner.EnterNodeAddDropCredential(node, ctx);
			}
			protected override void ExitNode(TSqlAddDropCredential node, TContext ctx)
			{
				owner.ExitNodeAddDropCredential(node, ctx);
			}
		}
		private partial class AlterLoginStatementDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterLoginStatement, TContext>
		{
			/// <summary>
			/// Readonly owner for ALTER LOGIN statement nodes; as in the other delegates, the
			/// provider's matching methods are reached through this reference.
			/// </summary>
			private readonly TSqlDelegateProvider<TContext> owner;
		}
	}
}
