/*
 * Connects each Hv-specific AST node type to callbacks on the provider that owns it. Every nested
 * private class is an AstDelegate for one node type and keeps a reference to the
 * HvDelegateProvider that created it. Each of its hook overrides forwards to the owner method
 * whose name joins the hook name and the node suffix, passing the node and the context argument
 * along. The VisitorRequest given to each delegate goes straight to the AstDelegate base
 * constructor. Three constraint-definition delegates cast the node to a Sql-prefixed type before
 * forwarding, so those Hv nodes reach the handlers declared for the Sql types.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// HvDelegateProvider.
    /// </summary>
    /// <typeparam name="TContext">Type of the context object.</typeparam>
    public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region HvRowTypeTypeKeyword
        /// <summary>
        /// Routes the five hooks of HvRowTypeTypeKeyword nodes to the owner, one call per override.
        /// No override calls another hook, so the order in which they run is set outside this
        /// class. Behaviour for this node is changed on the provider, not here.
        /// </summary>
        private class RowTypeTypeKeywordDelegate : AstDelegate<HvRowTypeTypeKeyword, TContext>
        {
            /// <summary>
            /// The provider every hook dispatches through. It is assigned once in the constructor
            /// and is readonly afterwards, so a delegate stays bound to one provider for its whole
            /// lifetime.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request to the AstDelegate base constructor. The
            /// owner is not checked for null here, so a null owner first shows up as a
            /// NullReferenceException when a hook runs.
            /// </summary>
            public RowTypeTypeKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the node typed as HvRowTypeTypeKeyword along with the context argument as
            /// received. The hook returns nothing, so anything the owner works out must be kept in
            /// ctx or in the provider's own state.
            /// </summary>
            protected override void Visit(HvRowTypeTypeKeyword node, TContext ctx) => owner.VisitRowTypeTypeKeyword(node, ctx);

            protected override void BeforeChildren(HvRowTypeTypeKeyword node, TContext ctx) => owner.BeforeChildrenRowTypeTypeKeyword(node, ctx);

            protected override void AfterChildren(HvRowTypeTypeKeyword node, TContext ctx) => owner.AfterChildrenRowTypeTypeKeyword(node, ctx);

            protected override void EnterNode(HvRowTypeTypeKeyword node, TContext ctx) => owner.EnterNodeRowTypeTypeKeyword(node, ctx);

            protected override void ExitNode(HvRowTypeTypeKeyword node, TContext ctx) => owner.ExitNodeRowTypeTypeKeyword(node, ctx);
        }
        #endregion

        #region HvSemiAntiKeyword
        /// <summary>
        /// Same forwarding shape for HvSemiAntiKeyword nodes, targeting the owner methods with the
        /// SemiAntiKeyword suffix. Each override names its target directly, so renaming an owner
        /// method means editing the matching override here.
        /// </summary>
        private class SemiAntiKeywordDelegate : AstDelegate<HvSemiAntiKeyword, TContext>
        {
            /// <summary>
            /// The only link back to the provider. The delegate holds no reference to the node
            /// between calls, because each hook receives the node as an argument.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;

            public SemiAntiKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// The node keeps its exact HvSemiAntiKeyword type, so owner handlers can read its
            /// members without casting.
            /// </summary>
            protected override void Visit(HvSemiAntiKeyword node, TContext ctx) => owner.VisitSemiAntiKeyword(node, ctx);

            protected override void BeforeChildren(HvSemiAntiKeyword node, TContext ctx) => owner.BeforeChildrenSemiAntiKeyword(node, ctx);

            protected override void AfterChildren(HvSemiAntiKeyword node, TContext ctx) => owner.AfterChildrenSemiAntiKeyword(node, ctx);

            protected override void EnterNode(HvSemiAntiKeyword node, TContext ctx) => owner.EnterNodeSemiAntiKeyword(node, ctx);

            protected override void ExitNode(HvSemiAntiKeyword node, TContext ctx) => owner.ExitNodeSemiAntiKeyword(node, ctx);
        }
        #endregion

        #region HvSetUnsetKeyword
        /// <summary>
        /// Delegate for HvSetUnsetKeyword nodes. All five overrides forward unconditionally, with
        /// no filtering or short-circuit, so any choice to skip work for this node belongs in the
        /// owner method.
        /// </summary>
        private class SetUnsetKeywordDelegate : AstDelegate<HvSetUnsetKeyword, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is not stored in this class; it only reaches the base constructor. The
            /// owner reference is the only field set here.
            /// </summary>
            public SetUnsetKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvSetUnsetKeyword node, TContext ctx) => owner.VisitSetUnsetKeyword(node, ctx);

            protected override void BeforeChildren(HvSetUnsetKeyword node, TContext ctx) => owner.BeforeChildrenSetUnsetKeyword(node, ctx);

            protected override void AfterChildren(HvSetUnsetKeyword node, TContext ctx) => owner.AfterChildrenSetUnsetKeyword(node, ctx);

            protected override void EnterNode(HvSetUnsetKeyword node, TContext ctx) => owner.EnterNodeSetUnsetKeyword(node, ctx);

            protected override void ExitNode(HvSetUnsetKeyword node, TContext ctx) => owner.ExitNodeSetUnsetKeyword(node, ctx);
        }
        #endregion

        #region HvStoredAsKeyword
        /// <summary>
        /// Delegate for HvStoredAsKeyword nodes, wired to the owner methods ending in
        /// StoredAsKeyword. It is a different type from StoredAsFileTypeDelegate and
        /// StoredDelegate, and each of those targets its own set of owner methods.
        /// </summary>
        private class StoredAsKeywordDelegate : AstDelegate<HvStoredAsKeyword, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public StoredAsKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// Passes the node and context through untouched. Whatever the owner does to ctx during
            /// this call is what the following hooks and nodes will see.
            /// </summary>
            protected override void Visit(HvStoredAsKeyword node, TContext ctx) => owner.VisitStoredAsKeyword(node, ctx);

            protected override void BeforeChildren(HvStoredAsKeyword node, TContext ctx) => owner.BeforeChildrenStoredAsKeyword(node, ctx);

            protected override void AfterChildren(HvStoredAsKeyword node, TContext ctx) => owner.AfterChildrenStoredAsKeyword(node, ctx);

            protected override void EnterNode(HvStoredAsKeyword node, TContext ctx) => owner.EnterNodeStoredAsKeyword(node, ctx);

            protected override void ExitNode(HvStoredAsKeyword node, TContext ctx) => owner.ExitNodeStoredAsKeyword(node, ctx);
        }
        #endregion

        #region HvTypeAliasKeyword
        /// <summary>
        /// Delegate for HvTypeAliasKeyword nodes. The class is private, so it can only be created
        /// from inside HvDelegateProvider, which passes itself in as the owner.
        /// </summary>
        private class TypeAliasKeywordDelegate : AstDelegate<HvTypeAliasKeyword, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public TypeAliasKeywordDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvTypeAliasKeyword node, TContext ctx) => owner.VisitTypeAliasKeyword(node, ctx);

            protected override void BeforeChildren(HvTypeAliasKeyword node, TContext ctx) => owner.BeforeChildrenTypeAliasKeyword(node, ctx);

            protected override void AfterChildren(HvTypeAliasKeyword node, TContext ctx) => owner.AfterChildrenTypeAliasKeyword(node, ctx);

            protected override void EnterNode(HvTypeAliasKeyword node, TContext ctx) => owner.EnterNodeTypeAliasKeyword(node, ctx);

            protected override void ExitNode(HvTypeAliasKeyword node, TContext ctx) => owner.ExitNodeTypeAliasKeyword(node, ctx);
        }
        #endregion

        #region HvAsSelectTableContent
        /// <summary>
        /// Delegate for HvAsSelectTableContent nodes, forwarding to the AsSelectTableContent owner
        /// methods. Like the keyword delegates, it does no work of its own beyond the call.
        /// </summary>
        private class AsSelectTableContentDelegate : AstDelegate<HvAsSelectTableContent, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public AsSelectTableContentDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// A single expression-bodied call. Any exception the owner method throws propagates
            /// unchanged to whatever invoked the hook.
            /// </summary>
            protected override void Visit(HvAsSelectTableContent node, TContext ctx) => owner.VisitAsSelectTableContent(node, ctx);

            protected override void BeforeChildren(HvAsSelectTableContent node, TContext ctx) => owner.BeforeChildrenAsSelectTableContent(node, ctx);

            protected override void AfterChildren(HvAsSelectTableContent node, TContext ctx) => owner.AfterChildrenAsSelectTableContent(node, ctx);

            protected override void EnterNode(HvAsSelectTableContent node, TContext ctx) => owner.EnterNodeAsSelectTableContent(node, ctx);

            protected override void ExitNode(HvAsSelectTableContent node, TContext ctx) => owner.ExitNodeAsSelectTableContent(node, ctx);
        }
        #endregion

        #region HvDisableOption
        /// <summary>
        /// Delegate for HvDisableOption nodes. It is kept apart from EnableOptionDelegate, and
        /// because the two route to different owner methods (the DisableOption family and the
        /// EnableOption family), a handler can treat the two options differently.
        /// </summary>
        private class DisableOptionDelegate : AstDelegate<HvDisableOption, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public DisableOptionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvDisableOption node, TContext ctx) => owner.VisitDisableOption(node, ctx);

            protected override void BeforeChildren(HvDisableOption node, TContext ctx) => owner.BeforeChildrenDisableOption(node, ctx);

            protected override void AfterChildren(HvDisableOption node, TContext ctx) => owner.AfterChildrenDisableOption(node, ctx);

            protected override void EnterNode(HvDisableOption node, TContext ctx) => owner.EnterNodeDisableOption(node, ctx);

            protected override void ExitNode(HvDisableOption node, TContext ctx) => owner.ExitNodeDisableOption(node, ctx);
        }
        #endregion

        #region HvEnableOption
        /// <summary>
        /// Delegate for HvEnableOption nodes, the counterpart of DisableOptionDelegate. Its five
        /// overrides target only the owner methods ending in EnableOption.
        /// </summary>
        private class EnableOptionDelegate : AstDelegate<HvEnableOption, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public EnableOptionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvEnableOption node, TContext ctx) => owner.VisitEnableOption(node, ctx);

            protected override void BeforeChildren(HvEnableOption node, TContext ctx) => owner.BeforeChildrenEnableOption(node, ctx);

            protected override void AfterChildren(HvEnableOption node, TContext ctx) => owner.AfterChildrenEnableOption(node, ctx);

            protected override void EnterNode(HvEnableOption node, TContext ctx) => owner.EnterNodeEnableOption(node, ctx);

            protected override void ExitNode(HvEnableOption node, TContext ctx) => owner.ExitNodeEnableOption(node, ctx);
        }
        #endregion

        #region HvWithSerdeProperties
        /// <summary>
        /// Delegate for HvWithSerdeProperties nodes, forwarding each hook to the owner method
        /// ending in WithSerdeProperties. It keeps the node's exact type for the handler.
        /// </summary>
        private class WithSerdePropertiesDelegate : AstDelegate<HvWithSerdeProperties, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public WithSerdePropertiesDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvWithSerdeProperties node, TContext ctx) => owner.VisitWithSerdeProperties(node, ctx);

            protected override void BeforeChildren(HvWithSerdeProperties node, TContext ctx) => owner.BeforeChildrenWithSerdeProperties(node, ctx);

            protected override void AfterChildren(HvWithSerdeProperties node, TContext ctx) => owner.AfterChildrenWithSerdeProperties(node, ctx);

            protected override void EnterNode(HvWithSerdeProperties node, TContext ctx) => owner.EnterNodeWithSerdeProperties(node, ctx);

            protected override void ExitNode(HvWithSerdeProperties node, TContext ctx) => owner.ExitNodeWithSerdeProperties(node, ctx);
        }
        #endregion

        #region HvCheckConstraintDefinition
        /// <summary>
        /// Delegate for HvCheckConstraintDefinition nodes. Unlike the delegates above, every
        /// override casts the node to SqlCheckConstraintDefinition before forwarding, so Hv check
        /// constraints are handled by the owner methods declared for that Sql type.
        /// </summary>
        private class CheckConstraintDefinitionDelegate : AstDelegate<HvCheckConstraintDefinition, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public CheckConstraintDefinitionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// The explicit cast means the call binds to the owner's VisitCheckConstraintDefinition
            /// that takes SqlCheckConstraintDefinition. A handler sees the node through that type
            /// and needs its own cast to reach any Hv-only members.
            /// </summary>
            protected override void Visit(HvCheckConstraintDefinition node, TContext ctx) => owner.VisitCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);

            protected override void BeforeChildren(HvCheckConstraintDefinition node, TContext ctx) => owner.BeforeChildrenCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);

            protected override void AfterChildren(HvCheckConstraintDefinition node, TContext ctx) => owner.AfterChildrenCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);

            protected override void EnterNode(HvCheckConstraintDefinition node, TContext ctx) => owner.EnterNodeCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);

            /// <summary>
            /// Every hook in this class applies the same cast. If a new hook is added here, it must
            /// cast as well, or the node reaches the handler typed differently from the other four
            /// hooks.
            /// </summary>
            protected override void ExitNode(HvCheckConstraintDefinition node, TContext ctx) => owner.ExitNodeCheckConstraintDefinition((SqlCheckConstraintDefinition)node, ctx);
        }
        #endregion

        #region HvReferentialConstraintDefinition
        /// <summary>
        /// Delegate for HvReferentialConstraintDefinition nodes. All five overrides convert the
        /// node to SqlReferentialConstraintDefinition, so Hv referential constraints share the
        /// owner handlers for that Sql type.
        /// </summary>
        private class ReferentialConstraintDefinitionDelegate : AstDelegate<HvReferentialConstraintDefinition, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ReferentialConstraintDefinitionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// Overload resolution happens at compile time on the cast type, so the owner method
            /// chosen is the one that takes SqlReferentialConstraintDefinition, whatever overloads
            /// exist for the Hv type.
            /// </summary>
            protected override void Visit(HvReferentialConstraintDefinition node, TContext ctx) => owner.VisitReferentialConstraintDefinition((SqlReferentialConstraintDefinition)node, ctx);

            protected override void BeforeChildren(HvReferentialConstraintDefinition node, TContext ctx) => owner.BeforeChildrenReferentialConstraintDefinition((SqlReferentialConstraintDefinition)node, ctx);

            protected override void AfterChildren(HvReferentialConstraintDefinition node, TContext ctx) => owner.AfterChildrenReferentialConstraintDefinition((SqlReferentialConstraintDefinition)node, ctx);

            protected override void EnterNode(HvReferentialConstraintDefinition node, TContext ctx) => owner.EnterNodeReferentialConstraintDefinition((SqlReferentialConstraintDefinition)node, ctx);

            protected override void ExitNode(HvReferentialConstraintDefinition node, TContext ctx) => owner.ExitNodeReferentialConstraintDefinition((SqlReferentialConstraintDefinition)node, ctx);
        }
        #endregion

        #region HvUniqueConstraintDefinition
        /// <summary>
        /// Delegate for HvUniqueConstraintDefinition nodes. Like the check and referential
        /// delegates, each hook casts the node to its Sql counterpart, here
        /// SqlUniqueConstraintDefinition, before calling the owner.
        /// </summary>
        private class UniqueConstraintDefinitionDelegate : AstDelegate<HvUniqueConstraintDefinition, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public UniqueConstraintDefinitionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// Handlers receive the node typed as SqlUniqueConstraintDefinition, so code written
            /// for that type runs on Hv unique constraints without change.
            /// </summary>
            protected override void Visit(HvUniqueConstraintDefinition node, TContext ctx) => owner.VisitUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);

            protected override void BeforeChildren(HvUniqueConstraintDefinition node, TContext ctx) => owner.BeforeChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);

            protected override void AfterChildren(HvUniqueConstraintDefinition node, TContext ctx) => owner.AfterChildrenUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);

            protected override void EnterNode(HvUniqueConstraintDefinition node, TContext ctx) => owner.EnterNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);

            protected override void ExitNode(HvUniqueConstraintDefinition node, TContext ctx) => owner.ExitNodeUniqueConstraintDefinition((SqlUniqueConstraintDefinition)node, ctx);
        }
        #endregion

        #region HvClustered
        /// <summary>
        /// Delegate for HvClustered nodes, targeting the owner methods whose names end in
        /// Clustered. It is kept apart from ClusteredByDelegate, whose targets carry the
        /// ClusteredBy suffix.
        /// </summary>
        private class ClusteredDelegate : AstDelegate<HvClustered, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ClusteredDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// Because the methods have similar names, a mistyped suffix here would quietly send
            /// HvClustered nodes to the wrong handler family. Check that all five targets end in
            /// Clustered.
            /// </summary>
            protected override void Visit(HvClustered node, TContext ctx) => owner.VisitClustered(node, ctx);

            protected override void BeforeChildren(HvClustered node, TContext ctx) => owner.BeforeChildrenClustered(node, ctx);

            protected override void AfterChildren(HvClustered node, TContext ctx) => owner.AfterChildrenClustered(node, ctx);

            protected override void EnterNode(HvClustered node, TContext ctx) => owner.EnterNodeClustered(node, ctx);

            protected override void ExitNode(HvClustered node, TContext ctx) => owner.ExitNodeClustered(node, ctx);
        }
        #endregion

        #region HvClusteredBy
        /// <summary>
        /// Delegate for HvClusteredBy nodes, mapping every hook to the owner method ending in
        /// ClusteredBy and passing the node with its own type.
        /// </summary>
        private class ClusteredByDelegate : AstDelegate<HvClusteredBy, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ClusteredByDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvClusteredBy node, TContext ctx) => owner.VisitClusteredBy(node, ctx);

            protected override void BeforeChildren(HvClusteredBy node, TContext ctx) => owner.BeforeChildrenClusteredBy(node, ctx);

            protected override void AfterChildren(HvClusteredBy node, TContext ctx) => owner.AfterChildrenClusteredBy(node, ctx);

            protected override void EnterNode(HvClusteredBy node, TContext ctx) => owner.EnterNodeClusteredBy(node, ctx);

            protected override void ExitNode(HvClusteredBy node, TContext ctx) => owner.ExitNodeClusteredBy(node, ctx);
        }
        #endregion

        #region HvInputFormat
        /// <summary>
        /// Delegate for HvInputFormat nodes. It forwards all five hooks unchanged, so input-format
        /// handling lives entirely in the owner's InputFormat methods.
        /// </summary>
        private class InputFormatDelegate : AstDelegate<HvInputFormat, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public InputFormatDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvInputFormat node, TContext ctx) => owner.VisitInputFormat(node, ctx);

            protected override void BeforeChildren(HvInputFormat node, TContext ctx) => owner.BeforeChildrenInputFormat(node, ctx);

            protected override void AfterChildren(HvInputFormat node, TContext ctx) => owner.AfterChildrenInputFormat(node, ctx);

            protected override void EnterNode(HvInputFormat node, TContext ctx) => owner.EnterNodeInputFormat(node, ctx);

            protected override void ExitNode(HvInputFormat node, TContext ctx) => owner.ExitNodeInputFormat(node, ctx);
        }
        #endregion

        #region HvLocation
        /// <summary>
        /// Delegate for HvLocation nodes, forwarding to the owner methods ending in Location with
        /// the node's exact type and the context argument.
        /// </summary>
        private class LocationDelegate : AstDelegate<HvLocation, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public LocationDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvLocation node, TContext ctx) => owner.VisitLocation(node, ctx);

            protected override void BeforeChildren(HvLocation node, TContext ctx) => owner.BeforeChildrenLocation(node, ctx);

            protected override void AfterChildren(HvLocation node, TContext ctx) => owner.AfterChildrenLocation(node, ctx);

            protected override void EnterNode(HvLocation node, TContext ctx) => owner.EnterNodeLocation(node, ctx);

            protected override void ExitNode(HvLocation node, TContext ctx) => owner.ExitNodeLocation(node, ctx);
        }
        #endregion

        #region HvPartitionedBy
        /// <summary>
        /// Delegate for HvPartitionedBy nodes. Each of its five overrides calls exactly one owner
        /// method with the PartitionedBy suffix.
        /// </summary>
        private class PartitionedByDelegate : AstDelegate<HvPartitionedBy, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public PartitionedByDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvPartitionedBy node, TContext ctx) => owner.VisitPartitionedBy(node, ctx);

            protected override void BeforeChildren(HvPartitionedBy node, TContext ctx) => owner.BeforeChildrenPartitionedBy(node, ctx);

            protected override void AfterChildren(HvPartitionedBy node, TContext ctx) => owner.AfterChildrenPartitionedBy(node, ctx);

            protected override void EnterNode(HvPartitionedBy node, TContext ctx) => owner.EnterNodePartitionedBy(node, ctx);

            protected override void ExitNode(HvPartitionedBy node, TContext ctx) => owner.ExitNodePartitionedBy(node, ctx);
        }
        #endregion

        #region HvSkewedBy
        /// <summary>
        /// Delegate for HvSkewedBy nodes, wired to the owner methods ending in SkewedBy. Like the
        /// other Hv clause delegates, it performs no casting.
        /// </summary>
        private class SkewedByDelegate : AstDelegate<HvSkewedBy, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public SkewedByDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvSkewedBy node, TContext ctx) => owner.VisitSkewedBy(node, ctx);

            protected override void BeforeChildren(HvSkewedBy node, TContext ctx) => owner.BeforeChildrenSkewedBy(node, ctx);

            protected override void AfterChildren(HvSkewedBy node, TContext ctx) => owner.AfterChildrenSkewedBy(node, ctx);

            protected override void EnterNode(HvSkewedBy node, TContext ctx) => owner.EnterNodeSkewedBy(node, ctx);

            protected override void ExitNode(HvSkewedBy node, TContext ctx) => owner.ExitNodeSkewedBy(node, ctx);
        }
        #endregion

        #region HvSortedBy
        /// <summary>
        /// Delegate for HvSortedBy nodes. Every hook forwards to its SortedBy-suffixed owner
        /// method, passing the node and context through as received.
        /// </summary>
        private class SortedByDelegate : AstDelegate<HvSortedBy, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public SortedByDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvSortedBy node, TContext ctx) => owner.VisitSortedBy(node, ctx);

            protected override void BeforeChildren(HvSortedBy node, TContext ctx) => owner.BeforeChildrenSortedBy(node, ctx);

            protected override void AfterChildren(HvSortedBy node, TContext ctx) => owner.AfterChildrenSortedBy(node, ctx);

            protected override void EnterNode(HvSortedBy node, TContext ctx) => owner.EnterNodeSortedBy(node, ctx);

            protected override void ExitNode(HvSortedBy node, TContext ctx) => owner.ExitNodeSortedBy(node, ctx);
        }
        #endregion

        #region HvStored
        /// <summary>
        /// Delegate for HvStored nodes. Its targets carry the bare Stored suffix, which keeps them
        /// distinct from the StoredAsKeyword, StoredAsFileType and StoredByBody handler families.
        /// </summary>
        private class StoredDelegate : AstDelegate<HvStored, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public StoredDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards to VisitStored. Keep the suffix exact, because the neighbouring handler
            /// names start with the same word.
            /// </summary>
            protected override void Visit(HvStored node, TContext ctx) => owner.VisitStored(node, ctx);

            protected override void BeforeChildren(HvStored node, TContext ctx) => owner.BeforeChildrenStored(node, ctx);

            protected override void AfterChildren(HvStored node, TContext ctx) => owner.AfterChildrenStored(node, ctx);

            protected override void EnterNode(HvStored node, TContext ctx) => owner.EnterNodeStored(node, ctx);

            protected override void ExitNode(HvStored node, TContext ctx) => owner.ExitNodeStored(node, ctx);
        }
        #endregion

        #region HvStoredAsFileType
        /// <summary>
        /// Delegate for HvStoredAsFileType nodes, forwarding all five hooks to the owner methods
        /// ending in StoredAsFileType.
        /// </summary>
        private class StoredAsFileTypeDelegate : AstDelegate<HvStoredAsFileType, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public StoredAsFileTypeDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvStoredAsFileType node, TContext ctx) => owner.VisitStoredAsFileType(node, ctx);

            protected override void BeforeChildren(HvStoredAsFileType node, TContext ctx) => owner.BeforeChildrenStoredAsFileType(node, ctx);

            protected override void AfterChildren(HvStoredAsFileType node, TContext ctx) => owner.AfterChildrenStoredAsFileType(node, ctx);

            protected override void EnterNode(HvStoredAsFileType node, TContext ctx) => owner.EnterNodeStoredAsFileType(node, ctx);

            protected override void ExitNode(HvStoredAsFileType node, TContext ctx) => owner.ExitNodeStoredAsFileType(node, ctx);
        }
        #endregion

        #region HvStoredByBody
        /// <summary>
        /// Delegate for HvStoredByBody nodes, mapping each hook to the owner method with the
        /// StoredByBody suffix and keeping the node's exact type.
        /// </summary>
        private class StoredByBodyDelegate : AstDelegate<HvStoredByBody, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public StoredByBodyDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvStoredByBody node, TContext ctx) => owner.VisitStoredByBody(node, ctx);

            protected override void BeforeChildren(HvStoredByBody node, TContext ctx) => owner.BeforeChildrenStoredByBody(node, ctx);

            protected override void AfterChildren(HvStoredByBody node, TContext ctx) => owner.AfterChildrenStoredByBody(node, ctx);

            protected override void EnterNode(HvStoredByBody node, TContext ctx) => owner.EnterNodeStoredByBody(node, ctx);

            protected override void ExitNode(HvStoredByBody node, TContext ctx) => owner.ExitNodeStoredByBody(node, ctx);
        }
        #endregion

        #region HvTableComment
        /// <summary>
        /// Delegate for HvTableComment nodes, forwarding to the TableComment owner methods. Any
        /// output for the comment comes from those handlers, not from this class.
        /// </summary>
        private class TableCommentDelegate : AstDelegate<HvTableComment, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public TableCommentDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvTableComment node, TContext ctx) => owner.VisitTableComment(node, ctx);

            protected override void BeforeChildren(HvTableComment node, TContext ctx) => owner.BeforeChildrenTableComment(node, ctx);

            protected override void AfterChildren(HvTableComment node, TContext ctx) => owner.AfterChildrenTableComment(node, ctx);

            protected override void EnterNode(HvTableComment node, TContext ctx) => owner.EnterNodeTableComment(node, ctx);

            protected override void ExitNode(HvTableComment node, TContext ctx) => owner.ExitNodeTableComment(node, ctx);
        }
        #endregion

        #region HvDelimitedCollection
        /// <summary>
        /// Delegate for HvDelimitedCollection nodes. It is one of several Delimited delegates, each
        /// bound to its own node type and its own owner method family.
        /// </summary>
        private class DelimitedCollectionDelegate : AstDelegate<HvDelimitedCollection, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public DelimitedCollectionDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvDelimitedCollection node, TContext ctx) => owner.VisitDelimitedCollection(node, ctx);

            protected override void BeforeChildren(HvDelimitedCollection node, TContext ctx) => owner.BeforeChildrenDelimitedCollection(node, ctx);

            protected override void AfterChildren(HvDelimitedCollection node, TContext ctx) => owner.AfterChildrenDelimitedCollection(node, ctx);

            protected override void EnterNode(HvDelimitedCollection node, TContext ctx) => owner.EnterNodeDelimitedCollection(node, ctx);

            protected override void ExitNode(HvDelimitedCollection node, TContext ctx) => owner.ExitNodeDelimitedCollection(node, ctx);
        }
        #endregion

        #region HvDelimitedFields
        /// <summary>
        /// Delegate for HvDelimitedFields nodes, forwarding each hook to the owner method ending in
        /// DelimitedFields.
        /// </summary>
        private class DelimitedFieldsDelegate : AstDelegate<HvDelimitedFields, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public DelimitedFieldsDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvDelimitedFields node, TContext ctx) => owner.VisitDelimitedFields(node, ctx);

            protected override void BeforeChildren(HvDelimitedFields node, TContext ctx) => owner.BeforeChildrenDelimitedFields(node, ctx);

            protected override void AfterChildren(HvDelimitedFields node, TContext ctx) => owner.AfterChildrenDelimitedFields(node, ctx);

            protected override void EnterNode(HvDelimitedFields node, TContext ctx) => owner.EnterNodeDelimitedFields(node, ctx);

            protected override void ExitNode(HvDelimitedFields node, TContext ctx) => owner.ExitNodeDelimitedFields(node, ctx);
        }
        #endregion

        #region HvDelimitedLines
        /// <summary>
        /// Delegate for HvDelimitedLines nodes. All five overrides pass the node and context
        /// straight to the DelimitedLines owner methods.
        /// </summary>
        private class DelimitedLinesDelegate : AstDelegate<HvDelimitedLines, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public DelimitedLinesDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            protected override void Visit(HvDelimitedLines node, TContext ctx) => owner.VisitDelimitedLines(node, ctx);

            protected override void BeforeChildren(HvDelimitedLines node, TContext ctx) => owner.BeforeChildrenDelimitedLines(node, ctx);

            protected override void AfterChildren(HvDelimitedLines node, TContext ctx) => owner.AfterChildrenDelimitedLines(node, ctx);

            protected override void EnterNode(HvDelimitedLines node, TContext ctx) => owner.EnterNodeDelimitedLines(node, ctx);

            protected override void ExitNode(HvDelimitedLines node, TContext ctx) => owner.ExitNodeDelimitedLines(node, ctx);
        }
        #endregion

        #region HvDelimitedMapKeys
        private partial class DelimitedMapKeysDelegate : AstDelegate<HvDelimitedMapKeys, TContext>
        {
            /// <summary>
            /// The owner reference for HvDelimitedMapKeys nodes. This class is declared partial, so
            /// its members can be split across declarations while sharing this one field.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// Same constructor shape as the other delegates: it stores the owner and passes the
            /// request to the AstDelegate base constructor.
            /// </summary>
            public DelimitedMapKeysDelegate(HvDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards to the owner's VisitDelimitedMapKeys with the node's exact type and the
            /// context argument.
            /// </summary>
            protected override void Visit(HvDelimitedMapKeys node, TContext ctx) => owner.VisitDelimitedMapKeys(node, ctx);

            /// <summary>
            /// Forwards to BeforeChildrenDelimitedMapKeys. Like every other override in this file,
            /// it passes its arguments through without inspecting them.
            /// </summary>
            protected override void BeforeChildren(HvDelimitedMapKeys node, TContext ctx) => owner.BeforeChildrenDelimitedMapKeys(node, ctx);
        }
        #endregion
    }
}
