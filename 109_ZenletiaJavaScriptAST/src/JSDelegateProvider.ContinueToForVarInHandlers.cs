/*
 * Supplies per-node-kind traversal hooks for a range of JavaScript AST node kinds, from continue
 * statements through identifiers, on a generic provider whose context type TContext is chosen by
 * the subclass. Every hook carries a DelegateRequest attribute holding a zero, a number shared by
 * all hooks of one node kind, and one VisitorRequest phase: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. By default each hook passes the same node and context, unchanged, to the
 * handler of the same phase for a broader category such as statements, expressions, compounds or
 * for-loops. A subclass can override one hook to change one node kind, or override a category
 * handler to change every kind that still forwards to it.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Zenletia.JavaScript.AST
{
    public abstract partial class JSDelegateProvider<TContext>
    {
        #region JSContinue

        /// <summary>
        /// For JSContinue, only the four phases other than Visit are declared here. Each one hands
        /// the node to the statement handler of the same phase, so a statement-wide override in a
        /// subclass also covers continue statements unless one of these hooks is overridden as
        /// well.
        /// </summary>
        [DelegateRequest(0, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContinue(JSContinue node, TContext ctx) =>
            BeforeChildrenStat(node, ctx);

        /// <summary>
        /// Overriding this hook without calling base keeps AfterChildrenStat from ever seeing
        /// JSContinue nodes, while every other statement kind that still forwards keeps reaching
        /// it.
        /// </summary>
        [DelegateRequest(0, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContinue(JSContinue node, TContext ctx) =>
            AfterChildrenStat(node, ctx);

        /// <summary>
        /// The ctx argument is passed through untouched, so any state a subclass keeps in its
        /// TContext is what EnterNodeStat reads for continue statements too.
        /// </summary>
        [DelegateRequest(0, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContinue(JSContinue node, TContext ctx) =>
            EnterNodeStat(node, ctx);

        /// <summary>
        /// This is the exit counterpart of EnterNodeContinue and forwards to the statement category
        /// in the same way; a subclass that pairs work across enter and exit should override both
        /// or neither.
        /// </summary>
        [DelegateRequest(0, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContinue(JSContinue node, TContext ctx) =>
            ExitNodeStat(node, ctx);


        #endregion

        #region JSDebuggerStat

        /// <summary>
        /// All five hooks tagged 37 belong to JSDebuggerStat, and every region here keeps its five
        /// attributes on one shared number. A new or copied region should do the same, with a
        /// number that differs from the others.
        /// </summary>
        [DelegateRequest(0, 37, VisitorRequest.Visit)]
        protected virtual void VisitDebuggerStat(JSDebuggerStat node, TContext ctx) =>
            VisitStat(node, ctx);

        /// <summary>
        /// Like every hook in this region, this one forwards to the statement category, so a
        /// debugger statement is treated as an ordinary statement unless this hook is overridden.
        /// </summary>
        [DelegateRequest(0, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDebuggerStat(JSDebuggerStat node, TContext ctx) =>
            BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDebuggerStat(JSDebuggerStat node, TContext ctx) =>
            AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDebuggerStat(JSDebuggerStat node, TContext ctx) =>
            EnterNodeStat(node, ctx);

        [DelegateRequest(0, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDebuggerStat(JSDebuggerStat node, TContext ctx) =>
            ExitNodeStat(node, ctx);


        #endregion

        #region JSDeleteExpr

        /// <summary>
        /// JSDeleteExpr forwards to the expression handlers, not the statement ones. Logic placed
        /// in VisitStat therefore does not run for delete expressions, but logic in VisitExpr does.
        /// </summary>
        [DelegateRequest(0, 38, VisitorRequest.Visit)]
        protected virtual void VisitDeleteExpr(JSDeleteExpr node, TContext ctx) =>
            VisitExpr(node, ctx);

        [DelegateRequest(0, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeleteExpr(JSDeleteExpr node, TContext ctx) =>
            BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeleteExpr(JSDeleteExpr node, TContext ctx) =>
            AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeleteExpr(JSDeleteExpr node, TContext ctx) =>
            EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeleteExpr(JSDeleteExpr node, TContext ctx) =>
            ExitNodeExpr(node, ctx);


        #endregion

        #region JSDo

        /// <summary>
        /// A do loop is routed to the plain statement handlers, not to the BaseFor handlers used by
        /// the for-loop kinds further down. An override of VisitBaseFor therefore does not affect
        /// JSDo.
        /// </summary>
        [DelegateRequest(0, 39, VisitorRequest.Visit)]
        protected virtual void VisitDo(JSDo node, TContext ctx) =>
            VisitStat(node, ctx);

        [DelegateRequest(0, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDo(JSDo node, TContext ctx) =>
            BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDo(JSDo node, TContext ctx) =>
            AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDo(JSDo node, TContext ctx) =>
            EnterNodeStat(node, ctx);

        /// <summary>
        /// The exit phase of a do loop reaches ExitNodeStat, the same handler used by the other
        /// statement kinds in this file.
        /// </summary>
        [DelegateRequest(0, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDo(JSDo node, TContext ctx) =>
            ExitNodeStat(node, ctx);


        #endregion

        #region JSEmptyStat

        /// <summary>
        /// An empty statement goes through all five statement-phase handlers like any other
        /// statement. An override here is the only way, within this class, to give it behaviour
        /// that differs from the rest.
        /// </summary>
        [DelegateRequest(0, 40, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat(JSEmptyStat node, TContext ctx) =>
            VisitStat(node, ctx);

        [DelegateRequest(0, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat(JSEmptyStat node, TContext ctx) =>
            BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat(JSEmptyStat node, TContext ctx) =>
            AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat(JSEmptyStat node, TContext ctx) =>
            EnterNodeStat(node, ctx);

        [DelegateRequest(0, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat(JSEmptyStat node, TContext ctx) =>
            ExitNodeStat(node, ctx);


        #endregion

        #region JSExprElementAccess

        /// <summary>
        /// Element access and member access (tagged 43) both forward to the same expression
        /// handlers. A subclass that must tell the two apart has to override their individual
        /// hooks, because the Expr handlers receive both kinds.
        /// </summary>
        [DelegateRequest(0, 41, VisitorRequest.Visit)]
        protected virtual void VisitExprElementAccess(JSExprElementAccess node, TContext ctx) =>
            VisitExpr(node, ctx);

        [DelegateRequest(0, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprElementAccess(JSExprElementAccess node, TContext ctx) =>
            BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprElementAccess(JSExprElementAccess node, TContext ctx) =>
            AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprElementAccess(JSExprElementAccess node, TContext ctx) =>
            EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprElementAccess(JSExprElementAccess node, TContext ctx) =>
            ExitNodeExpr(node, ctx);


        #endregion

        #region JSExpressionStat

        /// <summary>
        /// JSExpressionStat is routed as a statement. The expression category handlers are not
        /// called for this node itself, only the Stat ones.
        /// </summary>
        [DelegateRequest(0, 42, VisitorRequest.Visit)]
        protected virtual void VisitExpressionStat(JSExpressionStat node, TContext ctx) =>
            VisitStat(node, ctx);

        [DelegateRequest(0, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpressionStat(JSExpressionStat node, TContext ctx) =>
            BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpressionStat(JSExpressionStat node, TContext ctx) =>
            AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpressionStat(JSExpressionStat node, TContext ctx) =>
            EnterNodeStat(node, ctx);

        [DelegateRequest(0, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpressionStat(JSExpressionStat node, TContext ctx) =>
            ExitNodeStat(node, ctx);


        #endregion

        #region JSExprMemberAccess

        /// <summary>
        /// This forwards to VisitExpr exactly as VisitExprElementAccess does, so the two kinds
        /// behave the same by default.
        /// </summary>
        [DelegateRequest(0, 43, VisitorRequest.Visit)]
        protected virtual void VisitExprMemberAccess(JSExprMemberAccess node, TContext ctx) =>
            VisitExpr(node, ctx);

        [DelegateRequest(0, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprMemberAccess(JSExprMemberAccess node, TContext ctx) =>
            BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprMemberAccess(JSExprMemberAccess node, TContext ctx) =>
            AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprMemberAccess(JSExprMemberAccess node, TContext ctx) =>
            EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprMemberAccess(JSExprMemberAccess node, TContext ctx) =>
            ExitNodeExpr(node, ctx);


        #endregion

        #region JSExtends

        /// <summary>
        /// JSExtends and JSFunction (tagged 52) are the two kinds in this file that forward to the
        /// Compound handlers. An override of a Compound handler changes both at once.
        /// </summary>
        [DelegateRequest(0, 44, VisitorRequest.Visit)]
        protected virtual void VisitExtends(JSExtends node, TContext ctx) =>
            VisitCompound(node, ctx);

        [DelegateRequest(0, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtends(JSExtends node, TContext ctx) =>
            BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtends(JSExtends node, TContext ctx) =>
            AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtends(JSExtends node, TContext ctx) =>
            EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtends(JSExtends node, TContext ctx) =>
            ExitNodeCompound(node, ctx);


        #endregion

        #region JSField

        /// <summary>
        /// JSField is the only kind here that forwards to the ClassMember handlers, so this region
        /// is where behaviour specific to fields and different from other class members would go.
        /// </summary>
        [DelegateRequest(0, 45, VisitorRequest.Visit)]
        protected virtual void VisitField(JSField node, TContext ctx) =>
            VisitClassMember(node, ctx);

        [DelegateRequest(0, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenField(JSField node, TContext ctx) =>
            BeforeChildrenClassMember(node, ctx);

        [DelegateRequest(0, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenField(JSField node, TContext ctx) =>
            AfterChildrenClassMember(node, ctx);

        [DelegateRequest(0, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeField(JSField node, TContext ctx) =>
            EnterNodeClassMember(node, ctx);

        [DelegateRequest(0, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeField(JSField node, TContext ctx) =>
            ExitNodeClassMember(node, ctx);


        #endregion

        #region JSFor

        /// <summary>
        /// Six kinds forward to the BaseFor handlers: JSFor, JSForIn, JSForVarIn, JSForOf,
        /// JSForVarOf and JSForVar, tagged 46 through 51. For example, a subclass that overrides
        /// only EnterNodeBaseFor changes the enter phase of all six at once, unless one of them
        /// overrides its own EnterNode hook.
        /// </summary>
        [DelegateRequest(0, 46, VisitorRequest.Visit)]
        protected virtual void VisitFor(JSFor node, TContext ctx) =>
            VisitBaseFor(node, ctx);

        [DelegateRequest(0, 46, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFor(JSFor node, TContext ctx) =>
            BeforeChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 46, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFor(JSFor node, TContext ctx) =>
            AfterChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFor(JSFor node, TContext ctx) =>
            EnterNodeBaseFor(node, ctx);

        [DelegateRequest(0, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFor(JSFor node, TContext ctx) =>
            ExitNodeBaseFor(node, ctx);


        #endregion

        #region JSForIn

        /// <summary>
        /// The for-in form shares the BaseFor handlers with the other loop kinds and is told apart
        /// from them only by this set of hooks tagged 47.
        /// </summary>
        [DelegateRequest(0, 47, VisitorRequest.Visit)]
        protected virtual void VisitForIn(JSForIn node, TContext ctx) =>
            VisitBaseFor(node, ctx);

        [DelegateRequest(0, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForIn(JSForIn node, TContext ctx) =>
            BeforeChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForIn(JSForIn node, TContext ctx) =>
            AfterChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForIn(JSForIn node, TContext ctx) =>
            EnterNodeBaseFor(node, ctx);

        [DelegateRequest(0, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForIn(JSForIn node, TContext ctx) =>
            ExitNodeBaseFor(node, ctx);


        #endregion

        #region JSForVarIn

        /// <summary>
        /// The variant tagged 48 forwards to the same BaseFor handlers as JSForIn. A subclass that
        /// needs different handling for the two must override here.
        /// </summary>
        [DelegateRequest(0, 48, VisitorRequest.Visit)]
        protected virtual void VisitForVarIn(JSForVarIn node, TContext ctx) =>
            VisitBaseFor(node, ctx);

        [DelegateRequest(0, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForVarIn(JSForVarIn node, TContext ctx) =>
            BeforeChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForVarIn(JSForVarIn node, TContext ctx) =>
            AfterChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForVarIn(JSForVarIn node, TContext ctx) =>
            EnterNodeBaseFor(node, ctx);

        [DelegateRequest(0, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForVarIn(JSForVarIn node, TContext ctx) =>
            ExitNodeBaseFor(node, ctx);


        #endregion

        #region JSForOf

        /// <summary>
        /// The for-of hooks are tagged 49 and, like the for-in ones, end in the BaseFor handlers.
        /// </summary>
        [DelegateRequest(0, 49, VisitorRequest.Visit)]
        protected virtual void VisitForOf(JSForOf node, TContext ctx) =>
            VisitBaseFor(node, ctx);

        [DelegateRequest(0, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForOf(JSForOf node, TContext ctx) =>
            BeforeChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForOf(JSForOf node, TContext ctx) =>
            AfterChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForOf(JSForOf node, TContext ctx) =>
            EnterNodeBaseFor(node, ctx);

        [DelegateRequest(0, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForOf(JSForOf node, TContext ctx) =>
            ExitNodeBaseFor(node, ctx);


        #endregion

        #region JSForVarOf

        /// <summary>
        /// Tagged 50, this variant pairs with JSForOf in the same way that JSForVarIn pairs with
        /// JSForIn, and it forwards identically.
        /// </summary>
        [DelegateRequest(0, 50, VisitorRequest.Visit)]
        protected virtual void VisitForVarOf(JSForVarOf node, TContext ctx) =>
            VisitBaseFor(node, ctx);

        [DelegateRequest(0, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForVarOf(JSForVarOf node, TContext ctx) =>
            BeforeChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForVarOf(JSForVarOf node, TContext ctx) =>
            AfterChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForVarOf(JSForVarOf node, TContext ctx) =>
            EnterNodeBaseFor(node, ctx);

        [DelegateRequest(0, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForVarOf(JSForVarOf node, TContext ctx) =>
            ExitNodeBaseFor(node, ctx);


        #endregion

        #region JSForVar

        /// <summary>
        /// JSForVar is the last of the six kinds that route through BaseFor. Overriding its hooks
        /// does not affect JSFor, which keeps forwarding on its own.
        /// </summary>
        [DelegateRequest(0, 51, VisitorRequest.Visit)]
        protected virtual void VisitForVar(JSForVar node, TContext ctx) =>
            VisitBaseFor(node, ctx);

        [DelegateRequest(0, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForVar(JSForVar node, TContext ctx) =>
            BeforeChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForVar(JSForVar node, TContext ctx) =>
            AfterChildrenBaseFor(node, ctx);

        [DelegateRequest(0, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForVar(JSForVar node, TContext ctx) =>
            EnterNodeBaseFor(node, ctx);

        [DelegateRequest(0, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForVar(JSForVar node, TContext ctx) =>
            ExitNodeBaseFor(node, ctx);


        #endregion

        #region JSFunction

        /// <summary>
        /// A function declaration reaches the Compound handlers, while JSFunctionExpr below reaches
        /// the Expr handlers. Logic meant for every function must therefore sit in both categories
        /// or in both kinds' own hooks.
        /// </summary>
        [DelegateRequest(0, 52, VisitorRequest.Visit)]
        protected virtual void VisitFunction(JSFunction node, TContext ctx) =>
            VisitCompound(node, ctx);

        [DelegateRequest(0, 52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunction(JSFunction node, TContext ctx) =>
            BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunction(JSFunction node, TContext ctx) =>
            AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunction(JSFunction node, TContext ctx) =>
            EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunction(JSFunction node, TContext ctx) =>
            ExitNodeCompound(node, ctx);


        #endregion

        #region JSFunctionExpr

        /// <summary>
        /// Function expressions are handled as expressions, so an override of VisitCompound made
        /// for functions does not run here.
        /// </summary>
        [DelegateRequest(0, 53, VisitorRequest.Visit)]
        protected virtual void VisitFunctionExpr(JSFunctionExpr node, TContext ctx) =>
            VisitExpr(node, ctx);

        [DelegateRequest(0, 53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunctionExpr(JSFunctionExpr node, TContext ctx) =>
            BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunctionExpr(JSFunctionExpr node, TContext ctx) =>
            AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunctionExpr(JSFunctionExpr node, TContext ctx) =>
            EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunctionExpr(JSFunctionExpr node, TContext ctx) =>
            ExitNodeExpr(node, ctx);


        #endregion

        #region JSGetterPropertyAssignment

        /// <summary>
        /// The getter form forwards to the PropertyAssignment handlers. An override of one of those
        /// changes getter assignments as well, unless the hook for that phase is overridden here.
        /// </summary>
        [DelegateRequest(0, 54, VisitorRequest.Visit)]
        protected virtual void VisitGetterPropertyAssignment(JSGetterPropertyAssignment node, TContext ctx) =>
            VisitPropertyAssignment(node, ctx);

        [DelegateRequest(0, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGetterPropertyAssignment(JSGetterPropertyAssignment node, TContext ctx) =>
            BeforeChildrenPropertyAssignment(node, ctx);

        [DelegateRequest(0, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGetterPropertyAssignment(JSGetterPropertyAssignment node, TContext ctx) =>
            AfterChildrenPropertyAssignment(node, ctx);

        [DelegateRequest(0, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGetterPropertyAssignment(JSGetterPropertyAssignment node, TContext ctx) =>
            EnterNodePropertyAssignment(node, ctx);

        [DelegateRequest(0, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGetterPropertyAssignment(JSGetterPropertyAssignment node, TContext ctx) =>
            ExitNodePropertyAssignment(node, ctx);


        #endregion

        #region JSIdent

        /// <summary>
        /// JSIdent is tagged 103 rather than continuing the run that ends at 54, and it forwards to
        /// the Atom handlers. It is the only kind in this file that reaches that category.
        /// </summary>
        [DelegateRequest(0, 103, VisitorRequest.Visit)]
        protected virtual void VisitIdent(JSIdent node, TContext ctx) =>
            VisitAtom(node, ctx);

        [DelegateRequest(0, 103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(JSIdent node, TContext ctx) =>
            BeforeChildrenAtom(node, ctx);

        [DelegateRequest(0, 103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(JSIdent node, TContext ctx) =>
            AfterChildrenAtom(node, ctx);

        [DelegateRequest(0, 103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(JSIdent node, TContext ctx) =>
            EnterNodeAtom(node, ctx);

        /// <summary>
        /// As with every hook in this file, nothing is returned. Any effect of the exit phase for
        /// identifiers lives in ExitNodeAtom, or in the subclass state reached through ctx.
        /// </summary>
        [DelegateRequest(0, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(JSIdent node, TContext ctx) =>
            ExitNodeAtom(node, ctx);


        #endregion
    }
}
