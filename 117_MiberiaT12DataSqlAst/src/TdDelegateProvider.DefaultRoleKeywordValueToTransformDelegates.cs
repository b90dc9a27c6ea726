/*
 * Connects a tree walker's per-node callbacks to named methods on the enclosing
 * TdDelegateProvider, with one nested delegate class per Td node type. Each delegate derives from
 * AstDelegate for its node type and keeps a reference to the provider that built it. It overrides
 * the Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode hooks so that each one calls
 * the provider method whose name joins the hook name and the node name, such as EnterNodeDropRole.
 * The node and the context object pass through untouched. These classes add no state besides the
 * owner reference, so any state a walk builds up has to live in TContext or in the provider.
 */
namespace Miberia.T12Data.Sql.Ast
{
	using System;
	using System.Collections.Immutable;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using static Zenletia.Common.Tools.DelegateProviderBase;
	using Miberia.AnsiSql.AST;

	public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region DefaultRoleKeywordValue
		private partial class DefaultRoleKeywordValueDelegate :

			AstDelegate<TdDefaultRoleKeywordValue, TContext>
		{
			/// <summary>
			/// Only the exit callback is routed for TdDefaultRoleKeywordValue nodes. It calls the
			/// provider's ExitNodeDefaultRoleKeywordValue with the node and context exactly as
			/// received.
			/// </summary>
			protected override void ExitNode(TdDefaultRoleKeywordValue node, TContext ctx)
			{
				owner.ExitNodeDefaultRoleKeywordValue(node, ctx);
			}
		}
		#endregion

		#region DropProfile
		/// <summary>
		/// Adapter for TdDropProfile nodes. Every hook overridden here goes straight to the
		/// provider's matching DropProfile method, so behaviour for this node type is changed on
		/// the provider rather than in this class.
		/// </summary>
		private class DropProfileDelegate :

