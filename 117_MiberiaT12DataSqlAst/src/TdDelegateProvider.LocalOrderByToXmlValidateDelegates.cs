#pragma warning disable CS0419

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext>
    : SqlDelegateProvider<TContext>
{
#region Delegates
    partial class LocalOrderByDelegate : AstDelegate<TdLocalOrderBy,TContext>
    {
        /// <summary>
        /// Keeps the provider so each hook can call back into it, and hands the request to
        /// AstDelegate unchanged; what the request selects is left to the base class. The owner is
        /// not checked for null here, so a null provider is accepted at construction and only fails
        /// with a NullReferenceException once a hook first calls through it.
        /// </summary>
        public LocalOrderByDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// Every override in this class is a one-line relay to the owner method named after the
        /// hook plus LocalOrderBy, with node and ctx passed as received. To change how
        /// TdLocalOrderBy nodes are handled, edit those provider methods rather than this class.
        /// </summary>
        protected override void Visit (TdLocalOrderBy node, TContext ctx)
        {
            owner.VisitLocalOrderBy(node, ctx);
        }
        /// <summary>
        /// When BeforeChildren and AfterChildren fire relative to the node's children, and how
        /// EnterNode and ExitNode sit around them, is fixed by AstDelegate's dispatch; this class
        /// does not change that order, it only answers each call.
        /// </summary>
        protected override void BeforeChildren (TdLocalOrderBy node, TContext ctx)
        {
            owner.BeforeChildrenLocalOrderBy(node, ctx);
        }
        protected override void AfterChildren (TdLocalOrderBy node, TContext ctx)
        {
            owner.AfterChildrenLocalOrderBy(node, ctx);
        }
        /// <summary>
        /// The owner method names must follow the pattern of hook name plus LocalOrderBy exactly;
        /// if a provider method is renamed or its parameter list changes, this class stops
        /// compiling.
        /// </summary>
        protected override void EnterNode (TdLocalOrderBy node, TContext ctx)
        {
            owner.EnterNodeLocalOrderBy(node, ctx);
        }
        protected override void ExitNode (TdLocalOrderBy node, TContext ctx)
        {
            owner.ExitNodeLocalOrderBy(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdNullHandling. Because the generic argument is TdNullHandling, each
    /// override already receives the node with that type, so the owner's NullHandling methods get
    /// it without a cast. As a nested type with no access modifier, the class is private to the
    /// provider.
    /// </summary>
    class NullHandlingDelegate : AstDelegate<TdNullHandling,TContext>
    {
        /// <summary>
        /// Readonly and set once in the constructor, so a delegate reports to one provider for its
        /// whole life; it is the only field the class declares.
        /// </summary>
        readonly TdDelegateProvider<TContext> owner;
        public NullHandlingDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdNullHandling node, TContext ctx)
        {
            owner.VisitNullHandling(node, ctx);
        }
        protected override void BeforeChildren (TdNullHandling node, TContext ctx)
        {
            owner.BeforeChildrenNullHandling(node, ctx);
        }
        protected override void AfterChildren (TdNullHandling node, TContext ctx)
        {
            owner.AfterChildrenNullHandling(node, ctx);
        }
        protected override void EnterNode (TdNullHandling node, TContext ctx)
        {
            owner.EnterNodeNullHandling(node, ctx);
        }
        protected override void ExitNode (TdNullHandling node, TContext ctx)
        {
            owner.ExitNodeNullHandling(node, ctx);
        }
    }
    /// <summary>
    /// Relays the hooks of TdOutput nodes to the provider's Output methods. No try or catch
    /// surrounds the calls, so an exception thrown by an owner method propagates straight out to
    /// whatever invoked the hook.
    /// </summary>
    class OutputDelegate : AstDelegate<TdOutput,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public OutputDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// The node and ctx arrive and leave untouched: the delegate neither reads, replaces nor
        /// wraps them before VisitOutput sees them.
        /// </summary>
        protected override void Visit (TdOutput node, TContext ctx)
        {
            owner.VisitOutput(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenOutput and AfterChildrenOutput are reached from separate overrides, and
        /// this class keeps no flag linking the two calls, so any pairing between them has to be
        /// tracked by the owner or in the context.
        /// </summary>
        protected override void BeforeChildren (TdOutput node, TContext ctx)
        {
            owner.BeforeChildrenOutput(node, ctx);
        }
        protected override void AfterChildren (TdOutput node, TContext ctx)
        {
            owner.AfterChildrenOutput(node, ctx);
        }
        protected override void EnterNode (TdOutput node, TContext ctx)
        {
            owner.EnterNodeOutput(node, ctx);
        }
        protected override void ExitNode (TdOutput node, TContext ctx)
        {
            owner.ExitNodeOutput(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdQuantileFunction nodes. The class keeps nothing between calls besides
    /// owner, so one instance can answer hooks for many nodes without data carrying over from one
    /// call into the next.
    /// </summary>
    class QuantileFunctionDelegate : AstDelegate<TdQuantileFunction,TContext>
    {
        /// <summary>
        /// The field's type uses the provider's own TContext argument, so only a provider built for
        /// the same context type can be stored here; delegates of providers with different context
        /// types cannot be mixed.
        /// </summary>
        readonly TdDelegateProvider<TContext> owner;
        public QuantileFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdQuantileFunction node, TContext ctx)
        {
            owner.VisitQuantileFunction(node, ctx);
        }
        protected override void BeforeChildren (TdQuantileFunction node, TContext ctx)
        {
            owner.BeforeChildrenQuantileFunction(node, ctx);
        }
        protected override void AfterChildren (TdQuantileFunction node, TContext ctx)
        {
            owner.AfterChildrenQuantileFunction(node, ctx);
        }
        protected override void EnterNode (TdQuantileFunction node, TContext ctx)
        {
            owner.EnterNodeQuantileFunction(node, ctx);
        }
        protected override void ExitNode (TdQuantileFunction node, TContext ctx)
        {
            owner.ExitNodeQuantileFunction(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdRankFunction. Each override names its target method directly, so the five
    /// RankFunction methods on the provider must exist with a TdRankFunction and a TContext
    /// parameter for this class to compile.
    /// </summary>
    class RankFunctionDelegate : AstDelegate<TdRankFunction,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public RankFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// The call to owner is made unconditionally, even when ctx is null or a default value; no
        /// check is placed in front of any forwarding call in this class.
        /// </summary>
        protected override void Visit (TdRankFunction node, TContext ctx)
        {
            owner.VisitRankFunction(node, ctx);
        }
        protected override void BeforeChildren (TdRankFunction node, TContext ctx)
        {
            owner.BeforeChildrenRankFunction(node, ctx);
        }
        protected override void AfterChildren (TdRankFunction node, TContext ctx)
        {
            owner.AfterChildrenRankFunction(node, ctx);
        }
        protected override void EnterNode (TdRankFunction node, TContext ctx)
        {
            owner.EnterNodeRankFunction(node, ctx);
        }
        protected override void ExitNode (TdRankFunction node, TContext ctx)
        {
            owner.ExitNodeRankFunction(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdReturnsElements. It sits next to ReturnsNameOrListDelegate but is bound
    /// to a different node type, so the two never share owner methods and an edit to one leaves the
    /// other as it is.
    /// </summary>
    class ReturnsElementsDelegate : AstDelegate<TdReturnsElements,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public ReturnsElementsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// VisitReturnsElements receives exactly the node the base class dispatched to this
        /// delegate; nothing is filtered or skipped on the way.
        /// </summary>
        protected override void Visit (TdReturnsElements node, TContext ctx)
        {
            owner.VisitReturnsElements(node, ctx);
        }
        protected override void BeforeChildren (TdReturnsElements node, TContext ctx)
        {
            owner.BeforeChildrenReturnsElements(node, ctx);
        }
        protected override void AfterChildren (TdReturnsElements node, TContext ctx)
        {
            owner.AfterChildrenReturnsElements(node, ctx);
        }
        protected override void EnterNode (TdReturnsElements node, TContext ctx)
        {
            owner.EnterNodeReturnsElements(node, ctx);
        }
        protected override void ExitNode (TdReturnsElements node, TContext ctx)
        {
            owner.ExitNodeReturnsElements(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdReturnsNameOrList to the owner's ReturnsNameOrList methods, with one
    /// owner call per hook and nothing else.
    /// </summary>
    class ReturnsNameOrListDelegate : AstDelegate<TdReturnsNameOrList,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public ReturnsNameOrListDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdReturnsNameOrList node, TContext ctx)
        {
            owner.VisitReturnsNameOrList(node, ctx);
        }
        protected override void BeforeChildren (TdReturnsNameOrList node, TContext ctx)
        {
            owner.BeforeChildrenReturnsNameOrList(node, ctx);
        }
        protected override void AfterChildren (TdReturnsNameOrList node, TContext ctx)
        {
            owner.AfterChildrenReturnsNameOrList(node, ctx);
        }
        protected override void EnterNode (TdReturnsNameOrList node, TContext ctx)
        {
            owner.EnterNodeReturnsNameOrList(node, ctx);
        }
        protected override void ExitNode (TdReturnsNameOrList node, TContext ctx)
        {
            owner.ExitNodeReturnsNameOrList(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdSplitToTable. A delegate for another node kind follows the same shape: a
    /// readonly owner, a constructor passing the request to the base, and one forwarding override
    /// per hook, each paired with a provider method whose name combines the hook and the node type.
    /// </summary>
    class SplitToTableDelegate : AstDelegate<TdSplitToTable,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public SplitToTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// The overrides are protected, matching the base declarations, so these relays are reached
        /// through AstDelegate's own dispatch rather than called directly from outside the class
        /// hierarchy.
        /// </summary>
        protected override void Visit (TdSplitToTable node, TContext ctx)
        {
            owner.VisitSplitToTable(node, ctx);
        }
        protected override void BeforeChildren (TdSplitToTable node, TContext ctx)
        {
            owner.BeforeChildrenSplitToTable(node, ctx);
        }
        protected override void AfterChildren (TdSplitToTable node, TContext ctx)
        {
            owner.AfterChildrenSplitToTable(node, ctx);
        }
        protected override void EnterNode (TdSplitToTable node, TContext ctx)
        {
            owner.EnterNodeSplitToTable(node, ctx);
        }
        protected override void ExitNode (TdSplitToTable node, TContext ctx)
        {
            owner.ExitNodeSplitToTable(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdSysfnlib. Three near-identical names follow here and below (TdSysfnlib,
    /// TdSysFnLibDot, TdSysLibDot); each is its own node type with its own set of owner methods, so
    /// a change to one set does not affect the others.
    /// </summary>
    class SysfnlibDelegate : AstDelegate<TdSysfnlib,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public SysfnlibDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// The owner method keeps the lower-case spelling VisitSysfnlib, which differs from
        /// VisitSysFnLibDot; a rename on the provider has to keep each spelling as used in these
        /// calls.
        /// </summary>
        protected override void Visit (TdSysfnlib node, TContext ctx)
        {
            owner.VisitSysfnlib(node, ctx);
        }
        protected override void BeforeChildren (TdSysfnlib node, TContext ctx)
        {
            owner.BeforeChildrenSysfnlib(node, ctx);
        }
        protected override void AfterChildren (TdSysfnlib node, TContext ctx)
        {
            owner.AfterChildrenSysfnlib(node, ctx);
        }
        protected override void EnterNode (TdSysfnlib node, TContext ctx)
        {
            owner.EnterNodeSysfnlib(node, ctx);
        }
        protected override void ExitNode (TdSysfnlib node, TContext ctx)
        {
            owner.ExitNodeSysfnlib(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdSysFnLibDot to the SysFnLibDot methods; the casing differs from
    /// SysfnlibDelegate above, and the owner method names follow each spelling exactly.
    /// </summary>
    class SysFnLibDotDelegate : AstDelegate<TdSysFnLibDot,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public SysFnLibDotDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdSysFnLibDot node, TContext ctx)
        {
            owner.VisitSysFnLibDot(node, ctx);
        }
        protected override void BeforeChildren (TdSysFnLibDot node, TContext ctx)
        {
            owner.BeforeChildrenSysFnLibDot(node, ctx);
        }
        protected override void AfterChildren (TdSysFnLibDot node, TContext ctx)
        {
            owner.AfterChildrenSysFnLibDot(node, ctx);
        }
        protected override void EnterNode (TdSysFnLibDot node, TContext ctx)
        {
            owner.EnterNodeSysFnLibDot(node, ctx);
        }
        protected override void ExitNode (TdSysFnLibDot node, TContext ctx)
        {
            owner.ExitNodeSysFnLibDot(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdSysLibDot; its five overrides call the SysLibDot family of owner methods.
    /// </summary>
    class SysLibDotDelegate : AstDelegate<TdSysLibDot,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public SysLibDotDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdSysLibDot node, TContext ctx)
        {
            owner.VisitSysLibDot(node, ctx);
        }
        protected override void BeforeChildren (TdSysLibDot node, TContext ctx)
        {
            owner.BeforeChildrenSysLibDot(node, ctx);
        }
        protected override void AfterChildren (TdSysLibDot node, TContext ctx)
        {
            owner.AfterChildrenSysLibDot(node, ctx);
        }
        protected override void EnterNode (TdSysLibDot node, TContext ctx)
        {
            owner.EnterNodeSysLibDot(node, ctx);
        }
        protected override void ExitNode (TdSysLibDot node, TContext ctx)
        {
            owner.ExitNodeSysLibDot(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdTableFunction to the provider's TableFunction methods, passing node and
    /// context straight through.
    /// </summary>
    class TableFunctionDelegate : AstDelegate<TdTableFunction,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public TableFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdTableFunction node, TContext ctx)
        {
            owner.VisitTableFunction(node, ctx);
        }
        protected override void BeforeChildren (TdTableFunction node, TContext ctx)
        {
            owner.BeforeChildrenTableFunction(node, ctx);
        }
        protected override void AfterChildren (TdTableFunction node, TContext ctx)
        {
            owner.AfterChildrenTableFunction(node, ctx);
        }
        protected override void EnterNode (TdTableFunction node, TContext ctx)
        {
            owner.EnterNodeTableFunction(node, ctx);
        }
        protected override void ExitNode (TdTableFunction node, TContext ctx)
        {
            owner.ExitNodeTableFunction(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdTryCast. Like its siblings it declares no behaviour of its own, so the
    /// effect of visiting a TdTryCast node is whatever VisitTryCast and its companion owner methods
    /// do.
    /// </summary>
    class TryCastDelegate : AstDelegate<TdTryCast,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public TryCastDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdTryCast node, TContext ctx)
        {
            owner.VisitTryCast(node, ctx);
        }
        protected override void BeforeChildren (TdTryCast node, TContext ctx)
        {
            owner.BeforeChildrenTryCast(node, ctx);
        }
        protected override void AfterChildren (TdTryCast node, TContext ctx)
        {
            owner.AfterChildrenTryCast(node, ctx);
        }
        protected override void EnterNode (TdTryCast node, TContext ctx)
        {
            owner.EnterNodeTryCast(node, ctx);
        }
        protected override void ExitNode (TdTryCast node, TContext ctx)
        {
            owner.ExitNodeTryCast(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdUDF. WindowUDFDelegate further down is bound to TdWindowUDF with its own
    /// owner methods, so the UDF and WindowUDF method sets on the provider are kept apart.
    /// </summary>
    class UDFDelegate : AstDelegate<TdUDF,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public UDFDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdUDF node, TContext ctx)
        {
            owner.VisitUDF(node, ctx);
        }
        protected override void BeforeChildren (TdUDF node, TContext ctx)
        {
            owner.BeforeChildrenUDF(node, ctx);
        }
        protected override void AfterChildren (TdUDF node, TContext ctx)
        {
            owner.AfterChildrenUDF(node, ctx);
        }
        protected override void EnterNode (TdUDF node, TContext ctx)
        {
            owner.EnterNodeUDF(node, ctx);
        }
        protected override void ExitNode (TdUDF node, TContext ctx)
        {
            owner.ExitNodeUDF(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdUnnestFunction to the UnnestFunction owner methods, passing node and
    /// context through unchanged.
    /// </summary>
    class UnnestFunctionDelegate : AstDelegate<TdUnnestFunction,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public UnnestFunctionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdUnnestFunction node, TContext ctx)
        {
            owner.VisitUnnestFunction(node, ctx);
        }
        protected override void BeforeChildren (TdUnnestFunction node, TContext ctx)
        {
            owner.BeforeChildrenUnnestFunction(node, ctx);
        }
        protected override void AfterChildren (TdUnnestFunction node, TContext ctx)
        {
            owner.AfterChildrenUnnestFunction(node, ctx);
        }
        protected override void EnterNode (TdUnnestFunction node, TContext ctx)
        {
            owner.EnterNodeUnnestFunction(node, ctx);
        }
        protected override void ExitNode (TdUnnestFunction node, TContext ctx)
        {
            owner.ExitNodeUnnestFunction(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdUsingPhase; the five UsingPhase owner calls are the only effect this
    /// delegate has.
    /// </summary>
    class UsingPhaseDelegate : AstDelegate<TdUsingPhase,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public UsingPhaseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdUsingPhase node, TContext ctx)
        {
            owner.VisitUsingPhase(node, ctx);
        }
        protected override void BeforeChildren (TdUsingPhase node, TContext ctx)
        {
            owner.BeforeChildrenUsingPhase(node, ctx);
        }
        protected override void AfterChildren (TdUsingPhase node, TContext ctx)
        {
            owner.AfterChildrenUsingPhase(node, ctx);
        }
        protected override void EnterNode (TdUsingPhase node, TContext ctx)
        {
            owner.EnterNodeUsingPhase(node, ctx);
        }
        protected override void ExitNode (TdUsingPhase node, TContext ctx)
        {
            owner.ExitNodeUsingPhase(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdNameOnOption. QueryOnOptionDelegate below covers TdQueryOnOption with its
    /// own owner methods, so the two node kinds are handled independently.
    /// </summary>
    class NameOnOptionDelegate : AstDelegate<TdNameOnOption,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public NameOnOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdNameOnOption node, TContext ctx)
        {
            owner.VisitNameOnOption(node, ctx);
        }
        protected override void BeforeChildren (TdNameOnOption node, TContext ctx)
        {
            owner.BeforeChildrenNameOnOption(node, ctx);
        }
        protected override void AfterChildren (TdNameOnOption node, TContext ctx)
        {
            owner.AfterChildrenNameOnOption(node, ctx);
        }
        protected override void EnterNode (TdNameOnOption node, TContext ctx)
        {
            owner.EnterNodeNameOnOption(node, ctx);
        }
        protected override void ExitNode (TdNameOnOption node, TContext ctx)
        {
            owner.ExitNodeNameOnOption(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdQueryOnOption to the QueryOnOption owner methods.
    /// </summary>
    class QueryOnOptionDelegate : AstDelegate<TdQueryOnOption,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public QueryOnOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdQueryOnOption node, TContext ctx)
        {
            owner.VisitQueryOnOption(node, ctx);
        }
        protected override void BeforeChildren (TdQueryOnOption node, TContext ctx)
        {
            owner.BeforeChildrenQueryOnOption(node, ctx);
        }
        protected override void AfterChildren (TdQueryOnOption node, TContext ctx)
        {
            owner.AfterChildrenQueryOnOption(node, ctx);
        }
        protected override void EnterNode (TdQueryOnOption node, TContext ctx)
        {
            owner.EnterNodeQueryOnOption(node, ctx);
        }
        protected override void ExitNode (TdQueryOnOption node, TContext ctx)
        {
            owner.ExitNodeQueryOnOption(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdWindowUDF to the WindowUDF owner methods.
    /// </summary>
    class WindowUDFDelegate : AstDelegate<TdWindowUDF,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public WindowUDFDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdWindowUDF node, TContext ctx)
        {
            owner.VisitWindowUDF(node, ctx);
        }
        protected override void BeforeChildren (TdWindowUDF node, TContext ctx)
        {
            owner.BeforeChildrenWindowUDF(node, ctx);
        }
        protected override void AfterChildren (TdWindowUDF node, TContext ctx)
        {
            owner.AfterChildrenWindowUDF(node, ctx);
        }
        protected override void EnterNode (TdWindowUDF node, TContext ctx)
        {
            owner.EnterNodeWindowUDF(node, ctx);
        }
        protected override void ExitNode (TdWindowUDF node, TContext ctx)
        {
            owner.ExitNodeWindowUDF(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdStripKeyword. It and PreserveKeywordDelegate are the same code bound to
    /// different node types, so each keyword node reaches its own owner methods.
    /// </summary>
    class StripKeywordDelegate : AstDelegate<TdStripKeyword,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public StripKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdStripKeyword node, TContext ctx)
        {
            owner.VisitStripKeyword(node, ctx);
        }
        protected override void BeforeChildren (TdStripKeyword node, TContext ctx)
        {
            owner.BeforeChildrenStripKeyword(node, ctx);
        }
        protected override void AfterChildren (TdStripKeyword node, TContext ctx)
        {
            owner.AfterChildrenStripKeyword(node, ctx);
        }
        protected override void EnterNode (TdStripKeyword node, TContext ctx)
        {
            owner.EnterNodeStripKeyword(node, ctx);
        }
        protected override void ExitNode (TdStripKeyword node, TContext ctx)
        {
            owner.ExitNodeStripKeyword(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdPreserveKeyword to the PreserveKeyword owner methods.
    /// </summary>
    class PreserveKeywordDelegate : AstDelegate<TdPreserveKeyword,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public PreserveKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdPreserveKeyword node, TContext ctx)
        {
            owner.VisitPreserveKeyword(node, ctx);
        }
        protected override void BeforeChildren (TdPreserveKeyword node, TContext ctx)
        {
            owner.BeforeChildrenPreserveKeyword(node, ctx);
        }
        protected override void AfterChildren (TdPreserveKeyword node, TContext ctx)
        {
            owner.AfterChildrenPreserveKeyword(node, ctx);
        }
        protected override void EnterNode (TdPreserveKeyword node, TContext ctx)
        {
            owner.EnterNodePreserveKeyword(node, ctx);
        }
        protected override void ExitNode (TdPreserveKeyword node, TContext ctx)
        {
            owner.ExitNodePreserveKeyword(node, ctx);
        }
    }
    /// <summary>
    /// First of the Xml delegates. Each of them binds one Xml node type, TdXmlAgg here, to its own
    /// owner methods, with no method shared between them.
    /// </summary>
    class XmlAggDelegate : AstDelegate<TdXmlAgg,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public XmlAggDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// Each Xml override passes node first and ctx second, matching its own parameters, so the
        /// provider methods take the node followed by the context.
        /// </summary>
        protected override void Visit (TdXmlAgg node, TContext ctx)
        {
            owner.VisitXmlAgg(node, ctx);
        }
        protected override void BeforeChildren (TdXmlAgg node, TContext ctx)
        {
            owner.BeforeChildrenXmlAgg(node, ctx);
        }
        protected override void AfterChildren (TdXmlAgg node, TContext ctx)
        {
            owner.AfterChildrenXmlAgg(node, ctx);
        }
        protected override void EnterNode (TdXmlAgg node, TContext ctx)
        {
            owner.EnterNodeXmlAgg(node, ctx);
        }
        protected override void ExitNode (TdXmlAgg node, TContext ctx)
        {
            owner.ExitNodeXmlAgg(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdXmlCommonFunctions to the XmlCommonFunctions owner methods.
    /// </summary>
    class XmlCommonFunctionsDelegate : AstDelegate<TdXmlCommonFunctions,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public XmlCommonFunctionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdXmlCommonFunctions node, TContext ctx)
        {
            owner.VisitXmlCommonFunctions(node, ctx);
        }
        protected override void BeforeChildren (TdXmlCommonFunctions node, TContext ctx)
        {
            owner.BeforeChildrenXmlCommonFunctions(node, ctx);
        }
        protected override void AfterChildren (TdXmlCommonFunctions node, TContext ctx)
        {
            owner.AfterChildrenXmlCommonFunctions(node, ctx);
        }
        protected override void EnterNode (TdXmlCommonFunctions node, TContext ctx)
        {
            owner.EnterNodeXmlCommonFunctions(node, ctx);
        }
        protected override void ExitNode (TdXmlCommonFunctions node, TContext ctx)
        {
            owner.ExitNodeXmlCommonFunctions(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdXmlElement to the XmlElement owner methods.
    /// </summary>
    class XmlElementDelegate : AstDelegate<TdXmlElement,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public XmlElementDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdXmlElement node, TContext ctx)
        {
            owner.VisitXmlElement(node, ctx);
        }
        protected override void BeforeChildren (TdXmlElement node, TContext ctx)
        {
            owner.BeforeChildrenXmlElement(node, ctx);
        }
        protected override void AfterChildren (TdXmlElement node, TContext ctx)
        {
            owner.AfterChildrenXmlElement(node, ctx);
        }
        protected override void EnterNode (TdXmlElement node, TContext ctx)
        {
            owner.EnterNodeXmlElement(node, ctx);
        }
        protected override void ExitNode (TdXmlElement node, TContext ctx)
        {
            owner.ExitNodeXmlElement(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdXmlForest to the XmlForest owner methods.
    /// </summary>
    class XmlForestDelegate : AstDelegate<TdXmlForest,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public XmlForestDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdXmlForest node, TContext ctx)
        {
            owner.VisitXmlForest(node, ctx);
        }
        protected override void BeforeChildren (TdXmlForest node, TContext ctx)
        {
            owner.BeforeChildrenXmlForest(node, ctx);
        }
        protected override void AfterChildren (TdXmlForest node, TContext ctx)
        {
            owner.AfterChildrenXmlForest(node, ctx);
        }
        protected override void EnterNode (TdXmlForest node, TContext ctx)
        {
            owner.EnterNodeXmlForest(node, ctx);
        }
        protected override void ExitNode (TdXmlForest node, TContext ctx)
        {
            owner.ExitNodeXmlForest(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdXmlParse to the XmlParse owner methods.
    /// </summary>
    class XmlParseDelegate : AstDelegate<TdXmlParse,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public XmlParseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdXmlParse node, TContext ctx)
        {
            owner.VisitXmlParse(node, ctx);
        }
        protected override void BeforeChildren (TdXmlParse node, TContext ctx)
        {
            owner.BeforeChildrenXmlParse(node, ctx);
        }
        protected override void AfterChildren (TdXmlParse node, TContext ctx)
        {
            owner.AfterChildrenXmlParse(node, ctx);
        }
        protected override void EnterNode (TdXmlParse node, TContext ctx)
        {
            owner.EnterNodeXmlParse(node, ctx);
        }
        protected override void ExitNode (TdXmlParse node, TContext ctx)
        {
            owner.ExitNodeXmlParse(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdXmlQuery to the XmlQuery owner methods.
    /// </summary>
    class XmlQueryDelegate : AstDelegate<TdXmlQuery,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public XmlQueryDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdXmlQuery node, TContext ctx)
        {
            owner.VisitXmlQuery(node, ctx);
        }
        protected override void BeforeChildren (TdXmlQuery node, TContext ctx)
        {
            owner.BeforeChildrenXmlQuery(node, ctx);
        }
        protected override void AfterChildren (TdXmlQuery node, TContext ctx)
        {
            owner.AfterChildrenXmlQuery(node, ctx);
        }
        protected override void EnterNode (TdXmlQuery node, TContext ctx)
        {
            owner.EnterNodeXmlQuery(node, ctx);
        }
        protected override void ExitNode (TdXmlQuery node, TContext ctx)
        {
            owner.ExitNodeXmlQuery(node, ctx);
        }
    }
    /// <summary>
    /// Relays hooks for TdXmlSerialize to the XmlSerialize owner methods.
    /// </summary>
    class XmlSerializeDelegate : AstDelegate<TdXmlSerialize,TContext>
    {
        readonly TdDelegateProvider<TContext> owner;
        public XmlSerializeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        protected override void Visit (TdXmlSerialize node, TContext ctx)
        {
            owner.VisitXmlSerialize(node, ctx);
        }
        protected override void BeforeChildren (TdXmlSerialize node, TContext ctx)
        {
            owner.BeforeChildrenXmlSerialize(node, ctx);
        }
        protected override void AfterChildren (TdXmlSerialize node, TContext ctx)
        {
            owner.AfterChildrenXmlSerialize(node, ctx);
        }
        protected override void EnterNode (TdXmlSerialize node, TContext ctx)
        {
            owner.EnterNodeXmlSerialize(node, ctx);
        }
        protected override void ExitNode (TdXmlSerialize node, TContext ctx)
        {
            owner.ExitNodeXmlSerialize(node, ctx);
        }
    }
    partial class XmlValidateDelegate : AstDelegate<TdXmlValidate,TContext>
    {
        /// <summary>
        /// Provider that receives the TdXmlValidate hooks. In this class body only Visit and
        /// BeforeChildren are overridden, forwarding to VisitXmlValidate and
        /// BeforeChildrenXmlValidate; for the remaining hooks, whatever AstDelegate provides
        /// applies.
        /// </summary>
        readonly TdDelegateProvider<TContext> owner;
        public XmlValidateDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    
        /// <summary>
        /// VisitXmlValidate receives the node and ctx exactly as AstDelegate supplied them.
        /// </summary>
        protected override void Visit (TdXmlValidate node, TContext ctx)
        {
            owner.VisitXmlValidate(node, ctx);
        }
        protected override void BeforeChildren (TdXmlValidate node, TContext ctx)
        {
            owner.BeforeChildrenXmlValidate(node, ctx);
        }

    }
#endregion

}
