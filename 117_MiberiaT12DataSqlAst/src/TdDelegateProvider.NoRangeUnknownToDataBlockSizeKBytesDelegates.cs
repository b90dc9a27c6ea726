/*
 * Adapts the owning provider's per-node-type hook methods to the visitor's delegate shape. Each
 * private nested class derives from AstDelegate for one AST node type and keeps a reference to the
 * enclosing TdDelegateProvider instance. Each of its overrides forwards to the owner method whose
 * name joins the hook name and the node type name, passing the node and the context through
 * untouched. The delegates keep no state except that owner reference and what they hand to the
 * base constructor, so all real behaviour sits in the owner's methods. A delegate only fixes which
 * typed owner method a given hook reaches.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Forwarding delegate for TdNoRangeUnknown nodes. The generic arguments bind it to that node
    /// type and to the provider's context type, so every override below receives an already-typed
    /// node and needs no cast. Being private, it can be created only by code inside the enclosing
    /// provider.
    /// </summary>
    private class NoRangeUnknownDelegate : AstDelegate<TdNoRangeUnknown, TContext>
    {
        /// <summary>
        /// The provider instance whose NoRangeUnknown methods receive every forwarded call. It is
        /// readonly and assigned only in the constructor, so one delegate stays bound to one
        /// provider for its whole lifetime. Nothing checks it for null, so a null owner would
        /// surface as a NullReferenceException at the first hook call rather than at construction.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// Takes the provider to forward to and passes the visitor request to the base constructor
        /// unchanged. This class never reads the request itself.
        /// </summary>
        public NoRangeUnknownDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Each override here is a single call to the owner method named after the hook and the
        /// node type, with the same node and context. To change how NoRangeUnknown nodes are
        /// handled, edit those owner methods rather than this class.
        /// </summary>
        protected override void Visit(TdNoRangeUnknown node, TContext ctx)
        {

            // Node and ctx are passed exactly as received. Because ctx is typed by the provider's
            // own TContext parameter, the context reaches the owner with its static type intact.
            owner.VisitNoRangeUnknown(node, ctx);
        }
        /// <summary>
        /// The base class that calls these overrides decides the order in which Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode run. The delegate adds no work
        /// before or after any forward, so the owner sees exactly that order.
        /// </summary>
        protected override void BeforeChildren(TdNoRangeUnknown node, TContext ctx)
        {

            owner.BeforeChildrenNoRangeUnknown(node, ctx);
        }
        protected override void AfterChildren(TdNoRangeUnknown node, TContext ctx)
        {

            owner.AfterChildrenNoRangeUnknown(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode forward the same way. Overriding all five hooks lets the owner
        /// intercept each of them for this node type, not only Visit.
        /// </summary>
        protected override void EnterNode(TdNoRangeUnknown node, TContext ctx)
        {

            owner.EnterNodeNoRangeUnknown(node, ctx);
        }
        protected override void ExitNode(TdNoRangeUnknown node, TContext ctx)
        {

            owner.ExitNodeNoRangeUnknown(node, ctx);
        }
    }
    /// <summary>
    /// Same adapter pattern for TdNormalizeAllBut. Its only job is to route the five hooks to the
    /// owner's NormalizeAllBut methods.
    /// </summary>
    private class NormalizeAllButDelegate : AstDelegate<TdNormalizeAllBut, TContext>
    {
        /// <summary>
        /// Instance field rather than static, so two providers with the same TContext each get
        /// delegates that point back at themselves and never at each other.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        public NormalizeAllButDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// No null check is made on node or ctx. Whatever the owner method does with a null
        /// argument is what happens here.
        /// </summary>
        protected override void Visit(TdNormalizeAllBut node, TContext ctx)
        {

            owner.VisitNormalizeAllBut(node, ctx);
        }
        /// <summary>
        /// The override returns void, so it cannot tell the caller to skip or stop. Any decision
        /// about the children must come from the base class or from state the owner keeps.
        /// </summary>
        protected override void BeforeChildren(TdNormalizeAllBut node, TContext ctx)
        {

            owner.BeforeChildrenNormalizeAllBut(node, ctx);
        }
        protected override void AfterChildren(TdNormalizeAllBut node, TContext ctx)
        {

            owner.AfterChildrenNormalizeAllBut(node, ctx);
        }
        protected override void EnterNode(TdNormalizeAllBut node, TContext ctx)
        {

            owner.EnterNodeNormalizeAllBut(node, ctx);
        }
        protected override void ExitNode(TdNormalizeAllBut node, TContext ctx)
        {

            owner.ExitNodeNormalizeAllBut(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdNormalizeOption nodes. The forwards are written out per hook rather than
    /// looked up by name, so a new hook for this node type needs both an override here and a
    /// matching owner method.
    /// </summary>
    private class NormalizeOptionDelegate : AstDelegate<TdNormalizeOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NormalizeOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Nothing is returned to the caller. Any result of visiting the node must be left in ctx
        /// or in the owner's own state.
        /// </summary>
        protected override void Visit(TdNormalizeOption node, TContext ctx)
        {

            owner.VisitNormalizeOption(node, ctx);
        }
        protected override void BeforeChildren(TdNormalizeOption node, TContext ctx)
        {

            owner.BeforeChildrenNormalizeOption(node, ctx);
        }
        protected override void AfterChildren(TdNormalizeOption node, TContext ctx)
        {

            owner.AfterChildrenNormalizeOption(node, ctx);
        }
        /// <summary>
        /// The delegate holds no per-node state between EnterNode and ExitNode. Anything that must
        /// carry from entry to exit has to live in ctx or in the owner.
        /// </summary>
        protected override void EnterNode(TdNormalizeOption node, TContext ctx)
        {

            owner.EnterNodeNormalizeOption(node, ctx);
        }
        protected override void ExitNode(TdNormalizeOption node, TContext ctx)
        {

            owner.ExitNodeNormalizeOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdNormalizeSetQuantifier. Like its siblings it is private, so outside code
    /// handles these nodes through the owner's methods and never calls the delegate directly.
    /// </summary>
    private class NormalizeSetQuantifierDelegate : AstDelegate<TdNormalizeSetQuantifier, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// The base constructor runs before this body. The owner field is therefore still unset
        /// while the base constructor executes, and only becomes usable once this constructor body
        /// has finished.
        /// </summary>
        public NormalizeSetQuantifierDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdNormalizeSetQuantifier node, TContext ctx)
        {

            owner.VisitNormalizeSetQuantifier(node, ctx);
        }
        protected override void BeforeChildren(TdNormalizeSetQuantifier node, TContext ctx)
        {

            owner.BeforeChildrenNormalizeSetQuantifier(node, ctx);
        }
        protected override void AfterChildren(TdNormalizeSetQuantifier node, TContext ctx)
        {

            owner.AfterChildrenNormalizeSetQuantifier(node, ctx);
        }
        protected override void EnterNode(TdNormalizeSetQuantifier node, TContext ctx)
        {

            owner.EnterNodeNormalizeSetQuantifier(node, ctx);
        }
        protected override void ExitNode(TdNormalizeSetQuantifier node, TContext ctx)
        {

            owner.ExitNodeNormalizeSetQuantifier(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdNotNamed nodes. Each hook reaches the owner's NotNamed methods through a fixed
    /// compile-time call, so renaming an owner method breaks the build here instead of failing
    /// quietly at run time.
    /// </summary>
    private class NotNamedDelegate : AstDelegate<TdNotNamed, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NotNamedDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdNotNamed node, TContext ctx)
        {

            owner.VisitNotNamed(node, ctx);
        }
        protected override void BeforeChildren(TdNotNamed node, TContext ctx)
        {

            owner.BeforeChildrenNotNamed(node, ctx);
        }
        protected override void AfterChildren(TdNotNamed node, TContext ctx)
        {

            owner.AfterChildrenNotNamed(node, ctx);
        }
        /// <summary>
        /// If the owner's EnterNodeNotNamed throws, the exception leaves this override unhandled.
        /// The delegate does no cleanup of its own, so any pairing between EnterNode and ExitNode
        /// depends on the base class and the owner.
        /// </summary>
        protected override void EnterNode(TdNotNamed node, TContext ctx)
        {

            owner.EnterNodeNotNamed(node, ctx);
        }
        protected override void ExitNode(TdNotNamed node, TContext ctx)
        {

            owner.ExitNodeNotNamed(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdNullKeyword. The delegate treats this node like any other: it forwards the
    /// typed node object, not a null value.
    /// </summary>
    private class NullKeywordDelegate : AstDelegate<TdNullKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public NullKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdNullKeyword node, TContext ctx)
        {

            owner.VisitNullKeyword(node, ctx);
        }
        protected override void BeforeChildren(TdNullKeyword node, TContext ctx)
        {

            owner.BeforeChildrenNullKeyword(node, ctx);
        }
        protected override void AfterChildren(TdNullKeyword node, TContext ctx)
        {

            owner.AfterChildrenNullKeyword(node, ctx);
        }
        protected override void EnterNode(TdNullKeyword node, TContext ctx)
        {

            owner.EnterNodeNullKeyword(node, ctx);
        }
        protected override void ExitNode(TdNullKeyword node, TContext ctx)
        {

            owner.ExitNodeNullKeyword(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdEmptyKeyword. It has the same shape as NullKeywordDelegate but is a separate
    /// class, so each of the two node types reaches its own owner methods instead of sharing one
    /// handler.
    /// </summary>
    private class EmptyKeywordDelegate : AstDelegate<TdEmptyKeyword, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public EmptyKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdEmptyKeyword node, TContext ctx)
        {

            owner.VisitEmptyKeyword(node, ctx);
        }
        protected override void BeforeChildren(TdEmptyKeyword node, TContext ctx)
        {

            owner.BeforeChildrenEmptyKeyword(node, ctx);
        }
        protected override void AfterChildren(TdEmptyKeyword node, TContext ctx)
        {

            owner.AfterChildrenEmptyKeyword(node, ctx);
        }
        protected override void EnterNode(TdEmptyKeyword node, TContext ctx)
        {

            owner.EnterNodeEmptyKeyword(node, ctx);
        }
        protected override void ExitNode(TdEmptyKeyword node, TContext ctx)
        {

            owner.ExitNodeEmptyKeyword(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdOnEmpty nodes. TdOnEmpty is a different type from TdEmptyKeyword, so it is
    /// routed to the separate OnEmpty owner methods.
    /// </summary>
    private class OnEmptyDelegate : AstDelegate<TdOnEmpty, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// The owner parameter has the closed type TdDelegateProvider&lt;TContext&gt;. The delegate
        /// can therefore only be paired with a provider whose context type matches the one it was
        /// declared with.
        /// </summary>
        public OnEmptyDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdOnEmpty node, TContext ctx)
        {

            owner.VisitOnEmpty(node, ctx);
        }
        protected override void BeforeChildren(TdOnEmpty node, TContext ctx)
        {

            owner.BeforeChildrenOnEmpty(node, ctx);
        }
        protected override void AfterChildren(TdOnEmpty node, TContext ctx)
        {

            owner.AfterChildrenOnEmpty(node, ctx);
        }
        protected override void EnterNode(TdOnEmpty node, TContext ctx)
        {

            owner.EnterNodeOnEmpty(node, ctx);
        }
        protected override void ExitNode(TdOnEmpty node, TContext ctx)
        {

            owner.ExitNodeOnEmpty(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdOnExpression. The node is forwarded whole and not examined here, so reading
    /// any of its parts is left to the owner's OnExpression methods.
    /// </summary>
    private class OnExpressionDelegate : AstDelegate<TdOnExpression, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public OnExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdOnExpression node, TContext ctx)
        {

            owner.VisitOnExpression(node, ctx);
        }
        protected override void BeforeChildren(TdOnExpression node, TContext ctx)
        {

            owner.BeforeChildrenOnExpression(node, ctx);
        }
        protected override void AfterChildren(TdOnExpression node, TContext ctx)
        {

            owner.AfterChildrenOnExpression(node, ctx);
        }
        protected override void EnterNode(TdOnExpression node, TContext ctx)
        {

            owner.EnterNodeOnExpression(node, ctx);
        }
        protected override void ExitNode(TdOnExpression node, TContext ctx)
        {

            owner.ExitNodeOnExpression(node, ctx);
        }
    }
    /// <summary>
    /// First of three adapters in the overlaps group: TdOnOverlaps, TdOnMeetsOrOverlaps and
    /// TdOnOverlapsOrMeets each have their own class. The owner tells the three apart by which
    /// typed method is called, without testing the node.
    /// </summary>
    private class OnOverlapsDelegate : AstDelegate<TdOnOverlaps, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public OnOverlapsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdOnOverlaps node, TContext ctx)
        {

            owner.VisitOnOverlaps(node, ctx);
        }
        protected override void BeforeChildren(TdOnOverlaps node, TContext ctx)
        {

            owner.BeforeChildrenOnOverlaps(node, ctx);
        }
        protected override void AfterChildren(TdOnOverlaps node, TContext ctx)
        {

            owner.AfterChildrenOnOverlaps(node, ctx);
        }
        protected override void EnterNode(TdOnOverlaps node, TContext ctx)
        {

            owner.EnterNodeOnOverlaps(node, ctx);
        }
        protected override void ExitNode(TdOnOverlaps node, TContext ctx)
        {

            owner.ExitNodeOnOverlaps(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdOnMeetsOrOverlaps. Its word order is the reverse of TdOnOverlapsOrMeets below,
    /// and each name maps to its own set of owner methods, so confusing the two sends a node to the
    /// wrong handler.
    /// </summary>
    private class OnMeetsOrOverlapsDelegate : AstDelegate<TdOnMeetsOrOverlaps, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public OnMeetsOrOverlapsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdOnMeetsOrOverlaps node, TContext ctx)
        {

            owner.VisitOnMeetsOrOverlaps(node, ctx);
        }
        protected override void BeforeChildren(TdOnMeetsOrOverlaps node, TContext ctx)
        {

            owner.BeforeChildrenOnMeetsOrOverlaps(node, ctx);
        }
        protected override void AfterChildren(TdOnMeetsOrOverlaps node, TContext ctx)
        {

            owner.AfterChildrenOnMeetsOrOverlaps(node, ctx);
        }
        protected override void EnterNode(TdOnMeetsOrOverlaps node, TContext ctx)
        {

            owner.EnterNodeOnMeetsOrOverlaps(node, ctx);
        }
        protected override void ExitNode(TdOnMeetsOrOverlaps node, TContext ctx)
        {

            owner.ExitNodeOnMeetsOrOverlaps(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdOnOverlapsOrMeets, forwarding each of its five hooks to the matching
    /// OnOverlapsOrMeets owner method.
    /// </summary>
    private class OnOverlapsOrMeetsDelegate : AstDelegate<TdOnOverlapsOrMeets, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public OnOverlapsOrMeetsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdOnOverlapsOrMeets node, TContext ctx)
        {

            owner.VisitOnOverlapsOrMeets(node, ctx);
        }
        protected override void BeforeChildren(TdOnOverlapsOrMeets node, TContext ctx)
        {

            owner.BeforeChildrenOnOverlapsOrMeets(node, ctx);
        }
        protected override void AfterChildren(TdOnOverlapsOrMeets node, TContext ctx)
        {

            owner.AfterChildrenOnOverlapsOrMeets(node, ctx);
        }
        protected override void EnterNode(TdOnOverlapsOrMeets node, TContext ctx)
        {

            owner.EnterNodeOnOverlapsOrMeets(node, ctx);
        }
        protected override void ExitNode(TdOnOverlapsOrMeets node, TContext ctx)
        {

            owner.ExitNodeOnOverlapsOrMeets(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdOptions nodes, forwarding to the owner's Options methods with node and context
    /// unchanged.
    /// </summary>
    private class OptionsDelegate : AstDelegate<TdOptions, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public OptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdOptions node, TContext ctx)
        {

            owner.VisitOptions(node, ctx);
        }
        protected override void BeforeChildren(TdOptions node, TContext ctx)
        {

            owner.BeforeChildrenOptions(node, ctx);
        }
        protected override void AfterChildren(TdOptions node, TContext ctx)
        {

            owner.AfterChildrenOptions(node, ctx);
        }
        protected override void EnterNode(TdOptions node, TContext ctx)
        {

            owner.EnterNodeOptions(node, ctx);
        }
        protected override void ExitNode(TdOptions node, TContext ctx)
        {

            owner.ExitNodeOptions(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdAccount nodes. It follows the same five-hook forward as the other adapters and
    /// adds no logic of its own.
    /// </summary>
    private class AccountDelegate : AstDelegate<TdAccount, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public AccountDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdAccount node, TContext ctx)
        {

            owner.VisitAccount(node, ctx);
        }
        protected override void BeforeChildren(TdAccount node, TContext ctx)
        {

            owner.BeforeChildrenAccount(node, ctx);
        }
        protected override void AfterChildren(TdAccount node, TContext ctx)
        {

            owner.AfterChildrenAccount(node, ctx);
        }
        protected override void EnterNode(TdAccount node, TContext ctx)
        {

            owner.EnterNodeAccount(node, ctx);
        }
        protected override void ExitNode(TdAccount node, TContext ctx)
        {

            owner.ExitNodeAccount(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdAfterJournal nodes. Every hook becomes one owner call, for example ExitNode
    /// goes to ExitNodeAfterJournal.
    /// </summary>
    private class AfterJournalDelegate : AstDelegate<TdAfterJournal, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public AfterJournalDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdAfterJournal node, TContext ctx)
        {

            owner.VisitAfterJournal(node, ctx);
        }
        protected override void BeforeChildren(TdAfterJournal node, TContext ctx)
        {

            owner.BeforeChildrenAfterJournal(node, ctx);
        }
        protected override void AfterChildren(TdAfterJournal node, TContext ctx)
        {

            owner.AfterChildrenAfterJournal(node, ctx);
        }
        protected override void EnterNode(TdAfterJournal node, TContext ctx)
        {

            owner.EnterNodeAfterJournal(node, ctx);
        }
        protected override void ExitNode(TdAfterJournal node, TContext ctx)
        {

            owner.ExitNodeAfterJournal(node, ctx);
        }
    }
    /// <summary>
    /// First of three block-compression adapters: algorithm, level, and the general option. Each
    /// routes to owner methods named by the hook followed by the node type name, such as
    /// VisitBlockCompressionAlgorithmOption.
    /// </summary>
    private class BlockCompressionAlgorithmOptionDelegate : AstDelegate<TdBlockCompressionAlgorithmOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public BlockCompressionAlgorithmOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdBlockCompressionAlgorithmOption node, TContext ctx)
        {

            owner.VisitBlockCompressionAlgorithmOption(node, ctx);
        }
        protected override void BeforeChildren(TdBlockCompressionAlgorithmOption node, TContext ctx)
        {

            owner.BeforeChildrenBlockCompressionAlgorithmOption(node, ctx);
        }
        protected override void AfterChildren(TdBlockCompressionAlgorithmOption node, TContext ctx)
        {

            owner.AfterChildrenBlockCompressionAlgorithmOption(node, ctx);
        }
        protected override void EnterNode(TdBlockCompressionAlgorithmOption node, TContext ctx)
        {

            owner.EnterNodeBlockCompressionAlgorithmOption(node, ctx);
        }
        protected override void ExitNode(TdBlockCompressionAlgorithmOption node, TContext ctx)
        {

            owner.ExitNodeBlockCompressionAlgorithmOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdBlockCompressionLevelOption. It is kept separate from the algorithm adapter so
    /// the owner can handle the level node on its own.
    /// </summary>
    private class BlockCompressionLevelOptionDelegate : AstDelegate<TdBlockCompressionLevelOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public BlockCompressionLevelOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdBlockCompressionLevelOption node, TContext ctx)
        {

            owner.VisitBlockCompressionLevelOption(node, ctx);
        }
        protected override void BeforeChildren(TdBlockCompressionLevelOption node, TContext ctx)
        {

            owner.BeforeChildrenBlockCompressionLevelOption(node, ctx);
        }
        protected override void AfterChildren(TdBlockCompressionLevelOption node, TContext ctx)
        {

            owner.AfterChildrenBlockCompressionLevelOption(node, ctx);
        }
        protected override void EnterNode(TdBlockCompressionLevelOption node, TContext ctx)
        {

            owner.EnterNodeBlockCompressionLevelOption(node, ctx);
        }
        protected override void ExitNode(TdBlockCompressionLevelOption node, TContext ctx)
        {

            owner.ExitNodeBlockCompressionLevelOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdBlockCompressionOption, the third in the block-compression group, forwarding
    /// to its own BlockCompressionOption owner methods.
    /// </summary>
    private class BlockCompressionOptionDelegate : AstDelegate<TdBlockCompressionOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public BlockCompressionOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdBlockCompressionOption node, TContext ctx)
        {

            owner.VisitBlockCompressionOption(node, ctx);
        }
        protected override void BeforeChildren(TdBlockCompressionOption node, TContext ctx)
        {

            owner.BeforeChildrenBlockCompressionOption(node, ctx);
        }
        protected override void AfterChildren(TdBlockCompressionOption node, TContext ctx)
        {

            owner.AfterChildrenBlockCompressionOption(node, ctx);
        }
        protected override void EnterNode(TdBlockCompressionOption node, TContext ctx)
        {

            owner.EnterNodeBlockCompressionOption(node, ctx);
        }
        protected override void ExitNode(TdBlockCompressionOption node, TContext ctx)
        {

            owner.ExitNodeBlockCompressionOption(node, ctx);
        }
    }
    /// <summary>
    /// ChecksumOn, ChecksumOff, ChecksumDefault, ChecksumNone and ChecksumAll integrity-checking
    /// options each get a dedicated adapter. Together with ChecksumOptionDelegate, this lets the
    /// variants reach different owner methods by node type alone.
    /// </summary>
    private class ChecksumOnIntegrityCheckingOptionDelegate : AstDelegate<TdChecksumOnIntegrityCheckingOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ChecksumOnIntegrityCheckingOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
        {

            owner.VisitChecksumOnIntegrityCheckingOption(node, ctx);
        }
        protected override void BeforeChildren(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
        {

            owner.BeforeChildrenChecksumOnIntegrityCheckingOption(node, ctx);
        }
        protected override void AfterChildren(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
        {

            owner.AfterChildrenChecksumOnIntegrityCheckingOption(node, ctx);
        }
        protected override void EnterNode(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
        {

            owner.EnterNodeChecksumOnIntegrityCheckingOption(node, ctx);
        }
        protected override void ExitNode(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
        {

            owner.ExitNodeChecksumOnIntegrityCheckingOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdChecksumOffIntegrityCheckingOption, routed to the ChecksumOff owner methods
    /// and never to the ChecksumOn ones.
    /// </summary>
    private class ChecksumOffIntegrityCheckingOptionDelegate : AstDelegate<TdChecksumOffIntegrityCheckingOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ChecksumOffIntegrityCheckingOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
        {

            owner.VisitChecksumOffIntegrityCheckingOption(node, ctx);
        }
        protected override void BeforeChildren(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
        {

            owner.BeforeChildrenChecksumOffIntegrityCheckingOption(node, ctx);
        }
        protected override void AfterChildren(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
        {

            owner.AfterChildrenChecksumOffIntegrityCheckingOption(node, ctx);
        }
        protected override void EnterNode(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
        {

            owner.EnterNodeChecksumOffIntegrityCheckingOption(node, ctx);
        }
        protected override void ExitNode(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
        {

            owner.ExitNodeChecksumOffIntegrityCheckingOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdChecksumDefaultIntegrityCheckingOption. It forwards exactly like its siblings
    /// and only the target method names differ.
    /// </summary>
    private class ChecksumDefaultIntegrityCheckingOptionDelegate : AstDelegate<TdChecksumDefaultIntegrityCheckingOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ChecksumDefaultIntegrityCheckingOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
        {

            owner.VisitChecksumDefaultIntegrityCheckingOption(node, ctx);
        }
        protected override void BeforeChildren(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
        {

            owner.BeforeChildrenChecksumDefaultIntegrityCheckingOption(node, ctx);
        }
        protected override void AfterChildren(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
        {

            owner.AfterChildrenChecksumDefaultIntegrityCheckingOption(node, ctx);
        }
        protected override void EnterNode(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
        {

            owner.EnterNodeChecksumDefaultIntegrityCheckingOption(node, ctx);
        }
        protected override void ExitNode(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
        {

            owner.ExitNodeChecksumDefaultIntegrityCheckingOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdChecksumNoneIntegrityCheckingOption, forwarding to the ChecksumNone owner
    /// methods.
    /// </summary>
    private class ChecksumNoneIntegrityCheckingOptionDelegate : AstDelegate<TdChecksumNoneIntegrityCheckingOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ChecksumNoneIntegrityCheckingOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
        {

            owner.VisitChecksumNoneIntegrityCheckingOption(node, ctx);
        }
        protected override void BeforeChildren(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
        {

            owner.BeforeChildrenChecksumNoneIntegrityCheckingOption(node, ctx);
        }
        protected override void AfterChildren(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
        {

            owner.AfterChildrenChecksumNoneIntegrityCheckingOption(node, ctx);
        }
        protected override void EnterNode(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
        {

            owner.EnterNodeChecksumNoneIntegrityCheckingOption(node, ctx);
        }
        protected override void ExitNode(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
        {

            owner.ExitNodeChecksumNoneIntegrityCheckingOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdChecksumAllIntegrityCheckingOption, the last of the five checksum variants.
    /// </summary>
    private class ChecksumAllIntegrityCheckingOptionDelegate : AstDelegate<TdChecksumAllIntegrityCheckingOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ChecksumAllIntegrityCheckingOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
        {

            owner.VisitChecksumAllIntegrityCheckingOption(node, ctx);
        }
        protected override void BeforeChildren(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
        {

            owner.BeforeChildrenChecksumAllIntegrityCheckingOption(node, ctx);
        }
        protected override void AfterChildren(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
        {

            owner.AfterChildrenChecksumAllIntegrityCheckingOption(node, ctx);
        }
        protected override void EnterNode(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
        {

            owner.EnterNodeChecksumAllIntegrityCheckingOption(node, ctx);
        }
        protected override void ExitNode(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
        {

            owner.ExitNodeChecksumAllIntegrityCheckingOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdChecksumOption, kept separate from the five variant adapters above. Which of
    /// these delegates handles a node depends on the node type named in its generic argument.
    /// </summary>
    private class ChecksumOptionDelegate : AstDelegate<TdChecksumOption, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ChecksumOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdChecksumOption node, TContext ctx)
        {

            owner.VisitChecksumOption(node, ctx);
        }
        protected override void BeforeChildren(TdChecksumOption node, TContext ctx)
        {

            owner.BeforeChildrenChecksumOption(node, ctx);
        }
        protected override void AfterChildren(TdChecksumOption node, TContext ctx)
        {

            owner.AfterChildrenChecksumOption(node, ctx);
        }
        protected override void EnterNode(TdChecksumOption node, TContext ctx)
        {

            owner.EnterNodeChecksumOption(node, ctx);
        }
        protected override void ExitNode(TdChecksumOption node, TContext ctx)
        {

            owner.ExitNodeChecksumOption(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdDatabaseTemporary nodes, forwarding all five hooks to the DatabaseTemporary
    /// owner methods.
    /// </summary>
    private class DatabaseTemporaryDelegate : AstDelegate<TdDatabaseTemporary, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DatabaseTemporaryDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdDatabaseTemporary node, TContext ctx)
        {

            owner.VisitDatabaseTemporary(node, ctx);
        }
        protected override void BeforeChildren(TdDatabaseTemporary node, TContext ctx)
        {

            owner.BeforeChildrenDatabaseTemporary(node, ctx);
        }
        protected override void AfterChildren(TdDatabaseTemporary node, TContext ctx)
        {

            owner.AfterChildrenDatabaseTemporary(node, ctx);
        }
        protected override void EnterNode(TdDatabaseTemporary node, TContext ctx)
        {

            owner.EnterNodeDatabaseTemporary(node, ctx);
        }
        protected override void ExitNode(TdDatabaseTemporary node, TContext ctx)
        {

            owner.ExitNodeDatabaseTemporary(node, ctx);
        }
    }
    /// <summary>
    /// Adapter for TdDataBlockSizeBytes. The Bytes and KBytes forms are separate node types with
    /// separate delegates, so the owner learns which form it has from the method that is called,
    /// and no conversion happens here.
    /// </summary>
    private class DataBlockSizeBytesDelegate : AstDelegate<TdDataBlockSizeBytes, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DataBlockSizeBytesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(TdDataBlockSizeBytes node, TContext ctx)
        {

            owner.VisitDataBlockSizeBytes(node, ctx);
        }
        protected override void BeforeChildren(TdDataBlockSizeBytes node, TContext ctx)
        {

            owner.BeforeChildrenDataBlockSizeBytes(node, ctx);
        }
        protected override void AfterChildren(TdDataBlockSizeBytes node, TContext ctx)
        {

            owner.AfterChildrenDataBlockSizeBytes(node, ctx);
        }
        protected override void EnterNode(TdDataBlockSizeBytes node, TContext ctx)
        {

            owner.EnterNodeDataBlockSizeBytes(node, ctx);
        }
        protected override void ExitNode(TdDataBlockSizeBytes node, TContext ctx)
        {

            owner.ExitNodeDataBlockSizeBytes(node, ctx);
        }
    }
    private partial class DataBlockSizeKBytesDelegate : AstDelegate<TdDataBlockSizeKBytes, TContext>
    {
        /// <summary>
        /// Owner reference of the TdDataBlockSizeKBytes adapter. This class is declared partial,
        /// and in this declaration it forwards Visit, BeforeChildren and AfterChildren.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        public DataBlockSizeKBytesDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            // The owner binding works as in the other adapters and is set only after the base
            // constructor has run.
            this.owner = owner;
        }
        protected override void Visit(TdDataBlockSizeKBytes node, TContext ctx)
        {

            // Forwards to VisitDataBlockSizeKBytes with node and ctx unchanged, matching the Bytes
            // adapter above.
            owner.VisitDataBlockSizeKBytes(node, ctx);
        }
        protected override void BeforeChildren(TdDataBlockSizeKBytes node, TContext ctx)
        {

            owner.BeforeChildrenDataBlockSizeKBytes(node, ctx);
        }
        /// <summary>
        /// The last override in this declaration. It forwards to AfterChildrenDataBlockSizeKBytes
        /// and, like every other hook here, adds nothing before or after the call.
        /// </summary>
        protected override void AfterChildren(TdDataBlockSizeKBytes node, TContext ctx)
        {

            owner.AfterChildrenDataBlockSizeKBytes(node, ctx);
        }
    }
}
