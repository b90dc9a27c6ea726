/*
 * Defines, inside the abstract generic RSDelegateProvider, one private AstDelegate subclass per RS
 * AST node type, from RSObjectPrivilegeKeyword down to RSMaxBatchRowsClause. Each adapter is built
 * from a VisitorRequest, which goes to the AstDelegate base, and the provider it should call back
 * into. Every hook it overrides makes one call: it forwards the node and the unchanged context to
 * the provider method named by the hook plus the node type without its RS prefix. The adapters
 * keep no state besides that provider reference, so per-traversal data has to travel in TContext
 * or live on the provider. When each hook fires, and in what order, is decided by AstDelegate and
 * the visitor, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        /// <summary>
        /// Adapter that hands RSObjectPrivilegeKeyword nodes to the provider. The AstDelegate base
        /// is closed over that node type, so each override receives the node already typed and
        /// needs no cast before forwarding it.
        /// </summary>
        private class ObjectPrivilegeKeywordDelegate : AstDelegate<RSObjectPrivilegeKeyword, TContext>
        {
            /// <summary>
            /// Provider this adapter calls back into. Because RSDelegateProvider is abstract, at
            /// run time this is always an instance of some concrete subclass, and that instance's
            /// methods are what the hooks reach. It is readonly, so the binding is fixed for the
            /// adapter's lifetime.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the AstDelegate base, which is where it is kept or
            /// used; this constructor body only stores owner. Nothing checks owner for null, so a
            /// null value would not fail here but only when a hook first runs, as a
            /// NullReferenceException.
            /// </summary>
            public ObjectPrivilegeKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwarding keeps the per-node logic on the provider rather than in this adapter. As
            /// a nested class, the adapter can call the owner's members whatever their declared
            /// access.
            /// </summary>
            protected override void Visit(RSObjectPrivilegeKeyword node, TContext ctx)
            {
                owner.VisitObjectPrivilegeKeyword(node, ctx);
            }

            /// <summary>
            /// When this hook and the other four run is set by AstDelegate; the adapter adds no
            /// ordering, filtering or state of its own and relays each call as it arrives.
            /// </summary>
            protected override void BeforeChildren(RSObjectPrivilegeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenObjectPrivilegeKeyword(node, ctx);
            }

            protected override void AfterChildren(RSObjectPrivilegeKeyword node, TContext ctx)
            {
                owner.AfterChildrenObjectPrivilegeKeyword(node, ctx);
            }

            /// <summary>
            /// ctx is passed on as received. If TContext is a reference type, whatever the provider
            /// records in it is what later hooks see; a value-type context would instead be copied
            /// on each call, and changes made inside one provider method would not carry over.
            /// </summary>
            protected override void EnterNode(RSObjectPrivilegeKeyword node, TContext ctx)
            {
                owner.EnterNodeObjectPrivilegeKeyword(node, ctx);
            }

            protected override void ExitNode(RSObjectPrivilegeKeyword node, TContext ctx)
            {
                owner.ExitNodeObjectPrivilegeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSOnOffOrTrueFalseKeyword nodes. For example, a visit of such a node becomes
        /// owner.VisitOnOffOrTrueFalseKeyword(node, ctx) with neither argument altered, and the
        /// other four hooks map by name in the same way.
        /// </summary>
        private class OnOffOrTrueFalseKeywordDelegate : AstDelegate<RSOnOffOrTrueFalseKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// Built like every adapter in this file: the request goes to the base and owner is
            /// stored once, tying the adapter to a single provider instance.
            /// </summary>
            public OnOffOrTrueFalseKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Only one call per hook, with no work before or after it, so the provider method
            /// alone determines what visiting this keyword does.
            /// </summary>
            protected override void Visit(RSOnOffOrTrueFalseKeyword node, TContext ctx)
            {
                owner.VisitOnOffOrTrueFalseKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSOnOffOrTrueFalseKeyword node, TContext ctx)
            {
                owner.BeforeChildrenOnOffOrTrueFalseKeyword(node, ctx);
            }

            protected override void AfterChildren(RSOnOffOrTrueFalseKeyword node, TContext ctx)
            {
                owner.AfterChildrenOnOffOrTrueFalseKeyword(node, ctx);
            }

            protected override void EnterNode(RSOnOffOrTrueFalseKeyword node, TContext ctx)
            {
                owner.EnterNodeOnOffOrTrueFalseKeyword(node, ctx);
            }

            protected override void ExitNode(RSOnOffOrTrueFalseKeyword node, TContext ctx)
            {
                owner.ExitNodeOnOffOrTrueFalseKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSOperator nodes. The target name is the hook name followed by the node type
        /// minus its RS prefix, so ExitNode on an RSOperator calls owner.ExitNodeOperator(node,
        /// ctx).
        /// </summary>
        private class OperatorDelegate : AstDelegate<RSOperator, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public OperatorDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSOperator node, TContext ctx)
            {
                owner.VisitOperator(node, ctx);
            }

            protected override void BeforeChildren(RSOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node, ctx);
            }

            protected override void AfterChildren(RSOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node, ctx);
            }

            protected override void EnterNode(RSOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node, ctx);
            }

            protected override void ExitNode(RSOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSPunctuator nodes; for example, BeforeChildren on a punctuator calls
        /// owner.BeforeChildrenPunctuator(node, ctx).
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<RSPunctuator, TContext>
        {
            /// <summary>
            /// Bound at construction and never reassigned; every hook of this adapter dispatches
            /// through this one reference.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;
            public PunctuatorDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(RSPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(RSPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(RSPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(RSPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSRestrictedOrUnrestrictedKeyword nodes. No hook inspects the node or catches
        /// anything, so whatever the provider method does, including throwing, passes straight back
        /// to whoever invoked the hook.
        /// </summary>
        private class RestrictedOrUnrestrictedKeywordDelegate : AstDelegate<RSRestrictedOrUnrestrictedKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public RestrictedOrUnrestrictedKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
            {
                owner.VisitRestrictedOrUnrestrictedKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRestrictedOrUnrestrictedKeyword(node, ctx);
            }

            protected override void AfterChildren(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
            {
                owner.AfterChildrenRestrictedOrUnrestrictedKeyword(node, ctx);
            }

            protected override void EnterNode(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
            {
                owner.EnterNodeRestrictedOrUnrestrictedKeyword(node, ctx);
            }

            protected override void ExitNode(RSRestrictedOrUnrestrictedKeyword node, TContext ctx)
            {
                owner.ExitNodeRestrictedOrUnrestrictedKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSSensitiveOrInsensitiveKeyword nodes. The node is forwarded without any null
        /// check, so how a null node is handled depends on the base class and the provider method.
        /// </summary>
        private class SensitiveOrInsensitiveKeywordDelegate : AstDelegate<RSSensitiveOrInsensitiveKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public SensitiveOrInsensitiveKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
            {
                owner.VisitSensitiveOrInsensitiveKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSensitiveOrInsensitiveKeyword(node, ctx);
            }

            protected override void AfterChildren(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
            {
                owner.AfterChildrenSensitiveOrInsensitiveKeyword(node, ctx);
            }

            protected override void EnterNode(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
            {
                owner.EnterNodeSensitiveOrInsensitiveKeyword(node, ctx);
            }

            protected override void ExitNode(RSSensitiveOrInsensitiveKeyword node, TContext ctx)
            {
                owner.ExitNodeSensitiveOrInsensitiveKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSSerializableOrSnapshotKeyword nodes; AfterChildren on one becomes
        /// owner.AfterChildrenSerializableOrSnapshotKeyword(node, ctx).
        /// </summary>
        private class SerializableOrSnapshotKeywordDelegate : AstDelegate<RSSerializableOrSnapshotKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public SerializableOrSnapshotKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each hook calls exactly one owner method and nothing else. To change how this node
            /// type is handled, change the provider method, not this override.
            /// </summary>
            protected override void Visit(RSSerializableOrSnapshotKeyword node, TContext ctx)
            {
                owner.VisitSerializableOrSnapshotKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSSerializableOrSnapshotKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSerializableOrSnapshotKeyword(node, ctx);
            }

            protected override void AfterChildren(RSSerializableOrSnapshotKeyword node, TContext ctx)
            {
                owner.AfterChildrenSerializableOrSnapshotKeyword(node, ctx);
            }

            protected override void EnterNode(RSSerializableOrSnapshotKeyword node, TContext ctx)
            {
                owner.EnterNodeSerializableOrSnapshotKeyword(node, ctx);
            }

            protected override void ExitNode(RSSerializableOrSnapshotKeyword node, TContext ctx)
            {
                owner.ExitNodeSerializableOrSnapshotKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSTableOrSchemaKeyword nodes. Its five overrides call five provider methods by
        /// fixed name, so renaming any of those methods requires the matching call here to change
        /// with it.
        /// </summary>
        private class TableOrSchemaKeywordDelegate : AstDelegate<RSTableOrSchemaKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public TableOrSchemaKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSTableOrSchemaKeyword node, TContext ctx)
            {
                owner.VisitTableOrSchemaKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSTableOrSchemaKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTableOrSchemaKeyword(node, ctx);
            }

            protected override void AfterChildren(RSTableOrSchemaKeyword node, TContext ctx)
            {
                owner.AfterChildrenTableOrSchemaKeyword(node, ctx);
            }

            protected override void EnterNode(RSTableOrSchemaKeyword node, TContext ctx)
            {
                owner.EnterNodeTableOrSchemaKeyword(node, ctx);
            }

            protected override void ExitNode(RSTableOrSchemaKeyword node, TContext ctx)
            {
                owner.ExitNodeTableOrSchemaKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSTableOrTablesKeyword nodes. This is a separate node type from
        /// RSTableOrSchemaKeyword above, with its own adapter and its own set of provider methods,
        /// so the two are not routed through the same hooks.
        /// </summary>
        private class TableOrTablesKeywordDelegate : AstDelegate<RSTableOrTablesKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public TableOrTablesKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSTableOrTablesKeyword node, TContext ctx)
            {
                owner.VisitTableOrTablesKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSTableOrTablesKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTableOrTablesKeyword(node, ctx);
            }

            protected override void AfterChildren(RSTableOrTablesKeyword node, TContext ctx)
            {
                owner.AfterChildrenTableOrTablesKeyword(node, ctx);
            }

            protected override void EnterNode(RSTableOrTablesKeyword node, TContext ctx)
            {
                owner.EnterNodeTableOrTablesKeyword(node, ctx);
            }

            protected override void ExitNode(RSTableOrTablesKeyword node, TContext ctx)
            {
                owner.ExitNodeTableOrTablesKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSTypeAliasKeyword nodes; EnterNode on one calls owner.EnterNodeTypeAliasKeyword
        /// with the same node and ctx.
        /// </summary>
        private class TypeAliasKeywordDelegate : AstDelegate<RSTypeAliasKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public TypeAliasKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSTypeAliasKeyword node, TContext ctx)
            {
                owner.VisitTypeAliasKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSTypeAliasKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void AfterChildren(RSTypeAliasKeyword node, TContext ctx)
            {
                owner.AfterChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void EnterNode(RSTypeAliasKeyword node, TContext ctx)
            {
                owner.EnterNodeTypeAliasKeyword(node, ctx);
            }

            protected override void ExitNode(RSTypeAliasKeyword node, TContext ctx)
            {
                owner.ExitNodeTypeAliasKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSUnloadOptionKeyword nodes. Whoever constructs this adapter decides, through the
        /// owner argument, which provider instance its hooks call back into.
        /// </summary>
        private class UnloadOptionKeywordDelegate : AstDelegate<RSUnloadOptionKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public UnloadOptionKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSUnloadOptionKeyword node, TContext ctx)
            {
                owner.VisitUnloadOptionKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSUnloadOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenUnloadOptionKeyword(node, ctx);
            }

            protected override void AfterChildren(RSUnloadOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenUnloadOptionKeyword(node, ctx);
            }

            protected override void EnterNode(RSUnloadOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeUnloadOptionKeyword(node, ctx);
            }

            protected override void ExitNode(RSUnloadOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeUnloadOptionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSYesOrNoKeyword nodes; Visit on one calls owner.VisitYesOrNoKeyword(node, ctx)
        /// and returns as soon as that call does.
        /// </summary>
        private class YesOrNoKeywordDelegate : AstDelegate<RSYesOrNoKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public YesOrNoKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSYesOrNoKeyword node, TContext ctx)
            {
                owner.VisitYesOrNoKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSYesOrNoKeyword node, TContext ctx)
            {
                owner.BeforeChildrenYesOrNoKeyword(node, ctx);
            }

            protected override void AfterChildren(RSYesOrNoKeyword node, TContext ctx)
            {
                owner.AfterChildrenYesOrNoKeyword(node, ctx);
            }

            protected override void EnterNode(RSYesOrNoKeyword node, TContext ctx)
            {
                owner.EnterNodeYesOrNoKeyword(node, ctx);
            }

            protected override void ExitNode(RSYesOrNoKeyword node, TContext ctx)
            {
                owner.ExitNodeYesOrNoKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCopyColumnList nodes. The adapter does not walk the list's entries itself; any
        /// child nodes are reached by the visitor machinery, not by this class.
        /// </summary>
        private class CopyColumnListDelegate : AstDelegate<RSCopyColumnList, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the provider first and the request second, and only the request is passed on
            /// to the base constructor.
            /// </summary>
            public CopyColumnListDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCopyColumnList node, TContext ctx)
            {
                owner.VisitCopyColumnList(node, ctx);
            }

            protected override void BeforeChildren(RSCopyColumnList node, TContext ctx)
            {
                owner.BeforeChildrenCopyColumnList(node, ctx);
            }

            protected override void AfterChildren(RSCopyColumnList node, TContext ctx)
            {
                owner.AfterChildrenCopyColumnList(node, ctx);
            }

            protected override void EnterNode(RSCopyColumnList node, TContext ctx)
            {
                owner.EnterNodeCopyColumnList(node, ctx);
            }

            protected override void ExitNode(RSCopyColumnList node, TContext ctx)
            {
                owner.ExitNodeCopyColumnList(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCopyFormat nodes; BeforeChildren on one calls
        /// owner.BeforeChildrenCopyFormat(node, ctx).
        /// </summary>
        private class CopyFormatDelegate : AstDelegate<RSCopyFormat, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public CopyFormatDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCopyFormat node, TContext ctx)
            {
                owner.VisitCopyFormat(node, ctx);
            }

            protected override void BeforeChildren(RSCopyFormat node, TContext ctx)
            {
                owner.BeforeChildrenCopyFormat(node, ctx);
            }

            protected override void AfterChildren(RSCopyFormat node, TContext ctx)
            {
                owner.AfterChildrenCopyFormat(node, ctx);
            }

            protected override void EnterNode(RSCopyFormat node, TContext ctx)
            {
                owner.EnterNodeCopyFormat(node, ctx);
            }

            protected override void ExitNode(RSCopyFormat node, TContext ctx)
            {
                owner.ExitNodeCopyFormat(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCopyFromLocation nodes. Each hook calls the owner directly and synchronously;
        /// nothing is queued or deferred.
        /// </summary>
        private class CopyFromLocationDelegate : AstDelegate<RSCopyFromLocation, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public CopyFromLocationDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCopyFromLocation node, TContext ctx)
            {
                owner.VisitCopyFromLocation(node, ctx);
            }

            protected override void BeforeChildren(RSCopyFromLocation node, TContext ctx)
            {
                owner.BeforeChildrenCopyFromLocation(node, ctx);
            }

            protected override void AfterChildren(RSCopyFromLocation node, TContext ctx)
            {
                owner.AfterChildrenCopyFromLocation(node, ctx);
            }

            protected override void EnterNode(RSCopyFromLocation node, TContext ctx)
            {
                owner.EnterNodeCopyFromLocation(node, ctx);
            }

            protected override void ExitNode(RSCopyFromLocation node, TContext ctx)
            {
                owner.ExitNodeCopyFromLocation(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCopyOption nodes; ExitNode on one calls owner.ExitNodeCopyOption(node, ctx).
        /// </summary>
        private class CopyOptionDelegate : AstDelegate<RSCopyOption, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public CopyOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCopyOption node, TContext ctx)
            {
                owner.VisitCopyOption(node, ctx);
            }

            protected override void BeforeChildren(RSCopyOption node, TContext ctx)
            {
                owner.BeforeChildrenCopyOption(node, ctx);
            }

            protected override void AfterChildren(RSCopyOption node, TContext ctx)
            {
                owner.AfterChildrenCopyOption(node, ctx);
            }

            protected override void EnterNode(RSCopyOption node, TContext ctx)
            {
                owner.EnterNodeCopyOption(node, ctx);
            }

            protected override void ExitNode(RSCopyOption node, TContext ctx)
            {
                owner.ExitNodeCopyOption(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCatalogSchemaAttribute nodes. The mapping from hook to method is written into
        /// the code rather than looked up, so a new node type needs its own adapter of this shape
        /// and matching provider methods.
        /// </summary>
        private class CatalogSchemaAttributeDelegate : AstDelegate<RSCatalogSchemaAttribute, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public CatalogSchemaAttributeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCatalogSchemaAttribute node, TContext ctx)
            {
                owner.VisitCatalogSchemaAttribute(node, ctx);
            }

            protected override void BeforeChildren(RSCatalogSchemaAttribute node, TContext ctx)
            {
                owner.BeforeChildrenCatalogSchemaAttribute(node, ctx);
            }

            protected override void AfterChildren(RSCatalogSchemaAttribute node, TContext ctx)
            {
                owner.AfterChildrenCatalogSchemaAttribute(node, ctx);
            }

            protected override void EnterNode(RSCatalogSchemaAttribute node, TContext ctx)
            {
                owner.EnterNodeCatalogSchemaAttribute(node, ctx);
            }

            protected override void ExitNode(RSCatalogSchemaAttribute node, TContext ctx)
            {
                owner.ExitNodeCatalogSchemaAttribute(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSFromARNAttribute nodes; AfterChildren on one calls
        /// owner.AfterChildrenFromARNAttribute(node, ctx).
        /// </summary>
        private class FromARNAttributeDelegate : AstDelegate<RSFromARNAttribute, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public FromARNAttributeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSFromARNAttribute node, TContext ctx)
            {
                owner.VisitFromARNAttribute(node, ctx);
            }

            protected override void BeforeChildren(RSFromARNAttribute node, TContext ctx)
            {
                owner.BeforeChildrenFromARNAttribute(node, ctx);
            }

            protected override void AfterChildren(RSFromARNAttribute node, TContext ctx)
            {
                owner.AfterChildrenFromARNAttribute(node, ctx);
            }

            protected override void EnterNode(RSFromARNAttribute node, TContext ctx)
            {
                owner.EnterNodeFromARNAttribute(node, ctx);
            }

            protected override void ExitNode(RSFromARNAttribute node, TContext ctx)
            {
                owner.ExitNodeFromARNAttribute(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSFromDatashareAttribute nodes. The provider methods it calls are spelled
        /// FromDatashareAttribute with a lower-case s, while the RSCreateDataShare adapter further
        /// down calls names spelled with a capital S. Each call must match the provider's spelling
        /// exactly.
        /// </summary>
        private class FromDatashareAttributeDelegate : AstDelegate<RSFromDatashareAttribute, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public FromDatashareAttributeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSFromDatashareAttribute node, TContext ctx)
            {
                owner.VisitFromDatashareAttribute(node, ctx);
            }

            protected override void BeforeChildren(RSFromDatashareAttribute node, TContext ctx)
            {
                owner.BeforeChildrenFromDatashareAttribute(node, ctx);
            }

            protected override void AfterChildren(RSFromDatashareAttribute node, TContext ctx)
            {
                owner.AfterChildrenFromDatashareAttribute(node, ctx);
            }

            protected override void EnterNode(RSFromDatashareAttribute node, TContext ctx)
            {
                owner.EnterNodeFromDatashareAttribute(node, ctx);
            }

            protected override void ExitNode(RSFromDatashareAttribute node, TContext ctx)
            {
                owner.ExitNodeFromDatashareAttribute(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSIsolationLevelAttribute nodes; EnterNode on one calls
        /// owner.EnterNodeIsolationLevelAttribute(node, ctx).
        /// </summary>
        private class IsolationLevelAttributeDelegate : AstDelegate<RSIsolationLevelAttribute, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public IsolationLevelAttributeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSIsolationLevelAttribute node, TContext ctx)
            {
                owner.VisitIsolationLevelAttribute(node, ctx);
            }

            protected override void BeforeChildren(RSIsolationLevelAttribute node, TContext ctx)
            {
                owner.BeforeChildrenIsolationLevelAttribute(node, ctx);
            }

            protected override void AfterChildren(RSIsolationLevelAttribute node, TContext ctx)
            {
                owner.AfterChildrenIsolationLevelAttribute(node, ctx);
            }

            protected override void EnterNode(RSIsolationLevelAttribute node, TContext ctx)
            {
                owner.EnterNodeIsolationLevelAttribute(node, ctx);
            }

            protected override void ExitNode(RSIsolationLevelAttribute node, TContext ctx)
            {
                owner.ExitNodeIsolationLevelAttribute(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCreateDataShare nodes to provider methods such as VisitCreateDataShare, spelled
        /// with a capital S, unlike the FromDatashareAttribute methods above.
        /// </summary>
        private class CreateDataShareDelegate : AstDelegate<RSCreateDataShare, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// Follows the shared construction pattern. Any number of these adapters can be
            /// created, and each is bound to the provider passed in.
            /// </summary>
            public CreateDataShareDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCreateDataShare node, TContext ctx)
            {
                owner.VisitCreateDataShare(node, ctx);
            }

            protected override void BeforeChildren(RSCreateDataShare node, TContext ctx)
            {
                owner.BeforeChildrenCreateDataShare(node, ctx);
            }

            protected override void AfterChildren(RSCreateDataShare node, TContext ctx)
            {
                owner.AfterChildrenCreateDataShare(node, ctx);
            }

            protected override void EnterNode(RSCreateDataShare node, TContext ctx)
            {
                owner.EnterNodeCreateDataShare(node, ctx);
            }

            protected override void ExitNode(RSCreateDataShare node, TContext ctx)
            {
                owner.ExitNodeCreateDataShare(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSManagedByClause nodes; Visit on one calls owner.VisitManagedByClause(node,
        /// ctx).
        /// </summary>
        private class ManagedByClauseDelegate : AstDelegate<RSManagedByClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public ManagedByClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSManagedByClause node, TContext ctx)
            {
                owner.VisitManagedByClause(node, ctx);
            }

            protected override void BeforeChildren(RSManagedByClause node, TContext ctx)
            {
                owner.BeforeChildrenManagedByClause(node, ctx);
            }

            protected override void AfterChildren(RSManagedByClause node, TContext ctx)
            {
                owner.AfterChildrenManagedByClause(node, ctx);
            }

            protected override void EnterNode(RSManagedByClause node, TContext ctx)
            {
                owner.EnterNodeManagedByClause(node, ctx);
            }

            protected override void ExitNode(RSManagedByClause node, TContext ctx)
            {
                owner.ExitNodeManagedByClause(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSSetPublicAccessibleClause nodes; ExitNode on one calls
        /// owner.ExitNodeSetPublicAccessibleClause(node, ctx).
        /// </summary>
        private class SetPublicAccessibleClauseDelegate : AstDelegate<RSSetPublicAccessibleClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public SetPublicAccessibleClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSSetPublicAccessibleClause node, TContext ctx)
            {
                owner.VisitSetPublicAccessibleClause(node, ctx);
            }

            protected override void BeforeChildren(RSSetPublicAccessibleClause node, TContext ctx)
            {
                owner.BeforeChildrenSetPublicAccessibleClause(node, ctx);
            }

            protected override void AfterChildren(RSSetPublicAccessibleClause node, TContext ctx)
            {
                owner.AfterChildrenSetPublicAccessibleClause(node, ctx);
            }

            protected override void EnterNode(RSSetPublicAccessibleClause node, TContext ctx)
            {
                owner.EnterNodeSetPublicAccessibleClause(node, ctx);
            }

            protected override void ExitNode(RSSetPublicAccessibleClause node, TContext ctx)
            {
                owner.ExitNodeSetPublicAccessibleClause(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCreateExternalFunction nodes. It is a different adapter from the one for
        /// RSCreateExternalFunctionStart that follows, and its hooks call only the
        /// CreateExternalFunction methods, not the Start ones.
        /// </summary>
        private class CreateExternalFunctionDelegate : AstDelegate<RSCreateExternalFunction, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// The base constructor runs before this body assigns owner. If AstDelegate's
            /// constructor ever invoked an overridden hook, owner would still be null at that
            /// moment.
            /// </summary>
            public CreateExternalFunctionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCreateExternalFunction node, TContext ctx)
            {
                owner.VisitCreateExternalFunction(node, ctx);
            }

            protected override void BeforeChildren(RSCreateExternalFunction node, TContext ctx)
            {
                owner.BeforeChildrenCreateExternalFunction(node, ctx);
            }

            protected override void AfterChildren(RSCreateExternalFunction node, TContext ctx)
            {
                owner.AfterChildrenCreateExternalFunction(node, ctx);
            }

            protected override void EnterNode(RSCreateExternalFunction node, TContext ctx)
            {
                owner.EnterNodeCreateExternalFunction(node, ctx);
            }

            protected override void ExitNode(RSCreateExternalFunction node, TContext ctx)
            {
                owner.ExitNodeCreateExternalFunction(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSCreateExternalFunctionStart nodes; for example, BeforeChildren on one calls
        /// owner.BeforeChildrenCreateExternalFunctionStart(node, ctx).
        /// </summary>
        private class CreateExternalFunctionStartDelegate : AstDelegate<RSCreateExternalFunctionStart, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public CreateExternalFunctionStartDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSCreateExternalFunctionStart node, TContext ctx)
            {
                owner.VisitCreateExternalFunctionStart(node, ctx);
            }

            protected override void BeforeChildren(RSCreateExternalFunctionStart node, TContext ctx)
            {
                owner.BeforeChildrenCreateExternalFunctionStart(node, ctx);
            }

            protected override void AfterChildren(RSCreateExternalFunctionStart node, TContext ctx)
            {
                owner.AfterChildrenCreateExternalFunctionStart(node, ctx);
            }

            protected override void EnterNode(RSCreateExternalFunctionStart node, TContext ctx)
            {
                owner.EnterNodeCreateExternalFunctionStart(node, ctx);
            }

            protected override void ExitNode(RSCreateExternalFunctionStart node, TContext ctx)
            {
                owner.ExitNodeCreateExternalFunctionStart(node, ctx);
            }
        }

        /// <summary>
        /// Relays RSLambdaClause nodes; AfterChildren on one calls
        /// owner.AfterChildrenLambdaClause(node, ctx).
        /// </summary>
        private class LambdaClauseDelegate : AstDelegate<RSLambdaClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public LambdaClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The lambda-clause node and ctx reach the provider unchanged. Because the hook
            /// returns void, any value the provider method might return is discarded.
            /// </summary>
            protected override void Visit(RSLambdaClause node, TContext ctx)
            {
                owner.VisitLambdaClause(node, ctx);
            }

            protected override void BeforeChildren(RSLambdaClause node, TContext ctx)
            {
                owner.BeforeChildrenLambdaClause(node, ctx);
            }

            protected override void AfterChildren(RSLambdaClause node, TContext ctx)
            {
                owner.AfterChildrenLambdaClause(node, ctx);
            }

            protected override void EnterNode(RSLambdaClause node, TContext ctx)
            {
                owner.EnterNodeLambdaClause(node, ctx);
            }

            protected override void ExitNode(RSLambdaClause node, TContext ctx)
            {
                owner.ExitNodeLambdaClause(node, ctx);
            }
        }

        private partial class MaxBatchRowsClauseDelegate : AstDelegate<RSMaxBatchRowsClause, TContext>
        {
            /// <summary>
            /// Provider that this adapter's forwarding hooks call into. The constructor sets it
            /// once, and the same readonly and no-null-check rules apply as for the other adapters.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;
            public MaxBatchRowsClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Among these members, this adapter overrides only Visit, BeforeChildren and
            /// AfterChildren. For RSMaxBatchRowsClause nodes, EnterNode and ExitNode therefore
            /// behave as AstDelegate, or any other declaration of this partial class, defines.
            /// </summary>
            protected override void Visit(RSMaxBatchRowsClause node, TContext ctx)
            {
                owner.VisitMaxBatchRowsClause(node, ctx);
            }

            protected override void BeforeChildren(RSMaxBatchRowsClause node, TContext ctx)
            {
                owner.BeforeChildrenMaxBatchRowsClause(node, ctx);
            }

            /// <summary>
            /// AfterChildren on such a node calls owner.AfterChildrenMaxBatchRowsClause(node, ctx),
            /// following the same naming rule as every other adapter.
            /// </summary>
            protected override void AfterChildren(RSMaxBatchRowsClause node, TContext ctx)
            {
                owner.AfterChildrenMaxBatchRowsClause(node, ctx);
            }
        }
    }
}
