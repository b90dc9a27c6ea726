/*
 * Routes visitor callbacks for twenty-nine kinds of Python AST node back into a single
 * PyDelegateProvider instance. Each nested class ties one concrete node type to AstDelegate and
 * overrides its five hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each
 * hook calls the owner method whose name is the hook name followed by the node name. The delegates
 * hold no state beyond the owner reference, so any per-walk data travels in the TContext argument
 * or lives in the owner. When and in what order the hooks fire is decided by AstDelegate and the
 * visitor; these classes only forward.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST {

    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>{
        /// <summary>
        /// Ties PyLambdaSlashNoDefault nodes to the owner. The class is nested and private, so only
        /// code inside PyDelegateProvider can create it. It reuses the outer TContext, so a
        /// delegate built for PyDelegateProvider&lt;X&gt; only accepts X contexts.
        /// </summary>
        private class LambdaSlashNoDefaultDelegate : AstDelegate<PyLambdaSlashNoDefault, TContext> {
            /// <summary>
            /// The provider that every hook forwards to. It is readonly, so it is fixed once the
            /// constructor finishes. At run time it is always an instance of some concrete
            /// subclass, because PyDelegateProvider is abstract. A null owner is not rejected here;
            /// it only surfaces as a NullReferenceException on the first hook call.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is passed straight to the AstDelegate base constructor, which runs
            /// before this body assigns owner. Any hook reached from inside the base constructor
            /// would therefore find owner still null.
            /// </summary>
            public LambdaSlashNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// The generic base already types the node argument as PyLambdaSlashNoDefault, so it is
            /// passed to the owner with no cast or type test.
            /// </summary>
            protected override void Visit(PyLambdaSlashNoDefault node, TContext ctx) => owner.VisitLambdaSlashNoDefault(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren are forwarded separately so the owner can act on
            /// each side of the child walk; walking the children is left to the base.
            /// </summary>
            protected override void BeforeChildren(PyLambdaSlashNoDefault node, TContext ctx) => owner.BeforeChildrenLambdaSlashNoDefault(node, ctx);
            protected override void AfterChildren(PyLambdaSlashNoDefault node, TContext ctx) => owner. AfterChildrenLambdaSlashNoDefault(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode are a second pair, separate from the children pair; this
            /// delegate adds nothing between or around the two calls.
            /// </summary>
            protected override void EnterNode(PyLambdaSlashNoDefault node, TContext ctx) => owner.EnterNodeLambdaSlashNoDefault(node, ctx);
            protected override void ExitNode(PyLambdaSlashNoDefault node, TContext ctx) => owner.ExitNodeLambdaSlashNoDefault(node, ctx);
        }
        /// <summary>
        /// Same forwarding shape for PyLambdaSlashWithDefault. A new node type needs a new class
        /// with all five overrides. An override left out falls back to whatever AstDelegate does by
        /// default, and the matching owner method is then never reached through this delegate.
        /// </summary>
        private class LambdaSlashWithDefaultDelegate : AstDelegate<PyLambdaSlashWithDefault, TContext> {
            /// <summary>
            /// Each delegate instance keeps its own copy of the reference, possibly to the same
            /// provider as its siblings; no other field is shared between delegates.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor takes the owner explicitly because a nested class has no implicit
            /// link to an instance of its enclosing class.
            /// </summary>
            public LambdaSlashWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyLambdaSlashWithDefault node, TContext ctx) => owner.VisitLambdaSlashWithDefault(node, ctx);
            protected override void BeforeChildren(PyLambdaSlashWithDefault node, TContext ctx) => owner.BeforeChildrenLambdaSlashWithDefault(node, ctx);
            protected override void AfterChildren(PyLambdaSlashWithDefault node, TContext ctx) => owner. AfterChildrenLambdaSlashWithDefault(node, ctx);
            protected override void EnterNode(PyLambdaSlashWithDefault node, TContext ctx) => owner.EnterNodeLambdaSlashWithDefault(node, ctx);
            protected override void ExitNode(PyLambdaSlashWithDefault node, TContext ctx) => owner.ExitNodeLambdaSlashWithDefault(node, ctx);
        }
        /// <summary>
        /// Ties PyLambdaStarEtcKwds to the owner. The owner method names are spelled from the node
        /// name, so renaming an owner method such as VisitLambdaStarEtcKwds means editing the
        /// matching line here, or the build fails.
        /// </summary>
        private class LambdaStarEtcKwdsDelegate : AstDelegate<PyLambdaStarEtcKwds, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public LambdaStarEtcKwdsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyLambdaStarEtcKwds node, TContext ctx) => owner.VisitLambdaStarEtcKwds(node, ctx);
            protected override void BeforeChildren(PyLambdaStarEtcKwds node, TContext ctx) => owner.BeforeChildrenLambdaStarEtcKwds(node, ctx);
            protected override void AfterChildren(PyLambdaStarEtcKwds node, TContext ctx) => owner. AfterChildrenLambdaStarEtcKwds(node, ctx);
            protected override void EnterNode(PyLambdaStarEtcKwds node, TContext ctx) => owner.EnterNodeLambdaStarEtcKwds(node, ctx);
            protected override void ExitNode(PyLambdaStarEtcKwds node, TContext ctx) => owner.ExitNodeLambdaStarEtcKwds(node, ctx);
        }
        /// <summary>
        /// Ties PyLambdaStarEtcStar to the owner. It is separate from the StarComma delegate below:
        /// each has its own node type and its own five owner methods, so neither kind of node
        /// reaches the other's handlers.
        /// </summary>
        private class LambdaStarEtcStarDelegate : AstDelegate<PyLambdaStarEtcStar, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public LambdaStarEtcStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// For a PyLambdaStarEtcStar node n and context c, this makes exactly one call,
            /// owner.VisitLambdaStarEtcStar(n, c), with both arguments unchanged and no value
            /// returned.
            /// </summary>
            protected override void Visit(PyLambdaStarEtcStar node, TContext ctx) => owner.VisitLambdaStarEtcStar(node, ctx);
            protected override void BeforeChildren(PyLambdaStarEtcStar node, TContext ctx) => owner.BeforeChildrenLambdaStarEtcStar(node, ctx);
            protected override void AfterChildren(PyLambdaStarEtcStar node, TContext ctx) => owner. AfterChildrenLambdaStarEtcStar(node, ctx);
            protected override void EnterNode(PyLambdaStarEtcStar node, TContext ctx) => owner.EnterNodeLambdaStarEtcStar(node, ctx);
            protected override void ExitNode(PyLambdaStarEtcStar node, TContext ctx) => owner.ExitNodeLambdaStarEtcStar(node, ctx);
        }
        /// <summary>
        /// Ties PyLambdaStarEtcStarComma to the owner with the same five hooks; only the node type
        /// and the owner method suffix differ from the class above.
        /// </summary>
        private class LambdaStarEtcStarCommaDelegate : AstDelegate<PyLambdaStarEtcStarComma, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public LambdaStarEtcStarCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyLambdaStarEtcStarComma node, TContext ctx) => owner.VisitLambdaStarEtcStarComma(node, ctx);
            protected override void BeforeChildren(PyLambdaStarEtcStarComma node, TContext ctx) => owner.BeforeChildrenLambdaStarEtcStarComma(node, ctx);
            protected override void AfterChildren(PyLambdaStarEtcStarComma node, TContext ctx) => owner. AfterChildrenLambdaStarEtcStarComma(node, ctx);
            protected override void EnterNode(PyLambdaStarEtcStarComma node, TContext ctx) => owner.EnterNodeLambdaStarEtcStarComma(node, ctx);
            protected override void ExitNode(PyLambdaStarEtcStarComma node, TContext ctx) => owner.ExitNodeLambdaStarEtcStarComma(node, ctx);
        }
        /// <summary>
        /// Ties PyLambDef to the owner. The name is LambDef, not Lambda, and the owner methods use
        /// that exact spelling, for example EnterNodeLambDef and ExitNodeLambDef.
        /// </summary>
        private class LambDefDelegate : AstDelegate<PyLambDef, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public LambDefDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyLambDef node, TContext ctx) => owner.VisitLambDef(node, ctx);
            protected override void BeforeChildren(PyLambDef node, TContext ctx) => owner.BeforeChildrenLambDef(node, ctx);
            protected override void AfterChildren(PyLambDef node, TContext ctx) => owner. AfterChildrenLambDef(node, ctx);
            protected override void EnterNode(PyLambDef node, TContext ctx) => owner.EnterNodeLambDef(node, ctx);
            protected override void ExitNode(PyLambDef node, TContext ctx) => owner.ExitNodeLambDef(node, ctx);
        }
        /// <summary>
        /// Ties the single PyForIfClause node to the owner. The plural PyForIfClauses type below
        /// has its own delegate and its own owner methods, so handlers written for one are not
        /// called for the other.
        /// </summary>
        private class ForIfClauseDelegate : AstDelegate<PyForIfClause, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public ForIfClauseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyForIfClause node, TContext ctx) => owner.VisitForIfClause(node, ctx);
            protected override void BeforeChildren(PyForIfClause node, TContext ctx) => owner.BeforeChildrenForIfClause(node, ctx);
            protected override void AfterChildren(PyForIfClause node, TContext ctx) => owner. AfterChildrenForIfClause(node, ctx);
            protected override void EnterNode(PyForIfClause node, TContext ctx) => owner.EnterNodeForIfClause(node, ctx);
            protected override void ExitNode(PyForIfClause node, TContext ctx) => owner.ExitNodeForIfClause(node, ctx);
        }
        /// <summary>
        /// Ties PyForIfClauses to the owner. Because the type parameter is exact, a handler here
        /// receives only this node type and never a PyForIfClause.
        /// </summary>
        private class ForIfClausesDelegate : AstDelegate<PyForIfClauses, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public ForIfClausesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyForIfClauses node, TContext ctx) => owner.VisitForIfClauses(node, ctx);
            protected override void BeforeChildren(PyForIfClauses node, TContext ctx) => owner.BeforeChildrenForIfClauses(node, ctx);
            protected override void AfterChildren(PyForIfClauses node, TContext ctx) => owner. AfterChildrenForIfClauses(node, ctx);
            protected override void EnterNode(PyForIfClauses node, TContext ctx) => owner.EnterNodeForIfClauses(node, ctx);
            protected override void ExitNode(PyForIfClauses node, TContext ctx) => owner.ExitNodeForIfClauses(node, ctx);
        }
        /// <summary>
        /// Ties PyGenExpAssign to the owner. It is paired with GenExpExpDelegate below, and the two
        /// node types get separate owner methods. Logic meant to treat both alike has to be placed,
        /// or shared, inside both sets of owner methods.
        /// </summary>
        private class GenExpAssignDelegate : AstDelegate<PyGenExpAssign, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public GenExpAssignDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyGenExpAssign node, TContext ctx) => owner.VisitGenExpAssign(node, ctx);
            protected override void BeforeChildren(PyGenExpAssign node, TContext ctx) => owner.BeforeChildrenGenExpAssign(node, ctx);
            protected override void AfterChildren(PyGenExpAssign node, TContext ctx) => owner. AfterChildrenGenExpAssign(node, ctx);
            protected override void EnterNode(PyGenExpAssign node, TContext ctx) => owner.EnterNodeGenExpAssign(node, ctx);
            protected override void ExitNode(PyGenExpAssign node, TContext ctx) => owner.ExitNodeGenExpAssign(node, ctx);
        }
        /// <summary>
        /// Ties PyGenExpExp to the owner with the usual five forwards; its owner methods end in
        /// GenExpExp.
        /// </summary>
        private class GenExpExpDelegate : AstDelegate<PyGenExpExp, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public GenExpExpDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyGenExpExp node, TContext ctx) => owner.VisitGenExpExp(node, ctx);
            protected override void BeforeChildren(PyGenExpExp node, TContext ctx) => owner.BeforeChildrenGenExpExp(node, ctx);
            protected override void AfterChildren(PyGenExpExp node, TContext ctx) => owner. AfterChildrenGenExpExp(node, ctx);
            protected override void EnterNode(PyGenExpExp node, TContext ctx) => owner.EnterNodeGenExpExp(node, ctx);
            protected override void ExitNode(PyGenExpExp node, TContext ctx) => owner.ExitNodeGenExpExp(node, ctx);
        }
        /// <summary>
        /// Ties PyIfFExpr to the owner; the owner methods use the suffix IfFExpr exactly as spelled
        /// here.
        /// </summary>
        private class IfFExprDelegate : AstDelegate<PyIfFExpr, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public IfFExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// The hook and its owner method take the same arguments in the same order, node first
            /// and context second, as in every forwarding line of this class.
            /// </summary>
            protected override void Visit(PyIfFExpr node, TContext ctx) => owner.VisitIfFExpr(node, ctx);
            protected override void BeforeChildren(PyIfFExpr node, TContext ctx) => owner.BeforeChildrenIfFExpr(node, ctx);
            protected override void AfterChildren(PyIfFExpr node, TContext ctx) => owner. AfterChildrenIfFExpr(node, ctx);
            protected override void EnterNode(PyIfFExpr node, TContext ctx) => owner.EnterNodeIfFExpr(node, ctx);
            protected override void ExitNode(PyIfFExpr node, TContext ctx) => owner.ExitNodeIfFExpr(node, ctx);
        }
        /// <summary>
        /// Ties PyMagicArgs to the owner. It is the first of three Magic delegates, for Args, Expr
        /// and Name, and each forwards only to its own set of owner methods.
        /// </summary>
        private class MagicArgsDelegate : AstDelegate<PyMagicArgs, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public MagicArgsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyMagicArgs node, TContext ctx) => owner.VisitMagicArgs(node, ctx);
            protected override void BeforeChildren(PyMagicArgs node, TContext ctx) => owner.BeforeChildrenMagicArgs(node, ctx);
            protected override void AfterChildren(PyMagicArgs node, TContext ctx) => owner. AfterChildrenMagicArgs(node, ctx);
            protected override void EnterNode(PyMagicArgs node, TContext ctx) => owner.EnterNodeMagicArgs(node, ctx);
            protected override void ExitNode(PyMagicArgs node, TContext ctx) => owner.ExitNodeMagicArgs(node, ctx);
        }
        /// <summary>
        /// Ties PyMagicExpr to the owner, with the same five-hook forwarding as the other Magic
        /// delegates.
        /// </summary>
        private class MagicExprDelegate : AstDelegate<PyMagicExpr, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public MagicExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyMagicExpr node, TContext ctx) => owner.VisitMagicExpr(node, ctx);
            protected override void BeforeChildren(PyMagicExpr node, TContext ctx) => owner.BeforeChildrenMagicExpr(node, ctx);
            protected override void AfterChildren(PyMagicExpr node, TContext ctx) => owner. AfterChildrenMagicExpr(node, ctx);
            protected override void EnterNode(PyMagicExpr node, TContext ctx) => owner.EnterNodeMagicExpr(node, ctx);
            protected override void ExitNode(PyMagicExpr node, TContext ctx) => owner.ExitNodeMagicExpr(node, ctx);
        }
        /// <summary>
        /// Ties PyMagicName to the owner. Its owner method suffix is MagicName, as in
        /// VisitMagicName.
        /// </summary>
        private class MagicNameDelegate : AstDelegate<PyMagicName, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public MagicNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyMagicName node, TContext ctx) => owner.VisitMagicName(node, ctx);
            protected override void BeforeChildren(PyMagicName node, TContext ctx) => owner.BeforeChildrenMagicName(node, ctx);
            protected override void AfterChildren(PyMagicName node, TContext ctx) => owner. AfterChildrenMagicName(node, ctx);
            protected override void EnterNode(PyMagicName node, TContext ctx) => owner.EnterNodeMagicName(node, ctx);
            protected override void ExitNode(PyMagicName node, TContext ctx) => owner.ExitNodeMagicName(node, ctx);
        }
        /// <summary>
        /// Ties PyAssignmentExpr to the owner. It is a separate type from the two NamedExpr nodes
        /// below, so each of the three gets its own owner methods.
        /// </summary>
        private class AssignmentExprDelegate : AstDelegate<PyAssignmentExpr, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AssignmentExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAssignmentExpr node, TContext ctx) => owner.VisitAssignmentExpr(node, ctx);
            protected override void BeforeChildren(PyAssignmentExpr node, TContext ctx) => owner.BeforeChildrenAssignmentExpr(node, ctx);
            protected override void AfterChildren(PyAssignmentExpr node, TContext ctx) => owner. AfterChildrenAssignmentExpr(node, ctx);
            protected override void EnterNode(PyAssignmentExpr node, TContext ctx) => owner.EnterNodeAssignmentExpr(node, ctx);
            protected override void ExitNode(PyAssignmentExpr node, TContext ctx) => owner.ExitNodeAssignmentExpr(node, ctx);
        }
        /// <summary>
        /// Ties PyNamedExprExpr to the owner. Its owner method suffix repeats Expr, as in
        /// VisitNamedExprExpr; a name written with a single Expr would not compile against the
        /// owner.
        /// </summary>
        private class NamedExprExprDelegate : AstDelegate<PyNamedExprExpr, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public NamedExprExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyNamedExprExpr node, TContext ctx) => owner.VisitNamedExprExpr(node, ctx);
            protected override void BeforeChildren(PyNamedExprExpr node, TContext ctx) => owner.BeforeChildrenNamedExprExpr(node, ctx);
            protected override void AfterChildren(PyNamedExprExpr node, TContext ctx) => owner. AfterChildrenNamedExprExpr(node, ctx);
            protected override void EnterNode(PyNamedExprExpr node, TContext ctx) => owner.EnterNodeNamedExprExpr(node, ctx);
            protected override void ExitNode(PyNamedExprExpr node, TContext ctx) => owner.ExitNodeNamedExprExpr(node, ctx);
        }
        /// <summary>
        /// Ties PyNamedExprName to the owner; it is handled independently of PyNamedExprExpr above.
        /// </summary>
        private class NamedExprNameDelegate : AstDelegate<PyNamedExprName, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public NamedExprNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyNamedExprName node, TContext ctx) => owner.VisitNamedExprName(node, ctx);
            protected override void BeforeChildren(PyNamedExprName node, TContext ctx) => owner.BeforeChildrenNamedExprName(node, ctx);
            protected override void AfterChildren(PyNamedExprName node, TContext ctx) => owner. AfterChildrenNamedExprName(node, ctx);
            protected override void EnterNode(PyNamedExprName node, TContext ctx) => owner.EnterNodeNamedExprName(node, ctx);
            protected override void ExitNode(PyNamedExprName node, TContext ctx) => owner.ExitNodeNamedExprName(node, ctx);
        }
        /// <summary>
        /// Ties PyGroupNamedExpr to the owner; its GroupYieldExpr sibling below follows the same
        /// shape with its own handlers.
        /// </summary>
        private class GroupNamedExprDelegate : AstDelegate<PyGroupNamedExpr, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public GroupNamedExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyGroupNamedExpr node, TContext ctx) => owner.VisitGroupNamedExpr(node, ctx);
            protected override void BeforeChildren(PyGroupNamedExpr node, TContext ctx) => owner.BeforeChildrenGroupNamedExpr(node, ctx);
            protected override void AfterChildren(PyGroupNamedExpr node, TContext ctx) => owner. AfterChildrenGroupNamedExpr(node, ctx);
            protected override void EnterNode(PyGroupNamedExpr node, TContext ctx) => owner.EnterNodeGroupNamedExpr(node, ctx);
            protected override void ExitNode(PyGroupNamedExpr node, TContext ctx) => owner.ExitNodeGroupNamedExpr(node, ctx);
        }
        /// <summary>
        /// Ties PyGroupYieldExpr to the owner with the five standard forwards.
        /// </summary>
        private class GroupYieldExprDelegate : AstDelegate<PyGroupYieldExpr, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public GroupYieldExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyGroupYieldExpr node, TContext ctx) => owner.VisitGroupYieldExpr(node, ctx);
            protected override void BeforeChildren(PyGroupYieldExpr node, TContext ctx) => owner.BeforeChildrenGroupYieldExpr(node, ctx);
            protected override void AfterChildren(PyGroupYieldExpr node, TContext ctx) => owner. AfterChildrenGroupYieldExpr(node, ctx);
            protected override void EnterNode(PyGroupYieldExpr node, TContext ctx) => owner.EnterNodeGroupYieldExpr(node, ctx);
            protected override void ExitNode(PyGroupYieldExpr node, TContext ctx) => owner.ExitNodeGroupYieldExpr(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomDict to the owner. This and the rest of the file are the Atom delegates; each
        /// node type gets its own class, so a change to one Atom handler leaves the others alone.
        /// </summary>
        private class AtomDictDelegate : AstDelegate<PyAtomDict, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomDictDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomDict node, TContext ctx) => owner.VisitAtomDict(node, ctx);
            protected override void BeforeChildren(PyAtomDict node, TContext ctx) => owner.BeforeChildrenAtomDict(node, ctx);
            protected override void AfterChildren(PyAtomDict node, TContext ctx) => owner. AfterChildrenAtomDict(node, ctx);
            protected override void EnterNode(PyAtomDict node, TContext ctx) => owner.EnterNodeAtomDict(node, ctx);
            protected override void ExitNode(PyAtomDict node, TContext ctx) => owner.ExitNodeAtomDict(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomDictComp to the owner. It is separate from PyAtomDict, so the two node types
        /// reach different owner methods even though their names share a prefix.
        /// </summary>
        private class AtomDictCompDelegate : AstDelegate<PyAtomDictComp, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomDictCompDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomDictComp node, TContext ctx) => owner.VisitAtomDictComp(node, ctx);
            protected override void BeforeChildren(PyAtomDictComp node, TContext ctx) => owner.BeforeChildrenAtomDictComp(node, ctx);
            protected override void AfterChildren(PyAtomDictComp node, TContext ctx) => owner. AfterChildrenAtomDictComp(node, ctx);
            protected override void EnterNode(PyAtomDictComp node, TContext ctx) => owner.EnterNodeAtomDictComp(node, ctx);
            protected override void ExitNode(PyAtomDictComp node, TContext ctx) => owner.ExitNodeAtomDictComp(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomEllipsis to the owner. All five hooks are still forwarded even if the node
        /// carries no children, so the owner receives BeforeChildren and AfterChildren calls
        /// whenever the base makes them.
        /// </summary>
        private class AtomEllipsisDelegate : AstDelegate<PyAtomEllipsis, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomEllipsisDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomEllipsis node, TContext ctx) => owner.VisitAtomEllipsis(node, ctx);
            protected override void BeforeChildren(PyAtomEllipsis node, TContext ctx) => owner.BeforeChildrenAtomEllipsis(node, ctx);
            protected override void AfterChildren(PyAtomEllipsis node, TContext ctx) => owner. AfterChildrenAtomEllipsis(node, ctx);
            protected override void EnterNode(PyAtomEllipsis node, TContext ctx) => owner.EnterNodeAtomEllipsis(node, ctx);
            protected override void ExitNode(PyAtomEllipsis node, TContext ctx) => owner.ExitNodeAtomEllipsis(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomGenExp to the owner; it is unrelated in dispatch to the GenExpAssign and
        /// GenExpExp delegates above.
        /// </summary>
        private class AtomGenExpDelegate : AstDelegate<PyAtomGenExp, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomGenExpDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomGenExp node, TContext ctx) => owner.VisitAtomGenExp(node, ctx);
            protected override void BeforeChildren(PyAtomGenExp node, TContext ctx) => owner.BeforeChildrenAtomGenExp(node, ctx);
            protected override void AfterChildren(PyAtomGenExp node, TContext ctx) => owner. AfterChildrenAtomGenExp(node, ctx);
            protected override void EnterNode(PyAtomGenExp node, TContext ctx) => owner.EnterNodeAtomGenExp(node, ctx);
            protected override void ExitNode(PyAtomGenExp node, TContext ctx) => owner.ExitNodeAtomGenExp(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomGroup to the owner, separate from the GroupNamedExpr and GroupYieldExpr
        /// delegates above.
        /// </summary>
        private class AtomGroupDelegate : AstDelegate<PyAtomGroup, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomGroupDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomGroup node, TContext ctx) => owner.VisitAtomGroup(node, ctx);
            protected override void BeforeChildren(PyAtomGroup node, TContext ctx) => owner.BeforeChildrenAtomGroup(node, ctx);
            protected override void AfterChildren(PyAtomGroup node, TContext ctx) => owner. AfterChildrenAtomGroup(node, ctx);
            protected override void EnterNode(PyAtomGroup node, TContext ctx) => owner.EnterNodeAtomGroup(node, ctx);
            protected override void ExitNode(PyAtomGroup node, TContext ctx) => owner.ExitNodeAtomGroup(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomList to the owner; PyAtomListComp below has its own delegate.
        /// </summary>
        private class AtomListDelegate : AstDelegate<PyAtomList, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomListDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomList node, TContext ctx) => owner.VisitAtomList(node, ctx);
            protected override void BeforeChildren(PyAtomList node, TContext ctx) => owner.BeforeChildrenAtomList(node, ctx);
            protected override void AfterChildren(PyAtomList node, TContext ctx) => owner. AfterChildrenAtomList(node, ctx);
            protected override void EnterNode(PyAtomList node, TContext ctx) => owner.EnterNodeAtomList(node, ctx);
            protected override void ExitNode(PyAtomList node, TContext ctx) => owner.ExitNodeAtomList(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomListComp to the owner with the standard five forwards.
        /// </summary>
        private class AtomListCompDelegate : AstDelegate<PyAtomListComp, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomListCompDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomListComp node, TContext ctx) => owner.VisitAtomListComp(node, ctx);
            protected override void BeforeChildren(PyAtomListComp node, TContext ctx) => owner.BeforeChildrenAtomListComp(node, ctx);
            protected override void AfterChildren(PyAtomListComp node, TContext ctx) => owner. AfterChildrenAtomListComp(node, ctx);
            protected override void EnterNode(PyAtomListComp node, TContext ctx) => owner.EnterNodeAtomListComp(node, ctx);
            protected override void ExitNode(PyAtomListComp node, TContext ctx) => owner.ExitNodeAtomListComp(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomLiteral to the owner. The delegate passes the node through untouched; reading
        /// or changing its contents is up to the owner methods.
        /// </summary>
        private class AtomLiteralDelegate : AstDelegate<PyAtomLiteral, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomLiteralDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomLiteral node, TContext ctx) => owner.VisitAtomLiteral(node, ctx);
            protected override void BeforeChildren(PyAtomLiteral node, TContext ctx) => owner.BeforeChildrenAtomLiteral(node, ctx);
            protected override void AfterChildren(PyAtomLiteral node, TContext ctx) => owner. AfterChildrenAtomLiteral(node, ctx);
            protected override void EnterNode(PyAtomLiteral node, TContext ctx) => owner.EnterNodeAtomLiteral(node, ctx);
            protected override void ExitNode(PyAtomLiteral node, TContext ctx) => owner.ExitNodeAtomLiteral(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomName to the owner; its owner methods end in AtomName.
        /// </summary>
        private class AtomNameDelegate : AstDelegate<PyAtomName, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            protected override void Visit(PyAtomName node, TContext ctx) => owner.VisitAtomName(node, ctx);
            protected override void BeforeChildren(PyAtomName node, TContext ctx) => owner.BeforeChildrenAtomName(node, ctx);
            protected override void AfterChildren(PyAtomName node, TContext ctx) => owner. AfterChildrenAtomName(node, ctx);
            protected override void EnterNode(PyAtomName node, TContext ctx) => owner.EnterNodeAtomName(node, ctx);
            protected override void ExitNode(PyAtomName node, TContext ctx) => owner.ExitNodeAtomName(node, ctx);
        }
        /// <summary>
        /// Ties PyAtomSet to the owner. Like every class here, it adds no logic of its own, so a
        /// change in how set nodes are handled belongs in the owner methods, not in this delegate.
        /// </summary>
        private class AtomSetDelegate : AstDelegate<PyAtomSet, TContext> {
            private readonly PyDelegateProvider<TContext> owner;
            public AtomSetDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
            /// <summary>
            /// For a PyAtomSet node n and context c, this makes exactly one call,
            /// owner.VisitAtomSet(n, c), with the same two arguments and nothing returned.
            /// </summary>
            protected override void Visit(PyAtomSet node, TContext ctx) => owner.VisitAtomSet(node, ctx);
            protected override void BeforeChildren(PyAtomSet node, TContext ctx) => owner.BeforeChildrenAtomSet(node, ctx);
            /// <summary>
            /// AfterChildrenAtomSet is reached only through this override, so dropping it would
            /// leave the owner method uncalled for set nodes.
            /// </summary>
            protected override void AfterChildren(PyAtomSet node, TContext ctx) => owner. AfterChildrenAtomSet(node, ctx);
            protected override void EnterNode(PyAtomSet node, TContext ctx) => owner.EnterNodeAtomSet(node, ctx);
            protected override void ExitNode(PyAtomSet node, TContext ctx) => owner.ExitNodeAtomSet(node, ctx);
        }
    }
}
