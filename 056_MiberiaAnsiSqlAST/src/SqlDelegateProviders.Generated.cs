/*
 * Routes visitor callbacks for each kind of SQL syntax-tree node to the handler of a more general
 * node kind, so a subclass can react at whatever level of the node hierarchy it needs. Each
 * protected virtual method carries a DelegateRequest attribute that pairs it with a numeric tag
 * and one VisitorRequest stage: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Its
 * body only passes the same node and context to the same-stage handler of the wider kind. Most
 * kinds go to the Compound handlers, SqlDataManipulationLanguage goes to the Stat handlers,
 * SqlQuery goes through the DataManipulationLanguage handlers on to Stat, and SqlParameterMode
 * goes to the BaseParameterMode handlers. The TContext value is never read here and is handed on
 * unchanged, so every handler in a chain sees the same context object.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST;

#pragma warning disable
public abstract partial class SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Every attribute in this file passes the byte 0 as its first argument. The numeric tag rises
    /// by one per node type, from 1124 here to 1143 at the end, and all stages of one node type
    /// share the same tag. SqlDataFillingOption nodes fall through to the Compound handlers.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1124, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataFillingOption(SqlDataFillingOption node, TContext ctx)
    {
        // An override that replaces this body without calling base stops SqlDataFillingOption
        // nodes from reaching AfterChildrenCompound at this stage. Calling base keeps the general
        // Compound handling and adds to it.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwarding never crosses stages: an EnterNode handler only ever calls another EnterNode
    /// handler, so the stage a node is in stays the same along the whole chain.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1124, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataFillingOption(SqlDataFillingOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// An ExitNode override for this kind works the same way as the EnterNode one above. It decides
    /// whether ExitNodeCompound still runs for SqlDataFillingOption nodes.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1124, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataFillingOption(SqlDataFillingOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlDataManipulationLanguage, under tag 1125, forwards to the Stat handlers instead of
    /// Compound. It is also the middle link that SqlQuery nodes pass through further down.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1125, VisitorRequest.Visit)]
    protected virtual void VisitDataManipulationLanguage(SqlDataManipulationLanguage node, TContext ctx)
    {
        // Worked chain: a Visit request for an SqlQuery node runs VisitQuery, which calls this
        // method, which calls VisitStat. Overriding this method therefore changes how both
        // SqlDataManipulationLanguage and SqlQuery nodes are visited, unless VisitQuery is also
        // overridden.
        VisitStat(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1125, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataManipulationLanguage(SqlDataManipulationLanguage node, TContext ctx)
    {
        BeforeChildrenStat(node, ctx);
    }

    /// <summary>
    /// The AfterChildren stage follows the same chain as Visit. AfterChildrenQuery reaches here
    /// first, then AfterChildrenStat.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1125, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataManipulationLanguage(SqlDataManipulationLanguage node, TContext ctx)
    {
        AfterChildrenStat(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1125, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataManipulationLanguage(SqlDataManipulationLanguage node, TContext ctx)
    {
        // An EnterNode override placed here also runs for every SqlQuery node that keeps its
        // default EnterNodeQuery.
        EnterNodeStat(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1125, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataManipulationLanguage(SqlDataManipulationLanguage node, TContext ctx)
    {
        ExitNodeStat(node, ctx);
    }


    /// <summary>
    /// SqlDirection, under tag 1126, has a handler for all five stages. Each one forwards straight
    /// to its Compound counterpart, one call deep.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1126, VisitorRequest.Visit)]
    protected virtual void VisitDirection(SqlDirection node, TContext ctx)
    {
        // These bodies hold no state and return nothing. The only effect of a call is what the
        // Compound handler, or an override of it, does with node and ctx.
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1126, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDirection(SqlDirection node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1126, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDirection(SqlDirection node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1126, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDirection(SqlDirection node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1126, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDirection(SqlDirection node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlInPredicateValue, under tag 1127, uses the default Compound routing. Override a single
    /// stage here to single out IN-predicate values without touching other compound nodes.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1127, VisitorRequest.Visit)]
    protected virtual void VisitInPredicateValue(SqlInPredicateValue node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1127, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInPredicateValue(SqlInPredicateValue node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Any exception thrown by AfterChildrenCompound passes straight through this method, because
    /// nothing here catches it.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1127, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInPredicateValue(SqlInPredicateValue node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1127, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInPredicateValue(SqlInPredicateValue node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1127, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInPredicateValue(SqlInPredicateValue node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlLanguageName, under tag 1128, follows the Compound routing for all five stages.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1128, VisitorRequest.Visit)]
    protected virtual void VisitLanguageName(SqlLanguageName node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1128, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLanguageName(SqlLanguageName node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1128, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLanguageName(SqlLanguageName node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1128, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLanguageName(SqlLanguageName node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1128, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLanguageName(SqlLanguageName node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlLbOrLbT, under tag 1129, follows the Compound routing. Its name is kept exactly as
    /// declared.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1129, VisitorRequest.Visit)]
    protected virtual void VisitLbOrLbT(SqlLbOrLbT node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1129, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLbOrLbT(SqlLbOrLbT node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1129, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLbOrLbT(SqlLbOrLbT node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1129, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLbOrLbT(SqlLbOrLbT node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1129, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLbOrLbT(SqlLbOrLbT node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlLengthUnitBase, under tag 1130, follows the Compound routing. A subclass overriding
    /// VisitCompound already receives these nodes without any change here.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1130, VisitorRequest.Visit)]
    protected virtual void VisitLengthUnitBase(SqlLengthUnitBase node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1130, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLengthUnitBase(SqlLengthUnitBase node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1130, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLengthUnitBase(SqlLengthUnitBase node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1130, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLengthUnitBase(SqlLengthUnitBase node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1130, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLengthUnitBase(SqlLengthUnitBase node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlLockStrengthBase, under tag 1131, forwards all five stages to Compound.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1131, VisitorRequest.Visit)]
    protected virtual void VisitLockStrengthBase(SqlLockStrengthBase node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1131, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockStrengthBase(SqlLockStrengthBase node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1131, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockStrengthBase(SqlLockStrengthBase node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1131, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockStrengthBase(SqlLockStrengthBase node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1131, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockStrengthBase(SqlLockStrengthBase node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlNotKeywordBase, under tag 1132, forwards all five stages to Compound.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1132, VisitorRequest.Visit)]
    protected virtual void VisitNotKeywordBase(SqlNotKeywordBase node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1132, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotKeywordBase(SqlNotKeywordBase node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1132, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotKeywordBase(SqlNotKeywordBase node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1132, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotKeywordBase(SqlNotKeywordBase node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1132, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotKeywordBase(SqlNotKeywordBase node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlNullClauseRoutine, under tag 1133, forwards all five stages to Compound.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1133, VisitorRequest.Visit)]
    protected virtual void VisitNullClauseRoutine(SqlNullClauseRoutine node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1133, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullClauseRoutine(SqlNullClauseRoutine node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1133, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullClauseRoutine(SqlNullClauseRoutine node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1133, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullClauseRoutine(SqlNullClauseRoutine node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1133, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullClauseRoutine(SqlNullClauseRoutine node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlParameterDeclaration, under tag 1134, goes to Compound. SqlParameterMode, the next type,
    /// goes to BaseParameterMode instead, so overrides on one do not affect the other through this
    /// file.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1134, VisitorRequest.Visit)]
    protected virtual void VisitParameterDeclaration(SqlParameterDeclaration node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1134, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterDeclaration(SqlParameterDeclaration node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1134, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterDeclaration(SqlParameterDeclaration node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1134, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterDeclaration(SqlParameterDeclaration node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1134, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterDeclaration(SqlParameterDeclaration node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlParameterMode, under tag 1135, forwards to the BaseParameterMode handlers rather than
    /// Compound. Those are the overrides that catch it by default, and a Compound override reaches
    /// it only if BaseParameterMode in turn forwards there.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1135, VisitorRequest.Visit)]
    protected virtual void VisitParameterMode(SqlParameterMode node, TContext ctx)
    {
        // The node is passed on with its static type widened. The receiving handler sees it only
        // through the BaseParameterMode parameter type, unless it checks the runtime type itself.
        VisitBaseParameterMode(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1135, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterMode(SqlParameterMode node, TContext ctx)
    {
        BeforeChildrenBaseParameterMode(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1135, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterMode(SqlParameterMode node, TContext ctx)
    {
        AfterChildrenBaseParameterMode(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1135, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterMode(SqlParameterMode node, TContext ctx)
    {
        EnterNodeBaseParameterMode(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1135, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterMode(SqlParameterMode node, TContext ctx)
    {
        ExitNodeBaseParameterMode(node, ctx);
    }


    /// <summary>
    /// SqlPeriodSpecification, under tag 1136, forwards all five stages to Compound.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1136, VisitorRequest.Visit)]
    protected virtual void VisitPeriodSpecification(SqlPeriodSpecification node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1136, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodSpecification(SqlPeriodSpecification node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1136, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodSpecification(SqlPeriodSpecification node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1136, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodSpecification(SqlPeriodSpecification node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1136, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodSpecification(SqlPeriodSpecification node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlPivotUnpivotClause, under tag 1137, uses one handler set for both pivot and unpivot
    /// forms. Telling them apart must happen in an override, from the node itself.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1137, VisitorRequest.Visit)]
    protected virtual void VisitPivotUnpivotClause(SqlPivotUnpivotClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1137, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotUnpivotClause(SqlPivotUnpivotClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1137, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotUnpivotClause(SqlPivotUnpivotClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1137, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotUnpivotClause(SqlPivotUnpivotClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1137, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotUnpivotClause(SqlPivotUnpivotClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlQuery, under tag 1138, is the only kind whose chain passes through another handler of
    /// this file before leaving it: Query to DataManipulationLanguage to Stat.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1138, VisitorRequest.Visit)]
    protected virtual void VisitQuery(SqlQuery node, TContext ctx)
    {
        // Calling VisitDataManipulationLanguage rather than VisitStat directly means an override
        // of the DataManipulationLanguage handler is still honored for queries. Example:
        // overriding only VisitDataManipulationLanguage catches both kinds.
        VisitDataManipulationLanguage(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1138, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQuery(SqlQuery node, TContext ctx)
    {
        BeforeChildrenDataManipulationLanguage(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1138, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQuery(SqlQuery node, TContext ctx)
    {
        // If the DataManipulationLanguage AfterChildren override skips its base call, query nodes
        // never reach AfterChildrenStat either.
        AfterChildrenDataManipulationLanguage(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1138, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQuery(SqlQuery node, TContext ctx)
    {
        EnterNodeDataManipulationLanguage(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1138, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQuery(SqlQuery node, TContext ctx)
    {
        ExitNodeDataManipulationLanguage(node, ctx);
    }


    /// <summary>
    /// SqlRbOrRbT, under tag 1139, forwards all five stages to Compound. It mirrors the SqlLbOrLbT
    /// handlers above.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1139, VisitorRequest.Visit)]
    protected virtual void VisitRbOrRbT(SqlRbOrRbT node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1139, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRbOrRbT(SqlRbOrRbT node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1139, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRbOrRbT(SqlRbOrRbT node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1139, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRbOrRbT(SqlRbOrRbT node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1139, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRbOrRbT(SqlRbOrRbT node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlReturning, under tag 1140, forwards all five stages to Compound.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1140, VisitorRequest.Visit)]
    protected virtual void VisitReturning(SqlReturning node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1140, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturning(SqlReturning node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1140, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturning(SqlReturning node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1140, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturning(SqlReturning node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1140, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturning(SqlReturning node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlReturnsType, under tag 1141, forwards all five stages to Compound.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1141, VisitorRequest.Visit)]
    protected virtual void VisitReturnsType(SqlReturnsType node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1141, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnsType(SqlReturnsType node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1141, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnsType(SqlReturnsType node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1141, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnsType(SqlReturnsType node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1141, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnsType(SqlReturnsType node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlRoutineBody, under tag 1142, forwards all five stages to Compound.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1142, VisitorRequest.Visit)]
    protected virtual void VisitRoutineBody(SqlRoutineBody node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1142, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutineBody(SqlRoutineBody node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1142, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoutineBody(SqlRoutineBody node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1142, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoutineBody(SqlRoutineBody node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1142, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoutineBody(SqlRoutineBody node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// SqlRoutineBodyOptions, under tag 1143, has the highest tag in this file. Its Visit and
    /// BeforeChildren stages forward to Compound like the others.
    /// </summary>
    [DelegateProviderBase.DelegateRequest((byte)0, 1143, VisitorRequest.Visit)]
    protected virtual void VisitRoutineBodyOptions(SqlRoutineBodyOptions node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateProviderBase.DelegateRequest((byte)0, 1143, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutineBodyOptions(SqlRoutineBodyOptions node, TContext ctx)
    {
        // A subclass can change BeforeChildren handling for routine body options here without
        // affecting other compound nodes.
        BeforeChildrenCompound(node, ctx);
    }
}
#pragma warning restore
