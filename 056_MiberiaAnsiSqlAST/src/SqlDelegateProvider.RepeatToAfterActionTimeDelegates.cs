/*
 * Routes traversal callbacks for a run of SQL syntax-tree node kinds onto per-kind methods of the
 * enclosing SqlDelegateProvider<TContext>. The node kinds run from loop statements, through
 * synonym statements, to referential, check and unique constraint pieces. Each nested class
 * derives from AstDelegate for one node type and keeps a readonly reference to the provider it
 * serves. Its overrides of Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each make
 * exactly one call, passing the node and the context object unchanged to the owner method named
 * after the hook plus the node kind. No delegate holds state beyond that reference, so anything a
 * traversal gathers lives in TContext or in the provider. When, and in which order, the hooks fire
 * is decided by the AstDelegate base, not here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	[DelegateProviderBase.DelegateProviderRoot(0, 992)]
	public abstract partial class SqlDelegateProvider<TContext>: DelegateProviderBase<TContext>
	{
		partial class RepeatDelegate : AstDelegate<SqlRepeat, TContext>
		{
			/// <summary>
			/// Each RepeatDelegate hook hands the SqlRepeat node and the context to the provider as
			/// received. Nothing is checked or caught, so an exception thrown by the owner method
			/// propagates straight out of this hook.
			/// </summary>
			protected override void BeforeChildren(SqlRepeat node, TContext ctx)
			{
				owner.BeforeChildrenRepeat(node, ctx);
			}
			/// <summary>
			/// AfterChildren and BeforeChildren reach different provider methods, so a provider can
			/// act on a repeat node both before and after its children without the two overrides
			/// interfering.
			/// </summary>
			protected override void AfterChildren(SqlRepeat node, TContext ctx)
			{
				owner.AfterChildrenRepeat(node, ctx);
			}
			/// <summary>
			/// EnterNode is forwarded separately from Visit and from the children hooks, so a
			/// provider overriding EnterNodeRepeat changes only this callback.
			/// </summary>
			protected override void EnterNode(SqlRepeat node, TContext ctx)
			{
				owner.EnterNodeRepeat(node, ctx);
			}
			protected override void ExitNode(SqlRepeat node, TContext ctx)
			{
				owner.ExitNodeRepeat(node, ctx);
			}
		}
		/// <summary>
		/// Binds SqlRepeatBody nodes to the provider's RepeatBody methods. Behaviour for this node
		/// kind is changed by overriding those provider methods; this class only dispatches.
		/// </summary>
		class RepeatBodyDelegate : AstDelegate<SqlRepeatBody, TContext>
		{
			/// <summary>
			/// Being readonly, the field can be set only during construction, so every hook of this
			/// delegate reaches the same provider instance for its whole life.
			/// </summary>
			readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the AstDelegate base unchanged. The owner is not null-checked,
			/// so a null provider shows up only as a NullReferenceException at the first hook call,
			/// not at construction.
			/// </summary>
			public RepeatBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Example: when the traversal calls Visit with a SqlRepeatBody node n and context c,
			/// the provider receives VisitRepeatBody(n, c) with the very same references, and
			/// nothing else happens.
			/// </summary>
			protected override void Visit(SqlRepeatBody node, TContext ctx)
			{
				owner.VisitRepeatBody(node, ctx);
			}
			protected override void BeforeChildren(SqlRepeatBody node, TContext ctx)
			{
				owner.BeforeChildrenRepeatBody(node, ctx);
			}
			protected override void AfterChildren(SqlRepeatBody node, TContext ctx)
			{
				owner.AfterChildrenRepeatBody(node, ctx);
			}
			protected override void EnterNode(SqlRepeatBody node, TContext ctx)
			{
				owner.EnterNodeRepeatBody(node, ctx);
			}
			protected override void ExitNode(SqlRepeatBody node, TContext ctx)
			{
				owner.ExitNodeRepeatBody(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the five hooks for a SqlWhile node to VisitWhile, BeforeChildrenWhile,
		/// AfterChildrenWhile, EnterNodeWhile and ExitNodeWhile. SqlWhileBeginEndBody and
		/// SqlWhileDoBody nodes are served by their own delegates below, each with its own provider
		/// methods.
		/// </summary>
		class WhileDelegate : AstDelegate<SqlWhile, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Same wiring as the other delegates: store the provider, pass the request to the
			/// base. A provider typically builds one delegate per node kind it wants dispatched,
			/// each pointing back to itself.
			/// </summary>
			public WhileDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Calls are resolved against the provider at compile time, so renaming VisitWhile on
			/// the provider breaks this line at build time instead of silently dropping the hook.
			/// </summary>
			protected override void Visit(SqlWhile node, TContext ctx)
			{
				owner.VisitWhile(node, ctx);
			}
			protected override void BeforeChildren(SqlWhile node, TContext ctx)
			{
				owner.BeforeChildrenWhile(node, ctx);
			}
			protected override void AfterChildren(SqlWhile node, TContext ctx)
			{
				owner.AfterChildrenWhile(node, ctx);
			}
			protected override void EnterNode(SqlWhile node, TContext ctx)
			{
				owner.EnterNodeWhile(node, ctx);
			}
			protected override void ExitNode(SqlWhile node, TContext ctx)
			{
				owner.ExitNodeWhile(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches hooks for a SqlWhileBeginEndBody node to the provider's WhileBeginEndBody
		/// methods, kept apart from the SqlWhile hooks so the two can be handled independently.
		/// </summary>
		class WhileBeginEndBodyDelegate : AstDelegate<SqlWhileBeginEndBody, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The request is not inspected here; whatever it selects is up to the AstDelegate
			/// base.
			/// </summary>
			public WhileBeginEndBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// The node is passed with its static type SqlWhileBeginEndBody, so the provider method
			/// receives it already typed and needs no cast.
			/// </summary>
			protected override void Visit(SqlWhileBeginEndBody node, TContext ctx)
			{
				owner.VisitWhileBeginEndBody(node, ctx);
			}
			protected override void BeforeChildren(SqlWhileBeginEndBody node, TContext ctx)
			{
				owner.BeforeChildrenWhileBeginEndBody(node, ctx);
			}
			protected override void AfterChildren(SqlWhileBeginEndBody node, TContext ctx)
			{
				owner.AfterChildrenWhileBeginEndBody(node, ctx);
			}
			protected override void EnterNode(SqlWhileBeginEndBody node, TContext ctx)
			{
				owner.EnterNodeWhileBeginEndBody(node, ctx);
			}
			protected override void ExitNode(SqlWhileBeginEndBody node, TContext ctx)
			{
				owner.ExitNodeWhileBeginEndBody(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches hooks for a SqlWhileDoBody node to the provider's WhileDoBody methods. It
		/// differs from WhileBeginEndBodyDelegate only in node type and method suffix.
		/// </summary>
		class WhileDoBodyDelegate : AstDelegate<SqlWhileDoBody, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public WhileDoBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Example: a SqlWhileDoBody node d visited with context c becomes VisitWhileDoBody(d,
			/// c) on the owner. The context object is shared, not copied, so changes the provider
			/// makes to it are seen by later hooks.
			/// </summary>
			protected override void Visit(SqlWhileDoBody node, TContext ctx)
			{
				owner.VisitWhileDoBody(node, ctx);
			}
			protected override void BeforeChildren(SqlWhileDoBody node, TContext ctx)
			{
				owner.BeforeChildrenWhileDoBody(node, ctx);
			}
			protected override void AfterChildren(SqlWhileDoBody node, TContext ctx)
			{
				owner.AfterChildrenWhileDoBody(node, ctx);
			}
			protected override void EnterNode(SqlWhileDoBody node, TContext ctx)
			{
				owner.EnterNodeWhileDoBody(node, ctx);
			}
			protected override void ExitNode(SqlWhileDoBody node, TContext ctx)
			{
				owner.ExitNodeWhileDoBody(node, ctx);
			}
		}
		/// <summary>
		/// Maps traversal of a SqlCreateSynonym node onto the provider's CreateSynonym methods, one
		/// call per hook.
		/// </summary>
		class CreateSynonymDelegate : AstDelegate<SqlCreateSynonym, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The owner reference is captured once; a delegate never switches providers, so using
			/// one provider's delegates under another provider needs new instances.
			/// </summary>
			public CreateSynonymDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlCreateSynonym node, TContext ctx)
			{
				owner.VisitCreateSynonym(node, ctx);
			}
			protected override void BeforeChildren(SqlCreateSynonym node, TContext ctx)
			{
				owner.BeforeChildrenCreateSynonym(node, ctx);
			}
			protected override void AfterChildren(SqlCreateSynonym node, TContext ctx)
			{
				owner.AfterChildrenCreateSynonym(node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode form a pair: whatever EnterNodeCreateSynonym pushes into the
			/// context is for the provider's ExitNodeCreateSynonym to undo, since this class keeps
			/// no record between the two calls.
			/// </summary>
			protected override void EnterNode(SqlCreateSynonym node, TContext ctx)
			{
				owner.EnterNodeCreateSynonym(node, ctx);
			}
			protected override void ExitNode(SqlCreateSynonym node, TContext ctx)
			{
				owner.ExitNodeCreateSynonym(node, ctx);
			}
		}
		/// <summary>
		/// Maps traversal of a SqlDropSynonym node onto the provider's DropSynonym methods,
		/// mirroring CreateSynonymDelegate with a different node type and suffix.
		/// </summary>
		class DropSynonymDelegate : AstDelegate<SqlDropSynonym, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public DropSynonymDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// No return value is passed back; any result of visiting a drop-synonym node has to be
			/// recorded in the context or on the provider.
			/// </summary>
			protected override void Visit(SqlDropSynonym node, TContext ctx)
			{
				owner.VisitDropSynonym(node, ctx);
			}
			protected override void BeforeChildren(SqlDropSynonym node, TContext ctx)
			{
				owner.BeforeChildrenDropSynonym(node, ctx);
			}
			protected override void AfterChildren(SqlDropSynonym node, TContext ctx)
			{
				owner.AfterChildrenDropSynonym(node, ctx);
			}
			protected override void EnterNode(SqlDropSynonym node, TContext ctx)
			{
				owner.EnterNodeDropSynonym(node, ctx);
			}
			protected override void ExitNode(SqlDropSynonym node, TContext ctx)
			{
				owner.ExitNodeDropSynonym(node, ctx);
			}
		}
		/// <summary>
		/// Maps hooks for a SqlSynonymObjectName node onto the provider's SynonymObjectName
		/// methods.
		/// </summary>
		class SynonymObjectNameDelegate : AstDelegate<SqlSynonymObjectName, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public SynonymObjectNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlSynonymObjectName node, TContext ctx)
			{
				owner.VisitSynonymObjectName(node, ctx);
			}
			/// <summary>
			/// BeforeChildren carries no child information; the provider method gets only the
			/// parent node and the context, and must read any children from the node itself.
			/// </summary>
			protected override void BeforeChildren(SqlSynonymObjectName node, TContext ctx)
			{
				owner.BeforeChildrenSynonymObjectName(node, ctx);
			}
			protected override void AfterChildren(SqlSynonymObjectName node, TContext ctx)
			{
				owner.AfterChildrenSynonymObjectName(node, ctx);
			}
			protected override void EnterNode(SqlSynonymObjectName node, TContext ctx)
			{
				owner.EnterNodeSynonymObjectName(node, ctx);
			}
			protected override void ExitNode(SqlSynonymObjectName node, TContext ctx)
			{
				owner.ExitNodeSynonymObjectName(node, ctx);
			}
		}
		/// <summary>
		/// First of five referential-action delegates (Cascade, NoAction, Restrict, SetDefault,
		/// SetNull) that differ only in node type and provider method suffix. Adding a new action
		/// kind means a new class of this same shape plus matching provider methods.
		/// </summary>
		class ReferentialActionCascadeDelegate : AstDelegate<SqlReferentialActionCascade, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Like every delegate here, the constructor does nothing beyond storing the owner and
			/// passing the request to the base.
			/// </summary>
			public ReferentialActionCascadeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// The SqlReferentialActionCascade node is passed through as is; the delegate does not
			/// look at its fields or decide anything about it.
			/// </summary>
			protected override void Visit(SqlReferentialActionCascade node, TContext ctx)
			{
				owner.VisitReferentialActionCascade(node, ctx);
			}
			protected override void BeforeChildren(SqlReferentialActionCascade node, TContext ctx)
			{
				owner.BeforeChildrenReferentialActionCascade(node, ctx);
			}
			protected override void AfterChildren(SqlReferentialActionCascade node, TContext ctx)
			{
				owner.AfterChildrenReferentialActionCascade(node, ctx);
			}
			protected override void EnterNode(SqlReferentialActionCascade node, TContext ctx)
			{
				owner.EnterNodeReferentialActionCascade(node, ctx);
			}
			protected override void ExitNode(SqlReferentialActionCascade node, TContext ctx)
			{
				owner.ExitNodeReferentialActionCascade(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferentialActionNoAction nodes to the provider's
		/// ReferentialActionNoAction methods.
		/// </summary>
		class ReferentialActionNoActionDelegate : AstDelegate<SqlReferentialActionNoAction, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferentialActionNoActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// A provider that leaves VisitReferentialActionNoAction untouched gets whatever the
			/// provider's own definition does; this class adds nothing around the call.
			/// </summary>
			protected override void Visit(SqlReferentialActionNoAction node, TContext ctx)
			{
				owner.VisitReferentialActionNoAction(node, ctx);
			}
			protected override void BeforeChildren(SqlReferentialActionNoAction node, TContext ctx)
			{
				owner.BeforeChildrenReferentialActionNoAction(node, ctx);
			}
			protected override void AfterChildren(SqlReferentialActionNoAction node, TContext ctx)
			{
				owner.AfterChildrenReferentialActionNoAction(node, ctx);
			}
			protected override void EnterNode(SqlReferentialActionNoAction node, TContext ctx)
			{
				owner.EnterNodeReferentialActionNoAction(node, ctx);
			}
			protected override void ExitNode(SqlReferentialActionNoAction node, TContext ctx)
			{
				owner.ExitNodeReferentialActionNoAction(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferentialActionRestrict nodes to the provider's
		/// ReferentialActionRestrict methods.
		/// </summary>
		class ReferentialActionRestrictDelegate : AstDelegate<SqlReferentialActionRestrict, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferentialActionRestrictDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferentialActionRestrict node, TContext ctx)
			{
				owner.VisitReferentialActionRestrict(node, ctx);
			}
			protected override void BeforeChildren(SqlReferentialActionRestrict node, TContext ctx)
			{
				owner.BeforeChildrenReferentialActionRestrict(node, ctx);
			}
			protected override void AfterChildren(SqlReferentialActionRestrict node, TContext ctx)
			{
				owner.AfterChildrenReferentialActionRestrict(node, ctx);
			}
			/// <summary>
			/// Context is passed by its declared type TContext; if TContext is a value type the
			/// provider method receives its own copy, so updates must go through references held in
			/// it.
			/// </summary>
			protected override void EnterNode(SqlReferentialActionRestrict node, TContext ctx)
			{
				owner.EnterNodeReferentialActionRestrict(node, ctx);
			}
			protected override void ExitNode(SqlReferentialActionRestrict node, TContext ctx)
			{
				owner.ExitNodeReferentialActionRestrict(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferentialActionSetDefault nodes to the provider's
		/// ReferentialActionSetDefault methods.
		/// </summary>
		class ReferentialActionSetDefaultDelegate : AstDelegate<SqlReferentialActionSetDefault, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferentialActionSetDefaultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferentialActionSetDefault node, TContext ctx)
			{
				owner.VisitReferentialActionSetDefault(node, ctx);
			}
			protected override void BeforeChildren(SqlReferentialActionSetDefault node, TContext ctx)
			{
				owner.BeforeChildrenReferentialActionSetDefault(node, ctx);
			}
			protected override void AfterChildren(SqlReferentialActionSetDefault node, TContext ctx)
			{
				owner.AfterChildrenReferentialActionSetDefault(node, ctx);
			}
			protected override void EnterNode(SqlReferentialActionSetDefault node, TContext ctx)
			{
				owner.EnterNodeReferentialActionSetDefault(node, ctx);
			}
			protected override void ExitNode(SqlReferentialActionSetDefault node, TContext ctx)
			{
				owner.ExitNodeReferentialActionSetDefault(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferentialActionSetNull nodes to the provider's ReferentialActionSetNull
		/// methods, completing the five action kinds.
		/// </summary>
		class ReferentialActionSetNullDelegate : AstDelegate<SqlReferentialActionSetNull, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferentialActionSetNullDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferentialActionSetNull node, TContext ctx)
			{
				owner.VisitReferentialActionSetNull(node, ctx);
			}
			protected override void BeforeChildren(SqlReferentialActionSetNull node, TContext ctx)
			{
				owner.BeforeChildrenReferentialActionSetNull(node, ctx);
			}
			protected override void AfterChildren(SqlReferentialActionSetNull node, TContext ctx)
			{
				owner.AfterChildrenReferentialActionSetNull(node, ctx);
			}
			protected override void EnterNode(SqlReferentialActionSetNull node, TContext ctx)
			{
				owner.EnterNodeReferentialActionSetNull(node, ctx);
			}
			/// <summary>
			/// ExitNode is the last of this delegate's forwards; any cleanup for a set-null node
			/// belongs in the provider's ExitNodeReferentialActionSetNull.
			/// </summary>
			protected override void ExitNode(SqlReferentialActionSetNull node, TContext ctx)
			{
				owner.ExitNodeReferentialActionSetNull(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlForeignKeyReferencesSpecification nodes to the matching provider methods.
		/// The delegates for the parts that make up a references clause follow; each keeps its own
		/// dispatch.
		/// </summary>
		class ForeignKeyReferencesSpecificationDelegate : AstDelegate<SqlForeignKeyReferencesSpecification, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ForeignKeyReferencesSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// Example: visiting foreign-key references node f with context c produces the single
			/// call VisitForeignKeyReferencesSpecification(f, c), with no extra work before or
			/// after.
			/// </summary>
			protected override void Visit(SqlForeignKeyReferencesSpecification node, TContext ctx)
			{
				owner.VisitForeignKeyReferencesSpecification(node, ctx);
			}
			protected override void BeforeChildren(SqlForeignKeyReferencesSpecification node, TContext ctx)
			{
				owner.BeforeChildrenForeignKeyReferencesSpecification(node, ctx);
			}
			protected override void AfterChildren(SqlForeignKeyReferencesSpecification node, TContext ctx)
			{
				owner.AfterChildrenForeignKeyReferencesSpecification(node, ctx);
			}
			protected override void EnterNode(SqlForeignKeyReferencesSpecification node, TContext ctx)
			{
				owner.EnterNodeForeignKeyReferencesSpecification(node, ctx);
			}
			protected override void ExitNode(SqlForeignKeyReferencesSpecification node, TContext ctx)
			{
				owner.ExitNodeForeignKeyReferencesSpecification(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlMatchMatchType nodes to the provider's MatchMatchType methods; the doubled
		/// word comes from the node type name and is kept in every method name.
		/// </summary>
		class MatchMatchTypeDelegate : AstDelegate<SqlMatchMatchType, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public MatchMatchTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlMatchMatchType node, TContext ctx)
			{
				owner.VisitMatchMatchType(node, ctx);
			}
			protected override void BeforeChildren(SqlMatchMatchType node, TContext ctx)
			{
				owner.BeforeChildrenMatchMatchType(node, ctx);
			}
			protected override void AfterChildren(SqlMatchMatchType node, TContext ctx)
			{
				owner.AfterChildrenMatchMatchType(node, ctx);
			}
			protected override void EnterNode(SqlMatchMatchType node, TContext ctx)
			{
				owner.EnterNodeMatchMatchType(node, ctx);
			}
			protected override void ExitNode(SqlMatchMatchType node, TContext ctx)
			{
				owner.ExitNodeMatchMatchType(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferencedTableAndColumns nodes to the provider's
		/// ReferencedTableAndColumns methods.
		/// </summary>
		class ReferencedTableAndColumnsDelegate : AstDelegate<SqlReferencedTableAndColumns, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferencedTableAndColumnsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferencedTableAndColumns node, TContext ctx)
			{
				owner.VisitReferencedTableAndColumns(node, ctx);
			}
			/// <summary>
			/// The children hooks receive the node before and after its children are handled by the
			/// base; this class does not enumerate or filter those children.
			/// </summary>
			protected override void BeforeChildren(SqlReferencedTableAndColumns node, TContext ctx)
			{
				owner.BeforeChildrenReferencedTableAndColumns(node, ctx);
			}
			protected override void AfterChildren(SqlReferencedTableAndColumns node, TContext ctx)
			{
				owner.AfterChildrenReferencedTableAndColumns(node, ctx);
			}
			protected override void EnterNode(SqlReferencedTableAndColumns node, TContext ctx)
			{
				owner.EnterNodeReferencedTableAndColumns(node, ctx);
			}
			protected override void ExitNode(SqlReferencedTableAndColumns node, TContext ctx)
			{
				owner.ExitNodeReferencedTableAndColumns(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferencePeriodSpecification nodes to the provider's
		/// ReferencePeriodSpecification methods.
		/// </summary>
		class ReferencePeriodSpecificationDelegate : AstDelegate<SqlReferencePeriodSpecification, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferencePeriodSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferencePeriodSpecification node, TContext ctx)
			{
				owner.VisitReferencePeriodSpecification(node, ctx);
			}
			protected override void BeforeChildren(SqlReferencePeriodSpecification node, TContext ctx)
			{
				owner.BeforeChildrenReferencePeriodSpecification(node, ctx);
			}
			protected override void AfterChildren(SqlReferencePeriodSpecification node, TContext ctx)
			{
				owner.AfterChildrenReferencePeriodSpecification(node, ctx);
			}
			protected override void EnterNode(SqlReferencePeriodSpecification node, TContext ctx)
			{
				owner.EnterNodeReferencePeriodSpecification(node, ctx);
			}
			protected override void ExitNode(SqlReferencePeriodSpecification node, TContext ctx)
			{
				owner.ExitNodeReferencePeriodSpecification(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferencesSpecification nodes to the provider's ReferencesSpecification
		/// methods. These are kept apart from the foreign-key references delegate above, so each
		/// node type reaches only its own provider methods.
		/// </summary>
		class ReferencesSpecificationDelegate : AstDelegate<SqlReferencesSpecification, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferencesSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferencesSpecification node, TContext ctx)
			{
				owner.VisitReferencesSpecification(node, ctx);
			}
			protected override void BeforeChildren(SqlReferencesSpecification node, TContext ctx)
			{
				owner.BeforeChildrenReferencesSpecification(node, ctx);
			}
			protected override void AfterChildren(SqlReferencesSpecification node, TContext ctx)
			{
				owner.AfterChildrenReferencesSpecification(node, ctx);
			}
			protected override void EnterNode(SqlReferencesSpecification node, TContext ctx)
			{
				owner.EnterNodeReferencesSpecification(node, ctx);
			}
			protected override void ExitNode(SqlReferencesSpecification node, TContext ctx)
			{
				owner.ExitNodeReferencesSpecification(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferentialConstraintDefinition nodes to the provider's
		/// ReferentialConstraintDefinition methods.
		/// </summary>
		class ReferentialConstraintDefinitionDelegate : AstDelegate<SqlReferentialConstraintDefinition, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferentialConstraintDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferentialConstraintDefinition node, TContext ctx)
			{
				owner.VisitReferentialConstraintDefinition(node, ctx);
			}
			/// <summary>
			/// If the provider throws here, AfterChildrenReferentialConstraintDefinition is not
			/// reached through this delegate, because no try or finally wraps the call.
			/// </summary>
			protected override void BeforeChildren(SqlReferentialConstraintDefinition node, TContext ctx)
			{
				owner.BeforeChildrenReferentialConstraintDefinition(node, ctx);
			}
			protected override void AfterChildren(SqlReferentialConstraintDefinition node, TContext ctx)
			{
				owner.AfterChildrenReferentialConstraintDefinition(node, ctx);
			}
			protected override void EnterNode(SqlReferentialConstraintDefinition node, TContext ctx)
			{
				owner.EnterNodeReferentialConstraintDefinition(node, ctx);
			}
			protected override void ExitNode(SqlReferentialConstraintDefinition node, TContext ctx)
			{
				owner.ExitNodeReferentialConstraintDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlReferentialTriggeredAction nodes to the provider's
		/// ReferentialTriggeredAction methods.
		/// </summary>
		class ReferentialTriggeredActionDelegate : AstDelegate<SqlReferentialTriggeredAction, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ReferentialTriggeredActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlReferentialTriggeredAction node, TContext ctx)
			{
				owner.VisitReferentialTriggeredAction(node, ctx);
			}
			protected override void BeforeChildren(SqlReferentialTriggeredAction node, TContext ctx)
			{
				owner.BeforeChildrenReferentialTriggeredAction(node, ctx);
			}
			protected override void AfterChildren(SqlReferentialTriggeredAction node, TContext ctx)
			{
				owner.AfterChildrenReferentialTriggeredAction(node, ctx);
			}
			protected override void EnterNode(SqlReferentialTriggeredAction node, TContext ctx)
			{
				owner.EnterNodeReferentialTriggeredAction(node, ctx);
			}
			protected override void ExitNode(SqlReferentialTriggeredAction node, TContext ctx)
			{
				owner.ExitNodeReferentialTriggeredAction(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlUpdateDeleteRule nodes to the provider's UpdateDeleteRule methods.
		/// </summary>
		class UpdateDeleteRuleDelegate : AstDelegate<SqlUpdateDeleteRule, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public UpdateDeleteRuleDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// The same provider method handles every SqlUpdateDeleteRule node; this delegate does
			/// not tell them apart by any field.
			/// </summary>
			protected override void Visit(SqlUpdateDeleteRule node, TContext ctx)
			{
				owner.VisitUpdateDeleteRule(node, ctx);
			}
			protected override void BeforeChildren(SqlUpdateDeleteRule node, TContext ctx)
			{
				owner.BeforeChildrenUpdateDeleteRule(node, ctx);
			}
			protected override void AfterChildren(SqlUpdateDeleteRule node, TContext ctx)
			{
				owner.AfterChildrenUpdateDeleteRule(node, ctx);
			}
			protected override void EnterNode(SqlUpdateDeleteRule node, TContext ctx)
			{
				owner.EnterNodeUpdateDeleteRule(node, ctx);
			}
			protected override void ExitNode(SqlUpdateDeleteRule node, TContext ctx)
			{
				owner.ExitNodeUpdateDeleteRule(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlCheckConstraintDefinition nodes to the provider's
		/// CheckConstraintDefinition methods.
		/// </summary>
		class CheckConstraintDefinitionDelegate : AstDelegate<SqlCheckConstraintDefinition, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public CheckConstraintDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlCheckConstraintDefinition node, TContext ctx)
			{
				owner.VisitCheckConstraintDefinition(node, ctx);
			}
			protected override void BeforeChildren(SqlCheckConstraintDefinition node, TContext ctx)
			{
				owner.BeforeChildrenCheckConstraintDefinition(node, ctx);
			}
			/// <summary>
			/// Work that needs results gathered from the check constraint's children fits in
			/// AfterChildrenCheckConstraintDefinition, since this delegate forwards that hook
			/// separately from BeforeChildren.
			/// </summary>
			protected override void AfterChildren(SqlCheckConstraintDefinition node, TContext ctx)
			{
				owner.AfterChildrenCheckConstraintDefinition(node, ctx);
			}
			protected override void EnterNode(SqlCheckConstraintDefinition node, TContext ctx)
			{
				owner.EnterNodeCheckConstraintDefinition(node, ctx);
			}
			protected override void ExitNode(SqlCheckConstraintDefinition node, TContext ctx)
			{
				owner.ExitNodeCheckConstraintDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlColumnNameElement nodes to the provider's ColumnNameElement methods.
		/// </summary>
		class ColumnNameElementDelegate : AstDelegate<SqlColumnNameElement, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public ColumnNameElementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			/// <summary>
			/// The delegate adds no caching, so each visit of the same column-name node instance
			/// produces a fresh call to the provider.
			/// </summary>
			protected override void Visit(SqlColumnNameElement node, TContext ctx)
			{
				owner.VisitColumnNameElement(node, ctx);
			}
			protected override void BeforeChildren(SqlColumnNameElement node, TContext ctx)
			{
				owner.BeforeChildrenColumnNameElement(node, ctx);
			}
			protected override void AfterChildren(SqlColumnNameElement node, TContext ctx)
			{
				owner.AfterChildrenColumnNameElement(node, ctx);
			}
			protected override void EnterNode(SqlColumnNameElement node, TContext ctx)
			{
				owner.EnterNodeColumnNameElement(node, ctx);
			}
			protected override void ExitNode(SqlColumnNameElement node, TContext ctx)
			{
				owner.ExitNodeColumnNameElement(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlEnforcedKeyword nodes to the provider's EnforcedKeyword methods.
		/// </summary>
		class EnforcedKeywordDelegate : AstDelegate<SqlEnforcedKeyword, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public EnforcedKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlEnforcedKeyword node, TContext ctx)
			{
				owner.VisitEnforcedKeyword(node, ctx);
			}
			protected override void BeforeChildren(SqlEnforcedKeyword node, TContext ctx)
			{
				owner.BeforeChildrenEnforcedKeyword(node, ctx);
			}
			protected override void AfterChildren(SqlEnforcedKeyword node, TContext ctx)
			{
				owner.AfterChildrenEnforcedKeyword(node, ctx);
			}
			protected override void EnterNode(SqlEnforcedKeyword node, TContext ctx)
			{
				owner.EnterNodeEnforcedKeyword(node, ctx);
			}
			protected override void ExitNode(SqlEnforcedKeyword node, TContext ctx)
			{
				owner.ExitNodeEnforcedKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlInitiallyDeferredImmediate nodes to the provider's
		/// InitiallyDeferredImmediate methods.
		/// </summary>
		class InitiallyDeferredImmediateDelegate : AstDelegate<SqlInitiallyDeferredImmediate, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public InitiallyDeferredImmediateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlInitiallyDeferredImmediate node, TContext ctx)
			{
				owner.VisitInitiallyDeferredImmediate(node, ctx);
			}
			protected override void BeforeChildren(SqlInitiallyDeferredImmediate node, TContext ctx)
			{
				owner.BeforeChildrenInitiallyDeferredImmediate(node, ctx);
			}
			protected override void AfterChildren(SqlInitiallyDeferredImmediate node, TContext ctx)
			{
				owner.AfterChildrenInitiallyDeferredImmediate(node, ctx);
			}
			/// <summary>
			/// All five hooks use the same node reference the base passed in; the delegate never
			/// swaps in another node, so the provider sees exactly what the traversal reached.
			/// </summary>
			protected override void EnterNode(SqlInitiallyDeferredImmediate node, TContext ctx)
			{
				owner.EnterNodeInitiallyDeferredImmediate(node, ctx);
			}
			protected override void ExitNode(SqlInitiallyDeferredImmediate node, TContext ctx)
			{
				owner.ExitNodeInitiallyDeferredImmediate(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlTableConstraintDefinition nodes to the provider's
		/// TableConstraintDefinition methods.
		/// </summary>
		class TableConstraintDefinitionDelegate : AstDelegate<SqlTableConstraintDefinition, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public TableConstraintDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlTableConstraintDefinition node, TContext ctx)
			{
				owner.VisitTableConstraintDefinition(node, ctx);
			}
			protected override void BeforeChildren(SqlTableConstraintDefinition node, TContext ctx)
			{
				owner.BeforeChildrenTableConstraintDefinition(node, ctx);
			}
			protected override void AfterChildren(SqlTableConstraintDefinition node, TContext ctx)
			{
				owner.AfterChildrenTableConstraintDefinition(node, ctx);
			}
			protected override void EnterNode(SqlTableConstraintDefinition node, TContext ctx)
			{
				owner.EnterNodeTableConstraintDefinition(node, ctx);
			}
			protected override void ExitNode(SqlTableConstraintDefinition node, TContext ctx)
			{
				owner.ExitNodeTableConstraintDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Dispatches SqlUniqueConstraintDefinition nodes to the provider's
		/// UniqueConstraintDefinition methods.
		/// </summary>
		class UniqueConstraintDefinitionDelegate : AstDelegate<SqlUniqueConstraintDefinition, TContext>
		{
			readonly SqlDelegateProvider<TContext> owner;
			public UniqueConstraintDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
			protected override void Visit(SqlUniqueConstraintDefinition node, TContext ctx)
			{
				owner.VisitUniqueConstraintDefinition(node, ctx);
			}
			protected override void BeforeChildren(SqlUniqueConstraintDefinition node, TContext ctx)
			{
				owner.BeforeChildrenUniqueConstraintDefinition(node, ctx);
			}
			protected override void AfterChildren(SqlUniqueConstraintDefinition node, TContext ctx)
			{
				owner.AfterChildrenUniqueConstraintDefinition(node, ctx);
			}
			protected override void EnterNode(SqlUniqueConstraintDefinition node, TContext ctx)
			{
				owner.EnterNodeUniqueConstraintDefinition(node, ctx);
			}
			/// <summary>
			/// As in every delegate here, the call is the whole body of the hook; extra behaviour
			/// for unique constraints goes into the provider override, not into this class.
			/// </summary>
			protected override void ExitNode(SqlUniqueConstraintDefinition node, TContext ctx)
			{
				owner.ExitNodeUniqueConstraintDefinition(node, ctx);
			}
		}
		partial class AfterActionTimeDelegate : AstDelegate<SqlAfterActionTime, TContext>
		{
			/// <summary>
			/// Provider reference for AfterActionTimeDelegate, readonly like the owner fields of
			/// the other delegates, so once set it points at one provider for the delegate's
			/// lifetime.
			/// </summary>
			readonly SqlDelegateProvider<TContext> owner;
		}
	}
}
