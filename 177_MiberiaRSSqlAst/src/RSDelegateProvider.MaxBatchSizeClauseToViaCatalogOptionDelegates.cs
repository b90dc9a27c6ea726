/*
 * Binds a set of RS syntax-tree node types to the provider's per-node hook methods, with one small
 * private nested class per node type. Each class derives from AstDelegate for its node type and
 * the shared TContext, keeps a read-only reference to the owning provider, and passes the
 * VisitorRequest to its base constructor. When the visitor machinery invokes one of the overridden
 * hooks, the class forwards the same node and context unchanged to the owner method whose name is
 * the hook name followed by the node name. The classes hold no state beyond that owner reference,
 * and AstDelegate decides which hooks run and in what order.
 */
#nullable disable 
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.RS.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;


namespace Miberia.RS.Sql.Ast {
    public abstract partial class RSDelegateProvider<TContext>: PgDelegateProvider<TContext>
    {
        #region Delegate providers

        private partial class MaxBatchRowsClauseDelegate : AstDelegate<RSMaxBatchRowsClause, TContext>
        {
            /// <summary>
            /// Entry of an RSMaxBatchRowsClause node is routed to the owner's
            /// EnterNodeMaxBatchRowsClause. The node and context pass through exactly as received,
            /// so any behaviour for this node type lives in the owner method and not in this class.
            /// </summary>
            protected override void EnterNode(RSMaxBatchRowsClause node, TContext ctx) => owner.EnterNodeMaxBatchRowsClause(node, ctx);
            /// <summary>
            /// Exit mirrors entry: the same node and context reach ExitNodeMaxBatchRowsClause.
            /// Whatever the owner opens on entry for this node type can therefore be closed here
            /// with the same arguments.
            /// </summary>
            protected override void ExitNode(RSMaxBatchRowsClause node, TContext ctx) => owner.ExitNodeMaxBatchRowsClause(node, ctx);
        }
        /// <summary>
        /// Maps RSMaxBatchSizeClause to the five owner methods whose names end in
        /// MaxBatchSizeClause. As a private nested type of the generic provider it shares the
        /// provider's TContext, so the context type handed to the owner always matches the owner's
        /// own type parameter.
        /// </summary>
        private class MaxBatchSizeClauseDelegate : AstDelegate<RSMaxBatchSizeClause, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned. If null is passed in, construction
            /// still succeeds, but each forwarding call below throws NullReferenceException when it
            /// runs, because every one of them calls an instance method on this field.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to AstDelegate's constructor untouched, and this class reads
            /// nothing from it. In C# the base constructor runs before this body, so the owner
            /// field is still unset while the base is being built.
            /// </summary>
            public MaxBatchSizeClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Worked trace: given an RSMaxBatchSizeClause n and a context c, this calls
            /// owner.VisitMaxBatchSizeClause(n, c) and returns nothing. Any outcome of the visit
            /// therefore has to appear as a change to c, to n or to the owner.
            /// </summary>
            protected override void Visit(RSMaxBatchSizeClause node, TContext ctx) => owner.VisitMaxBatchSizeClause(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren forward to two separate owner methods, so the owner
            /// can tell the two moments apart. Renaming either owner method requires changing the
            /// matching line here, or the class stops compiling.
            /// </summary>
            protected override void BeforeChildren(RSMaxBatchSizeClause node, TContext ctx) => owner.BeforeChildrenMaxBatchSizeClause(node, ctx);
            protected override void AfterChildren(RSMaxBatchSizeClause node, TContext ctx) => owner.AfterChildrenMaxBatchSizeClause(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode are forwarded apart from Visit and the children hooks. The
            /// owner can therefore react to the same node at up to five distinct points, each
            /// through its own method.
            /// </summary>
            protected override void EnterNode(RSMaxBatchSizeClause node, TContext ctx) => owner.EnterNodeMaxBatchSizeClause(node, ctx);
            protected override void ExitNode(RSMaxBatchSizeClause node, TContext ctx) => owner.ExitNodeMaxBatchSizeClause(node, ctx);
        }
        /// <summary>
        /// Gives RSRetryTimeoutClause the same five-hook forwarding. To change what happens for
        /// this node type, edit the owner's RetryTimeoutClause methods; this class only picks which
        /// method each hook reaches.
        /// </summary>
        private class RetryTimeoutClauseDelegate : AstDelegate<RSRetryTimeoutClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// Built the same way as every other delegate here: the request feeds the base, and the
            /// provider instance becomes the forwarding target.
            /// </summary>
            public RetryTimeoutClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// All five overrides pass their arguments in the same order, node first and context
            /// second, matching the parameter order of the owner methods they call.
            /// </summary>
            protected override void Visit(RSRetryTimeoutClause node, TContext ctx) => owner.VisitRetryTimeoutClause(node, ctx);
            protected override void BeforeChildren(RSRetryTimeoutClause node, TContext ctx) => owner.BeforeChildrenRetryTimeoutClause(node, ctx);
            protected override void AfterChildren(RSRetryTimeoutClause node, TContext ctx) => owner.AfterChildrenRetryTimeoutClause(node, ctx);
            protected override void EnterNode(RSRetryTimeoutClause node, TContext ctx) => owner.EnterNodeRetryTimeoutClause(node, ctx);
            protected override void ExitNode(RSRetryTimeoutClause node, TContext ctx) => owner.ExitNodeRetryTimeoutClause(node, ctx);
        }
        /// <summary>
        /// Routes RSSageMakerClause nodes to the owner methods with the SageMakerClause suffix. The
        /// node already arrives typed as RSSageMakerClause, so the owner receives it without a
        /// cast.
        /// </summary>
        private class SageMakerClauseDelegate : AstDelegate<RSSageMakerClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// The class is private, so only code inside RSDelegateProvider can construct it and
            /// decide which request it is built with.
            /// </summary>
            public SageMakerClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSSageMakerClause node, TContext ctx) => owner.VisitSageMakerClause(node, ctx);
            protected override void BeforeChildren(RSSageMakerClause node, TContext ctx) => owner.BeforeChildrenSageMakerClause(node, ctx);
            protected override void AfterChildren(RSSageMakerClause node, TContext ctx) => owner.AfterChildrenSageMakerClause(node, ctx);
            protected override void EnterNode(RSSageMakerClause node, TContext ctx) => owner.EnterNodeSageMakerClause(node, ctx);
            protected override void ExitNode(RSSageMakerClause node, TContext ctx) => owner.ExitNodeSageMakerClause(node, ctx);
        }
        /// <summary>
        /// Forwards the hooks of an RSMlFuncLanguageName node to the owner's MlFuncLanguageName
        /// methods. The delegate name, node type and owner method suffix all line up, which is the
        /// pattern to follow when adding a new node type.
        /// </summary>
        private class MlFuncLanguageNameDelegate : AstDelegate<RSMlFuncLanguageName, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public MlFuncLanguageNameDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit passes control straight through. If the owner's VisitMlFuncLanguageName
            /// throws, the exception propagates out of this override unchanged, because nothing
            /// here catches it.
            /// </summary>
            protected override void Visit(RSMlFuncLanguageName node, TContext ctx) => owner.VisitMlFuncLanguageName(node, ctx);
            protected override void BeforeChildren(RSMlFuncLanguageName node, TContext ctx) => owner.BeforeChildrenMlFuncLanguageName(node, ctx);
            protected override void AfterChildren(RSMlFuncLanguageName node, TContext ctx) => owner.AfterChildrenMlFuncLanguageName(node, ctx);
            protected override void EnterNode(RSMlFuncLanguageName node, TContext ctx) => owner.EnterNodeMlFuncLanguageName(node, ctx);
            protected override void ExitNode(RSMlFuncLanguageName node, TContext ctx) => owner.ExitNodeMlFuncLanguageName(node, ctx);
        }
        /// <summary>
        /// Handles RSModelBindingProperty nodes. Its owner methods are distinct from those used for
        /// RSModelBindingRoutineBody just below, even though both node names begin with
        /// ModelBinding.
        /// </summary>
        private class ModelBindingPropertyDelegate : AstDelegate<RSModelBindingProperty, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public ModelBindingPropertyDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwarding for RSModelBindingProperty calls only the owner's
            /// ModelBindingProperty-suffixed methods. No other owner method is reached from this
            /// class.
            /// </summary>
            protected override void Visit(RSModelBindingProperty node, TContext ctx) => owner.VisitModelBindingProperty(node, ctx);
            protected override void BeforeChildren(RSModelBindingProperty node, TContext ctx) => owner.BeforeChildrenModelBindingProperty(node, ctx);
            protected override void AfterChildren(RSModelBindingProperty node, TContext ctx) => owner.AfterChildrenModelBindingProperty(node, ctx);
            protected override void EnterNode(RSModelBindingProperty node, TContext ctx) => owner.EnterNodeModelBindingProperty(node, ctx);
            protected override void ExitNode(RSModelBindingProperty node, TContext ctx) => owner.ExitNodeModelBindingProperty(node, ctx);
        }
        /// <summary>
        /// Handles RSModelBindingRoutineBody nodes. Hooks for this node type never reach the
        /// ModelBindingProperty methods, because each node type has its own delegate and its own
        /// owner targets.
        /// </summary>
        private class ModelBindingRoutineBodyDelegate : AstDelegate<RSModelBindingRoutineBody, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public ModelBindingRoutineBodyDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// For a routine-body node b and context c, this becomes
            /// owner.VisitModelBindingRoutineBody(b, c), with both arguments passed as received.
            /// </summary>
            protected override void Visit(RSModelBindingRoutineBody node, TContext ctx) => owner.VisitModelBindingRoutineBody(node, ctx);
            protected override void BeforeChildren(RSModelBindingRoutineBody node, TContext ctx) => owner.BeforeChildrenModelBindingRoutineBody(node, ctx);
            protected override void AfterChildren(RSModelBindingRoutineBody node, TContext ctx) => owner.AfterChildrenModelBindingRoutineBody(node, ctx);
            protected override void EnterNode(RSModelBindingRoutineBody node, TContext ctx) => owner.EnterNodeModelBindingRoutineBody(node, ctx);
            protected override void ExitNode(RSModelBindingRoutineBody node, TContext ctx) => owner.ExitNodeModelBindingRoutineBody(node, ctx);
        }
        /// <summary>
        /// Binds RSDistkeyColumnAttribute to the owner's DistkeyColumnAttribute methods. It is one
        /// of three column-attribute delegates here, alongside Encode and Sortkey, and each routes
        /// only to its own suffix.
        /// </summary>
        private class DistkeyColumnAttributeDelegate : AstDelegate<RSDistkeyColumnAttribute, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public DistkeyColumnAttributeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSDistkeyColumnAttribute node, TContext ctx) => owner.VisitDistkeyColumnAttribute(node, ctx);
            /// <summary>
            /// The hooks before and after children let the owner wrap whatever the base traversal
            /// does with this attribute's child nodes.
            /// </summary>
            protected override void BeforeChildren(RSDistkeyColumnAttribute node, TContext ctx) => owner.BeforeChildrenDistkeyColumnAttribute(node, ctx);
            protected override void AfterChildren(RSDistkeyColumnAttribute node, TContext ctx) => owner.AfterChildrenDistkeyColumnAttribute(node, ctx);
            protected override void EnterNode(RSDistkeyColumnAttribute node, TContext ctx) => owner.EnterNodeDistkeyColumnAttribute(node, ctx);
            protected override void ExitNode(RSDistkeyColumnAttribute node, TContext ctx) => owner.ExitNodeDistkeyColumnAttribute(node, ctx);
        }
        /// <summary>
        /// Binds RSEncodeColumnAttribute to the owner's EncodeColumnAttribute methods. These are
        /// separate from the EncodeTableOption methods used for the table-level node further down.
        /// </summary>
        private class EncodeColumnAttributeDelegate : AstDelegate<RSEncodeColumnAttribute, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public EncodeColumnAttributeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit for a column encode attribute lands only in VisitEncodeColumnAttribute. The
            /// table-option counterpart is never called from here.
            /// </summary>
            protected override void Visit(RSEncodeColumnAttribute node, TContext ctx) => owner.VisitEncodeColumnAttribute(node, ctx);
            protected override void BeforeChildren(RSEncodeColumnAttribute node, TContext ctx) => owner.BeforeChildrenEncodeColumnAttribute(node, ctx);
            protected override void AfterChildren(RSEncodeColumnAttribute node, TContext ctx) => owner.AfterChildrenEncodeColumnAttribute(node, ctx);
            protected override void EnterNode(RSEncodeColumnAttribute node, TContext ctx) => owner.EnterNodeEncodeColumnAttribute(node, ctx);
            protected override void ExitNode(RSEncodeColumnAttribute node, TContext ctx) => owner.ExitNodeEncodeColumnAttribute(node, ctx);
        }
        /// <summary>
        /// Forwards RSGeneratedAsIdentityBody hooks to the owner's GeneratedAsIdentityBody methods,
        /// with no transformation of the node or the context.
        /// </summary>
        private class GeneratedAsIdentityBodyDelegate : AstDelegate<RSGeneratedAsIdentityBody, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public GeneratedAsIdentityBodyDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSGeneratedAsIdentityBody node, TContext ctx) => owner.VisitGeneratedAsIdentityBody(node, ctx);
            protected override void BeforeChildren(RSGeneratedAsIdentityBody node, TContext ctx) => owner.BeforeChildrenGeneratedAsIdentityBody(node, ctx);
            protected override void AfterChildren(RSGeneratedAsIdentityBody node, TContext ctx) => owner.AfterChildrenGeneratedAsIdentityBody(node, ctx);
            /// <summary>
            /// Entry and exit for this node type reach the owner exactly once per invocation of
            /// these overrides. Any counting or nesting the owner does is kept in its own state or
            /// in ctx.
            /// </summary>
            protected override void EnterNode(RSGeneratedAsIdentityBody node, TContext ctx) => owner.EnterNodeGeneratedAsIdentityBody(node, ctx);
            protected override void ExitNode(RSGeneratedAsIdentityBody node, TContext ctx) => owner.ExitNodeGeneratedAsIdentityBody(node, ctx);
        }
        /// <summary>
        /// Binds RSSortkeyColumnAttribute to the owner's SortkeyColumnAttribute methods, following
        /// the same layout as the Distkey and Encode column-attribute delegates.
        /// </summary>
        private class SortkeyColumnAttributeDelegate : AstDelegate<RSSortkeyColumnAttribute, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public SortkeyColumnAttributeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The node is forwarded as the same reference, so any changes the owner makes to it
            /// stay visible to the rest of the traversal.
            /// </summary>
            protected override void Visit(RSSortkeyColumnAttribute node, TContext ctx) => owner.VisitSortkeyColumnAttribute(node, ctx);
            protected override void BeforeChildren(RSSortkeyColumnAttribute node, TContext ctx) => owner.BeforeChildrenSortkeyColumnAttribute(node, ctx);
            protected override void AfterChildren(RSSortkeyColumnAttribute node, TContext ctx) => owner.AfterChildrenSortkeyColumnAttribute(node, ctx);
            protected override void EnterNode(RSSortkeyColumnAttribute node, TContext ctx) => owner.EnterNodeSortkeyColumnAttribute(node, ctx);
            protected override void ExitNode(RSSortkeyColumnAttribute node, TContext ctx) => owner.ExitNodeSortkeyColumnAttribute(node, ctx);
        }
        /// <summary>
        /// Covers RSRowFormat. RowFormatDelimited and RowFormatSerde have their own delegates and
        /// owner methods, and nothing in this class routes to them.
        /// </summary>
        private class RowFormatDelegate : AstDelegate<RSRowFormat, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public RowFormatDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// A node typed as RSRowFormat reaches VisitRowFormat, and only that owner method is
            /// called for the Visit hook.
            /// </summary>
            protected override void Visit(RSRowFormat node, TContext ctx) => owner.VisitRowFormat(node, ctx);
            protected override void BeforeChildren(RSRowFormat node, TContext ctx) => owner.BeforeChildrenRowFormat(node, ctx);
            protected override void AfterChildren(RSRowFormat node, TContext ctx) => owner.AfterChildrenRowFormat(node, ctx);
            protected override void EnterNode(RSRowFormat node, TContext ctx) => owner.EnterNodeRowFormat(node, ctx);
            protected override void ExitNode(RSRowFormat node, TContext ctx) => owner.ExitNodeRowFormat(node, ctx);
        }
        /// <summary>
        /// Covers RSRowFormatDelimited with its own five owner methods, which are kept apart from
        /// the RowFormat ones above.
        /// </summary>
        private class RowFormatDelimitedDelegate : AstDelegate<RSRowFormatDelimited, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public RowFormatDelimitedDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Worked trace: a delimited row-format node d visited with context c calls
            /// owner.VisitRowFormatDelimited(d, c) and nothing else.
            /// </summary>
            protected override void Visit(RSRowFormatDelimited node, TContext ctx) => owner.VisitRowFormatDelimited(node, ctx);
            protected override void BeforeChildren(RSRowFormatDelimited node, TContext ctx) => owner.BeforeChildrenRowFormatDelimited(node, ctx);
            protected override void AfterChildren(RSRowFormatDelimited node, TContext ctx) => owner.AfterChildrenRowFormatDelimited(node, ctx);
            protected override void EnterNode(RSRowFormatDelimited node, TContext ctx) => owner.EnterNodeRowFormatDelimited(node, ctx);
            protected override void ExitNode(RSRowFormatDelimited node, TContext ctx) => owner.ExitNodeRowFormatDelimited(node, ctx);
        }
        /// <summary>
        /// Covers RSRowFormatSerde, routing each hook to the owner method with the RowFormatSerde
        /// suffix.
        /// </summary>
        private class RowFormatSerdeDelegate : AstDelegate<RSRowFormatSerde, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public RowFormatSerdeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSRowFormatSerde node, TContext ctx) => owner.VisitRowFormatSerde(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren pass the same node reference, so the owner sees the
            /// node in the same state the base traversal leaves it in at each point.
            /// </summary>
            protected override void BeforeChildren(RSRowFormatSerde node, TContext ctx) => owner.BeforeChildrenRowFormatSerde(node, ctx);
            protected override void AfterChildren(RSRowFormatSerde node, TContext ctx) => owner.AfterChildrenRowFormatSerde(node, ctx);
            protected override void EnterNode(RSRowFormatSerde node, TContext ctx) => owner.EnterNodeRowFormatSerde(node, ctx);
            protected override void ExitNode(RSRowFormatSerde node, TContext ctx) => owner.ExitNodeRowFormatSerde(node, ctx);
        }
        /// <summary>
        /// Forwards RSWithSerdeProperties hooks to the owner's WithSerdeProperties methods. This
        /// node type has a separate delegate from RowFormatSerde, so each reaches distinct owner
        /// methods.
        /// </summary>
        private class WithSerdePropertiesDelegate : AstDelegate<RSWithSerdeProperties, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public WithSerdePropertiesDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSWithSerdeProperties node, TContext ctx) => owner.VisitWithSerdeProperties(node, ctx);
            protected override void BeforeChildren(RSWithSerdeProperties node, TContext ctx) => owner.BeforeChildrenWithSerdeProperties(node, ctx);
            protected override void AfterChildren(RSWithSerdeProperties node, TContext ctx) => owner.AfterChildrenWithSerdeProperties(node, ctx);
            protected override void EnterNode(RSWithSerdeProperties node, TContext ctx) => owner.EnterNodeWithSerdeProperties(node, ctx);
            protected override void ExitNode(RSWithSerdeProperties node, TContext ctx) => owner.ExitNodeWithSerdeProperties(node, ctx);
        }
        /// <summary>
        /// Binds RSLocation to the owner's Location methods. Despite the generic-sounding name, it
        /// handles only RSLocation nodes, as fixed by the AstDelegate type argument.
        /// </summary>
        private class LocationDelegate : AstDelegate<RSLocation, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public LocationDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Location nodes reach VisitLocation with the context unchanged, so anything the owner
            /// records lands in the same ctx instance that the caller supplied.
            /// </summary>
            protected override void Visit(RSLocation node, TContext ctx) => owner.VisitLocation(node, ctx);
            protected override void BeforeChildren(RSLocation node, TContext ctx) => owner.BeforeChildrenLocation(node, ctx);
            protected override void AfterChildren(RSLocation node, TContext ctx) => owner.AfterChildrenLocation(node, ctx);
            protected override void EnterNode(RSLocation node, TContext ctx) => owner.EnterNodeLocation(node, ctx);
            protected override void ExitNode(RSLocation node, TContext ctx) => owner.ExitNodeLocation(node, ctx);
        }
        /// <summary>
        /// Forwards RSPartitionedBy hooks to the owner's PartitionedBy methods, one call per hook.
        /// </summary>
        private class PartitionedByDelegate : AstDelegate<RSPartitionedBy, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public PartitionedByDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit forwards without checking node or ctx for null. Under #nullable disable the
            /// compiler issues no warnings about this, so null handling is up to the owner method.
            /// </summary>
            protected override void Visit(RSPartitionedBy node, TContext ctx) => owner.VisitPartitionedBy(node, ctx);
            protected override void BeforeChildren(RSPartitionedBy node, TContext ctx) => owner.BeforeChildrenPartitionedBy(node, ctx);
            protected override void AfterChildren(RSPartitionedBy node, TContext ctx) => owner.AfterChildrenPartitionedBy(node, ctx);
            protected override void EnterNode(RSPartitionedBy node, TContext ctx) => owner.EnterNodePartitionedBy(node, ctx);
            protected override void ExitNode(RSPartitionedBy node, TContext ctx) => owner.ExitNodePartitionedBy(node, ctx);
        }
        /// <summary>
        /// Binds RSStoredAs to the owner's StoredAs methods using the same five-hook pattern.
        /// </summary>
        private class StoredAsDelegate : AstDelegate<RSStoredAs, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public StoredAsDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSStoredAs node, TContext ctx) => owner.VisitStoredAs(node, ctx);
            protected override void BeforeChildren(RSStoredAs node, TContext ctx) => owner.BeforeChildrenStoredAs(node, ctx);
            protected override void AfterChildren(RSStoredAs node, TContext ctx) => owner.AfterChildrenStoredAs(node, ctx);
            protected override void EnterNode(RSStoredAs node, TContext ctx) => owner.EnterNodeStoredAs(node, ctx);
            protected override void ExitNode(RSStoredAs node, TContext ctx) => owner.ExitNodeStoredAs(node, ctx);
        }
        /// <summary>
        /// Binds RSTableProperties to the owner's TableProperties methods.
        /// </summary>
        private class TablePropertiesDelegate : AstDelegate<RSTableProperties, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public TablePropertiesDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSTableProperties node, TContext ctx) => owner.VisitTableProperties(node, ctx);
            protected override void BeforeChildren(RSTableProperties node, TContext ctx) => owner.BeforeChildrenTableProperties(node, ctx);
            /// <summary>
            /// AfterChildren runs the owner's AfterChildrenTableProperties with the same arguments
            /// BeforeChildren received. Any pairing between the two is left to the owner.
            /// </summary>
            protected override void AfterChildren(RSTableProperties node, TContext ctx) => owner.AfterChildrenTableProperties(node, ctx);
            protected override void EnterNode(RSTableProperties node, TContext ctx) => owner.EnterNodeTableProperties(node, ctx);
            protected override void ExitNode(RSTableProperties node, TContext ctx) => owner.ExitNodeTableProperties(node, ctx);
        }
        /// <summary>
        /// Forwards RSAsSelectTableContent hooks to the owner's AsSelectTableContent methods.
        /// </summary>
        private class AsSelectTableContentDelegate : AstDelegate<RSAsSelectTableContent, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public AsSelectTableContentDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSAsSelectTableContent node, TContext ctx) => owner.VisitAsSelectTableContent(node, ctx);
            protected override void BeforeChildren(RSAsSelectTableContent node, TContext ctx) => owner.BeforeChildrenAsSelectTableContent(node, ctx);
            protected override void AfterChildren(RSAsSelectTableContent node, TContext ctx) => owner.AfterChildrenAsSelectTableContent(node, ctx);
            protected override void EnterNode(RSAsSelectTableContent node, TContext ctx) => owner.EnterNodeAsSelectTableContent(node, ctx);
            protected override void ExitNode(RSAsSelectTableContent node, TContext ctx) => owner.ExitNodeAsSelectTableContent(node, ctx);
        }
        /// <summary>
        /// Forwards RSTableElementListWithTrailingConstraints hooks. The constraints inside this
        /// list have their own node type and delegate, the TrailingTableConstraint one that
        /// follows.
        /// </summary>
        private class TableElementListWithTrailingConstraintsDelegate : AstDelegate<RSTableElementListWithTrailingConstraints, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public TableElementListWithTrailingConstraintsDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The list node reaches VisitTableElementListWithTrailingConstraints. Each constraint
            /// within it is dispatched separately through TrailingTableConstraintDelegate, not
            /// through this call.
            /// </summary>
            protected override void Visit(RSTableElementListWithTrailingConstraints node, TContext ctx) => owner.VisitTableElementListWithTrailingConstraints(node, ctx);
            protected override void BeforeChildren(RSTableElementListWithTrailingConstraints node, TContext ctx) => owner.BeforeChildrenTableElementListWithTrailingConstraints(node, ctx);
            protected override void AfterChildren(RSTableElementListWithTrailingConstraints node, TContext ctx) => owner.AfterChildrenTableElementListWithTrailingConstraints(node, ctx);
            protected override void EnterNode(RSTableElementListWithTrailingConstraints node, TContext ctx) => owner.EnterNodeTableElementListWithTrailingConstraints(node, ctx);
            protected override void ExitNode(RSTableElementListWithTrailingConstraints node, TContext ctx) => owner.ExitNodeTableElementListWithTrailingConstraints(node, ctx);
        }
        /// <summary>
        /// Binds RSTrailingTableConstraint to the owner's TrailingTableConstraint methods.
        /// </summary>
        private class TrailingTableConstraintDelegate : AstDelegate<RSTrailingTableConstraint, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public TrailingTableConstraintDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSTrailingTableConstraint node, TContext ctx) => owner.VisitTrailingTableConstraint(node, ctx);
            protected override void BeforeChildren(RSTrailingTableConstraint node, TContext ctx) => owner.BeforeChildrenTrailingTableConstraint(node, ctx);
            protected override void AfterChildren(RSTrailingTableConstraint node, TContext ctx) => owner.AfterChildrenTrailingTableConstraint(node, ctx);
            protected override void EnterNode(RSTrailingTableConstraint node, TContext ctx) => owner.EnterNodeTrailingTableConstraint(node, ctx);
            protected override void ExitNode(RSTrailingTableConstraint node, TContext ctx) => owner.ExitNodeTrailingTableConstraint(node, ctx);
        }
        /// <summary>
        /// Binds RSEncodeTableOption to the owner's EncodeTableOption methods. These are distinct
        /// from the EncodeColumnAttribute methods used for the column-level node.
        /// </summary>
        private class EncodeTableOptionDelegate : AstDelegate<RSEncodeTableOption, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public EncodeTableOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSEncodeTableOption node, TContext ctx) => owner.VisitEncodeTableOption(node, ctx);
            protected override void BeforeChildren(RSEncodeTableOption node, TContext ctx) => owner.BeforeChildrenEncodeTableOption(node, ctx);
            protected override void AfterChildren(RSEncodeTableOption node, TContext ctx) => owner.AfterChildrenEncodeTableOption(node, ctx);
            protected override void EnterNode(RSEncodeTableOption node, TContext ctx) => owner.EnterNodeEncodeTableOption(node, ctx);
            protected override void ExitNode(RSEncodeTableOption node, TContext ctx) => owner.ExitNodeEncodeTableOption(node, ctx);
        }
        /// <summary>
        /// Forwards RSUserPasswordOption hooks to the owner's UserPasswordOption methods. The node
        /// is passed on as received, and nothing from it is read or kept here.
        /// </summary>
        private class UserPasswordOptionDelegate : AstDelegate<RSUserPasswordOption, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public UserPasswordOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSUserPasswordOption node, TContext ctx) => owner.VisitUserPasswordOption(node, ctx);
            protected override void BeforeChildren(RSUserPasswordOption node, TContext ctx) => owner.BeforeChildrenUserPasswordOption(node, ctx);
            protected override void AfterChildren(RSUserPasswordOption node, TContext ctx) => owner.AfterChildrenUserPasswordOption(node, ctx);
            protected override void EnterNode(RSUserPasswordOption node, TContext ctx) => owner.EnterNodeUserPasswordOption(node, ctx);
            protected override void ExitNode(RSUserPasswordOption node, TContext ctx) => owner.ExitNodeUserPasswordOption(node, ctx);
        }
        /// <summary>
        /// Binds RSViewWith to the owner's ViewWith methods.
        /// </summary>
        private class ViewWithDelegate : AstDelegate<RSViewWith, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public ViewWithDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSViewWith node, TContext ctx) => owner.VisitViewWith(node, ctx);
            protected override void BeforeChildren(RSViewWith node, TContext ctx) => owner.BeforeChildrenViewWith(node, ctx);
            protected override void AfterChildren(RSViewWith node, TContext ctx) => owner.AfterChildrenViewWith(node, ctx);
            protected override void EnterNode(RSViewWith node, TContext ctx) => owner.EnterNodeViewWith(node, ctx);
            protected override void ExitNode(RSViewWith node, TContext ctx) => owner.ExitNodeViewWith(node, ctx);
        }
        /// <summary>
        /// Forwards RSAccountPrivilege hooks. Account and namespace privileges are separate node
        /// types, each with its own delegate and owner methods.
        /// </summary>
        private class AccountPrivilegeDelegate : AstDelegate<RSAccountPrivilege, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public AccountPrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// An account-privilege node p visited with context c becomes
            /// owner.VisitAccountPrivilege(p, c). VisitNamespacePrivilege is never reached from
            /// this class.
            /// </summary>
            protected override void Visit(RSAccountPrivilege node, TContext ctx) => owner.VisitAccountPrivilege(node, ctx);
            protected override void BeforeChildren(RSAccountPrivilege node, TContext ctx) => owner.BeforeChildrenAccountPrivilege(node, ctx);
            protected override void AfterChildren(RSAccountPrivilege node, TContext ctx) => owner.AfterChildrenAccountPrivilege(node, ctx);
            protected override void EnterNode(RSAccountPrivilege node, TContext ctx) => owner.EnterNodeAccountPrivilege(node, ctx);
            protected override void ExitNode(RSAccountPrivilege node, TContext ctx) => owner.ExitNodeAccountPrivilege(node, ctx);
        }
        /// <summary>
        /// Forwards RSNamespacePrivilege hooks to the owner's NamespacePrivilege methods.
        /// </summary>
        private class NamespacePrivilegeDelegate : AstDelegate<RSNamespacePrivilege, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public NamespacePrivilegeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSNamespacePrivilege node, TContext ctx) => owner.VisitNamespacePrivilege(node, ctx);
            protected override void BeforeChildren(RSNamespacePrivilege node, TContext ctx) => owner.BeforeChildrenNamespacePrivilege(node, ctx);
            protected override void AfterChildren(RSNamespacePrivilege node, TContext ctx) => owner.AfterChildrenNamespacePrivilege(node, ctx);
            protected override void EnterNode(RSNamespacePrivilege node, TContext ctx) => owner.EnterNodeNamespacePrivilege(node, ctx);
            protected override void ExitNode(RSNamespacePrivilege node, TContext ctx) => owner.ExitNodeNamespacePrivilege(node, ctx);
        }
        /// <summary>
        /// Binds RSRLSPolicyClause to the owner's RLSPolicyClause methods, the same five-hook
        /// pattern as the other delegates.
        /// </summary>
        private class RLSPolicyClauseDelegate : AstDelegate<RSRLSPolicyClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;
            public RLSPolicyClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(RSRLSPolicyClause node, TContext ctx) => owner.VisitRLSPolicyClause(node, ctx);
            protected override void BeforeChildren(RSRLSPolicyClause node, TContext ctx) => owner.BeforeChildrenRLSPolicyClause(node, ctx);
            protected override void AfterChildren(RSRLSPolicyClause node, TContext ctx) => owner.AfterChildrenRLSPolicyClause(node, ctx);
            protected override void EnterNode(RSRLSPolicyClause node, TContext ctx) => owner.EnterNodeRLSPolicyClause(node, ctx);
            protected override void ExitNode(RSRLSPolicyClause node, TContext ctx) => owner.ExitNodeRLSPolicyClause(node, ctx);
        }
        private partial class ViaCatalogOptionDelegate : AstDelegate<RSViaCatalogOption, TContext>
        {
            /// <summary>
            /// Holds the provider that ViaCatalogOption hooks forward to. Like every other owner
            /// field here, it is assigned only in the constructor.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;
            /// <summary>
            /// Builds AstDelegate from the request first and then stores the owner, in the same
            /// order as every other delegate constructor here.
            /// </summary>
            public ViaCatalogOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        }
        #endregion

    }
}
