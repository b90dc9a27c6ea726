/*
 * Adapts a series of DB2 dialect AST node types to the visitor framework by giving each one a
 * private nested AstDelegate that forwards its traversal hooks to matching methods on the
 * enclosing Db2DelegateProvider. Each delegate is built from the provider instance and a
 * VisitorRequest. The request goes to the AstDelegate base constructor, and the provider is kept
 * in a readonly field. When the framework invokes a hook such as Visit or EnterNode for a node,
 * the delegate calls the provider method named after that hook and the node type, passing the
 * typed node and the TContext unchanged. The delegates hold no other state and add no logic, so
 * the behaviour for these nodes lives in the provider methods. The last delegate is a partial
 * class, and its declaration here forwards Visit, BeforeChildren and AfterChildren.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Delegate provider for the DB2 SQL Dialect
    /// </summary>
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Binds Db2DropElementKeywordValue nodes to the provider. Each of its five overrides is a
        /// single forwarding call, so the delegate makes no decision about the node itself.
        /// </summary>
        private class DropElementKeywordValueDelegate: AstDelegate<Db2DropElementKeywordValue, TContext>
        {
            /// <summary>
            /// Receives every forwarded hook. It is readonly and set only in the constructor, so
            /// this delegate stays tied to one provider instance for its whole life.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// The request goes straight to the AstDelegate base constructor and is not stored
            /// here. Owner is not checked for null, so a null owner only shows up as a
            /// NullReferenceException on the first hook that is forwarded.
            /// </summary>
            public DropElementKeywordValueDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Main visit hook. Passing the node as Db2DropElementKeywordValue rather than a
            /// general node type lets the provider method read its members without a cast.
            /// </summary>
            protected override void Visit(Db2DropElementKeywordValue node, TContext ctx)
            {
                owner.VisitDropElementKeywordValue(node, ctx);
            }

            /// <summary>
            /// Nothing runs around the forwarded call, so any work needed at this point must go in
            /// BeforeChildrenDropElementKeywordValue on the provider.
            /// </summary>
            protected override void BeforeChildren(Db2DropElementKeywordValue node, TContext ctx)
            {
                owner.BeforeChildrenDropElementKeywordValue(node, ctx);
            }

            protected override void AfterChildren(Db2DropElementKeywordValue node, TContext ctx)
            {
                owner.AfterChildrenDropElementKeywordValue(node, ctx);
            }

            protected override void EnterNode(Db2DropElementKeywordValue node, TContext ctx)
            {
                owner.EnterNodeDropElementKeywordValue(node, ctx);
            }

            /// <summary>
            /// There is no try or catch around the call, so an exception thrown by the provider
            /// method propagates out of this hook to whatever invoked it.
            /// </summary>
            protected override void ExitNode(Db2DropElementKeywordValue node, TContext ctx)
            {
                owner.ExitNodeDropElementKeywordValue(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the five hooks for Db2DurationLabel nodes. The class is nested in the generic
        /// provider and reuses the outer TContext, so the context type it accepts is always the
        /// provider's own.
        /// </summary>
        private class DurationLabelDelegate: AstDelegate<Db2DurationLabel, TContext>
        {
            /// <summary>
            /// Reference back to the provider that created this delegate. All five hooks go through
            /// it.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// The only state is owner; the request is handed to the base constructor.
            /// </summary>
            public DurationLabelDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Hands the label node and context to VisitDurationLabel as received, so the provider
            /// sees the same context instance that the traversal carries.
            /// </summary>
            protected override void Visit(Db2DurationLabel node, TContext ctx)
            {
                owner.VisitDurationLabel(node, ctx);
            }

            protected override void BeforeChildren(Db2DurationLabel node, TContext ctx)
            {
                owner.BeforeChildrenDurationLabel(node, ctx);
            }

            protected override void AfterChildren(Db2DurationLabel node, TContext ctx)
            {
                owner.AfterChildrenDurationLabel(node, ctx);
            }

            protected override void EnterNode(Db2DurationLabel node, TContext ctx)
            {
                owner.EnterNodeDurationLabel(node, ctx);
            }

            protected override void ExitNode(Db2DurationLabel node, TContext ctx)
            {
                owner.ExitNodeDurationLabel(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes the hooks for Db2EncodingValueKeyword nodes to the provider methods whose names
        /// end in EncodingValueKeyword. Renaming either side breaks the pairing at compile time,
        /// not at run time.
        /// </summary>
        private class EncodingValueKeywordDelegate: AstDelegate<Db2EncodingValueKeyword, TContext>
        {
            /// <summary>
            /// Holds the provider, which receives each forwarded call.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            public EncodingValueKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Because the delegate is nested, it can call owner members even if they are private
            /// or protected on the provider.
            /// </summary>
            protected override void Visit(Db2EncodingValueKeyword node, TContext ctx)
            {
                owner.VisitEncodingValueKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2EncodingValueKeyword node, TContext ctx)
            {
                owner.BeforeChildrenEncodingValueKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2EncodingValueKeyword node, TContext ctx)
            {
                owner.AfterChildrenEncodingValueKeyword(node, ctx);
            }

            protected override void EnterNode(Db2EncodingValueKeyword node, TContext ctx)
            {
                owner.EnterNodeEncodingValueKeyword(node, ctx);
            }

            protected override void ExitNode(Db2EncodingValueKeyword node, TContext ctx)
            {
                owner.ExitNodeEncodingValueKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwarding delegate for Db2FileDeviceKeyword nodes. It follows the same five-hook
        /// pattern as the others, with one owner call per hook.
        /// </summary>
        private class FileDeviceKeywordDelegate: AstDelegate<Db2FileDeviceKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Stores the provider; the base constructor keeps whatever it needs from the request.
            /// </summary>
            public FileDeviceKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2FileDeviceKeyword node, TContext ctx)
            {
                owner.VisitFileDeviceKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2FileDeviceKeyword node, TContext ctx)
            {
                owner.BeforeChildrenFileDeviceKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2FileDeviceKeyword node, TContext ctx)
            {
                owner.AfterChildrenFileDeviceKeyword(node, ctx);
            }

            protected override void EnterNode(Db2FileDeviceKeyword node, TContext ctx)
            {
                owner.EnterNodeFileDeviceKeyword(node, ctx);
            }

            /// <summary>
            /// The exit hook forwards unchanged, so cleanup for this node type belongs in
            /// ExitNodeFileDeviceKeyword.
            /// </summary>
            protected override void ExitNode(Db2FileDeviceKeyword node, TContext ctx)
            {
                owner.ExitNodeFileDeviceKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards hooks for Db2FormatFileFormatKeyword nodes. The delegate keeps no per-node data
        /// between hooks, so anything carried from BeforeChildren to AfterChildren must travel in
        /// ctx or live on the provider.
        /// </summary>
        private class FormatFileFormatKeywordDelegate: AstDelegate<Db2FormatFileFormatKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Captures the provider once. Later hook calls rely on this field being set before the
            /// base class calls any override.
            /// </summary>
            public FormatFileFormatKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2FormatFileFormatKeyword node, TContext ctx)
            {
                owner.VisitFormatFileFormatKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2FormatFileFormatKeyword node, TContext ctx)
            {
                owner.BeforeChildrenFormatFileFormatKeyword(node, ctx);
            }

            /// <summary>
            /// Forwarded after-children hook. The node argument is the same object that
            /// BeforeChildren received for it only if the framework passes it so; the delegate does
            /// nothing to link the two calls.
            /// </summary>
            protected override void AfterChildren(Db2FormatFileFormatKeyword node, TContext ctx)
            {
                owner.AfterChildrenFormatFileFormatKeyword(node, ctx);
            }

            protected override void EnterNode(Db2FormatFileFormatKeyword node, TContext ctx)
            {
                owner.EnterNodeFormatFileFormatKeyword(node, ctx);
            }

            protected override void ExitNode(Db2FormatFileFormatKeyword node, TContext ctx)
            {
                owner.ExitNodeFormatFileFormatKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds Db2FoundOpenKeyword nodes to the provider's FoundOpenKeyword hook methods.
        /// </summary>
        private class FoundOpenKeywordDelegate: AstDelegate<Db2FoundOpenKeyword, TContext>
        {
            /// <summary>
            /// Readonly reference used by all five overrides.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            public FoundOpenKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2FoundOpenKeyword node, TContext ctx)
            {
                owner.VisitFoundOpenKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2FoundOpenKeyword node, TContext ctx)
            {
                owner.BeforeChildrenFoundOpenKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2FoundOpenKeyword node, TContext ctx)
            {
                owner.AfterChildrenFoundOpenKeyword(node, ctx);
            }

            /// <summary>
            /// Enter hook forwarded as is. Splitting it from Visit lets the provider handle entry
            /// and the main visit separately for this node type.
            /// </summary>
            protected override void EnterNode(Db2FoundOpenKeyword node, TContext ctx)
            {
                owner.EnterNodeFoundOpenKeyword(node, ctx);
            }

            protected override void ExitNode(Db2FoundOpenKeyword node, TContext ctx)
            {
                owner.ExitNodeFoundOpenKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2IgnoreZeroTrimNullsKeyword nodes. It forwards each hook to the provider
        /// method with the matching name.
        /// </summary>
        private class IgnoreZeroTrimNullsKeywordDelegate: AstDelegate<Db2IgnoreZeroTrimNullsKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Takes the provider and the request; only the provider is kept on this class.
            /// </summary>
            public IgnoreZeroTrimNullsKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
            {
                owner.VisitIgnoreZeroTrimNullsKeyword(node, ctx);
            }

            /// <summary>
            /// Forwards before-children handling for this keyword node with no extra checks,
            /// including no null check on node.
            /// </summary>
            protected override void BeforeChildren(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenIgnoreZeroTrimNullsKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
            {
                owner.AfterChildrenIgnoreZeroTrimNullsKeyword(node, ctx);
            }

            protected override void EnterNode(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
            {
                owner.EnterNodeIgnoreZeroTrimNullsKeyword(node, ctx);
            }

            protected override void ExitNode(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
            {
                owner.ExitNodeIgnoreZeroTrimNullsKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwarding delegate for Db2ImplicitlyNotKeyword nodes. Like its siblings, it keeps only
        /// the owner.
        /// </summary>
        private class ImplicitlyNotKeywordDelegate: AstDelegate<Db2ImplicitlyNotKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// A delegate built with one provider cannot be moved to another, because owner is
            /// readonly.
            /// </summary>
            public ImplicitlyNotKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Any decision about how this keyword node is handled is made in
            /// VisitImplicitlyNotKeyword; this override only relays the call.
            /// </summary>
            protected override void Visit(Db2ImplicitlyNotKeyword node, TContext ctx)
            {
                owner.VisitImplicitlyNotKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2ImplicitlyNotKeyword node, TContext ctx)
            {
                owner.BeforeChildrenImplicitlyNotKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2ImplicitlyNotKeyword node, TContext ctx)
            {
                owner.AfterChildrenImplicitlyNotKeyword(node, ctx);
            }

            protected override void EnterNode(Db2ImplicitlyNotKeyword node, TContext ctx)
            {
                owner.EnterNodeImplicitlyNotKeyword(node, ctx);
            }

            protected override void ExitNode(Db2ImplicitlyNotKeyword node, TContext ctx)
            {
                owner.ExitNodeImplicitlyNotKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes hooks for Db2IncludeHeaderColumnNamesKeyword nodes to the provider.
        /// </summary>
        private class IncludeHeaderColumnNamesKeywordDelegate: AstDelegate<Db2IncludeHeaderColumnNamesKeyword, TContext>
        {
            /// <summary>
            /// Provider reference shared by all the hooks in this delegate.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            public IncludeHeaderColumnNamesKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
            {
                owner.VisitIncludeHeaderColumnNamesKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
            {
                owner.BeforeChildrenIncludeHeaderColumnNamesKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
            {
                owner.AfterChildrenIncludeHeaderColumnNamesKeyword(node, ctx);
            }

            /// <summary>
            /// Enter hook; node and ctx are passed along as received.
            /// </summary>
            protected override void EnterNode(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
            {
                owner.EnterNodeIncludeHeaderColumnNamesKeyword(node, ctx);
            }

            protected override void ExitNode(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
            {
                owner.ExitNodeIncludeHeaderColumnNamesKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2InclusiveExclusiveKeyword nodes, with one forwarding call per hook.
        /// </summary>
        private class InclusiveExclusiveKeywordDelegate: AstDelegate<Db2InclusiveExclusiveKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Owner is stored so each hook can reach the provider's InclusiveExclusiveKeyword
            /// methods.
            /// </summary>
            public InclusiveExclusiveKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2InclusiveExclusiveKeyword node, TContext ctx)
            {
                owner.VisitInclusiveExclusiveKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2InclusiveExclusiveKeyword node, TContext ctx)
            {
                owner.BeforeChildrenInclusiveExclusiveKeyword(node, ctx);
            }

            /// <summary>
            /// After-children hook forwarded without change. Any result built while the children
            /// were handled is read through ctx by the provider method.
            /// </summary>
            protected override void AfterChildren(Db2InclusiveExclusiveKeyword node, TContext ctx)
            {
                owner.AfterChildrenInclusiveExclusiveKeyword(node, ctx);
            }

            protected override void EnterNode(Db2InclusiveExclusiveKeyword node, TContext ctx)
            {
                owner.EnterNodeInclusiveExclusiveKeyword(node, ctx);
            }

            protected override void ExitNode(Db2InclusiveExclusiveKeyword node, TContext ctx)
            {
                owner.ExitNodeInclusiveExclusiveKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the traversal hooks for Db2IndexLongKeyword nodes.
        /// </summary>
        private class IndexLongKeywordDelegate: AstDelegate<Db2IndexLongKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Base gets the request and this class keeps the owner; nothing else is set up.
            /// </summary>
            public IndexLongKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2IndexLongKeyword node, TContext ctx)
            {
                owner.VisitIndexLongKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2IndexLongKeyword node, TContext ctx)
            {
                owner.BeforeChildrenIndexLongKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2IndexLongKeyword node, TContext ctx)
            {
                owner.AfterChildrenIndexLongKeyword(node, ctx);
            }

            protected override void EnterNode(Db2IndexLongKeyword node, TContext ctx)
            {
                owner.EnterNodeIndexLongKeyword(node, ctx);
            }

            /// <summary>
            /// Exit hook relayed to ExitNodeIndexLongKeyword.
            /// </summary>
            protected override void ExitNode(Db2IndexLongKeyword node, TContext ctx)
            {
                owner.ExitNodeIndexLongKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds Db2InheritNoneKeyword nodes to the provider's matching hook methods.
        /// </summary>
        private class InheritNoneKeywordDelegate: AstDelegate<Db2InheritNoneKeyword, TContext>
        {
            /// <summary>
            /// Readonly, so the binding to the provider is fixed at construction.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            public InheritNoneKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Passes the typed node straight through, with no conversion or filtering before the
            /// provider sees it.
            /// </summary>
            protected override void Visit(Db2InheritNoneKeyword node, TContext ctx)
            {
                owner.VisitInheritNoneKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2InheritNoneKeyword node, TContext ctx)
            {
                owner.BeforeChildrenInheritNoneKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2InheritNoneKeyword node, TContext ctx)
            {
                owner.AfterChildrenInheritNoneKeyword(node, ctx);
            }

            protected override void EnterNode(Db2InheritNoneKeyword node, TContext ctx)
            {
                owner.EnterNodeInheritNoneKeyword(node, ctx);
            }

            protected override void ExitNode(Db2InheritNoneKeyword node, TContext ctx)
            {
                owner.ExitNodeInheritNoneKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2IsolationLevelKeyword nodes, following the same forwarding pattern.
        /// </summary>
        private class IsolationLevelKeywordDelegate: AstDelegate<Db2IsolationLevelKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Keeps the owner for later hook calls.
            /// </summary>
            public IsolationLevelKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2IsolationLevelKeyword node, TContext ctx)
            {
                owner.VisitIsolationLevelKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2IsolationLevelKeyword node, TContext ctx)
            {
                owner.BeforeChildrenIsolationLevelKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2IsolationLevelKeyword node, TContext ctx)
            {
                owner.AfterChildrenIsolationLevelKeyword(node, ctx);
            }

            /// <summary>
            /// Enter hook forwarded. An exception from the provider method leaves this hook at
            /// once, because nothing here catches it.
            /// </summary>
            protected override void EnterNode(Db2IsolationLevelKeyword node, TContext ctx)
            {
                owner.EnterNodeIsolationLevelKeyword(node, ctx);
            }

            protected override void ExitNode(Db2IsolationLevelKeyword node, TContext ctx)
            {
                owner.ExitNodeIsolationLevelKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for Db2JsonBsonKeyword nodes to the provider.
        /// </summary>
        private class JsonBsonKeywordDelegate: AstDelegate<Db2JsonBsonKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Stores the provider; the request is only passed on to the base.
            /// </summary>
            public JsonBsonKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2JsonBsonKeyword node, TContext ctx)
            {
                owner.VisitJsonBsonKeyword(node, ctx);
            }

            /// <summary>
            /// Before-children work for this node type lives entirely in
            /// BeforeChildrenJsonBsonKeyword.
            /// </summary>
            protected override void BeforeChildren(Db2JsonBsonKeyword node, TContext ctx)
            {
                owner.BeforeChildrenJsonBsonKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2JsonBsonKeyword node, TContext ctx)
            {
                owner.AfterChildrenJsonBsonKeyword(node, ctx);
            }

            protected override void EnterNode(Db2JsonBsonKeyword node, TContext ctx)
            {
                owner.EnterNodeJsonBsonKeyword(node, ctx);
            }

            protected override void ExitNode(Db2JsonBsonKeyword node, TContext ctx)
            {
                owner.ExitNodeJsonBsonKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2Keyword nodes. Its provider methods carry the bare Keyword suffix, such
        /// as VisitKeyword and ExitNodeKeyword.
        /// </summary>
        private class KeywordDelegate: AstDelegate<Db2Keyword, TContext>
        {
            /// <summary>
            /// Provider that receives the Db2Keyword hooks.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            public KeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards the main visit for a Db2Keyword node; the node is typed as Db2Keyword in
            /// the call.
            /// </summary>
            protected override void Visit(Db2Keyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2Keyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2Keyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(Db2Keyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(Db2Keyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for Db2KeywordOnError nodes to the provider's KeywordOnError methods.
        /// </summary>
        private class KeywordOnErrorDelegate: AstDelegate<Db2KeywordOnError, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Constructor with the same shape as every other delegate here: the owner goes into
            /// the field and the request goes to the base.
            /// </summary>
            public KeywordOnErrorDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2KeywordOnError node, TContext ctx)
            {
                owner.VisitKeywordOnError(node, ctx);
            }

            protected override void BeforeChildren(Db2KeywordOnError node, TContext ctx)
            {
                owner.BeforeChildrenKeywordOnError(node, ctx);
            }

            protected override void AfterChildren(Db2KeywordOnError node, TContext ctx)
            {
                owner.AfterChildrenKeywordOnError(node, ctx);
            }

            protected override void EnterNode(Db2KeywordOnError node, TContext ctx)
            {
                owner.EnterNodeKeywordOnError(node, ctx);
            }

            /// <summary>
            /// Exit hook relayed unchanged.
            /// </summary>
            protected override void ExitNode(Db2KeywordOnError node, TContext ctx)
            {
                owner.ExitNodeKeywordOnError(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds Db2LargeRegularKeyword nodes to the provider.
        /// </summary>
        private class LargeRegularKeywordDelegate: AstDelegate<Db2LargeRegularKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Keeps the provider for the five forwarding overrides.
            /// </summary>
            public LargeRegularKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2LargeRegularKeyword node, TContext ctx)
            {
                owner.VisitLargeRegularKeyword(node, ctx);
            }

            /// <summary>
            /// Before-children hook. The ordering of this call against Visit and the other hooks is
            /// set by the AstDelegate base and the traversal, not by this class.
            /// </summary>
            protected override void BeforeChildren(Db2LargeRegularKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLargeRegularKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2LargeRegularKeyword node, TContext ctx)
            {
                owner.AfterChildrenLargeRegularKeyword(node, ctx);
            }

            protected override void EnterNode(Db2LargeRegularKeyword node, TContext ctx)
            {
                owner.EnterNodeLargeRegularKeyword(node, ctx);
            }

            protected override void ExitNode(Db2LargeRegularKeyword node, TContext ctx)
            {
                owner.ExitNodeLargeRegularKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2LcKeyword nodes. The Lc suffix is carried over as is into the provider
        /// method names.
        /// </summary>
        private class LcKeywordDelegate: AstDelegate<Db2LcKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Stores the owner; there is no validation of either argument.
            /// </summary>
            public LcKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Visit is relayed to VisitLcKeyword with the same node and context.
            /// </summary>
            protected override void Visit(Db2LcKeyword node, TContext ctx)
            {
                owner.VisitLcKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2LcKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLcKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2LcKeyword node, TContext ctx)
            {
                owner.AfterChildrenLcKeyword(node, ctx);
            }

            protected override void EnterNode(Db2LcKeyword node, TContext ctx)
            {
                owner.EnterNodeLcKeyword(node, ctx);
            }

            protected override void ExitNode(Db2LcKeyword node, TContext ctx)
            {
                owner.ExitNodeLcKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for Db2LeadingTrailingBothNoneKeyword nodes. A single node type
        /// covers this keyword group, so any choice between its values is made in the provider
        /// methods.
        /// </summary>
        private class LeadingTrailingBothNoneKeywordDelegate: AstDelegate<Db2LeadingTrailingBothNoneKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Owner set once here and never reassigned.
            /// </summary>
            public LeadingTrailingBothNoneKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
            {
                owner.VisitLeadingTrailingBothNoneKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLeadingTrailingBothNoneKeyword(node, ctx);
            }

            /// <summary>
            /// After-children hook forwarded as is.
            /// </summary>
            protected override void AfterChildren(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
            {
                owner.AfterChildrenLeadingTrailingBothNoneKeyword(node, ctx);
            }

            protected override void EnterNode(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
            {
                owner.EnterNodeLeadingTrailingBothNoneKeyword(node, ctx);
            }

            protected override void ExitNode(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
            {
                owner.ExitNodeLeadingTrailingBothNoneKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2LocalYesGZipLZ4Keyword nodes. As with the previous class, any difference
        /// between the keyword's values is handled in the provider, not here.
        /// </summary>
        private class LocalYesGZipLZ4KeywordDelegate: AstDelegate<Db2LocalYesGZipLZ4Keyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Keeps the provider; the request goes to the base.
            /// </summary>
            public LocalYesGZipLZ4KeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
            {
                owner.VisitLocalYesGZipLZ4Keyword(node, ctx);
            }

            protected override void BeforeChildren(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
            {
                owner.BeforeChildrenLocalYesGZipLZ4Keyword(node, ctx);
            }

            protected override void AfterChildren(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
            {
                owner.AfterChildrenLocalYesGZipLZ4Keyword(node, ctx);
            }

            /// <summary>
            /// Enter hook forwarded to EnterNodeLocalYesGZipLZ4Keyword.
            /// </summary>
            protected override void EnterNode(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
            {
                owner.EnterNodeLocalYesGZipLZ4Keyword(node, ctx);
            }

            protected override void ExitNode(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
            {
                owner.ExitNodeLocalYesGZipLZ4Keyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes hooks for Db2LockTypeKeyword nodes to the provider.
        /// </summary>
        private class LockTypeKeywordDelegate: AstDelegate<Db2LockTypeKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Stores the owner that each hook calls.
            /// </summary>
            public LockTypeKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Main visit for the lock type node. The provider method receives it already typed as
            /// Db2LockTypeKeyword.
            /// </summary>
            protected override void Visit(Db2LockTypeKeyword node, TContext ctx)
            {
                owner.VisitLockTypeKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2LockTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLockTypeKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2LockTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenLockTypeKeyword(node, ctx);
            }

            protected override void EnterNode(Db2LockTypeKeyword node, TContext ctx)
            {
                owner.EnterNodeLockTypeKeyword(node, ctx);
            }

            protected override void ExitNode(Db2LockTypeKeyword node, TContext ctx)
            {
                owner.ExitNodeLockTypeKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwarding delegate for Db2LoggedCompactKeyword nodes.
        /// </summary>
        private class LoggedCompactKeywordDelegate: AstDelegate<Db2LoggedCompactKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// A single readonly owner is the delegate's only state.
            /// </summary>
            public LoggedCompactKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2LoggedCompactKeyword node, TContext ctx)
            {
                owner.VisitLoggedCompactKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2LoggedCompactKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLoggedCompactKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2LoggedCompactKeyword node, TContext ctx)
            {
                owner.AfterChildrenLoggedCompactKeyword(node, ctx);
            }

            protected override void EnterNode(Db2LoggedCompactKeyword node, TContext ctx)
            {
                owner.EnterNodeLoggedCompactKeyword(node, ctx);
            }

            /// <summary>
            /// Exit hook relayed without extra work.
            /// </summary>
            protected override void ExitNode(Db2LoggedCompactKeyword node, TContext ctx)
            {
                owner.ExitNodeLoggedCompactKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds Db2MaintainedByKeyword nodes to the provider's MaintainedByKeyword hook methods.
        /// </summary>
        private class MaintainedByKeywordDelegate: AstDelegate<Db2MaintainedByKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Stores the provider; the request is consumed by the base constructor.
            /// </summary>
            public MaintainedByKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2MaintainedByKeyword node, TContext ctx)
            {
                owner.VisitMaintainedByKeyword(node, ctx);
            }

            /// <summary>
            /// Before-children hook forwarded unchanged.
            /// </summary>
            protected override void BeforeChildren(Db2MaintainedByKeyword node, TContext ctx)
            {
                owner.BeforeChildrenMaintainedByKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2MaintainedByKeyword node, TContext ctx)
            {
                owner.AfterChildrenMaintainedByKeyword(node, ctx);
            }

            protected override void EnterNode(Db2MaintainedByKeyword node, TContext ctx)
            {
                owner.EnterNodeMaintainedByKeyword(node, ctx);
            }

            protected override void ExitNode(Db2MaintainedByKeyword node, TContext ctx)
            {
                owner.ExitNodeMaintainedByKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2MaxErrorsKeyword nodes, with one owner call per hook.
        /// </summary>
        private class MaxErrorsKeywordDelegate: AstDelegate<Db2MaxErrorsKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Keeps the provider reference.
            /// </summary>
            public MaxErrorsKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Visit relayed to the provider. This class keeps or checks no value held by the node.
            /// </summary>
            protected override void Visit(Db2MaxErrorsKeyword node, TContext ctx)
            {
                owner.VisitMaxErrorsKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2MaxErrorsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenMaxErrorsKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2MaxErrorsKeyword node, TContext ctx)
            {
                owner.AfterChildrenMaxErrorsKeyword(node, ctx);
            }

            protected override void EnterNode(Db2MaxErrorsKeyword node, TContext ctx)
            {
                owner.EnterNodeMaxErrorsKeyword(node, ctx);
            }

            protected override void ExitNode(Db2MaxErrorsKeyword node, TContext ctx)
            {
                owner.ExitNodeMaxErrorsKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for Db2MaxRowsKeyword nodes to the provider.
        /// </summary>
        private class MaxRowsKeywordDelegate: AstDelegate<Db2MaxRowsKeyword, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Owner captured for all five forwarding overrides.
            /// </summary>
            public MaxRowsKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            protected override void Visit(Db2MaxRowsKeyword node, TContext ctx)
            {
                owner.VisitMaxRowsKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2MaxRowsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenMaxRowsKeyword(node, ctx);
            }

            /// <summary>
            /// After-children hook relayed to AfterChildrenMaxRowsKeyword.
            /// </summary>
            protected override void AfterChildren(Db2MaxRowsKeyword node, TContext ctx)
            {
                owner.AfterChildrenMaxRowsKeyword(node, ctx);
            }

            protected override void EnterNode(Db2MaxRowsKeyword node, TContext ctx)
            {
                owner.EnterNodeMaxRowsKeyword(node, ctx);
            }

            protected override void ExitNode(Db2MaxRowsKeyword node, TContext ctx)
            {
                owner.ExitNodeMaxRowsKeyword(node, ctx);
            }
        }
        
        private partial class MinValueMaxValueKeywordDelegate: AstDelegate<Db2MinValueMaxValueKeyword, TContext>
        {
            /// <summary>
            /// Provider that receives the hooks this declaration forwards for
            /// Db2MinValueMaxValueKeyword nodes.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
    
            /// <summary>
            /// Sets owner in the same way as the other delegates. Because the class is partial,
            /// this field and constructor are shared by every part of it.
            /// </summary>
            public MinValueMaxValueKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request): base(request) {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards the main visit for the min/max value keyword node to
            /// VisitMinValueMaxValueKeyword.
            /// </summary>
            protected override void Visit(Db2MinValueMaxValueKeyword node, TContext ctx)
            {
                owner.VisitMinValueMaxValueKeyword(node, ctx);
            }

            /// <summary>
            /// Before-children hook relayed with the same node and context.
            /// </summary>
            protected override void BeforeChildren(Db2MinValueMaxValueKeyword node, TContext ctx)
            {
                owner.BeforeChildrenMinValueMaxValueKeyword(node, ctx);
            }

            /// <summary>
            /// After-children hook, the last override in this declaration. It forwards to
            /// AfterChildrenMinValueMaxValueKeyword.
            /// </summary>
            protected override void AfterChildren(Db2MinValueMaxValueKeyword node, TContext ctx)
            {
                owner.AfterChildrenMinValueMaxValueKeyword(node, ctx);
            }
        }
    }
}
