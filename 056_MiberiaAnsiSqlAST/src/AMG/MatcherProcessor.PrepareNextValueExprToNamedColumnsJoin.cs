/*
 * Turns SQL syntax-tree nodes into matcher objects, one virtual method per node kind, for
 * next-value, literal, trim, overlay, fetch, period and from/join nodes. Each method casts the
 * incoming ICompound to its concrete node class and prepares a matcher for every child it passes
 * on. Compound children go through PrepareTypeMatcher, atom children through
 * PrepareAtomValueMatcher, and list children through PrepareCompoundSequenceTypeMatcher. Optional
 * children are wrapped by PrepareOptionTypeMatcher. The finished child matchers are then handed,
 * in field order, to the matching Factory create method. The same context object is passed
 * unchanged to every child preparation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Simplest shape of the pattern: the cast fails with an InvalidCastException if the node
        /// is of another kind, and QualifiedName is cast to ICompound and prepared recursively
        /// before the factory sees it. Because the method is virtual, a derived processor can
        /// replace the matcher for this one node kind without touching the others.
        /// </summary>
        public virtual IMatcher PrepareNextValueExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlNextValueExpr)xP;
            return Factory.CreateSqlNextValueExprMatcher(PrepareTypeMatcher((ICompound)xT.QualifiedName, ctxt));
        }

        /// <summary>
        /// Here the child is an Atom, so it goes through PrepareAtomValueMatcher rather than the
        /// recursive compound path. The explicit cast to Atom fails if LiteralValue holds any other
        /// kind of value.
        /// </summary>
        public virtual IMatcher PrepareNLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlNLiteralExpr)xP;
            return Factory.CreateSqlNLiteralExprMatcher(PrepareAtomValueMatcher((Atom)xT.LiteralValue, ctxt));
        }

        public virtual IMatcher PrepareOnOffExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlOnOffExpr)xP;
            return Factory.CreateSqlOnOffExprMatcher(PrepareAtomValueMatcher((Atom)xT.KeywordValue, ctxt));
        }

        public virtual IMatcher PrepareExprOutMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlExprOut)xP;
            return Factory.CreateSqlExprOutMatcher(PrepareTypeMatcher((ICompound)xT.Expr, ctxt));
        }

        public virtual IMatcher PrepareOverExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlOverExpression)xP;
            return Factory.CreateSqlOverExpressionMatcher(PrepareTypeMatcher((ICompound)xT.Expr, ctxt));
        }

        public virtual IMatcher PrepareOverlayFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlOverlayFunction)xP;
            // Five matchers are built left to right: Text, SubString, StartPosition, then
            // ForClause and UsingClause. For an optional clause with no value, null is passed to
            // PrepareOptionTypeMatcher and that child is never visited. The flag is true here
            // because, when present, each clause is a compound prepared by PrepareTypeMatcher.
            return Factory.CreateSqlOverlayFunctionMatcher(PrepareTypeMatcher((ICompound)xT.Text, ctxt), PrepareTypeMatcher((ICompound)xT.SubString, ctxt), PrepareTypeMatcher((ICompound)xT.StartPosition, ctxt), PrepareOptionTypeMatcher(true, xT.ForClause.HasValue ? PrepareTypeMatcher((ICompound)xT.ForClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xT.UsingClause.HasValue ? PrepareTypeMatcher((ICompound)xT.UsingClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareOverlayUsingExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlOverlayUsingExpression)xP;
            // A single compound child, LengthUnit, is prepared recursively.
            return Factory.CreateSqlOverlayUsingExpressionMatcher(PrepareTypeMatcher((ICompound)xT.LengthUnit, ctxt));
        }

        public virtual IMatcher PrepareParenthesizedExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlParenthesizedExpr)xP;
            // Expr is a list of compounds, so the whole sequence is handed to
            // PrepareCompoundSequenceTypeMatcher in one call rather than being walked element by
            // element here.
            return Factory.CreateSqlParenthesizedExprMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Expr, ctxt));
        }

        public virtual IMatcher PreparePositionExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlPositionExpression)xP;
            // The flags differ by child kind. Using is an Atom, so its option flag is false.
            // CharLenghtUnit is a compound, so its flag is true. For example, a node with Using
            // absent and CharLenghtUnit present passes (false, null) and (true, the compound's
            // matcher).
            return Factory.CreateSqlPositionExpressionMatcher(PrepareTypeMatcher((ICompound)xT.Expr1, ctxt), PrepareOptionTypeMatcher(false, xT.Using.HasValue ? PrepareAtomValueMatcher((Atom)xT.Using.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xT.CharLenghtUnit.HasValue ? PrepareTypeMatcher((ICompound)xT.CharLenghtUnit.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareQualifiedNameExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlQualifiedNameExpr)xP;
            // The factory receives the Left matcher first and the Right matcher second, so the
            // argument order must follow the node's field order.
            return Factory.CreateSqlQualifiedNameExprMatcher(PrepareTypeMatcher((ICompound)xT.Left, ctxt), PrepareTypeMatcher((ICompound)xT.Right, ctxt));
        }

        public virtual IMatcher PrepareRowValueExpressionLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlRowValueExpressionLiteral)xP;
            return Factory.CreateSqlRowValueExpressionLiteralMatcher(PrepareTypeMatcher((ICompound)xT.Literal, ctxt));
        }

        public virtual IMatcher PrepareSingleNameExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlSingleNameExpr)xP;
            return Factory.CreateSqlSingleNameExprMatcher(PrepareAtomValueMatcher((Atom)xT.Name, ctxt));
        }

        public virtual IMatcher PrepareTreatExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlTreatExpr)xP;
            // Expr and Name are both prepared as compounds and passed in that order.
            return Factory.CreateSqlTreatExprMatcher(PrepareTypeMatcher((ICompound)xT.Expr, ctxt), PrepareTypeMatcher((ICompound)xT.Name, ctxt));
        }

        public virtual IMatcher PrepareTrimFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlTrimFunction)xP;
            return Factory.CreateSqlTrimFunctionMatcher(PrepareTypeMatcher((ICompound)xT.Operands, ctxt));
        }

        public virtual IMatcher PrepareTrimOperandsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlTrimOperands)xP;
            // Specification may be absent and is wrapped as an optional compound. Source is
            // required, so it is prepared directly, and a missing Source would fail in the cast or
            // the recursive call rather than becoming null.
            return Factory.CreateSqlTrimOperandsMatcher(PrepareOptionTypeMatcher(true, xT.Specification.HasValue ? PrepareTypeMatcher((ICompound)xT.Specification.Value, ctxt) : null), PrepareTypeMatcher((ICompound)xT.Source, ctxt));
        }

        public virtual IMatcher PrepareTrimOperandsSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlTrimOperandsSpec)xP;
            // All three parts are optional. Specification and Character are compounds, so their
            // flag is true. From is an Atom, so its flag is false. With only From set, the factory
            // receives (true, null), (true, null) and (false, the atom matcher).
            return Factory.CreateSqlTrimOperandsSpecMatcher(PrepareOptionTypeMatcher(true, xT.Specification.HasValue ? PrepareTypeMatcher((ICompound)xT.Specification.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xT.Character.HasValue ? PrepareTypeMatcher((ICompound)xT.Character.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xT.From.HasValue ? PrepareAtomValueMatcher((Atom)xT.From.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareLeadingTrimSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // This node kind carries no children, so the cast result is discarded. The cast still
            // checks the node's type, which means a wrongly routed node raises an
            // InvalidCastException instead of silently producing a leading-trim matcher. The
            // context is not used.
            _ = (SqlLeadingTrimSpecification)xP;
            return Factory.CreateSqlLeadingTrimSpecificationMatcher();
        }

        public virtual IMatcher PrepareTrailingTrimSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlTrailingTrimSpecification)xP;
            return Factory.CreateSqlTrailingTrimSpecificationMatcher();
        }

        public virtual IMatcher PrepareBothTrimSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlBothTrimSpecification)xP;
            return Factory.CreateSqlBothTrimSpecificationMatcher();
        }

        public virtual IMatcher PrepareUnnestFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlUnnestFunction)xP;
            // ArgList is required. WithOrdinality is optional and, when present, is a compound.
            return Factory.CreateSqlUnnestFunctionMatcher(PrepareTypeMatcher((ICompound)xT.ArgList, ctxt), PrepareOptionTypeMatcher(true, xT.WithOrdinality.HasValue ? PrepareTypeMatcher((ICompound)xT.WithOrdinality.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareUsingExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlUsingExpression)xP;
            return Factory.CreateSqlUsingExpressionMatcher(PrepareTypeMatcher((ICompound)xT.Expr, ctxt));
        }

        public virtual IMatcher PrepareValueExpressionIntervalMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlValueExpressionInterval)xP;
            return Factory.CreateSqlValueExpressionIntervalMatcher(PrepareTypeMatcher((ICompound)xT.ValueExpressionPrimary, ctxt), PrepareTypeMatcher((ICompound)xT.IntervalQualifier, ctxt));
        }

        public virtual IMatcher PrepareCursorFetchOrientationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlCursorFetchOrientation)xP;
            // Both parts are optional. Orientation is a compound (flag true) and FromOrIn is an
            // Atom (flag false), so a fetch with neither passes two null-wrapped options.
            return Factory.CreateSqlCursorFetchOrientationMatcher(PrepareOptionTypeMatcher(true, xT.Orientation.HasValue ? PrepareTypeMatcher((ICompound)xT.Orientation.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xT.FromOrIn.HasValue ? PrepareAtomValueMatcher((Atom)xT.FromOrIn.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareFetchAllMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlFetchAll)xP;
            // There are no children and the context is unused. The discarded cast only enforces
            // that the node really is a fetch-all node.
            return Factory.CreateSqlFetchAllMatcher();
        }

        public virtual IMatcher PrepareFetchFirstMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlFetchFirst)xP;
            return Factory.CreateSqlFetchFirstMatcher();
        }

        public virtual IMatcher PrepareFetchLastMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlFetchLast)xP;
            return Factory.CreateSqlFetchLastMatcher();
        }

        public virtual IMatcher PrepareFetchNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlFetchName)xP;
            // The Name child is prepared as a compound, not as an atom.
            return Factory.CreateSqlFetchNameMatcher(PrepareTypeMatcher((ICompound)xT.Name, ctxt));
        }

        public virtual IMatcher PrepareFetchNextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlFetchNext)xP;
            return Factory.CreateSqlFetchNextMatcher();
        }

        public virtual IMatcher PrepareFetchPriorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlFetchPrior)xP;
            return Factory.CreateSqlFetchPriorMatcher();
        }

        public virtual IMatcher PrepareFetchReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlFetchReference)xP;
            // Reference is required. SimpleValueSpecification is an optional compound.
            return Factory.CreateSqlFetchReferenceMatcher(PrepareTypeMatcher((ICompound)xT.Reference, ctxt), PrepareOptionTypeMatcher(true, xT.SimpleValueSpecification.HasValue ? PrepareTypeMatcher((ICompound)xT.SimpleValueSpecification.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareFetchStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlFetchStatement)xP;
            // The required FetchTarget sits between the two optional compounds, OrientationFrom
            // and Action. The factory's three-argument order mirrors this.
            return Factory.CreateSqlFetchStatementMatcher(PrepareOptionTypeMatcher(true, xT.OrientationFrom.HasValue ? PrepareTypeMatcher((ICompound)xT.OrientationFrom.Value, ctxt) : null), PrepareTypeMatcher((ICompound)xT.FetchTarget, ctxt), PrepareOptionTypeMatcher(true, xT.Action.HasValue ? PrepareTypeMatcher((ICompound)xT.Action.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareFetchStatementIntoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlFetchStatementInto)xP;
            return Factory.CreateSqlFetchStatementIntoMatcher(PrepareTypeMatcher((ICompound)xT.Into, ctxt));
        }

        public virtual IMatcher PrepareForKeywordPeriodAsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlForKeywordPeriodAs)xP;
            // SystemTime is an Atom and PointInTime is a compound, so each goes through a
            // different preparation method.
            return Factory.CreateSqlForKeywordPeriodAsMatcher(PrepareAtomValueMatcher((Atom)xT.SystemTime, ctxt), PrepareTypeMatcher((ICompound)xT.PointInTime, ctxt));
        }

        public virtual IMatcher PrepareForKeywordPeriodBetweenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlForKeywordPeriodBetween)xP;
            // Keyword is an optional Atom (flag false), placed between the required SystemTime
            // atom and the required Expression compound.
            return Factory.CreateSqlForKeywordPeriodBetweenMatcher(PrepareAtomValueMatcher((Atom)xT.SystemTime, ctxt), PrepareOptionTypeMatcher(false, xT.Keyword.HasValue ? PrepareAtomValueMatcher((Atom)xT.Keyword.Value, ctxt) : null), PrepareTypeMatcher((ICompound)xT.Expression, ctxt));
        }

        public virtual IMatcher PrepareForKeywordPeriodFromMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlForKeywordPeriodFrom)xP;
            // The two time points are prepared separately and passed in order: first PointInTime1,
            // then PointInTime2.
            return Factory.CreateSqlForKeywordPeriodFromMatcher(PrepareAtomValueMatcher((Atom)xT.SystemTime, ctxt), PrepareTypeMatcher((ICompound)xT.PointInTime1, ctxt), PrepareTypeMatcher((ICompound)xT.PointInTime2, ctxt));
        }

        public virtual IMatcher PrepareFromClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlFromClause)xP;
            // The From keyword is an optional Atom. Tables is a list of compounds prepared as one
            // sequence.
            return Factory.CreateSqlFromClauseMatcher(PrepareOptionTypeMatcher(false, xT.From.HasValue ? PrepareAtomValueMatcher((Atom)xT.From.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Tables, ctxt));
        }

        public virtual IMatcher PrepareCollectionDerivedTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlCollectionDerivedTableFactor)xP;
            return Factory.CreateSqlCollectionDerivedTableFactorMatcher(PrepareTypeMatcher((ICompound)xT.UnnestFunction, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Options, ctxt));
        }

        public virtual IMatcher PrepareCrossJoinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlCrossJoin)xP;
            // Only TableReference2 is carried by this node, as an optional compound. When it is
            // absent, the factory gets an option wrapping null.
            return Factory.CreateSqlCrossJoinMatcher(PrepareOptionTypeMatcher(true, xT.TableReference2.HasValue ? PrepareTypeMatcher((ICompound)xT.TableReference2.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareCrossOuterApplyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlCrossOuterApplyClause)xP;
            // CrossOuter is a required Atom. TableReference2 and RightNode are independent
            // optional compounds, so any of the four present/absent combinations yields two option
            // matchers.
            return Factory.CreateSqlCrossOuterApplyClauseMatcher(PrepareAtomValueMatcher((Atom)xT.CrossOuter, ctxt), PrepareOptionTypeMatcher(true, xT.TableReference2.HasValue ? PrepareTypeMatcher((ICompound)xT.TableReference2.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xT.RightNode.HasValue ? PrepareTypeMatcher((ICompound)xT.RightNode.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareDataChangeDeltaTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlDataChangeDeltaTable)xP;
            // ResultOption is an Atom and Statement is a compound.
            return Factory.CreateSqlDataChangeDeltaTableMatcher(PrepareAtomValueMatcher((Atom)xT.ResultOption, ctxt), PrepareTypeMatcher((ICompound)xT.Statement, ctxt));
        }

        public virtual IMatcher PrepareDataChangeFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlDataChangeFactor)xP;
            // The DataChange compound comes first, followed by the Options list as a sequence
            // matcher.
            return Factory.CreateSqlDataChangeFactorMatcher(PrepareTypeMatcher((ICompound)xT.DataChange, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Options, ctxt));
        }

        public virtual IMatcher PrepareDataDeleteStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlDataDeleteStatement)xP;
            return Factory.CreateSqlDataDeleteStatementMatcher(PrepareTypeMatcher((ICompound)xT.Delete, ctxt));
        }

        public virtual IMatcher PrepareDataInsertStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlDataInsertStatement)xP;
            return Factory.CreateSqlDataInsertStatementMatcher(PrepareTypeMatcher((ICompound)xT.Insert, ctxt));
        }

        public virtual IMatcher PrepareDataMergeStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlDataMergeStatement)xP;
            return Factory.CreateSqlDataMergeStatementMatcher(PrepareTypeMatcher((ICompound)xT.Merge, ctxt));
        }

        public virtual IMatcher PrepareDataUpdateStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlDataUpdateStatement)xP;
            return Factory.CreateSqlDataUpdateStatementMatcher(PrepareTypeMatcher((ICompound)xT.Update, ctxt));
        }

        public virtual IMatcher PrepareDerivedTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlDerivedTableFactor)xP;
            // Same shape as the data-change factor: one compound, then the Options sequence.
            return Factory.CreateSqlDerivedTableFactorMatcher(PrepareTypeMatcher((ICompound)xT.DerivedTable, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Options, ctxt));
        }

        public virtual IMatcher PrepareFromValuesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlFromValues)xP;
            // Two sequence children, Arguments and Options, are each prepared as a whole list and
            // passed in that order.
            return Factory.CreateSqlFromValuesMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Arguments, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Options, ctxt));
        }

        public virtual IMatcher PrepareInnerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlInner)xP;
            // No children are prepared and the context is unused. The discarded cast only checks
            // the node's type.
            return Factory.CreateSqlInnerMatcher();
        }

        public virtual IMatcher PrepareJoinColumnReferenceListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlJoinColumnReferenceList)xP;
            // The ColumnsReference list is prepared as a single sequence matcher.
            return Factory.CreateSqlJoinColumnReferenceListMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.ColumnsReference, ctxt));
        }

        public virtual IMatcher PrepareJoinedTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlJoinedTable)xP;
            // TableReference and Join are both required compounds and are prepared in that order.
            return Factory.CreateSqlJoinedTableMatcher(PrepareTypeMatcher((ICompound)xT.TableReference, ctxt), PrepareTypeMatcher((ICompound)xT.Join, ctxt));
        }

        public virtual IMatcher PrepareJoinTypeOuterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlJoinTypeOuter)xP;
            // Type is a required Atom. Outer is an optional Atom (flag false), so a plain join
            // kind without the outer keyword passes (false, null) as the second argument.
            return Factory.CreateSqlJoinTypeOuterMatcher(PrepareAtomValueMatcher((Atom)xT.Type, ctxt), PrepareOptionTypeMatcher(false, xT.Outer.HasValue ? PrepareAtomValueMatcher((Atom)xT.Outer.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareLateralTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlLateralTableFactor)xP;
            // Lateral is an optional Atom (flag false). DerivedTable is required, and Options is a
            // sequence, giving three arguments in node-field order.
            return Factory.CreateSqlLateralTableFactorMatcher(PrepareOptionTypeMatcher(false, xT.Lateral.HasValue ? PrepareAtomValueMatcher((Atom)xT.Lateral.Value, ctxt) : null), PrepareTypeMatcher((ICompound)xT.DerivedTable, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Options, ctxt));
        }

        public virtual IMatcher PrepareNamedColumnsJoinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xT = (SqlNamedColumnsJoin)xP;
            // Columns is required. CorrelationName is an optional compound (flag true), so a join
            // without a correlation name passes an option wrapping null.
            return Factory.CreateSqlNamedColumnsJoinMatcher(PrepareTypeMatcher((ICompound)xT.Columns, ctxt), PrepareOptionTypeMatcher(true, xT.CorrelationName.HasValue ? PrepareTypeMatcher((ICompound)xT.CorrelationName.Value, ctxt) : null));
        }
    }
}
