/*
 * Routes visitor callbacks for a series of SQL syntax-tree node types to the callbacks of broader
 * node kinds, so each specific type gets default handling without logic of its own. Each region
 * covers one node type. Most regions declare five protected virtual methods, one per
 * VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), and each
 * method carries a DelegateRequest attribute with 0, a number shared by its region, and the phase.
 * Every method body is a single call to the same-phase method of a more general target such as
 * Compound, NullTreatment, StartOption, ParameterDeclaration, ParameterMode, StyleKeyword or
 * PeriodSpecification, passing the node and context through unchanged. Because every method is
 * virtual, overriding a general target changes the result for every type here that forwards to it,
 * unless that type's own method is also overridden.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    #region SqlNullStrict
    /// <summary>
    /// This region declares only the EnterNode and ExitNode phases, both tagged with 663. No Visit,
    /// BeforeChildren or AfterChildren method is declared for SqlNullStrictClause in this region.
    /// </summary>
    [DelegateRequest(0, 663, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullStrictClause(SqlNullStrictClause node, TContext ctx)
    {
        // Forwards to EnterNodeNullClauseRoutine rather than to a phase method of a broader node
        // kind, so entry handling for this clause is whatever that routine does with the same node
        // and context.
        EnterNodeNullClauseRoutine(node, ctx);
    }

    /// <summary>
    /// Pairs with the entry method above and calls the matching exit routine. Overriding only one
    /// of the two leaves the other on its routine, so a change to entry handling may need a
    /// matching change on exit.
    /// </summary>
    [DelegateRequest(0, 663, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullStrictClause(SqlNullStrictClause node, TContext ctx)
    {
        ExitNodeNullClauseRoutine(node, ctx);
    }
    #endregion
    #region SqlNullTreatment
    /// <summary>
    /// SqlNullTreatment is itself a forwarding target: the RespectNulls and IgnoreNulls regions
    /// below call these five methods. An override here therefore changes three node types at once.
    /// Its own methods pass straight on to the Compound methods.
    /// </summary>
    [DelegateRequest(0, 664, VisitorRequest.Visit)]
    protected virtual void VisitNullTreatment(SqlNullTreatment node, TContext ctx) { VisitCompound(node, ctx); }

    /// <summary>
    /// With no overrides, calling BeforeChildrenRespectNulls runs this method and then
    /// BeforeChildrenCompound. The same two-hop chain holds for every phase of both null-treatment
    /// variants.
    /// </summary>
    [DelegateRequest(0, 664, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullTreatment(SqlNullTreatment node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 664, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullTreatment(SqlNullTreatment node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 664, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullTreatment(SqlNullTreatment node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 664, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullTreatment(SqlNullTreatment node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlRespectNulls
    /// <summary>
    /// The calls in this region compile only because SqlRespectNulls converts to SqlNullTreatment,
    /// so the node reaches NullTreatment typed as its broader kind. All five phases here use 665.
    /// </summary>
    [DelegateRequest(0, 665, VisitorRequest.Visit)]
    protected virtual void VisitRespectNulls(SqlRespectNulls node, TContext ctx) { VisitNullTreatment(node, ctx); }

    [DelegateRequest(0, 665, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRespectNulls(SqlRespectNulls node, TContext ctx) { BeforeChildrenNullTreatment(node, ctx); }

    [DelegateRequest(0, 665, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRespectNulls(SqlRespectNulls node, TContext ctx) { AfterChildrenNullTreatment(node, ctx); }

    /// <summary>
    /// An override of EnterNodeRespectNulls replaces only this hop. EnterNodeNullTreatment and
    /// EnterNodeCompound then run only if the override calls them itself.
    /// </summary>
    [DelegateRequest(0, 665, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRespectNulls(SqlRespectNulls node, TContext ctx) { EnterNodeNullTreatment(node, ctx); }

    [DelegateRequest(0, 665, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRespectNulls(SqlRespectNulls node, TContext ctx) { ExitNodeNullTreatment(node, ctx); }
    #endregion
    #region SqlIgnoreNulls
    /// <summary>
    /// Mirrors the RespectNulls region phase for phase, with 666 in place of 665, so both variants
    /// share one default path through NullTreatment to Compound.
    /// </summary>
    [DelegateRequest(0, 666, VisitorRequest.Visit)]
    protected virtual void VisitIgnoreNulls(SqlIgnoreNulls node, TContext ctx) { VisitNullTreatment(node, ctx); }

    [DelegateRequest(0, 666, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIgnoreNulls(SqlIgnoreNulls node, TContext ctx) { BeforeChildrenNullTreatment(node, ctx); }

    [DelegateRequest(0, 666, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIgnoreNulls(SqlIgnoreNulls node, TContext ctx) { AfterChildrenNullTreatment(node, ctx); }

    [DelegateRequest(0, 666, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIgnoreNulls(SqlIgnoreNulls node, TContext ctx) { EnterNodeNullTreatment(node, ctx); }

    /// <summary>
    /// Overriding this method alone lets IgnoreNulls diverge from RespectNulls on exit while both
    /// still share the NullTreatment defaults for the other four phases.
    /// </summary>
    [DelegateRequest(0, 666, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIgnoreNulls(SqlIgnoreNulls node, TContext ctx) { ExitNodeNullTreatment(node, ctx); }
    #endregion
    #region SqlOfColumns
    /// <summary>
    /// SqlOfColumns forwards directly to the Compound methods: one hop per phase, with no
    /// intermediate kind to override in between.
    /// </summary>
    [DelegateRequest(0, 667, VisitorRequest.Visit)]
    protected virtual void VisitOfColumns(SqlOfColumns node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 667, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOfColumns(SqlOfColumns node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 667, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOfColumns(SqlOfColumns node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 667, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOfColumns(SqlOfColumns node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 667, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOfColumns(SqlOfColumns node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlOrReplace
    /// <summary>
    /// SqlOrReplace is the only type in this file that forwards to the StartOption methods. Its
    /// default handling in each phase is decided by those methods, and overriding one of them also
    /// reaches any other caller they have.
    /// </summary>
    [DelegateRequest(0, 668, VisitorRequest.Visit)]
    protected virtual void VisitOrReplace(SqlOrReplace node, TContext ctx) { VisitStartOption(node, ctx); }

    [DelegateRequest(0, 668, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrReplace(SqlOrReplace node, TContext ctx) { BeforeChildrenStartOption(node, ctx); }

    [DelegateRequest(0, 668, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrReplace(SqlOrReplace node, TContext ctx) { AfterChildrenStartOption(node, ctx); }

    [DelegateRequest(0, 668, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrReplace(SqlOrReplace node, TContext ctx) { EnterNodeStartOption(node, ctx); }

    /// <summary>
    /// The exit call is routed to StartOption like the other four, so all five OrReplace phases
    /// stay on the same target.
    /// </summary>
    [DelegateRequest(0, 668, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrReplace(SqlOrReplace node, TContext ctx) { ExitNodeStartOption(node, ctx); }
    #endregion
    #region SqlOverrideClause
    /// <summary>
    /// Direct forwarding to Compound under 668's successor, 669. Each phase maps to the Compound
    /// method of the same phase, never to a different phase.
    /// </summary>
    [DelegateRequest(0, 669, VisitorRequest.Visit)]
    protected virtual void VisitOverrideClause(SqlOverrideClause node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 669, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOverrideClause(SqlOverrideClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 669, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOverrideClause(SqlOverrideClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 669, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOverrideClause(SqlOverrideClause node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 669, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOverrideClause(SqlOverrideClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlParameterDeclarationValue
    /// <summary>
    /// SqlParameterDeclarationValue forwards to the ParameterDeclaration methods, so the node must
    /// convert to SqlParameterDeclaration for these calls to compile.
    /// </summary>
    [DelegateRequest(0, 670, VisitorRequest.Visit)]
    protected virtual void VisitParameterDeclarationValue(SqlParameterDeclarationValue node, TContext ctx) { VisitParameterDeclaration(node, ctx); }

    [DelegateRequest(0, 670, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterDeclarationValue(SqlParameterDeclarationValue node, TContext ctx) { BeforeChildrenParameterDeclaration(node, ctx); }

    [DelegateRequest(0, 670, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterDeclarationValue(SqlParameterDeclarationValue node, TContext ctx) { AfterChildrenParameterDeclaration(node, ctx); }

    [DelegateRequest(0, 670, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterDeclarationValue(SqlParameterDeclarationValue node, TContext ctx) { EnterNodeParameterDeclaration(node, ctx); }

    /// <summary>
    /// On exit, as in every phase of this region, the only work done is the call to the broader
    /// ParameterDeclaration method.
    /// </summary>
    [DelegateRequest(0, 670, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterDeclarationValue(SqlParameterDeclarationValue node, TContext ctx) { ExitNodeParameterDeclaration(node, ctx); }
    #endregion
    #region SqlInParameterMode
    /// <summary>
    /// This region begins three consecutive parameter-mode regions (671, 672 and 673) that all
    /// forward to the ParameterMode methods. One override of, say, VisitParameterMode changes the
    /// Visit phase for In, Out and InOut modes together.
    /// </summary>
    [DelegateRequest(0, 671, VisitorRequest.Visit)]
    protected virtual void VisitInParameterMode(SqlInParameterMode node, TContext ctx) { VisitParameterMode(node, ctx); }

    [DelegateRequest(0, 671, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInParameterMode(SqlInParameterMode node, TContext ctx) { BeforeChildrenParameterMode(node, ctx); }

    [DelegateRequest(0, 671, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInParameterMode(SqlInParameterMode node, TContext ctx) { AfterChildrenParameterMode(node, ctx); }

    [DelegateRequest(0, 671, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInParameterMode(SqlInParameterMode node, TContext ctx) { EnterNodeParameterMode(node, ctx); }

    /// <summary>
    /// To change exit handling for the In mode only, override this method. Overriding
    /// ExitNodeParameterMode would also reach the Out and InOut modes.
    /// </summary>
    [DelegateRequest(0, 671, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInParameterMode(SqlInParameterMode node, TContext ctx) { ExitNodeParameterMode(node, ctx); }
    #endregion
    #region SqlOutParameterMode
    /// <summary>
    /// Same shape as the In mode region, with 672. Each phase forwards to the ParameterMode method
    /// of that phase.
    /// </summary>
    [DelegateRequest(0, 672, VisitorRequest.Visit)]
    protected virtual void VisitOutParameterMode(SqlOutParameterMode node, TContext ctx) { VisitParameterMode(node, ctx); }

    [DelegateRequest(0, 672, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOutParameterMode(SqlOutParameterMode node, TContext ctx) { BeforeChildrenParameterMode(node, ctx); }

    [DelegateRequest(0, 672, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOutParameterMode(SqlOutParameterMode node, TContext ctx) { AfterChildrenParameterMode(node, ctx); }

    [DelegateRequest(0, 672, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOutParameterMode(SqlOutParameterMode node, TContext ctx) { EnterNodeParameterMode(node, ctx); }

    [DelegateRequest(0, 672, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOutParameterMode(SqlOutParameterMode node, TContext ctx) { ExitNodeParameterMode(node, ctx); }
    #endregion
    #region SqlInOutParameterMode
    /// <summary>
    /// The third parameter-mode region, 673. Defaults here stay identical to In and Out until one
    /// of these five methods is overridden.
    /// </summary>
    [DelegateRequest(0, 673, VisitorRequest.Visit)]
    protected virtual void VisitInOutParameterMode(SqlInOutParameterMode node, TContext ctx) { VisitParameterMode(node, ctx); }

    [DelegateRequest(0, 673, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInOutParameterMode(SqlInOutParameterMode node, TContext ctx) { BeforeChildrenParameterMode(node, ctx); }

    [DelegateRequest(0, 673, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInOutParameterMode(SqlInOutParameterMode node, TContext ctx) { AfterChildrenParameterMode(node, ctx); }

    [DelegateRequest(0, 673, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInOutParameterMode(SqlInOutParameterMode node, TContext ctx) { EnterNodeParameterMode(node, ctx); }

    [DelegateRequest(0, 673, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInOutParameterMode(SqlInOutParameterMode node, TContext ctx) { ExitNodeParameterMode(node, ctx); }
    #endregion
    #region SqlParameterStyleClause
    /// <summary>
    /// The clause forwards straight to Compound. Its keyword node in the next region goes through
    /// StyleKeyword instead, so overrides of the StyleKeyword methods do not touch this clause.
    /// </summary>
    [DelegateRequest(0, 674, VisitorRequest.Visit)]
    protected virtual void VisitParameterStyleClause(SqlParameterStyleClause node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 674, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterStyleClause(SqlParameterStyleClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 674, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterStyleClause(SqlParameterStyleClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 674, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterStyleClause(SqlParameterStyleClause node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 674, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterStyleClause(SqlParameterStyleClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlParameterStyleKeyword
    /// <summary>
    /// SqlParameterStyleKeyword forwards to the StyleKeyword methods, one hop per phase, under 675.
    /// </summary>
    [DelegateRequest(0, 675, VisitorRequest.Visit)]
    protected virtual void VisitParameterStyleKeyword(SqlParameterStyleKeyword node, TContext ctx) { VisitStyleKeyword(node, ctx); }

    [DelegateRequest(0, 675, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterStyleKeyword(SqlParameterStyleKeyword node, TContext ctx) { BeforeChildrenStyleKeyword(node, ctx); }

    [DelegateRequest(0, 675, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterStyleKeyword(SqlParameterStyleKeyword node, TContext ctx) { AfterChildrenStyleKeyword(node, ctx); }

    [DelegateRequest(0, 675, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterStyleKeyword(SqlParameterStyleKeyword node, TContext ctx) { EnterNodeStyleKeyword(node, ctx); }

    [DelegateRequest(0, 675, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterStyleKeyword(SqlParameterStyleKeyword node, TContext ctx) { ExitNodeStyleKeyword(node, ctx); }
    #endregion
    #region SqlParenthesizedClauseSequence
    /// <summary>
    /// Direct Compound forwarding under 676. Behaviour in every phase is exactly that of the
    /// Compound methods unless one of these is overridden.
    /// </summary>
    [DelegateRequest(0, 676, VisitorRequest.Visit)]
    protected virtual void VisitParenthesizedClauseSequence(SqlParenthesizedClauseSequence node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 676, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParenthesizedClauseSequence(SqlParenthesizedClauseSequence node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 676, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParenthesizedClauseSequence(SqlParenthesizedClauseSequence node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 676, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParenthesizedClauseSequence(SqlParenthesizedClauseSequence node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 676, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParenthesizedClauseSequence(SqlParenthesizedClauseSequence node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlParenthesizedNameList
    /// <summary>
    /// Direct Compound forwarding under 677, following the same one-call-per-phase pattern as the
    /// region above.
    /// </summary>
    [DelegateRequest(0, 677, VisitorRequest.Visit)]
    protected virtual void VisitParenthesizedNameList(SqlParenthesizedNameList node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 677, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParenthesizedNameList(SqlParenthesizedNameList node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 677, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParenthesizedNameList(SqlParenthesizedNameList node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 677, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParenthesizedNameList(SqlParenthesizedNameList node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 677, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParenthesizedNameList(SqlParenthesizedNameList node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlPeriodAsteriskedIdentifier
    /// <summary>
    /// Direct Compound forwarding under 678. Its phase methods differ from the two regions above
    /// only in node type and number.
    /// </summary>
    [DelegateRequest(0, 678, VisitorRequest.Visit)]
    protected virtual void VisitPeriodAsteriskedIdentifier(SqlPeriodAsteriskedIdentifier node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 678, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodAsteriskedIdentifier(SqlPeriodAsteriskedIdentifier node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 678, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodAsteriskedIdentifier(SqlPeriodAsteriskedIdentifier node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 678, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodAsteriskedIdentifier(SqlPeriodAsteriskedIdentifier node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 678, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodAsteriskedIdentifier(SqlPeriodAsteriskedIdentifier node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlPeriodSystemTime
    /// <summary>
    /// This region and the next (679 and 680) both forward to the PeriodSpecification methods. An
    /// override there applies to both the system-time and identifier forms of the period.
    /// </summary>
    [DelegateRequest(0, 679, VisitorRequest.Visit)]
    protected virtual void VisitPeriodSystemTime(SqlPeriodSystemTime node, TContext ctx) { VisitPeriodSpecification(node, ctx); }

    [DelegateRequest(0, 679, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodSystemTime(SqlPeriodSystemTime node, TContext ctx) { BeforeChildrenPeriodSpecification(node, ctx); }

    [DelegateRequest(0, 679, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodSystemTime(SqlPeriodSystemTime node, TContext ctx) { AfterChildrenPeriodSpecification(node, ctx); }

    [DelegateRequest(0, 679, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodSystemTime(SqlPeriodSystemTime node, TContext ctx) { EnterNodePeriodSpecification(node, ctx); }

    /// <summary>
    /// Exit handling for this node is whatever ExitNodePeriodSpecification does, unless this method
    /// is overridden.
    /// </summary>
    [DelegateRequest(0, 679, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodSystemTime(SqlPeriodSystemTime node, TContext ctx) { ExitNodePeriodSpecification(node, ctx); }
    #endregion
    #region SqlPeriodIdentifier
    /// <summary>
    /// Same PeriodSpecification target as the system-time region. Only the node type and the number
    /// 680 differ.
    /// </summary>
    [DelegateRequest(0, 680, VisitorRequest.Visit)]
    protected virtual void VisitPeriodIdentifier(SqlPeriodIdentifier node, TContext ctx) { VisitPeriodSpecification(node, ctx); }

    [DelegateRequest(0, 680, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodIdentifier(SqlPeriodIdentifier node, TContext ctx) { BeforeChildrenPeriodSpecification(node, ctx); }

    [DelegateRequest(0, 680, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodIdentifier(SqlPeriodIdentifier node, TContext ctx) { AfterChildrenPeriodSpecification(node, ctx); }

    [DelegateRequest(0, 680, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodIdentifier(SqlPeriodIdentifier node, TContext ctx) { EnterNodePeriodSpecification(node, ctx); }

    [DelegateRequest(0, 680, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodIdentifier(SqlPeriodIdentifier node, TContext ctx) { ExitNodePeriodSpecification(node, ctx); }
    #endregion
    #region SqlAggregateExpressionAs
    /// <summary>
    /// Direct Compound forwarding under 681 for all five phases.
    /// </summary>
    [DelegateRequest(0, 681, VisitorRequest.Visit)]
    protected virtual void VisitAggregateExpressionAs(SqlAggregateExpressionAs node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 681, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAggregateExpressionAs(SqlAggregateExpressionAs node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 681, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAggregateExpressionAs(SqlAggregateExpressionAs node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 681, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAggregateExpressionAs(SqlAggregateExpressionAs node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 681, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAggregateExpressionAs(SqlAggregateExpressionAs node, TContext ctx) { ExitNodeCompound(node, ctx); }
    #endregion
    #region SqlAliasedAggregateFunction
    /// <summary>
    /// Only the Visit phase is declared for SqlAliasedAggregateFunction in this region, under 682,
    /// and it forwards to VisitCompound. No BeforeChildren, AfterChildren, EnterNode or ExitNode
    /// method for this type appears in this file.
    /// </summary>
    [DelegateRequest(0, 682, VisitorRequest.Visit)]
    protected virtual void VisitAliasedAggregateFunction(SqlAliasedAggregateFunction node, TContext ctx) { VisitCompound(node, ctx); }
    #endregion
}
