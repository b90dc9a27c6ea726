/*
 * Connects Oracle SQL AST node types to the visitor framework. Each nested delegate is bound to
 * one node class through AstDelegate<TNode, TContext> and keeps the provider that created it. Each
 * hook it overrides calls the provider method named after that hook and the node type without its
 * Ora prefix, passing the node and the context through unchanged. The delegates hold no state
 * except the owner reference, so any behavior and any results gathered during a walk live in the
 * provider's hook methods and in TContext. The view-specification delegate differs: it hands its
 * node to the generic SqlViewSpecification hooks. The AstDelegate base decides when each hook
 * fires.
 */
#pragma warning disable 1591 		// Disable warnings about no XML documentation 

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
        private partial class ViewSpecificationDelegate : AstDelegate<OraViewSpecification, TContext>
		{
			/// <summary>
			/// The Oracle node is passed as SqlViewSpecification, so one owner handler serves both
			/// Oracle view specifications and the generic SQL ones. Changing the handler's
			/// signature affects both paths.
			/// </summary>
			protected override void AfterChildren(OraViewSpecification node, TContext ctx)
			{
				// ctx is passed through unchanged, so whatever the shared handler records in it is
				// visible to later hooks in the same walk.
				owner.AfterChildrenViewSpecification((SqlViewSpecification)node, ctx);
			}

            /// <summary>
            /// Uses the same cast as AfterChildren, so entering an Oracle view specification runs
            /// exactly the generic SQL enter logic.
            /// </summary>
            protected override void EnterNode(OraViewSpecification node, TContext ctx)
			{
				owner.EnterNodeViewSpecification((SqlViewSpecification)node, ctx);
			}

            /// <summary>
            /// Pairs with EnterNode above; both go to the generic view-specification handlers,
            /// which keeps any bracketing work done on enter and exit consistent for Oracle nodes.
            /// </summary>
            protected override void ExitNode(OraViewSpecification node, TContext ctx)
			{
				owner.ExitNodeViewSpecification((SqlViewSpecification)node, ctx);
			}
		}
        /// <summary>
        /// Binds the visitor to OraViewXmlObjectOrConstraints nodes. Unlike the view-specification
        /// delegate, it passes the node with its Oracle type, so the owner's
        /// ViewXmlObjectOrConstraints methods get the concrete node and its members.
        /// </summary>
        private class ViewXmlObjectOrConstraintsDelegate : AstDelegate<OraViewXmlObjectOrConstraints, TContext>
		{
			/// <summary>
			/// Target of every forwarded call. It is readonly and assigned once in the constructor,
			/// so a delegate stays tied to the provider that built it for its whole life.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the AstDelegate base, which owns it. The owner is stored without
			/// a null check, so a null owner only fails, with a NullReferenceException, the first
			/// time a hook runs.
			/// </summary>
			public ViewXmlObjectOrConstraintsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            /// <summary>
            /// Returns nothing, so any result of visiting this node has to be recorded by the
            /// owner, in ctx or in its own state.
            /// </summary>
            protected override void Visit(OraViewXmlObjectOrConstraints node, TContext ctx)
			{
				owner.VisitViewXmlObjectOrConstraints(node, ctx);
			}

            /// <summary>
            /// BeforeChildren and AfterChildren go to separate owner methods, so work that brackets
            /// the child traversal, such as pushing and popping context, can be split between them.
            /// </summary>
            protected override void BeforeChildren(OraViewXmlObjectOrConstraints node, TContext ctx)
			{
				owner.BeforeChildrenViewXmlObjectOrConstraints(node, ctx);
			}

            /// <summary>
            /// Counterpart of BeforeChildrenViewXmlObjectOrConstraints. Anything that method put
            /// into ctx is still there when this runs, because the same ctx object is passed to
            /// both.
            /// </summary>
            protected override void AfterChildren(OraViewXmlObjectOrConstraints node, TContext ctx)
			{
				owner.AfterChildrenViewXmlObjectOrConstraints(node, ctx);
			}

            /// <summary>
            /// The enter hook is kept separate from Visit, so the owner can tell arriving at the
            /// node apart from processing it.
            /// </summary>
            protected override void EnterNode(OraViewXmlObjectOrConstraints node, TContext ctx)
			{
				owner.EnterNodeViewXmlObjectOrConstraints(node, ctx);
			}

            /// <summary>
            /// Last forwarded hook of this delegate. Like the others, it passes node and ctx as
            /// received and adds no logic of its own.
            /// </summary>
            protected override void ExitNode(OraViewXmlObjectOrConstraints node, TContext ctx)
			{
				owner.ExitNodeViewXmlObjectOrConstraints(node, ctx);
			}
		}
        /// <summary>
        /// Same forwarding pattern for OraViewXmlType nodes. Each override calls the owner method
        /// made of the hook name plus ViewXmlType.
        /// </summary>
        private class ViewXmlTypeDelegate : AstDelegate<OraViewXmlType, TContext>
		{
			/// <summary>
			/// Owner reference, set once by the constructor, as in every delegate here.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public ViewXmlTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            /// <summary>
            /// No check or filtering happens before the call, so VisitViewXmlType on the owner
            /// alone decides what visiting this node does.
            /// </summary>
            protected override void Visit(OraViewXmlType node, TContext ctx)
			{
				owner.VisitViewXmlType(node, ctx);
			}

            protected override void BeforeChildren(OraViewXmlType node, TContext ctx)
			{
				owner.BeforeChildrenViewXmlType(node, ctx);
			}

            protected override void AfterChildren(OraViewXmlType node, TContext ctx)
			{
				owner.AfterChildrenViewXmlType(node, ctx);
			}

            protected override void EnterNode(OraViewXmlType node, TContext ctx)
			{
				owner.EnterNodeViewXmlType(node, ctx);
			}

            protected override void ExitNode(OraViewXmlType node, TContext ctx)
			{
				owner.ExitNodeViewXmlType(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraXMLIndexClause nodes. The owner methods keep the upper-case
        /// XML spelling of the node name, so VisitXMLIndexClause and not VisitXmlIndexClause must
        /// exist on the provider.
        /// </summary>
        private class XMLIndexClauseDelegate : AstDelegate<OraXMLIndexClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Built the same way as the other delegates: the request goes to the base and the
			/// provider is kept as owner.
			/// </summary>
			public XMLIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraXMLIndexClause node, TContext ctx)
			{
				owner.VisitXMLIndexClause(node, ctx);
			}

            protected override void BeforeChildren(OraXMLIndexClause node, TContext ctx)
			{
				owner.BeforeChildrenXMLIndexClause(node, ctx);
			}

            protected override void AfterChildren(OraXMLIndexClause node, TContext ctx)
			{
				owner.AfterChildrenXMLIndexClause(node, ctx);
			}

            protected override void EnterNode(OraXMLIndexClause node, TContext ctx)
			{
				owner.EnterNodeXMLIndexClause(node, ctx);
			}

            protected override void ExitNode(OraXMLIndexClause node, TContext ctx)
			{
				owner.ExitNodeXMLIndexClause(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraXmlSchema nodes. The suffix here is XmlSchema in mixed case,
        /// while the next delegate uses XMLSchemaSpec. Each suffix has to match the node type's own
        /// casing exactly.
        /// </summary>
        private class XmlSchemaDelegate : AstDelegate<OraXmlSchema, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public XmlSchemaDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            /// <summary>
            /// Passes the OraXmlSchema node with its own type, so the owner's handler needs no cast
            /// to read it.
            /// </summary>
            protected override void Visit(OraXmlSchema node, TContext ctx)
			{
				owner.VisitXmlSchema(node, ctx);
			}

            protected override void BeforeChildren(OraXmlSchema node, TContext ctx)
			{
				owner.BeforeChildrenXmlSchema(node, ctx);
			}

            protected override void AfterChildren(OraXmlSchema node, TContext ctx)
			{
				owner.AfterChildrenXmlSchema(node, ctx);
			}

            protected override void EnterNode(OraXmlSchema node, TContext ctx)
			{
				owner.EnterNodeXmlSchema(node, ctx);
			}

            protected override void ExitNode(OraXmlSchema node, TContext ctx)
			{
				owner.ExitNodeXmlSchema(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraXMLSchemaSpec nodes to the owner's XMLSchemaSpec methods. This
        /// node type is separate from OraXmlSchema, and each has its own set of owner hooks.
        /// </summary>
        private class XMLSchemaSpecDelegate : AstDelegate<OraXMLSchemaSpec, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public XMLSchemaSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            /// <summary>
            /// Like the other Visit overrides, this one is only a call. Adding logic here would run
            /// for this node type alone, before or after the owner's handler depending on where it
            /// is placed.
            /// </summary>
            protected override void Visit(OraXMLSchemaSpec node, TContext ctx)
			{
				owner.VisitXMLSchemaSpec(node, ctx);
			}

            protected override void BeforeChildren(OraXMLSchemaSpec node, TContext ctx)
			{
				owner.BeforeChildrenXMLSchemaSpec(node, ctx);
			}

            protected override void AfterChildren(OraXMLSchemaSpec node, TContext ctx)
			{
				owner.AfterChildrenXMLSchemaSpec(node, ctx);
			}

            protected override void EnterNode(OraXMLSchemaSpec node, TContext ctx)
			{
				owner.EnterNodeXMLSchemaSpec(node, ctx);
			}

            protected override void ExitNode(OraXMLSchemaSpec node, TContext ctx)
			{
				owner.ExitNodeXMLSchemaSpec(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraXMLSchemaSpecElementItem nodes. The owner method suffix is the
        /// full node name without Ora, for example VisitXMLSchemaSpecElementItem.
        /// </summary>
        private class XMLSchemaSpecElementItemDelegate : AstDelegate<OraXMLSchemaSpecElementItem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public XMLSchemaSpecElementItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraXMLSchemaSpecElementItem node, TContext ctx)
			{
				owner.VisitXMLSchemaSpecElementItem(node, ctx);
			}

            protected override void BeforeChildren(OraXMLSchemaSpecElementItem node, TContext ctx)
			{
				owner.BeforeChildrenXMLSchemaSpecElementItem(node, ctx);
			}

            protected override void AfterChildren(OraXMLSchemaSpecElementItem node, TContext ctx)
			{
				owner.AfterChildrenXMLSchemaSpecElementItem(node, ctx);
			}

            protected override void EnterNode(OraXMLSchemaSpecElementItem node, TContext ctx)
			{
				owner.EnterNodeXMLSchemaSpecElementItem(node, ctx);
			}

            protected override void ExitNode(OraXMLSchemaSpecElementItem node, TContext ctx)
			{
				owner.ExitNodeXMLSchemaSpecElementItem(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraXMLSchemaSpecId nodes to the owner's XMLSchemaSpecId methods,
        /// following the same five-hook pattern.
        /// </summary>
        private class XMLSchemaSpecIdDelegate : AstDelegate<OraXMLSchemaSpecId, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public XMLSchemaSpecIdDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraXMLSchemaSpecId node, TContext ctx)
			{
				owner.VisitXMLSchemaSpecId(node, ctx);
			}

            protected override void BeforeChildren(OraXMLSchemaSpecId node, TContext ctx)
			{
				owner.BeforeChildrenXMLSchemaSpecId(node, ctx);
			}

            protected override void AfterChildren(OraXMLSchemaSpecId node, TContext ctx)
			{
				owner.AfterChildrenXMLSchemaSpecId(node, ctx);
			}

            protected override void EnterNode(OraXMLSchemaSpecId node, TContext ctx)
			{
				owner.EnterNodeXMLSchemaSpecId(node, ctx);
			}

            protected override void ExitNode(OraXMLSchemaSpecId node, TContext ctx)
			{
				owner.ExitNodeXMLSchemaSpecId(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraXmlSchemaURLNumeralElement nodes. The suffix keeps the mixed
        /// casing of the type name, so the owner method is VisitXmlSchemaURLNumeralElement.
        /// </summary>
        private class XmlSchemaURLNumeralElementDelegate : AstDelegate<OraXmlSchemaURLNumeralElement, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public XmlSchemaURLNumeralElementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraXmlSchemaURLNumeralElement node, TContext ctx)
			{
				owner.VisitXmlSchemaURLNumeralElement(node, ctx);
			}

            protected override void BeforeChildren(OraXmlSchemaURLNumeralElement node, TContext ctx)
			{
				owner.BeforeChildrenXmlSchemaURLNumeralElement(node, ctx);
			}

            protected override void AfterChildren(OraXmlSchemaURLNumeralElement node, TContext ctx)
			{
				owner.AfterChildrenXmlSchemaURLNumeralElement(node, ctx);
			}

            protected override void EnterNode(OraXmlSchemaURLNumeralElement node, TContext ctx)
			{
				owner.EnterNodeXmlSchemaURLNumeralElement(node, ctx);
			}

            protected override void ExitNode(OraXmlSchemaURLNumeralElement node, TContext ctx)
			{
				owner.ExitNodeXmlSchemaURLNumeralElement(node, ctx);
			}
		}
        /// <summary>
        /// The delegates from here on cover grant node types. Each forwards Visit, BeforeChildren,
        /// AfterChildren, EnterNode and ExitNode to the owner methods whose suffix is the type name
        /// without Ora, here AdministerDatabaseTriggerGrant.
        /// </summary>
        private class AdministerDatabaseTriggerGrantDelegate : AstDelegate<OraAdministerDatabaseTriggerGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AdministerDatabaseTriggerGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            /// <summary>
            /// Same pattern as the other Visit overrides: the owner's
            /// VisitAdministerDatabaseTriggerGrant receives the typed node and the shared ctx.
            /// </summary>
            protected override void Visit(OraAdministerDatabaseTriggerGrant node, TContext ctx)
			{
				owner.VisitAdministerDatabaseTriggerGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAdministerDatabaseTriggerGrant node, TContext ctx)
			{
				owner.BeforeChildrenAdministerDatabaseTriggerGrant(node, ctx);
			}

            protected override void AfterChildren(OraAdministerDatabaseTriggerGrant node, TContext ctx)
			{
				owner.AfterChildrenAdministerDatabaseTriggerGrant(node, ctx);
			}

            protected override void EnterNode(OraAdministerDatabaseTriggerGrant node, TContext ctx)
			{
				owner.EnterNodeAdministerDatabaseTriggerGrant(node, ctx);
			}

            protected override void ExitNode(OraAdministerDatabaseTriggerGrant node, TContext ctx)
			{
				owner.ExitNodeAdministerDatabaseTriggerGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAdministerKeyManagementGrant nodes to the owner's
        /// AdministerKeyManagementGrant methods.
        /// </summary>
        private class AdministerKeyManagementGrantDelegate : AstDelegate<OraAdministerKeyManagementGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AdministerKeyManagementGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAdministerKeyManagementGrant node, TContext ctx)
			{
				owner.VisitAdministerKeyManagementGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAdministerKeyManagementGrant node, TContext ctx)
			{
				owner.BeforeChildrenAdministerKeyManagementGrant(node, ctx);
			}

            protected override void AfterChildren(OraAdministerKeyManagementGrant node, TContext ctx)
			{
				owner.AfterChildrenAdministerKeyManagementGrant(node, ctx);
			}

            protected override void EnterNode(OraAdministerKeyManagementGrant node, TContext ctx)
			{
				owner.EnterNodeAdministerKeyManagementGrant(node, ctx);
			}

            protected override void ExitNode(OraAdministerKeyManagementGrant node, TContext ctx)
			{
				owner.ExitNodeAdministerKeyManagementGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAdministerSqlManagementObjectGrant nodes to the owner's
        /// AdministerSqlManagementObjectGrant methods.
        /// </summary>
        private class AdministerSqlManagementObjectGrantDelegate : AstDelegate<OraAdministerSqlManagementObjectGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AdministerSqlManagementObjectGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAdministerSqlManagementObjectGrant node, TContext ctx)
			{
				owner.VisitAdministerSqlManagementObjectGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAdministerSqlManagementObjectGrant node, TContext ctx)
			{
				owner.BeforeChildrenAdministerSqlManagementObjectGrant(node, ctx);
			}

            protected override void AfterChildren(OraAdministerSqlManagementObjectGrant node, TContext ctx)
			{
				owner.AfterChildrenAdministerSqlManagementObjectGrant(node, ctx);
			}

            protected override void EnterNode(OraAdministerSqlManagementObjectGrant node, TContext ctx)
			{
				owner.EnterNodeAdministerSqlManagementObjectGrant(node, ctx);
			}

            protected override void ExitNode(OraAdministerSqlManagementObjectGrant node, TContext ctx)
			{
				owner.ExitNodeAdministerSqlManagementObjectGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAdministerSqlTuningSetGrant nodes to the owner's
        /// AdministerSqlTuningSetGrant methods.
        /// </summary>
        private class AdministerSqlTuningSetGrantDelegate : AstDelegate<OraAdministerSqlTuningSetGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AdministerSqlTuningSetGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAdministerSqlTuningSetGrant node, TContext ctx)
			{
				owner.VisitAdministerSqlTuningSetGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAdministerSqlTuningSetGrant node, TContext ctx)
			{
				owner.BeforeChildrenAdministerSqlTuningSetGrant(node, ctx);
			}

            protected override void AfterChildren(OraAdministerSqlTuningSetGrant node, TContext ctx)
			{
				owner.AfterChildrenAdministerSqlTuningSetGrant(node, ctx);
			}

            protected override void EnterNode(OraAdministerSqlTuningSetGrant node, TContext ctx)
			{
				owner.EnterNodeAdministerSqlTuningSetGrant(node, ctx);
			}

            protected override void ExitNode(OraAdministerSqlTuningSetGrant node, TContext ctx)
			{
				owner.ExitNodeAdministerSqlTuningSetGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAnalyticViewGrant nodes to the owner's
        /// AlterAnalyticViewGrant methods.
        /// </summary>
        private class AlterAnalyticViewGrantDelegate : AstDelegate<OraAlterAnalyticViewGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAnalyticViewGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAnalyticViewGrant node, TContext ctx)
			{
				owner.VisitAlterAnalyticViewGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAnalyticViewGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAnalyticViewGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAnalyticViewGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAnalyticViewGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAnalyticViewGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAnalyticViewGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAnalyticViewGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAnalyticViewGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAnyIndexGrant nodes. Renaming the node type also means
        /// renaming the five owner methods this delegate calls.
        /// </summary>
        private class AlterAnyIndexGrantDelegate : AstDelegate<OraAlterAnyIndexGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAnyIndexGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAnyIndexGrant node, TContext ctx)
			{
				owner.VisitAlterAnyIndexGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAnyIndexGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAnyIndexGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAnyIndexGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAnyIndexGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAnyIndexGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAnyIndexGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAnyIndexGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAnyIndexGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAnyProcedureGrant nodes to the owner's
        /// AlterAnyProcedureGrant methods.
        /// </summary>
        private class AlterAnyProcedureGrantDelegate : AstDelegate<OraAlterAnyProcedureGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAnyProcedureGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAnyProcedureGrant node, TContext ctx)
			{
				owner.VisitAlterAnyProcedureGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAnyProcedureGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAnyProcedureGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAnyProcedureGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAnyProcedureGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAnyProcedureGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAnyProcedureGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAnyProcedureGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAnyProcedureGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAnyRoleGrant nodes to the owner's AlterAnyRoleGrant
        /// methods.
        /// </summary>
        private class AlterAnyRoleGrantDelegate : AstDelegate<OraAlterAnyRoleGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAnyRoleGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAnyRoleGrant node, TContext ctx)
			{
				owner.VisitAlterAnyRoleGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAnyRoleGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAnyRoleGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAnyRoleGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAnyRoleGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAnyRoleGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAnyRoleGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAnyRoleGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAnyRoleGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAnyTableGrant nodes to the owner's AlterAnyTableGrant
        /// methods.
        /// </summary>
        private class AlterAnyTableGrantDelegate : AstDelegate<OraAlterAnyTableGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAnyTableGrant node, TContext ctx)
			{
				owner.VisitAlterAnyTableGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAnyTableGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAnyTableGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAnyTableGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAnyTableGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAnyTableGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAnyTableGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAnyTableGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAnyTableGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAnyTriggerGrant nodes to the owner's AlterAnyTriggerGrant
        /// methods.
        /// </summary>
        private class AlterAnyTriggerGrantDelegate : AstDelegate<OraAlterAnyTriggerGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAnyTriggerGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAnyTriggerGrant node, TContext ctx)
			{
				owner.VisitAlterAnyTriggerGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAnyTriggerGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAnyTriggerGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAnyTriggerGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAnyTriggerGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAnyTriggerGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAnyTriggerGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAnyTriggerGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAnyTriggerGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAnyTypeGrant nodes to the owner's AlterAnyTypeGrant
        /// methods.
        /// </summary>
        private class AlterAnyTypeGrantDelegate : AstDelegate<OraAlterAnyTypeGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAnyTypeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAnyTypeGrant node, TContext ctx)
			{
				owner.VisitAlterAnyTypeGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAnyTypeGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAnyTypeGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAnyTypeGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAnyTypeGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAnyTypeGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAnyTypeGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAnyTypeGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAnyTypeGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterAttributeDimensionGrant nodes. This type is separate from
        /// OraAlterDimensionGrant further down, and each has its own delegate and its own owner
        /// hooks.
        /// </summary>
        private class AlterAttributeDimensionGrantDelegate : AstDelegate<OraAlterAttributeDimensionGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterAttributeDimensionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterAttributeDimensionGrant node, TContext ctx)
			{
				owner.VisitAlterAttributeDimensionGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterAttributeDimensionGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterAttributeDimensionGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterAttributeDimensionGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterAttributeDimensionGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterAttributeDimensionGrant node, TContext ctx)
			{
				owner.EnterNodeAlterAttributeDimensionGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterAttributeDimensionGrant node, TContext ctx)
			{
				owner.ExitNodeAlterAttributeDimensionGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterClusterGrant nodes to the owner's AlterClusterGrant
        /// methods.
        /// </summary>
        private class AlterClusterGrantDelegate : AstDelegate<OraAlterClusterGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterClusterGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterClusterGrant node, TContext ctx)
			{
				owner.VisitAlterClusterGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterClusterGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterClusterGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterClusterGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterClusterGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterClusterGrant node, TContext ctx)
			{
				owner.EnterNodeAlterClusterGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterClusterGrant node, TContext ctx)
			{
				owner.ExitNodeAlterClusterGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterCubeGrant nodes to the owner's AlterCubeGrant methods.
        /// </summary>
        private class AlterCubeGrantDelegate : AstDelegate<OraAlterCubeGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterCubeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterCubeGrant node, TContext ctx)
			{
				owner.VisitAlterCubeGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterCubeGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterCubeGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterCubeGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterCubeGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterCubeGrant node, TContext ctx)
			{
				owner.EnterNodeAlterCubeGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterCubeGrant node, TContext ctx)
			{
				owner.ExitNodeAlterCubeGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterDatabaseGrant nodes. This type is separate from
        /// OraAlterDatabaseLinkGrant below, and each has its own owner hooks.
        /// </summary>
        private class AlterDatabaseGrantDelegate : AstDelegate<OraAlterDatabaseGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request reaches the base unchanged, as in every delegate here, so this delegate
			/// adds no options of its own to the visit.
			/// </summary>
			public AlterDatabaseGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            protected override void Visit(OraAlterDatabaseGrant node, TContext ctx)
			{
				owner.VisitAlterDatabaseGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterDatabaseGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterDatabaseGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterDatabaseGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterDatabaseGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterDatabaseGrant node, TContext ctx)
			{
				owner.EnterNodeAlterDatabaseGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterDatabaseGrant node, TContext ctx)
			{
				owner.ExitNodeAlterDatabaseGrant(node, ctx);
			}
		}
        /// <summary>
        /// Forwards the hooks for OraAlterDatabaseLinkGrant nodes to the owner's
        /// AlterDatabaseLinkGrant methods.
        /// </summary>
        private class AlterDatabaseLinkGrantDelegate : AstDelegate<OraAlterDatabaseLinkGrant, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public AlterDatabaseLinkGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            /// <summary>
            /// Passes the typed node and the shared ctx to VisitAlterDatabaseLinkGrant and does
            /// nothing else.
            /// </summary>
            protected override void Visit(OraAlterDatabaseLinkGrant node, TContext ctx)
			{
				owner.VisitAlterDatabaseLinkGrant(node, ctx);
			}

            protected override void BeforeChildren(OraAlterDatabaseLinkGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterDatabaseLinkGrant(node, ctx);
			}

            protected override void AfterChildren(OraAlterDatabaseLinkGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterDatabaseLinkGrant(node, ctx);
			}

            protected override void EnterNode(OraAlterDatabaseLinkGrant node, TContext ctx)
			{
				owner.EnterNodeAlterDatabaseLinkGrant(node, ctx);
			}

            protected override void ExitNode(OraAlterDatabaseLinkGrant node, TContext ctx)
			{
				owner.ExitNodeAlterDatabaseLinkGrant(node, ctx);
			}
		}
        private partial class AlterDimensionGrantDelegate : AstDelegate<OraAlterDimensionGrant, TContext>
		{
			/// <summary>
			/// Owner of the AlterDimensionGrant hooks. It is readonly and set only in the
			/// constructor below, as in the other delegates.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Takes the provider and the visitor request like every other delegate. A null owner
			/// is not rejected here and would fail on the first forwarded hook.
			/// </summary>
			public AlterDimensionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
				this.owner = owner;
            }

            /// <summary>
            /// Forwards visiting of OraAlterDimensionGrant nodes to the owner's
            /// VisitAlterDimensionGrant, passing the node with its Oracle type.
            /// </summary>
            protected override void Visit(OraAlterDimensionGrant node, TContext ctx)
			{
				owner.VisitAlterDimensionGrant(node, ctx);
			}

            /// <summary>
            /// Forwards to BeforeChildrenAlterDimensionGrant. Context the owner prepares there
            /// stays in ctx for the child nodes, because the same object is passed on.
            /// </summary>
            protected override void BeforeChildren(OraAlterDimensionGrant node, TContext ctx)
			{
				owner.BeforeChildrenAlterDimensionGrant(node, ctx);
			}

            /// <summary>
            /// Forwards to AfterChildrenAlterDimensionGrant, the counterpart of the BeforeChildren
            /// call, so the owner can finish or undo what it set up before the children.
            /// </summary>
            protected override void AfterChildren(OraAlterDimensionGrant node, TContext ctx)
			{
				owner.AfterChildrenAlterDimensionGrant(node, ctx);
			}
		}
	}
}
