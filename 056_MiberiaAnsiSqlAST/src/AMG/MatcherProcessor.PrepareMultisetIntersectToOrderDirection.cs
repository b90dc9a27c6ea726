/*
 * Each method turns one kind of SQL syntax-tree node into a matcher. It casts the incoming
 * compound to its concrete node type, prepares a child matcher for every field in declaration
 * order, and passes them to the matching Factory creation method. Required node fields go through
 * PrepareTypeMatcher and keyword fields stored as atoms go through PrepareAtomValueMatcher;
 * repeated fields go through PrepareCompoundSequenceTypeMatcher. Optional fields are wrapped by
 * PrepareOptionTypeMatcher, which receives null when the field is empty. Throughout this file its
 * flag is true when the optional child is a node and false when it is an atom, and the same
 * IPrepareContext is handed unchanged to every nested call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

    /// <summary>
    /// Builds the matcher for a multiset intersection from its left operand, its optional
    /// quantifier atom and its right operand. It is virtual so a subclass can replace preparation
    /// for this node kind alone.
    /// </summary>
    public virtual IMatcher PrepareMultisetIntersectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException when xP is another node kind, so the caller must
        // already have dispatched on the node's type.
        var that = (SqlMultisetIntersect)xP;
        // Factory arguments are positional, so their order (Left, quantifier, Right) must follow
        // the creation method's parameter list. When no quantifier is present,
        // AllOrDistinct.HasValue is false, the option wrapper receives null, and .Value is never
        // read.
        return Factory.CreateSqlMultisetIntersectMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareOptionTypeMatcher(false, that.AllOrDistinct.HasValue ? PrepareAtomValueMatcher((Atom)that.AllOrDistinct.Value, ctxt) : null),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    /// <summary>
    /// Same shape as the intersection matcher. Only the node type and the factory method differ, so
    /// a change to one usually belongs in both.
    /// </summary>
    public virtual IMatcher PrepareMultisetUnionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlMultisetUnion)xP;
        return Factory.CreateSqlMultisetUnionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareOptionTypeMatcher(false, that.AllOrDistinct.HasValue ? PrepareAtomValueMatcher((Atom)that.AllOrDistinct.Value, ctxt) : null),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    public virtual IMatcher PrepareNormalizedExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlNormalizedExpression)xP;
        // Not is a child node, so its wrapper gets true and PrepareTypeMatcher, while NormalForm
        // is an atom and gets false with PrepareAtomValueMatcher. Mixing the two would route an
        // atom through node preparation.
        return Factory.CreateSqlNormalizedExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareOptionTypeMatcher(true, that.Not.HasValue ? PrepareTypeMatcher(that.Not.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, that.NormalForm.HasValue ? PrepareAtomValueMatcher((Atom)that.NormalForm.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Both children are required, so they are prepared without a HasValue check and must be
    /// present on the node.
    /// </summary>
    public virtual IMatcher PrepareNullPredicateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlNullPredicate)xP;
        return Factory.CreateSqlNullPredicateMatcher(
            PrepareTypeMatcher(that.RowValuePredicand, ctxt),
            PrepareTypeMatcher(that.NullPredicateOption, ctxt)
        );
    }

    public virtual IMatcher PrepareNullPredicateIsNotNullMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlNullPredicateIsNotNull)xP;
        // The only child is optional, so a node without Not still yields a matcher built from
        // PrepareOptionTypeMatcher(true, null) rather than an empty argument list.
        return Factory.CreateSqlNullPredicateIsNotNullMatcher(
            PrepareOptionTypeMatcher(true, that.Not.HasValue ? PrepareTypeMatcher(that.Not.Value, ctxt) : null)
        );
    }

    /// <summary>
    /// Binary node with two required operands. The period comparison methods that follow repeat
    /// this exact Left/Right shape and differ only in node type and factory call.
    /// </summary>
    public virtual IMatcher PrepareOverlapsExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlOverlapsExpression)xP;
        return Factory.CreateSqlOverlapsExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    /// <summary>
    /// Left is prepared before Right, and that order must match the factory's parameters.
    /// </summary>
    public virtual IMatcher PreparePeriodContainsExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlPeriodContainsExpression)xP;
        return Factory.CreateSqlPeriodContainsExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    /// <summary>
    /// Same two-operand pattern; neither side is optional.
    /// </summary>
    public virtual IMatcher PreparePeriodEqualsExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlPeriodEqualsExpression)xP;
        return Factory.CreateSqlPeriodEqualsExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    /// <summary>
    /// Same two-operand pattern as the other period comparisons.
    /// </summary>
    public virtual IMatcher PreparePeriodImPrecedesExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlPeriodImPrecedesExpression)xP;
        return Factory.CreateSqlPeriodImPrecedesExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    /// <summary>
    /// Same two-operand pattern as the other period comparisons.
    /// </summary>
    public virtual IMatcher PreparePeriodImSucceedsExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlPeriodImSucceedsExpression)xP;
        return Factory.CreateSqlPeriodImSucceedsExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    /// <summary>
    /// Same two-operand pattern as the other period comparisons.
    /// </summary>
    public virtual IMatcher PreparePeriodPrecedesExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlPeriodPrecedesExpression)xP;
        return Factory.CreateSqlPeriodPrecedesExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    /// <summary>
    /// Last of the two-operand period comparisons, with the same Left/Right order.
    /// </summary>
    public virtual IMatcher PreparePeriodSucceedsExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlPeriodSucceedsExpression)xP;
        return Factory.CreateSqlPeriodSucceedsExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    public virtual IMatcher PrepareRegexFlagMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Carries a single required child, OptionFlag, prepared as a node.
        var that = (SqlRegexFlag)xP;
        return Factory.CreateSqlRegexFlagMatcher(
            PrepareTypeMatcher(that.OptionFlag, ctxt)
        );
    }

    public virtual IMatcher PrepareRlikeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRlike)xP;
        // The optional Not sits between the operands, mirroring the field order; with no Not the
        // middle argument is the option wrapper over null.
        return Factory.CreateSqlRlikeMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareOptionTypeMatcher(true, that.Not.HasValue ? PrepareTypeMatcher(that.Not.Value, ctxt) : null),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    public virtual IMatcher PrepareSetExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlSetExpression)xP;
        // Expr is required and Not optional; the option wrapper keeps the argument count fixed
        // whether or not Not is present.
        return Factory.CreateSqlSetExpressionMatcher(
            PrepareTypeMatcher(that.Expr, ctxt),
            PrepareOptionTypeMatcher(true, that.Not.HasValue ? PrepareTypeMatcher(that.Not.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareSimilarExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlSimilarExpression)xP;
        // Two optional node children: Not sits between the operands and EscapeSpecifier comes
        // last. Each is checked separately, so any combination of present and absent is handled.
        return Factory.CreateSqlSimilarExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareOptionTypeMatcher(true, that.Not.HasValue ? PrepareTypeMatcher(that.Not.Value, ctxt) : null),
            PrepareTypeMatcher(that.Right, ctxt),
            PrepareOptionTypeMatcher(true, that.EscapeSpecifier.HasValue ? PrepareTypeMatcher(that.EscapeSpecifier.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareSubmultisetExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlSubmultisetExpression)xP;
        // Left, optional Not, then Right, following the same layout as the other negatable binary
        // predicates here.
        return Factory.CreateSqlSubmultisetExpressionMatcher(
            PrepareTypeMatcher(that.Left, ctxt),
            PrepareOptionTypeMatcher(true, that.Not.HasValue ? PrepareTypeMatcher(that.Not.Value, ctxt) : null),
            PrepareTypeMatcher(that.Right, ctxt)
        );
    }

    public virtual IMatcher PrepareTypeExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlTypeExpression)xP;
        // TypeList is a required child node, and its own items are prepared by the list matcher
        // below.
        return Factory.CreateSqlTypeExpressionMatcher(
            PrepareTypeMatcher(that.Expr, ctxt),
            PrepareOptionTypeMatcher(true, that.Not.HasValue ? PrepareTypeMatcher(that.Not.Value, ctxt) : null),
            PrepareTypeMatcher(that.TypeList, ctxt)
        );
    }

    public virtual IMatcher PrepareTypeListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlTypeList)xP;
        // The repeated field is prepared as a sequence and is not wrapped in an option, so an
        // empty sequence still reaches the factory through PrepareCompoundSequenceTypeMatcher.
        return Factory.CreateSqlTypeListMatcher(
            PrepareCompoundSequenceTypeMatcher(that.TypeList, ctxt)
        );
    }

    public virtual IMatcher PrepareTypeListItemMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlTypeListItem)xP;
        // Only is an atom, hence flag false. UserDefinedTypeName is required and prepared as a
        // node.
        return Factory.CreateSqlTypeListItemMatcher(
            PrepareOptionTypeMatcher(false, that.Only.HasValue ? PrepareAtomValueMatcher((Atom)that.Only.Value, ctxt) : null),
            PrepareTypeMatcher(that.UserDefinedTypeName, ctxt)
        );
    }

    public virtual IMatcher PrepareUniquePredicateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlUniquePredicate)xP;
        // Single required child, TableSubquery.
        return Factory.CreateSqlUniquePredicateMatcher(
            PrepareTypeMatcher(that.TableSubquery, ctxt)
        );
    }

    public virtual IMatcher PrepareConditionHandlerValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlConditionHandlerValue)xP;
        // ConditionValue is required and cast straight to Atom without a HasValue check, so it
        // must hold an Atom or the cast throws.
        return Factory.CreateSqlConditionHandlerValueMatcher(
            PrepareAtomValueMatcher((Atom)that.ConditionValue, ctxt)
        );
    }

    public virtual IMatcher PrepareContinueOrExitWithHandlerMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlContinueOrExitWithHandler)xP;
        // A required atom followed by an optional atom. Only the optional one is guarded by
        // HasValue.
        return Factory.CreateSqlContinueOrExitWithHandlerMatcher(
            PrepareAtomValueMatcher((Atom)that.ContinueOrExit, ctxt),
            PrepareOptionTypeMatcher(false, that.Handler.HasValue ? PrepareAtomValueMatcher((Atom)that.Handler.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareErrorStateConditionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlErrorStateCondition)xP;
        // In that.Value.Value, the first Value is the node's field and the second unwraps the
        // optional. The two optional atoms come before the required StateCode node.
        return Factory.CreateSqlErrorStateConditionMatcher(
            PrepareOptionTypeMatcher(false, that.SqlState.HasValue ? PrepareAtomValueMatcher((Atom)that.SqlState.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, that.Value.HasValue ? PrepareAtomValueMatcher((Atom)that.Value.Value, ctxt) : null),
            PrepareTypeMatcher(that.StateCode, ctxt)
        );
    }

    public virtual IMatcher PrepareExceptionHandlerMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlExceptionHandler)xP;
        // The four children alternate: optional When atom, Condition sequence, optional Then atom,
        // Statements sequence. Sequences are never wrapped in an option.
        return Factory.CreateSqlExceptionHandlerMatcher(
            PrepareOptionTypeMatcher(false, that.When.HasValue ? PrepareAtomValueMatcher((Atom)that.When.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(that.Condition, ctxt),
            PrepareOptionTypeMatcher(false, that.Then.HasValue ? PrepareAtomValueMatcher((Atom)that.Then.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(that.Statements, ctxt)
        );
    }

    public virtual IMatcher PrepareExceptionHandlerSectionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlExceptionHandlerSection)xP;
        // DeclareOrException is a required atom and ExceptionActionHandler an optional node (flag
        // true). For is an optional atom (flag false), and ExceptionHandlers is a sequence.
        return Factory.CreateSqlExceptionHandlerSectionMatcher(
            PrepareAtomValueMatcher((Atom)that.DeclareOrException, ctxt),
            PrepareOptionTypeMatcher(true, that.ExceptionActionHandler.HasValue ? PrepareTypeMatcher(that.ExceptionActionHandler.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, that.For.HasValue ? PrepareAtomValueMatcher((Atom)that.For.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(that.ExceptionHandlers, ctxt)
        );
    }

    public virtual IMatcher PrepareExceptionNotFoundMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The node has no children for the factory, but the cast still runs, so a node of another
        // kind fails here before the factory is called.
        var that = (SqlExceptionNotFound)xP;
        return Factory.CreateSqlExceptionNotFoundMatcher(
        );
    }

    public virtual IMatcher PrepareExceptionOrSequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlExceptionOrSequence)xP;
        // A required first Exception plus a sequence of further ones, so a single exception gives
        // an empty AdditionalExceptions sequence.
        return Factory.CreateSqlExceptionOrSequenceMatcher(
            PrepareTypeMatcher(that.Exception, ctxt),
            PrepareCompoundSequenceTypeMatcher(that.AdditionalExceptions, ctxt)
        );
    }

    public virtual IMatcher PrepareOrExceptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlOrException)xP;
        // Single required Exception child.
        return Factory.CreateSqlOrExceptionMatcher(
            PrepareTypeMatcher(that.Exception, ctxt)
        );
    }

    public virtual IMatcher PrepareScalarSubqueryUnionScalarSubqueryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlScalarSubqueryUnionScalarSubquery)xP;
        // Subquery1 is prepared before Subquery2, and the factory receives them in that order.
        return Factory.CreateSqlScalarSubqueryUnionScalarSubqueryMatcher(
            PrepareTypeMatcher(that.Subquery1, ctxt),
            PrepareTypeMatcher(that.Subquery2, ctxt)
        );
    }

    public virtual IMatcher PrepareRaiseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRaise)xP;
        // Options is a sequence and is passed through PrepareCompoundSequenceTypeMatcher directly.
        return Factory.CreateSqlRaiseMatcher(
            PrepareCompoundSequenceTypeMatcher(that.Options, ctxt)
        );
    }

    public virtual IMatcher PrepareAbsoluteReferenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlAbsoluteReference)xP;
        // No fields reach the factory; the cast only confirms the node kind.
        return Factory.CreateSqlAbsoluteReferenceMatcher(
        );
    }

    public virtual IMatcher PrepareRelativeReferenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRelativeReference)xP;
        // Like the absolute reference, this passes no children, and the cast only confirms the
        // node kind.
        return Factory.CreateSqlRelativeReferenceMatcher(
        );
    }

    public virtual IMatcher PrepareRowValueConstructorPredicandBooleanPredicandMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRowValueConstructorPredicandBooleanPredicand)xP;
        // Wrapper node with one required child, BooleanPredicand.
        return Factory.CreateSqlRowValueConstructorPredicandBooleanPredicandMatcher(
            PrepareTypeMatcher(that.BooleanPredicand, ctxt)
        );
    }

    public virtual IMatcher PrepareRowValueConstructorPredicandExplicitRowValueConstructorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRowValueConstructorPredicandExplicitRowValueConstructor)xP;
        // Wrapper node with one required child, ExplicitRowValueConstructor.
        return Factory.CreateSqlRowValueConstructorPredicandExplicitRowValueConstructorMatcher(
            PrepareTypeMatcher(that.ExplicitRowValueConstructor, ctxt)
        );
    }

    public virtual IMatcher PrepareRowValueConstructorPredicandValueExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRowValueConstructorPredicandValueExpression)xP;
        // Wrapper node with one required child, CommonValueExpression.
        return Factory.CreateSqlRowValueConstructorPredicandValueExpressionMatcher(
            PrepareTypeMatcher(that.CommonValueExpression, ctxt)
        );
    }

    public virtual IMatcher PrepareRowValuePredicandNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRowValuePredicandName)xP;
        // Wrapper node with one required child, Name.
        return Factory.CreateSqlRowValuePredicandNameMatcher(
            PrepareTypeMatcher(that.Name, ctxt)
        );
    }

    public virtual IMatcher PrepareRowValueExpressionSpecialCaseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRowValueExpressionSpecialCase)xP;
        // Its child is a RowValueSpecialCase node, which PrepareTypeMatcher prepares in turn.
        return Factory.CreateSqlRowValueExpressionSpecialCaseMatcher(
            PrepareTypeMatcher(that.RowValueSpecialCase, ctxt)
        );
    }

    public virtual IMatcher PrepareRowValuePredicandSpecialCaseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRowValuePredicandSpecialCase)xP;
        // Same single child as the expression special case, under a different node type and
        // factory method.
        return Factory.CreateSqlRowValuePredicandSpecialCaseMatcher(
            PrepareTypeMatcher(that.RowValueSpecialCase, ctxt)
        );
    }

    public virtual IMatcher PrepareRowValueSpecialCaseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlRowValueSpecialCase)xP;
        // Single required child, NonParenthesizedValueExpressionPrimary.
        return Factory.CreateSqlRowValueSpecialCaseMatcher(
            PrepareTypeMatcher(that.NonParenthesizedValueExpressionPrimary, ctxt)
        );
    }

    public virtual IMatcher PrepareExceptMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlExcept)xP;
        // The set-operator nodes here each hold only an optional Quantifier node (flag true), so a
        // bare operator passes the option wrapper over null.
        return Factory.CreateSqlExceptMatcher(
            PrepareOptionTypeMatcher(true, that.Quantifier.HasValue ? PrepareTypeMatcher(that.Quantifier.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareIntersectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlIntersect)xP;
        // Same optional-quantifier shape as the except matcher.
        return Factory.CreateSqlIntersectMatcher(
            PrepareOptionTypeMatcher(true, that.Quantifier.HasValue ? PrepareTypeMatcher(that.Quantifier.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareMinusSetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlMinusSet)xP;
        // Same optional-quantifier shape as the except matcher.
        return Factory.CreateSqlMinusSetMatcher(
            PrepareOptionTypeMatcher(true, that.Quantifier.HasValue ? PrepareTypeMatcher(that.Quantifier.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareUnionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlUnion)xP;
        // Same optional-quantifier shape as the except matcher.
        return Factory.CreateSqlUnionMatcher(
            PrepareOptionTypeMatcher(true, that.Quantifier.HasValue ? PrepareTypeMatcher(that.Quantifier.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareLimitClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlLimitClause)xP;
        return Factory.CreateSqlLimitClauseMatcher(
            PrepareOptionTypeMatcher(true, that.OffsetWithin.HasValue ? PrepareTypeMatcher(that.OffsetWithin.Value, ctxt) : null),
            PrepareTypeMatcher(that.LimitValue, ctxt)
        );
    }

    public virtual IMatcher PrepareNestedQueryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlNestedQuery)xP;
        // Select is required, and OrderBy, ResultOffset and FetchFirstClause are independently
        // optional. For a query with only ORDER BY, the last two arguments are option wrappers
        // over null.
        return Factory.CreateSqlNestedQueryMatcher(
            PrepareTypeMatcher(that.Select, ctxt),
            PrepareOptionTypeMatcher(true, that.OrderBy.HasValue ? PrepareTypeMatcher(that.OrderBy.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, that.ResultOffset.HasValue ? PrepareTypeMatcher(that.ResultOffset.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, that.FetchFirstClause.HasValue ? PrepareTypeMatcher(that.FetchFirstClause.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareOffsetWithinLimitClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlOffsetWithinLimitClause)xP;
        // Single required child, OffsetValue.
        return Factory.CreateSqlOffsetWithinLimitClauseMatcher(
            PrepareTypeMatcher(that.OffsetValue, ctxt)
        );
    }

    public virtual IMatcher PrepareOrderByMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlOrderBy)xP;
        // Columns is a sequence, so each ordering column becomes an element of one sequence
        // matcher.
        return Factory.CreateSqlOrderByMatcher(
            PrepareCompoundSequenceTypeMatcher(that.Columns, ctxt)
        );
    }

    public virtual IMatcher PrepareOrderDirectionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var that = (SqlOrderDirection)xP;
        // Expr is required. Direc and NullsDirec are separate optional nodes, so either can be
        // present without the other.
        return Factory.CreateSqlOrderDirectionMatcher(
            PrepareTypeMatcher(that.Expr, ctxt),
            PrepareOptionTypeMatcher(true, that.Direc.HasValue ? PrepareTypeMatcher(that.Direc.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, that.NullsDirec.HasValue ? PrepareTypeMatcher(that.NullsDirec.Value, ctxt) : null)
        );
    }
}
