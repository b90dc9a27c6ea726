/*
 * Builds matcher objects for Oracle SQL syntax nodes: database-link and synonym creation, DELETE,
 * domain indexes, window boundaries, analytic-view hierarchy expressions, lead/lag, rank,
 * qualifier and PL/SQL bulk-exception nodes. Each method casts the incoming ICompound to one
 * concrete node type, which throws InvalidCastException for any other type. It then prepares a
 * matcher for each child through the shared helpers PrepareTypeMatcher, PrepareAtomValueMatcher,
 * PrepareOptionTypeMatcher, PrepareChoiceTypeMatcher and PrepareCompoundSequenceTypeMatcher, and
 * passes the results positionally to the matching Factory method. Child compounds go back through
 * PrepareTypeMatcher with the same IPrepareContext, so one call yields a matcher tree shaped like
 * the node tree. The methods keep no state besides reading Factory, and each is virtual so a
 * subclass can replace the matcher for one node type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Collects five positional parts: Shared and Public are optional atoms, DbLink is
        /// required, Properties is a sequence of compounds, and UsingClause is an optional
        /// compound. An absent option passes null into PrepareOptionTypeMatcher instead of dropping
        /// the argument, so the factory receives all five slots.
        /// </summary>
        public virtual IMatcher? PrepareCreateDatabaseLinkMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraCreateDatabaseLink)xP;
            // Across this file the first argument of PrepareOptionTypeMatcher is false exactly
            // when the wrapped matcher comes from PrepareAtomValueMatcher, and true when it comes
            // from PrepareTypeMatcher. Keep that pairing when adding an optional child.
            return Factory.CreateOraCreateDatabaseLinkMatcher(
            PrepareOptionTypeMatcher(false, xPP.Shared.HasValue ? PrepareAtomValueMatcher((Atom) xPP.Shared.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, xPP.Public.HasValue ? PrepareAtomValueMatcher((Atom) xPP.Public.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound) xPP.DbLink, ctxt),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPP.Properties, ctxt),
            PrepareOptionTypeMatcher(true, xPP.UsingClause.HasValue ? PrepareTypeMatcher((ICompound) xPP.UsingClause.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Collects six parts in syntax order. OrReplace and Sharing are optional compounds,
        /// NonEditionableKeyword and Public are optional atoms, and SynonymName and ObjectName are
        /// required compounds.
        /// </summary>
        public virtual IMatcher? PrepareCreateSynonymMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraCreateSynonym)xP;
            // The arguments are positional and C# evaluates them left to right. Children are
            // therefore prepared in the listed order against the shared ctxt, and swapping two
            // lines changes which factory slot each matcher fills.
            return Factory.CreateOraCreateSynonymMatcher(
            PrepareOptionTypeMatcher(true, xPP.OrReplace.HasValue ? PrepareTypeMatcher((ICompound) xPP.OrReplace.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, xPP.NonEditionableKeyword.HasValue ? PrepareAtomValueMatcher((Atom) xPP.NonEditionableKeyword.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, xPP.Public.HasValue ? PrepareAtomValueMatcher((Atom) xPP.Public.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound) xPP.SynonymName, ctxt),
            PrepareOptionTypeMatcher(true, xPP.Sharing.HasValue ? PrepareTypeMatcher((ICompound) xPP.Sharing.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound) xPP.ObjectName, ctxt)
            );
        }

        /// <summary>
        /// The factory call takes no children, so the resulting matcher depends only on the node
        /// type and not on the node's contents.
        /// </summary>
        public virtual IMatcher? PrepareCurrentEditionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraCurrentEdition)xP;
            return Factory.CreateOraCurrentEditionMatcher();
        }

        /// <summary>
        /// Name is required and Dblink is an optional compound. With Dblink absent, the factory
        /// gets an option matcher built from null rather than a missing argument.
        /// </summary>
        public virtual IMatcher? PrepareDataBaseLinkRefMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraDataBaseLinkRef)xP;
            return Factory.CreateOraDataBaseLinkRefMatcher(
            PrepareTypeMatcher((ICompound) xPP.Name, ctxt),
            PrepareOptionTypeMatcher(true, xPP.Dblink.HasValue ? PrepareTypeMatcher((ICompound) xPP.Dblink.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Both the user name and the IdentifiedByPassword part are required compounds, prepared in
        /// that order.
        /// </summary>
        public virtual IMatcher? PrepareDbLinkAuthenticationClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraDbLinkAuthenticationClause)xP;
            return Factory.CreateOraDbLinkAuthenticationClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.UserName, ctxt),
            PrepareTypeMatcher((ICompound) xPP.IdentifiedByPassword, ctxt)
            );
        }

        /// <summary>
        /// Property is a two-way choice. Kind is passed as an int alongside the branch matcher, and
        /// only the present branch is prepared. Any Kind other than ChoiceKind.Value1 takes the
        /// Value2 path, so Value2 is the fallback.
        /// </summary>
        public virtual IMatcher? PrepareDbLinkPropertyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraDbLinkProperty)xP;
            return Factory.CreateOraDbLinkPropertyMatcher(
            PrepareChoiceTypeMatcher((int)xPP.Property.Kind, xPP.Property.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound) xPP.Property.Value1, ctxt) : PrepareTypeMatcher((ICompound) xPP.Property.Value2, ctxt))
            );
        }

        /// <summary>
        /// One required compound child, read from the member named Collattion.
        /// </summary>
        public virtual IMatcher? PrepareDefaultCollationClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraDefaultCollationClause)xP;
            return Factory.CreateOraDefaultCollationClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.Collattion, ctxt)
            );
        }

        /// <summary>
        /// The node is read twice over: FromClause, ReturningClause and ErrorLogging come from the
        /// OraDeleteStatement view, and Where and Using through the Miberia.AnsiSql.AST.SqlDelete
        /// view. All five are optional compounds and reach the factory in the order From, Where,
        /// Using, Returning, ErrorLogging.
        /// </summary>
        public virtual IMatcher? PrepareDeleteStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraDeleteStatement)xP;
            var deleteBase = (Miberia.AnsiSql.AST.SqlDelete)xPP;
            return Factory.CreateOraDeleteStatementMatcher(
            PrepareOptionTypeMatcher(true, xPP.FromClause.HasValue ? PrepareTypeMatcher((ICompound) xPP.FromClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, deleteBase.Where.HasValue ? PrepareTypeMatcher((ICompound) deleteBase.Where.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, deleteBase.Using.HasValue ? PrepareTypeMatcher((ICompound) deleteBase.Using.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPP.ReturningClause.HasValue ? PrepareTypeMatcher((ICompound) xPP.ReturningClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPP.ErrorLogging.HasValue ? PrepareTypeMatcher((ICompound) xPP.ErrorLogging.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// IndexTypeName is required. LocalDomainIndexClause, ParallerlClause and ODCIParameters
        /// are optional compounds, each turned into null when empty before PrepareOptionTypeMatcher
        /// wraps it.
        /// </summary>
        public virtual IMatcher? PrepareDomainIndexClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraDomainIndexClause)xP;
            return Factory.CreateOraDomainIndexClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.IndexTypeName, ctxt),
            PrepareOptionTypeMatcher(true, xPP.LocalDomainIndexClause.HasValue ? PrepareTypeMatcher((ICompound) xPP.LocalDomainIndexClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPP.ParallerlClause.HasValue ? PrepareTypeMatcher((ICompound) xPP.ParallerlClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, xPP.ODCIParameters.HasValue ? PrepareTypeMatcher((ICompound) xPP.ODCIParameters.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The only child is the optional All atom. When it is absent, the option matcher is built
        /// from null with the atom flag false.
        /// </summary>
        public virtual IMatcher? PrepareDropAllMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraDropAll)xP;
            return Factory.CreateOraDropAllMatcher(
            PrepareOptionTypeMatcher(false, xPP.All.HasValue ? PrepareAtomValueMatcher((Atom) xPP.All.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The single required child is prepared through PrepareTypeMatcher, not by calling
        /// PrepareEvaluationEditionOptionMatcher directly.
        /// </summary>
        public virtual IMatcher? PrepareEvaluationEditionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraEvaluationEditionClause)xP;
            return Factory.CreateOraEvaluationEditionClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.EvaluationEditionOption, ctxt)
            );
        }

        /// <summary>
        /// A matcher with no children, so any node of this type yields the same factory call.
        /// </summary>
        public virtual IMatcher? PrepareEvaluationEditionOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraEvaluationEditionOption)xP;
            return Factory.CreateOraEvaluationEditionOptionMatcher();
        }

        /// <summary>
        /// Wraps the required CurrentMember compound as the boundary's only child.
        /// </summary>
        public virtual IMatcher? PrepareBoundaryCurrentMemberMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraBoundaryCurrentMember)xP;
            return Factory.CreateOraBoundaryCurrentMemberMatcher(
            PrepareTypeMatcher((ICompound) xPP.CurrentMember, ctxt)
            );
        }

        /// <summary>
        /// One required compound child, read from the member ExprPreceding that this node type
        /// exposes.
        /// </summary>
        public virtual IMatcher? PrepareBoundaryExprFollowingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraBoundaryExprFollowing)xP;
            return Factory.CreateOraBoundaryExprFollowingMatcher(
            PrepareTypeMatcher((ICompound) xPP.ExprPreceding, ctxt)
            );
        }

        /// <summary>
        /// One required compound child, the ExprPreceding expression.
        /// </summary>
        public virtual IMatcher? PrepareBoundaryExprPrecedingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraBoundaryExprPreceding)xP;
            return Factory.CreateOraBoundaryExprPrecedingMatcher(
            PrepareTypeMatcher((ICompound) xPP.ExprPreceding, ctxt)
            );
        }

        /// <summary>
        /// A mixed choice. With Kind equal to Value1 the branch is an atom and goes through
        /// PrepareAtomValueMatcher. Any other Kind treats Value2 as a compound and goes through
        /// PrepareTypeMatcher. The int Kind goes with it so the matcher can tell which shape it
        /// holds.
        /// </summary>
        public virtual IMatcher? PrepareBoundaryPrecedingFollowingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraBoundaryPrecedingFollowing)xP;
            return Factory.CreateOraBoundaryPrecedingFollowingMatcher(
            PrepareChoiceTypeMatcher((int)xPP.PrecedingValue.Kind, xPP.PrecedingValue.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher((Atom) xPP.PrecedingValue.Value1, ctxt) : PrepareTypeMatcher((ICompound) xPP.PrecedingValue.Value2, ctxt))
            );
        }

        /// <summary>
        /// One required compound child, UnboundedFollowing.
        /// </summary>
        public virtual IMatcher? PrepareBoundaryUnboundedFollowingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraBoundaryUnboundedFollowing)xP;
            return Factory.CreateOraBoundaryUnboundedFollowingMatcher(
            PrepareTypeMatcher((ICompound) xPP.UnboundedFollowing, ctxt)
            );
        }

        /// <summary>
        /// No children; the factory call carries nothing from the node.
        /// </summary>
        public virtual IMatcher? PrepareCurrentMemberMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraCurrentMember)xP;
            return Factory.CreateOraCurrentMemberMatcher();
        }

        /// <summary>
        /// Two independent choices, FollowingValue and PrecedingEnd, each resolved on its own Kind.
        /// One can be Value1 while the other is Value2, and both compound branches use
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher? PrepareFollowingBoundaryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraFollowingBoundary)xP;
            return Factory.CreateOraFollowingBoundaryMatcher(
            PrepareChoiceTypeMatcher((int)xPP.FollowingValue.Kind, xPP.FollowingValue.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound) xPP.FollowingValue.Value1, ctxt) : PrepareTypeMatcher((ICompound) xPP.FollowingValue.Value2, ctxt)),
            PrepareChoiceTypeMatcher((int)xPP.PrecedingEnd.Kind, xPP.PrecedingEnd.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound) xPP.PrecedingEnd.Value1, ctxt) : PrepareTypeMatcher((ICompound) xPP.PrecedingEnd.Value2, ctxt))
            );
        }

        /// <summary>
        /// One choice, PrecedingValue, followed by the required BoundaryEnd compound. Unlike the
        /// following boundary, the end part here is not a choice.
        /// </summary>
        public virtual IMatcher? PreparePrecedingBoundaryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraPrecedingBoundary)xP;
            return Factory.CreateOraPrecedingBoundaryMatcher(
            PrepareChoiceTypeMatcher((int)xPP.PrecedingValue.Kind, xPP.PrecedingValue.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound) xPP.PrecedingValue.Value1, ctxt) : PrepareTypeMatcher((ICompound) xPP.PrecedingValue.Value2, ctxt)),
            PrepareTypeMatcher((ICompound) xPP.BoundaryEnd, ctxt)
            );
        }

        /// <summary>
        /// One required LevelRef compound.
        /// </summary>
        public virtual IMatcher? PrepareAncestorAtLevelMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraAncestorAtLevel)xP;
            return Factory.CreateOraAncestorAtLevelMatcher(
            PrepareTypeMatcher((ICompound) xPP.LevelRef, ctxt)
            );
        }

        /// <summary>
        /// FunctionName is matched as an atom value, while MemberExpression and HierarchyRef are
        /// compounds, in that order.
        /// </summary>
        public virtual IMatcher? PrepareAvHierExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraAvHierExpression)xP;
            return Factory.CreateOraAvHierExpressionMatcher(
            PrepareAtomValueMatcher((Atom) xPP.FunctionName, ctxt),
            PrepareTypeMatcher((ICompound) xPP.MemberExpression, ctxt),
            PrepareTypeMatcher((ICompound) xPP.HierarchyRef, ctxt)
            );
        }

        /// <summary>
        /// HierarchyRef is required, Boundary is a two-way choice of compounds, and WithInNode is
        /// an optional compound. An absent WithInNode becomes an option matcher built from null.
        /// </summary>
        public virtual IMatcher? PrepareAvWindowClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraAvWindowClause)xP;
            return Factory.CreateOraAvWindowClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.HierarchyRef, ctxt),
            PrepareChoiceTypeMatcher((int)xPP.Boundary.Kind, xPP.Boundary.Kind == ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound) xPP.Boundary.Value1, ctxt) : PrepareTypeMatcher((ICompound) xPP.Boundary.Value2, ctxt)),
            PrepareOptionTypeMatcher(true, xPP.WithInNode.HasValue ? PrepareTypeMatcher((ICompound) xPP.WithInNode.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The aggregate function and the window clause are both required compounds, prepared
        /// function first.
        /// </summary>
        public virtual IMatcher? PrepareAvWindowExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraAvWindowExpression)xP;
            return Factory.CreateOraAvWindowExpressionMatcher(
            PrepareTypeMatcher((ICompound) xPP.AggregateFunction, ctxt),
            PrepareTypeMatcher((ICompound) xPP.WindowsClause, ctxt)
            );
        }

        /// <summary>
        /// One required child, the subquery compound.
        /// </summary>
        public virtual IMatcher? PrepareCursorExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraCursorExpression)xP;
            return Factory.CreateOraCursorExpressionMatcher(
            PrepareTypeMatcher((ICompound) xPP.SubQuery, ctxt)
            );
        }

        /// <summary>
        /// The expression name comes first and the type second; both are required compounds.
        /// </summary>
        public virtual IMatcher? PrepareIsTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraIsType)xP;
            return Factory.CreateOraIsTypeMatcher(
            PrepareTypeMatcher((ICompound) xPP.ExprName, ctxt),
            PrepareTypeMatcher((ICompound) xPP.Type, ctxt)
            );
        }

        /// <summary>
        /// HierarchyRef and OffSetExpr are required, and WithInAcross is an optional compound. It
        /// covers the clause only; the LEAD/LAG function name is handled by
        /// PrepareLeadLagExpressionMatcher.
        /// </summary>
        public virtual IMatcher? PrepareLeadLagClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraLeadLagClause)xP;
            return Factory.CreateOraLeadLagClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.HierarchyRef, ctxt),
            PrepareTypeMatcher((ICompound) xPP.OffSetExpr, ctxt),
            PrepareOptionTypeMatcher(true, xPP.WithInAcross.HasValue ? PrepareTypeMatcher((ICompound) xPP.WithInAcross.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// One required AcrossAncestor compound.
        /// </summary>
        public virtual IMatcher? PrepareLeadLagClauseAcrossMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraLeadLagClauseAcross)xP;
            return Factory.CreateOraLeadLagClauseAcrossMatcher(
            PrepareTypeMatcher((ICompound) xPP.AcrossAncestor, ctxt)
            );
        }

        /// <summary>
        /// LevelRef is required and PositionFrom is an optional compound.
        /// </summary>
        public virtual IMatcher? PrepareAcrossAncestorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraAcrossAncestor)xP;
            return Factory.CreateOraAcrossAncestorMatcher(
            PrepareTypeMatcher((ICompound) xPP.LevelRef, ctxt),
            PrepareOptionTypeMatcher(true, xPP.PositionFrom.HasValue ? PrepareTypeMatcher((ICompound) xPP.PositionFrom.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The only child is the Keyword atom, matched by value.
        /// </summary>
        public virtual IMatcher? PrepareLeadLagClauseWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraLeadLagClauseWith)xP;
            return Factory.CreateOraLeadLagClauseWithMatcher(
            PrepareAtomValueMatcher((Atom) xPP.Keyword, ctxt)
            );
        }

        /// <summary>
        /// FunctionName is an atom matched by value. CalcMeasExpr and LeadLagClause are required
        /// compounds prepared after it.
        /// </summary>
        public virtual IMatcher? PrepareLeadLagExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraLeadLagExpression)xP;
            return Factory.CreateOraLeadLagExpressionMatcher(
            PrepareAtomValueMatcher((Atom) xPP.FunctionName, ctxt),
            PrepareTypeMatcher((ICompound) xPP.CalcMeasExpr, ctxt),
            PrepareTypeMatcher((ICompound) xPP.LeadLagClause, ctxt)
            );
        }

        /// <summary>
        /// One required compound, FinalPart.
        /// </summary>
        public virtual IMatcher? PreparePlSqlBulkExceptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraPlSqlBulkExceptions)xP;
            return Factory.CreateOraPlSqlBulkExceptionsMatcher(
            PrepareTypeMatcher((ICompound) xPP.FinalPart, ctxt)
            );
        }

        /// <summary>
        /// No children; the factory call carries nothing from the node.
        /// </summary>
        public virtual IMatcher? PreparePlSqlBulkExceptionsCountMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraPlSqlBulkExceptionsCount)xP;
            return Factory.CreateOraPlSqlBulkExceptionsCountMatcher();
        }

        /// <summary>
        /// The compound ArgumentList is prepared before the Keyword atom, which fixes their factory
        /// slot order.
        /// </summary>
        public virtual IMatcher? PreparePlSqlBulkExceptionsIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraPlSqlBulkExceptionsIndex)xP;
            return Factory.CreateOraPlSqlBulkExceptionsIndexMatcher(
            PrepareTypeMatcher((ICompound) xPP.ArgumentList, ctxt),
            PrepareAtomValueMatcher((Atom) xPP.Keyword, ctxt)
            );
        }

        /// <summary>
        /// The only child is the Keyword atom.
        /// </summary>
        public virtual IMatcher? PreparePositionFromMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraPositionFrom)xP;
            return Factory.CreateOraPositionFromMatcher(
            PrepareAtomValueMatcher((Atom) xPP.Keyword, ctxt)
            );
        }

        /// <summary>
        /// The measure expression comes first, then the Qualifier compound; both are required.
        /// </summary>
        public virtual IMatcher? PrepareQdrExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraQdrExpression)xP;
            return Factory.CreateOraQdrExpressionMatcher(
            PrepareTypeMatcher((ICompound) xPP.CalcMeasExpr, ctxt),
            PrepareTypeMatcher((ICompound) xPP.Qualifier, ctxt)
            );
        }

        /// <summary>
        /// HierarchyRef and MemberExpr are both required compounds.
        /// </summary>
        public virtual IMatcher? PrepareQualifierMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraQualifier)xP;
            return Factory.CreateOraQualifierMatcher(
            PrepareTypeMatcher((ICompound) xPP.HierarchyRef, ctxt),
            PrepareTypeMatcher((ICompound) xPP.MemberExpr, ctxt)
            );
        }

        /// <summary>
        /// HierarchyRef is required, OrderByClauses is a sequence of compounds, and WithClause is
        /// an optional compound.
        /// </summary>
        public virtual IMatcher? PrepareRankClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraRankClause)xP;
            return Factory.CreateOraRankClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.HierarchyRef, ctxt),
            PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xPP.OrderByClauses, ctxt),
            PrepareOptionTypeMatcher(true, xPP.WithClause.HasValue ? PrepareTypeMatcher((ICompound) xPP.WithClause.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// FunctionName is prepared here as a compound through PrepareTypeMatcher. The lead/lag and
        /// hierarchy expressions instead match their function name as an atom.
        /// </summary>
        public virtual IMatcher? PrepareRankExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraRankExpression)xP;
            return Factory.CreateOraRankExpressionMatcher(
            PrepareTypeMatcher((ICompound) xPP.FunctionName, ctxt),
            PrepareTypeMatcher((ICompound) xPP.RankClause, ctxt)
            );
        }

        /// <summary>
        /// No children; the factory call carries nothing from the node.
        /// </summary>
        public virtual IMatcher? PrepareRowNumExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraRowNumExpr)xP;
            return Factory.CreateOraRowNumExprMatcher();
        }

        /// <summary>
        /// SequenceName is a required compound, and Keyword is an atom matched by value.
        /// </summary>
        public virtual IMatcher? PrepareSeqCurrvalNextvalExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraSeqCurrvalNextvalExpr)xP;
            return Factory.CreateOraSeqCurrvalNextvalExprMatcher(
            PrepareTypeMatcher((ICompound) xPP.SequenceName, ctxt),
            PrepareAtomValueMatcher((Atom) xPP.Keyword, ctxt)
            );
        }

        /// <summary>
        /// HierarchyRef and ShareClauseRef are both required compounds.
        /// </summary>
        public virtual IMatcher? PrepareShareClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraShareClause)xP;
            return Factory.CreateOraShareClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.HierarchyRef, ctxt),
            PrepareTypeMatcher((ICompound) xPP.ShareClauseRef, ctxt)
            );
        }

        /// <summary>
        /// The compound MemberExpression comes first, then the Keyword atom, then the compound
        /// Expr.
        /// </summary>
        public virtual IMatcher? PrepareHierAncestorExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraHierAncestorExpression)xP;
            return Factory.CreateOraHierAncestorExpressionMatcher(
            PrepareTypeMatcher((ICompound) xPP.MemberExpression, ctxt),
            PrepareAtomValueMatcher((Atom) xPP.Keyword, ctxt),
            PrepareTypeMatcher((ICompound) xPP.Expr, ctxt)
            );
        }

        /// <summary>
        /// MemberExpression and OffSetExpr are required, and With is an optional compound.
        /// </summary>
        public virtual IMatcher? PrepareHierLeadLagClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraHierLeadLagClause)xP;
            return Factory.CreateOraHierLeadLagClauseMatcher(
            PrepareTypeMatcher((ICompound) xPP.MemberExpression, ctxt),
            PrepareTypeMatcher((ICompound) xPP.OffSetExpr, ctxt),
            PrepareOptionTypeMatcher(true, xPP.With.HasValue ? PrepareTypeMatcher((ICompound) xPP.With.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// LeadOrLag is an atom matched by value, and Clause is a required compound.
        /// </summary>
        public virtual IMatcher? PrepareHierLeadLagExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xPP = (OraHierLeadLagExpression)xP;
            return Factory.CreateOraHierLeadLagExpressionMatcher(
            PrepareAtomValueMatcher((Atom) xPP.LeadOrLag, ctxt),
            PrepareTypeMatcher((ICompound) xPP.Clause, ctxt)
            );
        }
    }
}