			AstDelegate<TdDropProfile, TContext>
		{
			/// <summary>
			/// Provider that created this delegate. Because it is readonly, each delegate stays
			/// bound to one provider for its whole lifetime, and every hook below dereferences it.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the AstDelegate base unchanged. A null owner is not rejected
			/// here; it only shows up later, when the first hook dereferences it.
			/// </summary>
			public DropProfileDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Example trace: when the walker calls Visit with a TdDropProfile node n and context
			/// c, this runs owner.VisitDropProfile(n, c) and returns. Nothing else happens in this
			/// class.
			/// </summary>
			protected override void Visit(TdDropProfile node, TContext ctx)
			{
				owner.VisitDropProfile(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren become two separate provider calls. Work that must
			/// bracket a TdDropProfile node's children can therefore be split between
			/// BeforeChildrenDropProfile and AfterChildrenDropProfile, with TContext carrying
			/// anything the second call needs from the first.
			/// </summary>
			protected override void BeforeChildren(TdDropProfile node, TContext ctx)
			{
				owner.BeforeChildrenDropProfile(node, ctx);
			}

			protected override void AfterChildren(TdDropProfile node, TContext ctx)
			{
				owner.AfterChildrenDropProfile(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode are distinct overrides from Visit. Each one reaches its own
			/// provider method, so an implementation that handles only one of them sees only that
			/// callback.
			/// </summary>
			protected override void EnterNode(TdDropProfile node, TContext ctx)
			{
				owner.EnterNodeDropProfile(node, ctx);
			}

			protected override void ExitNode(TdDropProfile node, TContext ctx)
			{
				owner.ExitNodeDropProfile(node, ctx);
			}
		}
		#endregion

		#region DropRole
		/// <summary>
		/// Adapter for TdDropRole nodes, with the same five-hook forwarding shape as the
		/// DropProfile delegate. Only the node type and the provider method names differ.
		/// </summary>
		private class DropRoleDelegate :

			AstDelegate<TdDropRole, TContext>
		{
			/// <summary>
			/// Held for the delegate's lifetime and never reassigned. Every hook in this class
			/// calls through it.
			/// </summary>
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the owner after the base constructor has taken the request. Hooks cannot run
			/// before construction completes, so the field is always assigned by the time one does.
			/// </summary>
			public DropRoleDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropRole node, TContext ctx)
			{
				// Forwards without a null check on node or ctx, so whatever the walker supplies,
				// including null, reaches VisitDropRole as is.
				owner.VisitDropRole(node, ctx);
			}

			protected override void BeforeChildren(TdDropRole node, TContext ctx)
			{
				owner.BeforeChildrenDropRole(node, ctx);
			}

			protected override void AfterChildren(TdDropRole node, TContext ctx)
			{
				owner.AfterChildrenDropRole(node, ctx);
			}

			protected override void EnterNode(TdDropRole node, TContext ctx)
			{
				owner.EnterNodeDropRole(node, ctx);
			}

			protected override void ExitNode(TdDropRole node, TContext ctx)
			{
				owner.ExitNodeDropRole(node, ctx);
			}
		}
		#endregion

		#region DropUser
		/// <summary>
		/// Adapter for TdDropUser nodes. Each override is a single call into the provider with the
		/// same node and context, returning nothing.
		/// </summary>
		private class DropUserDelegate :

			AstDelegate<TdDropUser, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Same construction contract as the other delegates: the request is passed to the
			/// AstDelegate base and the owner is kept for forwarding.
			/// </summary>
			public DropUserDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdDropUser node, TContext ctx)
			{
				owner.VisitDropUser(node, ctx);
			}

			protected override void BeforeChildren(TdDropUser node, TContext ctx)
			{
				owner.BeforeChildrenDropUser(node, ctx);
			}

			protected override void AfterChildren(TdDropUser node, TContext ctx)
			{
				owner.AfterChildrenDropUser(node, ctx);
			}

			protected override void EnterNode(TdDropUser node, TContext ctx)
			{
				owner.EnterNodeDropUser(node, ctx);
			}

			protected override void ExitNode(TdDropUser node, TContext ctx)
			{
				owner.ExitNodeDropUser(node, ctx);
			}
		}
		#endregion

		#region ExportWidth
		/// <summary>
		/// Adapter for TdExportWidth nodes. The two sibling adapters that follow handle
		/// TdExportWidthDefault and TdExportWidthString separately, so each of those node types
		/// reaches its own set of provider methods.
		/// </summary>
		private class ExportWidthDelegate :

			AstDelegate<TdExportWidth, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExportWidthDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExportWidth node, TContext ctx)
			{
				// Calls VisitExportWidth only. A TdExportWidthDefault or TdExportWidthString node
				// goes through its own delegate and never reaches this method.
				owner.VisitExportWidth(node, ctx);
			}

			protected override void BeforeChildren(TdExportWidth node, TContext ctx)
			{
				owner.BeforeChildrenExportWidth(node, ctx);
			}

			protected override void AfterChildren(TdExportWidth node, TContext ctx)
			{
				owner.AfterChildrenExportWidth(node, ctx);
			}

			protected override void EnterNode(TdExportWidth node, TContext ctx)
			{
				owner.EnterNodeExportWidth(node, ctx);
			}

