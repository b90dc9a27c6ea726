/*
 * Adapter classes that connect the generic visitor machinery to SqlDelegateProvider: each one
 * derives from AstDelegate for a single SQL node type (fetch, FOR period, FROM clause, join, table
 * factor and data change statement nodes) and turns the base class's hooks into calls on the
 * owning provider's per-node methods. Each delegate that declares a constructor here stores a
 * readonly owner reference once and passes the VisitorRequest straight to the base constructor.
 * Every hook override hands the node and context along unchanged and returns nothing, so what
 * happens for a node, and when each hook runs, is settled by AstDelegate and by the provider's
 * methods. The classes are private and sealed, so only the provider can create them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Provides a mechanism to insert runtime actions that do not modify the AST.
	/// </summary>
	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		#region Property Delegates

		private sealed partial class FetchNameDelegate
			: AstDelegate<SqlFetchName, TContext>
		{
			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Forwards entry into an SqlFetchName node to EnterNodeFetchName on the provider,
			/// passing the same node and context; the class adds no logic of its own between the
			/// call and the return.
			/// </summary>
			protected override void EnterNode(SqlFetchName node, TContext ctx)
			{
				owner.EnterNodeFetchName(node, ctx);
			}
			/// <summary>
			/// Mirror of EnterNode for the same node type; a provider that sets up state in
			/// EnterNodeFetchName can release it in ExitNodeFetchName, which this override reaches
			/// for every exit the base class reports.
			/// </summary>
			protected override void ExitNode(SqlFetchName node, TContext ctx)
			{
				owner.ExitNodeFetchName(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlFetchNext nodes: each of the five overrides calls the provider method whose
		/// name joins the hook name with FetchNext, so FETCH NEXT behaviour is written in the
		/// provider's methods, not in this class.
		/// </summary>
		private sealed class FetchNextDelegate
			: AstDelegate<SqlFetchNext, TContext>
		{ 
			/// <summary>
			/// Target of every forwarded call; being readonly, the reference set in the constructor
			/// stays fixed for the delegate's whole life.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			/// <summary>
			/// The request goes to AstDelegate as is; owner is stored without a null check, so a
			/// null owner would only surface as a NullReferenceException the first time a hook
			/// fires.
			/// </summary>
			public FetchNextDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Nothing is returned from the provider call, so any result of visiting a FETCH NEXT
			/// node has to be carried by the provider's own state or by the ctx object it receives.
			/// </summary>
			protected override void Visit(SqlFetchNext node, TContext ctx)
			{
				owner.VisitFetchNext(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Relays the before-children hook; this class does not walk the children itself, it
			/// only passes on whichever of the two child-bracketing hooks the base class invokes.
			/// </summary>
			protected override void BeforeChildren(SqlFetchNext node, TContext ctx)
			{
				owner.BeforeChildrenFetchNext(node, ctx);
			}
			protected override void AfterChildren(SqlFetchNext node, TContext ctx)
			{
				owner.AfterChildrenFetchNext(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// EnterNode and ExitNode are a separate pair from BeforeChildren and AfterChildren;
			/// each pair maps one-to-one onto the provider's FetchNext methods with the same
			/// prefix.
			/// </summary>
			protected override void EnterNode(SqlFetchNext node, TContext ctx)
			{
				owner.EnterNodeFetchNext(node, ctx);
			}
			protected override void ExitNode(SqlFetchNext node, TContext ctx)
			{
				owner.ExitNodeFetchNext(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Same relay shape as FetchNextDelegate but bound to SqlFetchPrior; the generic argument
		/// fixes the node type, so each override receives an SqlFetchPrior directly and needs no
		/// cast.
		/// </summary>
		private sealed class FetchPriorDelegate
			: AstDelegate<SqlFetchPrior, TContext>
		{ 
			/// <summary>
			/// The only field the class declares, so the delegate keeps nothing between calls
			/// beyond the provider it belongs to.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			/// <summary>
			/// Built by the provider with itself as owner; the request is handed to the base
			/// constructor unchanged.
			/// </summary>
			public FetchPriorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Calls VisitFetchPrior with node and ctx untouched; prior-row handling lives entirely
			/// on the provider.
			/// </summary>
			protected override void Visit(SqlFetchPrior node, TContext ctx)
			{
				owner.VisitFetchPrior(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Paired with AfterChildren below; a provider that opens state in
			/// BeforeChildrenFetchPrior can close it in AfterChildrenFetchPrior, since both reach
			/// the same owner.
			/// </summary>
			protected override void BeforeChildren(SqlFetchPrior node, TContext ctx)
			{
				owner.BeforeChildrenFetchPrior(node, ctx);
			}
			protected override void AfterChildren(SqlFetchPrior node, TContext ctx)
			{
				owner.AfterChildrenFetchPrior(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlFetchPrior node, TContext ctx)
			{
				owner.EnterNodeFetchPrior(node, ctx);
			}
			protected override void ExitNode(SqlFetchPrior node, TContext ctx)
			{
				owner.ExitNodeFetchPrior(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Maps the five hooks of SqlFetchReference one-to-one onto the provider: Visit to
		/// VisitFetchReference, BeforeChildren to BeforeChildrenFetchReference, and likewise for
		/// the rest.
		/// </summary>
		private sealed class FetchReferenceDelegate
			: AstDelegate<SqlFetchReference, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			/// <summary>
			/// Keeps the owner for later relays; the request is consumed only by AstDelegate.
			/// </summary>
			public FetchReferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Behaviour specific to fetch references goes in VisitFetchReference on the provider;
			/// this override stays a pure pass-through.
			/// </summary>
			protected override void Visit(SqlFetchReference node, TContext ctx)
			{
				owner.VisitFetchReference(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlFetchReference node, TContext ctx)
			{
				owner.BeforeChildrenFetchReference(node, ctx);
			}
			protected override void AfterChildren(SqlFetchReference node, TContext ctx)
			{
				owner.AfterChildrenFetchReference(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays for SqlFetchReference; they add no work between the hook and
			/// the provider call.
			/// </summary>
			protected override void EnterNode(SqlFetchReference node, TContext ctx)
			{
				owner.EnterNodeFetchReference(node, ctx);
			}
			protected override void ExitNode(SqlFetchReference node, TContext ctx)
			{
				owner.ExitNodeFetchReference(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlFetchStatement; SqlFetchStatementInto has its own delegate below, so the
		/// two node types reach separate provider methods even though their names overlap.
		/// </summary>
		private sealed class FetchStatementDelegate
			: AstDelegate<SqlFetchStatement, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			/// <summary>
			/// Constructor shared in shape by every delegate here: owner stored, request passed up.
			/// </summary>
			public FetchStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Sends the visit to VisitFetchStatement; node and ctx are the same references the
			/// base class received.
			/// </summary>
			protected override void Visit(SqlFetchStatement node, TContext ctx)
			{
				owner.VisitFetchStatement(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Fires BeforeChildrenFetchStatement; its counterpart AfterChildrenFetchStatement is
			/// relayed by the next override against the same owner.
			/// </summary>
			protected override void BeforeChildren(SqlFetchStatement node, TContext ctx)
			{
				owner.BeforeChildrenFetchStatement(node, ctx);
			}
			protected override void AfterChildren(SqlFetchStatement node, TContext ctx)
			{
				owner.AfterChildrenFetchStatement(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlFetchStatement node, TContext ctx)
			{
				owner.EnterNodeFetchStatement(node, ctx);
			}
			protected override void ExitNode(SqlFetchStatement node, TContext ctx)
			{
				owner.ExitNodeFetchStatement(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlFetchStatementInto, routing its hooks to the provider's FetchStatementInto
		/// methods and not to the plain fetch statement ones.
		/// </summary>
		private sealed class FetchStatementIntoDelegate
			: AstDelegate<SqlFetchStatementInto, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public FetchStatementIntoDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Hands the visit to VisitFetchStatementInto unchanged; no result flows back through
			/// this method.
			/// </summary>
			protected override void Visit(SqlFetchStatementInto node, TContext ctx)
			{
				owner.VisitFetchStatementInto(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlFetchStatementInto node, TContext ctx)
			{
				owner.BeforeChildrenFetchStatementInto(node, ctx);
			}
			protected override void AfterChildren(SqlFetchStatementInto node, TContext ctx)
			{
				owner.AfterChildrenFetchStatementInto(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// EnterNode and ExitNode here map to EnterNodeFetchStatementInto and
			/// ExitNodeFetchStatementInto with nothing added between them.
			/// </summary>
			protected override void EnterNode(SqlFetchStatementInto node, TContext ctx)
			{
				owner.EnterNodeFetchStatementInto(node, ctx);
			}
			protected override void ExitNode(SqlFetchStatementInto node, TContext ctx)
			{
				owner.ExitNodeFetchStatementInto(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlAsymmetricSymmetricKeyword nodes; owner is the only field the class
		/// declares, so it keeps no per-node data of its own.
		/// </summary>
		private sealed class AsymmetricSymmetricKeywordDelegate
			: AstDelegate<SqlAsymmetricSymmetricKeyword, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			/// <summary>
			/// The owner passed here is the provider that will receive all five hook calls for this
			/// node type.
			/// </summary>
			public AsymmetricSymmetricKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Calls VisitAsymmetricSymmetricKeyword; the node object itself carries whatever the
			/// provider method needs to read.
			/// </summary>
			protected override void Visit(SqlAsymmetricSymmetricKeyword node, TContext ctx)
			{
				owner.VisitAsymmetricSymmetricKeyword(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlAsymmetricSymmetricKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAsymmetricSymmetricKeyword(node, ctx);
			}
			protected override void AfterChildren(SqlAsymmetricSymmetricKeyword node, TContext ctx)
			{
				owner.AfterChildrenAsymmetricSymmetricKeyword(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays for the keyword node, forwarding to
			/// EnterNodeAsymmetricSymmetricKeyword and ExitNodeAsymmetricSymmetricKeyword.
			/// </summary>
			protected override void EnterNode(SqlAsymmetricSymmetricKeyword node, TContext ctx)
			{
				owner.EnterNodeAsymmetricSymmetricKeyword(node, ctx);
			}
			protected override void ExitNode(SqlAsymmetricSymmetricKeyword node, TContext ctx)
			{
				owner.ExitNodeAsymmetricSymmetricKeyword(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// First of three delegates for the FOR period node types (As, Between, From); each has its
		/// own class so each reaches its own set of provider methods.
		/// </summary>
		private sealed class ForKeywordPeriodAsDelegate
			: AstDelegate<SqlForKeywordPeriodAs, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			/// <summary>
			/// Stores the owner and passes the request to AstDelegate, as the sibling period
			/// delegates do.
			/// </summary>
			public ForKeywordPeriodAsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Relays the visit to VisitForKeywordPeriodAs with node and ctx as received.
			/// </summary>
			protected override void Visit(SqlForKeywordPeriodAs node, TContext ctx)
			{
				owner.VisitForKeywordPeriodAs(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Before-children relay for the As form; the provider sees the child bracketing
			/// through BeforeChildrenForKeywordPeriodAs and AfterChildrenForKeywordPeriodAs.
			/// </summary>
			protected override void BeforeChildren(SqlForKeywordPeriodAs node, TContext ctx)
			{
				owner.BeforeChildrenForKeywordPeriodAs(node, ctx);
			}
			protected override void AfterChildren(SqlForKeywordPeriodAs node, TContext ctx)
			{
				owner.AfterChildrenForKeywordPeriodAs(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlForKeywordPeriodAs node, TContext ctx)
			{
				owner.EnterNodeForKeywordPeriodAs(node, ctx);
			}
			protected override void ExitNode(SqlForKeywordPeriodAs node, TContext ctx)
			{
				owner.ExitNodeForKeywordPeriodAs(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlForKeywordPeriodBetween; every hook goes to the provider method named with
		/// the ForKeywordPeriodBetween suffix.
		/// </summary>
		private sealed class ForKeywordPeriodBetweenDelegate
			: AstDelegate<SqlForKeywordPeriodBetween, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public ForKeywordPeriodBetweenDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Visit relay for the Between form; node and ctx are not inspected here.
			/// </summary>
			protected override void Visit(SqlForKeywordPeriodBetween node, TContext ctx)
			{
				owner.VisitForKeywordPeriodBetween(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlForKeywordPeriodBetween node, TContext ctx)
			{
				owner.BeforeChildrenForKeywordPeriodBetween(node, ctx);
			}
			protected override void AfterChildren(SqlForKeywordPeriodBetween node, TContext ctx)
			{
				owner.AfterChildrenForKeywordPeriodBetween(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry relay; paired with the ExitNode override below on the same owner.
			/// </summary>
			protected override void EnterNode(SqlForKeywordPeriodBetween node, TContext ctx)
			{
				owner.EnterNodeForKeywordPeriodBetween(node, ctx);
			}
			protected override void ExitNode(SqlForKeywordPeriodBetween node, TContext ctx)
			{
				owner.ExitNodeForKeywordPeriodBetween(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlForKeywordPeriodFrom, the third FOR period delegate, following the same
		/// one-to-one hook mapping.
		/// </summary>
		private sealed class ForKeywordPeriodFromDelegate
			: AstDelegate<SqlForKeywordPeriodFrom, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public ForKeywordPeriodFromDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Forwards the visit to VisitForKeywordPeriodFrom; the provider decides what, if
			/// anything, happens for this node.
			/// </summary>
			protected override void Visit(SqlForKeywordPeriodFrom node, TContext ctx)
			{
				owner.VisitForKeywordPeriodFrom(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Child-bracketing relays for the From form, forwarding to
			/// BeforeChildrenForKeywordPeriodFrom and AfterChildrenForKeywordPeriodFrom.
			/// </summary>
			protected override void BeforeChildren(SqlForKeywordPeriodFrom node, TContext ctx)
			{
				owner.BeforeChildrenForKeywordPeriodFrom(node, ctx);
			}
			protected override void AfterChildren(SqlForKeywordPeriodFrom node, TContext ctx)
			{
				owner.AfterChildrenForKeywordPeriodFrom(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlForKeywordPeriodFrom node, TContext ctx)
			{
				owner.EnterNodeForKeywordPeriodFrom(node, ctx);
			}
			protected override void ExitNode(SqlForKeywordPeriodFrom node, TContext ctx)
			{
				owner.ExitNodeForKeywordPeriodFrom(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlFromClause nodes; the table factor and join nodes have their own delegates,
		/// so each reaches the provider through its own type-specific methods.
		/// </summary>
		private sealed class FromClauseDelegate
			: AstDelegate<SqlFromClause, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			/// <summary>
			/// Owner and request are handled exactly as in the other delegates; no other setup is
			/// done.
			/// </summary>
			public FromClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Calls VisitFromClause; since the method returns nothing, any data gathered for the
			/// clause must be kept by the provider or placed in ctx.
			/// </summary>
			protected override void Visit(SqlFromClause node, TContext ctx)
			{
				owner.VisitFromClause(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Relays BeforeChildrenFromClause; together with AfterChildrenFromClause it lets the
			/// provider bracket the clause's children.
			/// </summary>
			protected override void BeforeChildren(SqlFromClause node, TContext ctx)
			{
				owner.BeforeChildrenFromClause(node, ctx);
			}
			protected override void AfterChildren(SqlFromClause node, TContext ctx)
			{
				owner.AfterChildrenFromClause(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlFromClause node, TContext ctx)
			{
				owner.EnterNodeFromClause(node, ctx);
			}
			protected override void ExitNode(SqlFromClause node, TContext ctx)
			{
				owner.ExitNodeFromClause(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlCollectionDerivedTableFactor, kept apart from the plain
		/// DerivedTableFactorDelegate so the two node types reach different provider methods.
		/// </summary>
		private sealed class CollectionDerivedTableFactorDelegate
			: AstDelegate<SqlCollectionDerivedTableFactor, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public CollectionDerivedTableFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Forwards the visit to VisitCollectionDerivedTableFactor with node and ctx unchanged.
			/// </summary>
			protected override void Visit(SqlCollectionDerivedTableFactor node, TContext ctx)
			{
				owner.VisitCollectionDerivedTableFactor(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlCollectionDerivedTableFactor node, TContext ctx)
			{
				owner.BeforeChildrenCollectionDerivedTableFactor(node, ctx);
			}
			protected override void AfterChildren(SqlCollectionDerivedTableFactor node, TContext ctx)
			{
				owner.AfterChildrenCollectionDerivedTableFactor(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays for the collection derived table node.
			/// </summary>
			protected override void EnterNode(SqlCollectionDerivedTableFactor node, TContext ctx)
			{
				owner.EnterNodeCollectionDerivedTableFactor(node, ctx);
			}
			protected override void ExitNode(SqlCollectionDerivedTableFactor node, TContext ctx)
			{
				owner.ExitNodeCollectionDerivedTableFactor(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlCrossJoin nodes, mapping each hook to the provider method with the
		/// CrossJoin suffix.
		/// </summary>
		private sealed class CrossJoinDelegate
			: AstDelegate<SqlCrossJoin, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public CrossJoinDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Passes the visit to VisitCrossJoin; join-specific logic is written on the provider
			/// side.
			/// </summary>
			protected override void Visit(SqlCrossJoin node, TContext ctx)
			{
				owner.VisitCrossJoin(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Before-children relay; the matching after-children relay follows on the same owner.
			/// </summary>
			protected override void BeforeChildren(SqlCrossJoin node, TContext ctx)
			{
				owner.BeforeChildrenCrossJoin(node, ctx);
			}
			protected override void AfterChildren(SqlCrossJoin node, TContext ctx)
			{
				owner.AfterChildrenCrossJoin(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlCrossJoin node, TContext ctx)
			{
				owner.EnterNodeCrossJoin(node, ctx);
			}
			protected override void ExitNode(SqlCrossJoin node, TContext ctx)
			{
				owner.ExitNodeCrossJoin(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlCrossOuterApplyClause nodes; the delegate declares no field except owner.
		/// </summary>
		private sealed class CrossOuterApplyClauseDelegate
			: AstDelegate<SqlCrossOuterApplyClause, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public CrossOuterApplyClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Calls VisitCrossOuterApplyClause with the node and context as received.
			/// </summary>
			protected override void Visit(SqlCrossOuterApplyClause node, TContext ctx)
			{
				owner.VisitCrossOuterApplyClause(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlCrossOuterApplyClause node, TContext ctx)
			{
				owner.BeforeChildrenCrossOuterApplyClause(node, ctx);
			}
			protected override void AfterChildren(SqlCrossOuterApplyClause node, TContext ctx)
			{
				owner.AfterChildrenCrossOuterApplyClause(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry relay for the apply clause; its exit counterpart is the next override.
			/// </summary>
			protected override void EnterNode(SqlCrossOuterApplyClause node, TContext ctx)
			{
				owner.EnterNodeCrossOuterApplyClause(node, ctx);
			}
			protected override void ExitNode(SqlCrossOuterApplyClause node, TContext ctx)
			{
				owner.ExitNodeCrossOuterApplyClause(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// First of four data change delegates grouped here (delta table, factor, and the delete,
		/// insert, merge and update statement relays after them); each routes to its own provider
		/// methods.
		/// </summary>
		private sealed class DataChangeDeltaTableDelegate
			: AstDelegate<SqlDataChangeDeltaTable, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			#region .ctr
			/// <summary>
			/// Stores owner and passes the request up; the blank line above is the only difference
			/// in shape from the sibling delegates.
			/// </summary>
			public DataChangeDeltaTableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Relays the visit to VisitDataChangeDeltaTable without touching node or ctx.
			/// </summary>
			protected override void Visit(SqlDataChangeDeltaTable node, TContext ctx)
			{
				owner.VisitDataChangeDeltaTable(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlDataChangeDeltaTable node, TContext ctx)
			{
				owner.BeforeChildrenDataChangeDeltaTable(node, ctx);
			}
			protected override void AfterChildren(SqlDataChangeDeltaTable node, TContext ctx)
			{
				owner.AfterChildrenDataChangeDeltaTable(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlDataChangeDeltaTable node, TContext ctx)
			{
				owner.EnterNodeDataChangeDeltaTable(node, ctx);
			}
			protected override void ExitNode(SqlDataChangeDeltaTable node, TContext ctx)
			{
				owner.ExitNodeDataChangeDeltaTable(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlDataChangeFactor, forwarding all five hooks to the DataChangeFactor methods
		/// of the provider.
		/// </summary>
		private sealed class DataChangeFactorDelegate
			: AstDelegate<SqlDataChangeFactor, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public DataChangeFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Visit relay for the data change factor; nothing is returned to the caller.
			/// </summary>
			protected override void Visit(SqlDataChangeFactor node, TContext ctx)
			{
				owner.VisitDataChangeFactor(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlDataChangeFactor node, TContext ctx)
			{
				owner.BeforeChildrenDataChangeFactor(node, ctx);
			}
			protected override void AfterChildren(SqlDataChangeFactor node, TContext ctx)
			{
				owner.AfterChildrenDataChangeFactor(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays, forwarding to EnterNodeDataChangeFactor and
			/// ExitNodeDataChangeFactor.
			/// </summary>
			protected override void EnterNode(SqlDataChangeFactor node, TContext ctx)
			{
				owner.EnterNodeDataChangeFactor(node, ctx);
			}
			protected override void ExitNode(SqlDataChangeFactor node, TContext ctx)
			{
				owner.ExitNodeDataChangeFactor(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlDataDeleteStatement; hooks map one-to-one onto the provider's
		/// DataDeleteStatement methods.
		/// </summary>
		private sealed class DataDeleteStatementDelegate
			: AstDelegate<SqlDataDeleteStatement, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public DataDeleteStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Forwards the visit to VisitDataDeleteStatement.
			/// </summary>
			protected override void Visit(SqlDataDeleteStatement node, TContext ctx)
			{
				owner.VisitDataDeleteStatement(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Before-children relay for the delete statement, paired with
			/// AfterChildrenDataDeleteStatement below.
			/// </summary>
			protected override void BeforeChildren(SqlDataDeleteStatement node, TContext ctx)
			{
				owner.BeforeChildrenDataDeleteStatement(node, ctx);
			}
			protected override void AfterChildren(SqlDataDeleteStatement node, TContext ctx)
			{
				owner.AfterChildrenDataDeleteStatement(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlDataDeleteStatement node, TContext ctx)
			{
				owner.EnterNodeDataDeleteStatement(node, ctx);
			}
			protected override void ExitNode(SqlDataDeleteStatement node, TContext ctx)
			{
				owner.ExitNodeDataDeleteStatement(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlDataInsertStatement nodes, with the same five pass-through overrides as its
		/// neighbours.
		/// </summary>
		private sealed class DataInsertStatementDelegate
			: AstDelegate<SqlDataInsertStatement, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			#region .ctr
			public DataInsertStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Calls VisitDataInsertStatement with node and ctx as received.
			/// </summary>
			protected override void Visit(SqlDataInsertStatement node, TContext ctx)
			{
				owner.VisitDataInsertStatement(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlDataInsertStatement node, TContext ctx)
			{
				owner.BeforeChildrenDataInsertStatement(node, ctx);
			}
			protected override void AfterChildren(SqlDataInsertStatement node, TContext ctx)
			{
				owner.AfterChildrenDataInsertStatement(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays for the insert statement node.
			/// </summary>
			protected override void EnterNode(SqlDataInsertStatement node, TContext ctx)
			{
				owner.EnterNodeDataInsertStatement(node, ctx);
			}
			protected override void ExitNode(SqlDataInsertStatement node, TContext ctx)
			{
				owner.ExitNodeDataInsertStatement(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlDataMergeStatement, routing its hooks to the provider's DataMergeStatement
		/// methods.
		/// </summary>
		private sealed class DataMergeStatementDelegate
			: AstDelegate<SqlDataMergeStatement, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public DataMergeStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Visit relay; any handling of the merge statement is done by VisitDataMergeStatement.
			/// </summary>
			protected override void Visit(SqlDataMergeStatement node, TContext ctx)
			{
				owner.VisitDataMergeStatement(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Child-bracketing relays for the merge statement node.
			/// </summary>
			protected override void BeforeChildren(SqlDataMergeStatement node, TContext ctx)
			{
				owner.BeforeChildrenDataMergeStatement(node, ctx);
			}
			protected override void AfterChildren(SqlDataMergeStatement node, TContext ctx)
			{
				owner.AfterChildrenDataMergeStatement(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlDataMergeStatement node, TContext ctx)
			{
				owner.EnterNodeDataMergeStatement(node, ctx);
			}
			protected override void ExitNode(SqlDataMergeStatement node, TContext ctx)
			{
				owner.ExitNodeDataMergeStatement(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlDataUpdateStatement nodes, last of the data statement delegates in this
		/// group.
		/// </summary>
		private sealed class DataUpdateStatementDelegate
			: AstDelegate<SqlDataUpdateStatement, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public DataUpdateStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Forwards the visit to VisitDataUpdateStatement unchanged.
			/// </summary>
			protected override void Visit(SqlDataUpdateStatement node, TContext ctx)
			{
				owner.VisitDataUpdateStatement(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlDataUpdateStatement node, TContext ctx)
			{
				owner.BeforeChildrenDataUpdateStatement(node, ctx);
			}
			protected override void AfterChildren(SqlDataUpdateStatement node, TContext ctx)
			{
				owner.AfterChildrenDataUpdateStatement(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry relay for the update statement; ExitNode below completes the pair.
			/// </summary>
			protected override void EnterNode(SqlDataUpdateStatement node, TContext ctx)
			{
				owner.EnterNodeDataUpdateStatement(node, ctx);
			}
			protected override void ExitNode(SqlDataUpdateStatement node, TContext ctx)
			{
				owner.ExitNodeDataUpdateStatement(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlDerivedTableFactor, distinct from the collection and lateral table factor
		/// delegates so each node type reaches its own methods.
		/// </summary>
		private sealed class DerivedTableFactorDelegate
			: AstDelegate<SqlDerivedTableFactor, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public DerivedTableFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Passes the visit to VisitDerivedTableFactor.
			/// </summary>
			protected override void Visit(SqlDerivedTableFactor node, TContext ctx)
			{
				owner.VisitDerivedTableFactor(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Child-bracketing relays, forwarding to BeforeChildrenDerivedTableFactor and
			/// AfterChildrenDerivedTableFactor.
			/// </summary>
			protected override void BeforeChildren(SqlDerivedTableFactor node, TContext ctx)
			{
				owner.BeforeChildrenDerivedTableFactor(node, ctx);
			}
			protected override void AfterChildren(SqlDerivedTableFactor node, TContext ctx)
			{
				owner.AfterChildrenDerivedTableFactor(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlDerivedTableFactor node, TContext ctx)
			{
				owner.EnterNodeDerivedTableFactor(node, ctx);
			}
			protected override void ExitNode(SqlDerivedTableFactor node, TContext ctx)
			{
				owner.ExitNodeDerivedTableFactor(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlFromValues nodes, forwarding every hook to the provider's FromValues
		/// methods.
		/// </summary>
		private sealed class FromValuesDelegate
			: AstDelegate<SqlFromValues, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;

			#region .ctr
			public FromValuesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Visit relay for the values node; node and ctx pass through untouched.
			/// </summary>
			protected override void Visit(SqlFromValues node, TContext ctx)
			{
				owner.VisitFromValues(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlFromValues node, TContext ctx)
			{
				owner.BeforeChildrenFromValues(node, ctx);
			}
			protected override void AfterChildren(SqlFromValues node, TContext ctx)
			{
				owner.AfterChildrenFromValues(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays for the values node.
			/// </summary>
			protected override void EnterNode(SqlFromValues node, TContext ctx)
			{
				owner.EnterNodeFromValues(node, ctx);
			}
			protected override void ExitNode(SqlFromValues node, TContext ctx)
			{
				owner.ExitNodeFromValues(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlInner nodes; the outer join type has its own JoinTypeOuterDelegate, so the
		/// two reach separate provider methods.
		/// </summary>
		private sealed class InnerDelegate
			: AstDelegate<SqlInner, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public InnerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Calls VisitInner with node and ctx as received.
			/// </summary>
			protected override void Visit(SqlInner node, TContext ctx)
			{
				owner.VisitInner(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Before-children relay, paired with AfterChildrenInner on the same owner.
			/// </summary>
			protected override void BeforeChildren(SqlInner node, TContext ctx)
			{
				owner.BeforeChildrenInner(node, ctx);
			}
			protected override void AfterChildren(SqlInner node, TContext ctx)
			{
				owner.AfterChildrenInner(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlInner node, TContext ctx)
			{
				owner.EnterNodeInner(node, ctx);
			}
			protected override void ExitNode(SqlInner node, TContext ctx)
			{
				owner.ExitNodeInner(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlJoinColumnReferenceList nodes, mapping each hook to the provider method
		/// with the JoinColumnReferenceList suffix.
		/// </summary>
		private sealed class JoinColumnReferenceListDelegate
			: AstDelegate<SqlJoinColumnReferenceList, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public JoinColumnReferenceListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Forwards the visit to VisitJoinColumnReferenceList; the list node is handed over as
			/// is.
			/// </summary>
			protected override void Visit(SqlJoinColumnReferenceList node, TContext ctx)
			{
				owner.VisitJoinColumnReferenceList(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlJoinColumnReferenceList node, TContext ctx)
			{
				owner.BeforeChildrenJoinColumnReferenceList(node, ctx);
			}
			protected override void AfterChildren(SqlJoinColumnReferenceList node, TContext ctx)
			{
				owner.AfterChildrenJoinColumnReferenceList(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays for the column reference list.
			/// </summary>
			protected override void EnterNode(SqlJoinColumnReferenceList node, TContext ctx)
			{
				owner.EnterNodeJoinColumnReferenceList(node, ctx);
			}
			protected override void ExitNode(SqlJoinColumnReferenceList node, TContext ctx)
			{
				owner.ExitNodeJoinColumnReferenceList(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlJoinedTable nodes; the join variants (cross, named columns, natural
		/// qualified) each have their own delegate alongside it.
		/// </summary>
		private sealed class JoinedTableDelegate
			: AstDelegate<SqlJoinedTable, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public JoinedTableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Passes the visit to VisitJoinedTable without reading the node.
			/// </summary>
			protected override void Visit(SqlJoinedTable node, TContext ctx)
			{
				owner.VisitJoinedTable(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Child-bracketing relays for the joined table node.
			/// </summary>
			protected override void BeforeChildren(SqlJoinedTable node, TContext ctx)
			{
				owner.BeforeChildrenJoinedTable(node, ctx);
			}
			protected override void AfterChildren(SqlJoinedTable node, TContext ctx)
			{
				owner.AfterChildrenJoinedTable(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlJoinedTable node, TContext ctx)
			{
				owner.EnterNodeJoinedTable(node, ctx);
			}
			protected override void ExitNode(SqlJoinedTable node, TContext ctx)
			{
				owner.ExitNodeJoinedTable(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlJoinTypeOuter nodes, routing its hooks to the provider's JoinTypeOuter
		/// methods.
		/// </summary>
		private sealed class JoinTypeOuterDelegate
			: AstDelegate<SqlJoinTypeOuter, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public JoinTypeOuterDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Visit relay for the outer join type node.
			/// </summary>
			protected override void Visit(SqlJoinTypeOuter node, TContext ctx)
			{
				owner.VisitJoinTypeOuter(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlJoinTypeOuter node, TContext ctx)
			{
				owner.BeforeChildrenJoinTypeOuter(node, ctx);
			}
			protected override void AfterChildren(SqlJoinTypeOuter node, TContext ctx)
			{
				owner.AfterChildrenJoinTypeOuter(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry relay; paired with ExitNodeJoinTypeOuter in the next override.
			/// </summary>
			protected override void EnterNode(SqlJoinTypeOuter node, TContext ctx)
			{
				owner.EnterNodeJoinTypeOuter(node, ctx);
			}
			protected override void ExitNode(SqlJoinTypeOuter node, TContext ctx)
			{
				owner.ExitNodeJoinTypeOuter(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlLateralTableFactor nodes, one of the table factor delegates with its own
		/// provider methods.
		/// </summary>
		private sealed class LateralTableFactorDelegate
			: AstDelegate<SqlLateralTableFactor, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public LateralTableFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Calls VisitLateralTableFactor with node and ctx unchanged.
			/// </summary>
			protected override void Visit(SqlLateralTableFactor node, TContext ctx)
			{
				owner.VisitLateralTableFactor(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			/// <summary>
			/// Before-children and after-children relays for the lateral table factor.
			/// </summary>
			protected override void BeforeChildren(SqlLateralTableFactor node, TContext ctx)
			{
				owner.BeforeChildrenLateralTableFactor(node, ctx);
			}
			protected override void AfterChildren(SqlLateralTableFactor node, TContext ctx)
			{
				owner.AfterChildrenLateralTableFactor(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			protected override void EnterNode(SqlLateralTableFactor node, TContext ctx)
			{
				owner.EnterNodeLateralTableFactor(node, ctx);
			}
			protected override void ExitNode(SqlLateralTableFactor node, TContext ctx)
			{
				owner.ExitNodeLateralTableFactor(node, ctx);
			}

			#endregion
		}

		/// <summary>
		/// Relay for SqlNamedColumnsJoin nodes, forwarding all five hooks to the NamedColumnsJoin
		/// methods of the provider.
		/// </summary>
		private sealed class NamedColumnsJoinDelegate
			: AstDelegate<SqlNamedColumnsJoin, TContext>
		{ 
			private readonly SqlDelegateProvider<TContext> owner;
			#region .ctr
			public NamedColumnsJoinDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			#endregion

			#region Overrided Visit
			/// <summary>
			/// Visit relay for the named columns join; no value comes back from the provider call.
			/// </summary>
			protected override void Visit(SqlNamedColumnsJoin node, TContext ctx)
			{
				owner.VisitNamedColumnsJoin(node, ctx);
			}
			#endregion

			#region Overrided BeforeChildren, and AfterChildren
			protected override void BeforeChildren(SqlNamedColumnsJoin node, TContext ctx)
			{
				owner.BeforeChildrenNamedColumnsJoin(node, ctx);
			}
			protected override void AfterChildren(SqlNamedColumnsJoin node, TContext ctx)
			{
				owner.AfterChildrenNamedColumnsJoin(node, ctx);
			}
			#endregion

			#region Overrided EnterNode and ExitNode
			/// <summary>
			/// Entry and exit relays for the named columns join node.
			/// </summary>
			protected override void EnterNode(SqlNamedColumnsJoin node, TContext ctx)
			{
				owner.EnterNodeNamedColumnsJoin(node, ctx);
			}
			protected override void ExitNode(SqlNamedColumnsJoin node, TContext ctx)
			{
				owner.ExitNodeNamedColumnsJoin(node, ctx);
			}

			#endregion
		}

		private sealed partial class NaturalQualifiedJoinDelegate
			: AstDelegate<SqlNaturalQualifiedJoin, TContext>
		{
			/// <summary>
			/// Owner reference for the natural qualified join delegate; as a readonly field it can
			/// be assigned only by a field initializer or by a constructor of this class.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
		}
		#endregion
	}
}
