/*
 * Sends each traversal hook for a family of table-option AST nodes back to methods on the
 * enclosing TdDelegateProvider. These nodes cover data block size, journals, fallback, maps,
 * isolated loading, free space and similar options. Each private nested class extends AstDelegate
 * for exactly one node type and calls methods on the provider passed to it. Most of them override
 * Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, and each override calls the
 * provider method named by the hook plus the node type name without its Td prefix. Node and
 * context pass through untouched, so the provider's methods, and any state they keep in the
 * context, handle every node type the same way. When and in what order the hooks fire is left to
 * AstDelegate and the VisitorRequest given to each constructor; these classes make no decisions of
 * their own.
 */
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class DataBlockSizeKBytesDelegate : AstDelegate<TdDataBlockSizeKBytes, TContext>
        {
            /// <summary>
            /// The base implementation is not called, so the provider's
            /// EnterNodeDataBlockSizeKBytes is the only work done on entry for this node type;
            /// whatever AstDelegate would do at this hook is replaced.
            /// </summary>
            protected override void EnterNode(TdDataBlockSizeKBytes node, TContext ctx)
            {
                owner.EnterNodeDataBlockSizeKBytes(node, ctx);
            }
            
            /// <summary>
            /// Nothing here catches exceptions, so anything thrown by ExitNodeDataBlockSizeKBytes
            /// propagates directly to whatever is driving the traversal.
            /// </summary>
            protected override void ExitNode(TdDataBlockSizeKBytes node, TContext ctx)
            {
                owner.ExitNodeDataBlockSizeKBytes(node, ctx);
            }
        }
        
        /// <summary>
        /// The type argument binds AstDelegate's hooks to TdDataBlockSizeKilobytes, so every
        /// override receives the concrete node type and can forward it without a cast or a runtime
        /// type test.
        /// </summary>
        private class DataBlockSizeKilobytesDelegate : AstDelegate<TdDataBlockSizeKilobytes, TContext>
        {
            /// <summary>
            /// Assigned only in the constructor and readonly afterwards, so a delegate stays bound
            /// to one provider for its whole life. TdDelegateProvider&lt;TContext&gt; here is the
            /// same closed generic type as the enclosing class, so delegate and owner always agree
            /// on TContext.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The base initializer runs before this body, so owner is still unset while
            /// AstDelegate's constructor handles the request. There is no null check; a null owner
            /// only shows up when a hook first runs, as a NullReferenceException.
            /// </summary>
            public DataBlockSizeKilobytesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nested types may call private and protected members of their containing type, so
            /// this call compiles whatever accessibility the provider gives
            /// VisitDataBlockSizeKilobytes.
            /// </summary>
            protected override void Visit(TdDataBlockSizeKilobytes node, TContext ctx)
            {
                owner.VisitDataBlockSizeKilobytes(node, ctx);
            }

            protected override void BeforeChildren(TdDataBlockSizeKilobytes node, TContext ctx)
            {
                owner.BeforeChildrenDataBlockSizeKilobytes(node, ctx);
            }
            
            /// <summary>
            /// AfterChildren is forwarded separately from BeforeChildren, and nothing in this class
            /// pairs the two calls; any matching of work started before the children must be
            /// tracked by the provider.
            /// </summary>
            protected override void AfterChildren(TdDataBlockSizeKilobytes node, TContext ctx)
            {
                owner.AfterChildrenDataBlockSizeKilobytes(node, ctx);
            }

            protected override void EnterNode(TdDataBlockSizeKilobytes node, TContext ctx)
            {
                owner.EnterNodeDataBlockSizeKilobytes(node, ctx);
            }
            
            protected override void ExitNode(TdDataBlockSizeKilobytes node, TContext ctx)
            {
                owner.ExitNodeDataBlockSizeKilobytes(node, ctx);
            }
        }
        
        /// <summary>
        /// Every override only forwards, so logic for TdDataBlockSizeLimitMaximum nodes belongs in
        /// the provider's five DataBlockSizeLimitMaximum methods, not here.
        /// </summary>
        private class DataBlockSizeLimitMaximumDelegate : AstDelegate<TdDataBlockSizeLimitMaximum, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// This class never reads the VisitorRequest after passing it to the base class, so
            /// whatever the request selects about the traversal is handled entirely by AstDelegate.
            /// </summary>
            public DataBlockSizeLimitMaximumDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// ctx is passed by value. If TContext is a value type, VisitDataBlockSizeLimitMaximum
            /// works on a copy, and its changes do not reach later hooks unless the context holds a
            /// reference.
            /// </summary>
            protected override void Visit(TdDataBlockSizeLimitMaximum node, TContext ctx)
            {
                owner.VisitDataBlockSizeLimitMaximum(node, ctx);
            }

            protected override void BeforeChildren(TdDataBlockSizeLimitMaximum node, TContext ctx)
            {
                owner.BeforeChildrenDataBlockSizeLimitMaximum(node, ctx);
            }
            
            protected override void AfterChildren(TdDataBlockSizeLimitMaximum node, TContext ctx)
            {
                owner.AfterChildrenDataBlockSizeLimitMaximum(node, ctx);
            }

            protected override void EnterNode(TdDataBlockSizeLimitMaximum node, TContext ctx)
            {
                owner.EnterNodeDataBlockSizeLimitMaximum(node, ctx);
            }
            
            protected override void ExitNode(TdDataBlockSizeLimitMaximum node, TContext ctx)
            {
                owner.ExitNodeDataBlockSizeLimitMaximum(node, ctx);
            }
        }
        
        /// <summary>
        /// This is one of three sibling limit delegates (minimum, maximum, default) that differ
        /// only in their node type and in the provider methods they call.
        /// </summary>
        private class DataBlockSizeLimitMinimumDelegate : AstDelegate<TdDataBlockSizeLimitMinimum, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public DataBlockSizeLimitMinimumDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override returns void, so the provider's hook cannot hand a result back through
            /// this call; anything it computes has to be stored in ctx or on the provider.
            /// </summary>
            protected override void Visit(TdDataBlockSizeLimitMinimum node, TContext ctx)
            {
                owner.VisitDataBlockSizeLimitMinimum(node, ctx);
            }

            protected override void BeforeChildren(TdDataBlockSizeLimitMinimum node, TContext ctx)
            {
                owner.BeforeChildrenDataBlockSizeLimitMinimum(node, ctx);
            }
            
            protected override void AfterChildren(TdDataBlockSizeLimitMinimum node, TContext ctx)
            {
                owner.AfterChildrenDataBlockSizeLimitMinimum(node, ctx);
            }

            /// <summary>
            /// Each override names its target method explicitly. Renaming
            /// TdDataBlockSizeLimitMinimum's provider methods therefore needs matching edits here,
            /// and the compiler reports any target that no longer exists.
            /// </summary>
            protected override void EnterNode(TdDataBlockSizeLimitMinimum node, TContext ctx)
            {
                owner.EnterNodeDataBlockSizeLimitMinimum(node, ctx);
            }
            
            protected override void ExitNode(TdDataBlockSizeLimitMinimum node, TContext ctx)
            {
                owner.ExitNodeDataBlockSizeLimitMinimum(node, ctx);
            }
        }
        
        /// <summary>
        /// Having a separate class for each node type keeps every override strongly typed, rather
        /// than switching on the node's runtime type in one shared handler.
        /// </summary>
        private class DataBlockSizeLimitDefaultDelegate : AstDelegate<TdDataBlockSizeLimitDefault, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public DataBlockSizeLimitDefaultDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Neither node nor ctx is checked for null; whatever the traversal supplies reaches
            /// VisitDataBlockSizeLimitDefault as it is.
            /// </summary>
            protected override void Visit(TdDataBlockSizeLimitDefault node, TContext ctx)
            {
                owner.VisitDataBlockSizeLimitDefault(node, ctx);
            }

            protected override void BeforeChildren(TdDataBlockSizeLimitDefault node, TContext ctx)
            {
                owner.BeforeChildrenDataBlockSizeLimitDefault(node, ctx);
            }
            
            protected override void AfterChildren(TdDataBlockSizeLimitDefault node, TContext ctx)
            {
                owner.AfterChildrenDataBlockSizeLimitDefault(node, ctx);
            }

            protected override void EnterNode(TdDataBlockSizeLimitDefault node, TContext ctx)
            {
                owner.EnterNodeDataBlockSizeLimitDefault(node, ctx);
            }
            
            protected override void ExitNode(TdDataBlockSizeLimitDefault node, TContext ctx)
            {
                owner.ExitNodeDataBlockSizeLimitDefault(node, ctx);
            }
        }
        
        /// <summary>
        /// Adding another node type to this family means writing a class of this same shape, plus
        /// the five provider methods it calls.
        /// </summary>
        private class DefaultJournalTableDelegate : AstDelegate<TdDefaultJournalTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public DefaultJournalTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdDefaultJournalTable node, TContext ctx)
            {
                owner.VisitDefaultJournalTable(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren are forwarded apart from EnterNode and ExitNode,
            /// which gives the provider four separate points around a TdDefaultJournalTable node
            /// besides Visit. Which of them fire, and in what order, is decided by AstDelegate.
            /// </summary>
            protected override void BeforeChildren(TdDefaultJournalTable node, TContext ctx)
            {
                owner.BeforeChildrenDefaultJournalTable(node, ctx);
            }
            
            protected override void AfterChildren(TdDefaultJournalTable node, TContext ctx)
            {
                owner.AfterChildrenDefaultJournalTable(node, ctx);
            }

            protected override void EnterNode(TdDefaultJournalTable node, TContext ctx)
            {
                owner.EnterNodeDefaultJournalTable(node, ctx);
            }
            
            protected override void ExitNode(TdDefaultJournalTable node, TContext ctx)
            {
                owner.ExitNodeDefaultJournalTable(node, ctx);
            }
        }
        
        /// <summary>
        /// Because the class is private, only code inside TdDelegateProvider or its nested types
        /// can create a DefaultMapDelegate.
        /// </summary>
        private class DefaultMapDelegate : AstDelegate<TdDefaultMap, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner reference is the only state this class keeps, and several delegates can
            /// share one provider, so provider fields are shared across all node types routed to
            /// it.
            /// </summary>
            public DefaultMapDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdDefaultMap node, TContext ctx)
            {
                owner.VisitDefaultMap(node, ctx);
            }

            protected override void BeforeChildren(TdDefaultMap node, TContext ctx)
            {
                owner.BeforeChildrenDefaultMap(node, ctx);
            }
            
            protected override void AfterChildren(TdDefaultMap node, TContext ctx)
            {
                owner.AfterChildrenDefaultMap(node, ctx);
            }

            protected override void EnterNode(TdDefaultMap node, TContext ctx)
            {
                owner.EnterNodeDefaultMap(node, ctx);
            }
            
            protected override void ExitNode(TdDefaultMap node, TContext ctx)
            {
                owner.ExitNodeDefaultMap(node, ctx);
            }
        }
        
        /// <summary>
        /// This class is kept apart from DefaultJournalTableDelegate, so TdDropDefaultJournalTable
        /// nodes reach their own provider methods even though the two type names overlap.
        /// </summary>
        private class DropDefaultJournalTableDelegate : AstDelegate<TdDropDefaultJournalTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public DropDefaultJournalTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdDropDefaultJournalTable node, TContext ctx)
            {
                // Only the node and the context are passed on; the delegate adds nothing of its
                // own, such as the request or its own identity, to the call.
                owner.VisitDropDefaultJournalTable(node, ctx);
            }

            protected override void BeforeChildren(TdDropDefaultJournalTable node, TContext ctx)
            {
                owner.BeforeChildrenDropDefaultJournalTable(node, ctx);
            }
            
            protected override void AfterChildren(TdDropDefaultJournalTable node, TContext ctx)
            {
                owner.AfterChildrenDropDefaultJournalTable(node, ctx);
            }

            protected override void EnterNode(TdDropDefaultJournalTable node, TContext ctx)
            {
                owner.EnterNodeDropDefaultJournalTable(node, ctx);
            }
            
            protected override void ExitNode(TdDropDefaultJournalTable node, TContext ctx)
            {
                owner.ExitNodeDropDefaultJournalTable(node, ctx);
            }
        }
        
        /// <summary>
        /// The five overrides for TdExternalSecurity match those of the other full delegates, so
        /// the provider sees the same hook set for this node type.
        /// </summary>
        private class ExternalSecurityDelegate : AstDelegate<TdExternalSecurity, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ExternalSecurityDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdExternalSecurity node, TContext ctx)
            {
                owner.VisitExternalSecurity(node, ctx);
            }

            protected override void BeforeChildren(TdExternalSecurity node, TContext ctx)
            {
                owner.BeforeChildrenExternalSecurity(node, ctx);
            }
            
            protected override void AfterChildren(TdExternalSecurity node, TContext ctx)
            {
                owner.AfterChildrenExternalSecurity(node, ctx);
            }

            protected override void EnterNode(TdExternalSecurity node, TContext ctx)
            {
                owner.EnterNodeExternalSecurity(node, ctx);
            }
            
            protected override void ExitNode(TdExternalSecurity node, TContext ctx)
            {
                owner.ExitNodeExternalSecurity(node, ctx);
            }
        }
        
        /// <summary>
        /// The only field is the provider reference, so one instance can serve any number of
        /// TdFallbackOption nodes, including nested ones, without mixing their data; per-node state
        /// has to live in ctx or on the provider.
        /// </summary>
        private class FallbackOptionDelegate : AstDelegate<TdFallbackOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public FallbackOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdFallbackOption node, TContext ctx)
            {
                owner.VisitFallbackOption(node, ctx);
            }

            protected override void BeforeChildren(TdFallbackOption node, TContext ctx)
            {
                owner.BeforeChildrenFallbackOption(node, ctx);
            }
            
            protected override void AfterChildren(TdFallbackOption node, TContext ctx)
            {
                owner.AfterChildrenFallbackOption(node, ctx);
            }

            protected override void EnterNode(TdFallbackOption node, TContext ctx)
            {
                owner.EnterNodeFallbackOption(node, ctx);
            }
            
            protected override void ExitNode(TdFallbackOption node, TContext ctx)
            {
                owner.ExitNodeFallbackOption(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwarding follows the usual naming scheme: for TdIdentNameOption, the Td prefix is
        /// dropped and the hook name is added in front, giving VisitIdentNameOption,
        /// EnterNodeIdentNameOption and so on.
        /// </summary>
        private class IdentNameOptionDelegate : AstDelegate<TdIdentNameOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IdentNameOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdIdentNameOption node, TContext ctx)
            {
                owner.VisitIdentNameOption(node, ctx);
            }

            protected override void BeforeChildren(TdIdentNameOption node, TContext ctx)
            {
                owner.BeforeChildrenIdentNameOption(node, ctx);
            }
            
            protected override void AfterChildren(TdIdentNameOption node, TContext ctx)
            {
                owner.AfterChildrenIdentNameOption(node, ctx);
            }

            protected override void EnterNode(TdIdentNameOption node, TContext ctx)
            {
                owner.EnterNodeIdentNameOption(node, ctx);
            }
            
            protected override void ExitNode(TdIdentNameOption node, TContext ctx)
            {
                owner.ExitNodeIdentNameOption(node, ctx);
            }
        }
        
        /// <summary>
        /// This delegate handles the purpose node of the isolated-loading group, separately from
        /// the All, Insert and None variants that follow.
        /// </summary>
        private class IsolatedLoadingPurposeDelegate : AstDelegate<TdIsolatedLoadingPurpose, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IsolatedLoadingPurposeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdIsolatedLoadingPurpose node, TContext ctx)
            {
                owner.VisitIsolatedLoadingPurpose(node, ctx);
            }

            protected override void BeforeChildren(TdIsolatedLoadingPurpose node, TContext ctx)
            {
                owner.BeforeChildrenIsolatedLoadingPurpose(node, ctx);
            }
            
            protected override void AfterChildren(TdIsolatedLoadingPurpose node, TContext ctx)
            {
                owner.AfterChildrenIsolatedLoadingPurpose(node, ctx);
            }

            protected override void EnterNode(TdIsolatedLoadingPurpose node, TContext ctx)
            {
                owner.EnterNodeIsolatedLoadingPurpose(node, ctx);
            }
            
            protected override void ExitNode(TdIsolatedLoadingPurpose node, TContext ctx)
            {
                owner.ExitNodeIsolatedLoadingPurpose(node, ctx);
            }
        }
        
        /// <summary>
        /// The isolated-loading variants All, Insert and None each get their own delegate, so the
        /// provider can tell them apart by which method is called rather than by inspecting the
        /// node.
        /// </summary>
        private class IsolatedLoadingAllDelegate : AstDelegate<TdIsolatedLoadingAll, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IsolatedLoadingAllDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdIsolatedLoadingAll node, TContext ctx)
            {
                owner.VisitIsolatedLoadingAll(node, ctx);
            }

            protected override void BeforeChildren(TdIsolatedLoadingAll node, TContext ctx)
            {
                owner.BeforeChildrenIsolatedLoadingAll(node, ctx);
            }
            
            protected override void AfterChildren(TdIsolatedLoadingAll node, TContext ctx)
            {
                owner.AfterChildrenIsolatedLoadingAll(node, ctx);
            }

            protected override void EnterNode(TdIsolatedLoadingAll node, TContext ctx)
            {
                owner.EnterNodeIsolatedLoadingAll(node, ctx);
            }
            
            protected override void ExitNode(TdIsolatedLoadingAll node, TContext ctx)
            {
                owner.ExitNodeIsolatedLoadingAll(node, ctx);
            }
        }
        
        /// <summary>
        /// Insert variant of isolated loading; apart from its node type and target methods, it has
        /// the same shape as the All and None delegates.
        /// </summary>
        private class IsolatedLoadingInsertDelegate : AstDelegate<TdIsolatedLoadingInsert, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IsolatedLoadingInsertDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdIsolatedLoadingInsert node, TContext ctx)
            {
                owner.VisitIsolatedLoadingInsert(node, ctx);
            }

            protected override void BeforeChildren(TdIsolatedLoadingInsert node, TContext ctx)
            {
                owner.BeforeChildrenIsolatedLoadingInsert(node, ctx);
            }
            
            protected override void AfterChildren(TdIsolatedLoadingInsert node, TContext ctx)
            {
                owner.AfterChildrenIsolatedLoadingInsert(node, ctx);
            }

            protected override void EnterNode(TdIsolatedLoadingInsert node, TContext ctx)
            {
                owner.EnterNodeIsolatedLoadingInsert(node, ctx);
            }
            
            protected override void ExitNode(TdIsolatedLoadingInsert node, TContext ctx)
            {
                owner.ExitNodeIsolatedLoadingInsert(node, ctx);
            }
        }
        
        /// <summary>
        /// None variant of isolated loading. As with its siblings, the owner field is the only
        /// place this delegate reaches provider behaviour.
        /// </summary>
        private class IsolatedLoadingNoneDelegate : AstDelegate<TdIsolatedLoadingNone, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IsolatedLoadingNoneDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdIsolatedLoadingNone node, TContext ctx)
            {
                owner.VisitIsolatedLoadingNone(node, ctx);
            }

            protected override void BeforeChildren(TdIsolatedLoadingNone node, TContext ctx)
            {
                owner.BeforeChildrenIsolatedLoadingNone(node, ctx);
            }
            
            protected override void AfterChildren(TdIsolatedLoadingNone node, TContext ctx)
            {
                owner.AfterChildrenIsolatedLoadingNone(node, ctx);
            }

            protected override void EnterNode(TdIsolatedLoadingNone node, TContext ctx)
            {
                owner.EnterNodeIsolatedLoadingNone(node, ctx);
            }
            
            protected override void ExitNode(TdIsolatedLoadingNone node, TContext ctx)
            {
                owner.ExitNodeIsolatedLoadingNone(node, ctx);
            }
        }
        
        /// <summary>
        /// Adapter for TdJournal nodes. No hook does anything before or after its forwarding call,
        /// so all behaviour for this node type lives in the provider.
        /// </summary>
        private class JournalDelegate : AstDelegate<TdJournal, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public JournalDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdJournal node, TContext ctx)
            {
                owner.VisitJournal(node, ctx);
            }

            protected override void BeforeChildren(TdJournal node, TContext ctx)
            {
                owner.BeforeChildrenJournal(node, ctx);
            }
            
            protected override void AfterChildren(TdJournal node, TContext ctx)
            {
                owner.AfterChildrenJournal(node, ctx);
            }

            protected override void EnterNode(TdJournal node, TContext ctx)
            {
                owner.EnterNodeJournal(node, ctx);
            }
            
            protected override void ExitNode(TdJournal node, TContext ctx)
            {
                owner.ExitNodeJournal(node, ctx);
            }
        }
        
        /// <summary>
        /// Adapter for TdMapColocation. It does not call the base hook methods, so any default
        /// behaviour AstDelegate defines for these hooks does not run for this node type.
        /// </summary>
        private class MapColocationDelegate : AstDelegate<TdMapColocation, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public MapColocationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdMapColocation node, TContext ctx)
            {
                owner.VisitMapColocation(node, ctx);
            }

            protected override void BeforeChildren(TdMapColocation node, TContext ctx)
            {
                owner.BeforeChildrenMapColocation(node, ctx);
            }
            
            protected override void AfterChildren(TdMapColocation node, TContext ctx)
            {
                owner.AfterChildrenMapColocation(node, ctx);
            }

            protected override void EnterNode(TdMapColocation node, TContext ctx)
            {
                owner.EnterNodeMapColocation(node, ctx);
            }
            
            protected override void ExitNode(TdMapColocation node, TContext ctx)
            {
                owner.ExitNodeMapColocation(node, ctx);
            }
        }
        
        /// <summary>
        /// TdMapOption has its own delegate, separate from the default-map and colocation
        /// delegates, so each map-related node reaches its own provider methods.
        /// </summary>
        private class MapOptionDelegate : AstDelegate<TdMapOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public MapOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdMapOption node, TContext ctx)
            {
                owner.VisitMapOption(node, ctx);
            }

            protected override void BeforeChildren(TdMapOption node, TContext ctx)
            {
                owner.BeforeChildrenMapOption(node, ctx);
            }
            
            protected override void AfterChildren(TdMapOption node, TContext ctx)
            {
                owner.AfterChildrenMapOption(node, ctx);
            }

            protected override void EnterNode(TdMapOption node, TContext ctx)
            {
                owner.EnterNodeMapOption(node, ctx);
            }
            
            protected override void ExitNode(TdMapOption node, TContext ctx)
            {
                owner.ExitNodeMapOption(node, ctx);
            }
        }
        
        /// <summary>
        /// Adapter for TdPermanent nodes. Its constructor passes the request to AstDelegate first,
        /// and only then stores the provider.
        /// </summary>
        private class PermanentDelegate : AstDelegate<TdPermanent, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public PermanentDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdPermanent node, TContext ctx)
            {
                owner.VisitPermanent(node, ctx);
            }

            protected override void BeforeChildren(TdPermanent node, TContext ctx)
            {
                owner.BeforeChildrenPermanent(node, ctx);
            }
            
            protected override void AfterChildren(TdPermanent node, TContext ctx)
            {
                owner.AfterChildrenPermanent(node, ctx);
            }

            protected override void EnterNode(TdPermanent node, TContext ctx)
            {
                owner.EnterNodePermanent(node, ctx);
            }
            
            protected override void ExitNode(TdPermanent node, TContext ctx)
            {
                owner.ExitNodePermanent(node, ctx);
            }
        }
        
        /// <summary>
        /// Adapter for TdSpool nodes. Because the class is nested in the generic provider, each
        /// TContext gives a distinct closed SpoolDelegate type.
        /// </summary>
        private class SpoolDelegate : AstDelegate<TdSpool, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public SpoolDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdSpool node, TContext ctx)
            {
                owner.VisitSpool(node, ctx);
            }

            protected override void BeforeChildren(TdSpool node, TContext ctx)
            {
                owner.BeforeChildrenSpool(node, ctx);
            }
            
            protected override void AfterChildren(TdSpool node, TContext ctx)
            {
                owner.AfterChildrenSpool(node, ctx);
            }

            protected override void EnterNode(TdSpool node, TContext ctx)
            {
                owner.EnterNodeSpool(node, ctx);
            }
            
            protected override void ExitNode(TdSpool node, TContext ctx)
            {
                owner.ExitNodeSpool(node, ctx);
            }
        }
        
        /// <summary>
        /// TdTableAfterJournalOption is handled apart from the other journal option delegates, and
        /// each of them reaches its own provider methods.
        /// </summary>
        private class TableAfterJournalOptionDelegate : AstDelegate<TdTableAfterJournalOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableAfterJournalOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTableAfterJournalOption node, TContext ctx)
            {
                owner.VisitTableAfterJournalOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableAfterJournalOption node, TContext ctx)
            {
                owner.BeforeChildrenTableAfterJournalOption(node, ctx);
            }
            
            protected override void AfterChildren(TdTableAfterJournalOption node, TContext ctx)
            {
                owner.AfterChildrenTableAfterJournalOption(node, ctx);
            }

            protected override void EnterNode(TdTableAfterJournalOption node, TContext ctx)
            {
                owner.EnterNodeTableAfterJournalOption(node, ctx);
            }
            
            protected override void ExitNode(TdTableAfterJournalOption node, TContext ctx)
            {
                owner.ExitNodeTableAfterJournalOption(node, ctx);
            }
        }
        
        /// <summary>
        /// This delegate handles the data block size limit option node. The limit value nodes each
        /// have their own delegates, so the provider gets separate calls for the option and for its
        /// limit.
        /// </summary>
        private class TableDataBlockSizeLimitOptionDelegate : AstDelegate<TdTableDataBlockSizeLimitOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableDataBlockSizeLimitOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTableDataBlockSizeLimitOption node, TContext ctx)
            {
                owner.VisitTableDataBlockSizeLimitOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableDataBlockSizeLimitOption node, TContext ctx)
            {
                owner.BeforeChildrenTableDataBlockSizeLimitOption(node, ctx);
            }
            
            protected override void AfterChildren(TdTableDataBlockSizeLimitOption node, TContext ctx)
            {
                owner.AfterChildrenTableDataBlockSizeLimitOption(node, ctx);
            }

            protected override void EnterNode(TdTableDataBlockSizeLimitOption node, TContext ctx)
            {
                owner.EnterNodeTableDataBlockSizeLimitOption(node, ctx);
            }
            
            protected override void ExitNode(TdTableDataBlockSizeLimitOption node, TContext ctx)
            {
                owner.ExitNodeTableDataBlockSizeLimitOption(node, ctx);
            }
        }
        
        /// <summary>
        /// Adapter for TdTableDataBlockSizeOption. It is distinct from the limit option delegate,
        /// so the two option forms reach different provider methods.
        /// </summary>
        private class TableDataBlockSizeOptionDelegate : AstDelegate<TdTableDataBlockSizeOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableDataBlockSizeOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTableDataBlockSizeOption node, TContext ctx)
            {
                owner.VisitTableDataBlockSizeOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableDataBlockSizeOption node, TContext ctx)
            {
                owner.BeforeChildrenTableDataBlockSizeOption(node, ctx);
            }
            
            protected override void AfterChildren(TdTableDataBlockSizeOption node, TContext ctx)
            {
                owner.AfterChildrenTableDataBlockSizeOption(node, ctx);
            }

            protected override void EnterNode(TdTableDataBlockSizeOption node, TContext ctx)
            {
                owner.EnterNodeTableDataBlockSizeOption(node, ctx);
            }
            
            protected override void ExitNode(TdTableDataBlockSizeOption node, TContext ctx)
            {
                owner.ExitNodeTableDataBlockSizeOption(node, ctx);
            }
        }
        
        /// <summary>
        /// Adapter for TdTableFreeSpaceOption. Like its siblings, it does no work between hooks;
        /// everything happens in the provider methods it names.
        /// </summary>
        private class TableFreeSpaceOptionDelegate : AstDelegate<TdTableFreeSpaceOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableFreeSpaceOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTableFreeSpaceOption node, TContext ctx)
            {
                owner.VisitTableFreeSpaceOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableFreeSpaceOption node, TContext ctx)
            {
                owner.BeforeChildrenTableFreeSpaceOption(node, ctx);
            }
            
            protected override void AfterChildren(TdTableFreeSpaceOption node, TContext ctx)
            {
                owner.AfterChildrenTableFreeSpaceOption(node, ctx);
            }

            protected override void EnterNode(TdTableFreeSpaceOption node, TContext ctx)
            {
                owner.EnterNodeTableFreeSpaceOption(node, ctx);
            }
            
            protected override void ExitNode(TdTableFreeSpaceOption node, TContext ctx)
            {
                owner.ExitNodeTableFreeSpaceOption(node, ctx);
            }
        }
        
        /// <summary>
        /// This delegate handles the isolated-loading option node itself. The All, Insert, None and
        /// purpose nodes have their own delegates.
        /// </summary>
        private class TableIsolatedLoadingOptionDelegate : AstDelegate<TdTableIsolatedLoadingOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableIsolatedLoadingOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTableIsolatedLoadingOption node, TContext ctx)
            {
                owner.VisitTableIsolatedLoadingOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableIsolatedLoadingOption node, TContext ctx)
            {
                owner.BeforeChildrenTableIsolatedLoadingOption(node, ctx);
            }
            
            protected override void AfterChildren(TdTableIsolatedLoadingOption node, TContext ctx)
            {
                owner.AfterChildrenTableIsolatedLoadingOption(node, ctx);
            }

            protected override void EnterNode(TdTableIsolatedLoadingOption node, TContext ctx)
            {
                owner.EnterNodeTableIsolatedLoadingOption(node, ctx);
            }
            
            protected override void ExitNode(TdTableIsolatedLoadingOption node, TContext ctx)
            {
                owner.ExitNodeTableIsolatedLoadingOption(node, ctx);
            }
        }
        
        /// <summary>
        /// The no-modifier form of the journal option. Its sibling delegates for the dual and
        /// local-or-not-local forms target differently named provider methods.
        /// </summary>
        private class TableJournalNoModifierOptionDelegate : AstDelegate<TdTableJournalNoModifierOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableJournalNoModifierOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTableJournalNoModifierOption node, TContext ctx)
            {
                owner.VisitTableJournalNoModifierOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableJournalNoModifierOption node, TContext ctx)
            {
                owner.BeforeChildrenTableJournalNoModifierOption(node, ctx);
            }
            
            protected override void AfterChildren(TdTableJournalNoModifierOption node, TContext ctx)
            {
                owner.AfterChildrenTableJournalNoModifierOption(node, ctx);
            }

            protected override void EnterNode(TdTableJournalNoModifierOption node, TContext ctx)
            {
                owner.EnterNodeTableJournalNoModifierOption(node, ctx);
            }
            
            protected override void ExitNode(TdTableJournalNoModifierOption node, TContext ctx)
            {
                owner.ExitNodeTableJournalNoModifierOption(node, ctx);
            }
        }
        
        /// <summary>
        /// The dual-modifier form of the journal option, with the same five forwarding overrides as
        /// the no-modifier delegate.
        /// </summary>
        private class TableJournalDualModifierOptionDelegate : AstDelegate<TdTableJournalDualModifierOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableJournalDualModifierOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdTableJournalDualModifierOption node, TContext ctx)
            {
                owner.VisitTableJournalDualModifierOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableJournalDualModifierOption node, TContext ctx)
            {
                owner.BeforeChildrenTableJournalDualModifierOption(node, ctx);
            }
            
            protected override void AfterChildren(TdTableJournalDualModifierOption node, TContext ctx)
            {
                owner.AfterChildrenTableJournalDualModifierOption(node, ctx);
            }

            protected override void EnterNode(TdTableJournalDualModifierOption node, TContext ctx)
            {
                owner.EnterNodeTableJournalDualModifierOption(node, ctx);
            }
            
            protected override void ExitNode(TdTableJournalDualModifierOption node, TContext ctx)
            {
                owner.ExitNodeTableJournalDualModifierOption(node, ctx);
            }
        }
        
        private partial class TableJournalLocalOrNotLocalModifierOptionDelegate : AstDelegate<TdTableJournalLocalOrNotLocalModifierOption, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by the Visit override below to reach the provider
            /// for TdTableJournalLocalOrNotLocalModifierOption nodes.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Like the other constructors, this passes the request to AstDelegate before storing
            /// owner, so owner is unset while the base constructor runs.
            /// </summary>
            public TableJournalLocalOrNotLocalModifierOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Unlike most siblings, only Visit is overridden in this class body. The node and
            /// context go unchanged to VisitTableJournalLocalOrNotLocalModifierOption.
            /// </summary>
            protected override void Visit(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
            {
                owner.VisitTableJournalLocalOrNotLocalModifierOption(node, ctx);
            }
        }

    }
}