			protected override void ExitNode(TdExportWidth node, TContext ctx)
			{
				owner.ExitNodeExportWidth(node, ctx);
			}
		}
		#endregion

		#region ExportWidthDefault
		/// <summary>
		/// Adapter for TdExportWidthDefault nodes. All five hooks map one-to-one onto the
		/// provider's ExportWidthDefault methods.
		/// </summary>
		private class ExportWidthDefaultDelegate :

			AstDelegate<TdExportWidthDefault, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ExportWidthDefaultDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExportWidthDefault node, TContext ctx)
			{
				owner.VisitExportWidthDefault(node, ctx);
			}

			protected override void BeforeChildren(TdExportWidthDefault node, TContext ctx)
			{
				owner.BeforeChildrenExportWidthDefault(node, ctx);
			}

			protected override void AfterChildren(TdExportWidthDefault node, TContext ctx)
			{
				owner.AfterChildrenExportWidthDefault(node, ctx);
			}

			protected override void EnterNode(TdExportWidthDefault node, TContext ctx)
			{
				owner.EnterNodeExportWidthDefault(node, ctx);
			}

			protected override void ExitNode(TdExportWidthDefault node, TContext ctx)
			{
				owner.ExitNodeExportWidthDefault(node, ctx);
			}
		}
		#endregion

		#region ExportWidthString
		/// <summary>
		/// Adapter for TdExportWidthString nodes. All five hooks map one-to-one onto the provider's
		/// ExportWidthString methods.
		/// </summary>
		private class ExportWidthStringDelegate :

			AstDelegate<TdExportWidthString, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the provider for later forwarding. This constructor does no work besides that
			/// and the base call.
			/// </summary>
			public ExportWidthStringDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdExportWidthString node, TContext ctx)
			{
				owner.VisitExportWidthString(node, ctx);
			}

			protected override void BeforeChildren(TdExportWidthString node, TContext ctx)
			{
				owner.BeforeChildrenExportWidthString(node, ctx);
			}

			protected override void AfterChildren(TdExportWidthString node, TContext ctx)
			{
				owner.AfterChildrenExportWidthString(node, ctx);
			}

			protected override void EnterNode(TdExportWidthString node, TContext ctx)
			{
				owner.EnterNodeExportWidthString(node, ctx);
			}

			protected override void ExitNode(TdExportWidthString node, TContext ctx)
			{
				owner.ExitNodeExportWidthString(node, ctx);
			}
		}
		#endregion

		#region FromDatabase
		/// <summary>
		/// Adapter for TdFromDatabase nodes. It forwards each of the five overridden hooks to the
		/// provider's FromDatabase methods.
		/// </summary>
		private class FromDatabaseDelegate :

			AstDelegate<TdFromDatabase, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public FromDatabaseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Example trace: Visit(node, ctx) becomes owner.VisitFromDatabase(node, ctx). The same
			/// object references reach the provider, so any change the provider makes to ctx is
			/// visible to the walker's later callbacks.
			/// </summary>
			protected override void Visit(TdFromDatabase node, TContext ctx)
			{
				owner.VisitFromDatabase(node, ctx);
			}

			protected override void BeforeChildren(TdFromDatabase node, TContext ctx)
			{
				owner.BeforeChildrenFromDatabase(node, ctx);
			}

			protected override void AfterChildren(TdFromDatabase node, TContext ctx)
			{
				owner.AfterChildrenFromDatabase(node, ctx);
			}

			protected override void EnterNode(TdFromDatabase node, TContext ctx)
			{
				owner.EnterNodeFromDatabase(node, ctx);
			}

			protected override void ExitNode(TdFromDatabase node, TContext ctx)
			{
				owner.ExitNodeFromDatabase(node, ctx);
			}
		}
		#endregion

		#region HelpUser
		/// <summary>
		/// Adapter for TdHelpUser nodes. It has no logic of its own; every override is a direct
		/// call to the matching HelpUser method on the provider.
		/// </summary>
		private class HelpUserDelegate :

			AstDelegate<TdHelpUser, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public HelpUserDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdHelpUser node, TContext ctx)
			{
				owner.VisitHelpUser(node, ctx);
			}

			protected override void BeforeChildren(TdHelpUser node, TContext ctx)
			{
				owner.BeforeChildrenHelpUser(node, ctx);
			}

			protected override void AfterChildren(TdHelpUser node, TContext ctx)
			{
				owner.AfterChildrenHelpUser(node, ctx);
			}

			protected override void EnterNode(TdHelpUser node, TContext ctx)
			{
				owner.EnterNodeHelpUser(node, ctx);
			}

			protected override void ExitNode(TdHelpUser node, TContext ctx)
			{
				owner.ExitNodeHelpUser(node, ctx);
			}
		}
		#endregion

		#region IgnoreQueryBand
		/// <summary>
		/// Adapter for TdIgnoreQueryBand nodes. It is separate from the QueryBand delegate further
		/// down, so the two node types reach distinct provider methods.
		/// </summary>
		private class IgnoreQueryBandDelegate :

			AstDelegate<TdIgnoreQueryBand, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public IgnoreQueryBandDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdIgnoreQueryBand node, TContext ctx)
			{
				owner.VisitIgnoreQueryBand(node, ctx);
			}

			protected override void BeforeChildren(TdIgnoreQueryBand node, TContext ctx)
			{
				owner.BeforeChildrenIgnoreQueryBand(node, ctx);
			}

			protected override void AfterChildren(TdIgnoreQueryBand node, TContext ctx)
			{
				owner.AfterChildrenIgnoreQueryBand(node, ctx);
			}

			protected override void EnterNode(TdIgnoreQueryBand node, TContext ctx)
			{
				owner.EnterNodeIgnoreQueryBand(node, ctx);
			}

			protected override void ExitNode(TdIgnoreQueryBand node, TContext ctx)
			{
				owner.ExitNodeIgnoreQueryBand(node, ctx);
			}
		}
		#endregion

		#region ModifyProfile
		/// <summary>
		/// Adapter for TdModifyProfile nodes. It forwards the five hooks to the provider's
		/// ModifyProfile methods.
		/// </summary>
		private class ModifyProfileDelegate :

			AstDelegate<TdModifyProfile, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ModifyProfileDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdModifyProfile node, TContext ctx)
			{
				owner.VisitModifyProfile(node, ctx);
			}

			protected override void BeforeChildren(TdModifyProfile node, TContext ctx)
			{
				owner.BeforeChildrenModifyProfile(node, ctx);
			}

			protected override void AfterChildren(TdModifyProfile node, TContext ctx)
			{
				owner.AfterChildrenModifyProfile(node, ctx);
			}

			protected override void EnterNode(TdModifyProfile node, TContext ctx)
			{
				owner.EnterNodeModifyProfile(node, ctx);
			}

			protected override void ExitNode(TdModifyProfile node, TContext ctx)
			{
				owner.ExitNodeModifyProfile(node, ctx);
			}
		}
		#endregion

		#region ModifyUser
		/// <summary>
		/// Adapter for TdModifyUser nodes. The option nodes TdModifyUserFirstOptions and
		/// TdModifyUserLastOptions have their own delegates below, so this one handles only the
		/// TdModifyUser node itself.
		/// </summary>
		private class ModifyUserDelegate :

			AstDelegate<TdModifyUser, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ModifyUserDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdModifyUser node, TContext ctx)
			{
				owner.VisitModifyUser(node, ctx);
			}

			protected override void BeforeChildren(TdModifyUser node, TContext ctx)
			{
				owner.BeforeChildrenModifyUser(node, ctx);
			}

			protected override void AfterChildren(TdModifyUser node, TContext ctx)
			{
				owner.AfterChildrenModifyUser(node, ctx);
			}

			protected override void EnterNode(TdModifyUser node, TContext ctx)
			{
				owner.EnterNodeModifyUser(node, ctx);
			}

			protected override void ExitNode(TdModifyUser node, TContext ctx)
			{
				owner.ExitNodeModifyUser(node, ctx);
			}
		}
		#endregion

		#region ModifyUserFirstOptions
		/// <summary>
		/// Adapter for TdModifyUserFirstOptions nodes. It forwards each hook to the matching
		/// ModifyUserFirstOptions method on the provider.
		/// </summary>
		private class ModifyUserFirstOptionsDelegate :

			AstDelegate<TdModifyUserFirstOptions, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ModifyUserFirstOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Only this node type reaches VisitModifyUserFirstOptions. The last-options node goes
			/// through the next delegate instead.
			/// </summary>
			protected override void Visit(TdModifyUserFirstOptions node, TContext ctx)
			{
				owner.VisitModifyUserFirstOptions(node, ctx);
			}

			protected override void BeforeChildren(TdModifyUserFirstOptions node, TContext ctx)
			{
				owner.BeforeChildrenModifyUserFirstOptions(node, ctx);
			}

			protected override void AfterChildren(TdModifyUserFirstOptions node, TContext ctx)
			{
				owner.AfterChildrenModifyUserFirstOptions(node, ctx);
			}

			protected override void EnterNode(TdModifyUserFirstOptions node, TContext ctx)
			{
				owner.EnterNodeModifyUserFirstOptions(node, ctx);
			}

			protected override void ExitNode(TdModifyUserFirstOptions node, TContext ctx)
			{
				owner.ExitNodeModifyUserFirstOptions(node, ctx);
			}
		}
		#endregion

		#region ModifyUserLastOptions
		/// <summary>
		/// Adapter for TdModifyUserLastOptions nodes. It mirrors the first-options delegate, with
		/// LastOptions provider methods.
		/// </summary>
		private class ModifyUserLastOptionsDelegate :

			AstDelegate<TdModifyUserLastOptions, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ModifyUserLastOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdModifyUserLastOptions node, TContext ctx)
			{
				owner.VisitModifyUserLastOptions(node, ctx);
			}

			protected override void BeforeChildren(TdModifyUserLastOptions node, TContext ctx)
			{
				owner.BeforeChildrenModifyUserLastOptions(node, ctx);
			}

			protected override void AfterChildren(TdModifyUserLastOptions node, TContext ctx)
			{
				owner.AfterChildrenModifyUserLastOptions(node, ctx);
			}

			protected override void EnterNode(TdModifyUserLastOptions node, TContext ctx)
			{
				owner.EnterNodeModifyUserLastOptions(node, ctx);
			}

			protected override void ExitNode(TdModifyUserLastOptions node, TContext ctx)
			{
				owner.ExitNodeModifyUserLastOptions(node, ctx);
			}
		}
		#endregion

		#region NotDefault
		/// <summary>
		/// Adapter for TdNotDefault nodes. Each hook is forwarded with the node and context
		/// unchanged.
		/// </summary>
		private class NotDefaultDelegate :

			AstDelegate<TdNotDefault, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public NotDefaultDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdNotDefault node, TContext ctx)
			{
				owner.VisitNotDefault(node, ctx);
			}

			protected override void BeforeChildren(TdNotDefault node, TContext ctx)
			{
				owner.BeforeChildrenNotDefault(node, ctx);
			}

			protected override void AfterChildren(TdNotDefault node, TContext ctx)
			{
				owner.AfterChildrenNotDefault(node, ctx);
			}

			protected override void EnterNode(TdNotDefault node, TContext ctx)
			{
				owner.EnterNodeNotDefault(node, ctx);
			}

			protected override void ExitNode(TdNotDefault node, TContext ctx)
			{
				owner.ExitNodeNotDefault(node, ctx);
			}
		}
		#endregion

		#region Password
		/// <summary>
		/// Adapter for TdPassword nodes. It only forwards the node to the provider's Password
		/// methods and reads none of its contents.
		/// </summary>
		private class PasswordDelegate :

			AstDelegate<TdPassword, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public PasswordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdPassword node, TContext ctx)
			{
				owner.VisitPassword(node, ctx);
			}

			protected override void BeforeChildren(TdPassword node, TContext ctx)
			{
				owner.BeforeChildrenPassword(node, ctx);
			}

			protected override void AfterChildren(TdPassword node, TContext ctx)
			{
				owner.AfterChildrenPassword(node, ctx);
			}

			protected override void EnterNode(TdPassword node, TContext ctx)
			{
				owner.EnterNodePassword(node, ctx);
			}

			protected override void ExitNode(TdPassword node, TContext ctx)
			{
				owner.ExitNodePassword(node, ctx);
			}
		}
		#endregion

		#region Profile
		/// <summary>
		/// Adapter for TdProfile nodes. TdProfileIdent and TdProfileNull have their own delegates
		/// below, so each of the three node types gets its own set of provider methods.
		/// </summary>
		private class ProfileDelegate :

			AstDelegate<TdProfile, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ProfileDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdProfile node, TContext ctx)
			{
				owner.VisitProfile(node, ctx);
			}

			protected override void BeforeChildren(TdProfile node, TContext ctx)
			{
				owner.BeforeChildrenProfile(node, ctx);
			}

			protected override void AfterChildren(TdProfile node, TContext ctx)
			{
				owner.AfterChildrenProfile(node, ctx);
			}

			protected override void EnterNode(TdProfile node, TContext ctx)
			{
				owner.EnterNodeProfile(node, ctx);
			}

			protected override void ExitNode(TdProfile node, TContext ctx)
			{
				owner.ExitNodeProfile(node, ctx);
			}
		}
		#endregion

		#region ProfileIdent
		/// <summary>
		/// Adapter for TdProfileIdent nodes. It forwards the five hooks to the provider's
		/// ProfileIdent methods.
		/// </summary>
		private class ProfileIdentDelegate :

			AstDelegate<TdProfileIdent, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ProfileIdentDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdProfileIdent node, TContext ctx)
			{
				owner.VisitProfileIdent(node, ctx);
			}

			protected override void BeforeChildren(TdProfileIdent node, TContext ctx)
			{
				owner.BeforeChildrenProfileIdent(node, ctx);
			}

			protected override void AfterChildren(TdProfileIdent node, TContext ctx)
			{
				owner.AfterChildrenProfileIdent(node, ctx);
			}

			protected override void EnterNode(TdProfileIdent node, TContext ctx)
			{
				owner.EnterNodeProfileIdent(node, ctx);
			}

			protected override void ExitNode(TdProfileIdent node, TContext ctx)
			{
				owner.ExitNodeProfileIdent(node, ctx);
			}
		}
		#endregion

		#region ProfileNull
		/// <summary>
		/// Adapter for TdProfileNull nodes. It forwards the five hooks to the provider's
		/// ProfileNull methods.
		/// </summary>
		private class ProfileNullDelegate :

			AstDelegate<TdProfileNull, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public ProfileNullDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdProfileNull node, TContext ctx)
			{
				owner.VisitProfileNull(node, ctx);
			}

			protected override void BeforeChildren(TdProfileNull node, TContext ctx)
			{
				owner.BeforeChildrenProfileNull(node, ctx);
			}

			protected override void AfterChildren(TdProfileNull node, TContext ctx)
			{
				owner.AfterChildrenProfileNull(node, ctx);
			}

			protected override void EnterNode(TdProfileNull node, TContext ctx)
			{
				owner.EnterNodeProfileNull(node, ctx);
			}

			protected override void ExitNode(TdProfileNull node, TContext ctx)
			{
				owner.ExitNodeProfileNull(node, ctx);
			}
		}
		#endregion

		#region QueryBand
		/// <summary>
		/// Adapter for TdQueryBand nodes. It forwards to the QueryBand provider methods, which are
		/// distinct from the IgnoreQueryBand ones.
		/// </summary>
		private class QueryBandDelegate :

			AstDelegate<TdQueryBand, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public QueryBandDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdQueryBand node, TContext ctx)
			{
				owner.VisitQueryBand(node, ctx);
			}

			protected override void BeforeChildren(TdQueryBand node, TContext ctx)
			{
				owner.BeforeChildrenQueryBand(node, ctx);
			}

			protected override void AfterChildren(TdQueryBand node, TContext ctx)
			{
				owner.AfterChildrenQueryBand(node, ctx);
			}

			protected override void EnterNode(TdQueryBand node, TContext ctx)
			{
				owner.EnterNodeQueryBand(node, ctx);
			}

			protected override void ExitNode(TdQueryBand node, TContext ctx)
			{
				owner.ExitNodeQueryBand(node, ctx);
			}
		}
		#endregion

		#region RoleIdentValue
		/// <summary>
		/// Adapter for TdRoleIdentValue nodes. This is separate from the TdDefaultRoleKeywordValue
		/// delegate at the top, which overrides only ExitNode.
		/// </summary>
		private class RoleIdentValueDelegate :

			AstDelegate<TdRoleIdentValue, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public RoleIdentValueDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Example trace: Visit on a TdRoleIdentValue node calls
			/// owner.VisitRoleIdentValue(node, ctx). The Visit hook of a TdDefaultRoleKeywordValue
			/// node is not overridden in the delegate at the top of this class.
			/// </summary>
			protected override void Visit(TdRoleIdentValue node, TContext ctx)
			{
				owner.VisitRoleIdentValue(node, ctx);
			}

			protected override void BeforeChildren(TdRoleIdentValue node, TContext ctx)
			{
				owner.BeforeChildrenRoleIdentValue(node, ctx);
			}

			protected override void AfterChildren(TdRoleIdentValue node, TContext ctx)
			{
				owner.AfterChildrenRoleIdentValue(node, ctx);
			}

			protected override void EnterNode(TdRoleIdentValue node, TContext ctx)
			{
				owner.EnterNodeRoleIdentValue(node, ctx);
			}

			protected override void ExitNode(TdRoleIdentValue node, TContext ctx)
			{
				owner.ExitNodeRoleIdentValue(node, ctx);
			}
		}
		#endregion

		#region SetRole
		/// <summary>
		/// Adapter for TdSetRole nodes. TdSetRoleKeyword and TdSetRoleName each have their own
		/// delegates next, so the provider can handle them separately.
		/// </summary>
		private class SetRoleDelegate :

			AstDelegate<TdSetRole, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public SetRoleDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetRole node, TContext ctx)
			{
				owner.VisitSetRole(node, ctx);
			}

			protected override void BeforeChildren(TdSetRole node, TContext ctx)
			{
				owner.BeforeChildrenSetRole(node, ctx);
			}

			protected override void AfterChildren(TdSetRole node, TContext ctx)
			{
				owner.AfterChildrenSetRole(node, ctx);
			}

			protected override void EnterNode(TdSetRole node, TContext ctx)
			{
				owner.EnterNodeSetRole(node, ctx);
			}

			protected override void ExitNode(TdSetRole node, TContext ctx)
			{
				owner.ExitNodeSetRole(node, ctx);
			}
		}
		#endregion

		#region SetRoleKeyword
		/// <summary>
		/// Adapter for TdSetRoleKeyword nodes. It forwards each hook to the matching SetRoleKeyword
		/// method on the provider.
		/// </summary>
		private class SetRoleKeywordDelegate :

			AstDelegate<TdSetRoleKeyword, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public SetRoleKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetRoleKeyword node, TContext ctx)
			{
				owner.VisitSetRoleKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdSetRoleKeyword node, TContext ctx)
			{
				owner.BeforeChildrenSetRoleKeyword(node, ctx);
			}

			protected override void AfterChildren(TdSetRoleKeyword node, TContext ctx)
			{
				owner.AfterChildrenSetRoleKeyword(node, ctx);
			}

			protected override void EnterNode(TdSetRoleKeyword node, TContext ctx)
			{
				owner.EnterNodeSetRoleKeyword(node, ctx);
			}

			protected override void ExitNode(TdSetRoleKeyword node, TContext ctx)
			{
				owner.ExitNodeSetRoleKeyword(node, ctx);
			}
		}
		#endregion

		#region SetRoleName
		/// <summary>
		/// Adapter for TdSetRoleName nodes. It forwards each hook to the matching SetRoleName
		/// method on the provider.
		/// </summary>
		private class SetRoleNameDelegate :

			AstDelegate<TdSetRoleName, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public SetRoleNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdSetRoleName node, TContext ctx)
			{
				owner.VisitSetRoleName(node, ctx);
			}

			protected override void BeforeChildren(TdSetRoleName node, TContext ctx)
			{
				owner.BeforeChildrenSetRoleName(node, ctx);
			}

			protected override void AfterChildren(TdSetRoleName node, TContext ctx)
			{
				owner.AfterChildrenSetRoleName(node, ctx);
			}

			protected override void EnterNode(TdSetRoleName node, TContext ctx)
			{
				owner.EnterNodeSetRoleName(node, ctx);
			}

			protected override void ExitNode(TdSetRoleName node, TContext ctx)
			{
				owner.ExitNodeSetRoleName(node, ctx);
			}
		}
		#endregion

		#region Startup
		/// <summary>
		/// Adapter for TdStartup nodes. It forwards the five hooks to the provider's Startup
		/// methods.
		/// </summary>
		private class StartupDelegate :

			AstDelegate<TdStartup, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public StartupDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdStartup node, TContext ctx)
			{
				owner.VisitStartup(node, ctx);
			}

			protected override void BeforeChildren(TdStartup node, TContext ctx)
			{
				owner.BeforeChildrenStartup(node, ctx);
			}

			protected override void AfterChildren(TdStartup node, TContext ctx)
			{
				owner.AfterChildrenStartup(node, ctx);
			}

			protected override void EnterNode(TdStartup node, TContext ctx)
			{
				owner.EnterNodeStartup(node, ctx);
			}

			protected override void ExitNode(TdStartup node, TContext ctx)
			{
				owner.ExitNodeStartup(node, ctx);
			}
		}
		#endregion

		#region TimeZone
		/// <summary>
		/// Adapter for TdTimeZone nodes. TdTimeZoneString and TdTimeZoneValuesEnums are handled by
		/// the two delegates that follow, each with its own provider methods.
		/// </summary>
		private class TimeZoneDelegate :

			AstDelegate<TdTimeZone, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public TimeZoneDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdTimeZone node, TContext ctx)
			{
				owner.VisitTimeZone(node, ctx);
			}

			protected override void BeforeChildren(TdTimeZone node, TContext ctx)
			{
				owner.BeforeChildrenTimeZone(node, ctx);
			}

			protected override void AfterChildren(TdTimeZone node, TContext ctx)
			{
				owner.AfterChildrenTimeZone(node, ctx);
			}

			protected override void EnterNode(TdTimeZone node, TContext ctx)
			{
				owner.EnterNodeTimeZone(node, ctx);
			}

			protected override void ExitNode(TdTimeZone node, TContext ctx)
			{
				owner.ExitNodeTimeZone(node, ctx);
			}
		}
		#endregion

		#region TimeZoneString
		/// <summary>
		/// Adapter for TdTimeZoneString nodes. It forwards each hook to the TimeZoneString methods
		/// on the provider.
		/// </summary>
		private class TimeZoneStringDelegate :

			AstDelegate<TdTimeZoneString, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public TimeZoneStringDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdTimeZoneString node, TContext ctx)
			{
				owner.VisitTimeZoneString(node, ctx);
			}

			protected override void BeforeChildren(TdTimeZoneString node, TContext ctx)
			{
				owner.BeforeChildrenTimeZoneString(node, ctx);
			}

			protected override void AfterChildren(TdTimeZoneString node, TContext ctx)
			{
				owner.AfterChildrenTimeZoneString(node, ctx);
			}

			protected override void EnterNode(TdTimeZoneString node, TContext ctx)
			{
				owner.EnterNodeTimeZoneString(node, ctx);
			}

			protected override void ExitNode(TdTimeZoneString node, TContext ctx)
			{
				owner.ExitNodeTimeZoneString(node, ctx);
			}
		}
		#endregion

		#region TimeZoneValuesEnums
		/// <summary>
		/// Adapter for TdTimeZoneValuesEnums nodes. It forwards each hook to the
		/// TimeZoneValuesEnums methods on the provider.
		/// </summary>
		private class TimeZoneValuesEnumsDelegate :

			AstDelegate<TdTimeZoneValuesEnums, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			public TimeZoneValuesEnumsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdTimeZoneValuesEnums node, TContext ctx)
			{
				owner.VisitTimeZoneValuesEnums(node, ctx);
			}

			protected override void BeforeChildren(TdTimeZoneValuesEnums node, TContext ctx)
			{
				owner.BeforeChildrenTimeZoneValuesEnums(node, ctx);
			}

			protected override void AfterChildren(TdTimeZoneValuesEnums node, TContext ctx)
			{
				owner.AfterChildrenTimeZoneValuesEnums(node, ctx);
			}

			protected override void EnterNode(TdTimeZoneValuesEnums node, TContext ctx)
			{
				owner.EnterNodeTimeZoneValuesEnums(node, ctx);
			}

			protected override void ExitNode(TdTimeZoneValuesEnums node, TContext ctx)
			{
				owner.ExitNodeTimeZoneValuesEnums(node, ctx);
			}
		}
		#endregion

		#region Transform
		/// <summary>
		/// Adapter for TdTransform nodes. Like the others, it holds only the owner reference and
		/// turns each of the five hooks into one provider call.
		/// </summary>
		private class TransformDelegate :

			AstDelegate<TdTransform, TContext>
		{
			private readonly TdDelegateProvider<TContext> owner;

			/// <summary>
			/// The owner passed here is the provider whose Transform methods receive every callback
			/// for TdTransform nodes handled by this delegate.
			/// </summary>
			public TransformDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdTransform node, TContext ctx)
			{
				owner.VisitTransform(node, ctx);
			}

			protected override void BeforeChildren(TdTransform node, TContext ctx)
			{
				owner.BeforeChildrenTransform(node, ctx);
			}

			protected override void AfterChildren(TdTransform node, TContext ctx)
			{
				owner.AfterChildrenTransform(node, ctx);
			}

			protected override void EnterNode(TdTransform node, TContext ctx)
			{
				owner.EnterNodeTransform(node, ctx);
			}

			/// <summary>
			/// Example trace: ExitNode(node, ctx) runs owner.ExitNodeTransform(node, ctx) and
			/// returns. Any result the provider produces has to be recorded in ctx or on the
			/// provider, because this override returns nothing.
			/// </summary>
			protected override void ExitNode(TdTransform node, TContext ctx)
			{
				owner.ExitNodeTransform(node, ctx);
			}
		}
		#endregion
	}
}
