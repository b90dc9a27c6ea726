/*
 * Connects a set of JavaScript AST node types to a JSDelegateProvider by giving each type its own
 * private adapter class that derives from AstDelegate<node type, TContext>. Each adapter stores
 * the provider that created it and, for each of the five hooks Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode, passes the typed node and the context to the provider
 * method built from the hook name plus the node type name without its JS prefix. The adapters keep
 * no state except that readonly owner reference, so all per-node behaviour lives in the provider's
 * methods. When and in what order the hooks fire is left to AstDelegate. Each constructor passes
 * its VisitorRequest straight to the base class.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{

    /// This class declares the visitor delegates for the JavaScript AST language structures.
    public abstract partial class JSDelegateProvider<TContext> : DelegateProviderBase<TContext>{
        /// <summary>
        /// Adapter for JSContinue nodes. Because it is a private class nested inside the provider,
        /// it can call the provider's hook methods whatever their access level, and only code
        /// inside JSDelegateProvider can create it.
        /// </summary>
        private class ContinueDelegate : AstDelegate<JSContinue, TContext> {
            /// <summary>
            /// The provider that receives every forwarded call. It is readonly and set once in the
            /// constructor, so all five hooks of this adapter reach the same provider instance for
            /// the adapter's whole lifetime.
            /// </summary>
            private readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base constructor. By C# rules that constructor
            /// runs before the owner field is assigned. This constructor does no other setup.
            /// </summary>
            public ContinueDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Passes the node and the context on unchanged and adds no logic, so how a continue
            /// statement is handled depends only on VisitContinue in the provider.
            /// </summary>
            protected override void Visit(JSContinue node, TContext ctx) { owner.VisitContinue(node, ctx); }
            /// <summary>
            /// Each of the four traversal hooks calls the provider method named after the hook plus
            /// the node suffix, here Continue. If a provider method is renamed or removed, the
            /// matching call stops compiling.
            /// </summary>
            protected override void BeforeChildren(JSContinue node, TContext ctx) { owner.BeforeChildrenContinue(node, ctx);}
            protected override void AfterChildren(JSContinue node, TContext ctx) { owner.AfterChildrenContinue(node, ctx);}
            protected override void EnterNode(JSContinue node, TContext ctx) { owner.EnterNodeContinue(node, ctx);}
            protected override void ExitNode(JSContinue node, TContext ctx) { owner.ExitNodeContinue(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSDebuggerStat nodes. It follows the same pattern as the others: one
        /// readonly owner, a constructor that passes the request to the base, and five overrides
        /// that each forward to exactly one DebuggerStat method of the provider.
        /// </summary>
        private class DebuggerStatDelegate : AstDelegate<JSDebuggerStat, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public DebuggerStatDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// ctx is passed by value. If TContext is a struct, changes a provider method makes to
            /// its copy are not seen by later hooks. If it is a class, every hook works on the same
            /// object.
            /// </summary>
            protected override void Visit(JSDebuggerStat node, TContext ctx) { owner.VisitDebuggerStat(node, ctx); }
            protected override void BeforeChildren(JSDebuggerStat node, TContext ctx) { owner.BeforeChildrenDebuggerStat(node, ctx);}
            protected override void AfterChildren(JSDebuggerStat node, TContext ctx) { owner.AfterChildrenDebuggerStat(node, ctx);}
            protected override void EnterNode(JSDebuggerStat node, TContext ctx) { owner.EnterNodeDebuggerStat(node, ctx);}
            protected override void ExitNode(JSDebuggerStat node, TContext ctx) { owner.ExitNodeDebuggerStat(node, ctx); }
        }
        /// <summary>
        /// The base type is AstDelegate&lt;JSDeleteExpr, TContext&gt;, so each override receives
        /// the node already typed as JSDeleteExpr and the provider's DeleteExpr methods need no
        /// cast.
        /// </summary>
        private class DeleteExprDelegate : AstDelegate<JSDeleteExpr, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public DeleteExprDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// The same node instance and context go to VisitDeleteExpr. Nothing is copied or
            /// wrapped on the way.
            /// </summary>
            protected override void Visit(JSDeleteExpr node, TContext ctx) { owner.VisitDeleteExpr(node, ctx); }
            protected override void BeforeChildren(JSDeleteExpr node, TContext ctx) { owner.BeforeChildrenDeleteExpr(node, ctx);}
            protected override void AfterChildren(JSDeleteExpr node, TContext ctx) { owner.AfterChildrenDeleteExpr(node, ctx);}
            protected override void EnterNode(JSDeleteExpr node, TContext ctx) { owner.EnterNodeDeleteExpr(node, ctx);}
            protected override void ExitNode(JSDeleteExpr node, TContext ctx) { owner.ExitNodeDeleteExpr(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSDo nodes. The provider methods it calls carry the suffix Do, as in
        /// EnterNodeDo and ExitNodeDo.
        /// </summary>
        private class DoDelegate : AstDelegate<JSDo, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public DoDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSDo node, TContext ctx) { owner.VisitDo(node, ctx); }
            protected override void BeforeChildren(JSDo node, TContext ctx) { owner.BeforeChildrenDo(node, ctx);}
            protected override void AfterChildren(JSDo node, TContext ctx) { owner.AfterChildrenDo(node, ctx);}
            protected override void EnterNode(JSDo node, TContext ctx) { owner.EnterNodeDo(node, ctx);}
            protected override void ExitNode(JSDo node, TContext ctx) { owner.ExitNodeDo(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSEmptyStat nodes. All five hooks forward here too, so the provider must
        /// declare every EmptyStat method even when it does nothing for such nodes, or these calls
        /// will not compile.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<JSEmptyStat, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public EmptyStatDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Only forwards. Any action for an empty statement has to go in VisitEmptyStat.
            /// </summary>
            protected override void Visit(JSEmptyStat node, TContext ctx) { owner.VisitEmptyStat(node, ctx); }
            protected override void BeforeChildren(JSEmptyStat node, TContext ctx) { owner.BeforeChildrenEmptyStat(node, ctx);}
            protected override void AfterChildren(JSEmptyStat node, TContext ctx) { owner.AfterChildrenEmptyStat(node, ctx);}
            protected override void EnterNode(JSEmptyStat node, TContext ctx) { owner.EnterNodeEmptyStat(node, ctx);}
            protected override void ExitNode(JSEmptyStat node, TContext ctx) { owner.ExitNodeEmptyStat(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSExprElementAccess nodes. Element access and member access have separate
        /// adapters and separate provider method sets, so logic shared by both kinds of access has
        /// to be reached from both sets.
        /// </summary>
        private class ExprElementAccessDelegate : AstDelegate<JSExprElementAccess, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ExprElementAccessDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitExprElementAccess only. A JSExprElementAccess node reaches the
            /// member-access methods only if the provider itself calls them.
            /// </summary>
            protected override void Visit(JSExprElementAccess node, TContext ctx) { owner.VisitExprElementAccess(node, ctx); }
            protected override void BeforeChildren(JSExprElementAccess node, TContext ctx) { owner.BeforeChildrenExprElementAccess(node, ctx);}
            protected override void AfterChildren(JSExprElementAccess node, TContext ctx) { owner.AfterChildrenExprElementAccess(node, ctx);}
            protected override void EnterNode(JSExprElementAccess node, TContext ctx) { owner.EnterNodeExprElementAccess(node, ctx);}
            protected override void ExitNode(JSExprElementAccess node, TContext ctx) { owner.ExitNodeExprElementAccess(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSExpressionStat nodes. It is separate from the element and member access
        /// adapters around it, so statement-level and expression-level handling stay in different
        /// provider methods.
        /// </summary>
        private class ExpressionStatDelegate : AstDelegate<JSExpressionStat, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ExpressionStatDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// The ExpressionStat suffix is kept exactly, so VisitExpressionStat is the method that
            /// must exist on the provider.
            /// </summary>
            protected override void Visit(JSExpressionStat node, TContext ctx) { owner.VisitExpressionStat(node, ctx); }
            protected override void BeforeChildren(JSExpressionStat node, TContext ctx) { owner.BeforeChildrenExpressionStat(node, ctx);}
            protected override void AfterChildren(JSExpressionStat node, TContext ctx) { owner.AfterChildrenExpressionStat(node, ctx);}
            protected override void EnterNode(JSExpressionStat node, TContext ctx) { owner.EnterNodeExpressionStat(node, ctx);}
            protected override void ExitNode(JSExpressionStat node, TContext ctx) { owner.ExitNodeExpressionStat(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSExprMemberAccess nodes, routed to the ExprMemberAccess methods, which are
        /// distinct from the ExprElementAccess ones above.
        /// </summary>
        private class ExprMemberAccessDelegate : AstDelegate<JSExprMemberAccess, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ExprMemberAccessDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSExprMemberAccess node, TContext ctx) { owner.VisitExprMemberAccess(node, ctx); }
            protected override void BeforeChildren(JSExprMemberAccess node, TContext ctx) { owner.BeforeChildrenExprMemberAccess(node, ctx);}
            protected override void AfterChildren(JSExprMemberAccess node, TContext ctx) { owner.AfterChildrenExprMemberAccess(node, ctx);}
            protected override void EnterNode(JSExprMemberAccess node, TContext ctx) { owner.EnterNodeExprMemberAccess(node, ctx);}
            protected override void ExitNode(JSExprMemberAccess node, TContext ctx) { owner.ExitNodeExprMemberAccess(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSExtends nodes. It forwards to the Extends method set with the same
        /// five-hook mapping.
        /// </summary>
        private class ExtendsDelegate : AstDelegate<JSExtends, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ExtendsDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSExtends node, TContext ctx) { owner.VisitExtends(node, ctx); }
            protected override void BeforeChildren(JSExtends node, TContext ctx) { owner.BeforeChildrenExtends(node, ctx);}
            protected override void AfterChildren(JSExtends node, TContext ctx) { owner.AfterChildrenExtends(node, ctx);}
            protected override void EnterNode(JSExtends node, TContext ctx) { owner.EnterNodeExtends(node, ctx);}
            protected override void ExitNode(JSExtends node, TContext ctx) { owner.ExitNodeExtends(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSField nodes. The owner and request handling is identical to every other
        /// adapter here, so changing how adapters get their owner means changing each class in
        /// turn.
        /// </summary>
        private class FieldDelegate : AstDelegate<JSField, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public FieldDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Calls VisitField with the typed JSField node and the unchanged context.
            /// </summary>
            protected override void Visit(JSField node, TContext ctx) { owner.VisitField(node, ctx); }
            protected override void BeforeChildren(JSField node, TContext ctx) { owner.BeforeChildrenField(node, ctx);}
            protected override void AfterChildren(JSField node, TContext ctx) { owner.AfterChildrenField(node, ctx);}
            protected override void EnterNode(JSField node, TContext ctx) { owner.EnterNodeField(node, ctx);}
            protected override void ExitNode(JSField node, TContext ctx) { owner.ExitNodeField(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSFor nodes. JSFor, JSForVar, JSForIn, JSForVarIn, JSForOf and JSForVarOf
        /// each have their own adapter. Each adapter calls only the methods with its own suffix, so
        /// VisitFor receives no other loop node through these delegates.
        /// </summary>
        private class ForDelegate : AstDelegate<JSFor, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ForDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Only JSFor nodes reach VisitFor through this adapter. Handling common to all loop
            /// forms has to be reached from each loop's own method set.
            /// </summary>
            protected override void Visit(JSFor node, TContext ctx) { owner.VisitFor(node, ctx); }
            protected override void BeforeChildren(JSFor node, TContext ctx) { owner.BeforeChildrenFor(node, ctx);}
            protected override void AfterChildren(JSFor node, TContext ctx) { owner.AfterChildrenFor(node, ctx);}
            protected override void EnterNode(JSFor node, TContext ctx) { owner.EnterNodeFor(node, ctx);}
            protected override void ExitNode(JSFor node, TContext ctx) { owner.ExitNodeFor(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSForIn nodes, routed to the ForIn methods.
        /// </summary>
        private class ForInDelegate : AstDelegate<JSForIn, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ForInDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSForIn node, TContext ctx) { owner.VisitForIn(node, ctx); }
            protected override void BeforeChildren(JSForIn node, TContext ctx) { owner.BeforeChildrenForIn(node, ctx);}
            protected override void AfterChildren(JSForIn node, TContext ctx) { owner.AfterChildrenForIn(node, ctx);}
            protected override void EnterNode(JSForIn node, TContext ctx) { owner.EnterNodeForIn(node, ctx);}
            protected override void ExitNode(JSForIn node, TContext ctx) { owner.ExitNodeForIn(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSForVarIn nodes. It calls the ForVarIn methods, not the ForIn ones, so
        /// changes to for-in handling may need to be made in both sets.
        /// </summary>
        private class ForVarInDelegate : AstDelegate<JSForVarIn, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ForVarInDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitForVarIn. The matching ForIn methods are never called from here.
            /// </summary>
            protected override void Visit(JSForVarIn node, TContext ctx) { owner.VisitForVarIn(node, ctx); }
            protected override void BeforeChildren(JSForVarIn node, TContext ctx) { owner.BeforeChildrenForVarIn(node, ctx);}
            protected override void AfterChildren(JSForVarIn node, TContext ctx) { owner.AfterChildrenForVarIn(node, ctx);}
            protected override void EnterNode(JSForVarIn node, TContext ctx) { owner.EnterNodeForVarIn(node, ctx);}
            protected override void ExitNode(JSForVarIn node, TContext ctx) { owner.ExitNodeForVarIn(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSForOf nodes, routed to the ForOf methods. It parallels the ForIn adapter
        /// but uses its own method set.
        /// </summary>
        private class ForOfDelegate : AstDelegate<JSForOf, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ForOfDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSForOf node, TContext ctx) { owner.VisitForOf(node, ctx); }
            protected override void BeforeChildren(JSForOf node, TContext ctx) { owner.BeforeChildrenForOf(node, ctx);}
            protected override void AfterChildren(JSForOf node, TContext ctx) { owner.AfterChildrenForOf(node, ctx);}
            protected override void EnterNode(JSForOf node, TContext ctx) { owner.EnterNodeForOf(node, ctx);}
            protected override void ExitNode(JSForOf node, TContext ctx) { owner.ExitNodeForOf(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSForVarOf nodes. It is kept apart from ForOf in the same way ForVarIn is
        /// kept apart from ForIn.
        /// </summary>
        private class ForVarOfDelegate : AstDelegate<JSForVarOf, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ForVarOfDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSForVarOf node, TContext ctx) { owner.VisitForVarOf(node, ctx); }
            protected override void BeforeChildren(JSForVarOf node, TContext ctx) { owner.BeforeChildrenForVarOf(node, ctx);}
            protected override void AfterChildren(JSForVarOf node, TContext ctx) { owner.AfterChildrenForVarOf(node, ctx);}
            protected override void EnterNode(JSForVarOf node, TContext ctx) { owner.EnterNodeForVarOf(node, ctx);}
            protected override void ExitNode(JSForVarOf node, TContext ctx) { owner.ExitNodeForVarOf(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSForVar nodes. It calls the ForVar methods, which are separate from those
        /// used for JSFor.
        /// </summary>
        private class ForVarDelegate : AstDelegate<JSForVar, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ForVarDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Only JSForVar nodes reach VisitForVar through this adapter.
            /// </summary>
            protected override void Visit(JSForVar node, TContext ctx) { owner.VisitForVar(node, ctx); }
            protected override void BeforeChildren(JSForVar node, TContext ctx) { owner.BeforeChildrenForVar(node, ctx);}
            protected override void AfterChildren(JSForVar node, TContext ctx) { owner.AfterChildrenForVar(node, ctx);}
            protected override void EnterNode(JSForVar node, TContext ctx) { owner.EnterNodeForVar(node, ctx);}
            protected override void ExitNode(JSForVar node, TContext ctx) { owner.ExitNodeForVar(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSFunction nodes. Function and FunctionExpr have separate adapters, so
        /// provider code for function bodies must be reached from both the Function and the
        /// FunctionExpr methods.
        /// </summary>
        private class FunctionDelegate : AstDelegate<JSFunction, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public FunctionDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitFunction. A JSFunctionExpr node does not come through here.
            /// </summary>
            protected override void Visit(JSFunction node, TContext ctx) { owner.VisitFunction(node, ctx); }
            protected override void BeforeChildren(JSFunction node, TContext ctx) { owner.BeforeChildrenFunction(node, ctx);}
            protected override void AfterChildren(JSFunction node, TContext ctx) { owner.AfterChildrenFunction(node, ctx);}
            protected override void EnterNode(JSFunction node, TContext ctx) { owner.EnterNodeFunction(node, ctx);}
            protected override void ExitNode(JSFunction node, TContext ctx) { owner.ExitNodeFunction(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSFunctionExpr nodes, routed to the FunctionExpr methods.
        /// </summary>
        private class FunctionExprDelegate : AstDelegate<JSFunctionExpr, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public FunctionExprDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSFunctionExpr node, TContext ctx) { owner.VisitFunctionExpr(node, ctx); }
            protected override void BeforeChildren(JSFunctionExpr node, TContext ctx) { owner.BeforeChildrenFunctionExpr(node, ctx);}
            protected override void AfterChildren(JSFunctionExpr node, TContext ctx) { owner.AfterChildrenFunctionExpr(node, ctx);}
            protected override void EnterNode(JSFunctionExpr node, TContext ctx) { owner.EnterNodeFunctionExpr(node, ctx);}
            protected override void ExitNode(JSFunctionExpr node, TContext ctx) { owner.ExitNodeFunctionExpr(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSGetterPropertyAssignment nodes. Getter entries and name/value entries have
        /// separate adapters and provider method sets.
        /// </summary>
        private class GetterPropertyAssignmentDelegate : AstDelegate<JSGetterPropertyAssignment, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public GetterPropertyAssignmentDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitGetterPropertyAssignment with the node already typed, so the
            /// provider can read getter-specific members without casting.
            /// </summary>
            protected override void Visit(JSGetterPropertyAssignment node, TContext ctx) { owner.VisitGetterPropertyAssignment(node, ctx); }
            protected override void BeforeChildren(JSGetterPropertyAssignment node, TContext ctx) { owner.BeforeChildrenGetterPropertyAssignment(node, ctx);}
            protected override void AfterChildren(JSGetterPropertyAssignment node, TContext ctx) { owner.AfterChildrenGetterPropertyAssignment(node, ctx);}
            protected override void EnterNode(JSGetterPropertyAssignment node, TContext ctx) { owner.EnterNodeGetterPropertyAssignment(node, ctx);}
            protected override void ExitNode(JSGetterPropertyAssignment node, TContext ctx) { owner.ExitNodeGetterPropertyAssignment(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSIdent nodes. It forwards all five hooks to the Ident methods.
        /// </summary>
        private class IdentDelegate : AstDelegate<JSIdent, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public IdentDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Only forwards. What an identifier node does during a visit is decided entirely by
            /// VisitIdent.
            /// </summary>
            protected override void Visit(JSIdent node, TContext ctx) { owner.VisitIdent(node, ctx); }
            protected override void BeforeChildren(JSIdent node, TContext ctx) { owner.BeforeChildrenIdent(node, ctx);}
            protected override void AfterChildren(JSIdent node, TContext ctx) { owner.AfterChildrenIdent(node, ctx);}
            protected override void EnterNode(JSIdent node, TContext ctx) { owner.EnterNodeIdent(node, ctx);}
            protected override void ExitNode(JSIdent node, TContext ctx) { owner.ExitNodeIdent(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSIf nodes. JSElse has its own adapter below, so an else branch reaches the
        /// Else methods rather than the If methods through these delegates.
        /// </summary>
        private class IfDelegate : AstDelegate<JSIf, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public IfDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitIf. Any handling of an else branch from here has to be done by the
            /// provider itself.
            /// </summary>
            protected override void Visit(JSIf node, TContext ctx) { owner.VisitIf(node, ctx); }
            protected override void BeforeChildren(JSIf node, TContext ctx) { owner.BeforeChildrenIf(node, ctx);}
            protected override void AfterChildren(JSIf node, TContext ctx) { owner.AfterChildrenIf(node, ctx);}
            protected override void EnterNode(JSIf node, TContext ctx) { owner.EnterNodeIf(node, ctx);}
            protected override void ExitNode(JSIf node, TContext ctx) { owner.ExitNodeIf(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSElse nodes, routed to the Else method set.
        /// </summary>
        private class ElseDelegate : AstDelegate<JSElse, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ElseDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSElse node, TContext ctx) { owner.VisitElse(node, ctx); }
            protected override void BeforeChildren(JSElse node, TContext ctx) { owner.BeforeChildrenElse(node, ctx);}
            protected override void AfterChildren(JSElse node, TContext ctx) { owner.AfterChildrenElse(node, ctx);}
            protected override void EnterNode(JSElse node, TContext ctx) { owner.EnterNodeElse(node, ctx);}
            protected override void ExitNode(JSElse node, TContext ctx) { owner.ExitNodeElse(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSKeyword nodes. It forwards to the Keyword methods.
        /// </summary>
        private class KeywordDelegate : AstDelegate<JSKeyword, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public KeywordDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSKeyword node, TContext ctx) { owner.VisitKeyword(node, ctx); }
            protected override void BeforeChildren(JSKeyword node, TContext ctx) { owner.BeforeChildrenKeyword(node, ctx);}
            protected override void AfterChildren(JSKeyword node, TContext ctx) { owner.AfterChildrenKeyword(node, ctx);}
            protected override void EnterNode(JSKeyword node, TContext ctx) { owner.EnterNodeKeyword(node, ctx);}
            protected override void ExitNode(JSKeyword node, TContext ctx) { owner.ExitNodeKeyword(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSLabeledStat nodes. It forwards to the LabeledStat methods with the same
        /// hook-to-method mapping.
        /// </summary>
        private class LabeledStatDelegate : AstDelegate<JSLabeledStat, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public LabeledStatDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSLabeledStat node, TContext ctx) { owner.VisitLabeledStat(node, ctx); }
            protected override void BeforeChildren(JSLabeledStat node, TContext ctx) { owner.BeforeChildrenLabeledStat(node, ctx);}
            protected override void AfterChildren(JSLabeledStat node, TContext ctx) { owner.AfterChildrenLabeledStat(node, ctx);}
            protected override void EnterNode(JSLabeledStat node, TContext ctx) { owner.EnterNodeLabeledStat(node, ctx);}
            protected override void ExitNode(JSLabeledStat node, TContext ctx) { owner.ExitNodeLabeledStat(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSMethod nodes. Its Method suffix gives provider names such as VisitMethod
        /// and EnterNodeMethod.
        /// </summary>
        private class MethodDelegate : AstDelegate<JSMethod, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public MethodDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitMethod. This path is separate from the Function and FunctionExpr
            /// adapters.
            /// </summary>
            protected override void Visit(JSMethod node, TContext ctx) { owner.VisitMethod(node, ctx); }
            protected override void BeforeChildren(JSMethod node, TContext ctx) { owner.BeforeChildrenMethod(node, ctx);}
            protected override void AfterChildren(JSMethod node, TContext ctx) { owner.AfterChildrenMethod(node, ctx);}
            protected override void EnterNode(JSMethod node, TContext ctx) { owner.EnterNodeMethod(node, ctx);}
            protected override void ExitNode(JSMethod node, TContext ctx) { owner.ExitNodeMethod(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSNameValuePropertyAssignment nodes. It is the name/value counterpart of the
        /// getter adapter, with its own provider methods.
        /// </summary>
        private class NameValuePropertyAssignmentDelegate : AstDelegate<JSNameValuePropertyAssignment, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public NameValuePropertyAssignmentDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitNameValuePropertyAssignment. Getter entries never reach this method
            /// through these delegates.
            /// </summary>
            protected override void Visit(JSNameValuePropertyAssignment node, TContext ctx) { owner.VisitNameValuePropertyAssignment(node, ctx); }
            protected override void BeforeChildren(JSNameValuePropertyAssignment node, TContext ctx) { owner.BeforeChildrenNameValuePropertyAssignment(node, ctx);}
            protected override void AfterChildren(JSNameValuePropertyAssignment node, TContext ctx) { owner.AfterChildrenNameValuePropertyAssignment(node, ctx);}
            protected override void EnterNode(JSNameValuePropertyAssignment node, TContext ctx) { owner.EnterNodeNameValuePropertyAssignment(node, ctx);}
            protected override void ExitNode(JSNameValuePropertyAssignment node, TContext ctx) { owner.ExitNodeNameValuePropertyAssignment(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSNested nodes. It forwards to the Nested methods.
        /// </summary>
        private class NestedDelegate : AstDelegate<JSNested, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public NestedDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSNested node, TContext ctx) { owner.VisitNested(node, ctx); }
            protected override void BeforeChildren(JSNested node, TContext ctx) { owner.BeforeChildrenNested(node, ctx);}
            protected override void AfterChildren(JSNested node, TContext ctx) { owner.AfterChildrenNested(node, ctx);}
            protected override void EnterNode(JSNested node, TContext ctx) { owner.EnterNodeNested(node, ctx);}
            protected override void ExitNode(JSNested node, TContext ctx) { owner.ExitNodeNested(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSNewObject nodes. It forwards to the NewObject methods.
        /// </summary>
        private class NewObjectDelegate : AstDelegate<JSNewObject, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public NewObjectDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Only forwards. Any handling of the constructed expression belongs in VisitNewObject.
            /// </summary>
            protected override void Visit(JSNewObject node, TContext ctx) { owner.VisitNewObject(node, ctx); }
            protected override void BeforeChildren(JSNewObject node, TContext ctx) { owner.BeforeChildrenNewObject(node, ctx);}
            protected override void AfterChildren(JSNewObject node, TContext ctx) { owner.AfterChildrenNewObject(node, ctx);}
            protected override void EnterNode(JSNewObject node, TContext ctx) { owner.EnterNodeNewObject(node, ctx);}
            protected override void ExitNode(JSNewObject node, TContext ctx) { owner.ExitNodeNewObject(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSObjectLiteral nodes. It is separate from the adapters for the property
        /// assignment entries, which have their own method sets.
        /// </summary>
        private class ObjectLiteralDelegate : AstDelegate<JSObjectLiteral, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ObjectLiteralDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitObjectLiteral. The entries of the literal reach their own methods
            /// through their own adapters.
            /// </summary>
            protected override void Visit(JSObjectLiteral node, TContext ctx) { owner.VisitObjectLiteral(node, ctx); }
            protected override void BeforeChildren(JSObjectLiteral node, TContext ctx) { owner.BeforeChildrenObjectLiteral(node, ctx);}
            protected override void AfterChildren(JSObjectLiteral node, TContext ctx) { owner.AfterChildrenObjectLiteral(node, ctx);}
            protected override void EnterNode(JSObjectLiteral node, TContext ctx) { owner.EnterNodeObjectLiteral(node, ctx);}
            protected override void ExitNode(JSObjectLiteral node, TContext ctx) { owner.ExitNodeObjectLiteral(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSOperator nodes. It forwards to the Operator methods.
        /// </summary>
        private class OperatorDelegate : AstDelegate<JSOperator, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public OperatorDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            protected override void Visit(JSOperator node, TContext ctx) { owner.VisitOperator(node, ctx); }
            protected override void BeforeChildren(JSOperator node, TContext ctx) { owner.BeforeChildrenOperator(node, ctx);}
            protected override void AfterChildren(JSOperator node, TContext ctx) { owner.AfterChildrenOperator(node, ctx);}
            protected override void EnterNode(JSOperator node, TContext ctx) { owner.EnterNodeOperator(node, ctx);}
            protected override void ExitNode(JSOperator node, TContext ctx) { owner.ExitNodeOperator(node, ctx); }
        }
        /// <summary>
        /// Adapter for JSParam nodes. JSParamList has its own adapter below, so a single parameter
        /// and a parameter list are handled by different provider methods.
        /// </summary>
        private class ParamDelegate : AstDelegate<JSParam, TContext> {
            private readonly JSDelegateProvider<TContext> owner;
            public ParamDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitParam with the typed JSParam node and the unchanged context.
            /// </summary>
            protected override void Visit(JSParam node, TContext ctx) { owner.VisitParam(node, ctx); }
            protected override void BeforeChildren(JSParam node, TContext ctx) { owner.BeforeChildrenParam(node, ctx);}
            protected override void AfterChildren(JSParam node, TContext ctx) { owner.AfterChildrenParam(node, ctx);}
            protected override void EnterNode(JSParam node, TContext ctx) { owner.EnterNodeParam(node, ctx);}
            protected override void ExitNode(JSParam node, TContext ctx) { owner.ExitNodeParam(node, ctx); }
        }
        private partial class ParamListDelegate : AstDelegate<JSParamList, TContext> {
            /// <summary>
            /// ParamListDelegate is declared partial, so C# merges all declarations of it into one
            /// class. This declaration holds the readonly owner reference under the same rule as
            /// the other adapters.
            /// </summary>
            private readonly JSDelegateProvider<TContext> owner;
            /// <summary>
            /// Passes the request to the base constructor and stores the owner, the same setup
            /// every other adapter here uses.
            /// </summary>
            public ParamListDelegate(JSDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request){
                this.owner = owner;
            }
        }
    }
}
