/*
 * Builds a matcher for a parsed node, with one virtual method per node kind that takes the node as
 * ICompound plus a prepare context. Each method casts the node to its concrete Td type and
 * prepares a matcher for each child field in the order of the Factory.Create parameters. It then
 * returns the factory's result. Children go through shared helpers: PrepareTypeMatcher for nested
 * nodes, PrepareAtomValueMatcher for fields such as Comma or Is, PrepareOptionTypeMatcher around
 * optional fields, PrepareChoiceTypeMatcher for two-way alternatives and
 * PrepareCompoundSequenceTypeMatcher for lists. The same ctxt reference is passed to every helper
 * call, and because the methods are virtual a derived class can replace the handling of a single
 * node kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		public virtual IMatcher PrepareEchoMatcher(ICompound xP, IPrepareContext ctxt) {
			// The explicit cast makes a node of any other runtime type throw InvalidCastException
			// before any child is prepared, and each method below starts with the same check.
			var concrete = (TdEcho)xP;
			return Factory.CreateTdEchoMatcher(PrepareTypeMatcher(concrete.Literal,ctxt));
		}
		public virtual IMatcher PrepareEmptyExprMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdEmptyExpr)xP;
			// An absent Comma gives null, and that null is still handed to
			// PrepareOptionTypeMatcher instead of the argument being skipped. In this file the
			// flag is false wherever a present value goes through PrepareAtomValueMatcher and true
			// wherever it goes through PrepareTypeMatcher.
			return Factory.CreateTdEmptyExprMatcher(PrepareOptionTypeMatcher(false,concrete.Comma.HasValue?PrepareAtomValueMatcher(concrete.Comma.Value,ctxt):null));
		}
		public virtual IMatcher PrepareEncodingXmlMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdEncodingXml)xP;
			return Factory.CreateTdEncodingXmlMatcher(PrepareTypeMatcher(concrete.EncodingName,ctxt));
		}
		public virtual IMatcher PrepareEndFunctionMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdEndFunction)xP;
			// C# evaluates arguments left to right, so the required PeriodExpression is prepared
			// before the optional IsFunction, matching the factory's parameter order.
			return Factory.CreateTdEndFunctionMatcher(PrepareTypeMatcher(concrete.PeriodExpression,ctxt),PrepareOptionTypeMatcher(true,concrete.IsFunction.HasValue?PrepareTypeMatcher(concrete.IsFunction.Value,ctxt):null));
		}
		public virtual IMatcher PrepareEndIsUntilChangedFunctionMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdEndIsUntilChangedFunction)xP;
			// Not is the only child, so the negated and plain forms differ only in whether this
			// option matcher is built from a Not matcher or from null.
			return Factory.CreateTdEndIsUntilChangedFunctionMatcher(PrepareOptionTypeMatcher(true,concrete.Not.HasValue?PrepareTypeMatcher(concrete.Not.Value,ctxt):null));
		}
		public virtual IMatcher PrepareEndIsUntilClosedFunctionMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdEndIsUntilClosedFunction)xP;
			return Factory.CreateTdEndIsUntilClosedFunctionMatcher(PrepareOptionTypeMatcher(true,concrete.Not.HasValue?PrepareTypeMatcher(concrete.Not.Value,ctxt):null));
		}
		public virtual IMatcher PrepareETMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdET)xP;
			// The call passes no node data, so every TdET node yields a matcher made from nothing
			// in the node, while the cast above still rejects other kinds.
			return Factory.CreateTdETMatcher();
		}
		public virtual IMatcher PrepareExcludeKeywordMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExcludeKeyword)xP;
			// This works like the ET case: only the node's type is checked and no field is read.
			return Factory.CreateTdExcludeKeywordMatcher();
		}
		public virtual IMatcher PrepareExpandIntervalMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExpandInterval)xP;
			// Three arguments: the required interval expression, an optional For atom with flag
			// false and an optional PeriodExpr with flag true. Example: with For absent and
			// PeriodExpr present, the second argument is PrepareOptionTypeMatcher(false, null) and
			// the third wraps the PeriodExpr matcher.
			return Factory.CreateTdExpandIntervalMatcher(PrepareTypeMatcher(concrete.ExpandIntervalExpression,ctxt),PrepareOptionTypeMatcher(false,concrete.For.HasValue?PrepareAtomValueMatcher(concrete.For.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.PeriodExpr.HasValue?PrepareTypeMatcher(concrete.PeriodExpr.Value,ctxt):null));
		}
		public virtual IMatcher PrepareExpandIntervalAnchorMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExpandIntervalAnchor)xP;
			// The optional Period comes before the required Expression, so argument order follows
			// the factory's parameters and not which fields are required.
			return Factory.CreateTdExpandIntervalAnchorMatcher(PrepareOptionTypeMatcher(false,concrete.Period.HasValue?PrepareAtomValueMatcher(concrete.Period.Value,ctxt):null),PrepareTypeMatcher(concrete.Expression,ctxt));
		}
		public virtual IMatcher PrepareExpandIntervalLiteralMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExpandIntervalLiteral)xP;
			return Factory.CreateTdExpandIntervalLiteralMatcher(PrepareTypeMatcher(concrete.IntervalLiteral,ctxt));
		}
		public virtual IMatcher PrepareExpandOnMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExpandOn)xP;
			// Four arguments in order: the required Expression, an optional Aas atom, the required
			// ColumnAlias and an optional Interval. Each absent option passes null to
			// PrepareOptionTypeMatcher.
			return Factory.CreateTdExpandOnMatcher(PrepareTypeMatcher(concrete.Expression,ctxt),PrepareOptionTypeMatcher(false,concrete.Aas.HasValue?PrepareAtomValueMatcher(concrete.Aas.Value,ctxt):null),PrepareTypeMatcher(concrete.ColumnAlias,ctxt),PrepareOptionTypeMatcher(true,concrete.Interval.HasValue?PrepareTypeMatcher(concrete.Interval.Value,ctxt):null));
		}
		public virtual IMatcher PrepareExplainClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExplainClause)xP;
			// The nested Statement gets its matcher through PrepareTypeMatcher, which receives the
			// same ctxt.
			return Factory.CreateTdExplainClauseMatcher(PrepareTypeMatcher(concrete.Statement,ctxt));
		}
		public virtual IMatcher PrepareExponentiateMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExponentiate)xP;
			// Left and Right are prepared as separate matchers in that order and passed by
			// position, so operand order is kept.
			return Factory.CreateTdExponentiateMatcher(PrepareTypeMatcher(concrete.Left,ctxt),PrepareTypeMatcher(concrete.Right,ctxt));
		}
		public virtual IMatcher PrepareExprCaseSpecificMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExprCaseSpecific)xP;
			// Expr and CaseSpecific are both required children, so neither is wrapped in an option
			// matcher.
			return Factory.CreateTdExprCaseSpecificMatcher(PrepareTypeMatcher(concrete.Expr,ctxt),PrepareTypeMatcher(concrete.CaseSpecific,ctxt));
		}
		public virtual IMatcher PrepareExprMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExpr)xP;
			return Factory.CreateTdExprMatcher(PrepareTypeMatcher(concrete.Expr,ctxt));
		}
		public virtual IMatcher PrepareNameAsteriskMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdNameAsterisk)xP;
			return Factory.CreateTdNameAsteriskMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareExprWithNullTreatmentMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdExprWithNullTreatment)xP;
			// Expr and NullTreatment are prepared as two required children, in that order.
			return Factory.CreateTdExprWithNullTreatmentMatcher(PrepareTypeMatcher(concrete.Expr,ctxt),PrepareTypeMatcher(concrete.NullTreatment,ctxt));
		}
		public virtual IMatcher PrepareForCurrentMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdForCurrent)xP;
			// This has no arguments, like the ET case, so only the node type matters.
			return Factory.CreateTdForCurrentMatcher();
		}
		public virtual IMatcher PrepareForeignTableMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdForeignTable)xP;
			return Factory.CreateTdForeignTableMatcher();
		}
		public virtual IMatcher PrepareForeignTableSubqueryMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdForeignTableSubquery)xP;
			// ForeignTable is prepared before SubQuery, and both are required.
			return Factory.CreateTdForeignTableSubqueryMatcher(PrepareTypeMatcher(concrete.ForeignTable,ctxt),PrepareTypeMatcher(concrete.SubQuery,ctxt));
		}
		public virtual IMatcher PrepareForeignTableSubqueryOrNameMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdForeignTableSubqueryOrName)xP;
			// The Kind value, cast to int, goes to PrepareChoiceTypeMatcher together with a
			// matcher for the selected branch only. Only Kind == 1 selects Value1, and any other
			// value prepares Value2. Example: Kind 2 prepares Value2 and passes 2 as the index,
			// and Value1 is never read.
			return Factory.CreateTdForeignTableSubqueryOrNameMatcher(PrepareChoiceTypeMatcher((int)concrete.ForeignTableSubqueryOrName.Kind,concrete.ForeignTableSubqueryOrName.Kind==1?PrepareTypeMatcher(concrete.ForeignTableSubqueryOrName.Value1,ctxt):PrepareTypeMatcher(concrete.ForeignTableSubqueryOrName.Value2,ctxt)));
		}
		public virtual IMatcher PrepareFromHelpTableNameMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdFromHelpTableName)xP;
			// The whole Names list goes to PrepareCompoundSequenceTypeMatcher along with the
			// context, not one element at a time.
			return Factory.CreateTdFromHelpTableNameMatcher(PrepareCompoundSequenceTypeMatcher(concrete.Names,ctxt));
		}
		public virtual IMatcher PrepareFromHelpErrorTableMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdFromHelpErrorTable)xP;
			return Factory.CreateTdFromHelpErrorTableMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareHelpColumnMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpColumn)xP;
			// Columns is passed to the sequence helper even when it is empty, and From is an
			// optional child that is type-prepared when present.
			return Factory.CreateTdHelpColumnMatcher(PrepareCompoundSequenceTypeMatcher(concrete.Columns,ctxt),PrepareOptionTypeMatcher(true,concrete.From.HasValue?PrepareTypeMatcher(concrete.From.Value,ctxt):null));
		}
		/// <summary>
		/// The methods from here to HelpVolatileTable that take one name child (constraint, error
		/// table, hash index, join index, macro, table, volatile table) each forward that single
		/// required field, and only the factory method differs.
		/// </summary>
		public virtual IMatcher PrepareHelpConstraintMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpConstraint)xP;
			return Factory.CreateTdHelpConstraintMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareHelpErrorTableMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpErrorTable)xP;
			return Factory.CreateTdHelpErrorTableMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareHelpHashIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpHashIndex)xP;
			return Factory.CreateTdHelpHashIndexMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareHelpIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpIndex)xP;
			// All three children are optional and type-prepared. Example: a node with none set
			// passes PrepareOptionTypeMatcher(true, null) three times.
			return Factory.CreateTdHelpIndexMatcher(PrepareOptionTypeMatcher(true,concrete.Temporary.HasValue?PrepareTypeMatcher(concrete.Temporary.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.Name.HasValue?PrepareTypeMatcher(concrete.Name.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.Column.HasValue?PrepareTypeMatcher(concrete.Column.Value,ctxt):null));
		}
		public virtual IMatcher PrepareHelpJoinIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpJoinIndex)xP;
			return Factory.CreateTdHelpJoinIndexMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareHelpMacroMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpMacro)xP;
			return Factory.CreateTdHelpMacroMatcher(PrepareTypeMatcher(concrete.MacroName,ctxt));
		}
		public virtual IMatcher PrepareHelpSessionMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpSession)xP;
			// The session form reads no field, so the cast alone decides whether this method
			// accepts the node.
			return Factory.CreateTdHelpSessionMatcher();
		}
		public virtual IMatcher PrepareHelpTableMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpTable)xP;
			return Factory.CreateTdHelpTableMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareHelpVolatileTableMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdHelpVolatileTable)xP;
			return Factory.CreateTdHelpVolatileTableMatcher(PrepareTypeMatcher(concrete.Name,ctxt));
		}
		public virtual IMatcher PrepareIdentOrNotNamedMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdIdentOrNotNamed)xP;
			// This uses the same choice pattern: Kind 1 picks Value1 and anything else picks
			// Value2, and the numeric Kind is passed along as well.
			return Factory.CreateTdIdentOrNotNamedMatcher(PrepareChoiceTypeMatcher((int)concrete.Value.Kind,concrete.Value.Kind==1?PrepareTypeMatcher(concrete.Value.Value1,ctxt):PrepareTypeMatcher(concrete.Value.Value2,ctxt)));
		}
		public virtual IMatcher PrepareImplicitConcatenationMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdImplicitConcatenation)xP;
			// Values is handed whole to the sequence helper, so the order and count of its
			// elements are left to that helper.
			return Factory.CreateTdImplicitConcatenationMatcher(PrepareCompoundSequenceTypeMatcher(concrete.Values,ctxt));
		}
		public virtual IMatcher PrepareIncludeKeywordMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdIncludeKeyword)xP;
			return Factory.CreateTdIncludeKeywordMatcher();
		}
		public virtual IMatcher PrepareIndentMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdIndent)xP;
			// No is an atom option with flag false and SizeAssign a type option with flag true,
			// and each is null when absent.
			return Factory.CreateTdIndentMatcher(PrepareOptionTypeMatcher(false,concrete.No.HasValue?PrepareAtomValueMatcher(concrete.No.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.SizeAssign.HasValue?PrepareTypeMatcher(concrete.SizeAssign.Value,ctxt):null));
		}
		public virtual IMatcher PrepareColumnsPrimaryTimeIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdColumnsPrimaryTimeIndex)xP;
			return Factory.CreateTdColumnsPrimaryTimeIndexMatcher(PrepareTypeMatcher(concrete.ColumnsList,ctxt));
		}
		public virtual IMatcher PrepareDropIndexDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdDropIndexDefinition)xP;
			// This is a two-way choice over IndexDefintion, with Value1 selected only when Kind
			// equals 1.
			return Factory.CreateTdDropIndexDefinitionMatcher(PrepareChoiceTypeMatcher((int)concrete.IndexDefintion.Kind,concrete.IndexDefintion.Kind==1?PrepareTypeMatcher(concrete.IndexDefintion.Value1,ctxt):PrepareTypeMatcher(concrete.IndexDefintion.Value2,ctxt)));
		}
		public virtual IMatcher PrepareIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdIndex)xP;
			// The seven arguments follow the factory's parameter order, and only IndexColumns is
			// required. Unique, All and Comma are atom options with flag false, and IndexName,
			// Ordering and Loading are type options with flag true. Example: an index with only
			// its columns gives six option matchers built from null around one required columns
			// matcher.
			return Factory.CreateTdIndexMatcher(PrepareOptionTypeMatcher(false,concrete.Unique.HasValue?PrepareAtomValueMatcher(concrete.Unique.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.IndexName.HasValue?PrepareTypeMatcher(concrete.IndexName.Value,ctxt):null),PrepareOptionTypeMatcher(false,concrete.All.HasValue?PrepareAtomValueMatcher(concrete.All.Value,ctxt):null),PrepareTypeMatcher(concrete.IndexColumns,ctxt),PrepareOptionTypeMatcher(true,concrete.Ordering.HasValue?PrepareTypeMatcher(concrete.Ordering.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.Loading.HasValue?PrepareTypeMatcher(concrete.Loading.Value,ctxt):null),PrepareOptionTypeMatcher(false,concrete.Comma.HasValue?PrepareAtomValueMatcher(concrete.Comma.Value,ctxt):null));
		}
		public virtual IMatcher PrepareNoPrimaryIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdNoPrimaryIndex)xP;
			return Factory.CreateTdNoPrimaryIndexMatcher(PrepareOptionTypeMatcher(false,concrete.Comma.HasValue?PrepareAtomValueMatcher(concrete.Comma.Value,ctxt):null));
		}
		public virtual IMatcher PreparePrimaryAMPMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdPrimaryAMP)xP;
			// This has the same four-argument shape as PrimaryIndex below, except that the first
			// atom option is Index here instead of Unique.
			return Factory.CreateTdPrimaryAMPMatcher(PrepareOptionTypeMatcher(false,concrete.Index.HasValue?PrepareAtomValueMatcher(concrete.Index.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.IndexName.HasValue?PrepareTypeMatcher(concrete.IndexName.Value,ctxt):null),PrepareTypeMatcher(concrete.IndexColumns,ctxt),PrepareOptionTypeMatcher(false,concrete.Comma.HasValue?PrepareAtomValueMatcher(concrete.Comma.Value,ctxt):null));
		}
		public virtual IMatcher PreparePrimaryIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdPrimaryIndex)xP;
			// The required IndexColumns sits between two optional leading fields and a trailing
			// optional Comma.
			return Factory.CreateTdPrimaryIndexMatcher(PrepareOptionTypeMatcher(false,concrete.Unique.HasValue?PrepareAtomValueMatcher(concrete.Unique.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.IndexName.HasValue?PrepareTypeMatcher(concrete.IndexName.Value,ctxt):null),PrepareTypeMatcher(concrete.IndexColumns,ctxt),PrepareOptionTypeMatcher(false,concrete.Comma.HasValue?PrepareAtomValueMatcher(concrete.Comma.Value,ctxt):null));
		}
		public virtual IMatcher PreparePrimaryTimeIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdPrimaryTimeIndex)xP;
			// The optional Name comes first, and Options is passed to the sequence helper even
			// when it has no entries.
			return Factory.CreateTdPrimaryTimeIndexMatcher(PrepareOptionTypeMatcher(true,concrete.Name.HasValue?PrepareTypeMatcher(concrete.Name.Value,ctxt):null),PrepareCompoundSequenceTypeMatcher(concrete.Options,ctxt));
		}
		public virtual IMatcher PrepareTimeBucketPrimaryTimeIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdTimeBucketPrimaryTimeIndex)xP;
			// The time-bucket, time-code and zero-date variants each forward one required child
			// (Precision, TimePrecision or DateLiteral).
			return Factory.CreateTdTimeBucketPrimaryTimeIndexMatcher(PrepareTypeMatcher(concrete.Precision,ctxt));
		}
		public virtual IMatcher PrepareTimeCodePrimaryTimeIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdTimeCodePrimaryTimeIndex)xP;
			return Factory.CreateTdTimeCodePrimaryTimeIndexMatcher(PrepareTypeMatcher(concrete.TimePrecision,ctxt));
		}
		public virtual IMatcher PrepareTimeSeriesPrimaryTimeIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdTimeSeriesPrimaryTimeIndex)xP;
			// Keyword is a required atom, so it goes straight to PrepareAtomValueMatcher with no
			// option wrapper. Lpar and Rpar are separate atom options, so nothing here requires
			// both to be present together.
			return Factory.CreateTdTimeSeriesPrimaryTimeIndexMatcher(PrepareAtomValueMatcher(concrete.Keyword,ctxt),PrepareOptionTypeMatcher(false,concrete.Lpar.HasValue?PrepareAtomValueMatcher(concrete.Lpar.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.SeqMaximum.HasValue?PrepareTypeMatcher(concrete.SeqMaximum.Value,ctxt):null),PrepareOptionTypeMatcher(false,concrete.Rpar.HasValue?PrepareAtomValueMatcher(concrete.Rpar.Value,ctxt):null));
		}
		public virtual IMatcher PrepareTimeZeroDatePrimaryTimeIndexMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdTimeZeroDatePrimaryTimeIndex)xP;
			return Factory.CreateTdTimeZeroDatePrimaryTimeIndexMatcher(PrepareTypeMatcher(concrete.DateLiteral,ctxt));
		}
		public virtual IMatcher PrepareInPredicateMatcher(ICompound xP, IPrepareContext ctxt) {
			var concrete = (TdInPredicate)xP;
			// Five arguments: the required RowValuePredicand, an optional Is atom, an optional Not
			// node, an optional QuantifierAlias atom and the required InPredicateValue. Example: a
			// plain IN with none of the options gives three option matchers built from null
			// between the two required matchers.
			return Factory.CreateTdInPredicateMatcher(PrepareTypeMatcher(concrete.RowValuePredicand,ctxt),PrepareOptionTypeMatcher(false,concrete.Is.HasValue?PrepareAtomValueMatcher(concrete.Is.Value,ctxt):null),PrepareOptionTypeMatcher(true,concrete.Not.HasValue?PrepareTypeMatcher(concrete.Not.Value,ctxt):null),PrepareOptionTypeMatcher(false,concrete.QuantifierAlias.HasValue?PrepareAtomValueMatcher(concrete.QuantifierAlias.Value,ctxt):null),PrepareTypeMatcher(concrete.InPredicateValue,ctxt));
		}
    }
}
