/*
 * Routes visitor callbacks for particular Python syntax-tree node classes to the handler for a
 * broader node kind, so a subclass can handle a whole family of nodes by overriding one general
 * method. Every method here is a protected virtual one-liner that passes its node and context,
 * unchanged, to the handler of the same phase for the wider kind. PyAtomSet, PyAtomSetComp,
 * PyAtomStrings and PyAtomTuple go to AtomElem. PyBinaryExpr and PyUnaryExpr go to FExpr, and
 * PyEmbededExpr, PyFExprIf and PyUnsupportedExpr go to Expr. PyExprs, PyIfFExprElse,
 * PyStarBitwiseOr, PyTypeHint and PyStarNamedExprs go to Compound, and the star and yield variants
 * go to StarExpr, StarNamedExpr and YieldExpr. No state is kept here, and ctx is the only value
 * threaded through besides the node.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The attribute takes 0, a number shared by all methods of one node class (99 for
        /// PyAtomSet), and the VisitorRequest phase, which here is BeforeChildren.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomSet(PyAtomSet node, TContext ctx)
        {
            // Until a subclass overrides this method, a PyAtomSet gets exactly the BeforeChildren
            // handling written for AtomElem, because nothing else happens here.
            BeforeChildrenAtomElem(node, ctx);
        }

        /// <summary>
        /// Same 0 and 99 as the other PyAtomSet methods; only the VisitorRequest value tells the
        /// members of this group apart.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomSet(PyAtomSet node, TContext ctx)
        {
            // An override that does not call base.AfterChildrenAtomSet cuts PyAtomSet nodes off
            // from whatever AfterChildrenAtomElem does for them.
            AfterChildrenAtomElem(node, ctx);
        }

        /// <summary>
        /// The phase is kept when forwarding: an EnterNode callback only ever reaches the EnterNode
        /// handler of the wider kind, never a Visit or ExitNode one.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomSet(PyAtomSet node, TContext ctx)
        {
            // The node is passed as is; this compiles only because PyAtomSet converts to the
            // parameter type of EnterNodeAtomElem.
            EnterNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// ExitNode phase, the last PyAtomSet method, still numbered 99.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 99, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomSet(PyAtomSet node, TContext ctx)
        {
            ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// The number rises to 100 for PyAtomSetComp; in this file it goes up by one for each new
        /// node class, in the order the classes appear.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAtomSetComp(PyAtomSetComp node, TContext ctx)
        {
            // By default PyAtomSetComp is handled as an AtomElem, the same as PyAtomSet, so
            // overriding VisitAtomSetComp is the way to treat the two differently.
            VisitAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomSetComp(PyAtomSetComp node, TContext ctx)
        {
            // Shares the BeforeChildrenAtomElem target with PyAtomSet above, so a change there
            // affects both classes.
            BeforeChildrenAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomSetComp(PyAtomSetComp node, TContext ctx)
        {
            // context object ctx is handed on unchanged; any state the handlers need must live in
            // it, since this class holds none.
            AfterChildrenAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomSetComp(PyAtomSetComp node, TContext ctx)
        {
            // EnterNode for PyAtomSetComp maps to EnterNodeAtomElem, mirroring the PyAtomSet
            // group.
            EnterNodeAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 100, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomSetComp(PyAtomSetComp node, TContext ctx)
        {
            // Last of the five PyAtomSetComp methods, all tagged 100.
            ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomStrings takes number 101 and is the third class forwarded to the AtomElem
        /// handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAtomStrings(PyAtomStrings node, TContext ctx)
        {
            // A string atom gets no handling of its own at this level; its Visit is simply the
            // AtomElem Visit.
            VisitAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomStrings(PyAtomStrings node, TContext ctx)
        {
            // Forwards to BeforeChildrenAtomElem; override here to act before the children of a
            // PyAtomStrings only.
            BeforeChildrenAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomStrings(PyAtomStrings node, TContext ctx)
        {
            // AfterChildren stays AfterChildren after forwarding; the pairing of Before with
            // Before and After with After holds for every method in this file.
            AfterChildrenAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomStrings(PyAtomStrings node, TContext ctx)
        {
            // No return value and no check on node or ctx; whatever the called handler does with a
            // null is what happens.
            EnterNodeAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 101, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomStrings(PyAtomStrings node, TContext ctx)
        {
            // ExitNode of the 101 group.
            ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomTuple takes 102, the fourth and last class routed to AtomElem here.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAtomTuple(PyAtomTuple node, TContext ctx)
        {
            // Overriding the AtomElem handlers changes PyAtomSet, PyAtomSetComp, PyAtomStrings and
            // PyAtomTuple together, unless one of them overrides its own method.
            VisitAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomTuple(PyAtomTuple node, TContext ctx)
        {
            // BeforeChildren for PyAtomTuple forwards to BeforeChildrenAtomElem like the three
            // atom classes above.
            BeforeChildrenAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomTuple(PyAtomTuple node, TContext ctx)
        {
            // AfterChildren for PyAtomTuple, number 102.
            AfterChildrenAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomTuple(PyAtomTuple node, TContext ctx)
        {
            // EnterNode for PyAtomTuple goes to EnterNodeAtomElem.
            EnterNodeAtomElem(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 102, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomTuple(PyAtomTuple node, TContext ctx)
        {
            // ExitNode for PyAtomTuple goes to ExitNodeAtomElem, closing the atom groups.
            ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyBinaryExpr takes 103 and starts the classes routed to FExpr rather than AtomElem.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 103, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBinaryExpr(PyBinaryExpr node, TContext ctx)
        {
            // A binary expression reaches VisitFExpr by default; to catch only binary ones,
            // override VisitBinaryExpr instead.
            VisitFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 103, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryExpr(PyBinaryExpr node, TContext ctx)
        {
            // Same phase, wider kind: BeforeChildrenBinaryExpr becomes BeforeChildrenFExpr.
            BeforeChildrenFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 103, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryExpr(PyBinaryExpr node, TContext ctx)
        {
            // AfterChildren for PyBinaryExpr, forwarded to the FExpr handler.
            AfterChildrenFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 103, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryExpr(PyBinaryExpr node, TContext ctx)
        {
            // EnterNode for PyBinaryExpr, forwarded to EnterNodeFExpr.
            EnterNodeFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 103, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryExpr(PyBinaryExpr node, TContext ctx)
        {
            // PyUnaryExpr further down uses the same FExpr targets, so both share this ExitNode
            // handling unless one is overridden.
            ExitNodeFExpr(node, ctx);
        }

        /// <summary>
        /// PyEmbededExpr takes 104; unlike PyBinaryExpr it bypasses FExpr and goes straight to the
        /// Expr handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 104, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEmbededExpr(PyEmbededExpr node, TContext ctx)
        {
            // Code placed in VisitFExpr does not see a PyEmbededExpr by default; only the Expr
            // handler does.
            VisitExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 104, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmbededExpr(PyEmbededExpr node, TContext ctx)
        {
            // BeforeChildren for PyEmbededExpr goes to BeforeChildrenExpr.
            BeforeChildrenExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 104, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmbededExpr(PyEmbededExpr node, TContext ctx)
        {
            // AfterChildren for PyEmbededExpr goes to AfterChildrenExpr.
            AfterChildrenExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 104, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmbededExpr(PyEmbededExpr node, TContext ctx)
        {
            // EnterNode for PyEmbededExpr goes to EnterNodeExpr.
            EnterNodeExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 104, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmbededExpr(PyEmbededExpr node, TContext ctx)
        {
            // ExitNode for PyEmbededExpr, last of group 104.
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// PyExprs takes 105 and is the first class here routed to the Compound handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 105, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExprs(PyExprs node, TContext ctx)
        {
            // A PyExprs node is visited as a Compound unless this method is overridden.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 105, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprs(PyExprs node, TContext ctx)
        {
            // Five node classes in this file end in the Compound handlers, so a change there
            // reaches all of them.
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 105, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprs(PyExprs node, TContext ctx)
        {
            // AfterChildren for PyExprs goes to AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 105, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprs(PyExprs node, TContext ctx)
        {
            // EnterNode for PyExprs goes to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 105, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprs(PyExprs node, TContext ctx)
        {
            // ExitNode for PyExprs goes to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyFExprIf takes 106.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 106, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFExprIf(PyFExprIf node, TContext ctx)
        {
            // Despite FExpr in its name, PyFExprIf is routed to VisitExpr, not to VisitFExpr, so
            // FExpr handlers do not see it by default.
            VisitExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 106, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFExprIf(PyFExprIf node, TContext ctx)
        {
            // Same routing for BeforeChildren: the Expr handler, not the FExpr one.
            BeforeChildrenExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 106, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFExprIf(PyFExprIf node, TContext ctx)
        {
            // AfterChildren for PyFExprIf goes to AfterChildrenExpr.
            AfterChildrenExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 106, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFExprIf(PyFExprIf node, TContext ctx)
        {
            // EnterNode for PyFExprIf goes to EnterNodeExpr.
            EnterNodeExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 106, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFExprIf(PyFExprIf node, TContext ctx)
        {
            // ExitNode for PyFExprIf goes to ExitNodeExpr.
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// PyIfFExprElse takes 107 and, unlike PyFExprIf, forwards to Compound rather than Expr.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 107, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIfFExprElse(PyIfFExprElse node, TContext ctx)
        {
            // Visit for PyIfFExprElse lands in VisitCompound.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 107, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfFExprElse(PyIfFExprElse node, TContext ctx)
        {
            // BeforeChildren for PyIfFExprElse goes to BeforeChildrenCompound.
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 107, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfFExprElse(PyIfFExprElse node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 107, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIfFExprElse(PyIfFExprElse node, TContext ctx)
        {
            // EnterNode for PyIfFExprElse goes to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 107, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIfFExprElse(PyIfFExprElse node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyStarBitwiseOr takes 108 and is another Compound class.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 108, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
        {
            // Visit for PyStarBitwiseOr goes to VisitCompound; it does not use the StarExpr
            // handlers despite the Star in its name.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 108, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 108, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
        {
            // AfterChildren for PyStarBitwiseOr goes to AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 108, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 108, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarBitwiseOr(PyStarBitwiseOr node, TContext ctx)
        {
            // ExitNode for PyStarBitwiseOr goes to ExitNodeCompound.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyTypeHint takes 109.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 109, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTypeHint(PyTypeHint node, TContext ctx)
        {
            // A PyTypeHint is visited as a Compound by default, the same as PyExprs and
            // PyStarBitwiseOr.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 109, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeHint(PyTypeHint node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 109, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeHint(PyTypeHint node, TContext ctx)
        {
            // AfterChildren for PyTypeHint goes to AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 109, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeHint(PyTypeHint node, TContext ctx)
        {
            // EnterNode for PyTypeHint goes to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 109, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeHint(PyTypeHint node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyUnaryExpr takes 110 and rejoins PyBinaryExpr on the FExpr handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 110, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUnaryExpr(PyUnaryExpr node, TContext ctx)
        {
            // Overriding VisitFExpr affects unary and binary nodes alike; override VisitUnaryExpr
            // to separate them.
            VisitFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 110, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnaryExpr(PyUnaryExpr node, TContext ctx)
        {
            // BeforeChildren for PyUnaryExpr goes to BeforeChildrenFExpr.
            BeforeChildrenFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 110, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnaryExpr(PyUnaryExpr node, TContext ctx)
        {
            AfterChildrenFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 110, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnaryExpr(PyUnaryExpr node, TContext ctx)
        {
            // EnterNode for PyUnaryExpr goes to EnterNodeFExpr.
            EnterNodeFExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 110, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnaryExpr(PyUnaryExpr node, TContext ctx)
        {
            ExitNodeFExpr(node, ctx);
        }

        /// <summary>
        /// PyUnsupportedExpr takes 111 and goes to the Expr handlers, like PyEmbededExpr and
        /// PyFExprIf.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 111, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
        {
            // By default nothing distinguishes a PyUnsupportedExpr from other Expr nodes during
            // the visit; any special treatment must be added by overriding here.
            VisitExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 111, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 111, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
        {
            // AfterChildren for PyUnsupportedExpr goes to AfterChildrenExpr.
            AfterChildrenExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 111, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 111, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnsupportedExpr(PyUnsupportedExpr node, TContext ctx)
        {
            // ExitNode for PyUnsupportedExpr goes to ExitNodeExpr.
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// PyStarExprExpr takes 112 and forwards to the StarExpr handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 112, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStarExprExpr(PyStarExprExpr node, TContext ctx)
        {
            // PyStarExprExpr and PyStarExprStar, the next group, both end in VisitStarExpr by
            // default.
            VisitStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 112, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarExprExpr(PyStarExprExpr node, TContext ctx)
        {
            // BeforeChildren for PyStarExprExpr goes to BeforeChildrenStarExpr.
            BeforeChildrenStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 112, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarExprExpr(PyStarExprExpr node, TContext ctx)
        {
            AfterChildrenStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 112, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarExprExpr(PyStarExprExpr node, TContext ctx)
        {
            // EnterNode for PyStarExprExpr goes to EnterNodeStarExpr.
            EnterNodeStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 112, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarExprExpr(PyStarExprExpr node, TContext ctx)
        {
            ExitNodeStarExpr(node, ctx);
        }

        /// <summary>
        /// PyStarExprStar takes 113.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 113, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStarExprStar(PyStarExprStar node, TContext ctx)
        {
            // Overriding VisitStarExprStar alone leaves PyStarExprExpr on the shared StarExpr
            // path.
            VisitStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 113, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarExprStar(PyStarExprStar node, TContext ctx)
        {
            BeforeChildrenStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 113, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarExprStar(PyStarExprStar node, TContext ctx)
        {
            // AfterChildren for PyStarExprStar goes to AfterChildrenStarExpr.
            AfterChildrenStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 113, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarExprStar(PyStarExprStar node, TContext ctx)
        {
            EnterNodeStarExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 113, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarExprStar(PyStarExprStar node, TContext ctx)
        {
            // ExitNode for PyStarExprStar goes to ExitNodeStarExpr.
            ExitNodeStarExpr(node, ctx);
        }

        /// <summary>
        /// PyStarNamedExprs takes 114 and goes to Compound, not to the StarNamedExpr handlers used
        /// by the two groups after it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 114, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStarNamedExprs(PyStarNamedExprs node, TContext ctx)
        {
            // Visit for PyStarNamedExprs lands in VisitCompound.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 114, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarNamedExprs(PyStarNamedExprs node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 114, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarNamedExprs(PyStarNamedExprs node, TContext ctx)
        {
            // AfterChildren for PyStarNamedExprs goes to AfterChildrenCompound.
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 114, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarNamedExprs(PyStarNamedExprs node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 114, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarNamedExprs(PyStarNamedExprs node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyStarNameExprNamed takes 115 and forwards to the StarNamedExpr handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 115, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStarNameExprNamed(PyStarNameExprNamed node, TContext ctx)
        {
            // Note the target is StarNamedExpr while the class name reads StarNameExpr; the call
            // matches the handler name used here.
            VisitStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 115, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarNameExprNamed(PyStarNameExprNamed node, TContext ctx)
        {
            BeforeChildrenStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 115, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarNameExprNamed(PyStarNameExprNamed node, TContext ctx)
        {
            AfterChildrenStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 115, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarNameExprNamed(PyStarNameExprNamed node, TContext ctx)
        {
            // EnterNode for PyStarNameExprNamed goes to EnterNodeStarNamedExpr.
            EnterNodeStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 115, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarNameExprNamed(PyStarNameExprNamed node, TContext ctx)
        {
            ExitNodeStarNamedExpr(node, ctx);
        }

        /// <summary>
        /// PyStarNameExprStar takes 116 and shares the StarNamedExpr targets with
        /// PyStarNameExprNamed.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 116, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStarNameExprStar(PyStarNameExprStar node, TContext ctx)
        {
            // Visit for PyStarNameExprStar lands in VisitStarNamedExpr.
            VisitStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 116, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarNameExprStar(PyStarNameExprStar node, TContext ctx)
        {
            BeforeChildrenStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 116, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarNameExprStar(PyStarNameExprStar node, TContext ctx)
        {
            // AfterChildren for PyStarNameExprStar goes to AfterChildrenStarNamedExpr.
            AfterChildrenStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 116, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarNameExprStar(PyStarNameExprStar node, TContext ctx)
        {
            EnterNodeStarNamedExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 116, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarNameExprStar(PyStarNameExprStar node, TContext ctx)
        {
            ExitNodeStarNamedExpr(node, ctx);
        }

        /// <summary>
        /// PyYieldExprFrom takes 117 and forwards to the YieldExpr handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 117, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitYieldExprFrom(PyYieldExprFrom node, TContext ctx)
        {
            // A PyYieldExprFrom is visited as a YieldExpr unless this method is overridden.
            VisitYieldExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 117, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenYieldExprFrom(PyYieldExprFrom node, TContext ctx)
        {
            BeforeChildrenYieldExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 117, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenYieldExprFrom(PyYieldExprFrom node, TContext ctx)
        {
            // AfterChildren for PyYieldExprFrom goes to AfterChildrenYieldExpr.
            AfterChildrenYieldExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 117, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeYieldExprFrom(PyYieldExprFrom node, TContext ctx)
        {
            EnterNodeYieldExpr(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 117, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeYieldExprFrom(PyYieldExprFrom node, TContext ctx)
        {
            // ExitNode for PyYieldExprFrom goes to ExitNodeYieldExpr.
            ExitNodeYieldExpr(node, ctx);
        }

        /// <summary>
        /// PyYieldExprStar takes 118, the highest number in this file.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 118, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitYieldExprStar(PyYieldExprStar node, TContext ctx)
        {
            // Shares VisitYieldExpr with PyYieldExprFrom, so both are handled alike until one of
            // them is overridden.
            VisitYieldExpr(node, ctx);
        }
    }
}
