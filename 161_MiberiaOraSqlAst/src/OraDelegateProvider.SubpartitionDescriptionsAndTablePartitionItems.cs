/*
 * Routes visitor callbacks for a run of AST node types to shared, more general handlers of the
 * same provider. Each node type gets up to five protected virtual methods, one per VisitorRequest
 * kind, and each method carries a DelegateRequest attribute holding the constant 1, a number
 * shared by that type's methods, and the request kind. Every method passes its node and context on
 * unchanged to the general handler of the matching kind. Most types go to the Compound handlers,
 * the three sequence types go to SubpartsSequence, and the partition item types go to
 * TablePartitionDescriptionItem. No state is read or kept here; ctx flows through exactly as
 * received.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// OraDirectoryLocation has a single handler, numbered 423, for the ExitNode kind. It delegates
    /// to ExitNodeCompound, so a subclass that overrides ExitNodeCompound also changes exit
    /// handling for this node, unless it overrides this method as well.
    /// </summary>
    [DelegateRequest(1, 423, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDirectoryLocation(OraDirectoryLocation node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraIndividualHashSubpartsSequence, numbered 424, is routed to the SubpartsSequence family
    /// instead of Compound. Its handlers therefore share behaviour with the other two sequence
    /// types, 426 and 428. An override of VisitSubpartsSequence reaches all three at once.
    /// Overriding only this method isolates the one type.
    /// </summary>
    [DelegateRequest(1, 424, VisitorRequest.Visit)]
    protected virtual void VisitIndividualHashSubpartsSequence(OraIndividualHashSubpartsSequence node, TContext ctx)
    { VisitSubpartsSequence(node, ctx); }

    /// <summary>
    /// BeforeChildren and AfterChildren bracket the children of the same node. If a subclass
    /// overrides one of them without calling the base, the other still forwards to its
    /// SubpartsSequence counterpart. The shared pair then sees only half of the bracket for this
    /// node type.
    /// </summary>
    [DelegateRequest(1, 424, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndividualHashSubpartsSequence(OraIndividualHashSubpartsSequence node, TContext ctx)
    { BeforeChildrenSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 424, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndividualHashSubpartsSequence(OraIndividualHashSubpartsSequence node, TContext ctx)
    { AfterChildrenSubpartsSequence(node, ctx); }

    /// <summary>
    /// The EnterNode and ExitNode handlers form a similar pair. Overriding EnterNode alone leaves
    /// ExitNode still calling ExitNodeSubpartsSequence. Any setup the shared handlers expect to
    /// undo on exit would then be missing for this type.
    /// </summary>
    [DelegateRequest(1, 424, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndividualHashSubpartsSequence(OraIndividualHashSubpartsSequence node, TContext ctx)
    { EnterNodeSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 424, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndividualHashSubpartsSequence(OraIndividualHashSubpartsSequence node, TContext ctx)
    { ExitNodeSubpartsSequence(node, ctx); }

    /// <summary>
    /// A single OraListSubpartitionDesc, numbered 425, is treated as a plain compound. Its
    /// container type, 426, goes to the SubpartsSequence handlers. So an element and the sequence
    /// holding it reach different shared handlers, and changing one family does not affect the
    /// other.
    /// </summary>
    [DelegateRequest(1, 425, VisitorRequest.Visit)]
    protected virtual void VisitListSubpartitionDesc(OraListSubpartitionDesc node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 425, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenListSubpartitionDesc(OraListSubpartitionDesc node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 425, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenListSubpartitionDesc(OraListSubpartitionDesc node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 425, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeListSubpartitionDesc(OraListSubpartitionDesc node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 425, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeListSubpartitionDesc(OraListSubpartitionDesc node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraListSubpartitionDescSequence, numbered 426, follows the same five-way forwarding as 424.
    /// Each kind maps to the SubpartsSequence handler of that kind: Visit to VisitSubpartsSequence,
    /// BeforeChildren to BeforeChildrenSubpartsSequence, and so on. The node is passed as is, so
    /// the call compiles only while this type stays assignable to those handlers' parameter.
    /// </summary>
    [DelegateRequest(1, 426, VisitorRequest.Visit)]
    protected virtual void VisitListSubpartitionDescSequence(OraListSubpartitionDescSequence node, TContext ctx)
    { VisitSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 426, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenListSubpartitionDescSequence(OraListSubpartitionDescSequence node, TContext ctx)
    { BeforeChildrenSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 426, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenListSubpartitionDescSequence(OraListSubpartitionDescSequence node, TContext ctx)
    { AfterChildrenSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 426, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeListSubpartitionDescSequence(OraListSubpartitionDescSequence node, TContext ctx)
    { EnterNodeSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 426, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeListSubpartitionDescSequence(OraListSubpartitionDescSequence node, TContext ctx)
    { ExitNodeSubpartsSequence(node, ctx); }

    /// <summary>
    /// OraRangeSubpartitionDesc, numbered 427, mirrors 425. Each of its five kinds delegates to the
    /// Compound handler of the same kind. With no overrides, a Visit on this node behaves exactly
    /// like VisitCompound on any other compound node.
    /// </summary>
    [DelegateRequest(1, 427, VisitorRequest.Visit)]
    protected virtual void VisitRangeSubpartitionDesc(OraRangeSubpartitionDesc node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 427, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRangeSubpartitionDesc(OraRangeSubpartitionDesc node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 427, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRangeSubpartitionDesc(OraRangeSubpartitionDesc node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 427, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRangeSubpartitionDesc(OraRangeSubpartitionDesc node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 427, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRangeSubpartitionDesc(OraRangeSubpartitionDesc node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraRangeSubpartitionDescSequence, numbered 428, closes the trio of sequence types that use
    /// SubpartsSequence. Pairs 425 and 426, and 427 and 428, each put the element on Compound and
    /// the sequence on SubpartsSequence.
    /// </summary>
    [DelegateRequest(1, 428, VisitorRequest.Visit)]
    protected virtual void VisitRangeSubpartitionDescSequence(OraRangeSubpartitionDescSequence node, TContext ctx)
    { VisitSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 428, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRangeSubpartitionDescSequence(OraRangeSubpartitionDescSequence node, TContext ctx)
    { BeforeChildrenSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 428, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRangeSubpartitionDescSequence(OraRangeSubpartitionDescSequence node, TContext ctx)
    { AfterChildrenSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 428, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRangeSubpartitionDescSequence(OraRangeSubpartitionDescSequence node, TContext ctx)
    { EnterNodeSubpartsSequence(node, ctx); }

    [DelegateRequest(1, 428, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRangeSubpartitionDescSequence(OraRangeSubpartitionDescSequence node, TContext ctx)
    { ExitNodeSubpartsSequence(node, ctx); }

    /// <summary>
    /// From 429 through 437, every node type maps all five kinds straight onto the Compound
    /// handlers. For example, a Visit request on an OraSubpartitionByHash runs
    /// VisitSubpartitionByHash, which calls VisitCompound(node, ctx). The result is whatever
    /// VisitCompound yields for that node and context.
    /// </summary>
    [DelegateRequest(1, 429, VisitorRequest.Visit)]
    protected virtual void VisitSubpartitionByHash(OraSubpartitionByHash node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 429, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubpartitionByHash(OraSubpartitionByHash node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 429, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubpartitionByHash(OraSubpartitionByHash node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 429, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubpartitionByHash(OraSubpartitionByHash node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 429, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubpartitionByHash(OraSubpartitionByHash node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraSubpartitionByHashSubpartitions, numbered 430, uses the same Compound forwarding as 429.
    /// Overriding a handler here changes only this type. Overriding the matching Compound handler
    /// changes this type along with every other type in the document that forwards to it.
    /// </summary>
    [DelegateRequest(1, 430, VisitorRequest.Visit)]
    protected virtual void VisitSubpartitionByHashSubpartitions(OraSubpartitionByHashSubpartitions node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 430, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubpartitionByHashSubpartitions(OraSubpartitionByHashSubpartitions node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 430, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubpartitionByHashSubpartitions(OraSubpartitionByHashSubpartitions node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 430, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubpartitionByHashSubpartitions(OraSubpartitionByHashSubpartitions node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 430, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubpartitionByHashSubpartitions(OraSubpartitionByHashSubpartitions node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraSubpartitionByList, numbered 431, forwards each kind to Compound with the node and ctx
    /// unchanged. Nothing here checks for a null node; whatever the Compound handler does with null
    /// applies here too.
    /// </summary>
    [DelegateRequest(1, 431, VisitorRequest.Visit)]
    protected virtual void VisitSubpartitionByList(OraSubpartitionByList node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 431, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubpartitionByList(OraSubpartitionByList node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 431, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubpartitionByList(OraSubpartitionByList node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 431, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubpartitionByList(OraSubpartitionByList node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 431, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubpartitionByList(OraSubpartitionByList node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraSubpartitionByRange, numbered 432, forwards in the same way. Each number in this document
    /// labels exactly one node type, and the numbers rise by one per type in the order the methods
    /// appear.
    /// </summary>
    [DelegateRequest(1, 432, VisitorRequest.Visit)]
    protected virtual void VisitSubpartitionByRange(OraSubpartitionByRange node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 432, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubpartitionByRange(OraSubpartitionByRange node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 432, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubpartitionByRange(OraSubpartitionByRange node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 432, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubpartitionByRange(OraSubpartitionByRange node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 432, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubpartitionByRange(OraSubpartitionByRange node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraSubPartitionOption, numbered 433, keeps the mixed capitalisation of its type name in
    /// every handler name. Code that refers to these methods must use that exact spelling.
    /// </summary>
    [DelegateRequest(1, 433, VisitorRequest.Visit)]
    protected virtual void VisitSubPartitionOption(OraSubPartitionOption node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 433, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubPartitionOption(OraSubPartitionOption node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 433, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubPartitionOption(OraSubPartitionOption node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 433, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubPartitionOption(OraSubPartitionOption node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 433, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubPartitionOption(OraSubPartitionOption node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraSubpartitionSequenceOptions, numbered 434, is a compound type and not one of the
    /// SubpartsSequence types. Its handlers go to Compound, so overrides of the SubpartsSequence
    /// family do not reach it.
    /// </summary>
    [DelegateRequest(1, 434, VisitorRequest.Visit)]
    protected virtual void VisitSubpartitionSequenceOptions(OraSubpartitionSequenceOptions node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 434, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubpartitionSequenceOptions(OraSubpartitionSequenceOptions node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 434, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubpartitionSequenceOptions(OraSubpartitionSequenceOptions node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 434, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubpartitionSequenceOptions(OraSubpartitionSequenceOptions node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 434, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubpartitionSequenceOptions(OraSubpartitionSequenceOptions node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraSubpartitionsOrSubpartitionTemplate, numbered 435, delegates each kind to Compound. The
    /// attribute's second argument must stay the same across its five methods, as it does for every
    /// other type here.
    /// </summary>
    [DelegateRequest(1, 435, VisitorRequest.Visit)]
    protected virtual void VisitSubpartitionsOrSubpartitionTemplate(OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 435, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubpartitionsOrSubpartitionTemplate(OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 435, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubpartitionsOrSubpartitionTemplate(OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 435, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubpartitionsOrSubpartitionTemplate(OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 435, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubpartitionsOrSubpartitionTemplate(OraSubpartitionsOrSubpartitionTemplate node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraSubpartitionTemplate, numbered 436, uses the same Compound forwarding. Because each
    /// handler is virtual, a subclass can give this type its own behaviour for any single kind
    /// while the other four keep the shared path.
    /// </summary>
    [DelegateRequest(1, 436, VisitorRequest.Visit)]
    protected virtual void VisitSubpartitionTemplate(OraSubpartitionTemplate node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 436, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubpartitionTemplate(OraSubpartitionTemplate node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 436, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubpartitionTemplate(OraSubpartitionTemplate node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 436, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubpartitionTemplate(OraSubpartitionTemplate node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 436, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubpartitionTemplate(OraSubpartitionTemplate node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// OraTableSubpartitioningClause, numbered 437, is the last type in the Compound run. Its five
    /// handlers delegate kind for kind, just like 429 through 436.
    /// </summary>
    [DelegateRequest(1, 437, VisitorRequest.Visit)]
    protected virtual void VisitTableSubpartitioningClause(OraTableSubpartitioningClause node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 437, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableSubpartitioningClause(OraTableSubpartitioningClause node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 437, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableSubpartitioningClause(OraTableSubpartitioningClause node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 437, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableSubpartitioningClause(OraTableSubpartitioningClause node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 437, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableSubpartitioningClause(OraTableSubpartitioningClause node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// From 438 on, the partition item types forward to the TablePartitionDescriptionItem handlers
    /// instead of Compound. An override of, say, VisitTablePartitionDescriptionItem then reaches
    /// 438, 439, 440 and 441 together.
    /// </summary>
    [DelegateRequest(1, 438, VisitorRequest.Visit)]
    protected virtual void VisitTablePartitionDeferredSegmentItem(OraTablePartitionDeferredSegmentItem node, TContext ctx)
    { VisitTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 438, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTablePartitionDeferredSegmentItem(OraTablePartitionDeferredSegmentItem node, TContext ctx)
    { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 438, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTablePartitionDeferredSegmentItem(OraTablePartitionDeferredSegmentItem node, TContext ctx)
    { AfterChildrenTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 438, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTablePartitionDeferredSegmentItem(OraTablePartitionDeferredSegmentItem node, TContext ctx)
    { EnterNodeTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 438, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTablePartitionDeferredSegmentItem(OraTablePartitionDeferredSegmentItem node, TContext ctx)
    { ExitNodeTablePartitionDescriptionItem(node, ctx); }

    /// <summary>
    /// OraTablePartitionDescriptionOptionItem, numbered 439, forwards all five kinds to the
    /// matching TablePartitionDescriptionItem handler. The node is passed unchanged, so that
    /// handler receives the concrete item instance.
    /// </summary>
    [DelegateRequest(1, 439, VisitorRequest.Visit)]
    protected virtual void VisitTablePartitionDescriptionOptionItem(OraTablePartitionDescriptionOptionItem node, TContext ctx)
    { VisitTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 439, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTablePartitionDescriptionOptionItem(OraTablePartitionDescriptionOptionItem node, TContext ctx)
    { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 439, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTablePartitionDescriptionOptionItem(OraTablePartitionDescriptionOptionItem node, TContext ctx)
    { AfterChildrenTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 439, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTablePartitionDescriptionOptionItem(OraTablePartitionDescriptionOptionItem node, TContext ctx)
    { EnterNodeTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 439, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTablePartitionDescriptionOptionItem(OraTablePartitionDescriptionOptionItem node, TContext ctx)
    { ExitNodeTablePartitionDescriptionItem(node, ctx); }

    /// <summary>
    /// OraTablePartitionIlmClauseItem, numbered 440, follows the same item forwarding. Each kind
    /// reaches the TablePartitionDescriptionItem handler of that kind, with ctx untouched.
    /// </summary>
    [DelegateRequest(1, 440, VisitorRequest.Visit)]
    protected virtual void VisitTablePartitionIlmClauseItem(OraTablePartitionIlmClauseItem node, TContext ctx)
    { VisitTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 440, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTablePartitionIlmClauseItem(OraTablePartitionIlmClauseItem node, TContext ctx)
    { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 440, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTablePartitionIlmClauseItem(OraTablePartitionIlmClauseItem node, TContext ctx)
    { AfterChildrenTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 440, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTablePartitionIlmClauseItem(OraTablePartitionIlmClauseItem node, TContext ctx)
    { EnterNodeTablePartitionDescriptionItem(node, ctx); }

    [DelegateRequest(1, 440, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTablePartitionIlmClauseItem(OraTablePartitionIlmClauseItem node, TContext ctx)
    { ExitNodeTablePartitionDescriptionItem(node, ctx); }

    /// <summary>
    /// OraTablePartitionIndexingClauseItem, numbered 441, has a single handler, for the Visit kind.
    /// It delegates to VisitTablePartitionDescriptionItem, so an override of that shared method
    /// also changes how this node is visited.
    /// </summary>
    [DelegateRequest(1, 441, VisitorRequest.Visit)]
    protected virtual void VisitTablePartitionIndexingClauseItem(OraTablePartitionIndexingClauseItem node, TContext ctx)
    { VisitTablePartitionDescriptionItem(node, ctx); }
}
