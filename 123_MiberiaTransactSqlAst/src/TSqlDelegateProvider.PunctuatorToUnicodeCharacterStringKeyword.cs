/*
 * Connects T-SQL punctuator and keyword syntax nodes to the delegate-based visitor of
 * SqlDelegateProvider. It declares one virtual method per node type and per VisitorRequest kind,
 * and tags each with a DelegateRequest attribute. Every method is a one-line forward that passes
 * the same node and context to a general handler: EnterNodeAtom or ExitNodeAtom for punctuators,
 * and the Keyword handler of the same request name for keywords. None of these methods keeps state
 * or returns a value, so anything gathered during a walk lives in the TContext value or in those
 * general handlers. A derived provider can override one hook to change how a single node type is
 * handled, while every other type keeps the shared atom or keyword behaviour.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region Atom

    /// <summary>
    /// Entering a punctuator is handled exactly like entering any atom: the node and ctx go
    /// unchanged to EnterNodeAtom. An override that does not call base drops the atom handling for
    /// punctuators only. This region declares only the enter and exit requests for punctuators.
    /// </summary>
    [DelegateRequest(1, 580, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePunctuator(TSqlPunctuator node, TContext ctx) => this.EnterNodeAtom(node, ctx);

    /// <summary>
    /// Uses the same leading numbers (1, 580) as EnterNodePunctuator and differs only in the
    /// VisitorRequest value. If an override changes what the enter hook records in ctx, check this
    /// hook too, because without overrides the two forward to the matching pair EnterNodeAtom and
    /// ExitNodeAtom.
    /// </summary>
    [DelegateRequest(1, 580, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePunctuator(TSqlPunctuator node, TContext ctx) => this.ExitNodeAtom(node, ctx);
    #endregion

    #region Keyword

    /// <summary>
    /// Keyword nodes get all five requests: Visit, BeforeChildren, AfterChildren, EnterNode and
    /// ExitNode. Each one forwards to the Keyword handler with the same request name. For example,
    /// for a TSqlQueryHintOptionKeyword node the hook tagged (1, 581, Visit) calls
    /// VisitKeyword(node, ctx) and does nothing else.
    /// </summary>
    [DelegateRequest(1, 581, VisitorRequest.Visit)]
    protected virtual void VisitQueryHintOptionKeyword(TSqlQueryHintOptionKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenKeyword with no work of its own, so without an override a query
    /// hint option keyword is treated at this request like every other keyword.
    /// </summary>
    [DelegateRequest(1, 581, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryHintOptionKeyword(TSqlQueryHintOptionKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 581, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryHintOptionKeyword(TSqlQueryHintOptionKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 581, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryHintOptionKeyword(TSqlQueryHintOptionKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 581, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryHintOptionKeyword(TSqlQueryHintOptionKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// In this file the second attribute number rises by one per node type, from 580 for
    /// punctuators to 597 for TSqlUnicodeCharacterStringKeyword. It stays the same across all hooks
    /// of one type, as 582 does for each query store keyword hook here. A new group must keep that
    /// number identical on all five of its hooks.
    /// </summary>
    [DelegateRequest(1, 582, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreKeyword(TSqlQueryStoreKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 582, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreKeyword(TSqlQueryStoreKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 582, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreKeyword(TSqlQueryStoreKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 582, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreKeyword(TSqlQueryStoreKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 582, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreKeyword(TSqlQueryStoreKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// There is no null check. A null node is passed to VisitKeyword as it is, so any handling of
    /// null belongs to the general handler.
    /// </summary>
    [DelegateRequest(1, 583, VisitorRequest.Visit)]
    protected virtual void VisitRaiserrorOptionKeyword(TSqlRaiserrorOptionKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    /// <summary>
    /// Before and after children are separate requests with separate tags, so overriding one of
    /// them leaves the other forwarding to its keyword handler unchanged.
    /// </summary>
    [DelegateRequest(1, 583, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRaiserrorOptionKeyword(TSqlRaiserrorOptionKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 583, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRaiserrorOptionKeyword(TSqlRaiserrorOptionKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 583, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRaiserrorOptionKeyword(TSqlRaiserrorOptionKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 583, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRaiserrorOptionKeyword(TSqlRaiserrorOptionKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// To add behaviour for TSqlRandomizedDeterministicKeyword while keeping the shared keyword
    /// handling, an override should call base.VisitRandomizedDeterministicKeyword. With the default
    /// body, that does the same as calling VisitKeyword directly.
    /// </summary>
    [DelegateRequest(1, 584, VisitorRequest.Visit)]
    protected virtual void VisitRandomizedDeterministicKeyword(TSqlRandomizedDeterministicKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 584, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRandomizedDeterministicKeyword(TSqlRandomizedDeterministicKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 584, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRandomizedDeterministicKeyword(TSqlRandomizedDeterministicKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 584, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRandomizedDeterministicKeyword(TSqlRandomizedDeterministicKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 584, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRandomizedDeterministicKeyword(TSqlRandomizedDeterministicKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// An override here receives the node already typed as TSqlRecoveryNorecoveryKeyword, so it can
    /// read that type's members without a cast. The default body only hands the node on.
    /// </summary>
    [DelegateRequest(1, 585, VisitorRequest.Visit)]
    protected virtual void VisitRecoveryNorecoveryKeyword(TSqlRecoveryNorecoveryKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 585, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecoveryNorecoveryKeyword(TSqlRecoveryNorecoveryKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 585, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecoveryNorecoveryKeyword(TSqlRecoveryNorecoveryKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 585, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecoveryNorecoveryKeyword(TSqlRecoveryNorecoveryKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 585, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecoveryNorecoveryKeyword(TSqlRecoveryNorecoveryKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Worked trace: a TSqlRestoreDatabaseOptionKeyword reaching the Visit request goes to
    /// VisitKeyword(node, ctx). The same node at ExitNode goes through
    /// ExitNodeRestoreDatabaseOptionKeyword to ExitNodeKeyword(node, ctx). All five hooks share the
    /// numbers (1, 586).
    /// </summary>
    [DelegateRequest(1, 586, VisitorRequest.Visit)]
    protected virtual void VisitRestoreDatabaseOptionKeyword(TSqlRestoreDatabaseOptionKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 586, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRestoreDatabaseOptionKeyword(TSqlRestoreDatabaseOptionKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 586, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRestoreDatabaseOptionKeyword(TSqlRestoreDatabaseOptionKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 586, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRestoreDatabaseOptionKeyword(TSqlRestoreDatabaseOptionKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 586, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRestoreDatabaseOptionKeyword(TSqlRestoreDatabaseOptionKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// The methods return void, so an override of a retention period hook can pass results on only
    /// by changing ctx or the provider's own members.
    /// </summary>
    [DelegateRequest(1, 587, VisitorRequest.Visit)]
    protected virtual void VisitRetentionPeriodKeyword(TSqlRetentionPeriodKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 587, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRetentionPeriodKeyword(TSqlRetentionPeriodKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 587, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRetentionPeriodKeyword(TSqlRetentionPeriodKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 587, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRetentionPeriodKeyword(TSqlRetentionPeriodKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 587, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRetentionPeriodKeyword(TSqlRetentionPeriodKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// The first attribute argument is 1 on every hook in this file. Only the second number and the
    /// VisitorRequest value tell the hooks apart, so copying a group without changing the second
    /// number gives the new hooks the same tag as the group copied.
    /// </summary>
    [DelegateRequest(1, 588, VisitorRequest.Visit)]
    protected virtual void VisitSecondsMinutesKeyword(TSqlSecondsMinutesKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 588, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSecondsMinutesKeyword(TSqlSecondsMinutesKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 588, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSecondsMinutesKeyword(TSqlSecondsMinutesKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 588, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSecondsMinutesKeyword(TSqlSecondsMinutesKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 588, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSecondsMinutesKeyword(TSqlSecondsMinutesKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Overriding this Visit hook does not affect EnterNodeSecurableClassKeyword or
    /// ExitNodeSecurableClassKeyword. Each request is a separate virtual method that keeps its
    /// default forward unless it is overridden itself.
    /// </summary>
    [DelegateRequest(1, 589, VisitorRequest.Visit)]
    protected virtual void VisitSecurableClassKeyword(TSqlSecurableClassKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 589, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSecurableClassKeyword(TSqlSecurableClassKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 589, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSecurableClassKeyword(TSqlSecurableClassKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 589, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSecurableClassKeyword(TSqlSecurableClassKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 589, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSecurableClassKeyword(TSqlSecurableClassKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Forwards to VisitKeyword, so service broker keyword nodes have no special handling unless a
    /// derived provider overrides this method.
    /// </summary>
    [DelegateRequest(1, 590, VisitorRequest.Visit)]
    protected virtual void VisitServiceBrokerKeyword(TSqlServiceBrokerKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 590, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenServiceBrokerKeyword(TSqlServiceBrokerKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 590, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenServiceBrokerKeyword(TSqlServiceBrokerKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 590, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeServiceBrokerKeyword(TSqlServiceBrokerKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 590, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeServiceBrokerKeyword(TSqlServiceBrokerKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// The node passes through unchanged. Any rewriting or inspection of a set option assign
    /// keyword happens in VisitKeyword or in an override of this method.
    /// </summary>
    [DelegateRequest(1, 591, VisitorRequest.Visit)]
    protected virtual void VisitSetOptionAssignKeyword(TSqlSetOptionAssignKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 591, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetOptionAssignKeyword(TSqlSetOptionAssignKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 591, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetOptionAssignKeyword(TSqlSetOptionAssignKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 591, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetOptionAssignKeyword(TSqlSetOptionAssignKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 591, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetOptionAssignKeyword(TSqlSetOptionAssignKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Worked trace for the enter and exit pair under (1, 592): EnterNodeSetRecoveryOptionKeyword
    /// calls EnterNodeKeyword(node, ctx), and ExitNodeSetRecoveryOptionKeyword calls
    /// ExitNodeKeyword(node, ctx), with the same ctx instance at both.
    /// </summary>
    [DelegateRequest(1, 592, VisitorRequest.Visit)]
    protected virtual void VisitSetRecoveryOptionKeyword(TSqlSetRecoveryOptionKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 592, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetRecoveryOptionKeyword(TSqlSetRecoveryOptionKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 592, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetRecoveryOptionKeyword(TSqlSetRecoveryOptionKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 592, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetRecoveryOptionKeyword(TSqlSetRecoveryOptionKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 592, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetRecoveryOptionKeyword(TSqlSetRecoveryOptionKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Each of the five hooks forwards to the Keyword handler of the same request name, never a
    /// different one. Keep that pairing when editing, because swapping, for example,
    /// BeforeChildrenKeyword into an AfterChildren hook would give this keyword type handling that
    /// differs from every other keyword.
    /// </summary>
    [DelegateRequest(1, 593, VisitorRequest.Visit)]
    protected virtual void VisitSimpleForcedKeyword(TSqlSimpleForcedKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 593, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimpleForcedKeyword(TSqlSimpleForcedKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 593, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimpleForcedKeyword(TSqlSimpleForcedKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 593, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimpleForcedKeyword(TSqlSimpleForcedKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 593, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimpleForcedKeyword(TSqlSimpleForcedKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Forwards to VisitKeyword. The split or merge keyword type gets no handling of its own unless
    /// a subclass overrides this hook.
    /// </summary>
    [DelegateRequest(1, 594, VisitorRequest.Visit)]
    protected virtual void VisitSplitOrMergeKeyword(TSqlSplitOrMergeKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 594, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSplitOrMergeKeyword(TSqlSplitOrMergeKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 594, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSplitOrMergeKeyword(TSqlSplitOrMergeKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 594, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSplitOrMergeKeyword(TSqlSplitOrMergeKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 594, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSplitOrMergeKeyword(TSqlSplitOrMergeKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Tagged (1, 595, Visit). An override that skips base also skips the general VisitKeyword for
    /// standalone hint keywords only, and leaves every other keyword type untouched.
    /// </summary>
    [DelegateRequest(1, 595, VisitorRequest.Visit)]
    protected virtual void VisitStandaloneHintKeyword(TSqlStandaloneHintKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 595, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStandaloneHintKeyword(TSqlStandaloneHintKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 595, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStandaloneHintKeyword(TSqlStandaloneHintKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 595, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStandaloneHintKeyword(TSqlStandaloneHintKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 595, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStandaloneHintKeyword(TSqlStandaloneHintKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// Worked trace: a TSqlTableHintKeyword at BeforeChildren goes to BeforeChildrenKeyword(node,
    /// ctx), and at AfterChildren goes to AfterChildrenKeyword(node, ctx). Both hooks carry 596,
    /// one above the standalone hint group.
    /// </summary>
    [DelegateRequest(1, 596, VisitorRequest.Visit)]
    protected virtual void VisitTableHintKeyword(TSqlTableHintKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 596, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableHintKeyword(TSqlTableHintKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 596, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableHintKeyword(TSqlTableHintKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    [DelegateRequest(1, 596, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableHintKeyword(TSqlTableHintKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    [DelegateRequest(1, 596, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableHintKeyword(TSqlTableHintKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);


    /// <summary>
    /// This last group carries 597, the highest second number in the file. Its Visit hook forwards
    /// to VisitKeyword like every other keyword group here.
    /// </summary>
    [DelegateRequest(1, 597, VisitorRequest.Visit)]
    protected virtual void VisitUnicodeCharacterStringKeyword(TSqlUnicodeCharacterStringKeyword node, TContext ctx) => this.VisitKeyword(node, ctx);

    [DelegateRequest(1, 597, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnicodeCharacterStringKeyword(TSqlUnicodeCharacterStringKeyword node, TContext ctx) => this.BeforeChildrenKeyword(node, ctx);

    [DelegateRequest(1, 597, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnicodeCharacterStringKeyword(TSqlUnicodeCharacterStringKeyword node, TContext ctx) => this.AfterChildrenKeyword(node, ctx);

    /// <summary>
    /// The enter hook forwards to EnterNodeKeyword. An override that records state in ctx here
    /// should be matched by a compatible change in the exit hook below.
    /// </summary>
    [DelegateRequest(1, 597, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnicodeCharacterStringKeyword(TSqlUnicodeCharacterStringKeyword node, TContext ctx) => this.EnterNodeKeyword(node, ctx);

    /// <summary>
    /// Closes the keyword region. The exit hook forwards to ExitNodeKeyword with the same node and
    /// ctx, and does no work of its own.
    /// </summary>
    [DelegateRequest(1, 597, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnicodeCharacterStringKeyword(TSqlUnicodeCharacterStringKeyword node, TContext ctx) => this.ExitNodeKeyword(node, ctx);
    #endregion

}
