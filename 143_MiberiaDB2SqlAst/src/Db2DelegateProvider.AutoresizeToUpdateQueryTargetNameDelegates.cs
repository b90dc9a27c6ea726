/*
 * Routes visitor callbacks for a set of Db2-prefixed AST node types back to the enclosing
 * Db2DelegateProvider. Each private nested class derives from AstDelegate for one node type and
 * keeps the provider it was built with in a readonly owner field. Each hook it overrides hands the
 * same node and context to the provider method named after that hook plus the node type. The
 * delegates hold no other state, so whatever a walk builds up lives in the TContext value or in
 * the provider. AutoresizeDelegate forwards AfterChildren, EnterNode and ExitNode, and
 * UpdateQueryTargetNameDelegate forwards Visit, BeforeChildren, AfterChildren and EnterNode.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider< TContext>
	{
		private partial class AutoresizeDelegate : AstDelegate<Db2Autoresize, TContext>
		{
			/// <summary>
			/// The AstDelegate generic argument already types the node as Db2Autoresize, so the
			/// provider's AfterChildrenAutoresize gets it with no cast or check.
			/// </summary>
			protected override void AfterChildren(Db2Autoresize node, TContext ctx)
			{
				owner.AfterChildrenAutoresize(node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode go to two separate provider methods, so setup done in
			/// EnterNodeAutoresize is only undone if ExitNodeAutoresize does it.
			/// </summary>
			protected override void EnterNode(Db2Autoresize node, TContext ctx)
			{
				owner.EnterNodeAutoresize(node, ctx);
			}
			protected override void ExitNode(Db2Autoresize node, TContext ctx)
			{
				owner.ExitNodeAutoresize(node, ctx);
			}
		}
		/// <summary>
		/// Adapts Db2BufferPool nodes to the provider. Each of the five hooks calls the provider
		/// method with the same hook name and the BufferPool suffix, so changing what happens for
		/// this node type means changing those provider methods, not this class.
		/// </summary>
		private class BufferPoolDelegate : AstDelegate<Db2BufferPool, TContext>
		{
			/// <summary>
			/// Set once by the constructor and never reassigned. It is the only way back from this
			/// delegate to the provider, so every hook below depends on it.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the AstDelegate base unchanged and is not kept here. Owner is
			/// stored without a null check, so a null owner only shows up as a
			/// NullReferenceException when the first hook runs.
			/// </summary>
			public BufferPoolDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Returns nothing and does no work of its own, so any result of visiting a
			/// Db2BufferPool must be written into ctx or into the provider by VisitBufferPool.
			/// </summary>
			protected override void Visit(Db2BufferPool node, TContext ctx)
			{
				owner.VisitBufferPool(node, ctx);
			}
			protected override void BeforeChildren(Db2BufferPool node, TContext ctx)
			{
				owner.BeforeChildrenBufferPool(node, ctx);
			}
			protected override void AfterChildren(Db2BufferPool node, TContext ctx)
			{
				owner.AfterChildrenBufferPool(node, ctx);
			}
			protected override void EnterNode(Db2BufferPool node, TContext ctx)
			{
				owner.EnterNodeBufferPool(node, ctx);
			}
			protected override void ExitNode(Db2BufferPool node, TContext ctx)
			{
				owner.ExitNodeBufferPool(node, ctx);
			}
		}
		/// <summary>
		/// Same forwarding shape for Db2ContainerClause. Because of the generic argument, the base
		/// class hands these overrides an already typed node, and the provider's ContainerClause
		/// methods receive it as is.
		/// </summary>
		private class ContainerClauseDelegate : AstDelegate<Db2ContainerClause, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ContainerClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2ContainerClause node, TContext ctx)
			{
				owner.VisitContainerClause(node, ctx);
			}
			protected override void BeforeChildren(Db2ContainerClause node, TContext ctx)
			{
				owner.BeforeChildrenContainerClause(node, ctx);
			}
			protected override void AfterChildren(Db2ContainerClause node, TContext ctx)
			{
				owner.AfterChildrenContainerClause(node, ctx);
			}
			protected override void EnterNode(Db2ContainerClause node, TContext ctx)
			{
				owner.EnterNodeContainerClause(node, ctx);
			}
			protected override void ExitNode(Db2ContainerClause node, TContext ctx)
			{
				owner.ExitNodeContainerClause(node, ctx);
			}
		}
		/// <summary>
		/// Forwards Db2ContainerItem hooks to the provider's ContainerItem methods. Because this
		/// class is nested inside Db2DelegateProvider, C# lets it call those methods at any access
		/// level, so they need not be public.
		/// </summary>
		private class ContainerItemDelegate : AstDelegate<Db2ContainerItem, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ContainerItemDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2ContainerItem node, TContext ctx)
			{
				owner.VisitContainerItem(node, ctx);
			}
			protected override void BeforeChildren(Db2ContainerItem node, TContext ctx)
			{
				owner.BeforeChildrenContainerItem(node, ctx);
			}
			protected override void AfterChildren(Db2ContainerItem node, TContext ctx)
			{
				owner.AfterChildrenContainerItem(node, ctx);
			}
			protected override void EnterNode(Db2ContainerItem node, TContext ctx)
			{
				owner.EnterNodeContainerItem(node, ctx);
			}
			protected override void ExitNode(Db2ContainerItem node, TContext ctx)
			{
				owner.ExitNodeContainerItem(node, ctx);
			}
		}
		/// <summary>
		/// Pairs Db2CreateTablespace with the provider's CreateTablespace methods. Ctx is passed as
		/// whatever TContext is. If TContext is a reference type, all five provider methods see one
		/// shared object. If it is a struct, each call gets its own copy, and changes made inside
		/// one provider method are lost on return.
		/// </summary>
		private class CreateTablespaceDelegate : AstDelegate<Db2CreateTablespace, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public CreateTablespaceDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2CreateTablespace node, TContext ctx)
			{
				owner.VisitCreateTablespace(node, ctx);
			}
			protected override void BeforeChildren(Db2CreateTablespace node, TContext ctx)
			{
				owner.BeforeChildrenCreateTablespace(node, ctx);
			}
			protected override void AfterChildren(Db2CreateTablespace node, TContext ctx)
			{
				owner.AfterChildrenCreateTablespace(node, ctx);
			}
			protected override void EnterNode(Db2CreateTablespace node, TContext ctx)
			{
				owner.EnterNodeCreateTablespace(node, ctx);
			}
			protected override void ExitNode(Db2CreateTablespace node, TContext ctx)
			{
				owner.ExitNodeCreateTablespace(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2DatabaseContainer hooks. The order in which Visit, BeforeChildren,
		/// AfterChildren, EnterNode and ExitNode run is decided by AstDelegate, not here. This
		/// class only maps each hook to the provider method of matching name.
		/// </summary>
		private class DatabaseContainerDelegate : AstDelegate<Db2DatabaseContainer, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public DatabaseContainerDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DatabaseContainer node, TContext ctx)
			{
				owner.VisitDatabaseContainer(node, ctx);
			}
			protected override void BeforeChildren(Db2DatabaseContainer node, TContext ctx)
			{
				owner.BeforeChildrenDatabaseContainer(node, ctx);
			}
			protected override void AfterChildren(Db2DatabaseContainer node, TContext ctx)
			{
				owner.AfterChildrenDatabaseContainer(node, ctx);
			}
			protected override void EnterNode(Db2DatabaseContainer node, TContext ctx)
			{
				owner.EnterNodeDatabaseContainer(node, ctx);
			}
			protected override void ExitNode(Db2DatabaseContainer node, TContext ctx)
			{
				owner.ExitNodeDatabaseContainer(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2DataTag hooks to the DataTag provider methods. No hook here catches anything,
		/// so an exception thrown by a provider method passes straight out to whoever invoked the
		/// hook.
		/// </summary>
		private class DataTagDelegate : AstDelegate<Db2DataTag, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public DataTagDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DataTag node, TContext ctx)
			{
				owner.VisitDataTag(node, ctx);
			}
			protected override void BeforeChildren(Db2DataTag node, TContext ctx)
			{
				owner.BeforeChildrenDataTag(node, ctx);
			}
			protected override void AfterChildren(Db2DataTag node, TContext ctx)
			{
				owner.AfterChildrenDataTag(node, ctx);
			}
			protected override void EnterNode(Db2DataTag node, TContext ctx)
			{
				owner.EnterNodeDataTag(node, ctx);
			}
			protected override void ExitNode(Db2DataTag node, TContext ctx)
			{
				owner.ExitNodeDataTag(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2DroppedTableRecovery hooks. The link between hook and provider method is a
		/// plain method name checked at compile time. Renaming the node type therefore means
		/// renaming the five provider methods and the five calls here together.
		/// </summary>
		private class DroppedTableRecoveryDelegate : AstDelegate<Db2DroppedTableRecovery, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public DroppedTableRecoveryDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DroppedTableRecovery node, TContext ctx)
			{
				owner.VisitDroppedTableRecovery(node, ctx);
			}
			protected override void BeforeChildren(Db2DroppedTableRecovery node, TContext ctx)
			{
				owner.BeforeChildrenDroppedTableRecovery(node, ctx);
			}
			protected override void AfterChildren(Db2DroppedTableRecovery node, TContext ctx)
			{
				owner.AfterChildrenDroppedTableRecovery(node, ctx);
			}
			protected override void EnterNode(Db2DroppedTableRecovery node, TContext ctx)
			{
				owner.EnterNodeDroppedTableRecovery(node, ctx);
			}
			protected override void ExitNode(Db2DroppedTableRecovery node, TContext ctx)
			{
				owner.ExitNodeDroppedTableRecovery(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2ExtentSize hooks. Each override is a single call with no branching, so the
		/// delegate acts the same for every Db2ExtentSize node, and any per-node decision belongs
		/// in the provider's ExtentSize methods.
		/// </summary>
		private class ExtentSizeDelegate : AstDelegate<Db2ExtentSize, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ExtentSizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2ExtentSize node, TContext ctx)
			{
				owner.VisitExtentSize(node, ctx);
			}
			protected override void BeforeChildren(Db2ExtentSize node, TContext ctx)
			{
				owner.BeforeChildrenExtentSize(node, ctx);
			}
			protected override void AfterChildren(Db2ExtentSize node, TContext ctx)
			{
				owner.AfterChildrenExtentSize(node, ctx);
			}
			protected override void EnterNode(Db2ExtentSize node, TContext ctx)
			{
				owner.EnterNodeExtentSize(node, ctx);
			}
			protected override void ExitNode(Db2ExtentSize node, TContext ctx)
			{
				owner.ExitNodeExtentSize(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2FileSystemCaching hooks. The class is private and nested, and its only
		/// constructor takes the provider, so only code inside Db2DelegateProvider can create
		/// instances.
		/// </summary>
		private class FileSystemCachingDelegate : AstDelegate<Db2FileSystemCaching, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public FileSystemCachingDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2FileSystemCaching node, TContext ctx)
			{
				owner.VisitFileSystemCaching(node, ctx);
			}
			protected override void BeforeChildren(Db2FileSystemCaching node, TContext ctx)
			{
				owner.BeforeChildrenFileSystemCaching(node, ctx);
			}
			protected override void AfterChildren(Db2FileSystemCaching node, TContext ctx)
			{
				owner.AfterChildrenFileSystemCaching(node, ctx);
			}
			protected override void EnterNode(Db2FileSystemCaching node, TContext ctx)
			{
				owner.EnterNodeFileSystemCaching(node, ctx);
			}
			protected override void ExitNode(Db2FileSystemCaching node, TContext ctx)
			{
				owner.ExitNodeFileSystemCaching(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2FromNToM hooks to the FromNToM provider methods. Each call passes the node
		/// first and the context second, the argument order every provider method in this family
		/// takes.
		/// </summary>
		private class FromNToMDelegate : AstDelegate<Db2FromNToM, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public FromNToMDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2FromNToM node, TContext ctx)
			{
				owner.VisitFromNToM(node, ctx);
			}
			protected override void BeforeChildren(Db2FromNToM node, TContext ctx)
			{
				owner.BeforeChildrenFromNToM(node, ctx);
			}
			protected override void AfterChildren(Db2FromNToM node, TContext ctx)
			{
				owner.AfterChildrenFromNToM(node, ctx);
			}
			protected override void EnterNode(Db2FromNToM node, TContext ctx)
			{
				owner.EnterNodeFromNToM(node, ctx);
			}
			protected override void ExitNode(Db2FromNToM node, TContext ctx)
			{
				owner.ExitNodeFromNToM(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2IncreaseSize hooks. The delegate reads no member of the node, so whatever the
		/// node holds, empty or not, reaches the IncreaseSize provider methods unchanged.
		/// </summary>
		private class IncreaseSizeDelegate : AstDelegate<Db2IncreaseSize, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public IncreaseSizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2IncreaseSize node, TContext ctx)
			{
				owner.VisitIncreaseSize(node, ctx);
			}
			protected override void BeforeChildren(Db2IncreaseSize node, TContext ctx)
			{
				owner.BeforeChildrenIncreaseSize(node, ctx);
			}
			protected override void AfterChildren(Db2IncreaseSize node, TContext ctx)
			{
				owner.AfterChildrenIncreaseSize(node, ctx);
			}
			protected override void EnterNode(Db2IncreaseSize node, TContext ctx)
			{
				owner.EnterNodeIncreaseSize(node, ctx);
			}
			protected override void ExitNode(Db2IncreaseSize node, TContext ctx)
			{
				owner.ExitNodeIncreaseSize(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2InDatabasePartitionGroup hooks. TContext here is the outer class's type
		/// parameter, so this delegate and the provider always use the same context type without a
		/// separate constraint.
		/// </summary>
		private class InDatabasePartitionGroupDelegate : AstDelegate<Db2InDatabasePartitionGroup, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public InDatabasePartitionGroupDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2InDatabasePartitionGroup node, TContext ctx)
			{
				owner.VisitInDatabasePartitionGroup(node, ctx);
			}
			protected override void BeforeChildren(Db2InDatabasePartitionGroup node, TContext ctx)
			{
				owner.BeforeChildrenInDatabasePartitionGroup(node, ctx);
			}
			protected override void AfterChildren(Db2InDatabasePartitionGroup node, TContext ctx)
			{
				owner.AfterChildrenInDatabasePartitionGroup(node, ctx);
			}
			protected override void EnterNode(Db2InDatabasePartitionGroup node, TContext ctx)
			{
				owner.EnterNodeInDatabasePartitionGroup(node, ctx);
			}
			protected override void ExitNode(Db2InDatabasePartitionGroup node, TContext ctx)
			{
				owner.ExitNodeInDatabasePartitionGroup(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2InitialSize hooks to the InitialSize provider methods. Holding the owner
		/// reference keeps that provider reachable for as long as the delegate is reachable.
		/// </summary>
		private class InitialSizeDelegate : AstDelegate<Db2InitialSize, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public InitialSizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2InitialSize node, TContext ctx)
			{
				owner.VisitInitialSize(node, ctx);
			}
			protected override void BeforeChildren(Db2InitialSize node, TContext ctx)
			{
				owner.BeforeChildrenInitialSize(node, ctx);
			}
			protected override void AfterChildren(Db2InitialSize node, TContext ctx)
			{
				owner.AfterChildrenInitialSize(node, ctx);
			}
			protected override void EnterNode(Db2InitialSize node, TContext ctx)
			{
				owner.EnterNodeInitialSize(node, ctx);
			}
			protected override void ExitNode(Db2InitialSize node, TContext ctx)
			{
				owner.ExitNodeInitialSize(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2LargeOrRegularMode hooks. Because owner is readonly, a delegate can never be
		/// redirected to another provider after it is built. To target a different provider, build
		/// a new delegate.
		/// </summary>
		private class LargeOrRegularModeDelegate : AstDelegate<Db2LargeOrRegularMode, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public LargeOrRegularModeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2LargeOrRegularMode node, TContext ctx)
			{
				owner.VisitLargeOrRegularMode(node, ctx);
			}
			protected override void BeforeChildren(Db2LargeOrRegularMode node, TContext ctx)
			{
				owner.BeforeChildrenLargeOrRegularMode(node, ctx);
			}
			protected override void AfterChildren(Db2LargeOrRegularMode node, TContext ctx)
			{
				owner.AfterChildrenLargeOrRegularMode(node, ctx);
			}
			protected override void EnterNode(Db2LargeOrRegularMode node, TContext ctx)
			{
				owner.EnterNodeLargeOrRegularMode(node, ctx);
			}
			protected override void ExitNode(Db2LargeOrRegularMode node, TContext ctx)
			{
				owner.ExitNodeLargeOrRegularMode(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2ManagedByAutomaticStorage hooks. None of the overrides calls base, so for this
		/// node type whatever the AstDelegate versions of these hooks would do is replaced by the
		/// provider call.
		/// </summary>
		private class ManagedByAutomaticStorageDelegate : AstDelegate<Db2ManagedByAutomaticStorage, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ManagedByAutomaticStorageDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2ManagedByAutomaticStorage node, TContext ctx)
			{
				owner.VisitManagedByAutomaticStorage(node, ctx);
			}
			protected override void BeforeChildren(Db2ManagedByAutomaticStorage node, TContext ctx)
			{
				owner.BeforeChildrenManagedByAutomaticStorage(node, ctx);
			}
			protected override void AfterChildren(Db2ManagedByAutomaticStorage node, TContext ctx)
			{
				owner.AfterChildrenManagedByAutomaticStorage(node, ctx);
			}
			protected override void EnterNode(Db2ManagedByAutomaticStorage node, TContext ctx)
			{
				owner.EnterNodeManagedByAutomaticStorage(node, ctx);
			}
			protected override void ExitNode(Db2ManagedByAutomaticStorage node, TContext ctx)
			{
				owner.ExitNodeManagedByAutomaticStorage(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2ManagedByDatabase hooks. A hook that AstDelegate offers but this class does
		/// not override never reaches a ManagedByDatabase provider method, so adding one needs a
		/// new override here.
		/// </summary>
		private class ManagedByDatabaseDelegate : AstDelegate<Db2ManagedByDatabase, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ManagedByDatabaseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2ManagedByDatabase node, TContext ctx)
			{
				owner.VisitManagedByDatabase(node, ctx);
			}
			protected override void BeforeChildren(Db2ManagedByDatabase node, TContext ctx)
			{
				owner.BeforeChildrenManagedByDatabase(node, ctx);
			}
			protected override void AfterChildren(Db2ManagedByDatabase node, TContext ctx)
			{
				owner.AfterChildrenManagedByDatabase(node, ctx);
			}
			protected override void EnterNode(Db2ManagedByDatabase node, TContext ctx)
			{
				owner.EnterNodeManagedByDatabase(node, ctx);
			}
			protected override void ExitNode(Db2ManagedByDatabase node, TContext ctx)
			{
				owner.ExitNodeManagedByDatabase(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2ManagedBySystem hooks. Visit and EnterNode are separate hooks with separate
		/// provider methods, so work placed in one is not triggered by the other.
		/// </summary>
		private class ManagedBySystemDelegate : AstDelegate<Db2ManagedBySystem, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ManagedBySystemDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2ManagedBySystem node, TContext ctx)
			{
				owner.VisitManagedBySystem(node, ctx);
			}
			protected override void BeforeChildren(Db2ManagedBySystem node, TContext ctx)
			{
				owner.BeforeChildrenManagedBySystem(node, ctx);
			}
			protected override void AfterChildren(Db2ManagedBySystem node, TContext ctx)
			{
				owner.AfterChildrenManagedBySystem(node, ctx);
			}
			protected override void EnterNode(Db2ManagedBySystem node, TContext ctx)
			{
				owner.EnterNodeManagedBySystem(node, ctx);
			}
			protected override void ExitNode(Db2ManagedBySystem node, TContext ctx)
			{
				owner.ExitNodeManagedBySystem(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2Maxsize hooks to the Maxsize provider methods. The lower-case s is part of the
		/// name and must match the provider's methods exactly, since C# names are case-sensitive.
		/// </summary>
		private class MaxsizeDelegate : AstDelegate<Db2Maxsize, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public MaxsizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2Maxsize node, TContext ctx)
			{
				owner.VisitMaxsize(node, ctx);
			}
			protected override void BeforeChildren(Db2Maxsize node, TContext ctx)
			{
				owner.BeforeChildrenMaxsize(node, ctx);
			}
			protected override void AfterChildren(Db2Maxsize node, TContext ctx)
			{
				owner.AfterChildrenMaxsize(node, ctx);
			}
			protected override void EnterNode(Db2Maxsize node, TContext ctx)
			{
				owner.EnterNodeMaxsize(node, ctx);
			}
			protected override void ExitNode(Db2Maxsize node, TContext ctx)
			{
				owner.ExitNodeMaxsize(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2OnDBPartitionsClause hooks. The upper-case DB carries into every provider
		/// method called here, for example VisitOnDBPartitionsClause.
		/// </summary>
		private class OnDBPartitionsClauseDelegate : AstDelegate<Db2OnDBPartitionsClause, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public OnDBPartitionsClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2OnDBPartitionsClause node, TContext ctx)
			{
				owner.VisitOnDBPartitionsClause(node, ctx);
			}
			protected override void BeforeChildren(Db2OnDBPartitionsClause node, TContext ctx)
			{
				owner.BeforeChildrenOnDBPartitionsClause(node, ctx);
			}
			protected override void AfterChildren(Db2OnDBPartitionsClause node, TContext ctx)
			{
				owner.AfterChildrenOnDBPartitionsClause(node, ctx);
			}
			protected override void EnterNode(Db2OnDBPartitionsClause node, TContext ctx)
			{
				owner.EnterNodeOnDBPartitionsClause(node, ctx);
			}
			protected override void ExitNode(Db2OnDBPartitionsClause node, TContext ctx)
			{
				owner.ExitNodeOnDBPartitionsClause(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2Overhead hooks. Each override is synchronous and returns void, so the provider
		/// method finishes before control goes back to the base class.
		/// </summary>
		private class OverheadDelegate : AstDelegate<Db2Overhead, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public OverheadDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2Overhead node, TContext ctx)
			{
				owner.VisitOverhead(node, ctx);
			}
			protected override void BeforeChildren(Db2Overhead node, TContext ctx)
			{
				owner.BeforeChildrenOverhead(node, ctx);
			}
			protected override void AfterChildren(Db2Overhead node, TContext ctx)
			{
				owner.AfterChildrenOverhead(node, ctx);
			}
			protected override void EnterNode(Db2Overhead node, TContext ctx)
			{
				owner.EnterNodeOverhead(node, ctx);
			}
			protected override void ExitNode(Db2Overhead node, TContext ctx)
			{
				owner.ExitNodeOverhead(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2PageSizeClause hooks. Two instances built from the same provider hold nothing
		/// but that reference, so they behave the same for any node.
		/// </summary>
		private class PageSizeClauseDelegate : AstDelegate<Db2PageSizeClause, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public PageSizeClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2PageSizeClause node, TContext ctx)
			{
				owner.VisitPageSizeClause(node, ctx);
			}
			protected override void BeforeChildren(Db2PageSizeClause node, TContext ctx)
			{
				owner.BeforeChildrenPageSizeClause(node, ctx);
			}
			protected override void AfterChildren(Db2PageSizeClause node, TContext ctx)
			{
				owner.AfterChildrenPageSizeClause(node, ctx);
			}
			protected override void EnterNode(Db2PageSizeClause node, TContext ctx)
			{
				owner.EnterNodePageSizeClause(node, ctx);
			}
			protected override void ExitNode(Db2PageSizeClause node, TContext ctx)
			{
				owner.ExitNodePageSizeClause(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2PrefetchSize hooks. With no field besides owner, nothing in the delegate
		/// changes during a walk, so one instance can serve any number of nodes.
		/// </summary>
		private class PrefetchSizeDelegate : AstDelegate<Db2PrefetchSize, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public PrefetchSizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2PrefetchSize node, TContext ctx)
			{
				owner.VisitPrefetchSize(node, ctx);
			}
			protected override void BeforeChildren(Db2PrefetchSize node, TContext ctx)
			{
				owner.BeforeChildrenPrefetchSize(node, ctx);
			}
			protected override void AfterChildren(Db2PrefetchSize node, TContext ctx)
			{
				owner.AfterChildrenPrefetchSize(node, ctx);
			}
			protected override void EnterNode(Db2PrefetchSize node, TContext ctx)
			{
				owner.EnterNodePrefetchSize(node, ctx);
			}
			protected override void ExitNode(Db2PrefetchSize node, TContext ctx)
			{
				owner.ExitNodePrefetchSize(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2SizeAttributes hooks. BeforeChildren and AfterChildren go to
		/// BeforeChildrenSizeAttributes and AfterChildrenSizeAttributes, so work that must wrap the
		/// handling of child nodes is split between those two provider methods.
		/// </summary>
		private class SizeAttributesDelegate : AstDelegate<Db2SizeAttributes, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public SizeAttributesDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2SizeAttributes node, TContext ctx)
			{
				owner.VisitSizeAttributes(node, ctx);
			}
			protected override void BeforeChildren(Db2SizeAttributes node, TContext ctx)
			{
				owner.BeforeChildrenSizeAttributes(node, ctx);
			}
			protected override void AfterChildren(Db2SizeAttributes node, TContext ctx)
			{
				owner.AfterChildrenSizeAttributes(node, ctx);
			}
			protected override void EnterNode(Db2SizeAttributes node, TContext ctx)
			{
				owner.EnterNodeSizeAttributes(node, ctx);
			}
			protected override void ExitNode(Db2SizeAttributes node, TContext ctx)
			{
				owner.ExitNodeSizeAttributes(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2StorageGroup hooks to the StorageGroup provider methods. It keeps the file's
		/// pattern of one delegate class per node type and one provider method per hook.
		/// </summary>
		private class StorageGroupDelegate : AstDelegate<Db2StorageGroup, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public StorageGroupDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2StorageGroup node, TContext ctx)
			{
				owner.VisitStorageGroup(node, ctx);
			}
			protected override void BeforeChildren(Db2StorageGroup node, TContext ctx)
			{
				owner.BeforeChildrenStorageGroup(node, ctx);
			}
			protected override void AfterChildren(Db2StorageGroup node, TContext ctx)
			{
				owner.AfterChildrenStorageGroup(node, ctx);
			}
			protected override void EnterNode(Db2StorageGroup node, TContext ctx)
			{
				owner.EnterNodeStorageGroup(node, ctx);
			}
			protected override void ExitNode(Db2StorageGroup node, TContext ctx)
			{
				owner.ExitNodeStorageGroup(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2SystemContainer hooks. It is a class apart from DatabaseContainerDelegate, so
		/// the two node types reach different provider methods even where the provider handles them
		/// alike.
		/// </summary>
		private class SystemContainerDelegate : AstDelegate<Db2SystemContainer, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public SystemContainerDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2SystemContainer node, TContext ctx)
			{
				owner.VisitSystemContainer(node, ctx);
			}
			protected override void BeforeChildren(Db2SystemContainer node, TContext ctx)
			{
				owner.BeforeChildrenSystemContainer(node, ctx);
			}
			protected override void AfterChildren(Db2SystemContainer node, TContext ctx)
			{
				owner.AfterChildrenSystemContainer(node, ctx);
			}
			protected override void EnterNode(Db2SystemContainer node, TContext ctx)
			{
				owner.EnterNodeSystemContainer(node, ctx);
			}
			protected override void ExitNode(Db2SystemContainer node, TContext ctx)
			{
				owner.ExitNodeSystemContainer(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2SystemUserTemporary hooks to the SystemUserTemporary provider methods, passing
		/// the node and ctx through with no change.
		/// </summary>
		private class SystemUserTemporaryDelegate : AstDelegate<Db2SystemUserTemporary, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public SystemUserTemporaryDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2SystemUserTemporary node, TContext ctx)
			{
				owner.VisitSystemUserTemporary(node, ctx);
			}
			protected override void BeforeChildren(Db2SystemUserTemporary node, TContext ctx)
			{
				owner.BeforeChildrenSystemUserTemporary(node, ctx);
			}
			protected override void AfterChildren(Db2SystemUserTemporary node, TContext ctx)
			{
				owner.AfterChildrenSystemUserTemporary(node, ctx);
			}
			protected override void EnterNode(Db2SystemUserTemporary node, TContext ctx)
			{
				owner.EnterNodeSystemUserTemporary(node, ctx);
			}
			protected override void ExitNode(Db2SystemUserTemporary node, TContext ctx)
			{
				owner.ExitNodeSystemUserTemporary(node, ctx);
			}
		}
		/// <summary>
		/// Relays Db2Transferrate hooks. The lower-case r is part of the name and must match the
		/// provider's Transferrate methods exactly.
		/// </summary>
		private class TransferrateDelegate : AstDelegate<Db2Transferrate, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public TransferrateDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2Transferrate node, TContext ctx)
			{
				owner.VisitTransferrate(node, ctx);
			}
			protected override void BeforeChildren(Db2Transferrate node, TContext ctx)
			{
				owner.BeforeChildrenTransferrate(node, ctx);
			}
			protected override void AfterChildren(Db2Transferrate node, TContext ctx)
			{
				owner.AfterChildrenTransferrate(node, ctx);
			}
			protected override void EnterNode(Db2Transferrate node, TContext ctx)
			{
				owner.EnterNodeTransferrate(node, ctx);
			}
			protected override void ExitNode(Db2Transferrate node, TContext ctx)
			{
				owner.ExitNodeTransferrate(node, ctx);
			}
		}
		private partial class UpdateQueryTargetNameDelegate : AstDelegate<Db2UpdateQueryTargetName, TContext>
		{
			/// <summary>
			/// The provider reference used by the four hooks below. They forward Visit,
			/// BeforeChildren, AfterChildren and EnterNode for Db2UpdateQueryTargetName to the
			/// provider methods of matching name.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;

			/// <summary>
			/// As in the other delegates, the request only feeds the base constructor, and owner is
			/// kept without any check.
			/// </summary>
			public UpdateQueryTargetNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) :
			 base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2UpdateQueryTargetName node, TContext ctx)
			{
				owner.VisitUpdateQueryTargetName(node, ctx);
			}
			protected override void BeforeChildren(Db2UpdateQueryTargetName node, TContext ctx)
			{
				owner.BeforeChildrenUpdateQueryTargetName(node, ctx);
			}
			protected override void AfterChildren(Db2UpdateQueryTargetName node, TContext ctx)
			{
				owner.AfterChildrenUpdateQueryTargetName(node, ctx);
			}
			/// <summary>
			/// Like the other hooks in this delegate, it adds nothing before or after the provider
			/// call, so EnterNodeUpdateQueryTargetName fully decides what entering this node does.
			/// </summary>
			protected override void EnterNode(Db2UpdateQueryTargetName node, TContext ctx)
			{
				owner.EnterNodeUpdateQueryTargetName(node, ctx);
			}
		}
	}
}
