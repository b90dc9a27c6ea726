/*
 * Routes visitor callbacks for a group of PostgreSQL-specific syntax nodes to the handlers of
 * broader node categories, so a derived provider that overrides only a category handler still sees
 * these nodes. Every method is a protected virtual hook tagged with DelegateRequest, which carries
 * the constant 1, a number shared by the hooks of one node type, and one VisitorRequest phase.
 * Each hook passes the node and the caller's context on unchanged. The targets are Expr, Stat,
 * Compound, DataManipulationLanguage and MergeQuerySpecification, or the same-named handler for a
 * Sql counterpart type. No state is kept here; the context argument is the only thing threaded
 * through.
 */
namespace Miberia.Pg.Sql.Ast;

#pragma warning disable CS0108 // member hides inherited member

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

#region Abstract Provider

public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region LowerUpperSubscript

    /// <summary>
    /// The five hooks in this region share the attribute value 198 and differ only in their
    /// VisitorRequest phase. Across the file the value rises by one per region, from 198 to 214, so
    /// no two hooks carry the same number and phase.
    /// </summary>
    [DelegateRequest(1, 198, VisitorRequest.Visit)]
    protected virtual void VisitLowerUpperSubscript(PgLowerUpperSubscript node, TContext ctx)
    {
        // Treats the lower/upper subscript node purely as an expression: whatever VisitExpr does
        // for any expression happens here too. An override that does not call base drops that
        // shared expression handling for this node type only.
        VisitExpr(node, ctx);
    }

    /// <summary>
    /// Same expression fallback for the BeforeChildren phase; only the phase named in the attribute
    /// changes from one hook to the next in this region.
    /// </summary>
    [DelegateRequest(1, 198, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLowerUpperSubscript(PgLowerUpperSubscript node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 198, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLowerUpperSubscript(PgLowerUpperSubscript node, TContext ctx)
    {
        // AfterChildren mirrors BeforeChildren, so expression handlers see this node on both sides
        // of its children without being told it is a subscript.
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 198, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLowerUpperSubscript(PgLowerUpperSubscript node, TContext ctx)
    {
        // EnterNode and ExitNode forward in the same way, so all five phases of this node reach
        // the matching Expr hook.
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(1, 198, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLowerUpperSubscript(PgLowerUpperSubscript node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }
    #endregion
    #region VariadicFunctionExpr

    /// <summary>
    /// The variadic function expression uses value 199 and follows the same five-phase pattern as
    /// the subscript node above.
    /// </summary>
    [DelegateRequest(1, 199, VisitorRequest.Visit)]
    protected virtual void VisitVariadicFunctionExpr(PgVariadicFunctionExpr node, TContext ctx)
    {
        // Also falls back to the expression hooks. A provider that handles expressions generically
        // therefore covers both PostgreSQL expression nodes in this file without further
        // overrides.
        VisitExpr(node, ctx);
    }

    [DelegateRequest(1, 199, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVariadicFunctionExpr(PgVariadicFunctionExpr node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 199, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVariadicFunctionExpr(PgVariadicFunctionExpr node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(1, 199, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVariadicFunctionExpr(PgVariadicFunctionExpr node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(1, 199, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVariadicFunctionExpr(PgVariadicFunctionExpr node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }
    #endregion
    #region Foreach

    /// <summary>
    /// The foreach node uses value 200. Unlike the two nodes above, its hooks forward to the
    /// statement category.
    /// </summary>
    [DelegateRequest(1, 200, VisitorRequest.Visit)]
    protected virtual void VisitForeach(PgForeach node, TContext ctx)
    {
        // Routed to VisitStat rather than VisitExpr, so handlers written for statements, not
        // expressions, receive this node.
        VisitStat(node, ctx);
    }

    [DelegateRequest(1, 200, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForeach(PgForeach node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 200, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForeach(PgForeach node, TContext ctx)
    {
        // AfterChildrenStat runs for foreach exactly as for any other statement; statement-level
        // bookkeeping in the context stays consistent only if an override here still calls base.
        AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 200, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForeach(PgForeach node, TContext ctx)
    {
        EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 200, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForeach(PgForeach node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }
    #endregion
    #region SliceClause

    /// <summary>
    /// The slice clause uses value 201 and is the first of several node types in this file that
    /// fall back to the generic Compound hooks.
    /// </summary>
    [DelegateRequest(1, 201, VisitorRequest.Visit)]
    protected virtual void VisitSliceClause(PgSliceClause node, TContext ctx)
    {
        // Forwarding to VisitCompound means a Compound override affects slice clauses and every
        // lock-mode node below at once.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 201, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSliceClause(PgSliceClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 201, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSliceClause(PgSliceClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 201, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSliceClause(PgSliceClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 201, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSliceClause(PgSliceClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region TableOrQueryFactor

    /// <summary>
    /// The table-or-query factor uses value 202. Instead of a category hook, each phase calls the
    /// same-named handler for the Sql node type.
    /// </summary>
    [DelegateRequest(1, 202, VisitorRequest.Visit)]
    protected virtual void VisitTableOrQueryFactor(PgTableOrQueryFactor node, TContext ctx)
    {
        // The cast picks the overload that takes SqlTableOrQueryFactor. Left as
        // PgTableOrQueryFactor, the argument would bind to this same method again and recurse
        // without end, so the cast has to stay.
        VisitTableOrQueryFactor((SqlTableOrQueryFactor)node, ctx);
    }

    [DelegateRequest(1, 202, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOrQueryFactor(PgTableOrQueryFactor node, TContext ctx)
    {
        // Same cast-to-select-overload pattern for BeforeChildren; removing the cast in any of
        // these five hooks turns that hook into a self-call.
        BeforeChildrenTableOrQueryFactor((SqlTableOrQueryFactor)node, ctx);
    }

    [DelegateRequest(1, 202, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOrQueryFactor(PgTableOrQueryFactor node, TContext ctx)
    {
        AfterChildrenTableOrQueryFactor((SqlTableOrQueryFactor)node, ctx);
    }

    [DelegateRequest(1, 202, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOrQueryFactor(PgTableOrQueryFactor node, TContext ctx)
    {
        // EnterNode keeps the cast as well, so the Sql-level enter handler runs for the PostgreSQL
        // variant of the factor.
        EnterNodeTableOrQueryFactor((SqlTableOrQueryFactor)node, ctx);
    }

    [DelegateRequest(1, 202, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOrQueryFactor(PgTableOrQueryFactor node, TContext ctx)
    {
        ExitNodeTableOrQueryFactor((SqlTableOrQueryFactor)node, ctx);
    }
    #endregion
    #region InsertValuesDefaultValues

    /// <summary>
    /// The default-values node uses value 203 and follows the same pattern as the factor above,
    /// delegating to the handlers for SqlInsertValuesDefaultValues.
    /// </summary>
    [DelegateRequest(1, 203, VisitorRequest.Visit)]
    protected virtual void VisitInsertValuesDefaultValues(PgInsertValuesDefaultValues node, TContext ctx)
    {
        // The cast again selects the Sql-typed overload. Without it, this method would call itself
        // rather than the inherited handler.
        VisitInsertValuesDefaultValues((SqlInsertValuesDefaultValues)node, ctx);
    }

    [DelegateRequest(1, 203, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertValuesDefaultValues(PgInsertValuesDefaultValues node, TContext ctx)
    {
        BeforeChildrenInsertValuesDefaultValues((SqlInsertValuesDefaultValues)node, ctx);
    }

    [DelegateRequest(1, 203, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertValuesDefaultValues(PgInsertValuesDefaultValues node, TContext ctx)
    {
        // AfterChildren forwards with the same cast, so the Sql-level hook gets every phase for
        // this node.
        AfterChildrenInsertValuesDefaultValues((SqlInsertValuesDefaultValues)node, ctx);
    }

    [DelegateRequest(1, 203, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertValuesDefaultValues(PgInsertValuesDefaultValues node, TContext ctx)
    {
        EnterNodeInsertValuesDefaultValues((SqlInsertValuesDefaultValues)node, ctx);
    }

    [DelegateRequest(1, 203, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertValuesDefaultValues(PgInsertValuesDefaultValues node, TContext ctx)
    {
        ExitNodeInsertValuesDefaultValues((SqlInsertValuesDefaultValues)node, ctx);
    }
    #endregion
    #region AccessExclusive

    /// <summary>
    /// The access-exclusive lock mode uses value 204. This and the following lock-mode regions, 204
    /// to 212, all forward to the Compound hooks.
    /// </summary>
    [DelegateRequest(1, 204, VisitorRequest.Visit)]
    protected virtual void VisitAccessExclusive(PgAccessExclusive node, TContext ctx)
    {
        // Falls back to VisitCompound, so a provider that needs to tell lock modes apart must
        // override this hook directly; overriding the Compound hook alone changes all of them
        // together.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 204, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAccessExclusive(PgAccessExclusive node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 204, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAccessExclusive(PgAccessExclusive node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 204, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAccessExclusive(PgAccessExclusive node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 204, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAccessExclusive(PgAccessExclusive node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region AccessShare

    /// <summary>
    /// The access-share lock mode uses value 205, with the same Compound fallback for all five
    /// phases.
    /// </summary>
    [DelegateRequest(1, 205, VisitorRequest.Visit)]
    protected virtual void VisitAccessShare(PgAccessShare node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 205, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAccessShare(PgAccessShare node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 205, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAccessShare(PgAccessShare node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 205, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAccessShare(PgAccessShare node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 205, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAccessShare(PgAccessShare node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Exclusive

    /// <summary>
    /// The exclusive lock mode uses value 206 and forwards like the other lock modes.
    /// </summary>
    [DelegateRequest(1, 206, VisitorRequest.Visit)]
    protected virtual void VisitExclusive(PgExclusive node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 206, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExclusive(PgExclusive node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 206, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExclusive(PgExclusive node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 206, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExclusive(PgExclusive node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 206, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExclusive(PgExclusive node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region RowExclusive

    /// <summary>
    /// The row-exclusive lock mode uses value 207 and forwards to Compound.
    /// </summary>
    [DelegateRequest(1, 207, VisitorRequest.Visit)]
    protected virtual void VisitRowExclusive(PgRowExclusive node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 207, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowExclusive(PgRowExclusive node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 207, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowExclusive(PgRowExclusive node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 207, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowExclusive(PgRowExclusive node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 207, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowExclusive(PgRowExclusive node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region RowShare

    /// <summary>
    /// The row-share lock mode uses value 208; it is handled like every other lock mode in this
    /// file.
    /// </summary>
    [DelegateRequest(1, 208, VisitorRequest.Visit)]
    protected virtual void VisitRowShare(PgRowShare node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 208, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowShare(PgRowShare node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 208, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowShare(PgRowShare node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 208, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowShare(PgRowShare node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 208, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowShare(PgRowShare node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Share

    /// <summary>
    /// The share lock mode uses value 209 and forwards to Compound.
    /// </summary>
    [DelegateRequest(1, 209, VisitorRequest.Visit)]
    protected virtual void VisitShare(PgShare node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 209, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShare(PgShare node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 209, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShare(PgShare node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 209, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShare(PgShare node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 209, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShare(PgShare node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region ShareRowExclusive

    /// <summary>
    /// The share-row-exclusive lock mode uses value 210 and forwards to Compound.
    /// </summary>
    [DelegateRequest(1, 210, VisitorRequest.Visit)]
    protected virtual void VisitShareRowExclusive(PgShareRowExclusive node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 210, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShareRowExclusive(PgShareRowExclusive node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 210, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShareRowExclusive(PgShareRowExclusive node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 210, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShareRowExclusive(PgShareRowExclusive node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 210, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShareRowExclusive(PgShareRowExclusive node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region ShareUpdateExclusive

    /// <summary>
    /// The share-update-exclusive lock mode uses value 211 and forwards to Compound.
    /// </summary>
    [DelegateRequest(1, 211, VisitorRequest.Visit)]
    protected virtual void VisitShareUpdateExclusive(PgShareUpdateExclusive node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 211, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShareUpdateExclusive(PgShareUpdateExclusive node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 211, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShareUpdateExclusive(PgShareUpdateExclusive node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 211, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeShareUpdateExclusive(PgShareUpdateExclusive node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 211, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeShareUpdateExclusive(PgShareUpdateExclusive node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region LockMode

    /// <summary>
    /// The general lock-mode node uses value 212 and is routed to Compound too, so the specific
    /// modes above and this node reach the same generic handler.
    /// </summary>
    [DelegateRequest(1, 212, VisitorRequest.Visit)]
    protected virtual void VisitLockMode(PgLockMode node, TContext ctx)
    {
        // A Compound override cannot tell this node from the specific lock modes unless it
        // inspects the node's runtime type.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 212, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockMode(PgLockMode node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 212, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockMode(PgLockMode node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 212, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockMode(PgLockMode node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 212, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockMode(PgLockMode node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    #endregion
    #region LockTable

    /// <summary>
    /// The lock-table statement uses value 213 and is the only node in this file routed to the data
    /// manipulation language category.
    /// </summary>
    [DelegateRequest(1, 213, VisitorRequest.Visit)]
    protected virtual void VisitLockTable(PgLockTable node, TContext ctx)
    {
        // Forwarding to VisitDataManipulationLanguage lets handlers written for DML statements
        // process LOCK TABLE without a PostgreSQL-specific override.
        VisitDataManipulationLanguage(node, ctx);
    }

    [DelegateRequest(1, 213, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockTable(PgLockTable node, TContext ctx)
    {
        // BeforeChildren forwards in the same way, so the DML-level handler sees this node before
        // its lock-mode and table children are visited.
        BeforeChildrenDataManipulationLanguage(node, ctx);
    }

    [DelegateRequest(1, 213, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockTable(PgLockTable node, TContext ctx)
    {
        AfterChildrenDataManipulationLanguage(node, ctx);
    }

    [DelegateRequest(1, 213, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockTable(PgLockTable node, TContext ctx)
    {
        EnterNodeDataManipulationLanguage(node, ctx);
    }

    [DelegateRequest(1, 213, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockTable(PgLockTable node, TContext ctx)
    {
        ExitNodeDataManipulationLanguage(node, ctx);
    }
    #endregion
    #region MergeDoNothingSpecification

    /// <summary>
    /// The merge do-nothing specification uses value 214. This region declares only the Visit,
    /// BeforeChildren and AfterChildren phases.
    /// </summary>
    [DelegateRequest(1, 214, VisitorRequest.Visit)]
    protected virtual void VisitMergeDoNothingSpecification(PgMergeDoNothingSpecification node, TContext ctx)
    {
        // Falls back to the merge query specification hooks, so handlers for merge actions see the
        // do-nothing branch as one more specification.
        VisitMergeQuerySpecification(node, ctx);
    }

    [DelegateRequest(1, 214, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeDoNothingSpecification(PgMergeDoNothingSpecification node, TContext ctx)
    {
        BeforeChildrenMergeQuerySpecification(node, ctx);
    }

    [DelegateRequest(1, 214, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeDoNothingSpecification(PgMergeDoNothingSpecification node, TContext ctx)
    {
        // AfterChildren closes the pattern for this node; it forwards to
        // AfterChildrenMergeQuerySpecification with the node and context unchanged.
        AfterChildrenMergeQuerySpecification(node, ctx);
    }
    #endregion
}

#endregion
#pragma warning restore CS0108 // member hides inherited member
