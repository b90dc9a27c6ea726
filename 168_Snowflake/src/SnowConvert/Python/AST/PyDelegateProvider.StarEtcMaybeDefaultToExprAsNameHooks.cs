/*
 * Routes visitor hooks for a run of Python syntax node types to the hooks of broader node
 * categories, so a subclass can react either to one concrete node type or to every node of a
 * category. Each hook is a protected virtual method tagged with a DelegateRequest attribute naming
 * a VisitorRequest phase, and its body hands the same node and context to the category hook of
 * that same phase. The StarEtc variants go to the StarEtc hooks, the type comment suffixes to
 * TypeCommentSuffix, four assignment forms to Assignment, Except to SmallStat, and the rest to
 * Compound. Nothing is stored here, and ctx passes through unchanged, so any data shared between
 * phases must live in the TContext object the caller supplies.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

/// <summary>
/// This class serves as a base for any delegate provider managing Python AST. It inherits from the 
/// <see cref="DelegateProviderBase{TContext}"/> class, which provides the functionality to manage 
/// delegate actions that are executed before, after, or while visiting nodes in the Python syntax tree. 
/// This class defines actions that will be triggered for each specific node in the tree, as well as 
/// events that occur before or after visiting children nodes.
/// </summary>
/// <typeparam name="TContext">
/// Represents the context that is passed along with each visit. This allows contextual information 
/// to be passed between actions and nodes during visits.
/// </typeparam>
public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Every hook for PyStarEtcMaybeDefault carries 216 as its second attribute argument, and only
    /// the VisitorRequest value tells them apart. The file pairs one such number with each node
    /// type throughout, rising by one per type from 216 to 234, so a hook added for one of these
    /// types should reuse its siblings' number.
    /// </summary>
    [DelegateRequest(0, 216, VisitorRequest.Visit)]
    protected virtual void VisitStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx)
    {
        // The call compiles only because PyStarEtcMaybeDefault converts to the parameter type of
        // VisitStarEtc. A subclass that overrides just VisitStarEtc therefore also handles this
        // variant. Overriding this method without calling base breaks that route for this node
        // type alone.
        VisitStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 216, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx)
    {
    // This has the same forwarding shape as the Visit hook but is bound to the BeforeChildren
    // phase. Category logic placed in BeforeChildrenStarEtc receives this node without any change.
    BeforeChildrenStarEtc(node, ctx);
    }

    [DelegateRequest(0, 216, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx)
    {
    // Code in AfterChildrenStarEtc cannot tell from the call whether it came from this hook or
    // from another StarEtc variant. If it needs to know, it must test the runtime type of node.
    AfterChildrenStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 216, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx)
    {
        // EnterNode and ExitNode are registered separately from BeforeChildren and AfterChildren.
        // An override meant to cover every phase of this node has to replace each of the five
        // methods.
        EnterNodeStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 216, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx)
    {
        ExitNodeStarEtc(node, ctx);
    }

    /// <summary>
    /// PyStarEtcNoDefault uses 217 and shares all five StarEtc category hooks with the MaybeDefault
    /// and NoDefaultStar variants. One override of a StarEtc hook therefore changes the behaviour
    /// for all three node types in that phase.
    /// </summary>
    [DelegateRequest(0, 217, VisitorRequest.Visit)]
    protected virtual void VisitStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx)
    {
        // This forwards unchanged, so a subclass hook for PyStarEtcNoDefault that calls base runs
        // the shared StarEtc logic after its own code or before it, depending on where base is
        // called.
        VisitStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 217, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx)
    {
    BeforeChildrenStarEtc(node, ctx);
    }

    [DelegateRequest(0, 217, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx)
    {
    // The phase named in the attribute matches the phase of the category hook called. Mixing them,
    // for example calling BeforeChildrenStarEtc here, would run category code in the wrong phase.
    AfterChildrenStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 217, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx)
    {
        EnterNodeStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 217, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx)
    {
        ExitNodeStarEtc(node, ctx);
    }

    /// <summary>
    /// PyStarEtcNoDefaultStar, with the number 218, is the last StarEtc variant in this file. Its
    /// hooks follow the same one-to-one phase mapping onto the StarEtc category.
    /// </summary>
    [DelegateRequest(0, 218, VisitorRequest.Visit)]
    protected virtual void VisitStarEtcNoDefaultStar(PyStarEtcNoDefaultStar node, TContext ctx)
    {
        VisitStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 218, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarEtcNoDefaultStar(PyStarEtcNoDefaultStar node, TContext ctx)
    {
    BeforeChildrenStarEtc(node, ctx);
    }

    [DelegateRequest(0, 218, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarEtcNoDefaultStar(PyStarEtcNoDefaultStar node, TContext ctx)
    {
    AfterChildrenStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 218, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarEtcNoDefaultStar(PyStarEtcNoDefaultStar node, TContext ctx)
    {
        // The node and ctx are passed on as received. Any state that EnterNodeStarEtc leaves in
        // ctx is visible to the hooks of later phases only because this same context object is
        // reused.
        EnterNodeStarEtc(node, ctx);
    }

    
    [DelegateRequest(0, 218, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarEtcNoDefaultStar(PyStarEtcNoDefaultStar node, TContext ctx)
    {
        ExitNodeStarEtc(node, ctx);
    }

    /// <summary>
    /// PyTypeCommentSuffixComma, with the number 219, is routed to the TypeCommentSuffix category
    /// rather than to Compound. Overrides written against Compound will not see this node through
    /// this hook.
    /// </summary>
    [DelegateRequest(0, 219, VisitorRequest.Visit)]
    protected virtual void VisitTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx)
    {
        // Both type comment suffix forms, Comma and Single, funnel into VisitTypeCommentSuffix.
        // Logic common to them belongs in that category hook, and logic for one form belongs here.
        VisitTypeCommentSuffix(node, ctx);
    }

    
    [DelegateRequest(0, 219, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx)
    {
    BeforeChildrenTypeCommentSuffix(node, ctx);
    }

    [DelegateRequest(0, 219, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx)
    {
    AfterChildrenTypeCommentSuffix(node, ctx);
    }

    
    [DelegateRequest(0, 219, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx)
    {
        EnterNodeTypeCommentSuffix(node, ctx);
    }

    
    [DelegateRequest(0, 219, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx)
    {
        ExitNodeTypeCommentSuffix(node, ctx);
    }

    /// <summary>
    /// PyTypeCommentSuffixSingle takes the number 220 and mirrors the Comma hooks phase for phase,
    /// forwarding to the same five TypeCommentSuffix hooks.
    /// </summary>
    [DelegateRequest(0, 220, VisitorRequest.Visit)]
    protected virtual void VisitTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx)
    {
        VisitTypeCommentSuffix(node, ctx);
    }

    
    [DelegateRequest(0, 220, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx)
    {
    BeforeChildrenTypeCommentSuffix(node, ctx);
    }

    [DelegateRequest(0, 220, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx)
    {
    // AfterChildrenTypeCommentSuffix is reached from both suffix forms, so a change there affects
    // Comma and Single nodes alike.
    AfterChildrenTypeCommentSuffix(node, ctx);
    }

    
    [DelegateRequest(0, 220, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx)
    {
        EnterNodeTypeCommentSuffix(node, ctx);
    }

    
    [DelegateRequest(0, 220, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx)
    {
        ExitNodeTypeCommentSuffix(node, ctx);
    }

    /// <summary>
    /// PyAugAssign (221) goes to the Compound category, while PyAssignAugAssign further down goes
    /// to Assignment. A subclass interested in both kinds of node must hook both categories or the
    /// specific methods.
    /// </summary>
    [DelegateRequest(0, 221, VisitorRequest.Visit)]
    protected virtual void VisitAugAssign(PyAugAssign node, TContext ctx)
    {
        // This is the first of the Compound-routed types in the file. Every node routed to
        // VisitCompound arrives there with its own concrete type, so Compound handlers must branch
        // on the runtime type to treat one kind differently.
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 221, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAugAssign(PyAugAssign node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 221, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAugAssign(PyAugAssign node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    [DelegateRequest(0, 221, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAugAssign(PyAugAssign node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    
    [DelegateRequest(0, 221, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAugAssign(PyAugAssign node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyCommaExpr takes the number 222 and is routed to Compound in every phase. Nothing in these
    /// hooks inspects the node's children, so the order of child visits depends entirely on the
    /// visitor that calls them.
    /// </summary>
    [DelegateRequest(0, 222, VisitorRequest.Visit)]
    protected virtual void VisitCommaExpr(PyCommaExpr node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 222, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommaExpr(PyCommaExpr node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 222, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommaExpr(PyCommaExpr node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    [DelegateRequest(0, 222, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommaExpr(PyCommaExpr node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    
    [DelegateRequest(0, 222, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommaExpr(PyCommaExpr node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyAssignAnnotatedRhs, with the number 223, is sent to Compound rather than Assignment, even
    /// though the four Assign-prefixed types that follow it use Assignment.
    /// </summary>
    [DelegateRequest(0, 223, VisitorRequest.Visit)]
    protected virtual void VisitAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 223, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 223, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    [DelegateRequest(0, 223, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    
    [DelegateRequest(0, 223, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignAnnotatedRhs(PyAssignAnnotatedRhs node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyAssignAugAssign (224) opens the group of four types routed to the Assignment category,
    /// running through PyAssignStar at 228. An override of an Assignment hook reaches every one of
    /// them.
    /// </summary>
    [DelegateRequest(0, 224, VisitorRequest.Visit)]
    protected virtual void VisitAssignAugAssign(PyAssignAugAssign node, TContext ctx)
    {
        // VisitAssignment receives the node as its concrete subtype. Code there can therefore
        // distinguish augmented, named, single, subscripted and starred assignment forms by type
        // checks when needed.
        VisitAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 224, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignAugAssign(PyAssignAugAssign node, TContext ctx)
    {
    BeforeChildrenAssignment(node, ctx);
    }

    [DelegateRequest(0, 224, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignAugAssign(PyAssignAugAssign node, TContext ctx)
    {
    AfterChildrenAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 224, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignAugAssign(PyAssignAugAssign node, TContext ctx)
    {
        EnterNodeAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 224, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignAugAssign(PyAssignAugAssign node, TContext ctx)
    {
        ExitNodeAssignment(node, ctx);
    }

    /// <summary>
    /// PyAssignName takes the number 225 and is routed to Assignment in all five phases, exactly as
    /// the neighbouring assignment forms are.
    /// </summary>
    [DelegateRequest(0, 225, VisitorRequest.Visit)]
    protected virtual void VisitAssignName(PyAssignName node, TContext ctx)
    {
        VisitAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 225, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignName(PyAssignName node, TContext ctx)
    {
    BeforeChildrenAssignment(node, ctx);
    }

    [DelegateRequest(0, 225, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignName(PyAssignName node, TContext ctx)
    {
    AfterChildrenAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 225, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignName(PyAssignName node, TContext ctx)
    {
        EnterNodeAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 225, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignName(PyAssignName node, TContext ctx)
    {
        ExitNodeAssignment(node, ctx);
    }

    /// <summary>
    /// PyAssignSingle (226) also forwards to the Assignment hooks. To give it behaviour of its own
    /// in one phase, override only the matching method here and call base if the shared Assignment
    /// logic should still run.
    /// </summary>
    [DelegateRequest(0, 226, VisitorRequest.Visit)]
    protected virtual void VisitAssignSingle(PyAssignSingle node, TContext ctx)
    {
        VisitAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 226, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignSingle(PyAssignSingle node, TContext ctx)
    {
    BeforeChildrenAssignment(node, ctx);
    }

    [DelegateRequest(0, 226, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignSingle(PyAssignSingle node, TContext ctx)
    {
    AfterChildrenAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 226, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignSingle(PyAssignSingle node, TContext ctx)
    {
        EnterNodeAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 226, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignSingle(PyAssignSingle node, TContext ctx)
    {
        ExitNodeAssignment(node, ctx);
    }

    /// <summary>
    /// PyAssignSingleSubs (227) follows the same Assignment routing. The attribute number differs
    /// from that of PyAssignSingle even though both forward to identical category hooks.
    /// </summary>
    [DelegateRequest(0, 227, VisitorRequest.Visit)]
    protected virtual void VisitAssignSingleSubs(PyAssignSingleSubs node, TContext ctx)
    {
        VisitAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 227, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignSingleSubs(PyAssignSingleSubs node, TContext ctx)
    {
    BeforeChildrenAssignment(node, ctx);
    }

    [DelegateRequest(0, 227, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignSingleSubs(PyAssignSingleSubs node, TContext ctx)
    {
    AfterChildrenAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 227, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignSingleSubs(PyAssignSingleSubs node, TContext ctx)
    {
        EnterNodeAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 227, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignSingleSubs(PyAssignSingleSubs node, TContext ctx)
    {
        ExitNodeAssignment(node, ctx);
    }

    /// <summary>
    /// PyAssignStar, with the number 228, is the last type routed to Assignment. After it the file
    /// returns to the Compound category.
    /// </summary>
    [DelegateRequest(0, 228, VisitorRequest.Visit)]
    protected virtual void VisitAssignStar(PyAssignStar node, TContext ctx)
    {
        VisitAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 228, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignStar(PyAssignStar node, TContext ctx)
    {
    BeforeChildrenAssignment(node, ctx);
    }

    [DelegateRequest(0, 228, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignStar(PyAssignStar node, TContext ctx)
    {
    AfterChildrenAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 228, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignStar(PyAssignStar node, TContext ctx)
    {
        EnterNodeAssignment(node, ctx);
    }

    
    [DelegateRequest(0, 228, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignStar(PyAssignStar node, TContext ctx)
    {
        ExitNodeAssignment(node, ctx);
    }

    /// <summary>
    /// PyStarTargetsAssign (229) forwards to Compound despite its name, so Assignment-level
    /// overrides do not see this node through this hook.
    /// </summary>
    [DelegateRequest(0, 229, VisitorRequest.Visit)]
    protected virtual void VisitStarTargetsAssign(PyStarTargetsAssign node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 229, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarTargetsAssign(PyStarTargetsAssign node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 229, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarTargetsAssign(PyStarTargetsAssign node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    [DelegateRequest(0, 229, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarTargetsAssign(PyStarTargetsAssign node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    
    [DelegateRequest(0, 229, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarTargetsAssign(PyStarTargetsAssign node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyAsName (230) and PyExprAsName (234) both route to Compound in the phases shown. A Compound
    /// override therefore handles both unless one of these specific hooks is overridden.
    /// </summary>
    [DelegateRequest(0, 230, VisitorRequest.Visit)]
    protected virtual void VisitAsName(PyAsName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 230, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsName(PyAsName node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 230, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsName(PyAsName node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    [DelegateRequest(0, 230, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsName(PyAsName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    
    [DelegateRequest(0, 230, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsName(PyAsName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyExcept, with the number 231, is the only type here routed to the SmallStat category.
    /// PyExcepts and PyExceptStarBlock, which come next, go to Compound, so handlers for the
    /// several except node types live in two different categories.
    /// </summary>
    [DelegateRequest(0, 231, VisitorRequest.Visit)]
    protected virtual void VisitExcept(PyExcept node, TContext ctx)
    {
        // VisitSmallStat must accept a PyExcept for this call to compile. Changing that hook's
        // parameter type would break this forwarding line.
        VisitSmallStat(node, ctx);
    }

    
    [DelegateRequest(0, 231, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExcept(PyExcept node, TContext ctx)
    {
    BeforeChildrenSmallStat(node, ctx);
    }

    [DelegateRequest(0, 231, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExcept(PyExcept node, TContext ctx)
    {
    AfterChildrenSmallStat(node, ctx);
    }

    
    [DelegateRequest(0, 231, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExcept(PyExcept node, TContext ctx)
    {
        EnterNodeSmallStat(node, ctx);
    }

    
    [DelegateRequest(0, 231, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExcept(PyExcept node, TContext ctx)
    {
        ExitNodeSmallStat(node, ctx);
    }

    /// <summary>
    /// PyExcepts takes the number 232 and routes to Compound in every phase. It does not pass
    /// through the Except hooks above.
    /// </summary>
    [DelegateRequest(0, 232, VisitorRequest.Visit)]
    protected virtual void VisitExcepts(PyExcepts node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 232, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExcepts(PyExcepts node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 232, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExcepts(PyExcepts node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    [DelegateRequest(0, 232, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExcepts(PyExcepts node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    
    [DelegateRequest(0, 232, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExcepts(PyExcepts node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyExceptStarBlock (233) is also handled through Compound, separately from both PyExcept and
    /// PyExcepts.
    /// </summary>
    [DelegateRequest(0, 233, VisitorRequest.Visit)]
    protected virtual void VisitExceptStarBlock(PyExceptStarBlock node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 233, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptStarBlock(PyExceptStarBlock node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 233, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExceptStarBlock(PyExceptStarBlock node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    [DelegateRequest(0, 233, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExceptStarBlock(PyExceptStarBlock node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    
    [DelegateRequest(0, 233, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExceptStarBlock(PyExceptStarBlock node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// PyExprAsName takes the number 234, the last in this file, and forwards to Compound like the
    /// other types with names ending in AsName.
    /// </summary>
    [DelegateRequest(0, 234, VisitorRequest.Visit)]
    protected virtual void VisitExprAsName(PyExprAsName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    
    [DelegateRequest(0, 234, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprAsName(PyExprAsName node, TContext ctx)
    {
    BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 234, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprAsName(PyExprAsName node, TContext ctx)
    {
    AfterChildrenCompound(node, ctx);
    }

    
    /// <summary>
    /// This method is registered for the EnterNode phase and passes the node and context on
    /// unchanged, as the EnterNode hooks of the other Compound-routed types do.
    /// </summary>
    [DelegateRequest(0, 234, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprAsName(PyExprAsName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
}
