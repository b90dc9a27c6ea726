/*
 * Builds a matcher for each kind of SQL syntax-tree node. Each method casts the incoming ICompound
 * to its concrete node class, prepares a matcher for every child, and passes those child matchers
 * to the matching Factory.Create method in the node's field order. Compound children go through
 * PrepareTypeMatcher and atom children are cast to Atom and go through PrepareAtomValueMatcher,
 * each with the same ctxt. The one list child goes through PrepareCompoundSequenceTypeMatcher.
 * Optional children are wrapped by PrepareOptionTypeMatcher and get null when absent; in this file
 * supportVars is true for every optional compound child and false for every optional atom child.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {


        /// <summary>
        /// Prepares the WHEN MATCHED merge clause from five children in a fixed order: Not,
        /// ByTargetSource, And, SearchCondition and MergeQuerySpecification. Only
        /// MergeQuerySpecification is mandatory. Each of the other four is prepared only when its
        /// HasValue is true. When a part is absent, its inner matcher is never built and
        /// PrepareOptionTypeMatcher receives null in that argument slot.
        /// </summary>
        public virtual IMatcher PrepareMergeWhenMatchedClauseMatcher(ICompound xP, IPrepareContext ctxt) {
            // The cast throws InvalidCastException if xP is some other node class, so callers must
            // send each node to the method for its own type; every method below relies on the same
            // cast.
            var node = (SqlMergeWhenMatchedClause) xP;
            // And is the only atom-valued option in this clause, so it alone gets supportVars
            // false and the Atom cast; the other three options are compounds and pass true.
            return Factory.CreateSqlMergeWhenMatchedClauseMatcher(
               PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.ByTargetSource.HasValue ? PrepareTypeMatcher(node.ByTargetSource.Value, ctxt) : null)), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.And.HasValue ? PrepareAtomValueMatcher((Atom)node.And.Value, ctxt) : null)), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.SearchCondition.HasValue ? PrepareTypeMatcher(node.SearchCondition.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.MergeQuerySpecification, ctxt)
            );
        }

        /// <summary>
        /// Prepares an OUTPUT clause. ColumnList is a sequence, so it goes through
        /// PrepareCompoundSequenceTypeMatcher rather than PrepareTypeMatcher. It is followed by the
        /// optional Into atom and the optional TableVariable and ColumnNameList compounds.
        /// </summary>
        public virtual IMatcher PrepareOutputClauseMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlOutputClause) xP;
            // If an OUTPUT clause has neither Into nor TableVariable, the second and third factory
            // arguments are PrepareOptionTypeMatcher(false, null) and
            // PrepareOptionTypeMatcher(true, null), while ColumnList is still prepared.
            return Factory.CreateSqlOutputClauseMatcher(PrepareCompoundSequenceTypeMatcher(node.ColumnList, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Into.HasValue ? PrepareAtomValueMatcher((Atom)node.Into.Value, ctxt) : null)), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.TableVariable.HasValue ? PrepareTypeMatcher(node.TableVariable.Value, ctxt) : null)), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.ColumnNameList.HasValue ? PrepareTypeMatcher(node.ColumnNameList.Value, ctxt) : null)));
        }

        /// <summary>
        /// Prepares a dotted name from two mandatory compound sides. Left is passed before Right to
        /// match the factory's parameter order, so swapping them would pair each side with the
        /// wrong slot.
        /// </summary>
        public virtual IMatcher PrepareDotNameMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlDotName) xP;
            return Factory.CreateSqlDotNameMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Name is cast straight to Atom with no HasValue check, so this node always carries an
        /// atom name; a non-Atom Name would throw InvalidCastException here.
        /// </summary>
        public virtual IMatcher PrepareNameReplacementMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlNameReplacement) xP;
            return Factory.CreateSqlNameReplacementMatcher(PrepareAtomValueMatcher((Atom)node.Name, ctxt));
        }

        /// <summary>
        /// Unlike the simple name below, Name is treated as a compound and goes through
        /// PrepareTypeMatcher, so it can hold a nested name node instead of a bare atom.
        /// </summary>
        public virtual IMatcher PrepareReferencedNameMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlReferencedName) xP;
            return Factory.CreateSqlReferencedNameMatcher(PrepareTypeMatcher(node.Name, ctxt));
        }

        /// <summary>
        /// Same shape as the name replacement: a single mandatory atom Name.
        /// </summary>
        public virtual IMatcher PrepareSimpleNameMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlSimpleName) xP;
            return Factory.CreateSqlSimpleNameMatcher(PrepareAtomValueMatcher((Atom)node.Name, ctxt));
        }

        /// <summary>
        /// Starts a run of binary-node methods, ending with PrepareOrMatcher. All of them pass a
        /// mandatory Left and then a mandatory Right to the factory, with no optional parts.
        /// </summary>
        public virtual IMatcher PrepareConcatenationMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlConcatenation) xP;
            return Factory.CreateSqlConcatenationMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same two-sided shape. Left and Right are each prepared as compounds, so either side may
        /// itself be any nested expression node.
        /// </summary>
        public virtual IMatcher PrepareDeferenceMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlDeference) xP;
            return Factory.CreateSqlDeferenceMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape with Left first. Operand order is kept, which matters for a non-commutative
        /// node like this one.
        /// </summary>
        public virtual IMatcher PrepareDivMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlDiv) xP;
            return Factory.CreateSqlDivMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// SqlLogicalAnd and SqlAnd, prepared further down, are separate node classes with separate
        /// factory methods, so a matcher built here is created by CreateSqlLogicalAndMatcher and
        /// not by CreateSqlAndMatcher.
        /// </summary>
        public virtual IMatcher PrepareLogicalAndMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLogicalAnd) xP;
            return Factory.CreateSqlLogicalAndMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Counterpart of the method above, kept distinct from the SqlOr node handled further down.
        /// </summary>
        public virtual IMatcher PrepareLogicalOrMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLogicalOr) xP;
            return Factory.CreateSqlLogicalOrMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape. Left and Right keep their positions, so a pattern with the operands
        /// reversed is built as a different matcher.
        /// </summary>
        public virtual IMatcher PrepareLShiftMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLShift) xP;
            return Factory.CreateSqlLShiftMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape, Left before Right.
        /// </summary>
        public virtual IMatcher PrepareMinusMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlMinus) xP;
            return Factory.CreateSqlMinusMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape, Left before Right.
        /// </summary>
        public virtual IMatcher PrepareModMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlMod) xP;
            return Factory.CreateSqlModMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape, Left before Right.
        /// </summary>
        public virtual IMatcher PrepareMultMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlMult) xP;
            return Factory.CreateSqlMultMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape, Left before Right.
        /// </summary>
        public virtual IMatcher PreparePlusMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlPlus) xP;
            return Factory.CreateSqlPlusMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape, mirroring the left-shift method above.
        /// </summary>
        public virtual IMatcher PrepareRShiftMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlRShift) xP;
            return Factory.CreateSqlRShiftMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Binary shape for SqlAnd, distinct from SqlLogicalAnd above.
        /// </summary>
        public virtual IMatcher PrepareAndMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlAnd) xP;
            return Factory.CreateSqlAndMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Last of the plain binary methods; the comparison methods below add an Alias slot.
        /// </summary>
        public virtual IMatcher PrepareOrMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlOr) xP;
            return Factory.CreateSqlOrMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Starts the comparison methods, which take three arguments: Left, an optional Alias atom,
        /// and Right. The alias sits between the operands in the factory call, so without an alias
        /// the middle argument is PrepareOptionTypeMatcher(false, null).
        /// </summary>
        public virtual IMatcher PrepareDifferentMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlDifferent) xP;
            return Factory.CreateSqlDifferentMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same three-slot comparison shape: Left, optional atom Alias with supportVars false,
        /// Right.
        /// </summary>
        public virtual IMatcher PrepareEqlMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlEql) xP;
            return Factory.CreateSqlEqlMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape.
        /// </summary>
        public virtual IMatcher PrepareGtMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlGt) xP;
            return Factory.CreateSqlGtMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape.
        /// </summary>
        public virtual IMatcher PrepareGtEqMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlGtEq) xP;
            return Factory.CreateSqlGtEqMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// The Legacy comparison nodes are separate classes from their plain counterparts and have
        /// their own factory methods, but they are prepared with the identical Left, Alias, Right
        /// layout.
        /// </summary>
        public virtual IMatcher PrepareLegacyDifferentMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLegacyDifferent) xP;
            return Factory.CreateSqlLegacyDifferentMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape for the legacy greater-or-equal node.
        /// </summary>
        public virtual IMatcher PrepareLegacyGtEqMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLegacyGtEq) xP;
            return Factory.CreateSqlLegacyGtEqMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape for the legacy less-or-equal node.
        /// </summary>
        public virtual IMatcher PrepareLegacyLtEqMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLegacyLtEq) xP;
            return Factory.CreateSqlLegacyLtEqMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape for the legacy not-equal node.
        /// </summary>
        public virtual IMatcher PrepareLegacyNotEqMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLegacyNotEq) xP;
            return Factory.CreateSqlLegacyNotEqMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape.
        /// </summary>
        public virtual IMatcher PrepareLtMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLt) xP;
            return Factory.CreateSqlLtMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape.
        /// </summary>
        public virtual IMatcher PrepareLtEqMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLtEq) xP;
            return Factory.CreateSqlLtEqMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Same comparison shape. This is the last of the Left, Alias, Right group.
        /// </summary>
        public virtual IMatcher PrepareNotEqMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlNotEq) xP;
            return Factory.CreateSqlNotEqMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Starts the unary methods, running through PreparePriorMatcher. Each prepares one
        /// mandatory compound child, Expr.
        /// </summary>
        public virtual IMatcher PrepareBitwiseNotMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlBitwiseNot) xP;
            return Factory.CreateSqlBitwiseNotMatcher(PrepareTypeMatcher(node.Expr, ctxt));
        }

        /// <summary>
        /// SqlExists takes a general Expr, whereas the exists predicate further down takes a
        /// TableSubQuery field.
        /// </summary>
        public virtual IMatcher PrepareExistsMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlExists) xP;
            return Factory.CreateSqlExistsMatcher(PrepareTypeMatcher(node.Expr, ctxt));
        }

        /// <summary>
        /// Unary shape with one Expr child.
        /// </summary>
        public virtual IMatcher PrepareNegateMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlNegate) xP;
            return Factory.CreateSqlNegateMatcher(PrepareTypeMatcher(node.Expr, ctxt));
        }

        /// <summary>
        /// Unary shape with one Expr child.
        /// </summary>
        public virtual IMatcher PrepareNotMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlNot) xP;
            return Factory.CreateSqlNotMatcher(PrepareTypeMatcher(node.Expr, ctxt));
        }

        /// <summary>
        /// Unary shape with one Expr child.
        /// </summary>
        public virtual IMatcher PreparePositiveMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlPositive) xP;
            return Factory.CreateSqlPositiveMatcher(PrepareTypeMatcher(node.Expr, ctxt));
        }

        /// <summary>
        /// Unary shape with one Expr child; last of the group.
        /// </summary>
        public virtual IMatcher PreparePriorMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlPrior) xP;
            return Factory.CreateSqlPriorMatcher(PrepareTypeMatcher(node.Expr, ctxt));
        }

        /// <summary>
        /// The between predicate is split into two nodes. The left operand stays here, and the rest
        /// is a separate SqlBetweenPredicatePart2 child handed to PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareBetweenPredicateMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlBetweenPredicate) xP;
            return Factory.CreateSqlBetweenPredicateMatcher(PrepareTypeMatcher(node.LeftExpr, ctxt), 
               PrepareTypeMatcher(node.BetweenPredicatePart2, ctxt));
        }

        /// <summary>
        /// Prepares the second half of a between predicate: an optional Not compound with
        /// supportVars true, then two mandatory expressions, Expr and Expr2, in that order.
        /// </summary>
        public virtual IMatcher PrepareBetweenPredicatePart2Matcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlBetweenPredicatePart2) xP;
            return Factory.CreateSqlBetweenPredicatePart2Matcher(PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Expr, ctxt), 
               PrepareTypeMatcher(node.Expr2, ctxt));
        }

        /// <summary>
        /// Not is placed between the two operands, so the factory receives Left, then the optional
        /// Not matcher or PrepareOptionTypeMatcher(true, null), then Right.
        /// </summary>
        public virtual IMatcher PrepareDistinctExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlDistinctExpression) xP;
            return Factory.CreateSqlDistinctExpressionMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Single mandatory child, the character value expression.
        /// </summary>
        public virtual IMatcher PrepareEscapeSpecifierMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlEscapeSpecifier) xP;
            return Factory.CreateSqlEscapeSpecifierMatcher(PrepareTypeMatcher(node.CharacterValueExpression, ctxt));
        }

        /// <summary>
        /// Prepares only the TableSubQuery child. No Not option is present here, unlike the in and
        /// like predicates below.
        /// </summary>
        public virtual IMatcher PrepareExistsPredicateMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlExistsPredicate) xP;
            return Factory.CreateSqlExistsPredicateMatcher(PrepareTypeMatcher(node.TableSubQuery, ctxt));
        }

        /// <summary>
        /// ILIKE has five slots, one more than LIKE below: Left, optional Not, optional Alias atom,
        /// Right and optional EscapeSpecifier. Not and EscapeSpecifier are compounds with
        /// supportVars true; Alias is an atom with false.
        /// </summary>
        public virtual IMatcher PrepareILikeExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlILikeExpression) xP;
            return Factory.CreateSqlILikeExpressionMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Alias.HasValue ? PrepareAtomValueMatcher((Atom)node.Alias.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.EscapeSpecifier.HasValue ? PrepareTypeMatcher(node.EscapeSpecifier.Value, ctxt) : null)));
        }

        /// <summary>
        /// Left operand is RowValuePredicand and the right one is InPredicateValue, with the
        /// optional Not compound placed between them.
        /// </summary>
        public virtual IMatcher PrepareInPredicateMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlInPredicate) xP;
            return Factory.CreateSqlInPredicateMatcher(PrepareTypeMatcher(node.RowValuePredicand, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.InPredicateValue, ctxt));
        }

        /// <summary>
        /// Four slots: Left, optional Not, Right and optional EscapeSpecifier. It has no Alias
        /// slot, unlike the ILIKE method above.
        /// </summary>
        public virtual IMatcher PrepareLikeExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLikeExpression) xP;
            return Factory.CreateSqlLikeExpressionMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.EscapeSpecifier.HasValue ? PrepareTypeMatcher(node.EscapeSpecifier.Value, ctxt) : null)));
        }

        /// <summary>
        /// Same layout as LIKE, but the last optional compound is RegexFlag instead of
        /// EscapeSpecifier.
        /// </summary>
        public virtual IMatcher PrepareLikeRegexExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlLikeRegexExpression) xP;
            return Factory.CreateSqlLikeRegexExpressionMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.RegexFlag.HasValue ? PrepareTypeMatcher(node.RegexFlag.Value, ctxt) : null)));
        }

        /// <summary>
        /// Between Left and Right sit two optional atoms, Unique and MatchOption, each with
        /// supportVars false and each prepared only when present.
        /// </summary>
        public virtual IMatcher PrepareMatchExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlMatchExpression) xP;
            return Factory.CreateSqlMatchExpressionMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.Unique.HasValue ? PrepareAtomValueMatcher((Atom)node.Unique.Value, ctxt) : null)), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.MatchOption.HasValue ? PrepareAtomValueMatcher((Atom)node.MatchOption.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Left, optional Not compound, Right; the same layout as the distinct expression.
        /// </summary>
        public virtual IMatcher PrepareMemberExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlMemberExpression) xP;
            return Factory.CreateSqlMemberExpressionMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(true /* supportVars */, (node.Not.HasValue ? PrepareTypeMatcher(node.Not.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }

        /// <summary>
        /// Left, optional AllOrDistinct atom with supportVars false, then Right.
        /// </summary>
        public virtual IMatcher PrepareMultisetExceptMatcher(ICompound xP, IPrepareContext ctxt) {
            var node = (SqlMultisetExcept) xP;
            return Factory.CreateSqlMultisetExceptMatcher(PrepareTypeMatcher(node.Left, ctxt), 
               PrepareOptionTypeMatcher(false /* supportVars */, (node.AllOrDistinct.HasValue ? PrepareAtomValueMatcher((Atom)node.AllOrDistinct.Value, ctxt) : null)), 
               PrepareTypeMatcher(node.Right, ctxt));
        }
    }
}
