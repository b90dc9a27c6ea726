/*
 * Supplies the default handlers for a run of Python AST node types, each tagged with a
 * DelegateRequest attribute that carries a pair of numbers and one VisitorRequest phase: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. No handler does any work of its own. Each
 * one passes the same node and context to the handler of the same phase for a broader category:
 * Compound for the key-value pair nodes, BinaryOperation for the arithmetic, bitwise and
 * comparison operators, ExprAtom for dictionary and list expressions, and Expr for PyExprAtomExpr.
 * A subclass can override one narrow method to treat a single node type specially, or override a
 * category method to change every node type that routes into it. Any state that must survive
 * between phases lives only in the TContext value, which is passed along untouched.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext>
        : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        #region DelegateProvider

        /// <summary>
        /// All five handlers for PyDoubleStarKvpairs share the pair (0, 65) and differ only in
        /// their VisitorRequest value. Each later node type in this region takes the next second
        /// number, so the pair and the phase together mark one method.
        /// </summary>
        [DelegateRequest(0, 65, VisitorRequest.Visit)]
        protected virtual void VisitDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
        {
            // The double-star pair node has no handling of its own and is treated as a generic
            // compound node. An override of VisitCompound therefore reaches it too, unless this
            // method is overridden without calling base.
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// The phase name is kept when forwarding. A before-children request for this node reaches
        /// BeforeChildrenCompound and never a different phase of the category.
        /// </summary>
        [DelegateRequest(0, 65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Overriding only this method and not BeforeChildrenDoubleStarKvpairs lets the Compound
        /// category see the before step for this node type but not the after step.
        /// </summary>
        [DelegateRequest(0, 65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode form a pair around the node, and both forward to the matching
        /// Compound pair. Overriding just one of them here without calling base leaves the category
        /// seeing only one side of the pair for this node type.
        /// </summary>
        [DelegateRequest(0, 65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Closes the EnterNode/ExitNode pair for this node type through ExitNodeCompound, with the
        /// same ctx instance the enter step received from the caller.
        /// </summary>
        [DelegateRequest(0, 65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleStarKvpairs(PyDoubleStarKvpairs node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// A single key-value pair node shares the Compound category with PyDoubleStarKvpairs under
        /// its own pair (0, 66). Overriding a Compound method therefore changes both node types at
        /// once.
        /// </summary>
        [DelegateRequest(0, 66, VisitorRequest.Visit)]
        protected virtual void VisitKvpair(PyKvpair node, TContext ctx)
        {
            // The node is forwarded as is. Inside VisitCompound the concrete PyKvpair type can
            // only be told apart from PyDoubleStarKvpairs by checking the node at run time.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKvpair(PyKvpair node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKvpair(PyKvpair node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKvpair(PyKvpair node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 66, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKvpair(PyKvpair node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// From here through PySubstraction, every node type routes to the BinaryOperation
        /// handlers. Arithmetic operators such as addition share one default path with comparisons
        /// such as PyEq and membership tests such as PyIn.
        /// </summary>
        [DelegateRequest(0, 67, VisitorRequest.Visit)]
        protected virtual void VisitAdd(PyAdd node, TContext ctx)
        {
            // Inside VisitBinaryOperation the concrete operator is only known by checking the
            // node's runtime type, because this call hands it over through the category method's
            // parameter.
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 67, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdd(PyAdd node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 67, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdd(PyAdd node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Overriding EnterNodeBinaryOperation affects PyAdd through this method and every other
        /// operator in this region. To change only addition, override this method instead.
        /// </summary>
        [DelegateRequest(0, 67, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdd(PyAdd node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 67, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdd(PyAdd node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Bitwise and, under (0, 68), follows exactly the same forwarding as addition. No phase is
        /// handled differently for any operator in this region.
        /// </summary>
        [DelegateRequest(0, 68, VisitorRequest.Visit)]
        protected virtual void VisitBinAnd(PyBinAnd node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinAnd(PyBinAnd node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinAnd(PyBinAnd node, TContext ctx)
        {
            // As with every AfterChildren handler here, the node is forwarded after its children
            // have been processed. Any results the children left in ctx are still there when the
            // category method runs.
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinAnd(PyBinAnd node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 68, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinAnd(PyBinAnd node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Bitwise or takes (0, 69) and routes all five phases to BinaryOperation, like PyBinAnd.
        /// </summary>
        [DelegateRequest(0, 69, VisitorRequest.Visit)]
        protected virtual void VisitBinOr(PyBinOr node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 69, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinOr(PyBinOr node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 69, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinOr(PyBinOr node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 69, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinOr(PyBinOr node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 69, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinOr(PyBinOr node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// PyDistinct takes (0, 70) and is grouped with the other binary operators, so a
        /// BinaryOperation override covers it without any extra method.
        /// </summary>
        [DelegateRequest(0, 70, VisitorRequest.Visit)]
        protected virtual void VisitDistinct(PyDistinct node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 70, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistinct(PyDistinct node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 70, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistinct(PyDistinct node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistinct(PyDistinct node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistinct(PyDistinct node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Division, under (0, 71), shares the BinaryOperation route with PyFloorDivision and
        /// PyModulo. A category override cannot tell them apart without checking the node's type.
        /// </summary>
        [DelegateRequest(0, 71, VisitorRequest.Visit)]
        protected virtual void VisitDivision(PyDivision node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDivision(PyDivision node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDivision(PyDivision node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDivision(PyDivision node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDivision(PyDivision node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Suppose a subclass overrides VisitBinaryOperation and this VisitEq. A PyEq node then
        /// stops at the override of VisitEq, while a PyAdd node still goes through VisitAdd into
        /// the overridden category method. The new VisitEq reaches the category only if it calls
        /// base.
        /// </summary>
        [DelegateRequest(0, 72, VisitorRequest.Visit)]
        protected virtual void VisitEq(PyEq node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 72, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEq(PyEq node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 72, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEq(PyEq node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 72, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEq(PyEq node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEq(PyEq node, TContext ctx)
        {
            // ExitNode for equality passes straight to the category exit, so
            // ExitNodeBinaryOperation receives PyEq nodes alongside arithmetic ones.
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Floor division takes (0, 73) and keeps its own five methods, so it can be specialised
        /// apart from PyDivision even though both default to the same category.
        /// </summary>
        [DelegateRequest(0, 73, VisitorRequest.Visit)]
        protected virtual void VisitFloorDivision(PyFloorDivision node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFloorDivision(PyFloorDivision node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFloorDivision(PyFloorDivision node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFloorDivision(PyFloorDivision node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFloorDivision(PyFloorDivision node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// The ordering comparisons, PyGreaterThan (0, 74), PyGreaterThanOrEqual (0, 75),
        /// PyLessThan (0, 78) and PyLessThanOrEqual (0, 79), all fall through to BinaryOperation
        /// without any handling of their own.
        /// </summary>
        [DelegateRequest(0, 74, VisitorRequest.Visit)]
        protected virtual void VisitGreaterThan(PyGreaterThan node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGreaterThan(PyGreaterThan node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGreaterThan(PyGreaterThan node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGreaterThan(PyGreaterThan node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGreaterThan(PyGreaterThan node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Greater-or-equal is a node type of its own here and does not reuse the PyGreaterThan
        /// handlers. An override of VisitGreaterThan does not change it.
        /// </summary>
        [DelegateRequest(0, 75, VisitorRequest.Visit)]
        protected virtual void VisitGreaterThanOrEqual(PyGreaterThanOrEqual node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGreaterThanOrEqual(PyGreaterThanOrEqual node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGreaterThanOrEqual(PyGreaterThanOrEqual node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGreaterThanOrEqual(PyGreaterThanOrEqual node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGreaterThanOrEqual(PyGreaterThanOrEqual node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Membership, under (0, 76), is treated by default as an ordinary binary operation, with
        /// its two operands handled like those of arithmetic.
        /// </summary>
        [DelegateRequest(0, 76, VisitorRequest.Visit)]
        protected virtual void VisitIn(PyIn node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIn(PyIn node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIn(PyIn node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIn(PyIn node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIn(PyIn node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Identity comparison takes (0, 77) and, like PyIn, has no special treatment. Both reach
        /// the same BinaryOperation handlers as PyEq.
        /// </summary>
        [DelegateRequest(0, 77, VisitorRequest.Visit)]
        protected virtual void VisitIs(PyIs node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIs(PyIs node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIs(PyIs node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIs(PyIs node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIs(PyIs node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Less-than routes each phase to the same-named BinaryOperation method, with nothing done
        /// before or after the call.
        /// </summary>
        [DelegateRequest(0, 78, VisitorRequest.Visit)]
        protected virtual void VisitLessThan(PyLessThan node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLessThan(PyLessThan node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLessThan(PyLessThan node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLessThan(PyLessThan node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLessThan(PyLessThan node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Less-or-equal, under (0, 79), is kept apart from PyLessThan so that either can be
        /// overridden alone.
        /// </summary>
        [DelegateRequest(0, 79, VisitorRequest.Visit)]
        protected virtual void VisitLessThanOrEqual(PyLessThanOrEqual node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLessThanOrEqual(PyLessThanOrEqual node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLessThanOrEqual(PyLessThanOrEqual node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLessThanOrEqual(PyLessThanOrEqual node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLessThanOrEqual(PyLessThanOrEqual node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Modulo takes (0, 80) and forwards unchanged. A category override that treats division
        /// specially must also check for this type if it needs it.
        /// </summary>
        [DelegateRequest(0, 80, VisitorRequest.Visit)]
        protected virtual void VisitModulo(PyModulo node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModulo(PyModulo node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModulo(PyModulo node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModulo(PyModulo node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModulo(PyModulo node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// PySubstraction takes (0, 81) and is the last node type in this region that routes to
        /// BinaryOperation.
        /// </summary>
        [DelegateRequest(0, 81, VisitorRequest.Visit)]
        protected virtual void VisitSubstraction(PySubstraction node, TContext ctx)
        {
            VisitBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubstraction(PySubstraction node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubstraction(PySubstraction node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubstraction(PySubstraction node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }
        [DelegateRequest(0, 81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubstraction(PySubstraction node, TContext ctx)
        {
            // The last operator handler forwards the exit phase like all the others. Nothing in
            // this group changes ctx before passing it on.
            ExitNodeBinaryOperation(node, ctx);
        }
        /// <summary>
        /// Dictionary expressions leave the BinaryOperation group and route to the ExprAtom
        /// handlers instead, under (0, 82).
        /// </summary>
        [DelegateRequest(0, 82, VisitorRequest.Visit)]
        protected virtual void VisitDictExpr(PyDictExpr node, TContext ctx)
        {
            VisitExprAtom(node, ctx);
        }
        [DelegateRequest(0, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDictExpr(PyDictExpr node, TContext ctx)
        {
            BeforeChildrenExprAtom(node, ctx);
        }
        [DelegateRequest(0, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDictExpr(PyDictExpr node, TContext ctx)
        {
            AfterChildrenExprAtom(node, ctx);
        }
        /// <summary>
        /// EnterNode for a dictionary reaches EnterNodeExprAtom. A subclass that tracks atom
        /// nesting there counts dictionaries without overriding anything in this file.
        /// </summary>
        [DelegateRequest(0, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDictExpr(PyDictExpr node, TContext ctx)
        {
            EnterNodeExprAtom(node, ctx);
        }
        [DelegateRequest(0, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDictExpr(PyDictExpr node, TContext ctx)
        {
            ExitNodeExprAtom(node, ctx);
        }
        /// <summary>
        /// Unlike PyDictExpr and PyListExpr, this node type forwards to the Expr handlers rather
        /// than to ExprAtom. An ExprAtom override does not reach it through these five methods.
        /// </summary>
        [DelegateRequest(0, 83, VisitorRequest.Visit)]
        protected virtual void VisitExprAtomExpr(PyExprAtomExpr node, TContext ctx)
        {
            // Calling VisitExpr directly means a PyExprAtomExpr node skips any ExprAtom-level
            // handling on its default path.
            VisitExpr(node, ctx);
        }
        [DelegateRequest(0, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprAtomExpr(PyExprAtomExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprAtomExpr(PyExprAtomExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }
        [DelegateRequest(0, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprAtomExpr(PyExprAtomExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }
        [DelegateRequest(0, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprAtomExpr(PyExprAtomExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
        /// <summary>
        /// List expressions take (0, 84) and share the ExprAtom route with PyDictExpr, so one
        /// ExprAtom override covers both unless one of them is overridden here.
        /// </summary>
        [DelegateRequest(0, 84, VisitorRequest.Visit)]
        protected virtual void VisitListExpr(PyListExpr node, TContext ctx)
        {
            VisitExprAtom(node, ctx);
        }
        /// <summary>
        /// BeforeChildren for a list keeps the phase when forwarding, so BeforeChildrenExprAtom
        /// sees list nodes at the same step where it sees dictionary nodes.
        /// </summary>
        [DelegateRequest(0, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenListExpr(PyListExpr node, TContext ctx)
        {
            BeforeChildrenExprAtom(node, ctx);
        }
        #endregion
    }
}
