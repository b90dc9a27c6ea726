/*
 * Routes visitor callbacks for specific Python syntax-tree node types to shared handlers for their
 * broader category, so that behaviour written once for a category reaches every node type mapped
 * to it. Each node type gets a group of hooks, each tagged with a DelegateRequest attribute that
 * pairs it with one VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode. Every hook passes the node and the TContext value on unchanged to the category handler
 * for the same phase, so any state shared between hooks lives only in that context object. All
 * hooks are protected virtual, so a subclass can override one node type's phase without touching
 * the others.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext>
{
    /// <summary>
    /// Star-yield nodes reuse the plain yield-expression hooks for each phase, so an override of
    /// BeforeChildrenYieldExpr also changes how PyYieldExprStar is handled, unless this specific
    /// hook is overridden as well.
    /// </summary>
    [DelegateRequest(0, 118, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenYieldExprStar(PyYieldExprStar node, TContext ctx) => BeforeChildrenYieldExpr(node, ctx);

    /// <summary>
    /// The hooks in a group differ only in the VisitorRequest value and in which category method
    /// they call. The first two attribute arguments stay the same across the group, so they must be
    /// kept in step when a hook is added or copied.
    /// </summary>
    [DelegateRequest(0, 118, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenYieldExprStar(PyYieldExprStar node, TContext ctx) => AfterChildrenYieldExpr(node, ctx);

    [DelegateRequest(0, 118, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeYieldExprStar(PyYieldExprStar node, TContext ctx) => EnterNodeYieldExpr(node, ctx);

    [DelegateRequest(0, 118, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeYieldExprStar(PyYieldExprStar node, TContext ctx) => ExitNodeYieldExpr(node, ctx);

    /// <summary>
    /// Dictionary comprehensions are treated as generic compound nodes in all five phases. An
    /// override here that does not call base skips VisitCompound for PyDictComp only, while every
    /// other compound type still reaches it.
    /// </summary>
    [DelegateRequest(0, 119, VisitorRequest.Visit)]
    protected virtual void VisitDictComp(PyDictComp node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 119, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDictComp(PyDictComp node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// The after-children hook forwards to AfterChildrenCompound just as the before-children hook
    /// forwards to BeforeChildrenCompound, so any pairing the compound handlers rely on is kept for
    /// this node type.
    /// </summary>
    [DelegateRequest(0, 119, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDictComp(PyDictComp node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 119, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDictComp(PyDictComp node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 119, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDictComp(PyDictComp node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// List comprehensions follow the same compound routing as dictionary comprehensions. Their
    /// attribute value differs from the dictionary group's by one, and each following group
    /// increases it by one in turn.
    /// </summary>
    [DelegateRequest(0, 120, VisitorRequest.Visit)]
    protected virtual void VisitListComp(PyListComp node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 120, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenListComp(PyListComp node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 120, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenListComp(PyListComp node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 120, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeListComp(PyListComp node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 120, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeListComp(PyListComp node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Set comprehensions are also sent to the compound handlers, so all three comprehension kinds
    /// share one code path unless a subclass separates them by overriding these hooks.
    /// </summary>
    [DelegateRequest(0, 121, VisitorRequest.Visit)]
    protected virtual void VisitSetComp(PySetComp node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 121, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetComp(PySetComp node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 121, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetComp(PySetComp node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 121, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetComp(PySetComp node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 121, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetComp(PySetComp node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// A plain list display takes the compound path too, the same one its comprehension counterpart
    /// uses.
    /// </summary>
    [DelegateRequest(0, 122, VisitorRequest.Visit)]
    protected virtual void VisitList(PyList node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 122, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenList(PyList node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 122, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenList(PyList node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 122, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeList(PyList node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 122, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeList(PyList node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SQL literal nodes are sent to the string-literal handlers rather than the compound ones.
    /// Code written for LitString therefore also runs on PyLiteralSql unless a subclass overrides
    /// this group.
    /// </summary>
    [DelegateRequest(0, 123, VisitorRequest.Visit)]
    protected virtual void VisitLiteralSql(PyLiteralSql node, TContext ctx) => VisitLitString(node, ctx);

    [DelegateRequest(0, 123, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteralSql(PyLiteralSql node, TContext ctx) => BeforeChildrenLitString(node, ctx);

    [DelegateRequest(0, 123, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteralSql(PyLiteralSql node, TContext ctx) => AfterChildrenLitString(node, ctx);

    [DelegateRequest(0, 123, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteralSql(PyLiteralSql node, TContext ctx) => EnterNodeLitString(node, ctx);

    /// <summary>
    /// The exit hook stays on the LitString family like the other four, so all phases of an SQL
    /// literal are handled by the same category.
    /// </summary>
    [DelegateRequest(0, 123, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteralSql(PyLiteralSql node, TContext ctx) => ExitNodeLitString(node, ctx);

    /// <summary>
    /// Ordinary string literals share the LitString handlers with SQL literals, so a change made in
    /// VisitLitString affects both node types at once.
    /// </summary>
    [DelegateRequest(0, 124, VisitorRequest.Visit)]
    protected virtual void VisitLitStringLiteral(PyLitStringLiteral node, TContext ctx) => VisitLitString(node, ctx);

    [DelegateRequest(0, 124, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLitStringLiteral(PyLitStringLiteral node, TContext ctx) => BeforeChildrenLitString(node, ctx);

    [DelegateRequest(0, 124, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLitStringLiteral(PyLitStringLiteral node, TContext ctx) => AfterChildrenLitString(node, ctx);

    [DelegateRequest(0, 124, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLitStringLiteral(PyLitStringLiteral node, TContext ctx) => EnterNodeLitString(node, ctx);

    [DelegateRequest(0, 124, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLitStringLiteral(PyLitStringLiteral node, TContext ctx) => ExitNodeLitString(node, ctx);

    /// <summary>
    /// This backslash string node forwards to the compound handlers, not to the LitString ones. An
    /// override of the LitString hooks does not reach PyLitStringOptBackSlash; it has to be handled
    /// through the compound hooks or this group.
    /// </summary>
    [DelegateRequest(0, 125, VisitorRequest.Visit)]
    protected virtual void VisitLitStringOptBackSlash(PyLitStringOptBackSlash node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 125, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLitStringOptBackSlash(PyLitStringOptBackSlash node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 125, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLitStringOptBackSlash(PyLitStringOptBackSlash node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 125, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLitStringOptBackSlash(PyLitStringOptBackSlash node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 125, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLitStringOptBackSlash(PyLitStringOptBackSlash node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Set displays use the compound handlers, the same path as set comprehensions.
    /// </summary>
    [DelegateRequest(0, 126, VisitorRequest.Visit)]
    protected virtual void VisitSet(PySet node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 126, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSet(PySet node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 126, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSet(PySet node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 126, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSet(PySet node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 126, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSet(PySet node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tuples forward each phase to the matching compound handler, with the context passed through
    /// unchanged.
    /// </summary>
    [DelegateRequest(0, 127, VisitorRequest.Visit)]
    protected virtual void VisitTuple(PyTuple node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 127, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTuple(PyTuple node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 127, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTuple(PyTuple node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 127, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTuple(PyTuple node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 127, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTuple(PyTuple node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Tuple expression sequences are routed the same way as tuples, so both reach identical
    /// compound logic unless either group is overridden.
    /// </summary>
    [DelegateRequest(0, 128, VisitorRequest.Visit)]
    protected virtual void VisitTupleExprSeq(PyTupleExprSeq node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 128, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTupleExprSeq(PyTupleExprSeq node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 128, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTupleExprSeq(PyTupleExprSeq node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 128, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTupleExprSeq(PyTupleExprSeq node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 128, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTupleExprSeq(PyTupleExprSeq node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// This pattern node is sent to the MaybeStarPattern handlers, so it shares behaviour with the
    /// star-capable pattern category instead of the compound or closed-pattern ones.
    /// </summary>
    [DelegateRequest(0, 129, VisitorRequest.Visit)]
    protected virtual void VisitMaybePattern(PyMaybePattern node, TContext ctx) => VisitMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 129, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaybePattern(PyMaybePattern node, TContext ctx) => BeforeChildrenMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 129, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaybePattern(PyMaybePattern node, TContext ctx) => AfterChildrenMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 129, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaybePattern(PyMaybePattern node, TContext ctx) => EnterNodeMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 129, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaybePattern(PyMaybePattern node, TContext ctx) => ExitNodeMaybeStarPattern(node, ctx);

    /// <summary>
    /// PyMaybeSPattern forwards to the same MaybeStarPattern handlers as PyMaybePattern. Overriding
    /// one of those category methods affects both node types.
    /// </summary>
    [DelegateRequest(0, 130, VisitorRequest.Visit)]
    protected virtual void VisitMaybeSPattern(PyMaybeSPattern node, TContext ctx) => VisitMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 130, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaybeSPattern(PyMaybeSPattern node, TContext ctx) => BeforeChildrenMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 130, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaybeSPattern(PyMaybeSPattern node, TContext ctx) => AfterChildrenMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 130, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaybeSPattern(PyMaybeSPattern node, TContext ctx) => EnterNodeMaybeStarPattern(node, ctx);

    [DelegateRequest(0, 130, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaybeSPattern(PyMaybeSPattern node, TContext ctx) => ExitNodeMaybeStarPattern(node, ctx);

    /// <summary>
    /// The capture target of an as-pattern forwards to the compound handlers, whereas
    /// PyCapturePattern further down forwards to the closed-pattern handlers. The two are therefore
    /// processed by different category code.
    /// </summary>
    [DelegateRequest(0, 131, VisitorRequest.Visit)]
    protected virtual void VisitAsPatternCaptureTarget(PyAsPatternCaptureTarget node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 131, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsPatternCaptureTarget(PyAsPatternCaptureTarget node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 131, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsPatternCaptureTarget(PyAsPatternCaptureTarget node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 131, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsPatternCaptureTarget(PyAsPatternCaptureTarget node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 131, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsPatternCaptureTarget(PyAsPatternCaptureTarget node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Attribute nodes take the generic compound path in every phase.
    /// </summary>
    [DelegateRequest(0, 132, VisitorRequest.Visit)]
    protected virtual void VisitAttr(PyAttr node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 132, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAttr(PyAttr node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 132, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAttr(PyAttr node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 132, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAttr(PyAttr node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 132, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAttr(PyAttr node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Capture patterns are sent to the ClosedPattern handlers, which they share with class,
    /// literal and underscore patterns.
    /// </summary>
    [DelegateRequest(0, 133, VisitorRequest.Visit)]
    protected virtual void VisitCapturePattern(PyCapturePattern node, TContext ctx) => VisitClosedPattern(node, ctx);

    [DelegateRequest(0, 133, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCapturePattern(PyCapturePattern node, TContext ctx) => BeforeChildrenClosedPattern(node, ctx);

    [DelegateRequest(0, 133, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCapturePattern(PyCapturePattern node, TContext ctx) => AfterChildrenClosedPattern(node, ctx);

    [DelegateRequest(0, 133, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCapturePattern(PyCapturePattern node, TContext ctx) => EnterNodeClosedPattern(node, ctx);

    [DelegateRequest(0, 133, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCapturePattern(PyCapturePattern node, TContext ctx) => ExitNodeClosedPattern(node, ctx);

    /// <summary>
    /// A case block forwards to the compound handlers, not to any pattern category.
    /// Pattern-specific category logic is therefore applied only to the patterns inside it, as
    /// those nodes are visited themselves.
    /// </summary>
    [DelegateRequest(0, 134, VisitorRequest.Visit)]
    protected virtual void VisitCaseBlock(PyCaseBlock node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 134, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCaseBlock(PyCaseBlock node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 134, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCaseBlock(PyCaseBlock node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 134, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCaseBlock(PyCaseBlock node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 134, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCaseBlock(PyCaseBlock node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Class patterns join the ClosedPattern category, so they are processed by the same category
    /// code as capture and literal patterns.
    /// </summary>
    [DelegateRequest(0, 135, VisitorRequest.Visit)]
    protected virtual void VisitClassPattern(PyClassPattern node, TContext ctx) => VisitClosedPattern(node, ctx);

    [DelegateRequest(0, 135, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClassPattern(PyClassPattern node, TContext ctx) => BeforeChildrenClosedPattern(node, ctx);

    [DelegateRequest(0, 135, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClassPattern(PyClassPattern node, TContext ctx) => AfterChildrenClosedPattern(node, ctx);

    [DelegateRequest(0, 135, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClassPattern(PyClassPattern node, TContext ctx) => EnterNodeClosedPattern(node, ctx);

    [DelegateRequest(0, 135, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClassPattern(PyClassPattern node, TContext ctx) => ExitNodeClosedPattern(node, ctx);

    /// <summary>
    /// Literal-or-string patterns forward to the ClosedPattern handlers rather than to LitString.
    /// String logic written for PyLitStringLiteral is not applied to these pattern nodes.
    /// </summary>
    [DelegateRequest(0, 136, VisitorRequest.Visit)]
    protected virtual void VisitCPLiteralPatternOrStr(PyCPLiteralPatternOrStr node, TContext ctx) => VisitClosedPattern(node, ctx);

    [DelegateRequest(0, 136, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCPLiteralPatternOrStr(PyCPLiteralPatternOrStr node, TContext ctx) => BeforeChildrenClosedPattern(node, ctx);

    [DelegateRequest(0, 136, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCPLiteralPatternOrStr(PyCPLiteralPatternOrStr node, TContext ctx) => AfterChildrenClosedPattern(node, ctx);

    [DelegateRequest(0, 136, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCPLiteralPatternOrStr(PyCPLiteralPatternOrStr node, TContext ctx) => EnterNodeClosedPattern(node, ctx);

    [DelegateRequest(0, 136, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCPLiteralPatternOrStr(PyCPLiteralPatternOrStr node, TContext ctx) => ExitNodeClosedPattern(node, ctx);

    /// <summary>
    /// The underscore pattern forwards its Visit phase to VisitClosedPattern, the same category
    /// handler that the other closed patterns use.
    /// </summary>
    [DelegateRequest(0, 137, VisitorRequest.Visit)]
    protected virtual void VisitCPUnderscore(PyCPUnderscore node, TContext ctx) => VisitClosedPattern(node, ctx);

    /// <summary>
    /// The before-children phase likewise forwards to BeforeChildrenClosedPattern with the node and
    /// context passed through unchanged.
    /// </summary>
    [DelegateRequest(0, 137, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCPUnderscore(PyCPUnderscore node, TContext ctx) => BeforeChildrenClosedPattern(node, ctx);
}
