/*
 * Routes visitor callbacks for a run of PostgreSQL-specific syntax-tree node types to the handlers
 * of the more general node kinds they share. Each method is tagged with DelegateRequest, which
 * carries 1, a number shared by all hooks of one node type, and the VisitorRequest kind the hook
 * answers. Each body only passes the same node and context on to one general handler: the Stat,
 * Compound, Expr, LanguageName, LockStrength or WaitOption family, or a base-type overload reached
 * through a cast. The context is handed through untouched, so any state those handlers keep lives
 * in ctx. Because every hook is protected virtual, a derived provider can override one node type's
 * behaviour without changing the general handler the other types still reach.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast;

public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// PgForQueryOrExecute is routed to the Stat handlers for entering and leaving, so it gets the
    /// same enter and exit treatment as any other node sent to EnterNodeStat and ExitNodeStat.
    /// </summary>
    [DelegateRequest(1, 280, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForQueryOrExecute(PgForQueryOrExecute node, TContext ctx)
    {
        // No cast is needed here because EnterNodeStat has a different name, so the call cannot
        // resolve back to this method.
        EnterNodeStat(node, ctx);
    }
    /// <summary>
    /// Pairs with EnterNodeForQueryOrExecute under the same DelegateRequest number; overriding only
    /// one of the two leaves the other on the Stat path, which matters if the Stat handlers keep
    /// matched enter/exit state in ctx.
    /// </summary>
    [DelegateRequest(1, 280, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForQueryOrExecute(PgForQueryOrExecute node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }
    /// <summary>
    /// PgForRangeBody reuses the handlers for SqlForRangeBody rather than the generic Compound
    /// ones, so it gets whatever range-body handling the base provider defines.
    /// </summary>
    [DelegateRequest(1, 281, VisitorRequest.Visit)]
    protected virtual void VisitForRangeBody(PgForRangeBody node, TContext ctx)
    {
        // The cast selects the overload taking SqlForRangeBody; without it, overload resolution
        // would pick this more specific PgForRangeBody method again and the call would recurse
        // until the stack overflows.
        VisitForRangeBody((SqlForRangeBody)node, ctx);
    }
    [DelegateRequest(1, 281, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForRangeBody(PgForRangeBody node, TContext ctx)
    {
        // Same reason for the cast as in VisitForRangeBody: removing it from any of these
        // same-named forwarders turns that forwarder into self-recursion.
        BeforeChildrenForRangeBody((SqlForRangeBody)node, ctx);
    }
    [DelegateRequest(1, 281, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForRangeBody(PgForRangeBody node, TContext ctx)
    {
        AfterChildrenForRangeBody((SqlForRangeBody)node, ctx);
    }
    [DelegateRequest(1, 281, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForRangeBody(PgForRangeBody node, TContext ctx)
    {
        // EnterNode and ExitNode also go to the Sql overloads, so the range body's enter/exit pair
        // stays on the same path as its Visit and child hooks.
        EnterNodeForRangeBody((SqlForRangeBody)node, ctx);
    }
    [DelegateRequest(1, 281, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForRangeBody(PgForRangeBody node, TContext ctx)
    {
        ExitNodeForRangeBody((SqlForRangeBody)node, ctx);
    }
    /// <summary>
    /// PgForTypeClause has no dedicated handling and is forwarded to the Compound handlers, as are
    /// the FromCurrentClause, IndexExpressionName, MaterializedStatement, NotNullStatement and
    /// NotValid groups further down.
    /// </summary>
    [DelegateRequest(1, 282, VisitorRequest.Visit)]
    protected virtual void VisitForTypeClause(PgForTypeClause node, TContext ctx)
    {
        // No cast is needed because VisitCompound is a differently named method, so the call
        // cannot bind back to this one.
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 282, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForTypeClause(PgForTypeClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 282, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForTypeClause(PgForTypeClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 282, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForTypeClause(PgForTypeClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 282, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForTypeClause(PgForTypeClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Forwards to Compound like PgForTypeClause; to give this clause its own handling, override
    /// these five hooks rather than VisitCompound, since changing VisitCompound affects every node
    /// routed there.
    /// </summary>
    [DelegateRequest(1, 283, VisitorRequest.Visit)]
    protected virtual void VisitFromCurrentClause(PgFromCurrentClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 283, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFromCurrentClause(PgFromCurrentClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 283, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFromCurrentClause(PgFromCurrentClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 283, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFromCurrentClause(PgFromCurrentClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 283, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFromCurrentClause(PgFromCurrentClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PgIndexExpressionName is treated as a plain compound node; each of its five hooks maps
    /// one-to-one onto the Compound hook of the same request kind.
    /// </summary>
    [DelegateRequest(1, 284, VisitorRequest.Visit)]
    protected virtual void VisitIndexExpressionName(PgIndexExpressionName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 284, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexExpressionName(PgIndexExpressionName node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 284, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexExpressionName(PgIndexExpressionName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 284, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexExpressionName(PgIndexExpressionName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 284, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexExpressionName(PgIndexExpressionName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// Forwards to the SqlInsertIntoBody overloads, so PostgreSQL insert bodies go through the same
    /// code as the base ones unless a derived provider overrides these hooks.
    /// </summary>
    [DelegateRequest(1, 285, VisitorRequest.Visit)]
    protected virtual void VisitInsertIntoBody(PgInsertIntoBody node, TContext ctx)
    {
        // The cast is needed for the same overload reason as in the range-body hooks; without it,
        // this method would call itself.
        VisitInsertIntoBody((SqlInsertIntoBody)node, ctx);
    }
    [DelegateRequest(1, 285, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertIntoBody(PgInsertIntoBody node, TContext ctx)
    {
        BeforeChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
    }
    [DelegateRequest(1, 285, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertIntoBody(PgInsertIntoBody node, TContext ctx)
    {
        AfterChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
    }
    [DelegateRequest(1, 285, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertIntoBody(PgInsertIntoBody node, TContext ctx)
    {
        EnterNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
    }
    [DelegateRequest(1, 285, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertIntoBody(PgInsertIntoBody node, TContext ctx)
    {
        ExitNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
    }
    /// <summary>
    /// PgLanguageKeyword and PgLanguageLiteral both go to the LanguageName handlers, so the two
    /// node types share one path; a provider that must tell them apart has to override these hooks.
    /// </summary>
    [DelegateRequest(1, 286, VisitorRequest.Visit)]
    protected virtual void VisitLanguageKeyword(PgLanguageKeyword node, TContext ctx)
    {
        VisitLanguageName(node, ctx);
    }
    [DelegateRequest(1, 286, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLanguageKeyword(PgLanguageKeyword node, TContext ctx)
    {
        BeforeChildrenLanguageName(node, ctx);
    }
    [DelegateRequest(1, 286, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLanguageKeyword(PgLanguageKeyword node, TContext ctx)
    {
        AfterChildrenLanguageName(node, ctx);
    }
    [DelegateRequest(1, 286, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLanguageKeyword(PgLanguageKeyword node, TContext ctx)
    {
        EnterNodeLanguageName(node, ctx);
    }
    [DelegateRequest(1, 286, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLanguageKeyword(PgLanguageKeyword node, TContext ctx)
    {
        ExitNodeLanguageName(node, ctx);
    }
    /// <summary>
    /// Mirrors the PgLanguageKeyword hooks above with the same LanguageName targets; only the node
    /// type and the DelegateRequest number differ.
    /// </summary>
    [DelegateRequest(1, 287, VisitorRequest.Visit)]
    protected virtual void VisitLanguageLiteral(PgLanguageLiteral node, TContext ctx)
    {
        VisitLanguageName(node, ctx);
    }
    [DelegateRequest(1, 287, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLanguageLiteral(PgLanguageLiteral node, TContext ctx)
    {
        BeforeChildrenLanguageName(node, ctx);
    }
    [DelegateRequest(1, 287, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLanguageLiteral(PgLanguageLiteral node, TContext ctx)
    {
        AfterChildrenLanguageName(node, ctx);
    }
    [DelegateRequest(1, 287, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLanguageLiteral(PgLanguageLiteral node, TContext ctx)
    {
        EnterNodeLanguageName(node, ctx);
    }
    [DelegateRequest(1, 287, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLanguageLiteral(PgLanguageLiteral node, TContext ctx)
    {
        ExitNodeLanguageName(node, ctx);
    }
    /// <summary>
    /// PgLimitClauseAll is forwarded to the Expr handlers, so this node reaches the same code as
    /// expression nodes rather than the Compound handlers used by the clause nodes around it.
    /// </summary>
    [DelegateRequest(1, 288, VisitorRequest.Visit)]
    protected virtual void VisitLimitClauseAll(PgLimitClauseAll node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }
    [DelegateRequest(1, 288, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLimitClauseAll(PgLimitClauseAll node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }
    [DelegateRequest(1, 288, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLimitClauseAll(PgLimitClauseAll node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }
    [DelegateRequest(1, 288, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLimitClauseAll(PgLimitClauseAll node, TContext ctx)
    {
        // Enter and exit go to EnterNodeExpr and ExitNodeExpr, which keeps this node's enter/exit
        // pair consistent with its Visit and child hooks.
        EnterNodeExpr(node, ctx);
    }
    [DelegateRequest(1, 288, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLimitClauseAll(PgLimitClauseAll node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }
    /// <summary>
    /// Forwards to the SqlLocalVariableDeclare overloads; the cast keeps each call off this
    /// same-named method, as with the other cast forwarders.
    /// </summary>
    [DelegateRequest(1, 289, VisitorRequest.Visit)]
    protected virtual void VisitLocalVariableDeclare(PgLocalVariableDeclare node, TContext ctx)
    {
        // Without the cast this call would resolve to
        // VisitLocalVariableDeclare(PgLocalVariableDeclare, TContext), which is this method
        // itself.
        VisitLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
    }
    [DelegateRequest(1, 289, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLocalVariableDeclare(PgLocalVariableDeclare node, TContext ctx)
    {
        BeforeChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
    }
    [DelegateRequest(1, 289, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLocalVariableDeclare(PgLocalVariableDeclare node, TContext ctx)
    {
        AfterChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
    }
    [DelegateRequest(1, 289, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLocalVariableDeclare(PgLocalVariableDeclare node, TContext ctx)
    {
        EnterNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
    }
    [DelegateRequest(1, 289, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLocalVariableDeclare(PgLocalVariableDeclare node, TContext ctx)
    {
        ExitNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
    }
    /// <summary>
    /// PgLockKeyShare, PgLockNoKeyUpdate and PgLockShare all forward to the LockStrength handlers,
    /// so at this level the three are handled alike; any output that depends on the specific
    /// strength has to come from overriding these hooks or from code that checks the node's runtime
    /// type.
    /// </summary>
    [DelegateRequest(1, 290, VisitorRequest.Visit)]
    protected virtual void VisitLockKeyShare(PgLockKeyShare node, TContext ctx)
    {
        VisitLockStrength(node, ctx);
    }
    [DelegateRequest(1, 290, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockKeyShare(PgLockKeyShare node, TContext ctx)
    {
        BeforeChildrenLockStrength(node, ctx);
    }
    [DelegateRequest(1, 290, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockKeyShare(PgLockKeyShare node, TContext ctx)
    {
        AfterChildrenLockStrength(node, ctx);
    }
    [DelegateRequest(1, 290, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockKeyShare(PgLockKeyShare node, TContext ctx)
    {
        EnterNodeLockStrength(node, ctx);
    }
    [DelegateRequest(1, 290, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockKeyShare(PgLockKeyShare node, TContext ctx)
    {
        ExitNodeLockStrength(node, ctx);
    }
    /// <summary>
    /// Uses the same LockStrength routing as PgLockKeyShare, under its own DelegateRequest number.
    /// </summary>
    [DelegateRequest(1, 291, VisitorRequest.Visit)]
    protected virtual void VisitLockNoKeyUpdate(PgLockNoKeyUpdate node, TContext ctx)
    {
        VisitLockStrength(node, ctx);
    }
    [DelegateRequest(1, 291, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockNoKeyUpdate(PgLockNoKeyUpdate node, TContext ctx)
    {
        BeforeChildrenLockStrength(node, ctx);
    }
    [DelegateRequest(1, 291, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockNoKeyUpdate(PgLockNoKeyUpdate node, TContext ctx)
    {
        AfterChildrenLockStrength(node, ctx);
    }
    [DelegateRequest(1, 291, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockNoKeyUpdate(PgLockNoKeyUpdate node, TContext ctx)
    {
        EnterNodeLockStrength(node, ctx);
    }
    [DelegateRequest(1, 291, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockNoKeyUpdate(PgLockNoKeyUpdate node, TContext ctx)
    {
        ExitNodeLockStrength(node, ctx);
    }
    /// <summary>
    /// Uses the same LockStrength routing as the two lock strengths above; all five request kinds
    /// map straight across.
    /// </summary>
    [DelegateRequest(1, 292, VisitorRequest.Visit)]
    protected virtual void VisitLockShare(PgLockShare node, TContext ctx)
    {
        VisitLockStrength(node, ctx);
    }
    [DelegateRequest(1, 292, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockShare(PgLockShare node, TContext ctx)
    {
        BeforeChildrenLockStrength(node, ctx);
    }
    [DelegateRequest(1, 292, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockShare(PgLockShare node, TContext ctx)
    {
        AfterChildrenLockStrength(node, ctx);
    }
    [DelegateRequest(1, 292, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockShare(PgLockShare node, TContext ctx)
    {
        EnterNodeLockStrength(node, ctx);
    }
    [DelegateRequest(1, 292, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockShare(PgLockShare node, TContext ctx)
    {
        ExitNodeLockStrength(node, ctx);
    }
    /// <summary>
    /// PgMaterializedStatement is forwarded to the Compound handlers like the other clause-like
    /// nodes in this file.
    /// </summary>
    [DelegateRequest(1, 293, VisitorRequest.Visit)]
    protected virtual void VisitMaterializedStatement(PgMaterializedStatement node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 293, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMaterializedStatement(PgMaterializedStatement node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 293, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMaterializedStatement(PgMaterializedStatement node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 293, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMaterializedStatement(PgMaterializedStatement node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 293, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMaterializedStatement(PgMaterializedStatement node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PgNotNullStatement is likewise handled as a generic compound node, with each request kind
    /// going to its matching Compound hook.
    /// </summary>
    [DelegateRequest(1, 294, VisitorRequest.Visit)]
    protected virtual void VisitNotNullStatement(PgNotNullStatement node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 294, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotNullStatement(PgNotNullStatement node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 294, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotNullStatement(PgNotNullStatement node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 294, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotNullStatement(PgNotNullStatement node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 294, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotNullStatement(PgNotNullStatement node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PgNotValid follows the same Compound routing as PgNotNullStatement.
    /// </summary>
    [DelegateRequest(1, 295, VisitorRequest.Visit)]
    protected virtual void VisitNotValid(PgNotValid node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(1, 295, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotValid(PgNotValid node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 295, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotValid(PgNotValid node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(1, 295, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotValid(PgNotValid node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(1, 295, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotValid(PgNotValid node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// PgNoWait goes to the WaitOption handlers, so any other wait option routed there shares its
    /// handling with this one unless these hooks are overridden.
    /// </summary>
    [DelegateRequest(1, 296, VisitorRequest.Visit)]
    protected virtual void VisitNoWait(PgNoWait node, TContext ctx)
    {
        VisitWaitOption(node, ctx);
    }
    [DelegateRequest(1, 296, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoWait(PgNoWait node, TContext ctx)
    {
        BeforeChildrenWaitOption(node, ctx);
    }
    [DelegateRequest(1, 296, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoWait(PgNoWait node, TContext ctx)
    {
        AfterChildrenWaitOption(node, ctx);
    }
    [DelegateRequest(1, 296, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoWait(PgNoWait node, TContext ctx)
    {
        EnterNodeWaitOption(node, ctx);
    }
    [DelegateRequest(1, 296, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoWait(PgNoWait node, TContext ctx)
    {
        ExitNodeWaitOption(node, ctx);
    }
    /// <summary>
    /// PgNullPredicateIsOrNotNull reuses the handlers for SqlNullPredicateOption instead of the
    /// Compound or Expr handlers.
    /// </summary>
    [DelegateRequest(1, 297, VisitorRequest.Visit)]
    protected virtual void VisitNullPredicateIsOrNotNull(PgNullPredicateIsOrNotNull node, TContext ctx)
    {
        // The cast fixes the call to the overload taking SqlNullPredicateOption, whatever other
        // overloads of VisitNullPredicateOption exist; this method's own name differs, so here the
        // cast chooses the target rather than preventing self-recursion.
        VisitNullPredicateOption((SqlNullPredicateOption)node, ctx);
    }
    [DelegateRequest(1, 297, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullPredicateIsOrNotNull(PgNullPredicateIsOrNotNull node, TContext ctx)
    {
        BeforeChildrenNullPredicateOption((SqlNullPredicateOption)node, ctx);
    }
    [DelegateRequest(1, 297, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullPredicateIsOrNotNull(PgNullPredicateIsOrNotNull node, TContext ctx)
    {
        // Like the Visit and BeforeChildren hooks above, this one forwards with the cast, so all
        // three reach the SqlNullPredicateOption overloads.
        AfterChildrenNullPredicateOption((SqlNullPredicateOption)node, ctx);
    }
}
