/*
 * Maps a pair of numeric codes, a language extent and an AST node type, to a newly built visitor
 * delegate for that node type, and defines the first group of those delegate classes. The base
 * provider calls CreateDelegate with a VisitorRequest. The switch picks a nested class, passes it
 * this provider and the request, and returns the result as IAstDelegate<TContext>. Each nested
 * delegate shown holds only a reference to the provider and forwards its five hooks (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) to provider methods named after the node
 * type. Unknown codes raise InvalidOperationException instead of returning null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.InfPc.AST
{
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute(0, 89)]
    public abstract partial class InfPcDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Factory override of DelegateProviderBase that returns a new delegate on every call, so
        /// two calls with the same codes give two separate objects sharing this provider as owner.
        /// Example: (0, 17, r) passes the outer check, matches case 17 and returns new
        /// InitPropDelegate(this, r). Likewise (0, 86, r) returns an IdentDelegate. Only
        /// languageExtent 0 is recognised here.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only extent 0 has a table. Any other extent, such as 1 or -1, skips the switch
            // entirely and reaches the throw below whatever astType is.
            if (languageExtent == 0)
            {
                // Type codes 0 through 88 each appear exactly once, 89 cases in all, with the
                // three leaf kinds 86 to 88 listed first. The order of case labels does not change
                // which one matches, so a new code can go anywhere as long as it is not a
                // duplicate, which the compiler would reject.
                switch (astType)
                {
                    // Code 86 builds the identifier delegate. Like every case here it returns
                    // directly, so no case falls through to the next.
                    case 86:
                        return new IdentDelegate(this, request);
                    case 87:
                        return new KeywordDelegate(this, request);
                    // Code 88 is for InfPcLiteralValue, which is a different node type from
                    // InfPcLiteral at code 20; each gets its own delegate.
                    case 88:
                        return new LiteralValueDelegate(this, request);
                    // From code 0 the codes run in sequence up to 85 with no gaps.
                    case 0:
                        return new AttributeDelegate(this, request);
                    case 1:
                        return new ConfigDelegate(this, request);
                    case 2:
                        return new ConfigReferenceDelegate(this, request);
                    case 3:
                        return new ConnectionReferenceDelegate(this, request);
                    case 4:
                        return new ConnectorDelegate(this, request);
                    case 5:
                        return new ConWfRunInfoDelegate(this, request);
                    case 6:
                        return new CustomDelegate(this, request);
                    case 7:
                        return new DailyFrequencyDelegate(this, request);
                    case 8:
                        return new EndOptionsDelegate(this, request);
                    case 9:
                        return new ErpSrcInfoDelegate(this, request);
                    case 10:
                        return new ExprMacroDelegate(this, request);
                    case 11:
                        return new FieldDependencyDelegate(this, request);
                    case 12:
                        return new FilterDelegate(this, request);
                    case 13:
                        return new FlatFileDelegate(this, request);
                    case 14:
                        return new FolderDelegate(this, request);
                    case 15:
                        return new GroupDelegate(this, request);
                    case 16:
                        return new HashKeyDelegate(this, request);
                    // Code 17 yields the InitProp delegate, the last of the nested classes
                    // declared below.
                    case 17:
                        return new InitPropDelegate(this, request);
                    case 18:
                        return new InstanceElementDelegate(this, request);
                    case 19:
                        return new KeyRangeDelegate(this, request);
                    case 20:
                        return new LiteralDelegate(this, request);
                    case 21:
                        return new MacroArgumentDelegate(this, request);
                    case 22:
                        return new MapDependencyDelegate(this, request);
                    case 23:
                        return new MappingDelegate(this, request);
                    case 24:
                        return new MappingVariableDelegate(this, request);
                    case 25:
                        return new MappletDelegate(this, request);
                    case 26:
                        return new MetadataExtensionDelegate(this, request);
                    case 27:
                        return new NamedElementDelegate(this, request);
                    case 28:
                        return new NameValuePairDelegate(this, request);
                    case 29:
                        return new PartitionDelegate(this, request);
                    case 30:
                        return new PowrmartDelegate(this, request);
                    case 31:
                        return new RecurringDelegate(this, request);
                    case 32:
                        return new RepeatDelegate(this, request);
                    case 33:
                        return new RepositoryDelegate(this, request);
                    case 34:
                        return new ResourceReferenceDelegate(this, request);
                    case 35:
                        return new ScheduleInfoDelegate(this, request);
                    case 36:
                        return new ScheduleOptionsDelegate(this, request);
                    case 37:
                        return new SchedulerDelegate(this, request);
                    case 38:
                        return new SeblJoinDelegate(this, request);
                    case 39:
                        return new SeblLinkDelegate(this, request);
                    case 40:
                        return new SeblMvLinkDelegate(this, request);
                    case 41:
                        return new SeblMvLinkRelDelegate(this, request);
                    case 42:
                        return new SeblSrcInfoDelegate(this, request);
                    case 43:
                        return new SessionDelegate(this, request);
                    case 44:
                        return new SessionComponentDelegate(this, request);
                    case 45:
                        return new SessionExtensionDelegate(this, request);
                    case 46:
                        return new SessTransformationGroupDelegate(this, request);
                    case 47:
                        return new SessTransformationInstDelegate(this, request);
                    case 48:
                        return new ShortcutDelegate(this, request);
                    case 49:
                        return new SourceElementDelegate(this, request);
                    case 50:
                        return new SourceFieldDelegate(this, request);
                    case 51:
                        return new StartOptionsDelegate(this, request);
                    case 52:
                        return new TargetDelegate(this, request);
                    case 53:
                        return new TargetFieldDelegate(this, request);
                    case 54:
                        return new TargetIndexDelegate(this, request);
                    case 55:
                        return new TargetLoadOrderDelegate(this, request);
                    case 56:
                        return new TaskDelegate(this, request);
                    case 57:
                        return new TaskInstanceDelegate(this, request);
                    case 58:
                        return new TimerDelegate(this, request);
                    case 59:
                        return new TransformationDelegate(this, request);
                    case 60:
                        return new TransformFieldDelegate(this, request);
                    case 61:
                        return new TransformFieldAttrDefDelegate(this, request);
                    case 62:
                        return new TransformResourceRefDelegate(this, request);
                    case 63:
                        return new ValuePairDelegate(this, request);
                    case 64:
                        return new WorkflowDelegate(this, request);
                    case 65:
                        return new WorkflowEventDelegate(this, request);
                    case 66:
                        return new WorkflowLinkDelegate(this, request);
                    case 67:
                        return new WorkflowVariableDelegate(this, request);
                    case 68:
                        return new WorkletDelegate(this, request);
                    case 69:
                        return new XmlInfoDelegate(this, request);
                    case 70:
                        return new XmlTextDelegate(this, request);
                    case 71:
                        return new ErpInfoDelegate(this, request);
                    case 72:
                        return new SapCodeBlockDelegate(this, request);
                    case 73:
                        return new SapFuncInstanceParamDelegate(this, request);
                    case 74:
                        return new SapFuncInstanceParamFldDelegate(this, request);
                    case 75:
                        return new SapFuncParamDelegate(this, request);
                    case 76:
                        return new SapFunctionDelegate(this, request);
                    case 77:
                        return new SapFunctionInstanceDelegate(this, request);
                    case 78:
                        return new SapOutputPortDelegate(this, request);
                    case 79:
                        return new SapProgramDelegate(this, request);
                    case 80:
                        return new SapProgramFlowObjectDelegate(this, request);
                    case 81:
                        return new SapStructureDelegate(this, request);
                    case 82:
                        return new SapStructureFieldDelegate(this, request);
                    case 83:
                        return new SapTableInstanceParamDelegate(this, request);
                    case 84:
                        return new SapTableParamDelegate(this, request);
                    // Code 85 is the top of the sequential run. A code of 89 or more, or any
                    // negative code, matches no case and leaves the switch.
                    case 85:
                        return new SapVariableDelegate(this, request);

                }
            }
            // Reached for any extent other than 0 and for any unlisted type code. The exception
            // carries no message, so a caller sees only its type, not which codes failed. Because
            // of this throw, callers never have to test the result for null.
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Serves type code 86 by adapting the generic AstDelegate contract for InfPcIdent nodes,
        /// forwarding every hook to the provider's Ident-suffixed methods. It keeps no state
        /// besides the owner, so all behaviour for identifier nodes is decided by those provider
        /// methods. Because it is nested, it may call them even if they are not public.
        /// </summary>
        private class IdentDelegate : AstDelegate<InfPcIdent, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned, it always points at the provider
            /// that built this delegate in CreateDelegate, which is how each hook reaches the right
            /// provider instance.
            /// </summary>
            private readonly InfPcDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base unchanged and only the owner is kept here.
            /// A null owner is not checked, so it would surface as a NullReferenceException at the
            /// first hook call.
            /// </summary>
            public IdentDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit forwards to VisitIdent with the same node and context. The node already
            /// arrives typed as InfPcIdent through the generic base, so no cast is needed here.
            /// </summary>
            protected override void Visit(InfPcIdent node, TContext ctx) => owner.VisitIdent(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren map one to one onto the provider methods with the
            /// same prefix. When they run relative to the children is decided by AstDelegate, not
            /// by this class.
            /// </summary>
            protected override void BeforeChildren(InfPcIdent node, TContext ctx) => owner.BeforeChildrenIdent(node, ctx);
            protected override void AfterChildren(InfPcIdent node, TContext ctx) => owner.AfterChildrenIdent(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode follow the same forwarding pattern and pass the context
            /// argument through untouched.
            /// </summary>
            protected override void EnterNode(InfPcIdent node, TContext ctx) => owner.EnterNodeIdent(node, ctx);
            protected override void ExitNode(InfPcIdent node, TContext ctx) => owner.ExitNodeIdent(node, ctx);
        }
        /// <summary>
        /// Code 87 uses the same five-hook forwarding as the identifier delegate, typed to
        /// InfPcKeyword and targeting the Keyword-suffixed provider methods.
        /// </summary>
        private class KeywordDelegate : AstDelegate<InfPcKeyword, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public KeywordDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Each of these overrides is a single expression-bodied call. Swapping two targets
            /// would silently route a hook to the wrong provider method with no compile error,
            /// because every target takes the same parameter types.
            /// </summary>
            protected override void Visit(InfPcKeyword node, TContext ctx) => owner.VisitKeyword(node, ctx);
            protected override void BeforeChildren(InfPcKeyword node, TContext ctx) => owner.BeforeChildrenKeyword(node, ctx);
            protected override void AfterChildren(InfPcKeyword node, TContext ctx) => owner.AfterChildrenKeyword(node, ctx);
            protected override void EnterNode(InfPcKeyword node, TContext ctx) => owner.EnterNodeKeyword(node, ctx);
            protected override void ExitNode(InfPcKeyword node, TContext ctx) => owner.ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// Code 88. Every hook lands on a LiteralValue-suffixed method, keeping literal-value nodes
        /// apart from InfPcLiteral nodes, which have their own delegate.
        /// </summary>
        private class LiteralValueDelegate : AstDelegate<InfPcLiteralValue, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public LiteralValueDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcLiteralValue node, TContext ctx) => owner.VisitLiteralValue(node, ctx);
            protected override void BeforeChildren(InfPcLiteralValue node, TContext ctx) => owner.BeforeChildrenLiteralValue(node, ctx);
            protected override void AfterChildren(InfPcLiteralValue node, TContext ctx) => owner.AfterChildrenLiteralValue(node, ctx);
            protected override void EnterNode(InfPcLiteralValue node, TContext ctx) => owner.EnterNodeLiteralValue(node, ctx);
            protected override void ExitNode(InfPcLiteralValue node, TContext ctx) => owner.ExitNodeLiteralValue(node, ctx);
        }
        /// <summary>
        /// Code 0, the start of the sequential run, forwards InfPcAttribute hooks. Its generic
        /// argument shows it handles an AST node type, which is unrelated to the
        /// DelegateProviderRootAttribute on the provider.
        /// </summary>
        private class AttributeDelegate : AstDelegate<InfPcAttribute, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public AttributeDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcAttribute node, TContext ctx) => owner.VisitAttribute(node, ctx);
            protected override void BeforeChildren(InfPcAttribute node, TContext ctx) => owner.BeforeChildrenAttribute(node, ctx);
            protected override void AfterChildren(InfPcAttribute node, TContext ctx) => owner.AfterChildrenAttribute(node, ctx);
            protected override void EnterNode(InfPcAttribute node, TContext ctx) => owner.EnterNodeAttribute(node, ctx);
            protected override void ExitNode(InfPcAttribute node, TContext ctx) => owner.ExitNodeAttribute(node, ctx);
        }
        /// <summary>
        /// Code 1. The generic arguments fix each override's signature to InfPcConfig, so the
        /// provider methods it calls must accept that node type.
        /// </summary>
        private class ConfigDelegate : AstDelegate<InfPcConfig, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ConfigDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcConfig node, TContext ctx) => owner.VisitConfig(node, ctx);
            protected override void BeforeChildren(InfPcConfig node, TContext ctx) => owner.BeforeChildrenConfig(node, ctx);
            protected override void AfterChildren(InfPcConfig node, TContext ctx) => owner.AfterChildrenConfig(node, ctx);
            protected override void EnterNode(InfPcConfig node, TContext ctx) => owner.EnterNodeConfig(node, ctx);
            protected override void ExitNode(InfPcConfig node, TContext ctx) => owner.ExitNodeConfig(node, ctx);
        }
        /// <summary>
        /// Code 2. Its hooks receive InfPcConfigReference nodes and call the
        /// ConfigReference-suffixed methods, not the Config ones, so the two node kinds can be
        /// handled differently.
        /// </summary>
        private class ConfigReferenceDelegate : AstDelegate<InfPcConfigReference, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ConfigReferenceDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcConfigReference node, TContext ctx) => owner.VisitConfigReference(node, ctx);
            protected override void BeforeChildren(InfPcConfigReference node, TContext ctx) => owner.BeforeChildrenConfigReference(node, ctx);
            protected override void AfterChildren(InfPcConfigReference node, TContext ctx) => owner.AfterChildrenConfigReference(node, ctx);
            protected override void EnterNode(InfPcConfigReference node, TContext ctx) => owner.EnterNodeConfigReference(node, ctx);
            protected override void ExitNode(InfPcConfigReference node, TContext ctx) => owner.ExitNodeConfigReference(node, ctx);
        }
        /// <summary>
        /// Code 3 forwards to the ConnectionReference-suffixed methods. The owner is fixed at
        /// construction, so an instance cannot be re-pointed at another provider.
        /// </summary>
        private class ConnectionReferenceDelegate : AstDelegate<InfPcConnectionReference, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ConnectionReferenceDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcConnectionReference node, TContext ctx) => owner.VisitConnectionReference(node, ctx);
            protected override void BeforeChildren(InfPcConnectionReference node, TContext ctx) => owner.BeforeChildrenConnectionReference(node, ctx);
            protected override void AfterChildren(InfPcConnectionReference node, TContext ctx) => owner.AfterChildrenConnectionReference(node, ctx);
            protected override void EnterNode(InfPcConnectionReference node, TContext ctx) => owner.EnterNodeConnectionReference(node, ctx);
            protected override void ExitNode(InfPcConnectionReference node, TContext ctx) => owner.ExitNodeConnectionReference(node, ctx);
        }
        /// <summary>
        /// Code 4. Adding a node kind needs both a case in CreateDelegate and a class of this
        /// shape, because CreateDelegate is the only place here that constructs these classes.
        /// </summary>
        private class ConnectorDelegate : AstDelegate<InfPcConnector, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ConnectorDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcConnector node, TContext ctx) => owner.VisitConnector(node, ctx);
            protected override void BeforeChildren(InfPcConnector node, TContext ctx) => owner.BeforeChildrenConnector(node, ctx);
            protected override void AfterChildren(InfPcConnector node, TContext ctx) => owner.AfterChildrenConnector(node, ctx);
            protected override void EnterNode(InfPcConnector node, TContext ctx) => owner.EnterNodeConnector(node, ctx);
            protected override void ExitNode(InfPcConnector node, TContext ctx) => owner.ExitNodeConnector(node, ctx);
        }
        /// <summary>
        /// Code 5. The class, node type and provider methods all use the ConWfRunInfo spelling
        /// exactly, and the five forwarding targets must keep that spelling to compile.
        /// </summary>
        private class ConWfRunInfoDelegate : AstDelegate<InfPcConWfRunInfo, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ConWfRunInfoDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcConWfRunInfo node, TContext ctx) => owner.VisitConWfRunInfo(node, ctx);
            protected override void BeforeChildren(InfPcConWfRunInfo node, TContext ctx) => owner.BeforeChildrenConWfRunInfo(node, ctx);
            protected override void AfterChildren(InfPcConWfRunInfo node, TContext ctx) => owner.AfterChildrenConWfRunInfo(node, ctx);
            protected override void EnterNode(InfPcConWfRunInfo node, TContext ctx) => owner.EnterNodeConWfRunInfo(node, ctx);
            protected override void ExitNode(InfPcConWfRunInfo node, TContext ctx) => owner.ExitNodeConWfRunInfo(node, ctx);
        }
        /// <summary>
        /// Code 6 forwards InfPcCustom hooks and passes node and context through without inspecting
        /// either.
        /// </summary>
        private class CustomDelegate : AstDelegate<InfPcCustom, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public CustomDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcCustom node, TContext ctx) => owner.VisitCustom(node, ctx);
            protected override void BeforeChildren(InfPcCustom node, TContext ctx) => owner.BeforeChildrenCustom(node, ctx);
            protected override void AfterChildren(InfPcCustom node, TContext ctx) => owner.AfterChildrenCustom(node, ctx);
            protected override void EnterNode(InfPcCustom node, TContext ctx) => owner.EnterNodeCustom(node, ctx);
            protected override void ExitNode(InfPcCustom node, TContext ctx) => owner.ExitNodeCustom(node, ctx);
        }
        /// <summary>
        /// Code 7. The delegate does no filtering or null checks of its own, so a null node
        /// reaching a hook goes straight to the provider method.
        /// </summary>
        private class DailyFrequencyDelegate : AstDelegate<InfPcDailyFrequency, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public DailyFrequencyDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcDailyFrequency node, TContext ctx) => owner.VisitDailyFrequency(node, ctx);
            protected override void BeforeChildren(InfPcDailyFrequency node, TContext ctx) => owner.BeforeChildrenDailyFrequency(node, ctx);
            protected override void AfterChildren(InfPcDailyFrequency node, TContext ctx) => owner.AfterChildrenDailyFrequency(node, ctx);
            protected override void EnterNode(InfPcDailyFrequency node, TContext ctx) => owner.EnterNodeDailyFrequency(node, ctx);
            protected override void ExitNode(InfPcDailyFrequency node, TContext ctx) => owner.ExitNodeDailyFrequency(node, ctx);
        }
        /// <summary>
        /// Code 8. Each hook returns void and the delegate adds nothing before or after the call,
        /// so exceptions from a provider method propagate unchanged to whatever invoked the hook.
        /// </summary>
        private class EndOptionsDelegate : AstDelegate<InfPcEndOptions, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public EndOptionsDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcEndOptions node, TContext ctx) => owner.VisitEndOptions(node, ctx);
            protected override void BeforeChildren(InfPcEndOptions node, TContext ctx) => owner.BeforeChildrenEndOptions(node, ctx);
            protected override void AfterChildren(InfPcEndOptions node, TContext ctx) => owner.AfterChildrenEndOptions(node, ctx);
            protected override void EnterNode(InfPcEndOptions node, TContext ctx) => owner.EnterNodeEndOptions(node, ctx);
            protected override void ExitNode(InfPcEndOptions node, TContext ctx) => owner.ExitNodeEndOptions(node, ctx);
        }
        /// <summary>
        /// Code 9 routes InfPcErpSrcInfo hooks to the ErpSrcInfo-suffixed provider methods, one
        /// call per hook.
        /// </summary>
        private class ErpSrcInfoDelegate : AstDelegate<InfPcErpSrcInfo, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ErpSrcInfoDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcErpSrcInfo node, TContext ctx) => owner.VisitErpSrcInfo(node, ctx);
            protected override void BeforeChildren(InfPcErpSrcInfo node, TContext ctx) => owner.BeforeChildrenErpSrcInfo(node, ctx);
            protected override void AfterChildren(InfPcErpSrcInfo node, TContext ctx) => owner.AfterChildrenErpSrcInfo(node, ctx);
            protected override void EnterNode(InfPcErpSrcInfo node, TContext ctx) => owner.EnterNodeErpSrcInfo(node, ctx);
            protected override void ExitNode(InfPcErpSrcInfo node, TContext ctx) => owner.ExitNodeErpSrcInfo(node, ctx);
        }
        /// <summary>
        /// Code 10. Because the class is nested, its calls may reach provider members that are
        /// protected or private.
        /// </summary>
        private class ExprMacroDelegate : AstDelegate<InfPcExprMacro, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ExprMacroDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcExprMacro node, TContext ctx) => owner.VisitExprMacro(node, ctx);
            protected override void BeforeChildren(InfPcExprMacro node, TContext ctx) => owner.BeforeChildrenExprMacro(node, ctx);
            protected override void AfterChildren(InfPcExprMacro node, TContext ctx) => owner.AfterChildrenExprMacro(node, ctx);
            protected override void EnterNode(InfPcExprMacro node, TContext ctx) => owner.EnterNodeExprMacro(node, ctx);
            protected override void ExitNode(InfPcExprMacro node, TContext ctx) => owner.ExitNodeExprMacro(node, ctx);
        }
        /// <summary>
        /// Code 11. The constructor is public, but the class is private and nested, so it can only
        /// be constructed from inside the provider.
        /// </summary>
        private class FieldDependencyDelegate : AstDelegate<InfPcFieldDependency, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public FieldDependencyDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcFieldDependency node, TContext ctx) => owner.VisitFieldDependency(node, ctx);
            protected override void BeforeChildren(InfPcFieldDependency node, TContext ctx) => owner.BeforeChildrenFieldDependency(node, ctx);
            protected override void AfterChildren(InfPcFieldDependency node, TContext ctx) => owner.AfterChildrenFieldDependency(node, ctx);
            protected override void EnterNode(InfPcFieldDependency node, TContext ctx) => owner.EnterNodeFieldDependency(node, ctx);
            protected override void ExitNode(InfPcFieldDependency node, TContext ctx) => owner.ExitNodeFieldDependency(node, ctx);
        }
        /// <summary>
        /// Code 12 forwards InfPcFilter hooks to the Filter-suffixed methods, with node and context
        /// passed as received.
        /// </summary>
        private class FilterDelegate : AstDelegate<InfPcFilter, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public FilterDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcFilter node, TContext ctx) => owner.VisitFilter(node, ctx);
            protected override void BeforeChildren(InfPcFilter node, TContext ctx) => owner.BeforeChildrenFilter(node, ctx);
            protected override void AfterChildren(InfPcFilter node, TContext ctx) => owner.AfterChildrenFilter(node, ctx);
            protected override void EnterNode(InfPcFilter node, TContext ctx) => owner.EnterNodeFilter(node, ctx);
            protected override void ExitNode(InfPcFilter node, TContext ctx) => owner.ExitNodeFilter(node, ctx);
        }
        /// <summary>
        /// Code 13. CreateDelegate makes one instance per call and all instances share the same
        /// owner, so per-node state cannot live in the delegate; it can only go on the provider or
        /// in TContext.
        /// </summary>
        private class FlatFileDelegate : AstDelegate<InfPcFlatFile, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public FlatFileDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcFlatFile node, TContext ctx) => owner.VisitFlatFile(node, ctx);
            protected override void BeforeChildren(InfPcFlatFile node, TContext ctx) => owner.BeforeChildrenFlatFile(node, ctx);
            protected override void AfterChildren(InfPcFlatFile node, TContext ctx) => owner.AfterChildrenFlatFile(node, ctx);
            protected override void EnterNode(InfPcFlatFile node, TContext ctx) => owner.EnterNodeFlatFile(node, ctx);
            protected override void ExitNode(InfPcFlatFile node, TContext ctx) => owner.ExitNodeFlatFile(node, ctx);
        }
        /// <summary>
        /// Code 14. It holds no reference to the request after construction; the request is kept
        /// only by the AstDelegate base.
        /// </summary>
        private class FolderDelegate : AstDelegate<InfPcFolder, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public FolderDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcFolder node, TContext ctx) => owner.VisitFolder(node, ctx);
            protected override void BeforeChildren(InfPcFolder node, TContext ctx) => owner.BeforeChildrenFolder(node, ctx);
            protected override void AfterChildren(InfPcFolder node, TContext ctx) => owner.AfterChildrenFolder(node, ctx);
            protected override void EnterNode(InfPcFolder node, TContext ctx) => owner.EnterNodeFolder(node, ctx);
            protected override void ExitNode(InfPcFolder node, TContext ctx) => owner.ExitNodeFolder(node, ctx);
        }
        /// <summary>
        /// Code 15 forwards InfPcGroup hooks. The readonly owner is the only field this class adds
        /// to its base.
        /// </summary>
        private class GroupDelegate : AstDelegate<InfPcGroup, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public GroupDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcGroup node, TContext ctx) => owner.VisitGroup(node, ctx);
            protected override void BeforeChildren(InfPcGroup node, TContext ctx) => owner.BeforeChildrenGroup(node, ctx);
            protected override void AfterChildren(InfPcGroup node, TContext ctx) => owner.AfterChildrenGroup(node, ctx);
            protected override void EnterNode(InfPcGroup node, TContext ctx) => owner.EnterNodeGroup(node, ctx);
            protected override void ExitNode(InfPcGroup node, TContext ctx) => owner.ExitNodeGroup(node, ctx);
        }
        /// <summary>
        /// Code 16 forwards InfPcHashKey hooks to the HashKey-suffixed provider methods.
        /// </summary>
        private class HashKeyDelegate : AstDelegate<InfPcHashKey, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public HashKeyDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(InfPcHashKey node, TContext ctx) => owner.VisitHashKey(node, ctx);
            protected override void BeforeChildren(InfPcHashKey node, TContext ctx) => owner.BeforeChildrenHashKey(node, ctx);
            protected override void AfterChildren(InfPcHashKey node, TContext ctx) => owner.AfterChildrenHashKey(node, ctx);
            protected override void EnterNode(InfPcHashKey node, TContext ctx) => owner.EnterNodeHashKey(node, ctx);
            protected override void ExitNode(InfPcHashKey node, TContext ctx) => owner.ExitNodeHashKey(node, ctx);
        }
        /// <summary>
        /// Code 17 is the last delegate defined here. It forwards InfPcInitProp hooks to the
        /// InitProp-suffixed provider methods in the same way as its siblings.
        /// </summary>
        private class InitPropDelegate : AstDelegate<InfPcInitProp, TContext>
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public InitPropDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// VisitInitProp receives exactly the node and context given to this override, with no
            /// wrapping or copying by the delegate itself.
            /// </summary>
            protected override void Visit(InfPcInitProp node, TContext ctx) => owner.VisitInitProp(node, ctx);
            protected override void BeforeChildren(InfPcInitProp node, TContext ctx) => owner.BeforeChildrenInitProp(node, ctx);
            protected override void AfterChildren(InfPcInitProp node, TContext ctx) => owner.AfterChildrenInitProp(node, ctx);
            protected override void EnterNode(InfPcInitProp node, TContext ctx) => owner.EnterNodeInitProp(node, ctx);
            /// <summary>
            /// EnterNodeInitProp and ExitNodeInitProp pair up the same way as
            /// BeforeChildrenInitProp and AfterChildrenInitProp, each forwarded with no extra
            /// logic.
            /// </summary>
            protected override void ExitNode(InfPcInitProp node, TContext ctx) => owner.ExitNodeInitProp(node, ctx);
        }
    }
}
