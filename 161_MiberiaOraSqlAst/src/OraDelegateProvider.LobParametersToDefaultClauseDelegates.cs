/*
 * Connects the provider's per-node hook methods to the visitor framework for a run of Oracle AST
 * node types, mostly LOB storage clauses and column and table options. Each private nested class
 * derives from AstDelegate for one node type and overrides the five traversal hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each override makes one call to the
 * matching method on the provider that built the delegate, passing the node and context on
 * unchanged. Apart from a readonly owner reference, the delegates declare no fields, so
 * per-traversal state lives in the owner or in the TContext value. The AstDelegate base decides
 * when each hook fires and receives the VisitorRequest. Only the as-subquery delegate changes
 * anything, casting its node to SqlAsSubqueryClause first.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Sends traversal of OraLobParameters nodes to the owner's LobParameters hooks. The class
		/// has no access modifier, so as a nested class it is private and only code inside
		/// OraDelegateProvider can create one. Because it is nested in the generic provider, it
		/// uses the provider's TContext and does not declare its own.
		/// </summary>
		class LobParametersDelegate : AstDelegate<OraLobParameters, TContext>
		{
			/// <summary>
			/// The provider that gets every forwarded call. It is readonly, so a delegate stays
			/// bound to the provider it was built with. Nothing checks it for null, so a null owner
			/// shows up as a NullReferenceException at the first hook call, not at construction.
			/// </summary>
			readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Arguments are owner first, then request. The request goes straight to the
			/// AstDelegate base, which is what makes use of it, and this class only keeps the
			/// owner.
			/// </summary>
			public LobParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The AstDelegate base calls this override. The node already arrives typed as
			/// OraLobParameters, so the owner's method needs no cast or type test.
			/// </summary>
			protected override void Visit(OraLobParameters node, TContext ctx)
			{
				owner.VisitLobParameters(node, ctx);
			}

			/// <summary>
			/// The delegate neither wraps nor replaces ctx. Whatever the owner records in the
			/// context here stays visible to the later hooks that receive the same context.
			/// </summary>
			protected override void BeforeChildren(OraLobParameters node, TContext ctx)
			{
				owner.BeforeChildrenLobParameters(node, ctx);
			}

			protected override void AfterChildren(OraLobParameters node, TContext ctx)
			{
				owner.AfterChildrenLobParameters(node, ctx);
			}

			protected override void EnterNode(OraLobParameters node, TContext ctx)
			{
				owner.EnterNodeLobParameters(node, ctx);
			}

			protected override void ExitNode(OraLobParameters node, TContext ctx)
			{
				owner.ExitNodeLobParameters(node, ctx);
			}
		}

		/// <summary>
		/// Uses the same pattern for OraLobRetentionClause. Each override calls the owner method
		/// named after the hook with LobRetentionClause appended, for example Visit goes to
		/// VisitLobRetentionClause, and returns nothing.
		/// </summary>
		class LobRetentionClauseDelegate : AstDelegate<OraLobRetentionClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobRetentionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Each override names its target method explicitly. Renaming the node type or the
			/// owner's methods means editing all five overrides, or the class no longer compiles.
			/// </summary>
			protected override void Visit(OraLobRetentionClause node, TContext ctx)
			{
				owner.VisitLobRetentionClause(node, ctx);
			}

			protected override void BeforeChildren(OraLobRetentionClause node, TContext ctx)
			{
				owner.BeforeChildrenLobRetentionClause(node, ctx);
			}

			protected override void AfterChildren(OraLobRetentionClause node, TContext ctx)
			{
				owner.AfterChildrenLobRetentionClause(node, ctx);
			}

			protected override void EnterNode(OraLobRetentionClause node, TContext ctx)
			{
				owner.EnterNodeLobRetentionClause(node, ctx);
			}

			protected override void ExitNode(OraLobRetentionClause node, TContext ctx)
			{
				owner.ExitNodeLobRetentionClause(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobRetentionMin hooks. Nothing runs between receiving a hook and
		/// forwarding it, so any exception the owner's method throws passes straight back to the
		/// code that invoked the hook.
		/// </summary>
		class LobRetentionMinDelegate : AstDelegate<OraLobRetentionMin, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobRetentionMinDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// No try/catch or pre-check wraps the forward, so the owner's VisitLobRetentionMin
			/// alone decides what a visit of this node does.
			/// </summary>
			protected override void Visit(OraLobRetentionMin node, TContext ctx)
			{
				owner.VisitLobRetentionMin(node, ctx);
			}

			protected override void BeforeChildren(OraLobRetentionMin node, TContext ctx)
			{
				owner.BeforeChildrenLobRetentionMin(node, ctx);
			}

			protected override void AfterChildren(OraLobRetentionMin node, TContext ctx)
			{
				owner.AfterChildrenLobRetentionMin(node, ctx);
			}

			protected override void EnterNode(OraLobRetentionMin node, TContext ctx)
			{
				owner.EnterNodeLobRetentionMin(node, ctx);
			}

			protected override void ExitNode(OraLobRetentionMin node, TContext ctx)
			{
				owner.ExitNodeLobRetentionMin(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobRetentionOption hooks to the owner's LobRetentionOption methods. Like
		/// its siblings, it ignores the node's contents and relies on the owner to read them.
		/// </summary>
		class LobRetentionOptionDelegate : AstDelegate<OraLobRetentionOption, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobRetentionOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobRetentionOption node, TContext ctx)
			{
				owner.VisitLobRetentionOption(node, ctx);
			}

			protected override void BeforeChildren(OraLobRetentionOption node, TContext ctx)
			{
				owner.BeforeChildrenLobRetentionOption(node, ctx);
			}

			protected override void AfterChildren(OraLobRetentionOption node, TContext ctx)
			{
				owner.AfterChildrenLobRetentionOption(node, ctx);
			}

			protected override void EnterNode(OraLobRetentionOption node, TContext ctx)
			{
				owner.EnterNodeLobRetentionOption(node, ctx);
			}

			protected override void ExitNode(OraLobRetentionOption node, TContext ctx)
			{
				owner.ExitNodeLobRetentionOption(node, ctx);
			}
		}

		/// <summary>
		/// Covers OraLobParameterOrTablespace, a node whose name joins two alternatives. The
		/// delegate does not check which alternative the node holds, so telling them apart is left
		/// to the owner's methods.
		/// </summary>
		class LobParameterOrTablespaceDelegate : AstDelegate<OraLobParameterOrTablespace, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobParameterOrTablespaceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// A single call per hook means the owner sees exactly one
			/// VisitLobParameterOrTablespace call for each call the base makes to this override.
			/// </summary>
			protected override void Visit(OraLobParameterOrTablespace node, TContext ctx)
			{
				owner.VisitLobParameterOrTablespace(node, ctx);
			}

			protected override void BeforeChildren(OraLobParameterOrTablespace node, TContext ctx)
			{
				owner.BeforeChildrenLobParameterOrTablespace(node, ctx);
			}

			protected override void AfterChildren(OraLobParameterOrTablespace node, TContext ctx)
			{
				owner.AfterChildrenLobParameterOrTablespace(node, ctx);
			}

			protected override void EnterNode(OraLobParameterOrTablespace node, TContext ctx)
			{
				owner.EnterNodeLobParameterOrTablespace(node, ctx);
			}

			protected override void ExitNode(OraLobParameterOrTablespace node, TContext ctx)
			{
				owner.ExitNodeLobParameterOrTablespace(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the hooks for the sequence node OraLobParameterOrTablespaceSeq. The delegate
		/// never touches the items it contains; it only reports the hooks for the sequence node
		/// itself to the owner.
		/// </summary>
		class LobParameterOrTablespaceSeqDelegate : AstDelegate<OraLobParameterOrTablespaceSeq, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobParameterOrTablespaceSeqDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobParameterOrTablespaceSeq node, TContext ctx)
			{
				owner.VisitLobParameterOrTablespaceSeq(node, ctx);
			}

			/// <summary>
			/// The owner's BeforeChildren and AfterChildren methods for this sequence bracket its
			/// items, which makes them a natural place to open and close list-level state kept in
			/// ctx.
			/// </summary>
			protected override void BeforeChildren(OraLobParameterOrTablespaceSeq node, TContext ctx)
			{
				owner.BeforeChildrenLobParameterOrTablespaceSeq(node, ctx);
			}

			protected override void AfterChildren(OraLobParameterOrTablespaceSeq node, TContext ctx)
			{
				owner.AfterChildrenLobParameterOrTablespaceSeq(node, ctx);
			}

			protected override void EnterNode(OraLobParameterOrTablespaceSeq node, TContext ctx)
			{
				owner.EnterNodeLobParameterOrTablespaceSeq(node, ctx);
			}

			protected override void ExitNode(OraLobParameterOrTablespaceSeq node, TContext ctx)
			{
				owner.ExitNodeLobParameterOrTablespaceSeq(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobPartitioningStorage hooks. The owner methods share the
		/// LobPartitioningStorage suffix, which sets them apart from the LobPartitionStorage hooks
		/// handled further down.
		/// </summary>
		class LobPartitioningStorageDelegate : AstDelegate<OraLobPartitioningStorage, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores only the owner. Building another delegate for the same owner creates a
			/// separate object that forwards to the same methods.
			/// </summary>
			public LobPartitioningStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobPartitioningStorage node, TContext ctx)
			{
				owner.VisitLobPartitioningStorage(node, ctx);
			}

			protected override void BeforeChildren(OraLobPartitioningStorage node, TContext ctx)
			{
				owner.BeforeChildrenLobPartitioningStorage(node, ctx);
			}

			protected override void AfterChildren(OraLobPartitioningStorage node, TContext ctx)
			{
				owner.AfterChildrenLobPartitioningStorage(node, ctx);
			}

			protected override void EnterNode(OraLobPartitioningStorage node, TContext ctx)
			{
				owner.EnterNodeLobPartitioningStorage(node, ctx);
			}

			protected override void ExitNode(OraLobPartitioningStorage node, TContext ctx)
			{
				owner.ExitNodeLobPartitioningStorage(node, ctx);
			}
		}

		/// <summary>
		/// Handles OraLobPartitioningStorageOrVarrayColProperties, another either-or node. As with
		/// the other combined nodes, this delegate passes it through whole and the owner inspects
		/// which form it carries.
		/// </summary>
		class LobPartitioningStorageOrVarrayColPropertiesDelegate : AstDelegate<OraLobPartitioningStorageOrVarrayColProperties, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobPartitioningStorageOrVarrayColPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobPartitioningStorageOrVarrayColProperties node, TContext ctx)
			{
				owner.VisitLobPartitioningStorageOrVarrayColProperties(node, ctx);
			}

			protected override void BeforeChildren(OraLobPartitioningStorageOrVarrayColProperties node, TContext ctx)
			{
				owner.BeforeChildrenLobPartitioningStorageOrVarrayColProperties(node, ctx);
			}

			protected override void AfterChildren(OraLobPartitioningStorageOrVarrayColProperties node, TContext ctx)
			{
				owner.AfterChildrenLobPartitioningStorageOrVarrayColProperties(node, ctx);
			}

			protected override void EnterNode(OraLobPartitioningStorageOrVarrayColProperties node, TContext ctx)
			{
				owner.EnterNodeLobPartitioningStorageOrVarrayColProperties(node, ctx);
			}

			protected override void ExitNode(OraLobPartitioningStorageOrVarrayColProperties node, TContext ctx)
			{
				owner.ExitNodeLobPartitioningStorageOrVarrayColProperties(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobPartitioningStoragePart hooks to the owner's
		/// LobPartitioningStoragePart methods, one call per hook with no changes to the arguments.
		/// </summary>
		class LobPartitioningStoragePartDelegate : AstDelegate<OraLobPartitioningStoragePart, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobPartitioningStoragePartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobPartitioningStoragePart node, TContext ctx)
			{
				owner.VisitLobPartitioningStoragePart(node, ctx);
			}

			protected override void BeforeChildren(OraLobPartitioningStoragePart node, TContext ctx)
			{
				owner.BeforeChildrenLobPartitioningStoragePart(node, ctx);
			}

			protected override void AfterChildren(OraLobPartitioningStoragePart node, TContext ctx)
			{
				owner.AfterChildrenLobPartitioningStoragePart(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode forward to owner methods that are separate from
			/// BeforeChildren and AfterChildren, so an owner can treat the four as distinct points
			/// in the traversal.
			/// </summary>
			protected override void EnterNode(OraLobPartitioningStoragePart node, TContext ctx)
			{
				owner.EnterNodeLobPartitioningStoragePart(node, ctx);
			}

			protected override void ExitNode(OraLobPartitioningStoragePart node, TContext ctx)
			{
				owner.ExitNodeLobPartitioningStoragePart(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobPartitionStorage hooks. Note that this is LobPartitionStorage, not
		/// the LobPartitioningStorage family above, so the owner methods it targets are different
		/// ones.
		/// </summary>
		class LobPartitionStorageDelegate : AstDelegate<OraLobPartitionStorage, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobPartitionStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobPartitionStorage node, TContext ctx)
			{
				owner.VisitLobPartitionStorage(node, ctx);
			}

			protected override void BeforeChildren(OraLobPartitionStorage node, TContext ctx)
			{
				owner.BeforeChildrenLobPartitionStorage(node, ctx);
			}

			protected override void AfterChildren(OraLobPartitionStorage node, TContext ctx)
			{
				owner.AfterChildrenLobPartitionStorage(node, ctx);
			}

			protected override void EnterNode(OraLobPartitionStorage node, TContext ctx)
			{
				owner.EnterNodeLobPartitionStorage(node, ctx);
			}

			protected override void ExitNode(OraLobPartitionStorage node, TContext ctx)
			{
				owner.ExitNodeLobPartitionStorage(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobSegnameOrLobParameters hooks. The node may stand for either form its
		/// name lists, and the delegate passes it on without checking which.
		/// </summary>
		class LobSegnameOrLobParametersDelegate : AstDelegate<OraLobSegnameOrLobParameters, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobSegnameOrLobParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobSegnameOrLobParameters node, TContext ctx)
			{
				owner.VisitLobSegnameOrLobParameters(node, ctx);
			}

			protected override void BeforeChildren(OraLobSegnameOrLobParameters node, TContext ctx)
			{
				owner.BeforeChildrenLobSegnameOrLobParameters(node, ctx);
			}

			protected override void AfterChildren(OraLobSegnameOrLobParameters node, TContext ctx)
			{
				owner.AfterChildrenLobSegnameOrLobParameters(node, ctx);
			}

			protected override void EnterNode(OraLobSegnameOrLobParameters node, TContext ctx)
			{
				owner.EnterNodeLobSegnameOrLobParameters(node, ctx);
			}

			protected override void ExitNode(OraLobSegnameOrLobParameters node, TContext ctx)
			{
				owner.ExitNodeLobSegnameOrLobParameters(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobSegnameWithLobParameters hooks. This node type is separate from the
		/// "Or" node above, and each has its own delegate and its own set of owner methods.
		/// </summary>
		class LobSegnameWithLobParametersDelegate : AstDelegate<OraLobSegnameWithLobParameters, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobSegnameWithLobParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobSegnameWithLobParameters node, TContext ctx)
			{
				owner.VisitLobSegnameWithLobParameters(node, ctx);
			}

			protected override void BeforeChildren(OraLobSegnameWithLobParameters node, TContext ctx)
			{
				owner.BeforeChildrenLobSegnameWithLobParameters(node, ctx);
			}

			protected override void AfterChildren(OraLobSegnameWithLobParameters node, TContext ctx)
			{
				owner.AfterChildrenLobSegnameWithLobParameters(node, ctx);
			}

			protected override void EnterNode(OraLobSegnameWithLobParameters node, TContext ctx)
			{
				owner.EnterNodeLobSegnameWithLobParameters(node, ctx);
			}

			protected override void ExitNode(OraLobSegnameWithLobParameters node, TContext ctx)
			{
				owner.ExitNodeLobSegnameWithLobParameters(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobStorageClause hooks to the owner's LobStorageClause methods. The
		/// nested clauses it may contain get their own delegate classes in this file.
		/// </summary>
		class LobStorageClauseDelegate : AstDelegate<OraLobStorageClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobStorageClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The owner receives the node reference exactly as the base passed it in. Any
			/// rewriting of the clause happens in the owner, not here.
			/// </summary>
			protected override void Visit(OraLobStorageClause node, TContext ctx)
			{
				owner.VisitLobStorageClause(node, ctx);
			}

			protected override void BeforeChildren(OraLobStorageClause node, TContext ctx)
			{
				owner.BeforeChildrenLobStorageClause(node, ctx);
			}

			protected override void AfterChildren(OraLobStorageClause node, TContext ctx)
			{
				owner.AfterChildrenLobStorageClause(node, ctx);
			}

			protected override void EnterNode(OraLobStorageClause node, TContext ctx)
			{
				owner.EnterNodeLobStorageClause(node, ctx);
			}

			protected override void ExitNode(OraLobStorageClause node, TContext ctx)
			{
				owner.ExitNodeLobStorageClause(node, ctx);
			}
		}

		/// <summary>
		/// Handles OraLobStorageClauseOrVarrayColProperties, pairing with the partitioning variant
		/// above. It forwards the combined node whole to the matching owner methods.
		/// </summary>
		class LobStorageClauseOrVarrayColPropertiesDelegate : AstDelegate<OraLobStorageClauseOrVarrayColProperties, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobStorageClauseOrVarrayColPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobStorageClauseOrVarrayColProperties node, TContext ctx)
			{
				owner.VisitLobStorageClauseOrVarrayColProperties(node, ctx);
			}

			protected override void BeforeChildren(OraLobStorageClauseOrVarrayColProperties node, TContext ctx)
			{
				owner.BeforeChildrenLobStorageClauseOrVarrayColProperties(node, ctx);
			}

			protected override void AfterChildren(OraLobStorageClauseOrVarrayColProperties node, TContext ctx)
			{
				owner.AfterChildrenLobStorageClauseOrVarrayColProperties(node, ctx);
			}

			protected override void EnterNode(OraLobStorageClauseOrVarrayColProperties node, TContext ctx)
			{
				owner.EnterNodeLobStorageClauseOrVarrayColProperties(node, ctx);
			}

			protected override void ExitNode(OraLobStorageClauseOrVarrayColProperties node, TContext ctx)
			{
				owner.ExitNodeLobStorageClauseOrVarrayColProperties(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobStorageParameters hooks. The five overrides line up one-to-one with
		/// the five owner methods ending in LobStorageParameters.
		/// </summary>
		class LobStorageParametersDelegate : AstDelegate<OraLobStorageParameters, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobStorageParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobStorageParameters node, TContext ctx)
			{
				owner.VisitLobStorageParameters(node, ctx);
			}

			protected override void BeforeChildren(OraLobStorageParameters node, TContext ctx)
			{
				owner.BeforeChildrenLobStorageParameters(node, ctx);
			}

			protected override void AfterChildren(OraLobStorageParameters node, TContext ctx)
			{
				owner.AfterChildrenLobStorageParameters(node, ctx);
			}

			protected override void EnterNode(OraLobStorageParameters node, TContext ctx)
			{
				owner.EnterNodeLobStorageParameters(node, ctx);
			}

			protected override void ExitNode(OraLobStorageParameters node, TContext ctx)
			{
				owner.ExitNodeLobStorageParameters(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraLobSubpartition hooks. Subpartition nodes get their own delegate rather
		/// than sharing the partition one, so owners can handle them separately.
		/// </summary>
		class LobSubpartitionDelegate : AstDelegate<OraLobSubpartition, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public LobSubpartitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraLobSubpartition node, TContext ctx)
			{
				owner.VisitLobSubpartition(node, ctx);
			}

			protected override void BeforeChildren(OraLobSubpartition node, TContext ctx)
			{
				owner.BeforeChildrenLobSubpartition(node, ctx);
			}

			protected override void AfterChildren(OraLobSubpartition node, TContext ctx)
			{
				owner.AfterChildrenLobSubpartition(node, ctx);
			}

			protected override void EnterNode(OraLobSubpartition node, TContext ctx)
			{
				owner.EnterNodeLobSubpartition(node, ctx);
			}

			protected override void ExitNode(OraLobSubpartition node, TContext ctx)
			{
				owner.ExitNodeLobSubpartition(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraAccessParameters hooks to the owner's AccessParameters methods. This
		/// begins the part of the file that covers node types beyond the LOB clauses.
		/// </summary>
		class AccessParametersDelegate : AstDelegate<OraAccessParameters, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public AccessParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// As elsewhere, the call passes ctx by value for value-type contexts. Changes the
			/// owner makes to a struct TContext parameter therefore are not seen by the caller,
			/// while a reference-type context is shared.
			/// </summary>
			protected override void Visit(OraAccessParameters node, TContext ctx)
			{
				owner.VisitAccessParameters(node, ctx);
			}

			protected override void BeforeChildren(OraAccessParameters node, TContext ctx)
			{
				owner.BeforeChildrenAccessParameters(node, ctx);
			}

			protected override void AfterChildren(OraAccessParameters node, TContext ctx)
			{
				owner.AfterChildrenAccessParameters(node, ctx);
			}

			protected override void EnterNode(OraAccessParameters node, TContext ctx)
			{
				owner.EnterNodeAccessParameters(node, ctx);
			}

			protected override void ExitNode(OraAccessParameters node, TContext ctx)
			{
				owner.ExitNodeAccessParameters(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraAllPrimaryUniqueForeignItem hooks. The delegate does not look at which
		/// item kind the node holds; the owner's methods do that.
		/// </summary>
		class AllPrimaryUniqueForeignItemDelegate : AstDelegate<OraAllPrimaryUniqueForeignItem, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public AllPrimaryUniqueForeignItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraAllPrimaryUniqueForeignItem node, TContext ctx)
			{
				owner.VisitAllPrimaryUniqueForeignItem(node, ctx);
			}

			protected override void BeforeChildren(OraAllPrimaryUniqueForeignItem node, TContext ctx)
			{
				owner.BeforeChildrenAllPrimaryUniqueForeignItem(node, ctx);
			}

			protected override void AfterChildren(OraAllPrimaryUniqueForeignItem node, TContext ctx)
			{
				owner.AfterChildrenAllPrimaryUniqueForeignItem(node, ctx);
			}

			protected override void EnterNode(OraAllPrimaryUniqueForeignItem node, TContext ctx)
			{
				owner.EnterNodeAllPrimaryUniqueForeignItem(node, ctx);
			}

			protected override void ExitNode(OraAllPrimaryUniqueForeignItem node, TContext ctx)
			{
				owner.ExitNodeAllPrimaryUniqueForeignItem(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraAsExpressionColumnOption hooks to the owner's AsExpressionColumnOption
		/// methods, one call per hook.
		/// </summary>
		class AsExpressionColumnOptionDelegate : AstDelegate<OraAsExpressionColumnOption, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public AsExpressionColumnOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraAsExpressionColumnOption node, TContext ctx)
			{
				owner.VisitAsExpressionColumnOption(node, ctx);
			}

			protected override void BeforeChildren(OraAsExpressionColumnOption node, TContext ctx)
			{
				owner.BeforeChildrenAsExpressionColumnOption(node, ctx);
			}

			protected override void AfterChildren(OraAsExpressionColumnOption node, TContext ctx)
			{
				owner.AfterChildrenAsExpressionColumnOption(node, ctx);
			}

			protected override void EnterNode(OraAsExpressionColumnOption node, TContext ctx)
			{
				owner.EnterNodeAsExpressionColumnOption(node, ctx);
			}

			protected override void ExitNode(OraAsExpressionColumnOption node, TContext ctx)
			{
				owner.ExitNodeAsExpressionColumnOption(node, ctx);
			}
		}

		/// <summary>
		/// Unlike the other delegates, every override here converts the OraAsSubqueryClause node to
		/// SqlAsSubqueryClause with an explicit cast before forwarding, because the owner's
		/// AsSubqueryClause hooks are called with that type. The cast appears in all five
		/// overrides, so any hook added here needs it too.
		/// </summary>
		class AsSubqueryClauseDelegate : AstDelegate<OraAsSubqueryClause, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public AsSubqueryClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraAsSubqueryClause node, TContext ctx)
			{
				owner.VisitAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}

			protected override void BeforeChildren(OraAsSubqueryClause node, TContext ctx)
			{
				owner.BeforeChildrenAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}

			protected override void AfterChildren(OraAsSubqueryClause node, TContext ctx)
			{
				owner.AfterChildrenAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}

			protected override void EnterNode(OraAsSubqueryClause node, TContext ctx)
			{
				owner.EnterNodeAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}

			protected override void ExitNode(OraAsSubqueryClause node, TContext ctx)
			{
				owner.ExitNodeAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraBinaryXml hooks to the owner's BinaryXml methods without examining the
		/// node.
		/// </summary>
		class BinaryXmlDelegate : AstDelegate<OraBinaryXml, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public BinaryXmlDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraBinaryXml node, TContext ctx)
			{
				owner.VisitBinaryXml(node, ctx);
			}

			protected override void BeforeChildren(OraBinaryXml node, TContext ctx)
			{
				owner.BeforeChildrenBinaryXml(node, ctx);
			}

			protected override void AfterChildren(OraBinaryXml node, TContext ctx)
			{
				owner.AfterChildrenBinaryXml(node, ctx);
			}

			protected override void EnterNode(OraBinaryXml node, TContext ctx)
			{
				owner.EnterNodeBinaryXml(node, ctx);
			}

			protected override void ExitNode(OraBinaryXml node, TContext ctx)
			{
				owner.ExitNodeBinaryXml(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraColumnAsExpr hooks. Its owner methods are named ColumnAsExpr, separate
		/// from the AsExpressionColumnOption hooks above even though the names are similar.
		/// </summary>
		class ColumnAsExprDelegate : AstDelegate<OraColumnAsExpr, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public ColumnAsExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The forwarded node keeps its OraColumnAsExpr static type. The owner's
			/// VisitColumnAsExpr can read its members directly without a cast.
			/// </summary>
			protected override void Visit(OraColumnAsExpr node, TContext ctx)
			{
				owner.VisitColumnAsExpr(node, ctx);
			}

			protected override void BeforeChildren(OraColumnAsExpr node, TContext ctx)
			{
				owner.BeforeChildrenColumnAsExpr(node, ctx);
			}

			protected override void AfterChildren(OraColumnAsExpr node, TContext ctx)
			{
				owner.AfterChildrenColumnAsExpr(node, ctx);
			}

			protected override void EnterNode(OraColumnAsExpr node, TContext ctx)
			{
				owner.EnterNodeColumnAsExpr(node, ctx);
			}

			protected override void ExitNode(OraColumnAsExpr node, TContext ctx)
			{
				owner.ExitNodeColumnAsExpr(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraColumnConstraintSequence hooks. As with the other sequence node, the
		/// delegate deals only with the sequence node and never with its constraints.
		/// </summary>
		class ColumnConstraintSequenceDelegate : AstDelegate<OraColumnConstraintSequence, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public ColumnConstraintSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraColumnConstraintSequence node, TContext ctx)
			{
				owner.VisitColumnConstraintSequence(node, ctx);
			}

			protected override void BeforeChildren(OraColumnConstraintSequence node, TContext ctx)
			{
				owner.BeforeChildrenColumnConstraintSequence(node, ctx);
			}

			protected override void AfterChildren(OraColumnConstraintSequence node, TContext ctx)
			{
				owner.AfterChildrenColumnConstraintSequence(node, ctx);
			}

			protected override void EnterNode(OraColumnConstraintSequence node, TContext ctx)
			{
				owner.EnterNodeColumnConstraintSequence(node, ctx);
			}

			protected override void ExitNode(OraColumnConstraintSequence node, TContext ctx)
			{
				owner.ExitNodeColumnConstraintSequence(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraColumnEncrypt hooks to the owner's ColumnEncrypt methods, one call per
		/// hook.
		/// </summary>
		class ColumnEncryptDelegate : AstDelegate<OraColumnEncrypt, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public ColumnEncryptDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraColumnEncrypt node, TContext ctx)
			{
				owner.VisitColumnEncrypt(node, ctx);
			}

			protected override void BeforeChildren(OraColumnEncrypt node, TContext ctx)
			{
				owner.BeforeChildrenColumnEncrypt(node, ctx);
			}

			protected override void AfterChildren(OraColumnEncrypt node, TContext ctx)
			{
				owner.AfterChildrenColumnEncrypt(node, ctx);
			}

			protected override void EnterNode(OraColumnEncrypt node, TContext ctx)
			{
				owner.EnterNodeColumnEncrypt(node, ctx);
			}

			protected override void ExitNode(OraColumnEncrypt node, TContext ctx)
			{
				owner.ExitNodeColumnEncrypt(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraColumnNoLog hooks. The node passes through untouched, so anything about
		/// it is decided by the owner's ColumnNoLog methods.
		/// </summary>
		class ColumnNoLogDelegate : AstDelegate<OraColumnNoLog, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public ColumnNoLogDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraColumnNoLog node, TContext ctx)
			{
				owner.VisitColumnNoLog(node, ctx);
			}

			protected override void BeforeChildren(OraColumnNoLog node, TContext ctx)
			{
				owner.BeforeChildrenColumnNoLog(node, ctx);
			}

			protected override void AfterChildren(OraColumnNoLog node, TContext ctx)
			{
				owner.AfterChildrenColumnNoLog(node, ctx);
			}

			protected override void EnterNode(OraColumnNoLog node, TContext ctx)
			{
				owner.EnterNodeColumnNoLog(node, ctx);
			}

			protected override void ExitNode(OraColumnNoLog node, TContext ctx)
			{
				owner.ExitNodeColumnNoLog(node, ctx);
			}
		}

		/// <summary>
		/// Forwards the OraCtasColumnName hooks to the owner's CtasColumnName methods, following
		/// the same five-hook pattern as the rest of the file.
		/// </summary>
		class CtasColumnNameDelegate : AstDelegate<OraCtasColumnName, TContext>
		{
			readonly OraDelegateProvider<TContext> owner;

			public CtasColumnNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The owner must have a VisitCtasColumnName method that accepts this node type and the
			/// context, or this call does not compile.
			/// </summary>
			protected override void Visit(OraCtasColumnName node, TContext ctx)
			{
				owner.VisitCtasColumnName(node, ctx);
			}

			protected override void BeforeChildren(OraCtasColumnName node, TContext ctx)
			{
				owner.BeforeChildrenCtasColumnName(node, ctx);
			}

			protected override void AfterChildren(OraCtasColumnName node, TContext ctx)
			{
				owner.AfterChildrenCtasColumnName(node, ctx);
			}

			protected override void EnterNode(OraCtasColumnName node, TContext ctx)
			{
				owner.EnterNodeCtasColumnName(node, ctx);
			}

			protected override void ExitNode(OraCtasColumnName node, TContext ctx)
			{
				owner.ExitNodeCtasColumnName(node, ctx);
			}
		}

		partial class DefaultClauseDelegate : AstDelegate<OraDefaultClause, TContext>
		{
			/// <summary>
			/// Holds the provider for the default-clause delegate. It has the same role and the
			/// same readonly rule as the owner field in each sibling class.
			/// </summary>
			readonly OraDelegateProvider<TContext> owner;
		}
	}
}
