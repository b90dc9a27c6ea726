/*
 * Forwards visitor hooks for a run of Python syntax-tree node types to the hooks of broader node
 * categories, so handling written once for a category also covers each specific node type routed
 * to it. Each node type's hooks are tagged with a DelegateRequestAttribute whose first argument is
 * 0, whose second argument is shared by all hooks of that type, and whose VisitorRequest value
 * names the phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). Every body makes
 * a single call to the same-phase hook of the category, passing the node and ctx along unchanged.
 * Because both levels are protected virtual, a subclass can override a category hook to affect
 * every type that forwards to it, or a specific hook to affect one type only. These methods read
 * and write no fields, so what they pass on is only the node and ctx.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Snowflake.SnowConvert.Python.AST;
    public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The PyGenExpExp hooks share the number 82 and forward to the GenExp hooks, so a subclass
        /// that handles GenExp in some phase also handles this node type in that phase without
        /// extra code.
        /// </summary>
        [DelegateRequestAttribute(0, 82, VisitorRequest.Visit)]
        protected virtual void VisitGenExpExp(PyGenExpExp node, TContext ctx)
        {
            // The node and ctx go through untouched. An override of this hook that does not call
            // base skips VisitGenExp for PyGenExpExp nodes only, while other types that forward to
            // VisitGenExp keep that handling.
            this.VisitGenExp(node, ctx);
        }

        /// <summary>
        /// The VisitorRequest value in each attribute matches the method-name prefix and the
        /// category hook the body calls. Keep all three in step when adding or editing a hook, or a
        /// phase will run the wrong category handler.
        /// </summary>
        [DelegateRequestAttribute(0, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGenExpExp(PyGenExpExp node, TContext ctx)
        {
            // The category's BeforeChildren handling runs for this node type only through this
            // call, so an override that replaces it must call base to keep it.
            this.BeforeChildrenGenExp(node, ctx);
        }

        [DelegateRequestAttribute(0, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGenExpExp(PyGenExpExp node, TContext ctx)
        {
            // Forwarding keeps PyGenExpExp in step with its category in the AfterChildren phase as
            // well, so changes to AfterChildrenGenExp reach this node type too.
            this.AfterChildrenGenExp(node, ctx);
        }

        [DelegateRequestAttribute(0, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGenExpExp(PyGenExpExp node, TContext ctx)
        {
            // The EnterNode and ExitNode hooks of this type forward as a pair. An override of only
            // one of them changes one side and leaves the other on the GenExp handling.
            this.EnterNodeGenExp(node, ctx);
        }

        [DelegateRequestAttribute(0, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGenExpExp(PyGenExpExp node, TContext ctx)
        {
            this.ExitNodeGenExp(node, ctx);
        }

        /// <summary>
        /// The PyIfFExpr hooks (number 83) forward to the Compound hooks, as the PyAssignmentExpr
        /// hooks further down do. Overriding a Compound hook therefore changes the behaviour of
        /// both node types in that phase.
        /// </summary>
        [DelegateRequestAttribute(0, 83, VisitorRequest.Visit)]
        protected virtual void VisitIfFExpr(PyIfFExpr node, TContext ctx)
        {
            // Example: if a subclass overrides only VisitCompound, a PyIfFExpr node reaching
            // VisitIfFExpr runs that override through this call, and so does a PyAssignmentExpr
            // node through VisitAssignmentExpr.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfFExpr(PyIfFExpr node, TContext ctx)
        {
            // To give this node type BeforeChildren handling of its own while keeping the shared
            // handling, override this hook and call base before or after the added work.
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfFExpr(PyIfFExpr node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIfFExpr(PyIfFExpr node, TContext ctx)
        {
            // ctx is the same object for the specific hook and the category hook, so any change
            // the category hook makes to it is visible to code that runs after this call in an
            // override.
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIfFExpr(PyIfFExpr node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyMagicArgs (288) and PyMagicName (289) both forward to the Atom hooks. Their numbers
        /// lie outside the 82–99 run used by the other types here, so file order does not follow
        /// the number; take a type's number from its attribute, not from its position.
        /// </summary>
        [DelegateRequestAttribute(0, 288, VisitorRequest.Visit)]
        protected virtual void VisitMagicArgs(PyMagicArgs node, TContext ctx)
        {
            // Overriding VisitAtom changes both PyMagicArgs and PyMagicName in the Visit phase.
            // Overriding VisitMagicArgs alone leaves PyMagicName on VisitAtom.
            this.VisitAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 288, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicArgs(PyMagicArgs node, TContext ctx)
        {
            // The BeforeChildren handling of the Atom category reaches PyMagicArgs only through
            // this call.
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 288, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicArgs(PyMagicArgs node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 288, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicArgs(PyMagicArgs node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 288, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicArgs(PyMagicArgs node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// PyMagicExpr (84) is the only type here whose hooks forward to the Expr hooks. A change
        /// to an Expr hook reaches it in that phase unless the matching hook below is overridden.
        /// </summary>
        [DelegateRequestAttribute(0, 84, VisitorRequest.Visit)]
        protected virtual void VisitMagicExpr(PyMagicExpr node, TContext ctx)
        {
            // The node is handed to VisitExpr unchanged. Any Expr-level logic therefore sees a
            // PyMagicExpr instance and can check for that type if it needs to.
            this.VisitExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicExpr(PyMagicExpr node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicExpr(PyMagicExpr node, TContext ctx)
        {
            // The AfterChildren hook stays a plain forward, like every other hook in this class,
            // so the Expr handling runs for this type in that phase as it does for other Expr
            // nodes.
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicExpr(PyMagicExpr node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicExpr(PyMagicExpr node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// The PyMagicName hooks (289) mirror the PyMagicArgs ones above. Giving one of them
        /// different behaviour means overriding its own hook, not the shared Atom hook.
        /// </summary>
        [DelegateRequestAttribute(0, 289, VisitorRequest.Visit)]
        protected virtual void VisitMagicName(PyMagicName node, TContext ctx)
        {
            // Same forward as for PyMagicArgs, so both Magic atom types stay identical in the
            // Visit phase unless a subclass separates them.
            this.VisitAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 289, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMagicName(PyMagicName node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 289, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMagicName(PyMagicName node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 289, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMagicName(PyMagicName node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequestAttribute(0, 289, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMagicName(PyMagicName node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// The PyAssignmentExpr hooks (85) join PyIfFExpr on the Compound category. The two types
        /// differ only in the numbers on their attributes and the node type they accept.
        /// </summary>
        [DelegateRequestAttribute(0, 85, VisitorRequest.Visit)]
        protected virtual void VisitAssignmentExpr(PyAssignmentExpr node, TContext ctx)
        {
            // A subclass that needs assignment-specific handling overrides this hook. Calling base
            // afterwards keeps the shared Compound handling as well.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 85, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignmentExpr(PyAssignmentExpr node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 85, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignmentExpr(PyAssignmentExpr node, TContext ctx)
        {
            // Skipping base in an override of this hook drops AfterChildrenCompound for
            // PyAssignmentExpr only. PyIfFExpr still reaches it through its own hook.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 85, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignmentExpr(PyAssignmentExpr node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequestAttribute(0, 85, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignmentExpr(PyAssignmentExpr node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// PyNamedExprExpr (86) and PyNamedExprName (87) both forward to the NamedExpr hooks.
        /// Handling put in a NamedExpr hook covers both forms at once.
        /// </summary>
        [DelegateRequestAttribute(0, 86, VisitorRequest.Visit)]
        protected virtual void VisitNamedExprExpr(PyNamedExprExpr node, TContext ctx)
        {
            // Example: with VisitNamedExpr overridden and neither specific hook overridden, both a
            // PyNamedExprExpr and a PyNamedExprName node reach that override, each passed as its
            // own type.
            this.VisitNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 86, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNamedExprExpr(PyNamedExprExpr node, TContext ctx)
        {
            this.BeforeChildrenNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 86, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNamedExprExpr(PyNamedExprExpr node, TContext ctx)
        {
            this.AfterChildrenNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 86, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNamedExprExpr(PyNamedExprExpr node, TContext ctx)
        {
            // EnterNodeNamedExpr receives this node and ctx exactly as this hook received them.
            this.EnterNodeNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 86, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNamedExprExpr(PyNamedExprExpr node, TContext ctx)
        {
            this.ExitNodeNamedExpr(node, ctx);
        }

        /// <summary>
        /// The PyNamedExprName hooks have the same layout as the PyNamedExprExpr ones above. Only
        /// the attribute number (87) and the accepted node type differ.
        /// </summary>
        [DelegateRequestAttribute(0, 87, VisitorRequest.Visit)]
        protected virtual void VisitNamedExprName(PyNamedExprName node, TContext ctx)
        {
            // To treat the two NamedExpr forms differently, override this hook or
            // VisitNamedExprExpr rather than VisitNamedExpr, which is shared by both.
            this.VisitNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 87, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNamedExprName(PyNamedExprName node, TContext ctx)
        {
            this.BeforeChildrenNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 87, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNamedExprName(PyNamedExprName node, TContext ctx)
        {
            this.AfterChildrenNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 87, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNamedExprName(PyNamedExprName node, TContext ctx)
        {
            this.EnterNodeNamedExpr(node, ctx);
        }

        [DelegateRequestAttribute(0, 87, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNamedExprName(PyNamedExprName node, TContext ctx)
        {
            this.ExitNodeNamedExpr(node, ctx);
        }

        /// <summary>
        /// PyGroupNamedExpr (88) and PyGroupYieldExpr (89) forward to the Group hooks, so
        /// Group-level handling applies to both in each phase.
        /// </summary>
        [DelegateRequestAttribute(0, 88, VisitorRequest.Visit)]
        protected virtual void VisitGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            // The Group category receives the node as is. Code that needs to tell the two Group
            // forms apart can check the node's runtime type there, or override the specific hook.
            this.VisitGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 88, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            this.BeforeChildrenGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 88, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            this.AfterChildrenGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 88, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            this.EnterNodeGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 88, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupNamedExpr(PyGroupNamedExpr node, TContext ctx)
        {
            this.ExitNodeGroup(node, ctx);
        }

        /// <summary>
        /// The PyGroupYieldExpr hooks follow the same pattern as the PyGroupNamedExpr ones.
        /// Changing one type does not affect the other unless the shared Group hook is changed.
        /// </summary>
        [DelegateRequestAttribute(0, 89, VisitorRequest.Visit)]
        protected virtual void VisitGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            this.VisitGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 89, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            this.BeforeChildrenGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 89, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            // AfterChildrenGroup runs for this type only because of this call. Overriding it here
            // without calling base removes that step for PyGroupYieldExpr.
            this.AfterChildrenGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 89, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            this.EnterNodeGroup(node, ctx);
        }

        [DelegateRequestAttribute(0, 89, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupYieldExpr(PyGroupYieldExpr node, TContext ctx)
        {
            this.ExitNodeGroup(node, ctx);
        }

        /// <summary>
        /// From here on, each node type (numbers 90–99, consecutive in file order) forwards to the
        /// AtomElem hooks. This makes AtomElem the category that the most node types in this class
        /// share.
        /// </summary>
        [DelegateRequestAttribute(0, 90, VisitorRequest.Visit)]
        protected virtual void VisitAtomDict(PyAtomDict node, TContext ctx)
        {
            // Overriding VisitAtomElem changes the Visit phase for every type that forwards to it
            // below. Overriding VisitAtomDict changes PyAtomDict alone.
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 90, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomDict(PyAtomDict node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 90, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomDict(PyAtomDict node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 90, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomDict(PyAtomDict node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 90, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomDict(PyAtomDict node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomDictComp (91) shares the AtomElem hooks with PyAtomDict. Their handling is the
        /// same unless one of their own hooks is overridden.
        /// </summary>
        [DelegateRequestAttribute(0, 91, VisitorRequest.Visit)]
        protected virtual void VisitAtomDictComp(PyAtomDictComp node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 91, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomDictComp(PyAtomDictComp node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 91, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomDictComp(PyAtomDictComp node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 91, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomDictComp(PyAtomDictComp node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 91, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomDictComp(PyAtomDictComp node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomEllipsis (92) also goes through AtomElem. A subclass that wants it to skip the
        /// shared handling in a phase overrides that hook here without calling base.
        /// </summary>
        [DelegateRequestAttribute(0, 92, VisitorRequest.Visit)]
        protected virtual void VisitAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 92, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 92, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 92, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 92, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomEllipsis(PyAtomEllipsis node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomGenExp (93) forwards to AtomElem, not to the GenExp hooks used by PyGenExpExp
        /// above. GenExp-level overrides therefore do not reach it.
        /// </summary>
        [DelegateRequestAttribute(0, 93, VisitorRequest.Visit)]
        protected virtual void VisitAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 93, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 93, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 93, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 93, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomGenExp(PyAtomGenExp node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomGroup (94) forwards to AtomElem, not to the Group hooks used by PyGroupNamedExpr
        /// and PyGroupYieldExpr, so Group-level overrides leave it unchanged.
        /// </summary>
        [DelegateRequestAttribute(0, 94, VisitorRequest.Visit)]
        protected virtual void VisitAtomGroup(PyAtomGroup node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 94, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomGroup(PyAtomGroup node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 94, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomGroup(PyAtomGroup node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 94, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomGroup(PyAtomGroup node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 94, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomGroup(PyAtomGroup node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomList (95) and PyAtomListComp (96) both forward to AtomElem, so the same shared
        /// handling applies to each in every phase.
        /// </summary>
        [DelegateRequestAttribute(0, 95, VisitorRequest.Visit)]
        protected virtual void VisitAtomList(PyAtomList node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 95, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomList(PyAtomList node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 95, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomList(PyAtomList node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 95, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomList(PyAtomList node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 95, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomList(PyAtomList node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 96, VisitorRequest.Visit)]
        protected virtual void VisitAtomListComp(PyAtomListComp node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 96, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomListComp(PyAtomListComp node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 96, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomListComp(PyAtomListComp node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 96, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomListComp(PyAtomListComp node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 96, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomListComp(PyAtomListComp node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomLiteral (97) forwards to AtomElem like its neighbours. Any literal-specific
        /// behaviour belongs in an override of one of these hooks.
        /// </summary>
        [DelegateRequestAttribute(0, 97, VisitorRequest.Visit)]
        protected virtual void VisitAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 97, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 97, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 97, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 97, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomLiteral(PyAtomLiteral node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomName (98) forwards to AtomElem, not to the Atom hooks used by PyMagicName. An
        /// override of an Atom hook does not reach a PyAtomName node.
        /// </summary>
        [DelegateRequestAttribute(0, 98, VisitorRequest.Visit)]
        protected virtual void VisitAtomName(PyAtomName node, TContext ctx)
        {
            this.VisitAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 98, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomName(PyAtomName node, TContext ctx)
        {
            this.BeforeChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 98, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomName(PyAtomName node, TContext ctx)
        {
            this.AfterChildrenAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 98, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomName(PyAtomName node, TContext ctx)
        {
            this.EnterNodeAtomElem(node, ctx);
        }

        [DelegateRequestAttribute(0, 98, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomName(PyAtomName node, TContext ctx)
        {
            this.ExitNodeAtomElem(node, ctx);
        }

        /// <summary>
        /// PyAtomSet (99) continues the run on the AtomElem category. Its Visit hook follows the
        /// same forwarding rule as every other hook in this class.
        /// </summary>
        [DelegateRequestAttribute(0, 99, VisitorRequest.Visit)]
        protected virtual void VisitAtomSet(PyAtomSet node, TContext ctx)
        {
            // The Visit-phase AtomElem handling reaches PyAtomSet nodes through this call. An
            // override without base drops it for this type alone.
            this.VisitAtomElem(node, ctx);
        }
    }
