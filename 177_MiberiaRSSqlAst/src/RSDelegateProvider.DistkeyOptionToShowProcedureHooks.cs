/*
 * Supplies the Redshift node hooks of a delegate-based visitor. Each method carries a
 * DelegateRequest attribute with a number pair and a VisitorRequest phase, and its body passes the
 * node on to a more general hook of the inherited provider. Most node types forward to the
 * Compound, Expr, DataDefinitionLanguage or Stat hooks. Merge statements and select bodies instead
 * forward to the same-named hook that takes the shared Sql node type. No state is kept here: node
 * and TContext pass through unchanged, and because every hook is protected virtual, a subclass can
 * replace one node and phase while the rest keep forwarding.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast;

/// <summary>
/// Redshift-specific delegate provider layered on top of the Pg provider.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[DelegateProviderRoot(2, 174)]
public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext> where TContext : class
{
    #region Methods
    /// <summary>
    /// All hooks for RSDataFileTypeFormat share the pair (2, 117) and differ only in the
    /// VisitorRequest phase. The first number matches the first argument of DelegateProviderRoot on
    /// the class, and each node type in this file gets its own second number.
    /// </summary>
    [DelegateRequest(2, 117, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataFileTypeFormat(RSDataFileTypeFormat node, TContext ctx)
    {
        // Treats the format node as a plain compound, so whatever the base Compound hook does
        // after children also happens here.
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 117, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataFileTypeFormat(RSDataFileTypeFormat node, TContext ctx)
    {
        // Entering this node does exactly what entering any compound node does; an override that
        // skips base loses that behaviour.
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 117, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataFileTypeFormat(RSDataFileTypeFormat node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSDistkeyOption uses pair (2, 118) for all five phases, each forwarding to the Compound hook
    /// of the same phase.
    /// </summary>
    [DelegateRequest(2, 118, VisitorRequest.Visit)]
    protected virtual void VisitDistkeyOption(RSDistkeyOption node, TContext ctx)
    {
        // Overriding this in a derived provider replaces the forwarding, so the override must call
        // base to keep the generic Compound visit for distkey options.
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 118, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDistkeyOption(RSDistkeyOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 118, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDistkeyOption(RSDistkeyOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 118, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDistkeyOption(RSDistkeyOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 118, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDistkeyOption(RSDistkeyOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSDistStyleOption follows the same five-phase Compound pattern under pair (2, 119).
    /// </summary>
    [DelegateRequest(2, 119, VisitorRequest.Visit)]
    protected virtual void VisitDistStyleOption(RSDistStyleOption node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 119, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDistStyleOption(RSDistStyleOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 119, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDistStyleOption(RSDistStyleOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 119, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDistStyleOption(RSDistStyleOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 119, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDistStyleOption(RSDistStyleOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSDropSchema is routed to the DataDefinitionLanguage family rather than Compound, so it
    /// picks up whatever the base provider does for DDL nodes.
    /// </summary>
    [DelegateRequest(2, 120, VisitorRequest.Visit)]
    protected virtual void VisitDropSchema(RSDropSchema node, TContext ctx)
    {
        // Forwarding to the DDL hook means a change to base DDL visiting also changes how a
        // Redshift DROP SCHEMA node is visited.
        VisitDataDefinitionLanguage(node, ctx);
    }
    [DelegateRequest(2, 120, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropSchema(RSDropSchema node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(2, 120, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropSchema(RSDropSchema node, TContext ctx)
    {
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(2, 120, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropSchema(RSDropSchema node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(2, 120, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropSchema(RSDropSchema node, TContext ctx)
    {
        // The exit phase also forwards to DDL, keeping enter and exit handling in the same family
        // for this node.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }
    /// <summary>
    /// RSMergeRemoveDuplicates is a compound node under pair (2, 121).
    /// </summary>
    [DelegateRequest(2, 121, VisitorRequest.Visit)]
    protected virtual void VisitMergeRemoveDuplicates(RSMergeRemoveDuplicates node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 121, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeRemoveDuplicates(RSMergeRemoveDuplicates node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 121, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeRemoveDuplicates(RSMergeRemoveDuplicates node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 121, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMergeRemoveDuplicates(RSMergeRemoveDuplicates node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 121, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMergeRemoveDuplicates(RSMergeRemoveDuplicates node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSMergeStatement hooks forward to the SqlMergeStatement overloads, so the Redshift merge is
    /// handled exactly like the general SQL merge.
    /// </summary>
    [DelegateRequest(2, 122, VisitorRequest.Visit)]
    protected virtual void VisitMergeStatement(RSMergeStatement node, TContext ctx)
    {
        // The cast is required. Without it, overload resolution picks this RS-typed method as the
        // better match, and the call recurses until the stack overflows. With the cast, the call
        // binds to the SqlMergeStatement overload, which is still virtual, so an override of that
        // overload runs.
        VisitMergeStatement((SqlMergeStatement)node, ctx);
    }
    [DelegateRequest(2, 122, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeStatement(RSMergeStatement node, TContext ctx)
    {
        // The same cast rule applies: removing it makes this method call itself instead of the
        // general merge hook.
        BeforeChildrenMergeStatement((SqlMergeStatement)node, ctx);
    }

    [DelegateRequest(2, 122, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeStatement(RSMergeStatement node, TContext ctx)
    {
        // This is cast for the same reason as the Visit hook, so that after-children handling
        // comes from the SqlMergeStatement overload.
        AfterChildrenMergeStatement((SqlMergeStatement)node, ctx);
    }

    [DelegateRequest(2, 122, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMergeStatement(RSMergeStatement node, TContext ctx)
    {
        // Enter forwards through the cast as well; leaving any one phase uncast would recurse only
        // in that phase.
        EnterNodeMergeStatement((SqlMergeStatement)node, ctx);
    }

    [DelegateRequest(2, 122, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMergeStatement(RSMergeStatement node, TContext ctx)
    {
        // Exit also goes through the cast, so all five merge phases reach the general SQL merge
        // hooks.
        ExitNodeMergeStatement((SqlMergeStatement)node, ctx);
    }
    /// <summary>
    /// RSNameAndParameters forwards every phase to Compound under pair (2, 123).
    /// </summary>
    [DelegateRequest(2, 123, VisitorRequest.Visit)]
    protected virtual void VisitNameAndParameters(RSNameAndParameters node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 123, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameAndParameters(RSNameAndParameters node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 123, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameAndParameters(RSNameAndParameters node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 123, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameAndParameters(RSNameAndParameters node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 123, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameAndParameters(RSNameAndParameters node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSNonAtomic is treated as a compound under pair (2, 124).
    /// </summary>
    [DelegateRequest(2, 124, VisitorRequest.Visit)]
    protected virtual void VisitNonAtomic(RSNonAtomic node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 124, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNonAtomic(RSNonAtomic node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 124, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNonAtomic(RSNonAtomic node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 124, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNonAtomic(RSNonAtomic node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 124, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNonAtomic(RSNonAtomic node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSObjectTransformFunction is routed to the Expr family, so it is visited like any expression
    /// node rather than as a compound.
    /// </summary>
    [DelegateRequest(2, 125, VisitorRequest.Visit)]
    protected virtual void VisitObjectTransformFunction(RSObjectTransformFunction node, TContext ctx)
    {
        // Base expression handling applies unchanged; override this to treat object transform
        // functions differently from other expressions.
        VisitExpr(node, ctx);
    }
    [DelegateRequest(2, 125, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenObjectTransformFunction(RSObjectTransformFunction node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(2, 125, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenObjectTransformFunction(RSObjectTransformFunction node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(2, 125, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeObjectTransformFunction(RSObjectTransformFunction node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(2, 125, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeObjectTransformFunction(RSObjectTransformFunction node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }
    /// <summary>
    /// RSPartitionLocation is a compound node under pair (2, 126).
    /// </summary>
    [DelegateRequest(2, 126, VisitorRequest.Visit)]
    protected virtual void VisitPartitionLocation(RSPartitionLocation node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 126, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionLocation(RSPartitionLocation node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 126, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionLocation(RSPartitionLocation node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 126, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionLocation(RSPartitionLocation node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 126, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionLocation(RSPartitionLocation node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSPriorColumnExpr also goes to the Expr family, under pair (2, 127).
    /// </summary>
    [DelegateRequest(2, 127, VisitorRequest.Visit)]
    protected virtual void VisitPriorColumnExpr(RSPriorColumnExpr node, TContext ctx)
    {
        // A derived provider that overrides VisitExpr therefore sees prior-column expressions too,
        // unless this hook is overridden as well.
        VisitExpr(node, ctx);
    }
    [DelegateRequest(2, 127, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPriorColumnExpr(RSPriorColumnExpr node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(2, 127, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPriorColumnExpr(RSPriorColumnExpr node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(2, 127, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePriorColumnExpr(RSPriorColumnExpr node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(2, 127, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePriorColumnExpr(RSPriorColumnExpr node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }
    /// <summary>
    /// The three quota nodes, RSQuotaClause, RSQuotaSize and RSQuotaUnlimited, use consecutive
    /// pairs 128, 129 and 130, and all forward to Compound.
    /// </summary>
    [DelegateRequest(2, 128, VisitorRequest.Visit)]
    protected virtual void VisitQuotaClause(RSQuotaClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 128, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQuotaClause(RSQuotaClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 128, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQuotaClause(RSQuotaClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 128, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQuotaClause(RSQuotaClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 128, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQuotaClause(RSQuotaClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSQuotaSize is the size form under pair (2, 129), still with plain compound handling.
    /// </summary>
    [DelegateRequest(2, 129, VisitorRequest.Visit)]
    protected virtual void VisitQuotaSize(RSQuotaSize node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 129, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQuotaSize(RSQuotaSize node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 129, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQuotaSize(RSQuotaSize node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 129, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQuotaSize(RSQuotaSize node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 129, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQuotaSize(RSQuotaSize node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSQuotaUnlimited is under pair (2, 130), with the same Compound forwarding as the other
    /// quota nodes.
    /// </summary>
    [DelegateRequest(2, 130, VisitorRequest.Visit)]
    protected virtual void VisitQuotaUnlimited(RSQuotaUnlimited node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 130, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQuotaUnlimited(RSQuotaUnlimited node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 130, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQuotaUnlimited(RSQuotaUnlimited node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 130, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQuotaUnlimited(RSQuotaUnlimited node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 130, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQuotaUnlimited(RSQuotaUnlimited node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
    /// <summary>
    /// RSSelectBody hooks forward to the SqlSelectBody overloads, so Redshift select bodies share
    /// the general select-body handling.
    /// </summary>
    [DelegateRequest(2, 131, VisitorRequest.Visit)]
    protected virtual void VisitSelectBody(RSSelectBody node, TContext ctx)
    {
        // The cast picks the SqlSelectBody overload; without it, this call resolves to this same
        // method and recurses without end.
        VisitSelectBody((SqlSelectBody)node, ctx);
    }
    [DelegateRequest(2, 131, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelectBody(RSSelectBody node, TContext ctx)
    {
        // This is cast for the same overload reason as the Visit hook above.
        BeforeChildrenSelectBody((SqlSelectBody)node, ctx);
    }

    [DelegateRequest(2, 131, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelectBody(RSSelectBody node, TContext ctx)
    {
        // Casting keeps after-children handling on the general select-body hook rather than on
        // this method.
        AfterChildrenSelectBody((SqlSelectBody)node, ctx);
    }

    [DelegateRequest(2, 131, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelectBody(RSSelectBody node, TContext ctx)
    {
        // Enter is cast so it reaches the SqlSelectBody overload.
        EnterNodeSelectBody((SqlSelectBody)node, ctx);
    }

    [DelegateRequest(2, 131, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelectBody(RSSelectBody node, TContext ctx)
    {
        // Exit is cast in the same way as the other four select-body phases.
        ExitNodeSelectBody((SqlSelectBody)node, ctx);
    }
    /// <summary>
    /// RSShowProcedure is routed to the Stat family under pair (2, 132), so it is visited as a
    /// statement.
    /// </summary>
    [DelegateRequest(2, 132, VisitorRequest.Visit)]
    protected virtual void VisitShowProcedure(RSShowProcedure node, TContext ctx)
    {
        // Base statement handling applies to SHOW PROCEDURE without any Redshift-specific step.
        VisitStat(node, ctx);
    }
    [DelegateRequest(2, 132, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenShowProcedure(RSShowProcedure node, TContext ctx)
    {
        // Before-children also forwards to Stat, matching the Visit hook.
        BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(2, 132, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenShowProcedure(RSShowProcedure node, TContext ctx)
    {
        // After-children forwards to the Stat hook of the same phase.
        AfterChildrenStat(node, ctx);
    }
    #endregion Methods
}
