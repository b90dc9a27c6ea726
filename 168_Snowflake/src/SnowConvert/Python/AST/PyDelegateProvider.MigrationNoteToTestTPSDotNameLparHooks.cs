/*
 * Maps each of 24 Python syntax node types to five virtual hooks, one per VisitorRequest phase:
 * Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook does nothing itself and
 * passes the same node and context on to the same-phase hook of a broader group. The groups are
 * small statements, statements, compounds and tails. A subclass can therefore handle a whole group
 * by overriding one group hook, or a single node type by overriding that type's hook. The integer
 * in each DelegateRequest attribute is the same for all five hooks of one type and differs from
 * type to type, running 254 to 277.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext> {
    /// <summary>
    /// PyMigrationNote is grouped with the small statements: all five of its hooks forward to the
    /// matching SmallStat hook. For example, a provider that overrides only VisitSmallStat sees
    /// migration notes in its Visit phase without overriding anything for this type.
    /// </summary>
    [DelegateRequest(0, 254, VisitorRequest.Visit)]
    protected virtual void VisitMigrationNote(PyMigrationNote node, TContext ctx) => VisitSmallStat(node, ctx);

    /// <summary>
    /// Each phase forwards only to the same phase of the group, so BeforeChildren never reaches a
    /// Visit or EnterNode hook. An override of BeforeChildrenSmallStat alone leaves the other four
    /// phases of this type on their defaults.
    /// </summary>
    [DelegateRequest(0, 254, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMigrationNote(PyMigrationNote node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 254, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMigrationNote(PyMigrationNote node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    /// <summary>
    /// The expression body means EnterNodeSmallStat receives exactly this node object. A group hook
    /// that tests the node's runtime type can still tell a migration note from the other small
    /// statements.
    /// </summary>
    [DelegateRequest(0, 254, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMigrationNote(PyMigrationNote node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 254, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMigrationNote(PyMigrationNote node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PyNonLocalStat follows the same pattern under attribute number 255. Overriding
    /// VisitNonLocalStat without calling base.VisitNonLocalStat stops VisitSmallStat from running
    /// for this type only. The other small statements still reach it.
    /// </summary>
    [DelegateRequest(0, 255, VisitorRequest.Visit)]
    protected virtual void VisitNonLocalStat(PyNonLocalStat node, TContext ctx) => VisitSmallStat(node, ctx);

    [DelegateRequest(0, 255, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNonLocalStat(PyNonLocalStat node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 255, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNonLocalStat(PyNonLocalStat node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 255, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNonLocalStat(PyNonLocalStat node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 255, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNonLocalStat(PyNonLocalStat node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PyPass forwards into the SmallStat hooks. This compiles only because a PyPass is accepted by
    /// the node parameter of each SmallStat hook. Changing the group a type forwards to needs a
    /// hook whose parameter accepts that node type.
    /// </summary>
    [DelegateRequest(0, 256, VisitorRequest.Visit)]
    protected virtual void VisitPass(PyPass node, TContext ctx) => VisitSmallStat(node, ctx);

    [DelegateRequest(0, 256, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPass(PyPass node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 256, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPass(PyPass node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 256, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePass(PyPass node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 256, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePass(PyPass node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PyReturn is a small statement here. Trace: a provider overriding AfterChildrenSmallStat
    /// meets a PyReturn in the AfterChildren phase. AfterChildrenReturn runs first, forwards the
    /// node, and the override handles it.
    /// </summary>
    [DelegateRequest(0, 257, VisitorRequest.Visit)]
    protected virtual void VisitReturn(PyReturn node, TContext ctx) => VisitSmallStat(node, ctx);

    [DelegateRequest(0, 257, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturn(PyReturn node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 257, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturn(PyReturn node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 257, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturn(PyReturn node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 257, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturn(PyReturn node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PySimpleStat is the only type in this set that forwards to the Stat hooks rather than
    /// SmallStat. The SmallStat override from the trace above therefore never runs for a
    /// PySimpleStat. Catching both kinds needs overrides of both group hooks, or of this type's own
    /// hooks.
    /// </summary>
    [DelegateRequest(0, 258, VisitorRequest.Visit)]
    protected virtual void VisitSimpleStat(PySimpleStat node, TContext ctx) => VisitStat(node, ctx);

    [DelegateRequest(0, 258, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimpleStat(PySimpleStat node, TContext ctx) => BeforeChildrenStat(node, ctx);
    
    [DelegateRequest(0, 258, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimpleStat(PySimpleStat node, TContext ctx) => AfterChildrenStat(node, ctx);
    
    /// <summary>
    /// EnterNodeSimpleStat passes the node to EnterNodeStat, one level broader than the SmallStat
    /// group the preceding types use. Keep this difference in mind before moving shared handling
    /// from one group hook to another.
    /// </summary>
    [DelegateRequest(0, 258, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimpleStat(PySimpleStat node, TContext ctx) => EnterNodeStat(node, ctx);

    [DelegateRequest(0, 258, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimpleStat(PySimpleStat node, TContext ctx) => ExitNodeStat(node, ctx);

    /// <summary>
    /// PyStarExprs forwards to SmallStat like PyPass and PyReturn, under attribute number 259. All
    /// five phases stay paired with the same-named group phase.
    /// </summary>
    [DelegateRequest(0, 259, VisitorRequest.Visit)]
    protected virtual void VisitStarExprs(PyStarExprs node, TContext ctx) => VisitSmallStat(node, ctx);

    [DelegateRequest(0, 259, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarExprs(PyStarExprs node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 259, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarExprs(PyStarExprs node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 259, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarExprs(PyStarExprs node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 259, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarExprs(PyStarExprs node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PyUnsupportedStat also falls through to the SmallStat hooks by default. A provider that
    /// needs to treat this node type on its own has to override the hooks here. Overriding only the
    /// group hooks would also affect every other small statement.
    /// </summary>
    [DelegateRequest(0, 260, VisitorRequest.Visit)]
    protected virtual void VisitUnsupportedStat(PyUnsupportedStat node, TContext ctx) => VisitSmallStat(node, ctx);

    [DelegateRequest(0, 260, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnsupportedStat(PyUnsupportedStat node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 260, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnsupportedStat(PyUnsupportedStat node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 260, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnsupportedStat(PyUnsupportedStat node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 260, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnsupportedStat(PyUnsupportedStat node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PyYieldStat forwards to SmallStat. This group covers eight node types in this set: migration
    /// note, nonlocal, pass, return, star expressions, unsupported, yield and raise. An override of
    /// a SmallStat hook reaches all eight unless one of them overrides its own hook.
    /// </summary>
    [DelegateRequest(0, 261, VisitorRequest.Visit)]
    protected virtual void VisitYieldStat(PyYieldStat node, TContext ctx) => VisitSmallStat(node, ctx);

    [DelegateRequest(0, 261, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenYieldStat(PyYieldStat node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 261, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenYieldStat(PyYieldStat node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 261, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeYieldStat(PyYieldStat node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 261, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeYieldStat(PyYieldStat node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PyFromExpr is the first type here whose hooks forward to the Compound group instead of a
    /// statement group. Compound overrides apply to it, and SmallStat or Stat overrides do not.
    /// </summary>
    [DelegateRequest(0, 262, VisitorRequest.Visit)]
    protected virtual void VisitFromExpr(PyFromExpr node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 262, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFromExpr(PyFromExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 262, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFromExpr(PyFromExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 262, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFromExpr(PyFromExpr node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 262, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFromExpr(PyFromExpr node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PyRaise goes to SmallStat, while PyRaiseExpr below goes to Compound under a different
    /// attribute number. A provider that wants both raise forms handled together must cover both
    /// the SmallStat and the Compound hooks, or the two types' own hooks.
    /// </summary>
    [DelegateRequest(0, 263, VisitorRequest.Visit)]
    protected virtual void VisitRaise(PyRaise node, TContext ctx) => VisitSmallStat(node, ctx);

    [DelegateRequest(0, 263, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRaise(PyRaise node, TContext ctx) => BeforeChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 263, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRaise(PyRaise node, TContext ctx) => AfterChildrenSmallStat(node, ctx);
    
    [DelegateRequest(0, 263, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRaise(PyRaise node, TContext ctx) => EnterNodeSmallStat(node, ctx);

    [DelegateRequest(0, 263, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRaise(PyRaise node, TContext ctx) => ExitNodeSmallStat(node, ctx);

    /// <summary>
    /// PyRaiseExpr uses attribute number 264, one above PyRaise. Its five hooks all forward to
    /// Compound hooks, so they share handling with the function call and Test types rather than
    /// with PyRaise.
    /// </summary>
    [DelegateRequest(0, 264, VisitorRequest.Visit)]
    protected virtual void VisitRaiseExpr(PyRaiseExpr node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 264, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRaiseExpr(PyRaiseExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 264, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRaiseExpr(PyRaiseExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 264, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRaiseExpr(PyRaiseExpr node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 264, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRaiseExpr(PyRaiseExpr node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PyFuncCall is handled as a Compound. PyTailFuncCall further down is routed to the Tail
    /// group. An override meant for every function call node has to account for both routes.
    /// </summary>
    [DelegateRequest(0, 265, VisitorRequest.Visit)]
    protected virtual void VisitFuncCall(PyFuncCall node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 265, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFuncCall(PyFuncCall node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 265, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFuncCall(PyFuncCall node, TContext ctx) => AfterChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 265, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFuncCall(PyFuncCall node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 265, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFuncCall(PyFuncCall node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The five Tail types, numbered 266 to 270, forward to the Tail group hooks. Overriding, for
    /// example, VisitTail reaches arguments, slices, dotted names, calls and generator expressions
    /// in that position unless their own hooks are overridden.
    /// </summary>
    [DelegateRequest(0, 266, VisitorRequest.Visit)]
    protected virtual void VisitTailArguments(PyTailArguments node, TContext ctx) => VisitTail(node, ctx);

    [DelegateRequest(0, 266, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTailArguments(PyTailArguments node, TContext ctx) => BeforeChildrenTail(node, ctx);
    
    [DelegateRequest(0, 266, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTailArguments(PyTailArguments node, TContext ctx) => AfterChildrenTail(node, ctx);
    
    [DelegateRequest(0, 266, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTailArguments(PyTailArguments node, TContext ctx) => EnterNodeTail(node, ctx);

    [DelegateRequest(0, 266, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTailArguments(PyTailArguments node, TContext ctx) => ExitNodeTail(node, ctx);

    /// <summary>
    /// PyTailBSlices uses attribute number 267 for all five hooks and forwards each phase to the
    /// Tail hook with the same phase name.
    /// </summary>
    [DelegateRequest(0, 267, VisitorRequest.Visit)]
    protected virtual void VisitTailBSlices(PyTailBSlices node, TContext ctx) => VisitTail(node, ctx);

    [DelegateRequest(0, 267, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTailBSlices(PyTailBSlices node, TContext ctx) => BeforeChildrenTail(node, ctx);
    
    [DelegateRequest(0, 267, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTailBSlices(PyTailBSlices node, TContext ctx) => AfterChildrenTail(node, ctx);
    
    [DelegateRequest(0, 267, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTailBSlices(PyTailBSlices node, TContext ctx) => EnterNodeTail(node, ctx);

    [DelegateRequest(0, 267, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTailBSlices(PyTailBSlices node, TContext ctx) => ExitNodeTail(node, ctx);

    /// <summary>
    /// A provider that overrides EnterNodeTailDotName and still wants the shared Tail handling must
    /// call base.EnterNodeTailDotName or EnterNodeTail itself. Without that call, EnterNodeTail is
    /// skipped for this type alone.
    /// </summary>
    [DelegateRequest(0, 268, VisitorRequest.Visit)]
    protected virtual void VisitTailDotName(PyTailDotName node, TContext ctx) => VisitTail(node, ctx);

    [DelegateRequest(0, 268, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTailDotName(PyTailDotName node, TContext ctx) => BeforeChildrenTail(node, ctx);
    
    [DelegateRequest(0, 268, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTailDotName(PyTailDotName node, TContext ctx) => AfterChildrenTail(node, ctx);
    
    [DelegateRequest(0, 268, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTailDotName(PyTailDotName node, TContext ctx) => EnterNodeTail(node, ctx);

    [DelegateRequest(0, 268, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTailDotName(PyTailDotName node, TContext ctx) => ExitNodeTail(node, ctx);

    /// <summary>
    /// Trace: for a PyTailFuncCall in the Visit phase, VisitTailFuncCall runs, then VisitTail.
    /// VisitCompound is not reached through this path, unlike for PyFuncCall at 265.
    /// </summary>
    [DelegateRequest(0, 269, VisitorRequest.Visit)]
    protected virtual void VisitTailFuncCall(PyTailFuncCall node, TContext ctx) => VisitTail(node, ctx);

    [DelegateRequest(0, 269, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTailFuncCall(PyTailFuncCall node, TContext ctx) => BeforeChildrenTail(node, ctx);
    
    [DelegateRequest(0, 269, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTailFuncCall(PyTailFuncCall node, TContext ctx) => AfterChildrenTail(node, ctx);
    
    [DelegateRequest(0, 269, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTailFuncCall(PyTailFuncCall node, TContext ctx) => EnterNodeTail(node, ctx);

    [DelegateRequest(0, 269, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTailFuncCall(PyTailFuncCall node, TContext ctx) => ExitNodeTail(node, ctx);

    /// <summary>
    /// PyTailGenExp closes the Tail group at 270. From 271 on, every type in this set forwards to
    /// Compound.
    /// </summary>
    [DelegateRequest(0, 270, VisitorRequest.Visit)]
    protected virtual void VisitTailGenExp(PyTailGenExp node, TContext ctx) => VisitTail(node, ctx);

    [DelegateRequest(0, 270, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTailGenExp(PyTailGenExp node, TContext ctx) => BeforeChildrenTail(node, ctx);
    
    [DelegateRequest(0, 270, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTailGenExp(PyTailGenExp node, TContext ctx) => AfterChildrenTail(node, ctx);
    
    [DelegateRequest(0, 270, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTailGenExp(PyTailGenExp node, TContext ctx) => EnterNodeTail(node, ctx);

    [DelegateRequest(0, 270, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTailGenExp(PyTailGenExp node, TContext ctx) => ExitNodeTail(node, ctx);

    /// <summary>
    /// PyTestArguments starts a run of Test node types, 271 to 277. All seven forward to the
    /// Compound hooks, the same group as PyFuncCall and PyFromExpr.
    /// </summary>
    [DelegateRequest(0, 271, VisitorRequest.Visit)]
    protected virtual void VisitTestArguments(PyTestArguments node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 271, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTestArguments(PyTestArguments node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 271, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTestArguments(PyTestArguments node, TContext ctx) => AfterChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 271, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTestArguments(PyTestArguments node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 271, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTestArguments(PyTestArguments node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PyTestDelStatNewLine is routed to Compound and not to either statement group. A handler
    /// written only on the SmallStat or Stat hooks will not see it.
    /// </summary>
    [DelegateRequest(0, 272, VisitorRequest.Visit)]
    protected virtual void VisitTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 272, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 272, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx) => AfterChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 272, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 272, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTestDelStatNewLine(PyTestDelStatNewLine node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PyTestDelStatSemiColon has the same forwarding as its NewLine sibling at 272 but its own
    /// attribute number, 273. A derived provider can therefore handle the two separately by
    /// overriding one type's hooks.
    /// </summary>
    [DelegateRequest(0, 273, VisitorRequest.Visit)]
    protected virtual void VisitTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 273, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    
    [DelegateRequest(0, 273, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx) => AfterChildrenCompound(node, ctx);

    // Added: the hooks of the last compound kinds (273 to 277), cut off at the end of this file in the first
    // commit; the delegates in PyDelegateProvider.AssignOperatorToLambdaKwdsHooks.cs call them. Written in the form of the hooks above.
    [DelegateRequest(0, 273, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Like every hook in this set, its body only forwards. The hooks can be overridden phase by
    /// phase without changing what the other four phases do for this type.
    /// </summary>
    [DelegateRequest(0, 273, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTestDelStatSemiColon(PyTestDelStatSemiColon node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PyTestTPrimaryDot, numbered 274, forwards each of its five phases to the same-named Compound
    /// hook.
    /// </summary>
    [DelegateRequest(0, 274, VisitorRequest.Visit)]
    protected virtual void VisitTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 274, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 274, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 274, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 274, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTestTPrimaryDot(PyTestTPrimaryDot node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The attribute number 275 appears on exactly these five methods. Copying a block to add a new
    /// type means changing the number on all five hooks together, so no two types share one.
    /// </summary>
    [DelegateRequest(0, 275, VisitorRequest.Visit)]
    protected virtual void VisitTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 275, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 275, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 275, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 275, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTestTPrimaryDotNameComma(PyTestTPrimaryDotNameComma node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PyTestTPrimarySuffixDot forwards to Compound under 276, like the surrounding Test types.
    /// </summary>
    [DelegateRequest(0, 276, VisitorRequest.Visit)]
    protected virtual void VisitTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 276, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 276, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 276, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 276, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTestTPrimarySuffixDot(PyTestTPrimarySuffixDot node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PyTestTPSDotNameLpar, numbered 277, is the highest number in this set. Its hooks forward to
    /// Compound like the other Test types.
    /// </summary>
    [DelegateRequest(0, 277, VisitorRequest.Visit)]
    protected virtual void VisitTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 277, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 277, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 277, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Without an override, ExitNodeTestTPSDotNameLpar does exactly what ExitNodeCompound does for
    /// this node.
    /// </summary>
    [DelegateRequest(0, 277, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTestTPSDotNameLpar(PyTestTPSDotNameLpar node, TContext ctx) => ExitNodeCompound(node, ctx);
}
