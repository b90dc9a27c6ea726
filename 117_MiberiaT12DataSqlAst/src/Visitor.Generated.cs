/*
 * Sends each hook of a tree walk over these SQL AST node types to a per-type handler method on the
 * enclosing abstract provider. Each nested class fixes one node type as the type argument of
 * AstDelegate, keeps the provider that built it as owner and passes the VisitorRequest on to the
 * base constructor. Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode are each
 * overridden to call the owner method named by the hook plus the node type name without its Td
 * prefix. The node and context pass through unchanged, except for the IN predicate, whose node is
 * cast to the ANSI node type first. The delegates hold no state beyond the owner reference. The
 * order in which the hooks fire is decided by AstDelegate.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Sql.Ast
{
	#pragma warning disable 0108
	#pragma warning disable 0219
	#pragma warning disable 0168





    
        
public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    private partial class NoPrimaryIndexDelegate : AstDelegate<TdNoPrimaryIndex, TContext>
    {
        /// <summary>
        /// The exit hook for TdNoPrimaryIndex calls ExitNodeNoPrimaryIndex on the owning provider
        /// with the node and context as received, so whatever that handler does at exit time runs
        /// inside this call.
        /// </summary>
        protected override void ExitNode(TdNoPrimaryIndex node, TContext ctx) => owner.ExitNodeNoPrimaryIndex(node, ctx);
    }
    
    /// <summary>
    /// Binds TdPrimaryAMP to the PrimaryAMP handler family on the provider. The handler suffix is
    /// the node type name minus its Td prefix, so TdPrimaryAMP maps to VisitPrimaryAMP,
    /// BeforeChildrenPrimaryAMP and so on. Renaming any of those handlers means updating the
    /// matching line below.
    /// </summary>
    private class PrimaryAMPDelegate : AstDelegate<TdPrimaryAMP, TContext>
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so this delegate stays tied to one
        /// provider for its lifetime. Every hook below dereferences it.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// Under C# rules base(request) runs before the body, so owner is assigned only after the
        /// base constructor has returned. The hooks rely on that assignment.
        /// </summary>
        public PrimaryAMPDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        /// <summary>
        /// No cast is needed here because the AstDelegate type argument already types the node as
        /// TdPrimaryAMP, which matches the handler's parameter.
        /// </summary>
        protected override void Visit(TdPrimaryAMP node, TContext ctx) => owner.VisitPrimaryAMP(node, ctx);
        /// <summary>
        /// Before- and after-children hooks are forwarded separately, so the provider can act on
        /// both sides of the child walk for this node type.
        /// </summary>
        protected override void BeforeChildren(TdPrimaryAMP node, TContext ctx) => owner.BeforeChildrenPrimaryAMP(node, ctx);
        protected override void AfterChildren(TdPrimaryAMP node, TContext ctx) => owner.AfterChildrenPrimaryAMP(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode form a pair. Code that opens something in EnterNodePrimaryAMP
        /// would close it in ExitNodePrimaryAMP, since both are reached only through this delegate
        /// here.
        /// </summary>
        protected override void EnterNode(TdPrimaryAMP node, TContext ctx) => owner.EnterNodePrimaryAMP(node, ctx);
        protected override void ExitNode(TdPrimaryAMP node, TContext ctx) => owner.ExitNodePrimaryAMP(node, ctx);
    }
    
    /// <summary>
    /// Binds TdPrimaryIndex to the PrimaryIndex handlers. It is a private nested type of the
    /// generic provider, so it shares the provider's TContext and can call handlers on it even if
    /// they are protected or private.
    /// </summary>
    private class PrimaryIndexDelegate : AstDelegate<TdPrimaryIndex, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public PrimaryIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        /// <summary>
        /// There is no try/catch, so an exception thrown by VisitPrimaryIndex leaves this hook
        /// unchanged and reaches whatever invoked the delegate.
        /// </summary>
        protected override void Visit(TdPrimaryIndex node, TContext ctx) => owner.VisitPrimaryIndex(node, ctx);
        protected override void BeforeChildren(TdPrimaryIndex node, TContext ctx) => owner.BeforeChildrenPrimaryIndex(node, ctx);
        protected override void AfterChildren(TdPrimaryIndex node, TContext ctx) => owner.AfterChildrenPrimaryIndex(node, ctx);
        protected override void EnterNode(TdPrimaryIndex node, TContext ctx) => owner.EnterNodePrimaryIndex(node, ctx);
        /// <summary>
        /// Like every hook here, this returns void. A handler can report its outcome only through
        /// side effects on ctx, on the node or on the provider.
        /// </summary>
        protected override void ExitNode(TdPrimaryIndex node, TContext ctx) => owner.ExitNodePrimaryIndex(node, ctx);
    }
    
    /// <summary>
    /// Binds TdPrimaryTimeIndex to the PrimaryTimeIndex handlers. The four delegates that follow
    /// give each of the other time-index node types its own handler family, so those nodes do not
    /// reach these handlers through them.
    /// </summary>
    private class PrimaryTimeIndexDelegate : AstDelegate<TdPrimaryTimeIndex, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public PrimaryTimeIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        /// <summary>
        /// Only nodes dispatched to this delegate as TdPrimaryTimeIndex arrive at
        /// VisitPrimaryTimeIndex by this route.
        /// </summary>
        protected override void Visit(TdPrimaryTimeIndex node, TContext ctx) => owner.VisitPrimaryTimeIndex(node, ctx);
        protected override void BeforeChildren(TdPrimaryTimeIndex node, TContext ctx) => owner.BeforeChildrenPrimaryTimeIndex(node, ctx);
        protected override void AfterChildren(TdPrimaryTimeIndex node, TContext ctx) => owner.AfterChildrenPrimaryTimeIndex(node, ctx);
        protected override void EnterNode(TdPrimaryTimeIndex node, TContext ctx) => owner.EnterNodePrimaryTimeIndex(node, ctx);
        protected override void ExitNode(TdPrimaryTimeIndex node, TContext ctx) => owner.ExitNodePrimaryTimeIndex(node, ctx);
    }
    
    /// <summary>
    /// Binds TdTimeBucketPrimaryTimeIndex to handlers whose suffix is the full
    /// TimeBucketPrimaryTimeIndex name. Behaviour shared with VisitPrimaryTimeIndex has to be
    /// called from this handler family explicitly, because nothing here chains to it.
    /// </summary>
    private class TimeBucketPrimaryTimeIndexDelegate : AstDelegate<TdTimeBucketPrimaryTimeIndex, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public TimeBucketPrimaryTimeIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdTimeBucketPrimaryTimeIndex node, TContext ctx) => owner.VisitTimeBucketPrimaryTimeIndex(node, ctx);
        protected override void BeforeChildren(TdTimeBucketPrimaryTimeIndex node, TContext ctx) => owner.BeforeChildrenTimeBucketPrimaryTimeIndex(node, ctx);
        protected override void AfterChildren(TdTimeBucketPrimaryTimeIndex node, TContext ctx) => owner.AfterChildrenTimeBucketPrimaryTimeIndex(node, ctx);
        protected override void EnterNode(TdTimeBucketPrimaryTimeIndex node, TContext ctx) => owner.EnterNodeTimeBucketPrimaryTimeIndex(node, ctx);
        protected override void ExitNode(TdTimeBucketPrimaryTimeIndex node, TContext ctx) => owner.ExitNodeTimeBucketPrimaryTimeIndex(node, ctx);
    }
    
    /// <summary>
    /// Binds TdTimeCodePrimaryTimeIndex to its own TimeCodePrimaryTimeIndex handlers, following the
    /// same five-hook pattern with no cast.
    /// </summary>
    private class TimeCodePrimaryTimeIndexDelegate : AstDelegate<TdTimeCodePrimaryTimeIndex, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public TimeCodePrimaryTimeIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdTimeCodePrimaryTimeIndex node, TContext ctx) => owner.VisitTimeCodePrimaryTimeIndex(node, ctx);
        protected override void BeforeChildren(TdTimeCodePrimaryTimeIndex node, TContext ctx) => owner.BeforeChildrenTimeCodePrimaryTimeIndex(node, ctx);
        protected override void AfterChildren(TdTimeCodePrimaryTimeIndex node, TContext ctx) => owner.AfterChildrenTimeCodePrimaryTimeIndex(node, ctx);
        protected override void EnterNode(TdTimeCodePrimaryTimeIndex node, TContext ctx) => owner.EnterNodeTimeCodePrimaryTimeIndex(node, ctx);
        protected override void ExitNode(TdTimeCodePrimaryTimeIndex node, TContext ctx) => owner.ExitNodeTimeCodePrimaryTimeIndex(node, ctx);
    }
    
    /// <summary>
    /// Binds TdTimeSeriesPrimaryTimeIndex to the TimeSeriesPrimaryTimeIndex handlers. A change to
    /// how one time-index variant is handled leaves the others untouched unless their handlers are
    /// changed too.
    /// </summary>
    private class TimeSeriesPrimaryTimeIndexDelegate : AstDelegate<TdTimeSeriesPrimaryTimeIndex, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public TimeSeriesPrimaryTimeIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdTimeSeriesPrimaryTimeIndex node, TContext ctx) => owner.VisitTimeSeriesPrimaryTimeIndex(node, ctx);
        protected override void BeforeChildren(TdTimeSeriesPrimaryTimeIndex node, TContext ctx) => owner.BeforeChildrenTimeSeriesPrimaryTimeIndex(node, ctx);
        protected override void AfterChildren(TdTimeSeriesPrimaryTimeIndex node, TContext ctx) => owner.AfterChildrenTimeSeriesPrimaryTimeIndex(node, ctx);
        protected override void EnterNode(TdTimeSeriesPrimaryTimeIndex node, TContext ctx) => owner.EnterNodeTimeSeriesPrimaryTimeIndex(node, ctx);
        protected override void ExitNode(TdTimeSeriesPrimaryTimeIndex node, TContext ctx) => owner.ExitNodeTimeSeriesPrimaryTimeIndex(node, ctx);
    }
    
    /// <summary>
    /// Binds TdTimeZeroDatePrimaryTimeIndex to the TimeZeroDatePrimaryTimeIndex handlers, the last
    /// of the time-index variants routed one by one.
    /// </summary>
    private class TimeZeroDatePrimaryTimeIndexDelegate : AstDelegate<TdTimeZeroDatePrimaryTimeIndex, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public TimeZeroDatePrimaryTimeIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx) => owner.VisitTimeZeroDatePrimaryTimeIndex(node, ctx);
        protected override void BeforeChildren(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx) => owner.BeforeChildrenTimeZeroDatePrimaryTimeIndex(node, ctx);
        protected override void AfterChildren(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx) => owner.AfterChildrenTimeZeroDatePrimaryTimeIndex(node, ctx);
        protected override void EnterNode(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx) => owner.EnterNodeTimeZeroDatePrimaryTimeIndex(node, ctx);
        protected override void ExitNode(TdTimeZeroDatePrimaryTimeIndex node, TContext ctx) => owner.ExitNodeTimeZeroDatePrimaryTimeIndex(node, ctx);
    }
    
    /// <summary>
    /// Binds TdInPredicate, but unlike the other delegates it does not have handlers of its own. It
    /// routes into the InPredicate handlers that take the ANSI SqlInPredicate node.
    /// </summary>
    private class InPredicateDelegate : AstDelegate<TdInPredicate, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public InPredicateDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        /// <summary>
        /// The explicit cast makes the call bind to the VisitInPredicate overload whose parameter
        /// is Miberia.AnsiSql.AST.SqlInPredicate. Any change to that handler therefore also applies
        /// to TdInPredicate nodes that reach it through this delegate.
        /// </summary>
        protected override void Visit(TdInPredicate node, TContext ctx) => owner.VisitInPredicate((Miberia.AnsiSql.AST.SqlInPredicate)node, ctx);
        protected override void BeforeChildren(TdInPredicate node, TContext ctx) => owner.BeforeChildrenInPredicate((Miberia.AnsiSql.AST.SqlInPredicate)node, ctx);
        protected override void AfterChildren(TdInPredicate node, TContext ctx) => owner.AfterChildrenInPredicate((Miberia.AnsiSql.AST.SqlInPredicate)node, ctx);
        protected override void EnterNode(TdInPredicate node, TContext ctx) => owner.EnterNodeInPredicate((Miberia.AnsiSql.AST.SqlInPredicate)node, ctx);
        /// <summary>
        /// All five hooks apply the same cast. A hook added to this delegate later needs it as
        /// well, or the call will not bind to the SqlInPredicate handler.
        /// </summary>
        protected override void ExitNode(TdInPredicate node, TContext ctx) => owner.ExitNodeInPredicate((Miberia.AnsiSql.AST.SqlInPredicate)node, ctx);
    }
    
    /// <summary>
    /// Binds TdInRange to the InRange handlers with the node passed as is. It is distinct from the
    /// InPredicate route above, so IN-predicate handlers do not see these nodes through this
    /// delegate.
    /// </summary>
    private class InRangeDelegate : AstDelegate<TdInRange, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public InRangeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        /// <summary>
        /// The owner's VisitInRange receives the same ctx instance the walk passed in, so state it
        /// stores there is visible to later hooks on other nodes.
        /// </summary>
        protected override void Visit(TdInRange node, TContext ctx) => owner.VisitInRange(node, ctx);
        protected override void BeforeChildren(TdInRange node, TContext ctx) => owner.BeforeChildrenInRange(node, ctx);
        protected override void AfterChildren(TdInRange node, TContext ctx) => owner.AfterChildrenInRange(node, ctx);
        protected override void EnterNode(TdInRange node, TContext ctx) => owner.EnterNodeInRange(node, ctx);
        protected override void ExitNode(TdInRange node, TContext ctx) => owner.ExitNodeInRange(node, ctx);
    }
    
    /// <summary>
    /// Binds TdInsStartKeyword to the InsStartKeyword handlers, using the node name exactly as it
    /// stands in the handler suffix.
    /// </summary>
    private class InsStartKeywordDelegate : AstDelegate<TdInsStartKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public InsStartKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdInsStartKeyword node, TContext ctx) => owner.VisitInsStartKeyword(node, ctx);
        protected override void BeforeChildren(TdInsStartKeyword node, TContext ctx) => owner.BeforeChildrenInsStartKeyword(node, ctx);
        protected override void AfterChildren(TdInsStartKeyword node, TContext ctx) => owner.AfterChildrenInsStartKeyword(node, ctx);
        protected override void EnterNode(TdInsStartKeyword node, TContext ctx) => owner.EnterNodeInsStartKeyword(node, ctx);
        protected override void ExitNode(TdInsStartKeyword node, TContext ctx) => owner.ExitNodeInsStartKeyword(node, ctx);
    }
    
    /// <summary>
    /// Binds TdIntoOrAutoCompress to the IntoOrAutoCompress handlers. The node type is a single
    /// class here, so one handler family covers it whichever form it holds.
    /// </summary>
    private class IntoOrAutoCompressDelegate : AstDelegate<TdIntoOrAutoCompress, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public IntoOrAutoCompressDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdIntoOrAutoCompress node, TContext ctx) => owner.VisitIntoOrAutoCompress(node, ctx);
        protected override void BeforeChildren(TdIntoOrAutoCompress node, TContext ctx) => owner.BeforeChildrenIntoOrAutoCompress(node, ctx);
        protected override void AfterChildren(TdIntoOrAutoCompress node, TContext ctx) => owner.AfterChildrenIntoOrAutoCompress(node, ctx);
        protected override void EnterNode(TdIntoOrAutoCompress node, TContext ctx) => owner.EnterNodeIntoOrAutoCompress(node, ctx);
        protected override void ExitNode(TdIntoOrAutoCompress node, TContext ctx) => owner.ExitNodeIntoOrAutoCompress(node, ctx);
    }
    
    /// <summary>
    /// Binds TdInXmlOption to the InXmlOption handlers, with the five hooks forwarded one to one.
    /// </summary>
    private class InXmlOptionDelegate : AstDelegate<TdInXmlOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public InXmlOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdInXmlOption node, TContext ctx) => owner.VisitInXmlOption(node, ctx);
        protected override void BeforeChildren(TdInXmlOption node, TContext ctx) => owner.BeforeChildrenInXmlOption(node, ctx);
        protected override void AfterChildren(TdInXmlOption node, TContext ctx) => owner.AfterChildrenInXmlOption(node, ctx);
        protected override void EnterNode(TdInXmlOption node, TContext ctx) => owner.EnterNodeInXmlOption(node, ctx);
        protected override void ExitNode(TdInXmlOption node, TContext ctx) => owner.ExitNodeInXmlOption(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLikeQuantified to the LikeQuantified handlers. Its node is passed without the ANSI
    /// cast used for the IN predicate, so it reaches only handlers typed for TdLikeQuantified.
    /// </summary>
    private class LikeQuantifiedDelegate : AstDelegate<TdLikeQuantified, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LikeQuantifiedDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLikeQuantified node, TContext ctx) => owner.VisitLikeQuantified(node, ctx);
        protected override void BeforeChildren(TdLikeQuantified node, TContext ctx) => owner.BeforeChildrenLikeQuantified(node, ctx);
        protected override void AfterChildren(TdLikeQuantified node, TContext ctx) => owner.AfterChildrenLikeQuantified(node, ctx);
        protected override void EnterNode(TdLikeQuantified node, TContext ctx) => owner.EnterNodeLikeQuantified(node, ctx);
        protected override void ExitNode(TdLikeQuantified node, TContext ctx) => owner.ExitNodeLikeQuantified(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLimitOfError to the LimitOfError handlers.
    /// </summary>
    private class LimitOfErrorDelegate : AstDelegate<TdLimitOfError, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LimitOfErrorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLimitOfError node, TContext ctx) => owner.VisitLimitOfError(node, ctx);
        protected override void BeforeChildren(TdLimitOfError node, TContext ctx) => owner.BeforeChildrenLimitOfError(node, ctx);
        protected override void AfterChildren(TdLimitOfError node, TContext ctx) => owner.AfterChildrenLimitOfError(node, ctx);
        protected override void EnterNode(TdLimitOfError node, TContext ctx) => owner.EnterNodeLimitOfError(node, ctx);
        protected override void ExitNode(TdLimitOfError node, TContext ctx) => owner.ExitNodeLimitOfError(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLoading to the Loading handlers. The delegate adds no filtering: every hook the base
    /// raises for this node reaches the provider.
    /// </summary>
    private class LoadingDelegate : AstDelegate<TdLoading, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LoadingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLoading node, TContext ctx) => owner.VisitLoading(node, ctx);
        protected override void BeforeChildren(TdLoading node, TContext ctx) => owner.BeforeChildrenLoading(node, ctx);
        protected override void AfterChildren(TdLoading node, TContext ctx) => owner.AfterChildrenLoading(node, ctx);
        protected override void EnterNode(TdLoading node, TContext ctx) => owner.EnterNodeLoading(node, ctx);
        protected override void ExitNode(TdLoading node, TContext ctx) => owner.ExitNodeLoading(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLocking to the Locking handlers. Each of the locking-related node types that follow
    /// has its own delegate and handler family, so TdLocking handlers do not see those nodes by
    /// this route.
    /// </summary>
    private class LockingDelegate : AstDelegate<TdLocking, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        /// <summary>
        /// Handlers for the nested locking parts run only when the walk dispatches those child
        /// nodes to their own delegates. This call carries just the TdLocking node.
        /// </summary>
        protected override void Visit(TdLocking node, TContext ctx) => owner.VisitLocking(node, ctx);
        protected override void BeforeChildren(TdLocking node, TContext ctx) => owner.BeforeChildrenLocking(node, ctx);
        protected override void AfterChildren(TdLocking node, TContext ctx) => owner.AfterChildrenLocking(node, ctx);
        protected override void EnterNode(TdLocking node, TContext ctx) => owner.EnterNodeLocking(node, ctx);
        protected override void ExitNode(TdLocking node, TContext ctx) => owner.ExitNodeLocking(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingSimpleConfig to the LockingSimpleConfig handlers. It is the first of five
    /// config node types, each routed to a separate handler family.
    /// </summary>
    private class LockingSimpleConfigDelegate : AstDelegate<TdLockingSimpleConfig, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingSimpleConfigDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingSimpleConfig node, TContext ctx) => owner.VisitLockingSimpleConfig(node, ctx);
        protected override void BeforeChildren(TdLockingSimpleConfig node, TContext ctx) => owner.BeforeChildrenLockingSimpleConfig(node, ctx);
        protected override void AfterChildren(TdLockingSimpleConfig node, TContext ctx) => owner.AfterChildrenLockingSimpleConfig(node, ctx);
        protected override void EnterNode(TdLockingSimpleConfig node, TContext ctx) => owner.EnterNodeLockingSimpleConfig(node, ctx);
        protected override void ExitNode(TdLockingSimpleConfig node, TContext ctx) => owner.ExitNodeLockingSimpleConfig(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingRowConfig to the LockingRowConfig handlers.
    /// </summary>
    private class LockingRowConfigDelegate : AstDelegate<TdLockingRowConfig, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingRowConfigDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingRowConfig node, TContext ctx) => owner.VisitLockingRowConfig(node, ctx);
        protected override void BeforeChildren(TdLockingRowConfig node, TContext ctx) => owner.BeforeChildrenLockingRowConfig(node, ctx);
        protected override void AfterChildren(TdLockingRowConfig node, TContext ctx) => owner.AfterChildrenLockingRowConfig(node, ctx);
        protected override void EnterNode(TdLockingRowConfig node, TContext ctx) => owner.EnterNodeLockingRowConfig(node, ctx);
        protected override void ExitNode(TdLockingRowConfig node, TContext ctx) => owner.ExitNodeLockingRowConfig(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingTableConfig to the LockingTableConfig handlers.
    /// </summary>
    private class LockingTableConfigDelegate : AstDelegate<TdLockingTableConfig, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingTableConfigDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingTableConfig node, TContext ctx) => owner.VisitLockingTableConfig(node, ctx);
        protected override void BeforeChildren(TdLockingTableConfig node, TContext ctx) => owner.BeforeChildrenLockingTableConfig(node, ctx);
        protected override void AfterChildren(TdLockingTableConfig node, TContext ctx) => owner.AfterChildrenLockingTableConfig(node, ctx);
        protected override void EnterNode(TdLockingTableConfig node, TContext ctx) => owner.EnterNodeLockingTableConfig(node, ctx);
        protected override void ExitNode(TdLockingTableConfig node, TContext ctx) => owner.ExitNodeLockingTableConfig(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingViewConfig to the LockingViewConfig handlers.
    /// </summary>
    private class LockingViewConfigDelegate : AstDelegate<TdLockingViewConfig, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingViewConfigDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingViewConfig node, TContext ctx) => owner.VisitLockingViewConfig(node, ctx);
        protected override void BeforeChildren(TdLockingViewConfig node, TContext ctx) => owner.BeforeChildrenLockingViewConfig(node, ctx);
        protected override void AfterChildren(TdLockingViewConfig node, TContext ctx) => owner.AfterChildrenLockingViewConfig(node, ctx);
        protected override void EnterNode(TdLockingViewConfig node, TContext ctx) => owner.EnterNodeLockingViewConfig(node, ctx);
        protected override void ExitNode(TdLockingViewConfig node, TContext ctx) => owner.ExitNodeLockingViewConfig(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingDbConfig to the LockingDbConfig handlers, the last of the config variants.
    /// </summary>
    private class LockingDbConfigDelegate : AstDelegate<TdLockingDbConfig, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingDbConfigDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingDbConfig node, TContext ctx) => owner.VisitLockingDbConfig(node, ctx);
        protected override void BeforeChildren(TdLockingDbConfig node, TContext ctx) => owner.BeforeChildrenLockingDbConfig(node, ctx);
        protected override void AfterChildren(TdLockingDbConfig node, TContext ctx) => owner.AfterChildrenLockingDbConfig(node, ctx);
        protected override void EnterNode(TdLockingDbConfig node, TContext ctx) => owner.EnterNodeLockingDbConfig(node, ctx);
        protected override void ExitNode(TdLockingDbConfig node, TContext ctx) => owner.ExitNodeLockingDbConfig(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingForPreposition to the LockingForPreposition handlers. The In variant below is
    /// routed separately, so the two prepositions can be handled differently.
    /// </summary>
    private class LockingForPrepositionDelegate : AstDelegate<TdLockingForPreposition, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingForPrepositionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingForPreposition node, TContext ctx) => owner.VisitLockingForPreposition(node, ctx);
        protected override void BeforeChildren(TdLockingForPreposition node, TContext ctx) => owner.BeforeChildrenLockingForPreposition(node, ctx);
        protected override void AfterChildren(TdLockingForPreposition node, TContext ctx) => owner.AfterChildrenLockingForPreposition(node, ctx);
        protected override void EnterNode(TdLockingForPreposition node, TContext ctx) => owner.EnterNodeLockingForPreposition(node, ctx);
        protected override void ExitNode(TdLockingForPreposition node, TContext ctx) => owner.ExitNodeLockingForPreposition(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingInPreposition to the LockingInPreposition handlers.
    /// </summary>
    private class LockingInPrepositionDelegate : AstDelegate<TdLockingInPreposition, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingInPrepositionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingInPreposition node, TContext ctx) => owner.VisitLockingInPreposition(node, ctx);
        protected override void BeforeChildren(TdLockingInPreposition node, TContext ctx) => owner.BeforeChildrenLockingInPreposition(node, ctx);
        protected override void AfterChildren(TdLockingInPreposition node, TContext ctx) => owner.AfterChildrenLockingInPreposition(node, ctx);
        protected override void EnterNode(TdLockingInPreposition node, TContext ctx) => owner.EnterNodeLockingInPreposition(node, ctx);
        protected override void ExitNode(TdLockingInPreposition node, TContext ctx) => owner.ExitNodeLockingInPreposition(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingQuery to the LockingQuery handlers.
    /// </summary>
    private class LockingQueryDelegate : AstDelegate<TdLockingQuery, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingQueryDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingQuery node, TContext ctx) => owner.VisitLockingQuery(node, ctx);
        protected override void BeforeChildren(TdLockingQuery node, TContext ctx) => owner.BeforeChildrenLockingQuery(node, ctx);
        protected override void AfterChildren(TdLockingQuery node, TContext ctx) => owner.AfterChildrenLockingQuery(node, ctx);
        protected override void EnterNode(TdLockingQuery node, TContext ctx) => owner.EnterNodeLockingQuery(node, ctx);
        protected override void ExitNode(TdLockingQuery node, TContext ctx) => owner.ExitNodeLockingQuery(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingTransaction to the LockingTransaction handlers.
    /// </summary>
    private class LockingTransactionDelegate : AstDelegate<TdLockingTransaction, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingTransactionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingTransaction node, TContext ctx) => owner.VisitLockingTransaction(node, ctx);
        protected override void BeforeChildren(TdLockingTransaction node, TContext ctx) => owner.BeforeChildrenLockingTransaction(node, ctx);
        protected override void AfterChildren(TdLockingTransaction node, TContext ctx) => owner.AfterChildrenLockingTransaction(node, ctx);
        protected override void EnterNode(TdLockingTransaction node, TContext ctx) => owner.EnterNodeLockingTransaction(node, ctx);
        protected override void ExitNode(TdLockingTransaction node, TContext ctx) => owner.ExitNodeLockingTransaction(node, ctx);
    }
    
    /// <summary>
    /// Binds TdLockingAccessType to the LockingAccessType handlers.
    /// </summary>
    private class LockingAccessTypeDelegate : AstDelegate<TdLockingAccessType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;

        public LockingAccessTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        protected override void Visit(TdLockingAccessType node, TContext ctx) => owner.VisitLockingAccessType(node, ctx);
        protected override void BeforeChildren(TdLockingAccessType node, TContext ctx) => owner.BeforeChildrenLockingAccessType(node, ctx);
        protected override void AfterChildren(TdLockingAccessType node, TContext ctx) => owner.AfterChildrenLockingAccessType(node, ctx);
        protected override void EnterNode(TdLockingAccessType node, TContext ctx) => owner.EnterNodeLockingAccessType(node, ctx);
        protected override void ExitNode(TdLockingAccessType node, TContext ctx) => owner.ExitNodeLockingAccessType(node, ctx);
    }
    
    private partial class LockingReadTypeDelegate : AstDelegate<TdLockingReadType, TContext>
    {
        /// <summary>
        /// Readonly, like the other owner fields, so the read-type delegate cannot be pointed at a
        /// different provider after construction.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor follows the same two-step order: the base gets the request first, then
        /// owner is stored.
        /// </summary>
        public LockingReadTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request){ this.owner = owner; }

        /// <summary>
        /// Visit for TdLockingReadType forwards to VisitLockingReadType with the node uncast.
        /// </summary>
        protected override void Visit(TdLockingReadType node, TContext ctx) => owner.VisitLockingReadType(node, ctx);
        protected override void BeforeChildren(TdLockingReadType node, TContext ctx) => owner.BeforeChildrenLockingReadType(node, ctx);
        protected override void AfterChildren(TdLockingReadType node, TContext ctx) => owner.AfterChildrenLockingReadType(node, ctx);
        /// <summary>
        /// Entering a TdLockingReadType node calls EnterNodeLockingReadType on the owner with the
        /// same ctx the other hooks receive.
        /// </summary>
        protected override void EnterNode(TdLockingReadType node, TContext ctx) => owner.EnterNodeLockingReadType(node, ctx);
    }
}
}
