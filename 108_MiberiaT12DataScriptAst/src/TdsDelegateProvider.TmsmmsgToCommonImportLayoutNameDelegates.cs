/*
 * Connects visitor callbacks for one group of script AST node types to per-type methods on the
 * enclosing TdsDelegateProvider. Each nested class derives from AstDelegate with its own node
 * type, so its hook overrides receive the node already typed. Each hook does nothing but call the
 * provider method named after that hook and node type, passing the node and context on unchanged.
 * A delegate is built from the provider that owns it and a VisitorRequest: the request goes to the
 * AstDelegate base, and the provider reference is kept for the hooks. The classes here add no
 * state beyond that reference, so any state a traversal shares must live in the provider or in the
 * TContext value. AstDelegate decides when each hook runs relative to the others.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    
    
    public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext>
    {
        private partial class TmsmmsgDelegate : AstDelegate<TdsTmsmmsg, TContext>
        {
            /// <summary>
            /// Passes the request to the AstDelegate base and keeps the provider so the hooks below
            /// can reach its Tmsmmsg methods. Nothing is validated, so a null owner only shows up
            /// as a NullReferenceException the first time a hook runs.
            /// </summary>
            public TmsmmsgDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Forwards to VisitTmsmmsg with the same node and context. The delegate adds no
            /// behaviour of its own, so any change for this node type belongs in the provider
            /// method, not here.
            /// </summary>
            protected override void Visit(TdsTmsmmsg node, TContext ctx)
            {
                this.owner.VisitTmsmmsg(node, ctx);
            }
            
            /// <summary>
            /// BeforeChildren and AfterChildren go to separate provider methods, so the provider
            /// can split its work around the node's children in whatever order AstDelegate invokes
            /// these hooks.
            /// </summary>
            protected override void BeforeChildren(TdsTmsmmsg node, TContext ctx)
            {
                this.owner.BeforeChildrenTmsmmsg(node, ctx);
            }
            
            protected override void AfterChildren(TdsTmsmmsg node, TContext ctx)
            {
                this.owner.AfterChildrenTmsmmsg(node, ctx);
            }
            
            protected override void EnterNode(TdsTmsmmsg node, TContext ctx)
            {
                this.owner.EnterNodeTmsmmsg(node, ctx);
            }
            
            protected override void ExitNode(TdsTmsmmsg node, TContext ctx)
            {
                this.owner.ExitNodeTmsmmsg(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds the TdsTotCols node type to the provider. Because AstDelegate is closed over
        /// TdsTotCols, each override receives a TdsTotCols with no cast and hands it to the
        /// matching TotCols method on the owner.
        /// </summary>
        private class TotColsDelegate : AstDelegate<TdsTotCols, TContext>
        {
            /// <summary>
            /// Set once in the constructor and read by every hook. As a nested class, the delegate
            /// can call the provider's private and protected members as well as its public ones.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public TotColsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Gives no result back to the base. Whatever visiting a TdsTotCols node produces has
            /// to be recorded by VisitTotCols in the provider or inside ctx.
            /// </summary>
            protected override void Visit(TdsTotCols node, TContext ctx)
            {
                this.owner.VisitTotCols(node, ctx);
            }
            
            protected override void BeforeChildren(TdsTotCols node, TContext ctx)
            {
                this.owner.BeforeChildrenTotCols(node, ctx);
            }
            
            protected override void AfterChildren(TdsTotCols node, TContext ctx)
            {
                this.owner.AfterChildrenTotCols(node, ctx);
            }
            
            protected override void EnterNode(TdsTotCols node, TContext ctx)
            {
                this.owner.EnterNodeTotCols(node, ctx);
            }
            
            protected override void ExitNode(TdsTotCols node, TContext ctx)
            {
                this.owner.ExitNodeTotCols(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes the visitor hooks for TdsTrimTrailingSpaces nodes to the provider's
        /// TrimTrailingSpaces methods, one call per hook, with the context object passed on as it
        /// arrived.
        /// </summary>
        private class TrimTrailingSpacesDelegate : AstDelegate<TdsTrimTrailingSpaces, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            /// <summary>
            /// The owner and the request come from whoever creates this delegate. In this class the
            /// request is used only to construct the AstDelegate base, and the owner is used only
            /// by the hooks.
            /// </summary>
            public TrimTrailingSpacesDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsTrimTrailingSpaces node, TContext ctx)
            {
                this.owner.VisitTrimTrailingSpaces(node, ctx);
            }
            
            protected override void BeforeChildren(TdsTrimTrailingSpaces node, TContext ctx)
            {
                this.owner.BeforeChildrenTrimTrailingSpaces(node, ctx);
            }
            
            protected override void AfterChildren(TdsTrimTrailingSpaces node, TContext ctx)
            {
                this.owner.AfterChildrenTrimTrailingSpaces(node, ctx);
            }
            
            protected override void EnterNode(TdsTrimTrailingSpaces node, TContext ctx)
            {
                this.owner.EnterNodeTrimTrailingSpaces(node, ctx);
            }
            
            protected override void ExitNode(TdsTrimTrailingSpaces node, TContext ctx)
            {
                this.owner.ExitNodeTrimTrailingSpaces(node, ctx);
            }
        }
        
        /// <summary>
        /// Connects TdsTso nodes to the provider's Tso methods. It keeps no data about a particular
        /// node; everything it knows about one arrives through the node argument of each hook.
        /// </summary>
        private class TsoDelegate : AstDelegate<TdsTso, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public TsoDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsTso node, TContext ctx)
            {
                this.owner.VisitTso(node, ctx);
            }
            
            protected override void BeforeChildren(TdsTso node, TContext ctx)
            {
                this.owner.BeforeChildrenTso(node, ctx);
            }
            
            protected override void AfterChildren(TdsTso node, TContext ctx)
            {
                this.owner.AfterChildrenTso(node, ctx);
            }
            
            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from BeforeChildren and
            /// AfterChildren, so the provider gets a distinct entry point for each of the four
            /// moments. Their relative order is set by AstDelegate.
            /// </summary>
            protected override void EnterNode(TdsTso node, TContext ctx)
            {
                this.owner.EnterNodeTso(node, ctx);
            }
            
            protected override void ExitNode(TdsTso node, TContext ctx)
            {
                this.owner.ExitNodeTso(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for TdsUnderLine nodes to the provider. UnderLineParametersDelegate
        /// is bound to a different node type, so a TdsUnderLineParameters node reaches the
        /// UnderLineParameters methods, not these.
        /// </summary>
        private class UnderLineDelegate : AstDelegate<TdsUnderLine, TContext>
        {
            /// <summary>
            /// Readonly, so a delegate stays tied to the provider that created it for its whole
            /// lifetime.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public UnderLineDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsUnderLine node, TContext ctx)
            {
                this.owner.VisitUnderLine(node, ctx);
            }
            
            protected override void BeforeChildren(TdsUnderLine node, TContext ctx)
            {
                this.owner.BeforeChildrenUnderLine(node, ctx);
            }
            
            protected override void AfterChildren(TdsUnderLine node, TContext ctx)
            {
                this.owner.AfterChildrenUnderLine(node, ctx);
            }
            
            protected override void EnterNode(TdsUnderLine node, TContext ctx)
            {
                this.owner.EnterNodeUnderLine(node, ctx);
            }
            
            protected override void ExitNode(TdsUnderLine node, TContext ctx)
            {
                this.owner.ExitNodeUnderLine(node, ctx);
            }
        }
        
        /// <summary>
        /// Typed bridge from AstDelegate&lt;TdsUnderLineParameters, TContext&gt; to the provider.
        /// For example, the ExitNode hook for such a node ends in
        /// owner.ExitNodeUnderLineParameters(node, ctx), with both arguments exactly as the base
        /// supplied them.
        /// </summary>
        private class UnderLineParametersDelegate : AstDelegate<TdsUnderLineParameters, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public UnderLineParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Returns nothing and does not replace the context. Any outcome of visiting this node
            /// must be stored in the provider or inside ctx.
            /// </summary>
            protected override void Visit(TdsUnderLineParameters node, TContext ctx)
            {
                this.owner.VisitUnderLineParameters(node, ctx);
            }
            
            protected override void BeforeChildren(TdsUnderLineParameters node, TContext ctx)
            {
                this.owner.BeforeChildrenUnderLineParameters(node, ctx);
            }
            
            protected override void AfterChildren(TdsUnderLineParameters node, TContext ctx)
            {
                this.owner.AfterChildrenUnderLineParameters(node, ctx);
            }
            
            protected override void EnterNode(TdsUnderLineParameters node, TContext ctx)
            {
                this.owner.EnterNodeUnderLineParameters(node, ctx);
            }
            
            protected override void ExitNode(TdsUnderLineParameters node, TContext ctx)
            {
                this.owner.ExitNodeUnderLineParameters(node, ctx);
            }
        }
        
        /// <summary>
        /// Sends each hook for a TdsWidth node to the provider method named after the hook with the
        /// suffix Width. The names are fixed in these calls, so renaming a provider method means
        /// changing the matching line here.
        /// </summary>
        private class WidthDelegate : AstDelegate<TdsWidth, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public WidthDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Passes node and ctx on without inspecting them. A null node reaches VisitWidth as
            /// null.
            /// </summary>
            protected override void Visit(TdsWidth node, TContext ctx)
            {
                this.owner.VisitWidth(node, ctx);
            }
            
            protected override void BeforeChildren(TdsWidth node, TContext ctx)
            {
                this.owner.BeforeChildrenWidth(node, ctx);
            }
            
            protected override void AfterChildren(TdsWidth node, TContext ctx)
            {
                this.owner.AfterChildrenWidth(node, ctx);
            }
            
            protected override void EnterNode(TdsWidth node, TContext ctx)
            {
                this.owner.EnterNodeWidth(node, ctx);
            }
            
            protected override void ExitNode(TdsWidth node, TContext ctx)
            {
                this.owner.ExitNodeWidth(node, ctx);
            }
        }
        
        /// <summary>
        /// Handles TdsWithParameter nodes by delegation only. Every override is a single call into
        /// the provider's WithParameter methods, which keeps all traversal behaviour for this node
        /// type in the provider.
        /// </summary>
        private class WithParameterDelegate : AstDelegate<TdsWithParameter, TContext>
        {
            /// <summary>
            /// Typed as TdsDelegateProvider&lt;TContext&gt; with the same TContext as the delegate,
            /// so ctx can be handed on with no conversion.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public WithParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsWithParameter node, TContext ctx)
            {
                this.owner.VisitWithParameter(node, ctx);
            }
            
            protected override void BeforeChildren(TdsWithParameter node, TContext ctx)
            {
                this.owner.BeforeChildrenWithParameter(node, ctx);
            }
            
            protected override void AfterChildren(TdsWithParameter node, TContext ctx)
            {
                this.owner.AfterChildrenWithParameter(node, ctx);
            }
            
            protected override void EnterNode(TdsWithParameter node, TContext ctx)
            {
                this.owner.EnterNodeWithParameter(node, ctx);
            }
            
            protected override void ExitNode(TdsWithParameter node, TContext ctx)
            {
                this.owner.ExitNodeWithParameter(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the five visitor hooks for TdsWhitespace nodes to the provider's Whitespace
        /// methods, one for one.
        /// </summary>
        private class WhitespaceDelegate : AstDelegate<TdsWhitespace, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            /// <summary>
            /// The base constructor runs with the request before this body assigns owner, so the
            /// owner field is still null while the base is being constructed.
            /// </summary>
            public WhitespaceDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// The one line here is the whole Visit step for a TdsWhitespace node. Leaving
            /// VisitWhitespace empty in the provider makes visiting such a node do nothing.
            /// </summary>
            protected override void Visit(TdsWhitespace node, TContext ctx)
            {
                this.owner.VisitWhitespace(node, ctx);
            }
            
            protected override void BeforeChildren(TdsWhitespace node, TContext ctx)
            {
                this.owner.BeforeChildrenWhitespace(node, ctx);
            }
            
            protected override void AfterChildren(TdsWhitespace node, TContext ctx)
            {
                this.owner.AfterChildrenWhitespace(node, ctx);
            }
            
            protected override void EnterNode(TdsWhitespace node, TContext ctx)
            {
                this.owner.EnterNodeWhitespace(node, ctx);
            }
            
            protected override void ExitNode(TdsWhitespace node, TContext ctx)
            {
                this.owner.ExitNodeWhitespace(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards hooks for TdsCommonDataEncryption nodes to the provider's CommonDataEncryption
        /// methods without reading or changing the node's contents.
        /// </summary>
        private class CommonDataEncryptionDelegate : AstDelegate<TdsCommonDataEncryption, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonDataEncryptionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// There is no return value to merge, so the provider's VisitCommonDataEncryption alone
            /// decides what visiting this node does.
            /// </summary>
            protected override void Visit(TdsCommonDataEncryption node, TContext ctx)
            {
                this.owner.VisitCommonDataEncryption(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonDataEncryption node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonDataEncryption(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonDataEncryption node, TContext ctx)
            {
                this.owner.AfterChildrenCommonDataEncryption(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonDataEncryption node, TContext ctx)
            {
                this.owner.EnterNodeCommonDataEncryption(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonDataEncryption node, TContext ctx)
            {
                this.owner.ExitNodeCommonDataEncryption(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards TdsCommonFiller hooks to the provider's CommonFiller methods, one call per
        /// hook.
        /// </summary>
        private class CommonFillerDelegate : AstDelegate<TdsCommonFiller, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Needs both arguments. The base is built from the request, and every hook calls
            /// through the owner stored here.
            /// </summary>
            public CommonFillerDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonFiller node, TContext ctx)
            {
                this.owner.VisitCommonFiller(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonFiller node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonFiller(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonFiller node, TContext ctx)
            {
                this.owner.AfterChildrenCommonFiller(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonFiller node, TContext ctx)
            {
                this.owner.EnterNodeCommonFiller(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonFiller node, TContext ctx)
            {
                this.owner.ExitNodeCommonFiller(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards hooks for TdsCommonImport nodes to the provider's CommonImport methods. The
        /// CommonImport-prefixed delegates that follow are each bound to their own node type, so a
        /// TdsCommonImport node is handled by this class alone within this file.
        /// </summary>
        private class CommonImportDelegate : AstDelegate<TdsCommonImport, TContext>
        {
            /// <summary>
            /// The provider whose CommonImport methods receive every hook call made by this
            /// delegate.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImport node, TContext ctx)
            {
                this.owner.VisitCommonImport(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImport node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImport(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImport node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImport(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImport node, TContext ctx)
            {
                this.owner.EnterNodeCommonImport(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImport node, TContext ctx)
            {
                this.owner.ExitNodeCommonImport(node, ctx);
            }
        }
        
        /// <summary>
        /// Maps the hooks on TdsCommonImportApply nodes to the provider's CommonImportApply
        /// methods.
        /// </summary>
        private class CommonImportApplyDelegate : AstDelegate<TdsCommonImportApply, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportApplyDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// An exception thrown by VisitCommonImportApply is not caught here, so it propagates
            /// to the AstDelegate code that invoked the hook.
            /// </summary>
            protected override void Visit(TdsCommonImportApply node, TContext ctx)
            {
                this.owner.VisitCommonImportApply(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportApply node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportApply(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportApply node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportApply(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportApply node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportApply(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportApply node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportApply(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards hooks for TdsCommonImportFormat to the provider's CommonImportFormat methods.
        /// The more specific CommonImportFormat delegates below have their own node types and
        /// provider methods, so they do not route through this class.
        /// </summary>
        private class CommonImportFormatDelegate : AstDelegate<TdsCommonImportFormat, TContext>
        {
            /// <summary>
            /// Assigned in the constructor and never reassigned, since it is readonly.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFormatDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFormat node, TContext ctx)
            {
                this.owner.VisitCommonImportFormat(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormat node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormat(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormat node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormat(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormat node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormat(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormat node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormat(node, ctx);
            }
        }
        
        /// <summary>
        /// Adapter for TdsCommonImportFormatDisplay nodes. Each hook is a one-line call to the
        /// provider's CommonImportFormatDisplay counterpart, with node and ctx unchanged.
        /// </summary>
        private class CommonImportFormatDisplayDelegate : AstDelegate<TdsCommonImportFormatDisplay, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFormatDisplayDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Visiting goes straight to VisitCommonImportFormatDisplay. The provider method sees
            /// the node as TdsCommonImportFormatDisplay because the base class is closed over that
            /// type.
            /// </summary>
            protected override void Visit(TdsCommonImportFormatDisplay node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatDisplay(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormatDisplay node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatDisplay(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormatDisplay node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatDisplay(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatDisplay node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatDisplay(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatDisplay node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatDisplay(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for TdsCommonImportFormatExpr nodes to the provider's
        /// CommonImportFormatExpr methods.
        /// </summary>
        private class CommonImportFormatExprDelegate : AstDelegate<TdsCommonImportFormatExpr, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Stores the provider after the base has taken the request. The delegate is usable
            /// once both are in place.
            /// </summary>
            public CommonImportFormatExprDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFormatExpr node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatExpr(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormatExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatExpr(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormatExpr node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatExpr(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatExpr node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatExpr(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatExpr node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatExpr(node, ctx);
            }
        }
        
        /// <summary>
        /// Connects TdsCommonImportFormatNonVartext nodes to their provider methods. It is a
        /// separate class from CommonImportFormatVartextDelegate and shares no fields with it.
        /// </summary>
        private class CommonImportFormatNonVartextDelegate : AstDelegate<TdsCommonImportFormatNonVartext, TContext>
        {
            /// <summary>
            /// The provider that receives the NonVartext hook calls. Its TContext matches the
            /// delegate's, so ctx is passed as is.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFormatNonVartextDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFormatNonVartext node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatNonVartext(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormatNonVartext node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatNonVartext(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormatNonVartext node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatNonVartext(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatNonVartext node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatNonVartext(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatNonVartext node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatNonVartext(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for TdsCommonImportFormatNoStop nodes to the provider's
        /// CommonImportFormatNoStop methods.
        /// </summary>
        private class CommonImportFormatNoStopDelegate : AstDelegate<TdsCommonImportFormatNoStop, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFormatNoStopDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// The whole Visit step for this node type is the provider call. The delegate neither
            /// checks the node nor skips the call.
            /// </summary>
            protected override void Visit(TdsCommonImportFormatNoStop node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatNoStop(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormatNoStop node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatNoStop(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormatNoStop node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatNoStop(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatNoStop node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatNoStop(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatNoStop node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatNoStop(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes the hooks for TdsCommonImportFormatQuote nodes to the provider's
        /// CommonImportFormatQuote methods, passing node and context straight through.
        /// </summary>
        private class CommonImportFormatQuoteDelegate : AstDelegate<TdsCommonImportFormatQuote, TContext>
        {
            /// <summary>
            /// Held for the lifetime of the delegate; each of the five hooks below reads it.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFormatQuoteDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFormatQuote node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatQuote(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormatQuote node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatQuote(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormatQuote node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatQuote(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatQuote node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatQuote(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatQuote node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatQuote(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds TdsCommonImportFormatText nodes to the provider's CommonImportFormatText methods,
        /// so the provider receives them already typed.
        /// </summary>
        private class CommonImportFormatTextDelegate : AstDelegate<TdsCommonImportFormatText, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFormatTextDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFormatText node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatText(node, ctx);
            }
            
            /// <summary>
            /// Runs the provider's BeforeChildrenCommonImportFormatText. Work that must precede the
            /// node's children belongs there, not in this delegate.
            /// </summary>
            protected override void BeforeChildren(TdsCommonImportFormatText node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatText(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormatText node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatText(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatText node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatText(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatText node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatText(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for TdsCommonImportFormatTrim nodes to the provider's
        /// CommonImportFormatTrim methods.
        /// </summary>
        private class CommonImportFormatTrimDelegate : AstDelegate<TdsCommonImportFormatTrim, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFormatTrimDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFormatTrim node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatTrim(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormatTrim node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatTrim(node, ctx);
            }
            
            /// <summary>
            /// Mirrors BeforeChildren: AfterChildrenCommonImportFormatTrim is the provider's place
            /// for work that follows the node's children.
            /// </summary>
            protected override void AfterChildren(TdsCommonImportFormatTrim node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatTrim(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatTrim node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatTrim(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatTrim node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatTrim(node, ctx);
            }
        }
        
        /// <summary>
        /// Handles TdsCommonImportFormatVartext nodes by forwarding every hook to the provider's
        /// CommonImportFormatVartext methods.
        /// </summary>
        private class CommonImportFormatVartextDelegate : AstDelegate<TdsCommonImportFormatVartext, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Each hook relies on the owner stored here. The base is built first from the request.
            /// </summary>
            public CommonImportFormatVartextDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFormatVartext node, TContext ctx)
            {
                this.owner.VisitCommonImportFormatVartext(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFormatVartext node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFormatVartext(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFormatVartext node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFormatVartext(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFormatVartext node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFormatVartext(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFormatVartext node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFormatVartext(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for TdsCommonImportForThru nodes to the provider's
        /// CommonImportForThru methods, one call per hook.
        /// </summary>
        private class CommonImportForThruDelegate : AstDelegate<TdsCommonImportForThru, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportForThruDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportForThru node, TContext ctx)
            {
                this.owner.VisitCommonImportForThru(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportForThru node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportForThru(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportForThru node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportForThru(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportForThru node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportForThru(node, ctx);
            }
            
            /// <summary>
            /// ExitNodeCommonImportForThru receives the same node and context that
            /// EnterNodeCommonImportForThru received for that node, as long as the base passes the
            /// same arguments to both hooks.
            /// </summary>
            protected override void ExitNode(TdsCommonImportForThru node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportForThru(node, ctx);
            }
        }
        
        /// <summary>
        /// Routes the hooks for TdsCommonImportFrom nodes to the provider's CommonImportFrom
        /// methods.
        /// </summary>
        private class CommonImportFromDelegate : AstDelegate<TdsCommonImportFrom, TContext>
        {
            /// <summary>
            /// The target of every hook call. Readonly, so the mapping from this delegate to its
            /// provider cannot change after construction.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportFromDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportFrom node, TContext ctx)
            {
                this.owner.VisitCommonImportFrom(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportFrom node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportFrom(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportFrom node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportFrom(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportFrom node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportFrom(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportFrom node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportFrom(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for TdsCommonImportHoldFree nodes to the provider's
        /// CommonImportHoldFree methods.
        /// </summary>
        private class CommonImportHoldFreeDelegate : AstDelegate<TdsCommonImportHoldFree, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportHoldFreeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Does no work of its own. VisitCommonImportHoldFree in the provider is where visiting
            /// this node type is defined.
            /// </summary>
            protected override void Visit(TdsCommonImportHoldFree node, TContext ctx)
            {
                this.owner.VisitCommonImportHoldFree(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportHoldFree node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportHoldFree(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportHoldFree node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportHoldFree(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportHoldFree node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportHoldFree(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportHoldFree node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportHoldFree(node, ctx);
            }
        }
        
        /// <summary>
        /// Binds TdsCommonImportInFile nodes to the provider's CommonImportInFile methods, with
        /// node and context passed through unchanged.
        /// </summary>
        private class CommonImportInFileDelegate : AstDelegate<TdsCommonImportInFile, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Takes the same two arguments as every sibling delegate, so a provider can construct
            /// any of them the same way.
            /// </summary>
            public CommonImportInFileDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportInFile node, TContext ctx)
            {
                this.owner.VisitCommonImportInFile(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportInFile node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportInFile(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportInFile node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportInFile(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportInFile node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportInFile(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportInFile node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportInFile(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards the hooks for TdsCommonImportInMod nodes to the provider's CommonImportInMod
        /// methods.
        /// </summary>
        private class CommonImportInModDelegate : AstDelegate<TdsCommonImportInMod, TContext>
        {
            private readonly TdsDelegateProvider<TContext> owner;
            
            public CommonImportInModDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(TdsCommonImportInMod node, TContext ctx)
            {
                this.owner.VisitCommonImportInMod(node, ctx);
            }
            
            protected override void BeforeChildren(TdsCommonImportInMod node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportInMod(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportInMod node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportInMod(node, ctx);
            }
            
            /// <summary>
            /// Entry into a TdsCommonImportInMod node is handled entirely by
            /// EnterNodeCommonImportInMod in the provider.
            /// </summary>
            protected override void EnterNode(TdsCommonImportInMod node, TContext ctx)
            {
                this.owner.EnterNodeCommonImportInMod(node, ctx);
            }
            
            protected override void ExitNode(TdsCommonImportInMod node, TContext ctx)
            {
                this.owner.ExitNodeCommonImportInMod(node, ctx);
            }
        }
        
        private partial class CommonImportLayoutNameDelegate : AstDelegate<TdsCommonImportLayoutName, TContext>
        {
            /// <summary>
            /// The provider that receives this delegate's calls, used by the four hook overrides
            /// declared below.
            /// </summary>
            private readonly TdsDelegateProvider<TContext> owner;
            
            /// <summary>
            /// Passes the request to the AstDelegate base, then keeps the provider for the hooks.
            /// Like its siblings, it does not check either argument.
            /// </summary>
            public CommonImportLayoutNameDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
                :
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Forwards visiting a TdsCommonImportLayoutName node to VisitCommonImportLayoutName
            /// with the node and context unchanged.
            /// </summary>
            protected override void Visit(TdsCommonImportLayoutName node, TContext ctx)
            {
                this.owner.VisitCommonImportLayoutName(node, ctx);
            }
            
            /// <summary>
            /// BeforeChildren and AfterChildren map to separate provider methods, so work before
            /// and after this node's children can differ.
            /// </summary>
            protected override void BeforeChildren(TdsCommonImportLayoutName node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonImportLayoutName(node, ctx);
            }
            
            protected override void AfterChildren(TdsCommonImportLayoutName node, TContext ctx)
            {
                this.owner.AfterChildrenCommonImportLayoutName(node, ctx);
            }
            
            protected override void EnterNode(TdsCommonImportLayoutName node, TContext ctx)
            {
                // Forwards entry into a TdsCommonImportLayoutName node to
                // EnterNodeCommonImportLayoutName.
                this.owner.EnterNodeCommonImportLayoutName(node, ctx);
            }
        }
    }
}
