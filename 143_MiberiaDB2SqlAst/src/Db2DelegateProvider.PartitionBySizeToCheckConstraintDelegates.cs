/*
 * Adapts the provider's per-node-type handler methods to the AstDelegate hook model for a range of
 * DB2 node types, from size-based partitioning through check constraints. Each nested delegate is
 * bound to one node type and keeps a readonly reference to the provider that creates it. When the
 * visitor machinery invokes a hook on the delegate, it passes the node and context unchanged to
 * the provider method of the same hook and node name, so behaviour is customised by overriding
 * provider methods rather than the delegates. Nothing is returned from the hooks, so any result
 * must be written into the context or into provider state. The delegates keep no other state, so
 * one instance handles any number of nodes.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// A <seealso cref="Db2DelegateProvider{TContext}"/>.
    /// </summary>
    [DelegateProviderRoot(1, 515)]
    public abstract partial class Db2DelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
            private partial class PartitionBySizeDelegate : AstDelegate<Db2PartitionBySize, TContext>
            {
                /// <summary>
                /// Forwards entry to the provider method of the same name, passing the
                /// size-partitioning node and the context unchanged.
                /// </summary>
                protected override void EnterNode(Db2PartitionBySize node, TContext ctx) => owner.EnterNodePartitionBySize(node, ctx);
                /// <summary>
                /// Pairs with EnterNode above. Any provider state opened on entry can be closed
                /// here for the same node.
                /// </summary>
                protected override void ExitNode(Db2PartitionBySize node, TContext ctx) => owner.ExitNodePartitionBySize(node, ctx);
            } // PartitionBySizeDelegate

            /// <summary>
            /// This is the first delegate with the full set of five overrides. Each of its hooks
            /// forwards to a provider method named after the hook plus PartitioningKey, and the
            /// delegates below repeat this shape for their own node types.
            /// </summary>
            private class PartitioningKeyDelegate : AstDelegate<Db2PartitioningKey, TContext>
            {
                /// <summary>
                /// Set once in the constructor and never reassigned. Each hook dereferences it, so
                /// constructing the delegate with a null owner fails with a NullReferenceException
                /// at the first hook call rather than at construction.
                /// </summary>
                private readonly Db2DelegateProvider<TContext> owner;
                /// <summary>
                /// The VisitorRequest goes straight to the AstDelegate base constructor, which runs
                /// before the owner field is assigned. The delegate itself does nothing else with
                /// the request.
                /// </summary>
                public PartitioningKeyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// Passes the same node instance and context through without any checks. A null
                /// node reaches the provider method as null, and exceptions thrown there propagate
                /// to whoever invoked the hook.
                /// </summary>
                protected override void Visit(Db2PartitioningKey node, TContext ctx) => owner.VisitPartitioningKey(node, ctx);
                /// <summary>
                /// Only forwards the call; the delegate does not itself decide when child nodes are
                /// handled relative to this call.
                /// </summary>
                protected override void BeforeChildren(Db2PartitioningKey node, TContext ctx) => owner.BeforeChildrenPartitioningKey(node, ctx);
                protected override void AfterChildren(Db2PartitioningKey node, TContext ctx) => owner.AfterChildrenPartitioningKey(node, ctx);
                protected override void EnterNode(Db2PartitioningKey node, TContext ctx) => owner.EnterNodePartitioningKey(node, ctx);
                protected override void ExitNode(Db2PartitioningKey node, TContext ctx) => owner.ExitNodePartitioningKey(node, ctx);
            } // PartitioningKeyDelegate
        
            /// <summary>
            /// Routes all five hooks for Db2PartitionRangeWidth nodes to the provider's
            /// PartitionRangeWidth methods, with the same owner binding as the delegates around it.
            /// </summary>
            private class PartitionRangeWidthDelegate : AstDelegate<Db2PartitionRangeWidth, TContext>
            {
                /// <summary>
                /// The provider reference is readonly, so a delegate instance always reports to the
                /// provider that built it.
                /// </summary>
                private readonly Db2DelegateProvider<TContext> owner;
                public PartitionRangeWidthDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// The provider's VisitPartitionRangeWidth receives the statically typed
                /// range-width node, so no cast is needed on either side.
                /// </summary>
                protected override void Visit(Db2PartitionRangeWidth node, TContext ctx) => owner.VisitPartitionRangeWidth(node, ctx);
                protected override void BeforeChildren(Db2PartitionRangeWidth node, TContext ctx) => owner.BeforeChildrenPartitionRangeWidth(node, ctx);
                protected override void AfterChildren(Db2PartitionRangeWidth node, TContext ctx) => owner.AfterChildrenPartitionRangeWidth(node, ctx);
                protected override void EnterNode(Db2PartitionRangeWidth node, TContext ctx) => owner.EnterNodePartitionRangeWidth(node, ctx);
                protected override void ExitNode(Db2PartitionRangeWidth node, TContext ctx) => owner.ExitNodePartitionRangeWidth(node, ctx);
            } // PartitionRangeWidthDelegate
        
            /// <summary>
            /// Forwards the five hooks for Db2PartitionElement nodes. The hooks hold no state, so
            /// the same instance can serve any number of partition elements in a tree.
            /// </summary>
            private class PartitionElementDelegate : AstDelegate<Db2PartitionElement, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                /// <summary>
                /// Stores the owner after handing the request to the base class; the delegate keeps
                /// no other fields.
                /// </summary>
                public PartitionElementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// The provider's method has the last word on what visiting a partition element
                /// means; this override adds no behaviour of its own.
                /// </summary>
                protected override void Visit(Db2PartitionElement node, TContext ctx) => owner.VisitPartitionElement(node, ctx);
                protected override void BeforeChildren(Db2PartitionElement node, TContext ctx) => owner.BeforeChildrenPartitionElement(node, ctx);
                protected override void AfterChildren(Db2PartitionElement node, TContext ctx) => owner.AfterChildrenPartitionElement(node, ctx);
                protected override void EnterNode(Db2PartitionElement node, TContext ctx) => owner.EnterNodePartitionElement(node, ctx);
                protected override void ExitNode(Db2PartitionElement node, TContext ctx) => owner.ExitNodePartitionElement(node, ctx);
            } // PartitionElementDelegate
        
            /// <summary>
            /// Binds Db2PartitionHashSpace nodes to the provider's PartitionHashSpace hooks.
            /// Overriding those provider methods is how a concrete provider reacts to this node
            /// type.
            /// </summary>
            private class PartitionHashSpaceDelegate : AstDelegate<Db2PartitionHashSpace, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public PartitionHashSpaceDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// Forwards the hash-space node and context unchanged; the context is the only
                /// channel for results, since the hook returns nothing.
                /// </summary>
                protected override void Visit(Db2PartitionHashSpace node, TContext ctx) => owner.VisitPartitionHashSpace(node, ctx);
                protected override void BeforeChildren(Db2PartitionHashSpace node, TContext ctx) => owner.BeforeChildrenPartitionHashSpace(node, ctx);
                protected override void AfterChildren(Db2PartitionHashSpace node, TContext ctx) => owner.AfterChildrenPartitionHashSpace(node, ctx);
                protected override void EnterNode(Db2PartitionHashSpace node, TContext ctx) => owner.EnterNodePartitionHashSpace(node, ctx);
                protected override void ExitNode(Db2PartitionHashSpace node, TContext ctx) => owner.ExitNodePartitionHashSpace(node, ctx);
            } // PartitionHashSpaceDelegate
        
            /// <summary>
            /// Delegate for Db2PartitioningClause nodes. Its five hooks map one to one onto the
            /// provider methods with the PartitioningClause suffix.
            /// </summary>
            private class PartitioningClauseDelegate : AstDelegate<Db2PartitioningClause, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public PartitioningClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// Handling of the whole partitioning clause is left entirely to
                /// VisitPartitioningClause on the provider.
                /// </summary>
                protected override void Visit(Db2PartitioningClause node, TContext ctx) => owner.VisitPartitioningClause(node, ctx);
                protected override void BeforeChildren(Db2PartitioningClause node, TContext ctx) => owner.BeforeChildrenPartitioningClause(node, ctx);
                /// <summary>
                /// The after-children hook is forwarded like the others; any bookkeeping that spans
                /// the clause's children belongs in the provider method.
                /// </summary>
                protected override void AfterChildren(Db2PartitioningClause node, TContext ctx) => owner.AfterChildrenPartitioningClause(node, ctx);
                protected override void EnterNode(Db2PartitioningClause node, TContext ctx) => owner.EnterNodePartitioningClause(node, ctx);
                protected override void ExitNode(Db2PartitioningClause node, TContext ctx) => owner.ExitNodePartitioningClause(node, ctx);
            } // PartitioningClauseDelegate
        
            /// <summary>
            /// Routes the hooks for Db2PartitionTablespace nodes to the provider, following the
            /// same owner-forwarding pattern.
            /// </summary>
            private class PartitionTablespaceDelegate : AstDelegate<Db2PartitionTablespace, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public PartitionTablespaceDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// The node type of the override matches the provider method's parameter, so the
                /// call binds directly with no conversion.
                /// </summary>
                protected override void Visit(Db2PartitionTablespace node, TContext ctx) => owner.VisitPartitionTablespace(node, ctx);
                protected override void BeforeChildren(Db2PartitionTablespace node, TContext ctx) => owner.BeforeChildrenPartitionTablespace(node, ctx);
                protected override void AfterChildren(Db2PartitionTablespace node, TContext ctx) => owner.AfterChildrenPartitionTablespace(node, ctx);
                protected override void EnterNode(Db2PartitionTablespace node, TContext ctx) => owner.EnterNodePartitionTablespace(node, ctx);
                protected override void ExitNode(Db2PartitionTablespace node, TContext ctx) => owner.ExitNodePartitionTablespace(node, ctx);
            } // PartitionTablespaceDelegate
        
            /// <summary>
            /// Delegate for Db2StartingEndingClauseElement nodes. The provider methods it calls
            /// carry the StartingEndingClauseElement suffix, without the Db2 prefix.
            /// </summary>
            private class StartingEndingClauseElementDelegate : AstDelegate<Db2StartingEndingClauseElement, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public StartingEndingClauseElementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// A thrown exception in the provider's handler is not caught here and aborts the
                /// hook call for this node.
                /// </summary>
                protected override void Visit(Db2StartingEndingClauseElement node, TContext ctx) => owner.VisitStartingEndingClauseElement(node, ctx);
                protected override void BeforeChildren(Db2StartingEndingClauseElement node, TContext ctx) => owner.BeforeChildrenStartingEndingClauseElement(node, ctx);
                protected override void AfterChildren(Db2StartingEndingClauseElement node, TContext ctx) => owner.AfterChildrenStartingEndingClauseElement(node, ctx);
                protected override void EnterNode(Db2StartingEndingClauseElement node, TContext ctx) => owner.EnterNodeStartingEndingClauseElement(node, ctx);
                protected override void ExitNode(Db2StartingEndingClauseElement node, TContext ctx) => owner.ExitNodeStartingEndingClauseElement(node, ctx);
            } // StartingEndingClauseElementDelegate
        
            /// <summary>
            /// Forwards the hooks for Db2StartingEndingOptions nodes to the matching provider
            /// methods.
            /// </summary>
            private class StartingEndingOptionsDelegate : AstDelegate<Db2StartingEndingOptions, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public StartingEndingOptionsDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// Passes the options node through unchanged. The delegate does not inspect which
                /// options are present.
                /// </summary>
                protected override void Visit(Db2StartingEndingOptions node, TContext ctx) => owner.VisitStartingEndingOptions(node, ctx);
                protected override void BeforeChildren(Db2StartingEndingOptions node, TContext ctx) => owner.BeforeChildrenStartingEndingOptions(node, ctx);
                protected override void AfterChildren(Db2StartingEndingOptions node, TContext ctx) => owner.AfterChildrenStartingEndingOptions(node, ctx);
                protected override void EnterNode(Db2StartingEndingOptions node, TContext ctx) => owner.EnterNodeStartingEndingOptions(node, ctx);
                protected override void ExitNode(Db2StartingEndingOptions node, TContext ctx) => owner.ExitNodeStartingEndingOptions(node, ctx);
            } // StartingEndingOptionsDelegate
        
            /// <summary>
            /// Binds Db2RangePartitionSpec nodes to the provider's RangePartitionSpec hooks.
            /// </summary>
            private class RangePartitionSpecDelegate : AstDelegate<Db2RangePartitionSpec, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public RangePartitionSpecDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// The visit hook is a pure relay; changing how range partition specs are handled
                /// means overriding VisitRangePartitionSpec on the provider.
                /// </summary>
                protected override void Visit(Db2RangePartitionSpec node, TContext ctx) => owner.VisitRangePartitionSpec(node, ctx);
                protected override void BeforeChildren(Db2RangePartitionSpec node, TContext ctx) => owner.BeforeChildrenRangePartitionSpec(node, ctx);
                protected override void AfterChildren(Db2RangePartitionSpec node, TContext ctx) => owner.AfterChildrenRangePartitionSpec(node, ctx);
                protected override void EnterNode(Db2RangePartitionSpec node, TContext ctx) => owner.EnterNodeRangePartitionSpec(node, ctx);
                protected override void ExitNode(Db2RangePartitionSpec node, TContext ctx) => owner.ExitNodeRangePartitionSpec(node, ctx);
            } // RangePartitionSpecDelegate
        
            /// <summary>
            /// Delegate for Db2TablespaceDefinition nodes, forwarding each of its five hooks to the
            /// TablespaceDefinition methods of the owner.
            /// </summary>
            private class TablespaceDefinitionDelegate : AstDelegate<Db2TablespaceDefinition, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public TablespaceDefinitionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// The owner's method receives the definition node exactly as the hook got it,
                /// along with the caller's context.
                /// </summary>
                protected override void Visit(Db2TablespaceDefinition node, TContext ctx) => owner.VisitTablespaceDefinition(node, ctx);
                protected override void BeforeChildren(Db2TablespaceDefinition node, TContext ctx) => owner.BeforeChildrenTablespaceDefinition(node, ctx);
                protected override void AfterChildren(Db2TablespaceDefinition node, TContext ctx) => owner.AfterChildrenTablespaceDefinition(node, ctx);
                protected override void EnterNode(Db2TablespaceDefinition node, TContext ctx) => owner.EnterNodeTablespaceDefinition(node, ctx);
                protected override void ExitNode(Db2TablespaceDefinition node, TContext ctx) => owner.ExitNodeTablespaceDefinition(node, ctx);
            } // TablespaceDefinitionDelegate
        
            /// <summary>
            /// Routes hooks for Db2TablespaceClause nodes. This is a separate type from the
            /// tablespace definition above, with its own set of provider methods.
            /// </summary>
            private class TablespaceClauseDelegate : AstDelegate<Db2TablespaceClause, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public TablespaceClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// Forwards to VisitTablespaceClause; no result flows back through this override.
                /// </summary>
                protected override void Visit(Db2TablespaceClause node, TContext ctx) => owner.VisitTablespaceClause(node, ctx);
                protected override void BeforeChildren(Db2TablespaceClause node, TContext ctx) => owner.BeforeChildrenTablespaceClause(node, ctx);
                protected override void AfterChildren(Db2TablespaceClause node, TContext ctx) => owner.AfterChildrenTablespaceClause(node, ctx);
                protected override void EnterNode(Db2TablespaceClause node, TContext ctx) => owner.EnterNodeTablespaceClause(node, ctx);
                protected override void ExitNode(Db2TablespaceClause node, TContext ctx) => owner.ExitNodeTablespaceClause(node, ctx);
            } // TablespaceClauseDelegate
        
            /// <summary>
            /// Delegate for Db2TablespaceDatabaseOption nodes, following the same five-hook
            /// forwarding shape.
            /// </summary>
            private class TablespaceDatabaseOptionDelegate : AstDelegate<Db2TablespaceDatabaseOption, TContext>
            {
                private readonly Db2DelegateProvider<TContext> owner;
                public TablespaceDatabaseOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
        
                /// <summary>
                /// The database-option node goes to the provider unchanged, and any validation of
                /// it must happen in the provider method.
                /// </summary>
                protected override void Visit(Db2TablespaceDatabaseOption node, TContext ctx) => owner.VisitTablespaceDatabaseOption(node, ctx);
                protected override void BeforeChildren(Db2TablespaceDatabaseOption node, TContext ctx) => owner.BeforeChildrenTablespaceDatabaseOption(node, ctx);
                protected override void AfterChildren(Db2TablespaceDatabaseOption node, TContext ctx) => owner.AfterChildrenTablespaceDatabaseOption(node, ctx);
                protected override void EnterNode(Db2TablespaceDatabaseOption node, TContext ctx) => owner.EnterNodeTablespaceDatabaseOption(node, ctx);
                protected override void ExitNode(Db2TablespaceDatabaseOption node, TContext ctx) => owner.ExitNodeTablespaceDatabaseOption(node, ctx);
            } // TablespaceDatabaseOptionDelegate
        
        /// <summary>
        /// From here on, the constructors use a block body instead of an expression body. The
        /// effect is the same: the request goes to the base and the owner is stored.
        /// </summary>
        private class ValueCompressionDelegate : AstDelegate<Db2ValueCompression, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        /// <summary>
        /// Assigns the owner in a block body. This behaves the same as the expression-bodied
        /// constructors above it.
        /// </summary>
        public ValueCompressionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Forwards value-compression nodes to VisitValueCompression on the provider.
        /// </summary>
        protected override void Visit(Db2ValueCompression node, TContext ctx) => owner.VisitValueCompression(node, ctx);
        protected override void BeforeChildren(Db2ValueCompression node, TContext ctx) => owner.BeforeChildrenValueCompression(node, ctx);
        protected override void AfterChildren(Db2ValueCompression node, TContext ctx) => owner.AfterChildrenValueCompression(node, ctx);
        protected override void EnterNode(Db2ValueCompression node, TContext ctx) => owner.EnterNodeValueCompression(node, ctx);
        protected override void ExitNode(Db2ValueCompression node, TContext ctx) => owner.ExitNodeValueCompression(node, ctx);
    } // ValueCompressionDelegate
        
        /// <summary>
        /// Routes hooks for Db2Pctfree nodes to the provider's Pctfree methods, which keep the
        /// node's unusual casing as it stands.
        /// </summary>
        private class PctfreeDelegate : AstDelegate<Db2Pctfree, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public PctfreeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Any reading of the node's numeric setting happens in the provider, because the delegate
        /// never inspects the node.
        /// </summary>
        protected override void Visit(Db2Pctfree node, TContext ctx) => owner.VisitPctfree(node, ctx);
        protected override void BeforeChildren(Db2Pctfree node, TContext ctx) => owner.BeforeChildrenPctfree(node, ctx);
        protected override void AfterChildren(Db2Pctfree node, TContext ctx) => owner.AfterChildrenPctfree(node, ctx);
        protected override void EnterNode(Db2Pctfree node, TContext ctx) => owner.EnterNodePctfree(node, ctx);
        protected override void ExitNode(Db2Pctfree node, TContext ctx) => owner.ExitNodePctfree(node, ctx);
    } // PctfreeDelegate
        
        /// <summary>
        /// Delegate for Db2SequenceKeySpec nodes. The specification node and its elements below
        /// have separate delegates and separate provider methods.
        /// </summary>
        private class SequenceKeySpecDelegate : AstDelegate<Db2SequenceKeySpec, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public SequenceKeySpecDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Handles the specification node as a whole; its elements reach the provider through
        /// SequenceKeySpecElementDelegate when they are themselves visited.
        /// </summary>
        protected override void Visit(Db2SequenceKeySpec node, TContext ctx) => owner.VisitSequenceKeySpec(node, ctx);
        protected override void BeforeChildren(Db2SequenceKeySpec node, TContext ctx) => owner.BeforeChildrenSequenceKeySpec(node, ctx);
        protected override void AfterChildren(Db2SequenceKeySpec node, TContext ctx) => owner.AfterChildrenSequenceKeySpec(node, ctx);
        protected override void EnterNode(Db2SequenceKeySpec node, TContext ctx) => owner.EnterNodeSequenceKeySpec(node, ctx);
        protected override void ExitNode(Db2SequenceKeySpec node, TContext ctx) => owner.ExitNodeSequenceKeySpec(node, ctx);
    } // SequenceKeySpecDelegate
        
        /// <summary>
        /// Forwards the five hooks for single Db2SequenceKeySpecElement nodes.
        /// </summary>
        private class SequenceKeySpecElementDelegate : AstDelegate<Db2SequenceKeySpecElement, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public SequenceKeySpecElementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Passes one element at a time. Collecting elements across calls would need state kept in
        /// the context or the provider, since the delegate has none.
        /// </summary>
        protected override void Visit(Db2SequenceKeySpecElement node, TContext ctx) => owner.VisitSequenceKeySpecElement(node, ctx);
        protected override void BeforeChildren(Db2SequenceKeySpecElement node, TContext ctx) => owner.BeforeChildrenSequenceKeySpecElement(node, ctx);
        protected override void AfterChildren(Db2SequenceKeySpecElement node, TContext ctx) => owner.AfterChildrenSequenceKeySpecElement(node, ctx);
        protected override void EnterNode(Db2SequenceKeySpecElement node, TContext ctx) => owner.EnterNodeSequenceKeySpecElement(node, ctx);
        protected override void ExitNode(Db2SequenceKeySpecElement node, TContext ctx) => owner.ExitNodeSequenceKeySpecElement(node, ctx);
    } // SequenceKeySpecElementDelegate
        
        /// <summary>
        /// Binds Db2StartingClause nodes to the provider's StartingClause hooks, separately from
        /// the combined starting and ending element delegate above.
        /// </summary>
        private class StartingClauseDelegate : AstDelegate<Db2StartingClause, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public StartingClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Forwards the starting-clause node unchanged to VisitStartingClause.
        /// </summary>
        protected override void Visit(Db2StartingClause node, TContext ctx) => owner.VisitStartingClause(node, ctx);
        protected override void BeforeChildren(Db2StartingClause node, TContext ctx) => owner.BeforeChildrenStartingClause(node, ctx);
        protected override void AfterChildren(Db2StartingClause node, TContext ctx) => owner.AfterChildrenStartingClause(node, ctx);
        protected override void EnterNode(Db2StartingClause node, TContext ctx) => owner.EnterNodeStartingClause(node, ctx);
        protected override void ExitNode(Db2StartingClause node, TContext ctx) => owner.ExitNodeStartingClause(node, ctx);
    } // StartingClauseDelegate
        
        /// <summary>
        /// Delegate for Db2VolatileOption nodes, with the same owner-forwarding hooks.
        /// </summary>
        private class VolatileOptionDelegate : AstDelegate<Db2VolatileOption, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public VolatileOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// The option node is relayed as is; the delegate adds no defaults or checks.
        /// </summary>
        protected override void Visit(Db2VolatileOption node, TContext ctx) => owner.VisitVolatileOption(node, ctx);
        protected override void BeforeChildren(Db2VolatileOption node, TContext ctx) => owner.BeforeChildrenVolatileOption(node, ctx);
        protected override void AfterChildren(Db2VolatileOption node, TContext ctx) => owner.AfterChildrenVolatileOption(node, ctx);
        protected override void EnterNode(Db2VolatileOption node, TContext ctx) => owner.EnterNodeVolatileOption(node, ctx);
        protected override void ExitNode(Db2VolatileOption node, TContext ctx) => owner.ExitNodeVolatileOption(node, ctx);
    } // VolatileOptionDelegate
        
        /// <summary>
        /// Routes hooks for Db2Values nodes to the provider's Values methods.
        /// </summary>
        private class ValuesDelegate : AstDelegate<Db2Values, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public ValuesDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Hands the values node to VisitValues; the order of any values inside it is left to the
        /// node and the provider.
        /// </summary>
        protected override void Visit(Db2Values node, TContext ctx) => owner.VisitValues(node, ctx);
        protected override void BeforeChildren(Db2Values node, TContext ctx) => owner.BeforeChildrenValues(node, ctx);
        protected override void AfterChildren(Db2Values node, TContext ctx) => owner.AfterChildrenValues(node, ctx);
        protected override void EnterNode(Db2Values node, TContext ctx) => owner.EnterNodeValues(node, ctx);
        protected override void ExitNode(Db2Values node, TContext ctx) => owner.ExitNodeValues(node, ctx);
    } // ValuesDelegate
        
        /// <summary>
        /// Delegate for Db2Replicated nodes, forwarding each hook to the Replicated provider
        /// methods.
        /// </summary>
        private class ReplicatedDelegate : AstDelegate<Db2Replicated, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public ReplicatedDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Pure relay to VisitReplicated, with the context passed through for the provider's use.
        /// </summary>
        protected override void Visit(Db2Replicated node, TContext ctx) => owner.VisitReplicated(node, ctx);
        protected override void BeforeChildren(Db2Replicated node, TContext ctx) => owner.BeforeChildrenReplicated(node, ctx);
        protected override void AfterChildren(Db2Replicated node, TContext ctx) => owner.AfterChildrenReplicated(node, ctx);
        protected override void EnterNode(Db2Replicated node, TContext ctx) => owner.EnterNodeReplicated(node, ctx);
        protected override void ExitNode(Db2Replicated node, TContext ctx) => owner.ExitNodeReplicated(node, ctx);
    } // ReplicatedDelegate
        
        /// <summary>
        /// Forwards the hooks for Db2SequenceGeneratorElement nodes to the matching provider
        /// methods.
        /// </summary>
        private class SequenceGeneratorElementDelegate : AstDelegate<Db2SequenceGeneratorElement, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public SequenceGeneratorElementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Each generator element is delivered on its own call, with no grouping done by the
        /// delegate.
        /// </summary>
        protected override void Visit(Db2SequenceGeneratorElement node, TContext ctx) => owner.VisitSequenceGeneratorElement(node, ctx);
        protected override void BeforeChildren(Db2SequenceGeneratorElement node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorElement(node, ctx);
        protected override void AfterChildren(Db2SequenceGeneratorElement node, TContext ctx) => owner.AfterChildrenSequenceGeneratorElement(node, ctx);
        protected override void EnterNode(Db2SequenceGeneratorElement node, TContext ctx) => owner.EnterNodeSequenceGeneratorElement(node, ctx);
        protected override void ExitNode(Db2SequenceGeneratorElement node, TContext ctx) => owner.ExitNodeSequenceGeneratorElement(node, ctx);
    } // SequenceGeneratorElementDelegate
        /// <summary>
        /// Binds Db2WithRestrictOnDrop nodes to the provider's WithRestrictOnDrop hooks.
        /// </summary>
        private class WithRestrictOnDropDelegate : AstDelegate<Db2WithRestrictOnDrop, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public WithRestrictOnDropDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Relays the node unchanged; the provider's override decides what the presence of this
        /// node means for the context.
        /// </summary>
        protected override void Visit(Db2WithRestrictOnDrop node, TContext ctx) => owner.VisitWithRestrictOnDrop(node, ctx);
        protected override void BeforeChildren(Db2WithRestrictOnDrop node, TContext ctx) => owner.BeforeChildrenWithRestrictOnDrop(node, ctx);
        protected override void AfterChildren(Db2WithRestrictOnDrop node, TContext ctx) => owner.AfterChildrenWithRestrictOnDrop(node, ctx);
        protected override void EnterNode(Db2WithRestrictOnDrop node, TContext ctx) => owner.EnterNodeWithRestrictOnDrop(node, ctx);
        protected override void ExitNode(Db2WithRestrictOnDrop node, TContext ctx) => owner.ExitNodeWithRestrictOnDrop(node, ctx);
    } // WithRestrictOnDropDelegate

        /// <summary>
        /// Delegate for Db2SecurityPolicy nodes, following the same forwarding pattern.
        /// </summary>
        private class SecurityPolicyDelegate : AstDelegate<Db2SecurityPolicy, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public SecurityPolicyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Forwards to VisitSecurityPolicy. The delegate does not read the policy's contents.
        /// </summary>
        protected override void Visit(Db2SecurityPolicy node, TContext ctx) => owner.VisitSecurityPolicy(node, ctx);
        protected override void BeforeChildren(Db2SecurityPolicy node, TContext ctx) => owner.BeforeChildrenSecurityPolicy(node, ctx);
        protected override void AfterChildren(Db2SecurityPolicy node, TContext ctx) => owner.AfterChildrenSecurityPolicy(node, ctx);
        protected override void EnterNode(Db2SecurityPolicy node, TContext ctx) => owner.EnterNodeSecurityPolicy(node, ctx);
        protected override void ExitNode(Db2SecurityPolicy node, TContext ctx) => owner.ExitNodeSecurityPolicy(node, ctx);
    } // SecurityPolicyDelegate

        /// <summary>
        /// Routes hooks for Db2AsResultTable nodes to the provider's AsResultTable methods.
        /// </summary>
        private class AsResultTableDelegate : AstDelegate<Db2AsResultTable, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public AsResultTableDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Passes the result-table node and context straight through to the provider.
        /// </summary>
        protected override void Visit(Db2AsResultTable node, TContext ctx) => owner.VisitAsResultTable(node, ctx);
        protected override void BeforeChildren(Db2AsResultTable node, TContext ctx) => owner.BeforeChildrenAsResultTable(node, ctx);
        protected override void AfterChildren(Db2AsResultTable node, TContext ctx) => owner.AfterChildrenAsResultTable(node, ctx);
        protected override void EnterNode(Db2AsResultTable node, TContext ctx) => owner.EnterNodeAsResultTable(node, ctx);
        protected override void ExitNode(Db2AsResultTable node, TContext ctx) => owner.ExitNodeAsResultTable(node, ctx);
    } // AsResultTableDelegate

        /// <summary>
        /// Delegate for Db2BusinessTimeWithoutOverlaps nodes, with each hook forwarded by name.
        /// </summary>
        private class BusinessTimeWithoutOverlapsDelegate : AstDelegate<Db2BusinessTimeWithoutOverlaps, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public BusinessTimeWithoutOverlapsDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// The provider's VisitBusinessTimeWithoutOverlaps receives the node unchanged, and any
        /// checks on it are made there.
        /// </summary>
        protected override void Visit(Db2BusinessTimeWithoutOverlaps node, TContext ctx) => owner.VisitBusinessTimeWithoutOverlaps(node, ctx);
        protected override void BeforeChildren(Db2BusinessTimeWithoutOverlaps node, TContext ctx) => owner.BeforeChildrenBusinessTimeWithoutOverlaps(node, ctx);
        protected override void AfterChildren(Db2BusinessTimeWithoutOverlaps node, TContext ctx) => owner.AfterChildrenBusinessTimeWithoutOverlaps(node, ctx);
        protected override void EnterNode(Db2BusinessTimeWithoutOverlaps node, TContext ctx) => owner.EnterNodeBusinessTimeWithoutOverlaps(node, ctx);
        protected override void ExitNode(Db2BusinessTimeWithoutOverlaps node, TContext ctx) => owner.ExitNodeBusinessTimeWithoutOverlaps(node, ctx);
    } // BusinessTimeWithoutOverlapsDelegate

        /// <summary>
        /// Binds Db2CcsiClause nodes to the provider's CcsiClause hooks, using the name as it
        /// stands.
        /// </summary>
        private class CcsiClauseDelegate : AstDelegate<Db2CcsiClause, TContext>
    {
        private readonly Db2DelegateProvider<TContext> owner;
        public CcsiClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Forwards the clause node and context with no conversion.
        /// </summary>
        protected override void Visit(Db2CcsiClause node, TContext ctx) => owner.VisitCcsiClause(node, ctx);
        protected override void BeforeChildren(Db2CcsiClause node, TContext ctx) => owner.BeforeChildrenCcsiClause(node, ctx);
        protected override void AfterChildren(Db2CcsiClause node, TContext ctx) => owner.AfterChildrenCcsiClause(node, ctx);
        protected override void EnterNode(Db2CcsiClause node, TContext ctx) => owner.EnterNodeCcsiClause(node, ctx);
        protected override void ExitNode(Db2CcsiClause node, TContext ctx) => owner.ExitNodeCcsiClause(node, ctx);
    } // CcsiClauseDelegate

        private partial class CheckConstraintDefinitionDelegate : AstDelegate<Db2CheckConstraintDefinition, TContext>
    {
        /// <summary>
        /// Holds the provider whose check-constraint handlers the hooks below call.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;
        /// <summary>
        /// Like the other constructors, this one stores the owner only after the base class has
        /// taken the request.
        /// </summary>
        public CheckConstraintDefinitionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        
        /// <summary>
        /// Unlike the other delegates, this one casts the DB2 node to the ANSI
        /// SqlCheckConstraintDefinition before calling the provider. Because overload resolution
        /// uses the static type, the call binds to an owner method that accepts the ANSI node type.
        /// </summary>
        protected override void Visit(Db2CheckConstraintDefinition node, TContext ctx) => owner.VisitCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
        /// <summary>
        /// Uses the same explicit cast, so the before-children handling runs through the ANSI-typed
        /// provider method as well.
        /// </summary>
        protected override void BeforeChildren(Db2CheckConstraintDefinition node, TContext ctx) => owner.BeforeChildrenCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
        protected override void AfterChildren(Db2CheckConstraintDefinition node, TContext ctx) => owner.AfterChildrenCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
        /// <summary>
        /// This is the last hook overridden here; ExitNode is not overridden, so exiting a DB2
        /// check constraint uses AstDelegate's inherited implementation.
        /// </summary>
        protected override void EnterNode(Db2CheckConstraintDefinition node, TContext ctx) => owner.EnterNodeCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
    } // CheckConstraintDefinitionDelegate
}
    }
