/*
 * Connects the visitor's per-node callbacks to the enclosing provider. Each private nested class
 * subclasses AstDelegate for one node type and overrides some or all of the Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode hooks. Each override makes one call on owner, to the
 * provider method named after that hook and the node. Node and ctx are passed on as received, and
 * these classes add no fields beyond owner. AstDelegate and the visitor decide when the hooks
 * fire. Warnings 114 and 108, which flag a member hiding an inherited one without override or new,
 * are switched off for the whole file.
 */
#pragma warning disable 114, 108
namespace Miberia.Ora.Sql.Ast {
    using System.Collections.Immutable;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {

        private partial class CreateTypeArrayOrTableDefinitionDelegate : AstDelegate<OraCreateTypeArrayOrTableDefinition, TContext> {
            /// <summary>
            /// Sends an array-or-table definition node to owner's
            /// ExitNodeCreateTypeArrayOrTableDefinition. The node keeps its static type
            /// OraCreateTypeArrayOrTableDefinition, so the call binds to the owner member that
            /// accepts that type.
            /// </summary>
            protected override void ExitNode(OraCreateTypeArrayOrTableDefinition node, TContext ctx) {
                owner.ExitNodeCreateTypeArrayOrTableDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Routes every hook for an OraCreateTypeBody node to the provider's CreateTypeBody method
        /// of the same hook name. The class holds no logic of its own, so all handling of type-body
        /// nodes is whatever those five provider methods do.
        /// </summary>
        private class CreateTypeBodyDelegate : AstDelegate<OraCreateTypeBody, TContext> {
            /// <summary>
            /// Provider that receives every forwarded call. Being readonly and assigned only in the
            /// constructor, it stays the same instance for the delegate's whole life.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes straight to AstDelegate's constructor and is not stored here. owner
            /// is stored without a check, and each hook dereferences it, so it must be non-null.
            /// </summary>
            public CreateTypeBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            /// <summary>
            /// Each hook is a single call with the arguments in the order received. Nothing runs
            /// before or after it, so any exception from the provider reaches the visitor
            /// unchanged, and return or skip behaviour is left entirely to the base class.
            /// </summary>
            protected override void Visit(OraCreateTypeBody node, TContext ctx) {
                owner.VisitCreateTypeBody(node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeBody node, TContext ctx) {
                owner.BeforeChildrenCreateTypeBody(node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeBody node, TContext ctx) {
                owner.AfterChildrenCreateTypeBody(node, ctx);
            }
            protected override void EnterNode(OraCreateTypeBody node, TContext ctx) {
                owner.EnterNodeCreateTypeBody(node, ctx);
            }
            protected override void ExitNode(OraCreateTypeBody node, TContext ctx) {
                owner.ExitNodeCreateTypeBody(node, ctx);
            }
        }

        /// <summary>
        /// Gives object-definition nodes the same five-hook routing as the type-body delegate. The
        /// node is passed as OraCreateTypeObjectDefinition with no conversion, so the provider's
        /// methods receive the dialect-specific node directly.
        /// </summary>
        private class CreateTypeObjectDefinitionDelegate : AstDelegate<OraCreateTypeObjectDefinition, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTypeObjectDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            /// <summary>
            /// ctx is handed on exactly as the visitor supplied it. This class neither reads it nor
            /// replaces it, so any state shared between hooks has to be kept by the provider.
            /// </summary>
            protected override void Visit(OraCreateTypeObjectDefinition node, TContext ctx) {
                owner.VisitCreateTypeObjectDefinition(node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeObjectDefinition node, TContext ctx) {
                owner.BeforeChildrenCreateTypeObjectDefinition(node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeObjectDefinition node, TContext ctx) {
                owner.AfterChildrenCreateTypeObjectDefinition(node, ctx);
            }
            protected override void EnterNode(OraCreateTypeObjectDefinition node, TContext ctx) {
                owner.EnterNodeCreateTypeObjectDefinition(node, ctx);
            }
            protected override void ExitNode(OraCreateTypeObjectDefinition node, TContext ctx) {
                owner.ExitNodeCreateTypeObjectDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraCreateTypeOidClause nodes to the provider's CreateTypeOidClause methods. Apart
        /// from owner it declares no field, so it carries nothing from one hook to the next for the
        /// same node.
        /// </summary>
        private class CreateTypeOidClauseDelegate : AstDelegate<OraCreateTypeOidClause, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Follows the same constructor contract as the other delegates here: request goes to
            /// the base and owner is kept unchecked.
            /// </summary>
            public CreateTypeOidClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraCreateTypeOidClause node, TContext ctx) {
                owner.VisitCreateTypeOidClause(node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeOidClause node, TContext ctx) {
                owner.BeforeChildrenCreateTypeOidClause(node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeOidClause node, TContext ctx) {
                owner.AfterChildrenCreateTypeOidClause(node, ctx);
            }
            protected override void EnterNode(OraCreateTypeOidClause node, TContext ctx) {
                owner.EnterNodeCreateTypeOidClause(node, ctx);
            }
            protected override void ExitNode(OraCreateTypeOidClause node, TContext ctx) {
                owner.ExitNodeCreateTypeOidClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes type-option nodes to the provider's CreateTypeOption methods. Every override is
        /// one call, so for a given node the provider sees its hooks in exactly the order
        /// AstDelegate invokes them.
        /// </summary>
        private class CreateTypeOptionDelegate : AstDelegate<OraCreateTypeOption, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTypeOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraCreateTypeOption node, TContext ctx) {
                owner.VisitCreateTypeOption(node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeOption node, TContext ctx) {
                owner.BeforeChildrenCreateTypeOption(node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeOption node, TContext ctx) {
                owner.AfterChildrenCreateTypeOption(node, ctx);
            }
            protected override void EnterNode(OraCreateTypeOption node, TContext ctx) {
                owner.EnterNodeCreateTypeOption(node, ctx);
            }
            protected override void ExitNode(OraCreateTypeOption node, TContext ctx) {
                owner.ExitNodeCreateTypeOption(node, ctx);
            }
        }

        /// <summary>
        /// This delegate converts its node before calling the provider, which most of its siblings
        /// do not. Every hook passes the OraCreateTypeStart node on as a SqlCreateTypeStart.
        /// </summary>
        private class CreateTypeStartDelegate : AstDelegate<OraCreateTypeStart, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTypeStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraCreateTypeStart node, TContext ctx) {
                // The explicit cast gives the argument the compile-time type SqlCreateTypeStart.
                // Overload resolution therefore selects the owner's method for that type rather
                // than one taking OraCreateTypeStart.
                owner.VisitCreateTypeStart((SqlCreateTypeStart)node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeStart node, TContext ctx) {
                owner.BeforeChildrenCreateTypeStart((SqlCreateTypeStart)node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeStart node, TContext ctx) {
                owner.AfterChildrenCreateTypeStart((SqlCreateTypeStart)node, ctx);
            }
            protected override void EnterNode(OraCreateTypeStart node, TContext ctx) {
                owner.EnterNodeCreateTypeStart((SqlCreateTypeStart)node, ctx);
            }
            protected override void ExitNode(OraCreateTypeStart node, TContext ctx) {
                // ExitNode repeats the cast like the other four hooks. Keeping it in all five
                // means the provider's CreateTypeStart methods always receive the node typed as
                // SqlCreateTypeStart. Removing it from any one hook could bind that call to a
                // different overload.
                owner.ExitNodeCreateTypeStart((SqlCreateTypeStart)node, ctx);
            }
        }

        /// <summary>
        /// Routes subtype-definition nodes to the provider's CreateTypeSubtypeDefinition methods.
        /// Unlike the start-node delegate above, it passes the node without conversion.
        /// </summary>
        private class CreateTypeSubtypeDefinitionDelegate : AstDelegate<OraCreateTypeSubtypeDefinition, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTypeSubtypeDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraCreateTypeSubtypeDefinition node, TContext ctx) {
                owner.VisitCreateTypeSubtypeDefinition(node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeSubtypeDefinition node, TContext ctx) {
                owner.BeforeChildrenCreateTypeSubtypeDefinition(node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeSubtypeDefinition node, TContext ctx) {
                owner.AfterChildrenCreateTypeSubtypeDefinition(node, ctx);
            }
            protected override void EnterNode(OraCreateTypeSubtypeDefinition node, TContext ctx) {
                owner.EnterNodeCreateTypeSubtypeDefinition(node, ctx);
            }
            protected override void ExitNode(OraCreateTypeSubtypeDefinition node, TContext ctx) {
                owner.ExitNodeCreateTypeSubtypeDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCreateTypeVarrayStart nodes. It is a different class and node type from the
        /// varying-array delegate below, and each goes to its own provider method family.
        /// </summary>
        private class CreateTypeVarrayStartDelegate : AstDelegate<OraCreateTypeVarrayStart, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTypeVarrayStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            /// <summary>
            /// Visit ends in VisitCreateTypeVarrayStart only. Nothing here forwards this node to
            /// the VaryingArrayStart methods.
            /// </summary>
            protected override void Visit(OraCreateTypeVarrayStart node, TContext ctx) {
                owner.VisitCreateTypeVarrayStart(node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeVarrayStart node, TContext ctx) {
                owner.BeforeChildrenCreateTypeVarrayStart(node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeVarrayStart node, TContext ctx) {
                owner.AfterChildrenCreateTypeVarrayStart(node, ctx);
            }
            protected override void EnterNode(OraCreateTypeVarrayStart node, TContext ctx) {
                owner.EnterNodeCreateTypeVarrayStart(node, ctx);
            }
            protected override void ExitNode(OraCreateTypeVarrayStart node, TContext ctx) {
                owner.ExitNodeCreateTypeVarrayStart(node, ctx);
            }
        }

        /// <summary>
        /// Counterpart of the varray-start delegate for OraCreateTypeVaryingArrayStart. A change
        /// made in one provider method family does not reach the other, so behaviour meant for both
        /// node types has to be added to both.
        /// </summary>
        private class CreateTypeVaryingArrayStartDelegate : AstDelegate<OraCreateTypeVaryingArrayStart, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTypeVaryingArrayStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraCreateTypeVaryingArrayStart node, TContext ctx) {
                owner.VisitCreateTypeVaryingArrayStart(node, ctx);
            }
            protected override void BeforeChildren(OraCreateTypeVaryingArrayStart node, TContext ctx) {
                owner.BeforeChildrenCreateTypeVaryingArrayStart(node, ctx);
            }
            protected override void AfterChildren(OraCreateTypeVaryingArrayStart node, TContext ctx) {
                owner.AfterChildrenCreateTypeVaryingArrayStart(node, ctx);
            }
            protected override void EnterNode(OraCreateTypeVaryingArrayStart node, TContext ctx) {
                owner.EnterNodeCreateTypeVaryingArrayStart(node, ctx);
            }
            protected override void ExitNode(OraCreateTypeVaryingArrayStart node, TContext ctx) {
                owner.ExitNodeCreateTypeVaryingArrayStart(node, ctx);
            }
        }

        /// <summary>
        /// Routes type-declaration body nodes to the provider's TypeDeclBody methods. These names
        /// drop the CreateType prefix the preceding delegates use, so searches for their handlers
        /// must use TypeDeclBody.
        /// </summary>
        private class TypeDeclBodyDelegate : AstDelegate<OraTypeDeclBody, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public TypeDeclBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraTypeDeclBody node, TContext ctx) {
                owner.VisitTypeDeclBody(node, ctx);
            }
            protected override void BeforeChildren(OraTypeDeclBody node, TContext ctx) {
                owner.BeforeChildrenTypeDeclBody(node, ctx);
            }
            protected override void AfterChildren(OraTypeDeclBody node, TContext ctx) {
                owner.AfterChildrenTypeDeclBody(node, ctx);
            }
            protected override void EnterNode(OraTypeDeclBody node, TContext ctx) {
                owner.EnterNodeTypeDeclBody(node, ctx);
            }
            protected override void ExitNode(OraTypeDeclBody node, TContext ctx) {
                owner.ExitNodeTypeDeclBody(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraTypeDeclElement nodes to the provider's TypeDeclElement methods. Each element
        /// node the visitor dispatches here gets its own run of hook calls with that node as the
        /// argument.
        /// </summary>
        private class TypeDeclElementDelegate : AstDelegate<OraTypeDeclElement, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public TypeDeclElementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraTypeDeclElement node, TContext ctx) {
                owner.VisitTypeDeclElement(node, ctx);
            }
            protected override void BeforeChildren(OraTypeDeclElement node, TContext ctx) {
                owner.BeforeChildrenTypeDeclElement(node, ctx);
            }
            protected override void AfterChildren(OraTypeDeclElement node, TContext ctx) {
                owner.AfterChildrenTypeDeclElement(node, ctx);
            }
            protected override void EnterNode(OraTypeDeclElement node, TContext ctx) {
                owner.EnterNodeTypeDeclElement(node, ctx);
            }
            protected override void ExitNode(OraTypeDeclElement node, TContext ctx) {
                owner.ExitNodeTypeDeclElement(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraAllowDisallowAnySchema nodes to the provider's AllowDisallowAnySchema methods.
        /// The any-schema and non-schema variants are separate node types, and in this code they
        /// never share a handler.
        /// </summary>
        private class AllowDisallowAnySchemaDelegate : AstDelegate<OraAllowDisallowAnySchema, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public AllowDisallowAnySchemaDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraAllowDisallowAnySchema node, TContext ctx) {
                owner.VisitAllowDisallowAnySchema(node, ctx);
            }
            protected override void BeforeChildren(OraAllowDisallowAnySchema node, TContext ctx) {
                owner.BeforeChildrenAllowDisallowAnySchema(node, ctx);
            }
            protected override void AfterChildren(OraAllowDisallowAnySchema node, TContext ctx) {
                owner.AfterChildrenAllowDisallowAnySchema(node, ctx);
            }
            protected override void EnterNode(OraAllowDisallowAnySchema node, TContext ctx) {
                owner.EnterNodeAllowDisallowAnySchema(node, ctx);
            }
            protected override void ExitNode(OraAllowDisallowAnySchema node, TContext ctx) {
                owner.ExitNodeAllowDisallowAnySchema(node, ctx);
            }
        }

        /// <summary>
        /// Non-schema counterpart of the delegate above, forwarding to the provider's
        /// AllowDisallowNonSchema methods with node and ctx untouched.
        /// </summary>
        private class AllowDisallowNonSchemaDelegate : AstDelegate<OraAllowDisallowNonSchema, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public AllowDisallowNonSchemaDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraAllowDisallowNonSchema node, TContext ctx) {
                owner.VisitAllowDisallowNonSchema(node, ctx);
            }
            protected override void BeforeChildren(OraAllowDisallowNonSchema node, TContext ctx) {
                owner.BeforeChildrenAllowDisallowNonSchema(node, ctx);
            }
            protected override void AfterChildren(OraAllowDisallowNonSchema node, TContext ctx) {
                owner.AfterChildrenAllowDisallowNonSchema(node, ctx);
            }
            protected override void EnterNode(OraAllowDisallowNonSchema node, TContext ctx) {
                owner.EnterNodeAllowDisallowNonSchema(node, ctx);
            }
            protected override void ExitNode(OraAllowDisallowNonSchema node, TContext ctx) {
                owner.ExitNodeAllowDisallowNonSchema(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraBequeath nodes to the provider's Bequeath methods. The method suffix here is
        /// the node type name minus its Ora prefix, a naming rule every delegate in this class
        /// follows. For example, OraViewOptions maps to VisitViewOptions.
        /// </summary>
        private class BequeathDelegate : AstDelegate<OraBequeath, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public BequeathDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraBequeath node, TContext ctx) {
                owner.VisitBequeath(node, ctx);
            }
            protected override void BeforeChildren(OraBequeath node, TContext ctx) {
                owner.BeforeChildrenBequeath(node, ctx);
            }
            protected override void AfterChildren(OraBequeath node, TContext ctx) {
                owner.AfterChildrenBequeath(node, ctx);
            }
            protected override void EnterNode(OraBequeath node, TContext ctx) {
                owner.EnterNodeBequeath(node, ctx);
            }
            protected override void ExitNode(OraBequeath node, TContext ctx) {
                owner.ExitNodeBequeath(node, ctx);
            }
        }

        /// <summary>
        /// Routes edition-option nodes to the provider's EditionOption methods. Whatever those five
        /// methods do is the entire handling this file gives OraEditionOption nodes.
        /// </summary>
        private class EditionOptionDelegate : AstDelegate<OraEditionOption, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public EditionOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraEditionOption node, TContext ctx) {
                owner.VisitEditionOption(node, ctx);
            }
            protected override void BeforeChildren(OraEditionOption node, TContext ctx) {
                owner.BeforeChildrenEditionOption(node, ctx);
            }
            protected override void AfterChildren(OraEditionOption node, TContext ctx) {
                owner.AfterChildrenEditionOption(node, ctx);
            }
            protected override void EnterNode(OraEditionOption node, TContext ctx) {
                owner.EnterNodeEditionOption(node, ctx);
            }
            protected override void ExitNode(OraEditionOption node, TContext ctx) {
                owner.ExitNodeEditionOption(node, ctx);
            }
        }

        /// <summary>
        /// Routes object-view clause nodes to the provider's ObjectViewClause methods. The three
        /// delegates after it handle different node types, and their provider methods are spelled
        /// ObjViewClause rather than ObjectViewClause.
        /// </summary>
        private class ObjectViewClauseDelegate : AstDelegate<OraObjectViewClause, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ObjectViewClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraObjectViewClause node, TContext ctx) {
                owner.VisitObjectViewClause(node, ctx);
            }
            protected override void BeforeChildren(OraObjectViewClause node, TContext ctx) {
                owner.BeforeChildrenObjectViewClause(node, ctx);
            }
            protected override void AfterChildren(OraObjectViewClause node, TContext ctx) {
                owner.AfterChildrenObjectViewClause(node, ctx);
            }
            protected override void EnterNode(OraObjectViewClause node, TContext ctx) {
                owner.EnterNodeObjectViewClause(node, ctx);
            }
            protected override void ExitNode(OraObjectViewClause node, TContext ctx) {
                owner.ExitNodeObjectViewClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraObjViewClauseConstraintOptions nodes to the provider's
        /// ObjViewClauseConstraintOptions methods. No conversion is applied, so the provider sees
        /// the node's own type.
        /// </summary>
        private class ObjViewClauseConstraintOptionsDelegate : AstDelegate<OraObjViewClauseConstraintOptions, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ObjViewClauseConstraintOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraObjViewClauseConstraintOptions node, TContext ctx) {
                owner.VisitObjViewClauseConstraintOptions(node, ctx);
            }
            protected override void BeforeChildren(OraObjViewClauseConstraintOptions node, TContext ctx) {
                owner.BeforeChildrenObjViewClauseConstraintOptions(node, ctx);
            }
            protected override void AfterChildren(OraObjViewClauseConstraintOptions node, TContext ctx) {
                owner.AfterChildrenObjViewClauseConstraintOptions(node, ctx);
            }
            protected override void EnterNode(OraObjViewClauseConstraintOptions node, TContext ctx) {
                owner.EnterNodeObjViewClauseConstraintOptions(node, ctx);
            }
            protected override void ExitNode(OraObjViewClauseConstraintOptions node, TContext ctx) {
                owner.ExitNodeObjViewClauseConstraintOptions(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraObjViewClauseUnder nodes to the provider's ObjViewClauseUnder methods, one
        /// call per hook.
        /// </summary>
        private class ObjViewClauseUnderDelegate : AstDelegate<OraObjViewClauseUnder, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ObjViewClauseUnderDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraObjViewClauseUnder node, TContext ctx) {
                owner.VisitObjViewClauseUnder(node, ctx);
            }
            protected override void BeforeChildren(OraObjViewClauseUnder node, TContext ctx) {
                owner.BeforeChildrenObjViewClauseUnder(node, ctx);
            }
            protected override void AfterChildren(OraObjViewClauseUnder node, TContext ctx) {
                owner.AfterChildrenObjViewClauseUnder(node, ctx);
            }
            protected override void EnterNode(OraObjViewClauseUnder node, TContext ctx) {
                owner.EnterNodeObjViewClauseUnder(node, ctx);
            }
            protected override void ExitNode(OraObjViewClauseUnder node, TContext ctx) {
                owner.ExitNodeObjViewClauseUnder(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraObjViewClauseWithObject nodes to the provider's ObjViewClauseWithObject
        /// methods. Each hook's name is mirrored exactly in the provider method it calls.
        /// </summary>
        private class ObjViewClauseWithObjectDelegate : AstDelegate<OraObjViewClauseWithObject, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ObjViewClauseWithObjectDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraObjViewClauseWithObject node, TContext ctx) {
                owner.VisitObjViewClauseWithObject(node, ctx);
            }
            protected override void BeforeChildren(OraObjViewClauseWithObject node, TContext ctx) {
                owner.BeforeChildrenObjViewClauseWithObject(node, ctx);
            }
            protected override void AfterChildren(OraObjViewClauseWithObject node, TContext ctx) {
                owner.AfterChildrenObjViewClauseWithObject(node, ctx);
            }
            protected override void EnterNode(OraObjViewClauseWithObject node, TContext ctx) {
                owner.EnterNodeObjViewClauseWithObject(node, ctx);
            }
            protected override void ExitNode(OraObjViewClauseWithObject node, TContext ctx) {
                owner.ExitNodeObjViewClauseWithObject(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraStoreAllVarrays nodes to the provider's StoreAllVarrays methods. As with the
        /// other delegates, this forwarding is the only work done for the node.
        /// </summary>
        private class StoreAllVarraysDelegate : AstDelegate<OraStoreAllVarrays, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public StoreAllVarraysDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraStoreAllVarrays node, TContext ctx) {
                owner.VisitStoreAllVarrays(node, ctx);
            }
            protected override void BeforeChildren(OraStoreAllVarrays node, TContext ctx) {
                owner.BeforeChildrenStoreAllVarrays(node, ctx);
            }
            protected override void AfterChildren(OraStoreAllVarrays node, TContext ctx) {
                owner.AfterChildrenStoreAllVarrays(node, ctx);
            }
            protected override void EnterNode(OraStoreAllVarrays node, TContext ctx) {
                owner.EnterNodeStoreAllVarrays(node, ctx);
            }
            protected override void ExitNode(OraStoreAllVarrays node, TContext ctx) {
                owner.ExitNodeStoreAllVarrays(node, ctx);
            }
        }

        /// <summary>
        /// Routes subquery restriction clause nodes to the provider's SubQueryRestrictionClause
        /// methods. The node is forwarded as OraSubQueryRestrictionClause with no cast.
        /// </summary>
        private class SubQueryRestrictionClauseDelegate : AstDelegate<OraSubQueryRestrictionClause, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public SubQueryRestrictionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraSubQueryRestrictionClause node, TContext ctx) {
                owner.VisitSubQueryRestrictionClause(node, ctx);
            }
            protected override void BeforeChildren(OraSubQueryRestrictionClause node, TContext ctx) {
                owner.BeforeChildrenSubQueryRestrictionClause(node, ctx);
            }
            protected override void AfterChildren(OraSubQueryRestrictionClause node, TContext ctx) {
                owner.AfterChildrenSubQueryRestrictionClause(node, ctx);
            }
            protected override void EnterNode(OraSubQueryRestrictionClause node, TContext ctx) {
                owner.EnterNodeSubQueryRestrictionClause(node, ctx);
            }
            protected override void ExitNode(OraSubQueryRestrictionClause node, TContext ctx) {
                owner.ExitNodeSubQueryRestrictionClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraViewAliasInlineConstraint nodes to the provider's ViewAliasInlineConstraint
        /// methods. This is a separate node type and method family from the out-of-line-or-alias
        /// delegate further down.
        /// </summary>
        private class ViewAliasInlineConstraintDelegate : AstDelegate<OraViewAliasInlineConstraint, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ViewAliasInlineConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraViewAliasInlineConstraint node, TContext ctx) {
                owner.VisitViewAliasInlineConstraint(node, ctx);
            }
            protected override void BeforeChildren(OraViewAliasInlineConstraint node, TContext ctx) {
                owner.BeforeChildrenViewAliasInlineConstraint(node, ctx);
            }
            protected override void AfterChildren(OraViewAliasInlineConstraint node, TContext ctx) {
                owner.AfterChildrenViewAliasInlineConstraint(node, ctx);
            }
            protected override void EnterNode(OraViewAliasInlineConstraint node, TContext ctx) {
                owner.EnterNodeViewAliasInlineConstraint(node, ctx);
            }
            protected override void ExitNode(OraViewAliasInlineConstraint node, TContext ctx) {
                owner.ExitNodeViewAliasInlineConstraint(node, ctx);
            }
        }

        /// <summary>
        /// Routes view constraint sequence nodes to the provider's ViewConstraintSequence methods.
        /// Those methods receive the sequence node itself, with the same ctx the visitor passed in.
        /// </summary>
        private class ViewConstraintSequenceDelegate : AstDelegate<OraViewConstraintSequence, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ViewConstraintSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraViewConstraintSequence node, TContext ctx) {
                owner.VisitViewConstraintSequence(node, ctx);
            }
            protected override void BeforeChildren(OraViewConstraintSequence node, TContext ctx) {
                owner.BeforeChildrenViewConstraintSequence(node, ctx);
            }
            protected override void AfterChildren(OraViewConstraintSequence node, TContext ctx) {
                owner.AfterChildrenViewConstraintSequence(node, ctx);
            }
            protected override void EnterNode(OraViewConstraintSequence node, TContext ctx) {
                owner.EnterNodeViewConstraintSequence(node, ctx);
            }
            protected override void ExitNode(OraViewConstraintSequence node, TContext ctx) {
                owner.ExitNodeViewConstraintSequence(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraViewEditionable nodes to the provider's ViewEditionable methods. It is kept
        /// apart from EditionOptionDelegate because the node types differ.
        /// </summary>
        private class ViewEditionableDelegate : AstDelegate<OraViewEditionable, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ViewEditionableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraViewEditionable node, TContext ctx) {
                owner.VisitViewEditionable(node, ctx);
            }
            protected override void BeforeChildren(OraViewEditionable node, TContext ctx) {
                owner.BeforeChildrenViewEditionable(node, ctx);
            }
            protected override void AfterChildren(OraViewEditionable node, TContext ctx) {
                owner.AfterChildrenViewEditionable(node, ctx);
            }
            protected override void EnterNode(OraViewEditionable node, TContext ctx) {
                owner.EnterNodeViewEditionable(node, ctx);
            }
            protected override void ExitNode(OraViewEditionable node, TContext ctx) {
                owner.ExitNodeViewEditionable(node, ctx);
            }
        }

        /// <summary>
        /// Routes view-option nodes to the provider's ViewOptions methods, passing the node and ctx
        /// along without change.
        /// </summary>
        private class ViewOptionsDelegate : AstDelegate<OraViewOptions, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ViewOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraViewOptions node, TContext ctx) {
                owner.VisitViewOptions(node, ctx);
            }
            protected override void BeforeChildren(OraViewOptions node, TContext ctx) {
                owner.BeforeChildrenViewOptions(node, ctx);
            }
            protected override void AfterChildren(OraViewOptions node, TContext ctx) {
                owner.AfterChildrenViewOptions(node, ctx);
            }
            protected override void EnterNode(OraViewOptions node, TContext ctx) {
                owner.EnterNodeViewOptions(node, ctx);
            }
            protected override void ExitNode(OraViewOptions node, TContext ctx) {
                owner.ExitNodeViewOptions(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraViewOutOfLineOrAliasInline nodes to the provider's ViewOutOfLineOrAliasInline
        /// methods. One node type, whichever form it represents, reaches this single method family.
        /// </summary>
        private class ViewOutOfLineOrAliasInlineDelegate : AstDelegate<OraViewOutOfLineOrAliasInline, TContext> {
            private readonly OraDelegateProvider<TContext> owner;

            public ViewOutOfLineOrAliasInlineDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            protected override void Visit(OraViewOutOfLineOrAliasInline node, TContext ctx) {
                owner.VisitViewOutOfLineOrAliasInline(node, ctx);
            }
            protected override void BeforeChildren(OraViewOutOfLineOrAliasInline node, TContext ctx) {
                owner.BeforeChildrenViewOutOfLineOrAliasInline(node, ctx);
            }
            protected override void AfterChildren(OraViewOutOfLineOrAliasInline node, TContext ctx) {
                owner.AfterChildrenViewOutOfLineOrAliasInline(node, ctx);
            }
            protected override void EnterNode(OraViewOutOfLineOrAliasInline node, TContext ctx) {
                owner.EnterNodeViewOutOfLineOrAliasInline(node, ctx);
            }
            protected override void ExitNode(OraViewOutOfLineOrAliasInline node, TContext ctx) {
                owner.ExitNodeViewOutOfLineOrAliasInline(node, ctx);
            }
        }

        private partial class ViewSpecificationDelegate : AstDelegate<OraViewSpecification, TContext> {
            /// <summary>
            /// Provider that receives the view-specification hook calls. It is readonly and set
            /// once by the constructor below.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// As with the other delegates, request goes to the base constructor and owner must be
            /// non-null for the hooks to work.
            /// </summary>
            public ViewSpecificationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }

            /// <summary>
            /// Like the type-start delegate, this converts the node: the cast to
            /// SqlViewSpecification makes the call bind to the owner's method for that type instead
            /// of one taking OraViewSpecification.
            /// </summary>
            protected override void Visit(OraViewSpecification node, TContext ctx) {
                owner.VisitViewSpecification((SqlViewSpecification)node, ctx);
            }
            /// <summary>
            /// BeforeChildren repeats the same cast, so both hooks shown here give the provider the
            /// node typed as SqlViewSpecification.
            /// </summary>
            protected override void BeforeChildren(OraViewSpecification node, TContext ctx) {
                owner.BeforeChildrenViewSpecification((SqlViewSpecification)node, ctx);
            }
        }
    }
}
