/*
 * Builds matcher objects for the Td-prefixed node kinds of the syntax tree. Each factory method
 * takes matchers that a caller has already built for the node's properties and passes them, in the
 * same order, to the constructor of the matching nested type in MatcherProcessor. It then returns
 * the result as IMatcher, so callers build a matcher tree bottom-up, with one call's result often
 * becoming an argument to another. The class declares no fields and keeps no state, so the methods
 * may be called in any order, and each call allocates a fresh matcher. Every method is virtual, so
 * a derived factory can replace the matcher for one node kind and inherit the rest.
 */
using Zenletia.Common.Tools.Matching;
using System.Runtime;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast.AMG
{
	using Zenletia.Common.Tools.Matching;

	public partial class ASTMatcherFactory
	{
		/// <summary>
		/// The values matcher is handed on without any check, so a null argument reaches the
		/// MatcherProcessor constructor as it is.
		/// </summary>
		public virtual IMatcher CreateTdRangeExpressionMatcher(IMatcher RangeExpressionValuesPropMatcher)
		{
			return new MatcherProcessor.TdRangeExpressionMatcher(RangeExpressionValuesPropMatcher);
		}

		/// <summary>
		/// The expression part must be an ISeqMatcher over TdRangeExpressionStartEach elements, so
		/// a sequence matcher over any other element type fails to compile here. The unknown-value
		/// part is typed OptionMatcher rather than a plain IMatcher.
		/// </summary>
		public virtual IMatcher CreateTdRangeExpressionBetweenMatcher(ISeqMatcher<TdRangeExpressionStartEach> ExpressionSequencePropMatcher, OptionMatcher UnknownValuePropMatcher)
		{
			return new MatcherProcessor.TdRangeExpressionBetweenMatcher(ExpressionSequencePropMatcher, UnknownValuePropMatcher);
		}

		public virtual IMatcher CreateTdRangeExpressionNoRangeMatcher(IMatcher NoRangePropMatcher)
		{
			return new MatcherProcessor.TdRangeExpressionNoRangeMatcher(NoRangePropMatcher);
		}

		/// <summary>
		/// Pairs a plain IMatcher for the expression with an OptionMatcher for the each part, in
		/// that order.
		/// </summary>
		public virtual IMatcher CreateTdRangeExpressionStartEachMatcher(IMatcher ExpressionPropMatcher, OptionMatcher EachPropMatcher)
		{
			return new MatcherProcessor.TdRangeExpressionStartEachMatcher(ExpressionPropMatcher, EachPropMatcher);
		}

		/// <summary>
		/// Takes no child matchers, so the result depends only on its type, and every call
		/// allocates a new instance.
		/// </summary>
		public virtual IMatcher CreateTdRangeExpressionUnknownMatcher()
		{
			return new MatcherProcessor.TdRangeExpressionUnknownMatcher();
		}

		public virtual IMatcher CreateTdRangeExpressionWhereMatcher(IMatcher WherePropMatcher)
		{
			return new MatcherProcessor.TdRangeExpressionWhereMatcher(WherePropMatcher);
		}

		/// <summary>
		/// The action property takes a ChoiceMatcher, one of only two ChoiceMatcher parameters in
		/// this class; the other is on the compress-constant factory.
		/// </summary>
		public virtual IMatcher CreateTdAddDropRangeExpressionWithMatcher(ChoiceMatcher ActionPropMatcher, OptionMatcher WithPropMatcher)
		{
			return new MatcherProcessor.TdAddDropRangeExpressionWithMatcher(ActionPropMatcher, WithPropMatcher);
		}

		public virtual IMatcher CreateTdAddRangeExpressionMatcher(IMatcher RangeExpressionPropMatcher)
		{
			return new MatcherProcessor.TdAddRangeExpressionMatcher(RangeExpressionPropMatcher);
		}

		/// <summary>
		/// Three of the four arguments are OptionMatcher, so swapping the Lpar, Rpar or FirstWith
		/// matchers still compiles. The order Lpar, partitioning levels, Rpar, FirstWith must stay
		/// aligned with the constructor's order.
		/// </summary>
		public virtual IMatcher CreateTdAlterPartitioningPartitionMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdPartitioningLevel> PartitioningLevelPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher FirstWithPropMatcher)
		{
			return new MatcherProcessor.TdAlterPartitioningPartitionMatcher(LparPropMatcher, PartitioningLevelPropMatcher, RparPropMatcher, FirstWithPropMatcher);
		}

		/// <summary>
		/// The range expression is a plain IMatcher, while the add-range part is an OptionMatcher.
		/// </summary>
		public virtual IMatcher CreateTdDropRangeExpressionMatcher(IMatcher RangeExpressionPropMatcher, OptionMatcher AddRangeExpressionPropMatcher)
		{
			return new MatcherProcessor.TdDropRangeExpressionMatcher(RangeExpressionPropMatcher, AddRangeExpressionPropMatcher);
		}

		/// <summary>
		/// Parameterless; a new matcher with no children on each call.
		/// </summary>
		public virtual IMatcher CreateTdNotPartitionedMatcher()
		{
			return new MatcherProcessor.TdNotPartitionedMatcher();
		}

		public virtual IMatcher CreateTdAlterTableAddNormalizeMatcher(IMatcher NormalizePropMatcher)
		{
			return new MatcherProcessor.TdAlterTableAddNormalizeMatcher(NormalizePropMatcher);
		}

		/// <summary>
		/// Five arguments. A sequence matcher over SqlTableElement sits between the Lpar and Rpar
		/// option matchers, with the keyword option first and the node-value option last. All four
		/// options share one type, so only their position tells them apart.
		/// </summary>
		public virtual IMatcher CreateTdAlterOptionsAddColumnNameMatcher(OptionMatcher KeywordPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlTableElement> ColumnValuePropMatcher, OptionMatcher RparPropMatcher, OptionMatcher NodeValuePropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsAddColumnNameMatcher(KeywordPropMatcher, LparPropMatcher, ColumnValuePropMatcher, RparPropMatcher, NodeValuePropMatcher);
		}

		public virtual IMatcher CreateTdAlterOptionsAddColumnNameConstraintMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsAddColumnNameConstraintMatcher(ColumnNamesPropMatcher);
		}

		public virtual IMatcher CreateTdAlterOptionsDropCheckMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher NamePropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsDropCheckMatcher(ConstraintPropMatcher, NamePropMatcher);
		}

		public virtual IMatcher CreateTdAlterOptionsDropConstraintNameMatcher(IMatcher NamePropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsDropConstraintNameMatcher(NamePropMatcher);
		}

		/// <summary>
		/// Constraint and name share the OptionMatcher type and come before the plain IMatcher for
		/// the foreign node; the compiler cannot catch a swap of the first two.
		/// </summary>
		public virtual IMatcher CreateTdAlterOptionsDropForeignMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher NamePropMatcher, IMatcher ForeignNodePropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsDropForeignMatcher(ConstraintPropMatcher, NamePropMatcher, ForeignNodePropMatcher);
		}

		/// <summary>
		/// The name comes first as a plain IMatcher, followed by the identity part as an
		/// OptionMatcher.
		/// </summary>
		public virtual IMatcher CreateTdAlterOptionsDropIdentityMatcher(IMatcher NamePropMatcher, OptionMatcher IdentityPropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsDropIdentityMatcher(NamePropMatcher, IdentityPropMatcher);
		}

		public virtual IMatcher CreateTdAlterOptionsDropInconsistentMatcher()
		{
			return new MatcherProcessor.TdAlterOptionsDropInconsistentMatcher();
		}

		public virtual IMatcher CreateTdAlterOptionsDropPeriodForMatcher(IMatcher PeriodSpecificationPropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsDropPeriodForMatcher(PeriodSpecificationPropMatcher);
		}

		/// <summary>
		/// The sequence matcher's element type is SqlName, the same as in the
		/// add-column-name-constraint factory.
		/// </summary>
		public virtual IMatcher CreateTdAlterOptionsDropSequenceNameConstraintMatcher(ISeqMatcher<SqlName> SequenceNamePropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsDropSequenceNameConstraintMatcher(SequenceNamePropMatcher);
		}

		/// <summary>
		/// Same leading pair as the drop-foreign factory, constraint then name, followed by the
		/// check node as a plain IMatcher.
		/// </summary>
		public virtual IMatcher CreateTdAlterOptionsModifyMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher NamePropMatcher, IMatcher CheckNodePropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsModifyMatcher(ConstraintPropMatcher, NamePropMatcher, CheckNodePropMatcher);
		}

		/// <summary>
		/// All three arguments are plain IMatcher, so passing the old and new names in swapped
		/// order compiles without error. The order must be old name, the as/to matcher, then new
		/// name.
		/// </summary>
		public virtual IMatcher CreateTdAlterOptionsRenameMatcher(IMatcher OldNamePropMatcher, IMatcher RenameAsToPropMatcher, IMatcher NewNamePropMatcher)
		{
			return new MatcherProcessor.TdAlterOptionsRenameMatcher(OldNamePropMatcher, RenameAsToPropMatcher, NewNamePropMatcher);
		}

		public virtual IMatcher CreateTdAlterTableDropNormalizeMatcher()
		{
			return new MatcherProcessor.TdAlterTableDropNormalizeMatcher();
		}

		/// <summary>
		/// Six arguments in the order sign, quote string, Comma, time-date part, Comma2,
		/// with-time-zone. Comma and Comma2 are separate positions of the same type, and only the
		/// quote string is a plain IMatcher.
		/// </summary>
		public virtual IMatcher CreateTdAlterTableFromTimeZoneMatcher(OptionMatcher SignPropMatcher, IMatcher QuoteStringPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher TimeDateWZPropMatcher, OptionMatcher Comma2PropMatcher, OptionMatcher WithTimeZonePropMatcher)
		{
			return new MatcherProcessor.TdAlterTableFromTimeZoneMatcher(SignPropMatcher, QuoteStringPropMatcher, CommaPropMatcher, TimeDateWZPropMatcher, Comma2PropMatcher, WithTimeZonePropMatcher);
		}

		/// <summary>
		/// Eleven arguments, ten of them OptionMatcher. The first eight options run No, Not,
		/// Unique, Primary, AMP, Index, IndexOrNotNamed and Lpar, followed by the identifier
		/// sequence and then Rpar and AlterPartitioning. Because only SequenceIdents has its own
		/// type, any misordered option compiles silently.
		/// </summary>
		public virtual IMatcher CreateTdAlterTableModifyMatcher(OptionMatcher NoPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher UniquePropMatcher, OptionMatcher PrimaryPropMatcher, OptionMatcher AMPPropMatcher, OptionMatcher IndexPropMatcher, OptionMatcher IndexOrNotNamedPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlName> SequenceIdentsPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher AlterPartitioningPropMatcher)
		{
			return new MatcherProcessor.TdAlterTableModifyMatcher(NoPropMatcher, NotPropMatcher, UniquePropMatcher, PrimaryPropMatcher, AMPPropMatcher, IndexPropMatcher, IndexOrNotNamedPropMatcher, LparPropMatcher, SequenceIdentsPropMatcher, RparPropMatcher, AlterPartitioningPropMatcher);
		}

		/// <summary>
		/// All five arguments are OptionMatcher, so this factory has no plain IMatcher part, and
		/// argument order alone keeps them apart.
		/// </summary>
		public virtual IMatcher CreateTdAlterTableReleaseRowsMatcher(OptionMatcher DeletedPropMatcher, OptionMatcher AndPropMatcher, OptionMatcher ResetPropMatcher, OptionMatcher LoadPropMatcher, OptionMatcher IdentityPropMatcher)
		{
			return new MatcherProcessor.TdAlterTableReleaseRowsMatcher(DeletedPropMatcher, AndPropMatcher, ResetPropMatcher, LoadPropMatcher, IdentityPropMatcher);
		}

		/// <summary>
		/// The only argument is a sequence matcher whose elements are TdAlterTableAlterOptions
		/// nodes.
		/// </summary>
		public virtual IMatcher CreateTdAlterTableSequenceAlterOptionsMatcher(ISeqMatcher<TdAlterTableAlterOptions> AlterOptionsPropMatcher)
		{
			return new MatcherProcessor.TdAlterTableSequenceAlterOptionsMatcher(AlterOptionsPropMatcher);
		}

		public virtual IMatcher CreateTdAlterTableSetResetDownMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.TdAlterTableSetResetDownMatcher(KeywordPropMatcher);
		}

		/// <summary>
		/// The table options are a plain IMatcher, while the alter options follow as an
		/// OptionMatcher.
		/// </summary>
		public virtual IMatcher CreateTdAlterTableTableAlterOptionsMatcher(IMatcher TableOptionsPropMatcher, OptionMatcher AlterOptionsPropMatcher)
		{
			return new MatcherProcessor.TdAlterTableTableAlterOptionsMatcher(TableOptionsPropMatcher, AlterOptionsPropMatcher);
		}

		/// <summary>
		/// Name and argument list are both plain IMatcher and must keep this order, since swapping
		/// them compiles.
		/// </summary>
		public virtual IMatcher CreateTdAmbiguousCastOrFunctionMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher)
		{
			return new MatcherProcessor.TdAmbiguousCastOrFunctionMatcher(NamePropMatcher, ArgumentListPropMatcher);
		}

		public virtual IMatcher CreateTdAtTimeZoneMatcher(IMatcher AtTimeZoneValuePropMatcher)
		{
			return new MatcherProcessor.TdAtTimeZoneMatcher(AtTimeZoneValuePropMatcher);
		}

		/// <summary>
		/// The expression matcher comes first and the cast-argument matcher second, both as plain
		/// IMatcher.
		/// </summary>
		public virtual IMatcher CreateTdCastMatcher(IMatcher ExprPropMatcher, IMatcher CastArgumentPropMatcher)
		{
			return new MatcherProcessor.TdCastMatcher(ExprPropMatcher, CastArgumentPropMatcher);
		}

		public virtual IMatcher CreateTdCastArgumentMatcher(IMatcher CastNodePropMatcher)
		{
			return new MatcherProcessor.TdCastArgumentMatcher(CastNodePropMatcher);
		}

		/// <summary>
		/// This form starts with a TdDataTypeAttribute sequence and ends with the optional by-type
		/// part. The by-type form below reverses this, starting with the data type and ending with
		/// the attribute sequence, so the two signatures must not be mixed up when wiring.
		/// </summary>
		public virtual IMatcher CreateTdCastArgumentByDataAttributeMatcher(ISeqMatcher<TdDataTypeAttribute> DataAttributesPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher CastArgumentByTypePropMatcher)
		{
			return new MatcherProcessor.TdCastArgumentByDataAttributeMatcher(DataAttributesPropMatcher, CommaPropMatcher, CastArgumentByTypePropMatcher);
		}

		/// <summary>
		/// The comma option sits between the data type and the attribute sequence, matching the
		/// constructor's middle parameter.
		/// </summary>
		public virtual IMatcher CreateTdCastArgumentByTypeMatcher(IMatcher DataTypePropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<TdDataTypeAttribute> DataAttributesPropMatcher)
		{
			return new MatcherProcessor.TdCastArgumentByTypeMatcher(DataTypePropMatcher, CommaPropMatcher, DataAttributesPropMatcher);
		}

		/// <summary>
		/// Same single-argument shape as the format-target factory that follows; only the
		/// constructed matcher type differs.
		/// </summary>
		public virtual IMatcher CreateTdDataAttributeCastTargetMatcher(IMatcher DataAttributePropMatcher)
		{
			return new MatcherProcessor.TdDataAttributeCastTargetMatcher(DataAttributePropMatcher);
		}

		public virtual IMatcher CreateTdDataAttributeFormatTargetMatcher(IMatcher DataAttributePropMatcher)
		{
			return new MatcherProcessor.TdDataAttributeFormatTargetMatcher(DataAttributePropMatcher);
		}

		/// <summary>
		/// The date-time part is a plain IMatcher, followed by two OptionMatcher arguments in the
		/// order time zone, then data attribute.
		/// </summary>
		public virtual IMatcher CreateTdDateCastTargetMatcher(IMatcher DateTimePropMatcher, OptionMatcher TimezonePropMatcher, OptionMatcher DataAttributePropMatcher)
		{
			return new MatcherProcessor.TdDateCastTargetMatcher(DateTimePropMatcher, TimezonePropMatcher, DataAttributePropMatcher);
		}

		public virtual IMatcher CreateTdExpressionCastTargetMatcher(IMatcher ExpressionPropMatcher)
		{
			return new MatcherProcessor.TdExpressionCastTargetMatcher(ExpressionPropMatcher);
		}

		public virtual IMatcher CreateTdFormatArgumentMatcher(IMatcher FormatAttributePropMatcher)
		{
			return new MatcherProcessor.TdFormatArgumentMatcher(FormatAttributePropMatcher);
		}

		/// <summary>
		/// Parameterless; each call returns a new matcher with no child matchers.
		/// </summary>
		public virtual IMatcher CreateTdLocalValueMatcher()
		{
			return new MatcherProcessor.TdLocalValueMatcher();
		}

		/// <summary>
		/// Time and zone are both OptionMatcher and keep that order.
		/// </summary>
		public virtual IMatcher CreateTdSourceValueMatcher(OptionMatcher TimePropMatcher, OptionMatcher ZonePropMatcher)
		{
			return new MatcherProcessor.TdSourceValueMatcher(TimePropMatcher, ZonePropMatcher);
		}

		/// <summary>
		/// Same time and zone pair as the source-value factory, with a plain IMatcher for the
		/// expression added last.
		/// </summary>
		public virtual IMatcher CreateTdTimeZoneValueMatcher(OptionMatcher TimePropMatcher, OptionMatcher ZonePropMatcher, IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.TdTimeZoneValueMatcher(TimePropMatcher, ZonePropMatcher, ExprPropMatcher);
		}

		public virtual IMatcher CreateTdWithTimeZoneAttributeMatcher(IMatcher WithTimeZonePropMatcher)
		{
			return new MatcherProcessor.TdWithTimeZoneAttributeMatcher(WithTimeZonePropMatcher);
		}

		/// <summary>
		/// The name definition and Not parts are options, followed by Expr1 and Expr2. Both
		/// expressions are plain IMatcher, so passing them swapped compiles.
		/// </summary>
		public virtual IMatcher CreateTdBetweenColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher NotPropMatcher, IMatcher Expr1PropMatcher, IMatcher Expr2PropMatcher)
		{
			return new MatcherProcessor.TdBetweenColumnConstraintMatcher(NameDefinitionPropMatcher, NotPropMatcher, Expr1PropMatcher, Expr2PropMatcher);
		}

		public virtual IMatcher CreateTdCaseSpecificColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher CaseSpecificPhrasePropMatcher)
		{
			return new MatcherProcessor.TdCaseSpecificColumnConstraintMatcher(NameDefinitionPropMatcher, CaseSpecificPhrasePropMatcher);
		}

		public virtual IMatcher CreateTdCompressColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher CompressPhrasePropMatcher)
		{
			return new MatcherProcessor.TdCompressColumnConstraintMatcher(NameDefinitionPropMatcher, CompressPhrasePropMatcher);
		}

		/// <summary>
		/// The compress-using matcher comes before the decompress-using matcher here, while the
		/// decompress-using factory below takes them in reverse order. Each call must follow its
		/// own method's order.
		/// </summary>
		public virtual IMatcher CreateTdCompressUsingColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher CompressUsingPropMatcher, IMatcher DecompressUsingPropMatcher)
		{
			return new MatcherProcessor.TdCompressUsingColumnConstraintMatcher(NameDefinitionPropMatcher, CompressUsingPropMatcher, DecompressUsingPropMatcher);
		}

		/// <summary>
		/// The decompress-using matcher is the second argument and the compress-using matcher the
		/// third, the reverse of the compress-using factory above.
		/// </summary>
		public virtual IMatcher CreateTdDecompressUsingColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher DecompressUsingPropMatcher, IMatcher CompressUsingPropMatcher)
		{
			return new MatcherProcessor.TdDecompressUsingColumnConstraintMatcher(NameDefinitionPropMatcher, DecompressUsingPropMatcher, CompressUsingPropMatcher);
		}

		public virtual IMatcher CreateTdNotCaseSpecificColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher NotCaseSpecificPhrasePropMatcher)
		{
			return new MatcherProcessor.TdNotCaseSpecificColumnConstraintMatcher(NameDefinitionPropMatcher, NotCaseSpecificPhrasePropMatcher);
		}

		public virtual IMatcher CreateTdTemporalColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher TemporalConstraintPropMatcher)
		{
			return new MatcherProcessor.TdTemporalColumnConstraintMatcher(NameDefinitionPropMatcher, TemporalConstraintPropMatcher);
		}

		/// <summary>
		/// PosColumnOptions and ColumnOptions are both ISeqMatcher over ISqlColumnDefinitionOption,
		/// placed before and after the optional column type. A swap between them compiles without
		/// error.
		/// </summary>
		public virtual IMatcher CreateTdColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> PosColumnOptionsPropMatcher, OptionMatcher ColumnTypePropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher)
		{
			return new MatcherProcessor.TdColumnDefinitionMatcher(ColumnNamePropMatcher, PosColumnOptionsPropMatcher, ColumnTypePropMatcher, ColumnOptionsPropMatcher);
		}

		public virtual IMatcher CreateTdCommentOnObjectNameOnlyMatcher(IMatcher ObjectNamePropMatcher)
		{
			return new MatcherProcessor.TdCommentOnObjectNameOnlyMatcher(ObjectNamePropMatcher);
		}

		/// <summary>
		/// Keyword and object name are both plain IMatcher, in that order.
		/// </summary>
		public virtual IMatcher CreateTdObjectNameMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
		{
			return new MatcherProcessor.TdObjectNameMatcher(KeywordPropMatcher, ObjectNamePropMatcher);
		}

		/// <summary>
		/// The constant is matched through a ChoiceMatcher, the second of the two ChoiceMatcher
		/// parameters in this class.
		/// </summary>
		public virtual IMatcher CreateTdCompressConstantMatcher(ChoiceMatcher ConstantPropMatcher)
		{
			return new MatcherProcessor.TdCompressConstantMatcher(ConstantPropMatcher);
		}

		/// <summary>
		/// The sequence matcher's elements are TdCompressConstant nodes.
		/// </summary>
		public virtual IMatcher CreateTdCompressConstantSequenceMatcher(ISeqMatcher<TdCompressConstant> ValuesPropMatcher)
		{
			return new MatcherProcessor.TdCompressConstantSequenceMatcher(ValuesPropMatcher);
		}

		public virtual IMatcher CreateTdCompressPhraseMatcher(OptionMatcher BodyPropMatcher)
		{
			return new MatcherProcessor.TdCompressPhraseMatcher(BodyPropMatcher);
		}

		public virtual IMatcher CreateTdCompressUsingMatcher(IMatcher CompressUdfPropMatcher)
		{
			return new MatcherProcessor.TdCompressUsingMatcher(CompressUdfPropMatcher);
		}

		public virtual IMatcher CreateTdDecompressUsingMatcher(IMatcher DecompressUdfPropMatcher)
		{
			return new MatcherProcessor.TdDecompressUsingMatcher(DecompressUdfPropMatcher);
		}

		public virtual IMatcher CreateTdConditionHandlerMatcher(IMatcher ConditionNamePropMatcher)
		{
			return new MatcherProcessor.TdConditionHandlerMatcher(ConditionNamePropMatcher);
		}

		/// <summary>
		/// The statement sequence over ISqlStatement sits between the Begin and End_ option
		/// matchers, which share a type and must not be swapped.
		/// </summary>
		public virtual IMatcher CreateTdHandlerMultipleStatementsMatcher(OptionMatcher BeginPropMatcher, ISeqMatcher<ISqlStatement> HandlerStatementsPropMatcher, OptionMatcher End_PropMatcher)
		{
			return new MatcherProcessor.TdHandlerMultipleStatementsMatcher(BeginPropMatcher, HandlerStatementsPropMatcher, End_PropMatcher);
		}

		public virtual IMatcher CreateTdHandlerSingleStatementMatcher(IMatcher HandlerStatementPropMatcher)
		{
			return new MatcherProcessor.TdHandlerSingleStatementMatcher(HandlerStatementPropMatcher);
		}

		public virtual IMatcher CreateTdCollationInvokerMatcher(IMatcher OnePropMatcher)
		{
			return new MatcherProcessor.TdCollationInvokerMatcher(OnePropMatcher);
		}

		public virtual IMatcher CreateTdExternalDataAccessMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.TdExternalDataAccessMatcher(KeywordPropMatcher);
		}

		public virtual IMatcher CreateTdExternalNameMatcher(IMatcher PathPropMatcher)
		{
			return new MatcherProcessor.TdExternalNameMatcher(PathPropMatcher);
		}

		public virtual IMatcher CreateTdParameterStyleKeywordsMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.TdParameterStyleKeywordsMatcher(KeywordPropMatcher);
		}

		public virtual IMatcher CreateTdReferencesClauseMatcher(IMatcher ReferenceNamePropMatcher)
		{
			return new MatcherProcessor.TdReferencesClauseMatcher(ReferenceNamePropMatcher);
		}

		/// <summary>
		/// The options are a sequence matcher over SqlStartOption elements.
		/// </summary>
		public virtual IMatcher CreateTdReplaceFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher)
		{
			return new MatcherProcessor.TdReplaceFunctionStartMatcher(OptionsPropMatcher);
		}

		public virtual IMatcher CreateTdReturnExprMatcher(IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.TdReturnExprMatcher(ExprPropMatcher);
		}

		public virtual IMatcher CreateTdSpecificLanguageMatcher(IMatcher LanguaguePropMatcher)
		{
			return new MatcherProcessor.TdSpecificLanguageMatcher(LanguaguePropMatcher);
		}

		public virtual IMatcher CreateTdVaryingClauseMatcher(IMatcher VaryingOptionPropMatcher)
		{
			return new MatcherProcessor.TdVaryingClauseMatcher(VaryingOptionPropMatcher);
		}

		public virtual IMatcher CreateTdVaryingColumnsOptionMatcher(IMatcher NumericParameterPropMatcher)
		{
			return new MatcherProcessor.TdVaryingColumnsOptionMatcher(NumericParameterPropMatcher);
		}

		/// <summary>
		/// Same single plain-IMatcher shape as the varying-columns factory above, but it builds the
		/// using-function matcher.
		/// </summary>
		public virtual IMatcher CreateTdVaryingUsingFunctionOptionMatcher(IMatcher FunctionNamePropMatcher)
		{
			return new MatcherProcessor.TdVaryingUsingFunctionOptionMatcher(FunctionNamePropMatcher);
		}

		/// <summary>
		/// Takes one OptionMatcher for the multiset part and returns a new matcher on each call.
		/// </summary>
		public virtual IMatcher CreateTdCreateForeignTableStartMatcher(OptionMatcher MultisetPropMatcher)
		{
			return new MatcherProcessor.TdCreateForeignTableStartMatcher(MultisetPropMatcher);
		}

	}
}
