/*
 * Connects the generic AST visitor machinery to the provider's per-node hook methods for a batch
 * of ALTER TYPE, ALTER FUNCTION, ALTER PACKAGE and ALTER TRIGGER nodes and several keyword nodes.
 * Each nested delegate binds one node type through its AstDelegate type argument, keeps a
 * reference to the provider that built it, and passes its VisitorRequest to the base class. When
 * the visitor fires a hook on a delegate, the delegate calls the provider method named after that
 * hook and node type, passing the same node and context objects. The delegates keep no state
 * besides owner, so anything shared between nodes must live in the context or the provider, and
 * the timing of the hooks is left to AstDelegate.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[DelegateProviderBase.DelegateProviderRoot(1, 1328)]
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		// ===== AlterInstantiableOption =====
		private partial class AlterInstantiableOptionDelegate : AstDelegate<OraAlterInstantiableOption, TContext>
		{
			/// <summary>
			/// Entry hook for OraAlterInstantiableOption; this declaration overrides only EnterNode
			/// and ExitNode, and both do no work of their own beyond reaching the provider through
			/// owner.
			/// </summary>
			protected override void EnterNode(OraAlterInstantiableOption node, TContext ctx)
			{
				// The node and context are handed on untouched, so
				// EnterNodeAlterInstantiableOption sees exactly what the visitor supplied.
				owner.EnterNodeAlterInstantiableOption(node, ctx);
			}

			/// <summary>
			/// Pairs with the entry hook: both forward the identical node and ctx, so per-node
			/// state the provider keeps in ctx at entry is still reachable at exit.
			/// </summary>
			protected override void ExitNode(OraAlterInstantiableOption node, TContext ctx)
			{
				// Parameters pass by value here: if TContext is a struct, the provider gets a
				// copy, and changes it makes do not flow back to the visitor.
				owner.ExitNodeAlterInstantiableOption(node, ctx);
			}
		}

		// ===== AlterTypeInstantiableFlag =====
		private class AlterTypeInstantiableFlagDelegate : AstDelegate<OraAlterTypeInstantiableFlag, TContext>
		{
			/// <summary>
			/// Provider whose hook methods handle OraAlterTypeInstantiableFlag nodes; readonly, so
			/// it is fixed for the delegate's lifetime. Every hook below dereferences it, so a null
			/// owner throws NullReferenceException on the first callback.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the AstDelegate constructor, which runs before this body, so
			/// owner is still null while the base class is being initialized.
			/// </summary>
			public AlterTypeInstantiableFlagDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit returns void, so whatever the provider works out for this flag node has to be
			/// kept in ctx or in the provider itself; nothing comes back through the delegate.
			/// </summary>
			protected override void Visit(OraAlterTypeInstantiableFlag node, TContext ctx)
			{
				owner.VisitAlterTypeInstantiableFlag(node, ctx);
			}

			/// <summary>
			/// Runs the provider's pre-children hook; whether and when the node's children are
			/// walked is decided by the base class, not by this delegate.
			/// </summary>
			protected override void BeforeChildren(OraAlterTypeInstantiableFlag node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeInstantiableFlag(node, ctx);
			}

			/// <summary>
			/// Counterpart of BeforeChildrenAlterTypeInstantiableFlag; the node argument is the
			/// same reference in both calls.
			/// </summary>
			protected override void AfterChildren(OraAlterTypeInstantiableFlag node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeInstantiableFlag(node, ctx);
			}

			/// <summary>
			/// Enter and exit are forwarded separately from Visit, so the provider gets a distinct
			/// callback for each phase of this node type.
			/// </summary>
			protected override void EnterNode(OraAlterTypeInstantiableFlag node, TContext ctx)
			{
				owner.EnterNodeAlterTypeInstantiableFlag(node, ctx);
			}

			/// <summary>
			/// Renaming any of the five provider methods for this node requires changing the
			/// matching call in this delegate, because the link is a plain method call by name.
			/// </summary>
			protected override void ExitNode(OraAlterTypeInstantiableFlag node, TContext ctx)
			{
				owner.ExitNodeAlterTypeInstantiableFlag(node, ctx);
			}
		}

		// ===== AlterUsableUnusableOption =====
		private class AlterUsableUnusableOptionDelegate : AstDelegate<OraAlterUsableUnusableOption, TContext>
		{
			/// <summary>
			/// Back-reference to the enclosing provider; the delegate class is private and nested,
			/// so only code inside OraDelegateProvider can construct one and pass itself in.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Same construction shape as every delegate here: an owner plus a VisitorRequest, with
			/// the request consumed entirely by the base class.
			/// </summary>
			public AlterUsableUnusableOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Example: visiting an OraAlterUsableUnusableOption node n with context c makes
			/// exactly one call, owner.VisitAlterUsableUnusableOption(n, c). No cast is needed
			/// because the type argument already fixes the node type.
			/// </summary>
			protected override void Visit(OraAlterUsableUnusableOption node, TContext ctx)
			{
				owner.VisitAlterUsableUnusableOption(node, ctx);
			}

			/// <summary>
			/// Forwarded without checks; a null node or ctx reaches the provider hook as is.
			/// </summary>
			protected override void BeforeChildren(OraAlterUsableUnusableOption node, TContext ctx)
			{
				owner.BeforeChildrenAlterUsableUnusableOption(node, ctx);
			}

			protected override void AfterChildren(OraAlterUsableUnusableOption node, TContext ctx)
			{
				owner.AfterChildrenAlterUsableUnusableOption(node, ctx);
			}

			/// <summary>
			/// Entry callback for this option node; the exit callback below receives the same pair
			/// of arguments.
			/// </summary>
			protected override void EnterNode(OraAlterUsableUnusableOption node, TContext ctx)
			{
				owner.EnterNodeAlterUsableUnusableOption(node, ctx);
			}

			protected override void ExitNode(OraAlterUsableUnusableOption node, TContext ctx)
			{
				owner.ExitNodeAlterUsableUnusableOption(node, ctx);
			}
		}

		// ===== ReuseSettings =====
		private class ReuseSettingsDelegate : AstDelegate<OraReuseSettings, TContext>
		{
			/// <summary>
			/// Owner for OraReuseSettings callbacks; any provider-level state the hooks touch is
			/// shared by every delegate built with the same owner.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public ReuseSettingsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The delegate adds no filtering, so every Visit the base class issues for an
			/// OraReuseSettings node reaches VisitReuseSettings.
			/// </summary>
			protected override void Visit(OraReuseSettings node, TContext ctx)
			{
				owner.VisitReuseSettings(node, ctx);
			}

			/// <summary>
			/// Together with the after-children call below, this brackets the walk of this node's
			/// subtree, to whatever depth the base class walks it.
			/// </summary>
			protected override void BeforeChildren(OraReuseSettings node, TContext ctx)
			{
				owner.BeforeChildrenReuseSettings(node, ctx);
			}

			protected override void AfterChildren(OraReuseSettings node, TContext ctx)
			{
				owner.AfterChildrenReuseSettings(node, ctx);
			}

			protected override void EnterNode(OraReuseSettings node, TContext ctx)
			{
				// Entry for reuse settings; pairs with ExitNodeReuseSettings in the next override.
				owner.EnterNodeReuseSettings(node, ctx);
			}

			protected override void ExitNode(OraReuseSettings node, TContext ctx)
			{
				owner.ExitNodeReuseSettings(node, ctx);
			}
		}

		// ===== AlterTypeAddAttribute =====
		private class AlterTypeAddAttributeDelegate : AstDelegate<OraAlterTypeAddAttribute, TContext>
		{
			/// <summary>
			/// Readonly owner for attribute-addition nodes; it is assigned once and never replaced,
			/// so a delegate stays bound to one provider.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeAddAttributeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The same node and ctx references flow into VisitAlterTypeAddAttribute, so changes
			/// the provider makes to a reference-type ctx are seen by later hooks.
			/// </summary>
			protected override void Visit(OraAlterTypeAddAttribute node, TContext ctx)
			{
				owner.VisitAlterTypeAddAttribute(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeAddAttribute node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeAddAttribute(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeAddAttribute node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeAddAttribute(node, ctx);
			}

			/// <summary>
			/// EnterNode goes to EnterNodeAlterTypeAddAttribute and ExitNode to
			/// ExitNodeAlterTypeAddAttribute; swapping the two calls would invert the provider's
			/// bracketing.
			/// </summary>
			protected override void EnterNode(OraAlterTypeAddAttribute node, TContext ctx)
			{
				owner.EnterNodeAlterTypeAddAttribute(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeAddAttribute node, TContext ctx)
			{
				owner.ExitNodeAlterTypeAddAttribute(node, ctx);
			}
		}

		// ===== AlterTypeAddMethod =====
		private class AlterTypeAddMethodDelegate : AstDelegate<OraAlterTypeAddMethod, TContext>
		{
			/// <summary>
			/// Provider reference used by every method-addition hook below.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeAddMethodDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// VisitAlterTypeAddMethod on the provider receives the method-addition node; this
			/// class contributes only the typed dispatch.
			/// </summary>
			protected override void Visit(OraAlterTypeAddMethod node, TContext ctx)
			{
				owner.VisitAlterTypeAddMethod(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeAddMethod node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeAddMethod(node, ctx);
			}

			/// <summary>
			/// Post-children step for OraAlterTypeAddMethod, forwarded with no extra logic.
			/// </summary>
			protected override void AfterChildren(OraAlterTypeAddMethod node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeAddMethod(node, ctx);
			}

			protected override void EnterNode(OraAlterTypeAddMethod node, TContext ctx)
			{
				owner.EnterNodeAlterTypeAddMethod(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeAddMethod node, TContext ctx)
			{
				owner.ExitNodeAlterTypeAddMethod(node, ctx);
			}
		}

		// ===== AlterTypeCascadeClause =====
		private class AlterTypeCascadeClauseDelegate : AstDelegate<OraAlterTypeCascadeClause, TContext>
		{
			/// <summary>
			/// Owner for cascade-clause callbacks; set in the constructor and read by each of the
			/// five overrides.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeCascadeClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Dispatch for OraAlterTypeCascadeClause; the provider method chosen depends only on
			/// this delegate's node type, not on the node's contents.
			/// </summary>
			protected override void Visit(OraAlterTypeCascadeClause node, TContext ctx)
			{
				owner.VisitAlterTypeCascadeClause(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeCascadeClause node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeCascadeClause(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeCascadeClause node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeCascadeClause(node, ctx);
			}

			/// <summary>
			/// Entry and exit for the cascade clause reach two provider methods with matching
			/// names, following the same naming rule as the other hooks.
			/// </summary>
			protected override void EnterNode(OraAlterTypeCascadeClause node, TContext ctx)
			{
				owner.EnterNodeAlterTypeCascadeClause(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeCascadeClause node, TContext ctx)
			{
				owner.ExitNodeAlterTypeCascadeClause(node, ctx);
			}
		}

		// ===== AlterTypeConvertToSubstitutable =====
		private class AlterTypeConvertToSubstitutableDelegate : AstDelegate<OraAlterTypeConvertToSubstitutable, TContext>
		{
			/// <summary>
			/// Holds the provider that handles conversion-to-substitutable nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeConvertToSubstitutableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards OraAlterTypeConvertToSubstitutable visits; any exception thrown by the
			/// provider hook propagates straight out, since nothing here catches it.
			/// </summary>
			protected override void Visit(OraAlterTypeConvertToSubstitutable node, TContext ctx)
			{
				owner.VisitAlterTypeConvertToSubstitutable(node, ctx);
			}

			/// <summary>
			/// Before-children call for this node; a provider that needs setup ahead of the subtree
			/// does it in BeforeChildrenAlterTypeConvertToSubstitutable.
			/// </summary>
			protected override void BeforeChildren(OraAlterTypeConvertToSubstitutable node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeConvertToSubstitutable(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeConvertToSubstitutable node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeConvertToSubstitutable(node, ctx);
			}

			protected override void EnterNode(OraAlterTypeConvertToSubstitutable node, TContext ctx)
			{
				owner.EnterNodeAlterTypeConvertToSubstitutable(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeConvertToSubstitutable node, TContext ctx)
			{
				owner.ExitNodeAlterTypeConvertToSubstitutable(node, ctx);
			}
		}

		// ===== AlterTypeDependentHandling =====
		private class AlterTypeDependentHandlingDelegate : AstDelegate<OraAlterTypeDependentHandling, TContext>
		{
			/// <summary>
			/// Owner for dependent-handling nodes; the hooks call it directly, with no null guard.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeDependentHandlingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Example: for an OraAlterTypeDependentHandling node d and context c, the provider
			/// receives VisitAlterTypeDependentHandling(d, c) once per Visit callback.
			/// </summary>
			protected override void Visit(OraAlterTypeDependentHandling node, TContext ctx)
			{
				owner.VisitAlterTypeDependentHandling(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeDependentHandling node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeDependentHandling(node, ctx);
			}

			/// <summary>
			/// After-children forwarding for dependent handling; ordering relative to Visit comes
			/// from the base class.
			/// </summary>
			protected override void AfterChildren(OraAlterTypeDependentHandling node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeDependentHandling(node, ctx);
			}

			protected override void EnterNode(OraAlterTypeDependentHandling node, TContext ctx)
			{
				owner.EnterNodeAlterTypeDependentHandling(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeDependentHandling node, TContext ctx)
			{
				owner.ExitNodeAlterTypeDependentHandling(node, ctx);
			}
		}

		// ===== AlterTypeDropAttribute =====
		private class AlterTypeDropAttributeDelegate : AstDelegate<OraAlterTypeDropAttribute, TContext>
		{
			/// <summary>
			/// Provider that receives attribute-drop callbacks.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeDropAttributeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAlterTypeDropAttribute; distinct from the add and modify attribute
			/// delegates, so each operation reaches its own provider method.
			/// </summary>
			protected override void Visit(OraAlterTypeDropAttribute node, TContext ctx)
			{
				owner.VisitAlterTypeDropAttribute(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeDropAttribute node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeDropAttribute(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeDropAttribute node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeDropAttribute(node, ctx);
			}

			/// <summary>
			/// Entry for attribute drops, pairing with ExitNodeAlterTypeDropAttribute below.
			/// </summary>
			protected override void EnterNode(OraAlterTypeDropAttribute node, TContext ctx)
			{
				owner.EnterNodeAlterTypeDropAttribute(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeDropAttribute node, TContext ctx)
			{
				owner.ExitNodeAlterTypeDropAttribute(node, ctx);
			}
		}

		// ===== AlterTypeDropMethod =====
		private class AlterTypeDropMethodDelegate : AstDelegate<OraAlterTypeDropMethod, TContext>
		{
			/// <summary>
			/// Owner reference for method-drop nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeDropMethodDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards method-drop visits; the delegate keeps no memory between calls, so repeated
			/// visits of the same node each reach the provider.
			/// </summary>
			protected override void Visit(OraAlterTypeDropMethod node, TContext ctx)
			{
				owner.VisitAlterTypeDropMethod(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeDropMethod node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeDropMethod(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeDropMethod node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeDropMethod(node, ctx);
			}

			/// <summary>
			/// Entry hook for OraAlterTypeDropMethod; the context is passed unchanged.
			/// </summary>
			protected override void EnterNode(OraAlterTypeDropMethod node, TContext ctx)
			{
				owner.EnterNodeAlterTypeDropMethod(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeDropMethod node, TContext ctx)
			{
				owner.ExitNodeAlterTypeDropMethod(node, ctx);
			}
		}

		// ===== AlterTypeExceptionsClause =====
		private class AlterTypeExceptionsClauseDelegate : AstDelegate<OraAlterTypeExceptionsClause, TContext>
		{
			/// <summary>
			/// Provider reference for exceptions-clause nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeExceptionsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAlterTypeExceptionsClause, forwarded to the matching provider method.
			/// </summary>
			protected override void Visit(OraAlterTypeExceptionsClause node, TContext ctx)
			{
				owner.VisitAlterTypeExceptionsClause(node, ctx);
			}

			/// <summary>
			/// Pre-children hook for the exceptions clause; this delegate cannot skip children,
			/// since it only forwards.
			/// </summary>
			protected override void BeforeChildren(OraAlterTypeExceptionsClause node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeExceptionsClause(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeExceptionsClause node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeExceptionsClause(node, ctx);
			}

			protected override void EnterNode(OraAlterTypeExceptionsClause node, TContext ctx)
			{
				owner.EnterNodeAlterTypeExceptionsClause(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeExceptionsClause node, TContext ctx)
			{
				owner.ExitNodeAlterTypeExceptionsClause(node, ctx);
			}
		}

		// ===== AlterTypeIncludingTableData =====
		private class AlterTypeIncludingTableDataDelegate : AstDelegate<OraAlterTypeIncludingTableData, TContext>
		{
			/// <summary>
			/// Owner for including-table-data nodes; read-only after construction.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeIncludingTableDataDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The delegate for OraAlterTypeIncludingTableData is separate from the one for
			/// OraAlterTypeTableDataHandling further down, so the two node types never share a
			/// provider hook.
			/// </summary>
			protected override void Visit(OraAlterTypeIncludingTableData node, TContext ctx)
			{
				owner.VisitAlterTypeIncludingTableData(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeIncludingTableData node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeIncludingTableData(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeIncludingTableData node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeIncludingTableData(node, ctx);
			}

			/// <summary>
			/// Entry callback for including-table-data nodes.
			/// </summary>
			protected override void EnterNode(OraAlterTypeIncludingTableData node, TContext ctx)
			{
				owner.EnterNodeAlterTypeIncludingTableData(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeIncludingTableData node, TContext ctx)
			{
				owner.ExitNodeAlterTypeIncludingTableData(node, ctx);
			}
		}

		// ===== AlterTypeModifyAttribute =====
		private class AlterTypeModifyAttributeDelegate : AstDelegate<OraAlterTypeModifyAttribute, TContext>
		{
			/// <summary>
			/// Owner for attribute-modify nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeModifyAttributeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAlterTypeModifyAttribute; the third attribute operation, with its own
			/// provider method next to add and drop.
			/// </summary>
			protected override void Visit(OraAlterTypeModifyAttribute node, TContext ctx)
			{
				owner.VisitAlterTypeModifyAttribute(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeModifyAttribute node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeModifyAttribute(node, ctx);
			}

			/// <summary>
			/// After-children call, made once per AfterChildren callback from the base class.
			/// </summary>
			protected override void AfterChildren(OraAlterTypeModifyAttribute node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeModifyAttribute(node, ctx);
			}

			protected override void EnterNode(OraAlterTypeModifyAttribute node, TContext ctx)
			{
				owner.EnterNodeAlterTypeModifyAttribute(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeModifyAttribute node, TContext ctx)
			{
				owner.ExitNodeAlterTypeModifyAttribute(node, ctx);
			}
		}

		// ===== AlterTypeModifyElementType =====
		private class AlterTypeModifyElementTypeDelegate : AstDelegate<OraAlterTypeModifyElementType, TContext>
		{
			/// <summary>
			/// Provider reference for element-type modification nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeModifyElementTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards OraAlterTypeModifyElementType visits with the typed node, so the provider
			/// can read its members without casting.
			/// </summary>
			protected override void Visit(OraAlterTypeModifyElementType node, TContext ctx)
			{
				owner.VisitAlterTypeModifyElementType(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeModifyElementType node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeModifyElementType(node, ctx);
			}

			protected override void AfterChildren(OraAlterTypeModifyElementType node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeModifyElementType(node, ctx);
			}

			/// <summary>
			/// Entry for element-type changes; exit follows in the next override.
			/// </summary>
			protected override void EnterNode(OraAlterTypeModifyElementType node, TContext ctx)
			{
				owner.EnterNodeAlterTypeModifyElementType(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeModifyElementType node, TContext ctx)
			{
				owner.ExitNodeAlterTypeModifyElementType(node, ctx);
			}
		}

		// ===== AlterTypeTableDataHandling =====
		private class AlterTypeTableDataHandlingDelegate : AstDelegate<OraAlterTypeTableDataHandling, TContext>
		{
			/// <summary>
			/// Owner for table-data-handling nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTypeTableDataHandlingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAlterTypeTableDataHandling, forwarded with no transformation.
			/// </summary>
			protected override void Visit(OraAlterTypeTableDataHandling node, TContext ctx)
			{
				owner.VisitAlterTypeTableDataHandling(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTypeTableDataHandling node, TContext ctx)
			{
				owner.BeforeChildrenAlterTypeTableDataHandling(node, ctx);
			}

			/// <summary>
			/// After-children hook; provider work that depends on processed children belongs in
			/// AfterChildrenAlterTypeTableDataHandling.
			/// </summary>
			protected override void AfterChildren(OraAlterTypeTableDataHandling node, TContext ctx)
			{
				owner.AfterChildrenAlterTypeTableDataHandling(node, ctx);
			}

			protected override void EnterNode(OraAlterTypeTableDataHandling node, TContext ctx)
			{
				owner.EnterNodeAlterTypeTableDataHandling(node, ctx);
			}

			protected override void ExitNode(OraAlterTypeTableDataHandling node, TContext ctx)
			{
				owner.ExitNodeAlterTypeTableDataHandling(node, ctx);
			}
		}

		// ===== AlterFunction =====
		private class AlterFunctionDelegate : AstDelegate<OraAlterFunction, TContext>
		{
			/// <summary>
			/// Owner for function-alteration nodes; from here on the delegates cover statements
			/// other than ALTER TYPE.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterFunctionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Example: an OraAlterFunction node f visited with context c leads to
			/// owner.VisitAlterFunction(f, c) and nothing else.
			/// </summary>
			protected override void Visit(OraAlterFunction node, TContext ctx)
			{
				owner.VisitAlterFunction(node, ctx);
			}

			protected override void BeforeChildren(OraAlterFunction node, TContext ctx)
			{
				owner.BeforeChildrenAlterFunction(node, ctx);
			}

			protected override void AfterChildren(OraAlterFunction node, TContext ctx)
			{
				owner.AfterChildrenAlterFunction(node, ctx);
			}

			/// <summary>
			/// Entry for OraAlterFunction; pairs with the exit call below.
			/// </summary>
			protected override void EnterNode(OraAlterFunction node, TContext ctx)
			{
				owner.EnterNodeAlterFunction(node, ctx);
			}

			protected override void ExitNode(OraAlterFunction node, TContext ctx)
			{
				owner.ExitNodeAlterFunction(node, ctx);
			}
		}

		// ===== AlterPackage =====
		private class AlterPackageDelegate : AstDelegate<OraAlterPackage, TContext>
		{
			/// <summary>
			/// Provider reference for package-alteration nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterPackageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards OraAlterPackage visits to VisitAlterPackage.
			/// </summary>
			protected override void Visit(OraAlterPackage node, TContext ctx)
			{
				owner.VisitAlterPackage(node, ctx);
			}

			/// <summary>
			/// Pre-children step for package alterations.
			/// </summary>
			protected override void BeforeChildren(OraAlterPackage node, TContext ctx)
			{
				owner.BeforeChildrenAlterPackage(node, ctx);
			}

			protected override void AfterChildren(OraAlterPackage node, TContext ctx)
			{
				owner.AfterChildrenAlterPackage(node, ctx);
			}

			protected override void EnterNode(OraAlterPackage node, TContext ctx)
			{
				owner.EnterNodeAlterPackage(node, ctx);
			}

			protected override void ExitNode(OraAlterPackage node, TContext ctx)
			{
				owner.ExitNodeAlterPackage(node, ctx);
			}
		}

		// ===== AlterTrigger =====
		private class AlterTriggerDelegate : AstDelegate<OraAlterTrigger, TContext>
		{
			/// <summary>
			/// Owner for trigger-alteration nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AlterTriggerDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAlterTrigger; the trigger node reaches VisitAlterTrigger with the same
			/// ctx the visitor passed in.
			/// </summary>
			protected override void Visit(OraAlterTrigger node, TContext ctx)
			{
				owner.VisitAlterTrigger(node, ctx);
			}

			protected override void BeforeChildren(OraAlterTrigger node, TContext ctx)
			{
				owner.BeforeChildrenAlterTrigger(node, ctx);
			}

			protected override void AfterChildren(OraAlterTrigger node, TContext ctx)
			{
				owner.AfterChildrenAlterTrigger(node, ctx);
			}

			protected override void EnterNode(OraAlterTrigger node, TContext ctx)
			{
				owner.EnterNodeAlterTrigger(node, ctx);
			}

			/// <summary>
			/// Exit for trigger alterations, the last of the five hooks for this node type.
			/// </summary>
			protected override void ExitNode(OraAlterTrigger node, TContext ctx)
			{
				owner.ExitNodeAlterTrigger(node, ctx);
			}
		}

		// ===== AbsentOrNullKeyword =====
		private class AbsentOrNullKeywordDelegate : AstDelegate<OraAbsentOrNullKeyword, TContext>
		{
			/// <summary>
			/// Owner for the absent-or-null keyword node; keyword nodes use the same five-hook
			/// shape as statement nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AbsentOrNullKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards OraAbsentOrNullKeyword visits; the keyword's value is read by the provider
			/// from the node, not by the delegate.
			/// </summary>
			protected override void Visit(OraAbsentOrNullKeyword node, TContext ctx)
			{
				owner.VisitAbsentOrNullKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAbsentOrNullKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAbsentOrNullKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAbsentOrNullKeyword node, TContext ctx)
			{
				owner.AfterChildrenAbsentOrNullKeyword(node, ctx);
			}

			/// <summary>
			/// Entry hook for the absent-or-null keyword.
			/// </summary>
			protected override void EnterNode(OraAbsentOrNullKeyword node, TContext ctx)
			{
				owner.EnterNodeAbsentOrNullKeyword(node, ctx);
			}

			protected override void ExitNode(OraAbsentOrNullKeyword node, TContext ctx)
			{
				owner.ExitNodeAbsentOrNullKeyword(node, ctx);
			}
		}

		// ===== AccessCreationModificationKeyword =====
		private class AccessCreationModificationKeywordDelegate : AstDelegate<OraAccessCreationModificationKeyword, TContext>
		{
			/// <summary>
			/// Provider reference for access creation/modification keyword nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AccessCreationModificationKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAccessCreationModificationKeyword, forwarded unchanged.
			/// </summary>
			protected override void Visit(OraAccessCreationModificationKeyword node, TContext ctx)
			{
				owner.VisitAccessCreationModificationKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAccessCreationModificationKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAccessCreationModificationKeyword(node, ctx);
			}

			/// <summary>
			/// After-children forwarding for this keyword; harmless if the node has no children,
			/// since the call is made whatever the base class decides.
			/// </summary>
			protected override void AfterChildren(OraAccessCreationModificationKeyword node, TContext ctx)
			{
				owner.AfterChildrenAccessCreationModificationKeyword(node, ctx);
			}

			protected override void EnterNode(OraAccessCreationModificationKeyword node, TContext ctx)
			{
				owner.EnterNodeAccessCreationModificationKeyword(node, ctx);
			}

			protected override void ExitNode(OraAccessCreationModificationKeyword node, TContext ctx)
			{
				owner.ExitNodeAccessCreationModificationKeyword(node, ctx);
			}
		}

		// ===== AccessDriverTypesKeyword =====
		private class AccessDriverTypesKeywordDelegate : AstDelegate<OraAccessDriverTypesKeyword, TContext>
		{
			/// <summary>
			/// Owner for access-driver-types keyword nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AccessDriverTypesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards OraAccessDriverTypesKeyword visits to VisitAccessDriverTypesKeyword.
			/// </summary>
			protected override void Visit(OraAccessDriverTypesKeyword node, TContext ctx)
			{
				owner.VisitAccessDriverTypesKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAccessDriverTypesKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAccessDriverTypesKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAccessDriverTypesKeyword node, TContext ctx)
			{
				owner.AfterChildrenAccessDriverTypesKeyword(node, ctx);
			}

			protected override void EnterNode(OraAccessDriverTypesKeyword node, TContext ctx)
			{
				owner.EnterNodeAccessDriverTypesKeyword(node, ctx);
			}

			protected override void ExitNode(OraAccessDriverTypesKeyword node, TContext ctx)
			{
				owner.ExitNodeAccessDriverTypesKeyword(node, ctx);
			}
		}

		// ===== AdvancedOrBasicKeyword =====
		private class AdvancedOrBasicKeywordDelegate : AstDelegate<OraAdvancedOrBasicKeyword, TContext>
		{
			/// <summary>
			/// Owner for advanced-or-basic keyword nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AdvancedOrBasicKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAdvancedOrBasicKeyword; which keyword the node holds is the provider's
			/// concern.
			/// </summary>
			protected override void Visit(OraAdvancedOrBasicKeyword node, TContext ctx)
			{
				owner.VisitAdvancedOrBasicKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAdvancedOrBasicKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAdvancedOrBasicKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAdvancedOrBasicKeyword node, TContext ctx)
			{
				owner.AfterChildrenAdvancedOrBasicKeyword(node, ctx);
			}

			/// <summary>
			/// Entry hook for the advanced-or-basic keyword.
			/// </summary>
			protected override void EnterNode(OraAdvancedOrBasicKeyword node, TContext ctx)
			{
				owner.EnterNodeAdvancedOrBasicKeyword(node, ctx);
			}

			protected override void ExitNode(OraAdvancedOrBasicKeyword node, TContext ctx)
			{
				owner.ExitNodeAdvancedOrBasicKeyword(node, ctx);
			}
		}

		// ===== AggregateFuncKeyword =====
		private class AggregateFuncKeywordDelegate : AstDelegate<OraAggregateFuncKeyword, TContext>
		{
			/// <summary>
			/// Provider reference for aggregate-function keyword nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AggregateFuncKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards OraAggregateFuncKeyword visits.
			/// </summary>
			protected override void Visit(OraAggregateFuncKeyword node, TContext ctx)
			{
				owner.VisitAggregateFuncKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAggregateFuncKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAggregateFuncKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAggregateFuncKeyword node, TContext ctx)
			{
				owner.AfterChildrenAggregateFuncKeyword(node, ctx);
			}

			/// <summary>
			/// Entry hook; the exit hook below completes the pair for this keyword.
			/// </summary>
			protected override void EnterNode(OraAggregateFuncKeyword node, TContext ctx)
			{
				owner.EnterNodeAggregateFuncKeyword(node, ctx);
			}

			protected override void ExitNode(OraAggregateFuncKeyword node, TContext ctx)
			{
				owner.ExitNodeAggregateFuncKeyword(node, ctx);
			}
		}

		// ===== AllCurrentKeyword =====
		private class AllCurrentKeywordDelegate : AstDelegate<OraAllCurrentKeyword, TContext>
		{
			/// <summary>
			/// Owner for all-or-current keyword nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AllCurrentKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit for OraAllCurrentKeyword, passed straight to the provider.
			/// </summary>
			protected override void Visit(OraAllCurrentKeyword node, TContext ctx)
			{
				owner.VisitAllCurrentKeyword(node, ctx);
			}

			/// <summary>
			/// Pre-children hook for this keyword node.
			/// </summary>
			protected override void BeforeChildren(OraAllCurrentKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAllCurrentKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAllCurrentKeyword node, TContext ctx)
			{
				owner.AfterChildrenAllCurrentKeyword(node, ctx);
			}

			protected override void EnterNode(OraAllCurrentKeyword node, TContext ctx)
			{
				owner.EnterNodeAllCurrentKeyword(node, ctx);
			}

			protected override void ExitNode(OraAllCurrentKeyword node, TContext ctx)
			{
				owner.ExitNodeAllCurrentKeyword(node, ctx);
			}
		}

		// ===== AllDefaultNoneKeyword =====
		private class AllDefaultNoneKeywordDelegate : AstDelegate<OraAllDefaultNoneKeyword, TContext>
		{
			/// <summary>
			/// Owner for all/default/none keyword nodes.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public AllDefaultNoneKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards OraAllDefaultNoneKeyword visits to VisitAllDefaultNoneKeyword.
			/// </summary>
			protected override void Visit(OraAllDefaultNoneKeyword node, TContext ctx)
			{
				owner.VisitAllDefaultNoneKeyword(node, ctx);
			}

			protected override void BeforeChildren(OraAllDefaultNoneKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAllDefaultNoneKeyword(node, ctx);
			}

			protected override void AfterChildren(OraAllDefaultNoneKeyword node, TContext ctx)
			{
				owner.AfterChildrenAllDefaultNoneKeyword(node, ctx);
			}

			/// <summary>
			/// Entry for this keyword; the provider's matching exit method receives the same node.
			/// </summary>
			protected override void EnterNode(OraAllDefaultNoneKeyword node, TContext ctx)
			{
				owner.EnterNodeAllDefaultNoneKeyword(node, ctx);
			}

			protected override void ExitNode(OraAllDefaultNoneKeyword node, TContext ctx)
			{
				owner.ExitNodeAllDefaultNoneKeyword(node, ctx);
			}
		}

		// ===== AllowDisallowKeyword =====
		private partial class AllowDisallowKeywordDelegate : AstDelegate<OraAllowDisallowKeyword, TContext>
		{
			/// <summary>
			/// Owner for allow/disallow keyword nodes; this is the only state the delegate holds.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Builds the delegate for OraAllowDisallowKeyword; as with the others, the request is
			/// consumed entirely by the base constructor.
			/// </summary>
			public AllowDisallowKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit is the only hook this declaration overrides for OraAllowDisallowKeyword.
			/// </summary>
			protected override void Visit(OraAllowDisallowKeyword node, TContext ctx)
			{
				// Forwards the node and context to VisitAllowDisallowKeyword; nothing is returned,
				// so results stay in the provider or ctx.
				owner.VisitAllowDisallowKeyword(node, ctx);
			}
		}
	}
}
