/*
 * Declares five virtual hooks (Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode) for
 * each of nineteen Python AST node types. Each hook passes its node and context unchanged to the
 * same-phase hook of a broader node kind: group, atom element, operator, punctuator, atom,
 * literal, compound or double-star key-value pair. A subclass can override one hook to treat one
 * node type specially, while every other type keeps falling through to the shared handler. The
 * forwarding never changes the phase, so the broader handler sees phases in whatever order the
 * visitor raises them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;

namespace Miberia.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region PyGroupYieldExpr
        #region PyGroupYieldExpr.Visit
        /// <summary>
        /// Every DelegateRequest attribute in this file has 0 as its first argument. The second
        /// argument is shared by all five hooks of one node type and differs between node types;
        /// here it is 55. If that value changes on one hook, the other four must change with it to
        /// keep that pattern.
        /// </summary>
        [DelegateRequest(0, 55, VisitorRequest.Visit)]
        protected virtual void VisitGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            // A group yield expression is handled as a plain group in every phase. An override of
            // VisitGroup therefore also reaches these nodes, unless this hook is overridden
            // without calling it.
            VisitGroup(node, ctx);
        }
        #endregion 
        #region PyGroupYieldExpr.BeforeChildren   
        /// <summary>
        /// BeforeChildren and AfterChildren come as a pair. An override that replaces one and drops
        /// the forward should usually treat the other the same way, or the group handler sees only
        /// half of the pair.
        /// </summary>
        [DelegateRequest(0, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            BeforeChildrenGroup(node, ctx);
        }
        #endregion
        #region PyGroupYieldExpr.AfterChildren
        [DelegateRequest(0, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            // Forwarding the same ctx instance lets the group handler keep state in it across
            // phases. Anything it stores during BeforeChildrenGroup is still there when this hook
            // runs, because nothing here replaces or copies the context.
            AfterChildrenGroup(node, ctx);
        }
        #endregion 
        #region PyGroupYieldExpr.EnterNode
        /// <summary>
        /// EnterNode and ExitNode wrap the node in the same way as the children hooks, one before
        /// and one after. Keep both hooks forwarding, or both overridden, so any counters or stacks
        /// the group handler holds in the context stay balanced.
        /// </summary>
        [DelegateRequest(0, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            EnterNodeGroup(node, ctx);
        }
        #endregion
        #region PyGroupYieldExpr.ExitNode
        [DelegateRequest(0, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            ExitNodeGroup(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyAtomEllipsis
        #region PyAtomEllipsis.Visit
        /// <summary>
        /// This ellipsis atom is routed to the atom-element handlers under value 56. The
        /// dot-or-ellipsis punctuator further down goes to the punctuator handlers instead. A
        /// change meant for both ellipsis forms must therefore be made in two places.
        /// </summary>
        [DelegateRequest(0, 56, VisitorRequest.Visit)]
        protected virtual void VisitAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            // Overriding VisitAtomElem affects this node and the other atom-element kinds in this
            // file: generator expression, group, literal, name and strings. Overriding only
            // VisitAtomEllipsis affects this node kind alone.
            VisitAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomEllipsis.BeforeChildren   
        [DelegateRequest(0, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            BeforeChildrenAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomEllipsis.AfterChildren
        [DelegateRequest(0, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            AfterChildrenAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomEllipsis.EnterNode
        [DelegateRequest(0, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            EnterNodeAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomEllipsis.ExitNode
        [DelegateRequest(0, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            ExitNodeAtomElem(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyAtomGenExp
        #region PyAtomGenExp.Visit
        /// <summary>
        /// A generator-expression atom uses value 57 and the atom-element handlers, exactly like
        /// the ellipsis atom above. The two differ only in the node type the hook accepts, which is
        /// what lets a subclass tell them apart.
        /// </summary>
        [DelegateRequest(0, 57, VisitorRequest.Visit)]
        protected virtual void VisitAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            VisitAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomGenExp.BeforeChildren   
        [DelegateRequest(0, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            // The node is handed on as-is. Any child-specific work, such as looking at the
            // generator's parts, belongs either in an override here or in the shared atom-element
            // handler.
            BeforeChildrenAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomGenExp.AfterChildren
        [DelegateRequest(0, 57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            AfterChildrenAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomGenExp.EnterNode
        [DelegateRequest(0, 57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            EnterNodeAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomGenExp.ExitNode
        [DelegateRequest(0, 57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            ExitNodeAtomElem(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyAtomGroup
        #region PyAtomGroup.Visit
        /// <summary>
        /// A parenthesised-group atom takes value 58. Its hooks go to the atom-element handlers,
        /// not to the group handlers used by PyGroupYieldExpr, so the two group-like nodes do not
        /// share behaviour unless a subclass links them.
        /// </summary>
        [DelegateRequest(0, 58, VisitorRequest.Visit)]
        protected virtual void VisitAtomGroup(PyAtomGroup node, TContext ctx)
        {
            VisitAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomGroup.BeforeChildren   
        [DelegateRequest(0, 58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomGroup(PyAtomGroup node, TContext ctx)
        {
            BeforeChildrenAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomGroup.AfterChildren
        [DelegateRequest(0, 58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomGroup(PyAtomGroup node, TContext ctx)
        {
            AfterChildrenAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomGroup.EnterNode
        [DelegateRequest(0, 58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomGroup(PyAtomGroup node, TContext ctx)
        {
            // As in every forward in this file, the call's result is not used and no check is made
            // on node or ctx. Whatever the atom-element handler does with a null node decides what
            // happens here.
            EnterNodeAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomGroup.ExitNode
        [DelegateRequest(0, 58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomGroup(PyAtomGroup node, TContext ctx)
        {
            ExitNodeAtomElem(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyAtomLiteral
        #region PyAtomLiteral.Visit
        /// <summary>
        /// PyAtomLiteral, value 59, is routed to the atom-element handlers. With these hooks as
        /// written it never reaches VisitLiteral, so an override of the literal handlers does not
        /// change it.
        /// </summary>
        [DelegateRequest(0, 59, VisitorRequest.Visit)]
        protected virtual void VisitAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            // Example: VisitAtomLiteral calls VisitAtomElem, and the chain ends there. By
            // contrast, VisitLiteralString calls VisitLiteral, which calls VisitAtom.
            VisitAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomLiteral.BeforeChildren   
        [DelegateRequest(0, 59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            BeforeChildrenAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomLiteral.AfterChildren
        [DelegateRequest(0, 59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            AfterChildrenAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomLiteral.EnterNode
        [DelegateRequest(0, 59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            EnterNodeAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomLiteral.ExitNode
        [DelegateRequest(0, 59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            ExitNodeAtomElem(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyAtomName
        #region PyAtomName.Visit
        /// <summary>
        /// A name atom uses value 60 and the same atom-element handlers as its siblings. A subclass
        /// that tracks identifiers can override these five hooks instead of testing node types
        /// inside VisitAtomElem.
        /// </summary>
        [DelegateRequest(0, 60, VisitorRequest.Visit)]
        protected virtual void VisitAtomName(PyAtomName node, TContext ctx)
        {
            VisitAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomName.BeforeChildren   
        [DelegateRequest(0, 60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomName(PyAtomName node, TContext ctx)
        {
            BeforeChildrenAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomName.AfterChildren
        [DelegateRequest(0, 60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomName(PyAtomName node, TContext ctx)
        {
            AfterChildrenAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomName.EnterNode
        [DelegateRequest(0, 60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomName(PyAtomName node, TContext ctx)
        {
            // Entering a name atom is reported to the atom-element handler under the EnterNode
            // phase. The matching ExitNode below reports it under ExitNode, so the pair stays
            // symmetric.
            EnterNodeAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomName.ExitNode
        [DelegateRequest(0, 60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomName(PyAtomName node, TContext ctx)
        {
            ExitNodeAtomElem(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyAtomStrings
        #region PyAtomStrings.Visit
        /// <summary>
        /// A strings atom, value 61, goes to the atom-element handlers. PyLiteralString further
        /// down is separate and goes through the literal chain, so the two string-related nodes
        /// reach different shared handlers.
        /// </summary>
        [DelegateRequest(0, 61, VisitorRequest.Visit)]
        protected virtual void VisitAtomStrings(PyAtomStrings node, TContext ctx)
        {
            VisitAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomStrings.BeforeChildren   
        [DelegateRequest(0, 61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomStrings(PyAtomStrings node, TContext ctx)
        {
            BeforeChildrenAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomStrings.AfterChildren
        [DelegateRequest(0, 61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomStrings(PyAtomStrings node, TContext ctx)
        {
            AfterChildrenAtomElem(node, ctx);
        }
        #endregion 
        #region PyAtomStrings.EnterNode
        [DelegateRequest(0, 61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomStrings(PyAtomStrings node, TContext ctx)
        {
            EnterNodeAtomElem(node, ctx);
        }
        #endregion
        #region PyAtomStrings.ExitNode
        [DelegateRequest(0, 61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomStrings(PyAtomStrings node, TContext ctx)
        {
            ExitNodeAtomElem(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyAssignOperator
        #region PyAssignOperator.Visit
        /// <summary>
        /// Operator node types take their second attribute argument from a named PyConstants member
        /// rather than a number written inline. Both forms fill the same slot, and all five hooks
        /// of the type must use the same member.
        /// </summary>
        [DelegateRequest(0, PyConstants._AssignOperator, VisitorRequest.Visit)]
        protected virtual void VisitAssignOperator(PyAssignOperator node, TContext ctx)
        {
            // Assignment, compare, factor, shift, sum and term operators all send every phase to
            // the matching operator hook. An override of VisitOperator therefore changes all six
            // at once.
            VisitOperator(node, ctx);
        }
        #endregion 
        #region PyAssignOperator.BeforeChildren   
        [DelegateRequest(0, PyConstants._AssignOperator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignOperator(PyAssignOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        #endregion
        #region PyAssignOperator.AfterChildren
        [DelegateRequest(0, PyConstants._AssignOperator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignOperator(PyAssignOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }
        #endregion 
        #region PyAssignOperator.EnterNode
        [DelegateRequest(0, PyConstants._AssignOperator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignOperator(PyAssignOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }
        #endregion
        #region PyAssignOperator.ExitNode
        [DelegateRequest(0, PyConstants._AssignOperator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignOperator(PyAssignOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyCompareOperator
        #region PyCompareOperator.Visit
        /// <summary>
        /// The compare operator follows the same five-hook pattern as the assignment operator,
        /// keyed by PyConstants._CompareOperator. Only the node type in the signature differs.
        /// </summary>
        [DelegateRequest(0, PyConstants._CompareOperator, VisitorRequest.Visit)]
        protected virtual void VisitCompareOperator(PyCompareOperator node, TContext ctx)
        {
            VisitOperator(node, ctx);
        }
        #endregion 
        #region PyCompareOperator.BeforeChildren   
        [DelegateRequest(0, PyConstants._CompareOperator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompareOperator(PyCompareOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        #endregion
        #region PyCompareOperator.AfterChildren
        [DelegateRequest(0, PyConstants._CompareOperator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompareOperator(PyCompareOperator node, TContext ctx)
        {
            // After-children handling for a comparison reaches AfterChildrenOperator unchanged. A
            // subclass that needs the compared operands already processed can hook in here instead
            // of in the shared operator handler.
            AfterChildrenOperator(node, ctx);
        }
        #endregion 
        #region PyCompareOperator.EnterNode
        [DelegateRequest(0, PyConstants._CompareOperator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompareOperator(PyCompareOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }
        #endregion
        #region PyCompareOperator.ExitNode
        [DelegateRequest(0, PyConstants._CompareOperator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompareOperator(PyCompareOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyDotOrEllipsisPunctuator
        #region PyDotOrEllipsisPunctuator.Visit
        /// <summary>
        /// This punctuator is the only node type in this file routed to the punctuator handlers.
        /// Its constant is PyConstants._DotOrEllipsisPunctuator.
        /// </summary>
        [DelegateRequest(0, PyConstants._DotOrEllipsisPunctuator, VisitorRequest.Visit)]
        protected virtual void VisitDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            // Overriding VisitPunctuator affects this node and any other punctuator hooks that
            // forward to it. Overriding this method alone narrows the change to the
            // dot-or-ellipsis punctuator.
            VisitPunctuator(node, ctx);
        }
        #endregion 
        #region PyDotOrEllipsisPunctuator.BeforeChildren   
        [DelegateRequest(0, PyConstants._DotOrEllipsisPunctuator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            BeforeChildrenPunctuator(node, ctx);
        }
        #endregion
        #region PyDotOrEllipsisPunctuator.AfterChildren
        [DelegateRequest(0, PyConstants._DotOrEllipsisPunctuator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            AfterChildrenPunctuator(node, ctx);
        }
        #endregion 
        #region PyDotOrEllipsisPunctuator.EnterNode
        [DelegateRequest(0, PyConstants._DotOrEllipsisPunctuator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            EnterNodePunctuator(node, ctx);
        }
        #endregion
        #region PyDotOrEllipsisPunctuator.ExitNode
        [DelegateRequest(0, PyConstants._DotOrEllipsisPunctuator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotOrEllipsisPunctuator(PyDotOrEllipsisPunctuator node, TContext ctx)
        {
            ExitNodePunctuator(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyFactorOperator
        #region PyFactorOperator.Visit
        /// <summary>
        /// The factor operator is keyed by PyConstants._FactorOperator and is otherwise identical
        /// to the other operator groups. Each of its five hooks forwards to the operator hook of
        /// the same phase.
        /// </summary>
        [DelegateRequest(0, PyConstants._FactorOperator, VisitorRequest.Visit)]
        protected virtual void VisitFactorOperator(PyFactorOperator node, TContext ctx)
        {
            VisitOperator(node, ctx);
        }
        #endregion 
        #region PyFactorOperator.BeforeChildren   
        [DelegateRequest(0, PyConstants._FactorOperator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFactorOperator(PyFactorOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        #endregion
        #region PyFactorOperator.AfterChildren
        [DelegateRequest(0, PyConstants._FactorOperator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFactorOperator(PyFactorOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }
        #endregion 
        #region PyFactorOperator.EnterNode
        [DelegateRequest(0, PyConstants._FactorOperator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFactorOperator(PyFactorOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }
        #endregion
        #region PyFactorOperator.ExitNode
        [DelegateRequest(0, PyConstants._FactorOperator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFactorOperator(PyFactorOperator node, TContext ctx)
        {
            // Leaving the node is reported as ExitNodeOperator. An override that needs cleanup for
            // factor operators only should still call this method to keep the shared operator
            // handler's state consistent.
            ExitNodeOperator(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyLiteral
        #region PyLiteral.Visit
        /// <summary>
        /// The general literal sends its phases to the atom handlers, not the atom-element
        /// handlers. These hooks are also the middle link for PyLiteralString below.
        /// </summary>
        [DelegateRequest(0, PyConstants._Literal, VisitorRequest.Visit)]
        protected virtual void VisitLiteral(PyLiteral node, TContext ctx)
        {
            // Overriding VisitLiteral changes both PyLiteral and PyLiteralString, because
            // VisitLiteralString calls this method. Overriding VisitAtom changes both as well, one
            // level further down.
            VisitAtom(node, ctx);
        }
        #endregion 
        #region PyLiteral.BeforeChildren   
        [DelegateRequest(0, PyConstants._Literal, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteral(PyLiteral node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }
        #endregion
        #region PyLiteral.AfterChildren
        [DelegateRequest(0, PyConstants._Literal, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteral(PyLiteral node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }
        #endregion 
        #region PyLiteral.EnterNode
        [DelegateRequest(0, PyConstants._Literal, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteral(PyLiteral node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }
        #endregion
        #region PyLiteral.ExitNode
        [DelegateRequest(0, PyConstants._Literal, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteral(PyLiteral node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyLiteralString
        #region PyLiteralString.Visit
        /// <summary>
        /// The literal string is the one node type here whose hooks forward to another
        /// node-specific hook rather than straight to a broad one. Each phase runs two forwards:
        /// LiteralString, then Literal, then Atom.
        /// </summary>
        [DelegateRequest(0, PyConstants._LiteralString, VisitorRequest.Visit)]
        protected virtual void VisitLiteralString(PyLiteralString node, TContext ctx)
        {
            // Worked chain: VisitLiteralString(node) calls VisitLiteral(node), which calls
            // VisitAtom(node). An override at any of the three levels is seen by string literals,
            // unless a lower level skips its base call.
            VisitLiteral(node, ctx);
        }
        #endregion 
        #region PyLiteralString.BeforeChildren   
        [DelegateRequest(0, PyConstants._LiteralString, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralString(PyLiteralString node, TContext ctx)
        {
            BeforeChildrenLiteral(node, ctx);
        }
        #endregion
        #region PyLiteralString.AfterChildren
        [DelegateRequest(0, PyConstants._LiteralString, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralString(PyLiteralString node, TContext ctx)
        {
            AfterChildrenLiteral(node, ctx);
        }
        #endregion 
        #region PyLiteralString.EnterNode
        [DelegateRequest(0, PyConstants._LiteralString, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralString(PyLiteralString node, TContext ctx)
        {
            // EnterNodeLiteralString goes to EnterNodeLiteral and on to EnterNodeAtom. If
            // EnterNodeLiteral is overridden without calling the atom hook, string literals lose
            // the atom-level EnterNode too.
            EnterNodeLiteral(node, ctx);
        }
        #endregion
        #region PyLiteralString.ExitNode
        [DelegateRequest(0, PyConstants._LiteralString, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralString(PyLiteralString node, TContext ctx)
        {
            ExitNodeLiteral(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyShiftOperator
        #region PyShiftOperator.Visit
        /// <summary>
        /// The shift operator, keyed by PyConstants._ShiftOperator, forwards each of its five
        /// phases to the operator handlers like the other operator types.
        /// </summary>
        [DelegateRequest(0, PyConstants._ShiftOperator, VisitorRequest.Visit)]
        protected virtual void VisitShiftOperator(PyShiftOperator node, TContext ctx)
        {
            VisitOperator(node, ctx);
        }
        #endregion 
        #region PyShiftOperator.BeforeChildren   
        [DelegateRequest(0, PyConstants._ShiftOperator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShiftOperator(PyShiftOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        #endregion
        #region PyShiftOperator.AfterChildren
        [DelegateRequest(0, PyConstants._ShiftOperator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShiftOperator(PyShiftOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }
        #endregion 
        #region PyShiftOperator.EnterNode
        [DelegateRequest(0, PyConstants._ShiftOperator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShiftOperator(PyShiftOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }
        #endregion
        #region PyShiftOperator.ExitNode
        [DelegateRequest(0, PyConstants._ShiftOperator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShiftOperator(PyShiftOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }
        #endregion
        #endregion
    
        #region PySumOperator
        #region PySumOperator.Visit
        /// <summary>
        /// The sum operator, keyed by PyConstants._SumOperator, follows the same routing. A
        /// subclass can tell additive operators apart from the others only by overriding these
        /// hooks, since the shared operator hook receives them all.
        /// </summary>
        [DelegateRequest(0, PyConstants._SumOperator, VisitorRequest.Visit)]
        protected virtual void VisitSumOperator(PySumOperator node, TContext ctx)
        {
            VisitOperator(node, ctx);
        }
        #endregion 
        #region PySumOperator.BeforeChildren   
        [DelegateRequest(0, PyConstants._SumOperator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSumOperator(PySumOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        #endregion
        #region PySumOperator.AfterChildren
        [DelegateRequest(0, PyConstants._SumOperator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSumOperator(PySumOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }
        #endregion 
        #region PySumOperator.EnterNode
        [DelegateRequest(0, PyConstants._SumOperator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSumOperator(PySumOperator node, TContext ctx)
        {
            // EnterNodeSumOperator and ExitNodeSumOperator bracket the node for the operator
            // handler. Keep them consistent when overriding either one.
            EnterNodeOperator(node, ctx);
        }
        #endregion
        #region PySumOperator.ExitNode
        [DelegateRequest(0, PyConstants._SumOperator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSumOperator(PySumOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyTermOperator
        #region PyTermOperator.Visit
        /// <summary>
        /// The term operator, keyed by PyConstants._TermOperator, is the last operator type in this
        /// file and uses the same pattern as the five before it.
        /// </summary>
        [DelegateRequest(0, PyConstants._TermOperator, VisitorRequest.Visit)]
        protected virtual void VisitTermOperator(PyTermOperator node, TContext ctx)
        {
            VisitOperator(node, ctx);
        }
        #endregion 
        #region PyTermOperator.BeforeChildren   
        [DelegateRequest(0, PyConstants._TermOperator, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTermOperator(PyTermOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }
        #endregion
        #region PyTermOperator.AfterChildren
        [DelegateRequest(0, PyConstants._TermOperator, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTermOperator(PyTermOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }
        #endregion 
        #region PyTermOperator.EnterNode
        [DelegateRequest(0, PyConstants._TermOperator, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTermOperator(PyTermOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }
        #endregion
        #region PyTermOperator.ExitNode
        [DelegateRequest(0, PyConstants._TermOperator, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTermOperator(PyTermOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyDict
        #region PyDict.Visit
        /// <summary>
        /// A dictionary node, value 62, is routed to the compound handlers. Behaviour added to
        /// VisitCompound applies to dictionaries unless these hooks are overridden.
        /// </summary>
        [DelegateRequest(0, 62, VisitorRequest.Visit)]
        protected virtual void VisitDict(PyDict node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        #endregion 
        #region PyDict.BeforeChildren   
        [DelegateRequest(0, 62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDict(PyDict node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        #endregion
        #region PyDict.AfterChildren
        [DelegateRequest(0, 62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDict(PyDict node, TContext ctx)
        {
            // Child handling for a dictionary's entries is reported to the compound handler after
            // children. Anything the compound handler pushed into ctx in BeforeChildrenCompound
            // can be read back there.
            AfterChildrenCompound(node, ctx);
        }
        #endregion 
        #region PyDict.EnterNode
        [DelegateRequest(0, 62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDict(PyDict node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        #endregion
        #region PyDict.ExitNode
        [DelegateRequest(0, 62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDict(PyDict node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyDoubleStarKvpairDouble
        #region PyDoubleStarKvpairDouble.Visit
        /// <summary>
        /// The double-starred dictionary entry, value 63, and the key-value pair entry, value 64,
        /// both forward to the same double-star key-value-pair handlers. This lets a subclass treat
        /// the two entry forms together or apart.
        /// </summary>
        [DelegateRequest(0, 63, VisitorRequest.Visit)]
        protected virtual void VisitDoubleStarKvpairDouble(PyDoubleStarKvpairDouble node, TContext ctx)
        {
            // Overriding VisitDoubleStarKvpair covers both entry forms. Overriding only this
            // method affects the double-starred form and leaves plain key-value pairs on the
            // shared handler.
            VisitDoubleStarKvpair(node, ctx);
        }
        #endregion 
        #region PyDoubleStarKvpairDouble.BeforeChildren   
        [DelegateRequest(0, 63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleStarKvpairDouble(PyDoubleStarKvpairDouble node, TContext ctx)
        {
            BeforeChildrenDoubleStarKvpair(node, ctx);
        }
        #endregion
        #region PyDoubleStarKvpairDouble.AfterChildren
        [DelegateRequest(0, 63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleStarKvpairDouble(PyDoubleStarKvpairDouble node, TContext ctx)
        {
            AfterChildrenDoubleStarKvpair(node, ctx);
        }
        #endregion 
        #region PyDoubleStarKvpairDouble.EnterNode
        [DelegateRequest(0, 63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleStarKvpairDouble(PyDoubleStarKvpairDouble node, TContext ctx)
        {
            EnterNodeDoubleStarKvpair(node, ctx);
        }
        #endregion
        #region PyDoubleStarKvpairDouble.ExitNode
        [DelegateRequest(0, 63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleStarKvpairDouble(PyDoubleStarKvpairDouble node, TContext ctx)
        {
            ExitNodeDoubleStarKvpair(node, ctx);
        }
        #endregion
        #endregion
    
        #region PyDoubleStarKvpairPair
        #region PyDoubleStarKvpairPair.Visit
        /// <summary>
        /// The key-value pair entry repeats the previous node type's routing under value 64. Only
        /// the node type in the signature separates the two.
        /// </summary>
        [DelegateRequest(0, 64, VisitorRequest.Visit)]
        protected virtual void VisitDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
        {
            VisitDoubleStarKvpair(node, ctx);
        }
        #endregion 
        #region PyDoubleStarKvpairPair.BeforeChildren   
        [DelegateRequest(0, 64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
        {
            BeforeChildrenDoubleStarKvpair(node, ctx);
        }
        #endregion
        #region PyDoubleStarKvpairPair.AfterChildren
        [DelegateRequest(0, 64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
        {
            AfterChildrenDoubleStarKvpair(node, ctx);
        }
        #endregion 
        #region PyDoubleStarKvpairPair.EnterNode
        [DelegateRequest(0, 64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
        {
            EnterNodeDoubleStarKvpair(node, ctx);
        }
        #endregion
        #region PyDoubleStarKvpairPair.ExitNode
        [DelegateRequest(0, 64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleStarKvpairPair(PyDoubleStarKvpairPair node, TContext ctx)
        {
            // This is the last forward in the file. Like every other, it passes node and ctx
            // unchanged to the broader same-phase hook and returns nothing.
            ExitNodeDoubleStarKvpair(node, ctx);
        }
        #endregion
        #endregion
    }
}
