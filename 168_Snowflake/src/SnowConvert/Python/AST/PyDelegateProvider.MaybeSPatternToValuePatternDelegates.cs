/*
 * Routes visitor hooks for a set of Python pattern-related AST node types back to the enclosing
 * PyDelegateProvider, one nested private class per node type. Each class derives from AstDelegate
 * typed on its node, and most override all five hooks (Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode). Each override calls the provider method named after the hook followed
 * by the node type's name without its Py prefix. The delegates add no logic: the fields declared
 * here hold only the provider reference, so all real behavior, and any state carried between
 * hooks, lives in the provider and in the TContext value passed to each call. Nullable reference
 * analysis is off for the whole file, so the compiler gives no warnings about null owner, node or
 * ctx values.
 */
#nullable disable
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class MaybePatternDelegate : AstDelegate<PyMaybePattern, TContext>
        {
            /// <summary>
            /// Routes the exit hook for a PyMaybePattern to ExitNodeMaybePattern on the provider,
            /// passing the node and context exactly as the base supplied them.
            /// </summary>
            protected override void ExitNode(PyMaybePattern node, TContext ctx)
            {
                owner.ExitNodeMaybePattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds PyMaybeSPattern nodes to the provider's five MaybeSPattern hook methods. The base
        /// AstDelegate is typed on PyMaybeSPattern, so each override receives the node already as
        /// that type and needs no cast before forwarding it.
        /// </summary>
        private class MaybeSPatternDelegate : AstDelegate<PyMaybeSPattern, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned, this is the delegate's only route
            /// to the provider's hook methods. The constructor does not check it, so a null owner
            /// shows up as a NullReferenceException on the first hook call rather than at
            /// construction.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the provider that builds it plus the visitor request. The request goes only to
            /// the AstDelegate base constructor, and this class never reads it afterwards.
            /// </summary>
            public MaybeSPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // The assignment runs after the base constructor has finished, so any hook the
                // base invoked during its own construction would still see owner as null.
                this.owner = owner;
            }
            
            /// <summary>
            /// Forwards to VisitMaybeSPattern. The override does not call base.Visit, so whatever
            /// the AstDelegate base does in Visit is replaced by the provider call, not added to
            /// it.
            /// </summary>
            protected override void Visit(PyMaybeSPattern node, TContext ctx)
            {
                owner.VisitMaybeSPattern(node, ctx);
            }
            
            /// <summary>
            /// Routes BeforeChildren to BeforeChildrenMaybeSPattern. The order in which this hook
            /// and the other four fire is set by whatever calls these overrides, not by this class.
            /// </summary>
            protected override void BeforeChildren(PyMaybeSPattern node, TContext ctx)
            {
                owner.BeforeChildrenMaybeSPattern(node, ctx);
            }
            
            /// <summary>
            /// Each hook passes ctx through untouched. A provider that keeps per-node state in a
            /// reference-type context can therefore set it in BeforeChildrenMaybeSPattern and read
            /// it back in AfterChildrenMaybeSPattern.
            /// </summary>
            protected override void AfterChildren(PyMaybeSPattern node, TContext ctx)
            {
                owner.AfterChildrenMaybeSPattern(node, ctx);
            }
            
            /// <summary>
            /// There is no try/catch around the call to EnterNodeMaybeSPattern, so an exception
            /// thrown by the provider propagates straight out of this traversal step.
            /// </summary>
            protected override void EnterNode(PyMaybeSPattern node, TContext ctx)
            {
                owner.EnterNodeMaybeSPattern(node, ctx);
            }
            
            /// <summary>
            /// ExitNodeMaybeSPattern completes the five-hook set for PyMaybeSPattern. None of the
            /// overrides return a value, so a provider can report results only through ctx or its
            /// own fields.
            /// </summary>
            protected override void ExitNode(PyMaybeSPattern node, TContext ctx)
            {
                owner.ExitNodeMaybeSPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Uses the same forwarding shape for PyAsPatternCaptureTarget nodes. The provider methods
        /// are named by hook plus AsPatternCaptureTarget, so renaming either the node type or the
        /// provider methods means updating these five call sites together.
        /// </summary>
        private class AsPatternCaptureTargetDelegate : AstDelegate<PyAsPatternCaptureTarget, TContext>
        {
            /// <summary>
            /// Because the field is readonly, the delegate stays tied for its whole life to the one
            /// provider passed at construction. A second provider needs its own delegate instances.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            public AsPatternCaptureTargetDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Hands the capture-target node to VisitAsPatternCaptureTarget. As a nested class,
            /// this delegate can call the provider's members even if they are private or protected,
            /// so the hook bodies can live on the provider instead of here.
            /// </summary>
            protected override void Visit(PyAsPatternCaptureTarget node, TContext ctx)
            {
                owner.VisitAsPatternCaptureTarget(node, ctx);
            }
            
            /// <summary>
            /// Routes BeforeChildren for the capture target to BeforeChildrenAsPatternCaptureTarget
            /// without looking at the node's children.
            /// </summary>
            protected override void BeforeChildren(PyAsPatternCaptureTarget node, TContext ctx)
            {
                owner.BeforeChildrenAsPatternCaptureTarget(node, ctx);
            }
            
            protected override void AfterChildren(PyAsPatternCaptureTarget node, TContext ctx)
            {
                owner.AfterChildrenAsPatternCaptureTarget(node, ctx);
            }
            
            protected override void EnterNode(PyAsPatternCaptureTarget node, TContext ctx)
            {
                owner.EnterNodeAsPatternCaptureTarget(node, ctx);
            }
            
            /// <summary>
            /// ExitNodeAsPatternCaptureTarget receives the context unchanged. TContext is
            /// unconstrained, so if it is a struct it arrives as a copy, and changes the provider
            /// makes to its parameter are not seen by the caller.
            /// </summary>
            protected override void ExitNode(PyAsPatternCaptureTarget node, TContext ctx)
            {
                owner.ExitNodeAsPatternCaptureTarget(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyAttr nodes to the provider's Attr hooks. The class is private to
        /// PyDelegateProvider, so only code inside the provider can create it or derive from it.
        /// </summary>
        private class AttrDelegate : AstDelegate<PyAttr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public AttrDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitAttr receives the PyAttr exactly as the base typed it. No null check is made on
            /// node, so a null node reaches the provider as null, and with nullable analysis
            /// disabled the compiler does not flag it.
            /// </summary>
            protected override void Visit(PyAttr node, TContext ctx)
            {
                owner.VisitAttr(node, ctx);
            }
            
            protected override void BeforeChildren(PyAttr node, TContext ctx)
            {
                owner.BeforeChildrenAttr(node, ctx);
            }
            
            protected override void AfterChildren(PyAttr node, TContext ctx)
            {
                owner.AfterChildrenAttr(node, ctx);
            }
            
            /// <summary>
            /// Entry for a PyAttr goes to EnterNodeAttr. This hook is separate from Visit and is
            /// not merged with it.
            /// </summary>
            protected override void EnterNode(PyAttr node, TContext ctx)
            {
                owner.EnterNodeAttr(node, ctx);
            }
            
            /// <summary>
            /// ExitNodeAttr is the last of the PyAttr forwards. Each override in these delegates
            /// calls exactly one provider method and does nothing else.
            /// </summary>
            protected override void ExitNode(PyAttr node, TContext ctx)
            {
                owner.ExitNodeAttr(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the PyCapturePattern hooks. TContext is the enclosing provider's type
        /// parameter, so a CapturePatternDelegate built for one context type cannot be used with
        /// another.
        /// </summary>
        private class CapturePatternDelegate : AstDelegate<PyCapturePattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public CapturePatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitCapturePattern does the actual work for this node type. Changing how capture
            /// patterns are handled means editing or overriding that provider method, not this
            /// forward.
            /// </summary>
            protected override void Visit(PyCapturePattern node, TContext ctx)
            {
                owner.VisitCapturePattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyCapturePattern node, TContext ctx)
            {
                owner.BeforeChildrenCapturePattern(node, ctx);
            }
            
            protected override void AfterChildren(PyCapturePattern node, TContext ctx)
            {
                owner.AfterChildrenCapturePattern(node, ctx);
            }
            
            protected override void EnterNode(PyCapturePattern node, TContext ctx)
            {
                owner.EnterNodeCapturePattern(node, ctx);
            }
            
            protected override void ExitNode(PyCapturePattern node, TContext ctx)
            {
                owner.ExitNodeCapturePattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Connects PyCaseBlock nodes to the CaseBlock hooks on the provider. Like its siblings it
        /// adds no logic, so it needs changing only if the hook set or the node type changes.
        /// </summary>
        private class CaseBlockDelegate : AstDelegate<PyCaseBlock, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public CaseBlockDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// A Visit for a case block becomes VisitCaseBlock(node, ctx), with the arguments in
            /// the same order the base supplied them.
            /// </summary>
            protected override void Visit(PyCaseBlock node, TContext ctx)
            {
                owner.VisitCaseBlock(node, ctx);
            }
            
            protected override void BeforeChildren(PyCaseBlock node, TContext ctx)
            {
                owner.BeforeChildrenCaseBlock(node, ctx);
            }
            
            protected override void AfterChildren(PyCaseBlock node, TContext ctx)
            {
                owner.AfterChildrenCaseBlock(node, ctx);
            }
            
            protected override void EnterNode(PyCaseBlock node, TContext ctx)
            {
                owner.EnterNodeCaseBlock(node, ctx);
            }
            
            /// <summary>
            /// ExitNodeCaseBlock pairs with EnterNodeCaseBlock above. Any balancing the provider
            /// needs between the two must be kept in the provider, because this class stores
            /// nothing between calls.
            /// </summary>
            protected override void ExitNode(PyCaseBlock node, TContext ctx)
            {
                owner.ExitNodeCaseBlock(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyClassPattern nodes to the ClassPattern hooks. The owner field is private to
        /// each nested class, so each delegate type declares its own rather than sharing one.
        /// </summary>
        private class ClassPatternDelegate : AstDelegate<PyClassPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ClassPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitClassPattern gets the class-pattern node through a plain instance call on
            /// owner. If the provider declares that method virtual, the override in the concrete
            /// provider subclass is the one that runs.
            /// </summary>
            protected override void Visit(PyClassPattern node, TContext ctx)
            {
                owner.VisitClassPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyClassPattern node, TContext ctx)
            {
                owner.BeforeChildrenClassPattern(node, ctx);
            }
            
            /// <summary>
            /// AfterChildrenClassPattern receives the node and context in the same shape as
            /// BeforeChildrenClassPattern, so the provider can treat the two as a pair.
            /// </summary>
            protected override void AfterChildren(PyClassPattern node, TContext ctx)
            {
                owner.AfterChildrenClassPattern(node, ctx);
            }
            
            protected override void EnterNode(PyClassPattern node, TContext ctx)
            {
                owner.EnterNodeClassPattern(node, ctx);
            }
            
            protected override void ExitNode(PyClassPattern node, TContext ctx)
            {
                owner.ExitNodeClassPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for PyCPLiteralPatternOrStr. The CP part is kept as is in the provider method
        /// names, so these hooks stay distinct from the KPLiteralPatternOrStr and
        /// LiteralPatternOrStr hooks further down.
        /// </summary>
        private class CPLiteralPatternOrStrDelegate : AstDelegate<PyCPLiteralPatternOrStr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public CPLiteralPatternOrStrDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitCPLiteralPatternOrStr is called with the node typed as PyCPLiteralPatternOrStr,
            /// so the provider can reach that type's members without a cast.
            /// </summary>
            protected override void Visit(PyCPLiteralPatternOrStr node, TContext ctx)
            {
                owner.VisitCPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void BeforeChildren(PyCPLiteralPatternOrStr node, TContext ctx)
            {
                owner.BeforeChildrenCPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void AfterChildren(PyCPLiteralPatternOrStr node, TContext ctx)
            {
                owner.AfterChildrenCPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void EnterNode(PyCPLiteralPatternOrStr node, TContext ctx)
            {
                owner.EnterNodeCPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void ExitNode(PyCPLiteralPatternOrStr node, TContext ctx)
            {
                owner.ExitNodeCPLiteralPatternOrStr(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for PyCPUnderscore nodes, with the same constructor-plus-five-forwards layout
        /// as the rest.
        /// </summary>
        private class CPUnderscoreDelegate : AstDelegate<PyCPUnderscore, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public CPUnderscoreDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Visit goes to VisitCPUnderscore. Because the base is generic on PyCPUnderscore, a
            /// node of another type cannot reach this override through its typed signature.
            /// </summary>
            protected override void Visit(PyCPUnderscore node, TContext ctx)
            {
                owner.VisitCPUnderscore(node, ctx);
            }
            
            protected override void BeforeChildren(PyCPUnderscore node, TContext ctx)
            {
                owner.BeforeChildrenCPUnderscore(node, ctx);
            }
            
            protected override void AfterChildren(PyCPUnderscore node, TContext ctx)
            {
                owner.AfterChildrenCPUnderscore(node, ctx);
            }
            
            protected override void EnterNode(PyCPUnderscore node, TContext ctx)
            {
                owner.EnterNodeCPUnderscore(node, ctx);
            }
            
            protected override void ExitNode(PyCPUnderscore node, TContext ctx)
            {
                owner.ExitNodeCPUnderscore(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyDoubleStarPattern hooks to the provider's DoubleStarPattern methods.
        /// </summary>
        private class DoubleStarPatternDelegate : AstDelegate<PyDoubleStarPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public DoubleStarPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitDoubleStarPattern receives both arguments unchanged. The delegate neither
            /// inspects nor replaces the node, so the provider sees the same reference the base
            /// passed in.
            /// </summary>
            protected override void Visit(PyDoubleStarPattern node, TContext ctx)
            {
                owner.VisitDoubleStarPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyDoubleStarPattern node, TContext ctx)
            {
                owner.BeforeChildrenDoubleStarPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyDoubleStarPattern node, TContext ctx)
            {
                owner.AfterChildrenDoubleStarPattern(node, ctx);
            }
            
            protected override void EnterNode(PyDoubleStarPattern node, TContext ctx)
            {
                owner.EnterNodeDoubleStarPattern(node, ctx);
            }
            
            protected override void ExitNode(PyDoubleStarPattern node, TContext ctx)
            {
                owner.ExitNodeDoubleStarPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyGroupPattern hooks to the GroupPattern methods on the provider.
        /// </summary>
        private class GroupPatternDelegate : AstDelegate<PyGroupPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public GroupPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitGroupPattern handles the group node. The delegate keeps nothing except owner,
            /// so no data carries over inside it from one PyGroupPattern to the next.
            /// </summary>
            protected override void Visit(PyGroupPattern node, TContext ctx)
            {
                owner.VisitGroupPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyGroupPattern node, TContext ctx)
            {
                owner.BeforeChildrenGroupPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyGroupPattern node, TContext ctx)
            {
                owner.AfterChildrenGroupPattern(node, ctx);
            }
            
            protected override void EnterNode(PyGroupPattern node, TContext ctx)
            {
                owner.EnterNodeGroupPattern(node, ctx);
            }
            
            protected override void ExitNode(PyGroupPattern node, TContext ctx)
            {
                owner.ExitNodeGroupPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyGuard hooks to the provider's Guard methods.
        /// </summary>
        private class GuardDelegate : AstDelegate<PyGuard, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public GuardDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitGuard is called for the guard node. Each forward here is a single statement, so
            /// stepping into it in a debugger lands directly in the provider method.
            /// </summary>
            protected override void Visit(PyGuard node, TContext ctx)
            {
                owner.VisitGuard(node, ctx);
            }
            
            protected override void BeforeChildren(PyGuard node, TContext ctx)
            {
                owner.BeforeChildrenGuard(node, ctx);
            }
            
            protected override void AfterChildren(PyGuard node, TContext ctx)
            {
                owner.AfterChildrenGuard(node, ctx);
            }
            
            protected override void EnterNode(PyGuard node, TContext ctx)
            {
                owner.EnterNodeGuard(node, ctx);
            }
            
            protected override void ExitNode(PyGuard node, TContext ctx)
            {
                owner.ExitNodeGuard(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyItemsPattern hooks to the ItemsPattern provider methods.
        /// </summary>
        private class ItemsPatternDelegate : AstDelegate<PyItemsPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ItemsPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitItemsPattern gets the items-pattern node. Its children are not touched here, so
            /// any walk over them is left to the base class or the provider.
            /// </summary>
            protected override void Visit(PyItemsPattern node, TContext ctx)
            {
                owner.VisitItemsPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyItemsPattern node, TContext ctx)
            {
                owner.BeforeChildrenItemsPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyItemsPattern node, TContext ctx)
            {
                owner.AfterChildrenItemsPattern(node, ctx);
            }
            
            protected override void EnterNode(PyItemsPattern node, TContext ctx)
            {
                owner.EnterNodeItemsPattern(node, ctx);
            }
            
            protected override void ExitNode(PyItemsPattern node, TContext ctx)
            {
                owner.ExitNodeItemsPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyKeyAttrPattern hooks to the KeyAttrPattern provider methods.
        /// </summary>
        private class KeyAttrPatternDelegate : AstDelegate<PyKeyAttrPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public KeyAttrPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitKeyAttrPattern is called with the node neither cast nor converted, and with the
            /// caller's context object as is.
            /// </summary>
            protected override void Visit(PyKeyAttrPattern node, TContext ctx)
            {
                owner.VisitKeyAttrPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyKeyAttrPattern node, TContext ctx)
            {
                owner.BeforeChildrenKeyAttrPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyKeyAttrPattern node, TContext ctx)
            {
                owner.AfterChildrenKeyAttrPattern(node, ctx);
            }
            
            protected override void EnterNode(PyKeyAttrPattern node, TContext ctx)
            {
                owner.EnterNodeKeyAttrPattern(node, ctx);
            }
            
            protected override void ExitNode(PyKeyAttrPattern node, TContext ctx)
            {
                owner.ExitNodeKeyAttrPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyKeyValuePattern hooks to the KeyValuePattern provider methods. This is a
        /// separate set of five methods from the KeyAttrPattern hooks above.
        /// </summary>
        private class KeyValuePatternDelegate : AstDelegate<PyKeyValuePattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public KeyValuePatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitKeyValuePattern receives the key-value node, and no other provider method is
            /// called for this hook.
            /// </summary>
            protected override void Visit(PyKeyValuePattern node, TContext ctx)
            {
                owner.VisitKeyValuePattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyKeyValuePattern node, TContext ctx)
            {
                owner.BeforeChildrenKeyValuePattern(node, ctx);
            }
            
            protected override void AfterChildren(PyKeyValuePattern node, TContext ctx)
            {
                owner.AfterChildrenKeyValuePattern(node, ctx);
            }
            
            protected override void EnterNode(PyKeyValuePattern node, TContext ctx)
            {
                owner.EnterNodeKeyValuePattern(node, ctx);
            }
            
            protected override void ExitNode(PyKeyValuePattern node, TContext ctx)
            {
                owner.ExitNodeKeyValuePattern(node, ctx);
            }
        }
        
        /// <summary>
        /// PyKeywordPattern, singular, and PyKeywordPatterns below are separate node types with
        /// separate delegates, so hooks for one never reach the other's provider methods.
        /// </summary>
        private class KeywordPatternDelegate : AstDelegate<PyKeywordPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public KeywordPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitKeywordPattern is the singular-form hook. Adding a provider method to the
            /// plural set does not change what this call reaches.
            /// </summary>
            protected override void Visit(PyKeywordPattern node, TContext ctx)
            {
                owner.VisitKeywordPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyKeywordPattern node, TContext ctx)
            {
                owner.BeforeChildrenKeywordPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyKeywordPattern node, TContext ctx)
            {
                owner.AfterChildrenKeywordPattern(node, ctx);
            }
            
            protected override void EnterNode(PyKeywordPattern node, TContext ctx)
            {
                owner.EnterNodeKeywordPattern(node, ctx);
            }
            
            protected override void ExitNode(PyKeywordPattern node, TContext ctx)
            {
                owner.ExitNodeKeywordPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for the plural PyKeywordPatterns node, routed to the KeywordPatterns hooks. Its
        /// constructor and field mirror KeywordPatternDelegate exactly.
        /// </summary>
        private class KeywordPatternsDelegate : AstDelegate<PyKeywordPatterns, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public KeywordPatternsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitKeywordPatterns receives the whole plural node rather than each keyword pattern
            /// inside it.
            /// </summary>
            protected override void Visit(PyKeywordPatterns node, TContext ctx)
            {
                owner.VisitKeywordPatterns(node, ctx);
            }
            
            protected override void BeforeChildren(PyKeywordPatterns node, TContext ctx)
            {
                owner.BeforeChildrenKeywordPatterns(node, ctx);
            }
            
            protected override void AfterChildren(PyKeywordPatterns node, TContext ctx)
            {
                owner.AfterChildrenKeywordPatterns(node, ctx);
            }
            
            protected override void EnterNode(PyKeywordPatterns node, TContext ctx)
            {
                owner.EnterNodeKeywordPatterns(node, ctx);
            }
            
            protected override void ExitNode(PyKeywordPatterns node, TContext ctx)
            {
                owner.ExitNodeKeywordPatterns(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for PyKPLiteralPatternOrStr, wired to the KPLiteralPatternOrStr hooks rather
        /// than to the CP or unprefixed variants.
        /// </summary>
        private class KPLiteralPatternOrStrDelegate : AstDelegate<PyKPLiteralPatternOrStr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public KPLiteralPatternOrStrDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitKPLiteralPatternOrStr gets the KP-form node. A mix-up between the three
            /// LiteralPatternOrStr variants would appear in these method names, not in the logic.
            /// </summary>
            protected override void Visit(PyKPLiteralPatternOrStr node, TContext ctx)
            {
                owner.VisitKPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void BeforeChildren(PyKPLiteralPatternOrStr node, TContext ctx)
            {
                owner.BeforeChildrenKPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void AfterChildren(PyKPLiteralPatternOrStr node, TContext ctx)
            {
                owner.AfterChildrenKPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void EnterNode(PyKPLiteralPatternOrStr node, TContext ctx)
            {
                owner.EnterNodeKPLiteralPatternOrStr(node, ctx);
            }
            
            protected override void ExitNode(PyKPLiteralPatternOrStr node, TContext ctx)
            {
                owner.ExitNodeKPLiteralPatternOrStr(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyLiteralLit hooks to the LiteralLit provider methods.
        /// </summary>
        private class LiteralLitDelegate : AstDelegate<PyLiteralLit, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public LiteralLitDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitLiteralLit receives the node and context without checking either for null.
            /// </summary>
            protected override void Visit(PyLiteralLit node, TContext ctx)
            {
                owner.VisitLiteralLit(node, ctx);
            }
            
            protected override void BeforeChildren(PyLiteralLit node, TContext ctx)
            {
                owner.BeforeChildrenLiteralLit(node, ctx);
            }
            
            protected override void AfterChildren(PyLiteralLit node, TContext ctx)
            {
                owner.AfterChildrenLiteralLit(node, ctx);
            }
            
            protected override void EnterNode(PyLiteralLit node, TContext ctx)
            {
                owner.EnterNodeLiteralLit(node, ctx);
            }
            
            protected override void ExitNode(PyLiteralLit node, TContext ctx)
            {
                owner.ExitNodeLiteralLit(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyLiteralPattern hooks to the LiteralPattern provider methods, which are separate
        /// from LiteralLit and from the LiteralPatternOrStr variants.
        /// </summary>
        private class LiteralPatternDelegate : AstDelegate<PyLiteralPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public LiteralPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitLiteralPattern is reached for PyLiteralPattern nodes handed to this delegate.
            /// </summary>
            protected override void Visit(PyLiteralPattern node, TContext ctx)
            {
                owner.VisitLiteralPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyLiteralPattern node, TContext ctx)
            {
                owner.BeforeChildrenLiteralPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyLiteralPattern node, TContext ctx)
            {
                owner.AfterChildrenLiteralPattern(node, ctx);
            }
            
            protected override void EnterNode(PyLiteralPattern node, TContext ctx)
            {
                owner.EnterNodeLiteralPattern(node, ctx);
            }
            
            protected override void ExitNode(PyLiteralPattern node, TContext ctx)
            {
                owner.ExitNodeLiteralPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for the unprefixed PyLiteralPatternOrStr type, calling the LiteralPatternOrStr
        /// hooks.
        /// </summary>
        private class LiteralPatternOrStrDelegate : AstDelegate<PyLiteralPatternOrStr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public LiteralPatternOrStrDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitLiteralPatternOrStr receives the node as PyLiteralPatternOrStr, not as one of
            /// the prefixed variants.
            /// </summary>
            protected override void Visit(PyLiteralPatternOrStr node, TContext ctx)
            {
                owner.VisitLiteralPatternOrStr(node, ctx);
            }
            
            protected override void BeforeChildren(PyLiteralPatternOrStr node, TContext ctx)
            {
                owner.BeforeChildrenLiteralPatternOrStr(node, ctx);
            }
            
            protected override void AfterChildren(PyLiteralPatternOrStr node, TContext ctx)
            {
                owner.AfterChildrenLiteralPatternOrStr(node, ctx);
            }
            
            protected override void EnterNode(PyLiteralPatternOrStr node, TContext ctx)
            {
                owner.EnterNodeLiteralPatternOrStr(node, ctx);
            }
            
            protected override void ExitNode(PyLiteralPatternOrStr node, TContext ctx)
            {
                owner.ExitNodeLiteralPatternOrStr(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyMappingPattern hooks to the MappingPattern provider methods.
        /// </summary>
        private class MappingPatternDelegate : AstDelegate<PyMappingPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public MappingPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitMappingPattern gets the mapping node. Any key or value handling is entirely the
            /// provider's.
            /// </summary>
            protected override void Visit(PyMappingPattern node, TContext ctx)
            {
                owner.VisitMappingPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyMappingPattern node, TContext ctx)
            {
                owner.BeforeChildrenMappingPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyMappingPattern node, TContext ctx)
            {
                owner.AfterChildrenMappingPattern(node, ctx);
            }
            
            protected override void EnterNode(PyMappingPattern node, TContext ctx)
            {
                owner.EnterNodeMappingPattern(node, ctx);
            }
            
            protected override void ExitNode(PyMappingPattern node, TContext ctx)
            {
                owner.ExitNodeMappingPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyMatch hooks to the Match provider methods.
        /// </summary>
        private class MatchDelegate : AstDelegate<PyMatch, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public MatchDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitMatch receives the match node and the shared context, with nothing done before
            /// or after the call.
            /// </summary>
            protected override void Visit(PyMatch node, TContext ctx)
            {
                owner.VisitMatch(node, ctx);
            }
            
            protected override void BeforeChildren(PyMatch node, TContext ctx)
            {
                owner.BeforeChildrenMatch(node, ctx);
            }
            
            protected override void AfterChildren(PyMatch node, TContext ctx)
            {
                owner.AfterChildrenMatch(node, ctx);
            }
            
            protected override void EnterNode(PyMatch node, TContext ctx)
            {
                owner.EnterNodeMatch(node, ctx);
            }
            
            protected override void ExitNode(PyMatch node, TContext ctx)
            {
                owner.ExitNodeMatch(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyMaybeSequencePattern hooks to the MaybeSequencePattern provider methods. This
        /// delegate is distinct from MaybeSPatternDelegate, which targets PyMaybeSPattern.
        /// </summary>
        private class MaybeSequencePatternDelegate : AstDelegate<PyMaybeSequencePattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public MaybeSequencePatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitMaybeSequencePattern is called here, not VisitMaybeSPattern. The two names
            /// differ only in their middle part, so check which one a change is meant for.
            /// </summary>
            protected override void Visit(PyMaybeSequencePattern node, TContext ctx)
            {
                owner.VisitMaybeSequencePattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyMaybeSequencePattern node, TContext ctx)
            {
                owner.BeforeChildrenMaybeSequencePattern(node, ctx);
            }
            
            protected override void AfterChildren(PyMaybeSequencePattern node, TContext ctx)
            {
                owner.AfterChildrenMaybeSequencePattern(node, ctx);
            }
            
            protected override void EnterNode(PyMaybeSequencePattern node, TContext ctx)
            {
                owner.EnterNodeMaybeSequencePattern(node, ctx);
            }
            
            protected override void ExitNode(PyMaybeSequencePattern node, TContext ctx)
            {
                owner.ExitNodeMaybeSequencePattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyOpenSequencePattern hooks to the OpenSequencePattern provider methods.
        /// </summary>
        private class OpenSequencePatternDelegate : AstDelegate<PyOpenSequencePattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public OpenSequencePatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitOpenSequencePattern receives the node typed as PyOpenSequencePattern.
            /// </summary>
            protected override void Visit(PyOpenSequencePattern node, TContext ctx)
            {
                owner.VisitOpenSequencePattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyOpenSequencePattern node, TContext ctx)
            {
                owner.BeforeChildrenOpenSequencePattern(node, ctx);
            }
            
            protected override void AfterChildren(PyOpenSequencePattern node, TContext ctx)
            {
                owner.AfterChildrenOpenSequencePattern(node, ctx);
            }
            
            protected override void EnterNode(PyOpenSequencePattern node, TContext ctx)
            {
                owner.EnterNodeOpenSequencePattern(node, ctx);
            }
            
            protected override void ExitNode(PyOpenSequencePattern node, TContext ctx)
            {
                owner.ExitNodeOpenSequencePattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyOrPattern hooks to the OrPattern provider methods.
        /// </summary>
        private class OrPatternDelegate : AstDelegate<PyOrPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public OrPatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitOrPattern receives the node as a whole, and its alternatives are not split out
            /// here.
            /// </summary>
            protected override void Visit(PyOrPattern node, TContext ctx)
            {
                owner.VisitOrPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyOrPattern node, TContext ctx)
            {
                owner.BeforeChildrenOrPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyOrPattern node, TContext ctx)
            {
                owner.AfterChildrenOrPattern(node, ctx);
            }
            
            protected override void EnterNode(PyOrPattern node, TContext ctx)
            {
                owner.EnterNodeOrPattern(node, ctx);
            }
            
            protected override void ExitNode(PyOrPattern node, TContext ctx)
            {
                owner.ExitNodeOrPattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for PyPattern, calling the provider's Pattern hooks. Names such as VisitPattern
        /// and EnterNodePattern are the shortest in the set, so a text search for them also matches
        /// the longer hook names of the other delegates.
        /// </summary>
        private class PatternDelegate : AstDelegate<PyPattern, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public PatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitPattern is called only with nodes typed as PyPattern.
            /// </summary>
            protected override void Visit(PyPattern node, TContext ctx)
            {
                owner.VisitPattern(node, ctx);
            }
            
            protected override void BeforeChildren(PyPattern node, TContext ctx)
            {
                owner.BeforeChildrenPattern(node, ctx);
            }
            
            protected override void AfterChildren(PyPattern node, TContext ctx)
            {
                owner.AfterChildrenPattern(node, ctx);
            }
            
            protected override void EnterNode(PyPattern node, TContext ctx)
            {
                owner.EnterNodePattern(node, ctx);
            }
            
            protected override void ExitNode(PyPattern node, TContext ctx)
            {
                owner.ExitNodePattern(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PyPositionalPatterns hooks to the PositionalPatterns provider methods.
        /// </summary>
        private class PositionalPatternsDelegate : AstDelegate<PyPositionalPatterns, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public PositionalPatternsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitPositionalPatterns receives the positional node and the context unchanged.
            /// </summary>
            protected override void Visit(PyPositionalPatterns node, TContext ctx)
            {
                owner.VisitPositionalPatterns(node, ctx);
            }
            
            protected override void BeforeChildren(PyPositionalPatterns node, TContext ctx)
            {
                owner.BeforeChildrenPositionalPatterns(node, ctx);
            }
            
            protected override void AfterChildren(PyPositionalPatterns node, TContext ctx)
            {
                owner.AfterChildrenPositionalPatterns(node, ctx);
            }
            
            protected override void EnterNode(PyPositionalPatterns node, TContext ctx)
            {
                owner.EnterNodePositionalPatterns(node, ctx);
            }
            
            protected override void ExitNode(PyPositionalPatterns node, TContext ctx)
            {
                owner.ExitNodePositionalPatterns(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes PySubjectStarNamedExpr hooks to the SubjectStarNamedExpr provider methods.
        /// </summary>
        private class SubjectStarNamedExprDelegate : AstDelegate<PySubjectStarNamedExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public SubjectStarNamedExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitSubjectStarNamedExpr gets the node exactly as the base passed it.
            /// </summary>
            protected override void Visit(PySubjectStarNamedExpr node, TContext ctx)
            {
                owner.VisitSubjectStarNamedExpr(node, ctx);
            }
            
            protected override void BeforeChildren(PySubjectStarNamedExpr node, TContext ctx)
            {
                owner.BeforeChildrenSubjectStarNamedExpr(node, ctx);
            }
            
            protected override void AfterChildren(PySubjectStarNamedExpr node, TContext ctx)
            {
                owner.AfterChildrenSubjectStarNamedExpr(node, ctx);
            }
            
            protected override void EnterNode(PySubjectStarNamedExpr node, TContext ctx)
            {
                owner.EnterNodeSubjectStarNamedExpr(node, ctx);
            }
            
            protected override void ExitNode(PySubjectStarNamedExpr node, TContext ctx)
            {
                owner.ExitNodeSubjectStarNamedExpr(node, ctx);
            }
        }
        
        private partial class ValuePatternDelegate : AstDelegate<PyValuePattern, TContext>
        {
            /// <summary>
            /// Provider reference for the PyValuePattern delegate, assigned in the constructor
            /// below like the others.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            public ValuePatternDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// VisitValuePattern receives the value-pattern node and context, and does not call
            /// base.Visit.
            /// </summary>
            protected override void Visit(PyValuePattern node, TContext ctx)
            {
                owner.VisitValuePattern(node, ctx);
            }
            
            /// <summary>
            /// Routes BeforeChildren for a PyValuePattern to BeforeChildrenValuePattern on the
            /// provider.
            /// </summary>
            protected override void BeforeChildren(PyValuePattern node, TContext ctx)
            {
                owner.BeforeChildrenValuePattern(node, ctx);
            }
        }
    }
}
