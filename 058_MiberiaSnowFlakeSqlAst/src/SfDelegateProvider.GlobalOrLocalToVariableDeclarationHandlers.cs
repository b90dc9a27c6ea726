/*
 * Adds overridable visitor callbacks for four SnowFlake node types to the provider, and each one
 * passes the node and context straight on to the matching compound-node handler of the base
 * provider. Each method carries a DelegateRequest attribute naming the visitor request it serves.
 * All handlers of one node type share the same two leading attribute numbers. An override that
 * skips the base call stops the compound handler from running for that node and request.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// Delegate provider interface for SnowFlake SQL language constructs and node types.
/// </summary>
/// <typeparam name="TContext">Context type passed to provider interface methods.</typeparam>
public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region SfGlobalOrLocal

    /// <summary>
    /// The explicit cast to SqlCompound selects the EnterNodeCompound overload that takes a
    /// SqlCompound, so entering this node behaves as entering any compound.
    /// </summary>
    [DelegateRequest(1, 356, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGlobalOrLocal(SfGlobalOrLocal node, TContext ctx) =>
        EnterNodeCompound((SqlCompound)node, ctx);

    /// <summary>
    /// Mirrors the enter handler with the same cast, so enter and exit reach the compound handlers
    /// for the same node type.
    /// </summary>
    [DelegateRequest(1, 356, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGlobalOrLocal(SfGlobalOrLocal node, TContext ctx) =>
        ExitNodeCompound((SqlCompound)node, ctx);

    #endregion
    #region SfPutOption

    /// <summary>
    /// Same attribute numbers as the four handlers below, which tie the five request kinds of
    /// SfPutOption together; changing one number separates that handler from its group.
    /// </summary>
    [DelegateRequest(1, 357, VisitorRequest.Visit)]
    protected virtual void VisitPutOption(SfPutOption node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(1, 357, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPutOption(SfPutOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 357, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPutOption(SfPutOption node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 357, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePutOption(SfPutOption node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 357, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePutOption(SfPutOption node, TContext ctx) => ExitNodeCompound(node, ctx);

    #endregion
    #region SfSentence

    /// <summary>
    /// SfSentence nodes are handled exactly like compounds on every request unless a subclass
    /// overrides one of these five methods.
    /// </summary>
    [DelegateRequest(1, 358, VisitorRequest.Visit)]
    protected virtual void VisitSentence(SfSentence node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(1, 358, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSentence(SfSentence node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 358, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSentence(SfSentence node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 358, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSentence(SfSentence node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 358, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSentence(SfSentence node, TContext ctx) => ExitNodeCompound(node, ctx);

    #endregion
    #region SfVariableDeclarationMode

    /// <summary>
    /// Each SfVariableDeclarationMode handler only forwards, so the node's own children are walked
    /// and reported by the compound logic.
    /// </summary>
    [DelegateRequest(1, 359, VisitorRequest.Visit)]
    protected virtual void VisitVariableDeclarationMode(SfVariableDeclarationMode node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(1, 359, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVariableDeclarationMode(SfVariableDeclarationMode node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 359, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVariableDeclarationMode(SfVariableDeclarationMode node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 359, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVariableDeclarationMode(SfVariableDeclarationMode node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    /// <summary>
    /// Exit forwards to ExitNodeCompound, pairing with the enter handler above for the same node.
    /// </summary>
    [DelegateRequest(1, 359, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVariableDeclarationMode(SfVariableDeclarationMode node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    #endregion
}
