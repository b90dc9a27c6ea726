/*
 * Gives each SQL syntax-tree node type in this run its own overridable visitor handlers, one per
 * VisitorRequest kind that the type uses. Each handler passes the node and context unchanged to
 * the handler of the same kind for a broader category, such as Compound, Direction,
 * SelectBodyClause, Transaction, Keyword, CastTarget, Stat or CloseStatementValue. A subclass can
 * change behaviour for a whole category by overriding one category method, or for one node type by
 * overriding that type's own method, which then decides whether the category method still runs. No
 * fields are read or written here, so the caller's context is the only state carried through.
 */
using DelegateRequestAttribute = Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
{
    /// <summary>
    /// Each handler's DelegateRequestAttribute takes a leading 0, a number shared by every handler
    /// of one node type (578 here), and the VisitorRequest kind that matches the method's prefix.
    /// When adding or copying a handler, change that number and kind together with the name and
    /// node type, or the attribute will describe a different handler than the method does.
    /// </summary>
    [DelegateRequestAttribute(0, 578, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsAllFieldColumnNameList(SqlAsAllFieldColumnNameList node, TContext ctx)
    {
        // Because this forwards to the Compound handler, an override of BeforeChildrenCompound
        // also runs for this list node. It stops doing so only if a subclass overrides this method
        // and leaves out the base call.
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Only the third attribute argument differs from the handler above; 578 stays the same because
    /// the node type is the same.
    /// </summary>
    [DelegateRequestAttribute(0, 578, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsAllFieldColumnNameList(SqlAsAllFieldColumnNameList node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 578, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsAllFieldColumnNameList(SqlAsAllFieldColumnNameList node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// An override of only EnterNode or only ExitNode here leaves the other one still routed to
    /// Compound. Any pairing kept between those two category methods must then be kept by hand in
    /// both overrides.
    /// </summary>
    [DelegateRequestAttribute(0, 578, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsAllFieldColumnNameList(SqlAsAllFieldColumnNameList node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// SqlAscDescDirection is routed to the Direction category rather than Compound, so it picks up
    /// whatever Direction-wide behaviour a subclass defines. The call compiles only while
    /// SqlAscDescDirection converts to the parameter type of VisitDirection, which limits any
    /// change to the node's base type.
    /// </summary>
    [DelegateRequestAttribute(0, 579, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAscDescDirection(SqlAscDescDirection node, TContext ctx)
    {
        this.VisitDirection(node, ctx);
    }
    [DelegateRequestAttribute(0, 579, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAscDescDirection(SqlAscDescDirection node, TContext ctx)
    {
        // The BeforeChildren, AfterChildren, EnterNode and ExitNode handlers for 579 all keep to
        // the Direction category. A Direction override therefore reaches this node through every
        // request kind, not just Visit.
        this.BeforeChildrenDirection(node, ctx);
    }
    [DelegateRequestAttribute(0, 579, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAscDescDirection(SqlAscDescDirection node, TContext ctx)
    {
        this.AfterChildrenDirection(node, ctx);
    }
    [DelegateRequestAttribute(0, 579, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAscDescDirection(SqlAscDescDirection node, TContext ctx)
    {
        this.EnterNodeDirection(node, ctx);
    }
    [DelegateRequestAttribute(0, 579, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAscDescDirection(SqlAscDescDirection node, TContext ctx)
    {
        // As with EnterNode, overriding this alone changes only the exit side; the entry side
        // still goes through EnterNodeDirection.
        this.ExitNodeDirection(node, ctx);
    }
    /// <summary>
    /// An AS clause is treated as a select-body clause, so it shares every SelectBodyClause handler
    /// with any other clause routed there. Code that must handle an AS clause differently has to
    /// override these specific methods, or test the node's runtime type inside the category method.
    /// </summary>
    [DelegateRequestAttribute(0, 580, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAsClause(SqlAsClause node, TContext ctx)
    {
        // Passing the node on as-is keeps the category handler working on the same instance and
        // the same context. Anything it records in ctx is therefore visible to later handlers
        // called with that context.
        this.VisitSelectBodyClause(node, ctx);
    }
    [DelegateRequestAttribute(0, 580, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsClause(SqlAsClause node, TContext ctx)
    {
        this.BeforeChildrenSelectBodyClause(node, ctx);
    }
    [DelegateRequestAttribute(0, 580, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsClause(SqlAsClause node, TContext ctx)
    {
        this.AfterChildrenSelectBodyClause(node, ctx);
    }
    [DelegateRequestAttribute(0, 580, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsClause(SqlAsClause node, TContext ctx)
    {
        this.EnterNodeSelectBodyClause(node, ctx);
    }
    [DelegateRequestAttribute(0, 580, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsClause(SqlAsClause node, TContext ctx)
    {
        this.ExitNodeSelectBodyClause(node, ctx);
    }
    /// <summary>
    /// A correlation name gets no category of its own and falls back to the generic Compound
    /// handlers, the same ones used by the column-name list above.
    /// </summary>
    [DelegateRequestAttribute(0, 581, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAsCorrelationName(SqlAsCorrelationName node, TContext ctx)
    {
        // Overriding VisitCompound changes behaviour for this node and for every other type in
        // this file that forwards to Compound.
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 581, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsCorrelationName(SqlAsCorrelationName node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 581, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsCorrelationName(SqlAsCorrelationName node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 581, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsCorrelationName(SqlAsCorrelationName node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 581, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsCorrelationName(SqlAsCorrelationName node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// SqlAsteriskedIdentifier and the chain type after it both forward to Compound. A Compound
    /// override cannot tell them apart without checking the node's type, so behaviour specific to
    /// either belongs in these per-type methods.
    /// </summary>
    [DelegateRequestAttribute(0, 582, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAsteriskedIdentifier(SqlAsteriskedIdentifier node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 582, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsteriskedIdentifier(SqlAsteriskedIdentifier node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 582, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsteriskedIdentifier(SqlAsteriskedIdentifier node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 582, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsteriskedIdentifier(SqlAsteriskedIdentifier node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 582, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsteriskedIdentifier(SqlAsteriskedIdentifier node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The chain uses its own number, 583, distinct from the single identifier's 582, even though
    /// both route to the same Compound category.
    /// </summary>
    [DelegateRequestAttribute(0, 583, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAsteriskedIdentifierChain(SqlAsteriskedIdentifierChain node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 583, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsteriskedIdentifierChain(SqlAsteriskedIdentifierChain node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 583, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsteriskedIdentifierChain(SqlAsteriskedIdentifierChain node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 583, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsteriskedIdentifierChain(SqlAsteriskedIdentifierChain node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 583, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsteriskedIdentifierChain(SqlAsteriskedIdentifierChain node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// BeginTransaction goes to the Transaction category, so transaction-wide handling written once
    /// in the Transaction methods applies here without touching this method.
    /// </summary>
    [DelegateRequestAttribute(0, 584, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBeginTransaction(SqlBeginTransaction node, TContext ctx)
    {
        // The argument must stay convertible to VisitTransaction's parameter type. Changing
        // SqlBeginTransaction's base type could break this call and the four below it.
        this.VisitTransaction(node, ctx);
    }
    [DelegateRequestAttribute(0, 584, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginTransaction(SqlBeginTransaction node, TContext ctx)
    {
        this.BeforeChildrenTransaction(node, ctx);
    }
    [DelegateRequestAttribute(0, 584, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginTransaction(SqlBeginTransaction node, TContext ctx)
    {
        this.AfterChildrenTransaction(node, ctx);
    }
    [DelegateRequestAttribute(0, 584, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginTransaction(SqlBeginTransaction node, TContext ctx)
    {
        this.EnterNodeTransaction(node, ctx);
    }
    [DelegateRequestAttribute(0, 584, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginTransaction(SqlBeginTransaction node, TContext ctx)
    {
        this.ExitNodeTransaction(node, ctx);
    }
    /// <summary>
    /// ByDefault falls back to the Compound category like the other node types in this file that
    /// have no closer category.
    /// </summary>
    [DelegateRequestAttribute(0, 585, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitByDefault(SqlByDefault node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 585, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenByDefault(SqlByDefault node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 585, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenByDefault(SqlByDefault node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 585, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeByDefault(SqlByDefault node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 585, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeByDefault(SqlByDefault node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// ByQueryKeyword uses 973 instead of continuing the 585–586 sequence, so the numbers do not
    /// follow name order. Never derive a new handler's number from its neighbours; take it from the
    /// node type's own existing handlers.
    /// </summary>
    [DelegateRequestAttribute(0, 973, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitByQueryKeyword(SqlByQueryKeyword node, TContext ctx)
    {
        // Routing to the Keyword category means any keyword-wide override, such as one that
        // collects keywords into ctx, also sees this node.
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequestAttribute(0, 973, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenByQueryKeyword(SqlByQueryKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequestAttribute(0, 973, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenByQueryKeyword(SqlByQueryKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequestAttribute(0, 973, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeByQueryKeyword(SqlByQueryKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequestAttribute(0, 973, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeByQueryKeyword(SqlByQueryKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// The cast operand forwards to Compound, while the three cast-target types below forward to
    /// CastTarget. An override of the CastTarget methods therefore affects only the target side of
    /// a cast, never its operand.
    /// </summary>
    [DelegateRequestAttribute(0, 586, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCastOperand(SqlCastOperand node, TContext ctx)
    {
        // To treat operand and target together, override both this Compound path and the
        // CastTarget path, or override the per-type methods directly.
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 586, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCastOperand(SqlCastOperand node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 586, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCastOperand(SqlCastOperand node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 586, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCastOperand(SqlCastOperand node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 586, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCastOperand(SqlCastOperand node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The domain-name, expression and type forms of a cast target share numbers 587, 588 and 589
    /// respectively. All three funnel into the same CastTarget handlers, so one override there
    /// covers every form.
    /// </summary>
    [DelegateRequestAttribute(0, 587, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCastTargetDomainName(SqlCastTargetDomainName node, TContext ctx)
    {
        this.VisitCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 587, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCastTargetDomainName(SqlCastTargetDomainName node, TContext ctx)
    {
        this.BeforeChildrenCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 587, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCastTargetDomainName(SqlCastTargetDomainName node, TContext ctx)
    {
        this.AfterChildrenCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 587, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCastTargetDomainName(SqlCastTargetDomainName node, TContext ctx)
    {
        this.EnterNodeCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 587, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCastTargetDomainName(SqlCastTargetDomainName node, TContext ctx)
    {
        this.ExitNodeCastTarget(node, ctx);
    }
    /// <summary>
    /// An expression cast target still counts as a CastTarget here, not as a Compound. It reaches
    /// the Compound handlers only if the CastTarget methods forward there themselves.
    /// </summary>
    [DelegateRequestAttribute(0, 588, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCastTargetExpr(SqlCastTargetExpr node, TContext ctx)
    {
        this.VisitCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 588, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCastTargetExpr(SqlCastTargetExpr node, TContext ctx)
    {
        this.BeforeChildrenCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 588, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCastTargetExpr(SqlCastTargetExpr node, TContext ctx)
    {
        this.AfterChildrenCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 588, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCastTargetExpr(SqlCastTargetExpr node, TContext ctx)
    {
        this.EnterNodeCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 588, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCastTargetExpr(SqlCastTargetExpr node, TContext ctx)
    {
        this.ExitNodeCastTarget(node, ctx);
    }
    /// <summary>
    /// Overriding just this Visit handler gives the type form its own Visit behaviour, while its
    /// BeforeChildren, AfterChildren, EnterNode and ExitNode handlers keep using the shared
    /// CastTarget path.
    /// </summary>
    [DelegateRequestAttribute(0, 589, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCastTargetType(SqlCastTargetType node, TContext ctx)
    {
        this.VisitCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 589, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCastTargetType(SqlCastTargetType node, TContext ctx)
    {
        this.BeforeChildrenCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 589, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCastTargetType(SqlCastTargetType node, TContext ctx)
    {
        this.AfterChildrenCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 589, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCastTargetType(SqlCastTargetType node, TContext ctx)
    {
        this.EnterNodeCastTarget(node, ctx);
    }
    [DelegateRequestAttribute(0, 589, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCastTargetType(SqlCastTargetType node, TContext ctx)
    {
        this.ExitNodeCastTarget(node, ctx);
    }
    /// <summary>
    /// A character set has no closer category and uses the Compound fallback for all five request
    /// kinds.
    /// </summary>
    [DelegateRequestAttribute(0, 590, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCharacterSet(SqlCharacterSet node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 590, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCharacterSet(SqlCharacterSet node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 590, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCharacterSet(SqlCharacterSet node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 590, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCharacterSet(SqlCharacterSet node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 590, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCharacterSet(SqlCharacterSet node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// The check body also falls back to Compound, so constraint-specific handling has to go in
    /// these methods, not in a category method.
    /// </summary>
    [DelegateRequestAttribute(0, 591, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCheckBody(SqlCheckBody node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 591, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckBody(SqlCheckBody node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 591, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckBody(SqlCheckBody node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 591, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckBody(SqlCheckBody node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 591, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckBody(SqlCheckBody node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// A CLOSE statement is routed to the Stat category, which places it alongside other statement
    /// nodes that use those handlers. A statement-level override of VisitStat therefore also runs
    /// for CLOSE statements.
    /// </summary>
    [DelegateRequestAttribute(0, 592, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCloseStatement(SqlCloseStatement node, TContext ctx)
    {
        // The node is passed on without inspecting its children. Any work on the statement's parts
        // happens in the category handler or in the children's own handlers.
        this.VisitStat(node, ctx);
    }
    [DelegateRequestAttribute(0, 592, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCloseStatement(SqlCloseStatement node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }
    [DelegateRequestAttribute(0, 592, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCloseStatement(SqlCloseStatement node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }
    [DelegateRequestAttribute(0, 592, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCloseStatement(SqlCloseStatement node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }
    [DelegateRequestAttribute(0, 592, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCloseStatement(SqlCloseStatement node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }
    /// <summary>
    /// The close-statement name goes to the CloseStatementValue handlers rather than straight to a
    /// broad category. Overriding a CloseStatementValue method changes this name form, and anything
    /// further depends on what that method calls.
    /// </summary>
    [DelegateRequestAttribute(0, 593, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCloseStatementName(SqlCloseStatementName node, TContext ctx)
    {
        // CloseStatementName must stay convertible to CloseStatementValue's parameter type for
        // this call and the four after it to compile.
        this.VisitCloseStatementValue(node, ctx);
    }
    [DelegateRequestAttribute(0, 593, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCloseStatementName(SqlCloseStatementName node, TContext ctx)
    {
        this.BeforeChildrenCloseStatementValue(node, ctx);
    }
    [DelegateRequestAttribute(0, 593, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCloseStatementName(SqlCloseStatementName node, TContext ctx)
    {
        this.AfterChildrenCloseStatementValue(node, ctx);
    }
    [DelegateRequestAttribute(0, 593, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCloseStatementName(SqlCloseStatementName node, TContext ctx)
    {
        this.EnterNodeCloseStatementValue(node, ctx);
    }
    [DelegateRequestAttribute(0, 593, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCloseStatementName(SqlCloseStatementName node, TContext ctx)
    {
        this.ExitNodeCloseStatementValue(node, ctx);
    }
    /// <summary>
    /// COLLATE uses the Compound fallback, so it gets the same generic handling as the
    /// character-set node above unless one of them is overridden individually.
    /// </summary>
    [DelegateRequestAttribute(0, 594, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCollate(SqlCollate node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 594, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollate(SqlCollate node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 594, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollate(SqlCollate node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 594, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollate(SqlCollate node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 594, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollate(SqlCollate node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// A column name paired with a data type is handled as a plain Compound. The name and type
    /// parts reach any handler only through their own nodes' handlers, as children.
    /// </summary>
    [DelegateRequestAttribute(0, 595, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitColumnNameDataType(SqlColumnNameDataType node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 595, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnNameDataType(SqlColumnNameDataType node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 595, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnNameDataType(SqlColumnNameDataType node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 595, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnNameDataType(SqlColumnNameDataType node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequestAttribute(0, 595, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnNameDataType(SqlColumnNameDataType node, TContext ctx)
    {
        // This last handler, like every one in this part, returns nothing and only delegates. Any
        // result of the visit must therefore be built up in ctx by the category handlers or by
        // subclass overrides.
        this.ExitNodeCompound(node, ctx);
    }
}
