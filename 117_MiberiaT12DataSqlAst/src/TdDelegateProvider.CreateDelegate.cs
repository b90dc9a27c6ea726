/*
 * Turns a language extent and an AST type number into a new visitor delegate object owned by this
 * provider. Only extent 1 is resolved here. A single switch on the AST type picks one nested
 * delegate class and builds it with the provider itself and the incoming VisitorRequest. Any other
 * extent, and any extent-1 type with no matching label, goes unchanged to the SqlDelegateProvider
 * base implementation, so this override adds or replaces mappings without losing any the base can
 * answer. Each call constructs a fresh instance and nothing is cached or shared between calls
 * here.
 */
#pragma warning disable format, restore

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Gets its result in two steps: it first decides whether the pair is one this provider
		/// owns, then maps the number to a class. Every delegate built here receives this provider
		/// as its first constructor argument, so it can reach provider members typed with the same
		/// TContext, and receives the request unchanged. Worked cases: (1, 32) returns a
		/// CastDelegate; (1, 871) matches no label and (2, 32) fails the extent test, and both
		/// return whatever base.CreateDelegate gives for the same three arguments.
		/// </summary>
		protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
		{
			// The switch below is keyed by astType alone, so this guard keeps it from answering
			// for numbers that arrive with another extent. Without it, (0, 32) would also yield a
			// CastDelegate instead of reaching the base, and the base could never be asked about
			// any number that also appears as a label here. Extents 0, 2 and negative values all
			// skip the switch entirely.
			if (languageExtent == 1)
			{
				// Each label is an exact integer match and each arm returns immediately, so there
				// is no fall-through and the textual order of labels has no effect on which
				// delegate comes back. The compiler rejects a repeated label, which keeps the
				// mapping one number to one class. Adding a node kind means picking a number not
				// yet used in this switch and supplying a nested class with a (provider, request)
				// constructor; deleting a label sends that number to the base instead of raising
				// an error.
				switch (astType)
				{
				// Numbers 0 through 5 select the range-expression family: the plain form and its
				// Between, NoRange, StartEach, Unknown and Where variants. They are six separate
				// classes, so a node tagged 1 gets only the Between class, never the plain one,
				// even though the names share a prefix; behaviour common to all six must be
				// changed in each class.
				case 0:
					return new TdDelegateProvider<TContext>.RangeExpressionDelegate(this, request);
				case 1:
					return new TdDelegateProvider<TContext>.RangeExpressionBetweenDelegate(this, request);
				case 2:
					return new TdDelegateProvider<TContext>.RangeExpressionNoRangeDelegate(this, request);
				case 3:
					return new TdDelegateProvider<TContext>.RangeExpressionStartEachDelegate(this, request);
				case 4:
					return new TdDelegateProvider<TContext>.RangeExpressionUnknownDelegate(this, request);
				case 5:
					return new TdDelegateProvider<TContext>.RangeExpressionWhereDelegate(this, request);
				// 6 through 10 cover range-partition changes: 6 is the combined add/drop-with form
				// while 7 and 9 are the add-only and drop-only forms, 8 alters partitioning and 10
				// marks a table as not partitioned. Because 7 and 9 are separate classes from 6,
				// an edit to one of them does not carry over to the combined form.
				case 6:
					return new TdDelegateProvider<TContext>.AddDropRangeExpressionWithDelegate(this, request);
				case 7:
					return new TdDelegateProvider<TContext>.AddRangeExpressionDelegate(this, request);
				case 8:
					return new TdDelegateProvider<TContext>.AlterPartitioningPartitionDelegate(this, request);
				case 9:
					return new TdDelegateProvider<TContext>.DropRangeExpressionDelegate(this, request);
				case 10:
					return new TdDelegateProvider<TContext>.NotPartitionedDelegate(this, request);
				// 11 pairs with 23 for normalize, add and drop respectively, but the numbers are
				// not adjacent because 12 through 22 sit between them. Someone searching for the
				// normalize pair must look in both places; the gap has no effect on dispatch.
				case 11:
					return new TdDelegateProvider<TContext>.AlterTableAddNormalizeDelegate(this, request);
				// 12 through 22 all construct AlterOptions delegates: add column by name with and
				// without a constraint (12, 13), seven drop variants from 14 to 20 (check,
				// constraint name, foreign, identity, inconsistent, period for, sequence name
				// constraint), then modify at 21 and rename at 22. Each drop variant is its own
				// class, so the switch, not the delegate, separates them.
				case 12:
					return new TdDelegateProvider<TContext>.AlterOptionsAddColumnNameDelegate(this, request);
				case 13:
					return new TdDelegateProvider<TContext>.AlterOptionsAddColumnNameConstraintDelegate(this, request);
				case 14:
					return new TdDelegateProvider<TContext>.AlterOptionsDropCheckDelegate(this, request);
				case 15:
					return new TdDelegateProvider<TContext>.AlterOptionsDropConstraintNameDelegate(this, request);
				case 16:
					return new TdDelegateProvider<TContext>.AlterOptionsDropForeignDelegate(this, request);
				case 17:
					return new TdDelegateProvider<TContext>.AlterOptionsDropIdentityDelegate(this, request);
				case 18:
					return new TdDelegateProvider<TContext>.AlterOptionsDropInconsistentDelegate(this, request);
				case 19:
					return new TdDelegateProvider<TContext>.AlterOptionsDropPeriodForDelegate(this, request);
				case 20:
					return new TdDelegateProvider<TContext>.AlterOptionsDropSequenceNameConstraintDelegate(this, request);
				case 21:
					return new TdDelegateProvider<TContext>.AlterOptionsModifyDelegate(this, request);
				case 22:
					return new TdDelegateProvider<TContext>.AlterOptionsRenameDelegate(this, request);
				case 23:
					return new TdDelegateProvider<TContext>.AlterTableDropNormalizeDelegate(this, request);
				// 24 through 29 close the first run of ALTER TABLE delegates. Note that 25 builds
				// AlterTableModifyDelegate while 21 builds AlterOptionsModifyDelegate; the names
				// differ only in the prefix, and a node carries one number or the other, never
				// both.
				case 24:
					return new TdDelegateProvider<TContext>.AlterTableFromTimeZoneDelegate(this, request);
				case 25:
					return new TdDelegateProvider<TContext>.AlterTableModifyDelegate(this, request);
				case 26:
					return new TdDelegateProvider<TContext>.AlterTableReleaseRowsDelegate(this, request);
				case 27:
					return new TdDelegateProvider<TContext>.AlterTableSequenceAlterOptionsDelegate(this, request);
				case 28:
					return new TdDelegateProvider<TContext>.AlterTableSetResetDownDelegate(this, request);
				// After 29 the labels jump to the 820 block and only resume at 30 further down. A
				// reader looking for the number that follows 29 must skip the whole 820–860 run;
				// the switch itself does not care about this layout.
				case 29:
					return new TdDelegateProvider<TContext>.AlterTableTableAlterOptionsDelegate(this, request);
				// Labels 820 through 860 form one contiguous run of keyword, operator and
				// enum-style delegates placed between 29 and 30. Moving the run elsewhere in the
				// switch would change nothing at run time. The upper range continues with 861
				// through 870, which appear singly later in the text, so a new number in this
				// range must be checked against those scattered labels too or the build fails on a
				// duplicate.
				case 820:
					return new TdDelegateProvider<TContext>.AfterJournalValuesKeywordDelegate(this, request);
				// 821 builds BeginOrEndKeywordDelegate, which is a separate class from
				// BeginEndRequestDelegate at 415; the similar names do not share a number and
				// neither stands in for the other.
				case 821:
					return new TdDelegateProvider<TContext>.BeginOrEndKeywordDelegate(this, request);
				// 822 gives the BinaryJson keyword class, distinct from JsonTypeDelegate at 768
				// and from the JSON path delegates at 241 through 250; which one handles a node
				// depends only on its number.
				case 822:
					return new TdDelegateProvider<TContext>.BinaryJsonKeywordDelegate(this, request);
				// 823 is the value keyword for block compression, while 591, 592 and 593 are the
				// algorithm, level and option delegates for the same area; four numbers, four
				// classes.
				case 823:
					return new TdDelegateProvider<TContext>.BlockCompressionValueKeywordDelegate(this, request);
				// 824 and 826 are calendar and collation value keyword classes, separate from
				// SetSessionCalendarDelegate at 365, SetSessionCollationDelegate at 366 and
				// CollationDelegate at 778.
				case 824:
					return new TdDelegateProvider<TContext>.CalendarValueKeywordDelegate(this, request);
				// 825 is CharacterSetKeywordDelegate. Several similar names exist under other
				// numbers: 106 for the data type attribute, 336, 337 and 338 for three phrase
				// spellings, 343 for a procedure parameter, 765, 788, and 677 with 868 for the
				// server character set. A change to character set handling has to pick the right
				// one by number.
				case 825:
					return new TdDelegateProvider<TContext>.CharacterSetKeywordDelegate(this, request);
				case 826:
					return new TdDelegateProvider<TContext>.CollationValueKeywordDelegate(this, request);
				// 827 is a keyword class for current or sequenced; the temporal option delegates
				// at 758 and 761 are different classes with their own numbers.
				case 827:
					return new TdDelegateProvider<TContext>.CurrentSequencedKeywordDelegate(this, request);
				// 828 is the dataset storage format keyword class, separate from
				// StorageFormatDelegate at 696 and DatasetTypeDelegate at 766.
				case 828:
					return new TdDelegateProvider<TContext>.DatasetStorageFormatKeywordDelegate(this, request);
				// 829 is DateformKeywordDelegate; DateformDelegate at 786 and
				// SetSessionDateformDelegate at 369 are distinct classes, so three numbers lead to
				// three unrelated instances.
				case 829:
					return new TdDelegateProvider<TContext>.DateformKeywordDelegate(this, request);
				// 830 and 831 are separate single and sequence forms of the document content
				// keyword; a node tagged 831 does not get the single-form class.
				case 830:
					return new TdDelegateProvider<TContext>.DocumentContentKeywordDelegate(this, request);
				case 831:
					return new TdDelegateProvider<TContext>.DocumentContentSequenceKeywordDelegate(this, request);
				// 832 is the dot/double-dot operator class, apart from the generic
				// OperatorDelegate at 844 and CircumflexOperatorDelegate at 421; each operator
				// class is reached only through its own number.
				case 832:
					return new TdDelegateProvider<TContext>.DotDoubleDotOperatorDelegate(this, request);
				// 833 and 834 are function actions and function values keyword classes, separate
				// from AlterFunctionActionDelegate at 349 and AlterFunctionValuesOptionDelegate at
				// 350.
				case 833:
					return new TdDelegateProvider<TContext>.FunctionActionsKeywordDelegate(this, request);
				case 834:
					return new TdDelegateProvider<TContext>.FunctionValuesKeywordDelegate(this, request);
				// 835 builds InExCludingKeywordDelegate, while ExcludeKeywordDelegate at 486 and
				// IncludeKeywordDelegate at 515 are separate classes with their own numbers.
				case 835:
					return new TdDelegateProvider<TContext>.InExCludingKeywordDelegate(this, request);
				// 836 is InsInsertKeywordDelegate, distinct from InsStartKeywordDelegate at 530.
				case 836:
					return new TdDelegateProvider<TContext>.InsInsertKeywordDelegate(this, request);
				case 837:
					return new TdDelegateProvider<TContext>.IOUnitsKeywordDelegate(this, request);
				// 838 builds the generic KeywordDelegate. The many specific keyword classes each
				// have their own label, so the switch never falls back to this one for them; only
				// a node tagged exactly 838 reaches it.
				case 838:
					return new TdDelegateProvider<TContext>.KeywordDelegate(this, request);
				case 839:
					return new TdDelegateProvider<TContext>.LanguageNameKeywordDelegate(this, request);
				// 840 is LoggingOptionKeywordDelegate while 283 is LoggingKeywordOptionDelegate;
				// the two names hold the same words in a different order, and each number leads to
				// its own class.
				case 840:
					return new TdDelegateProvider<TContext>.LoggingOptionKeywordDelegate(this, request);
				case 841:
					return new TdDelegateProvider<TContext>.NoReadsModifiesKeywordDelegate(this, request);
				case 842:
					return new TdDelegateProvider<TContext>.NotationValueKeywordDelegate(this, request);
				// 843 is ObjectNameKeywordDelegate, separate from ObjectNameDelegate at 54.
				case 843:
					return new TdDelegateProvider<TContext>.ObjectNameKeywordDelegate(this, request);
				// 844 is the generic OperatorDelegate; the comparison operators at 319 through 325
				// and the specific operator classes at 421 and 832 do not pass through it.
				case 844:
					return new TdDelegateProvider<TContext>.OperatorDelegate(this, request);
				// 845 is ParameterStyleKeywordDelegate, singular, and 66 is
				// ParameterStyleKeywordsDelegate, plural; two distinct classes whose names differ
				// by one letter.
				case 845:
					return new TdDelegateProvider<TContext>.ParameterStyleKeywordDelegate(this, request);
				// 846 is the privilege keyword class, separate from PrivilegeActionDelegate at
				// 121, PrivilegeOptionDelegate at 122 and the creator and owner classes at 652 and
				// 653.
				case 846:
					return new TdDelegateProvider<TContext>.PrivilegeKeywordDelegate(this, request);
				case 847:
					return new TdDelegateProvider<TContext>.SessionDebugTypeKeywordDelegate(this, request);
				// 848 is SetOrResetKeywordDelegate and 849 SetRoleValuesKeywordDelegate; neither
				// is the same class as AlterTableSetResetDownDelegate at 28 or the SetRole family
				// at 812 through 814.
				case 848:
					return new TdDelegateProvider<TContext>.SetOrResetKeywordDelegate(this, request);
				case 849:
					return new TdDelegateProvider<TContext>.SetRoleValuesKeywordDelegate(this, request);
				case 850:
					return new TdDelegateProvider<TContext>.ShowObjectKeywordDelegate(this, request);
				case 851:
					return new TdDelegateProvider<TContext>.SingleOrMultipleKeywordDelegate(this, request);
				// 852 and 853 are keyword classes for the substring function, separate from
				// CharacterSubstrFunctionExprDelegate at 142 and SubstrFunctionSeparatorDelegate
				// at 143; 852 and 143 differ only by the Keyword suffix.
				case 852:
					return new TdDelegateProvider<TContext>.SubstrFunctionSeparatorKeywordDelegate(this, request);
				case 853:
					return new TdDelegateProvider<TContext>.SubstrSubstringKeywordDelegate(this, request);
				// 854 is the temporary/volatile keyword class, apart from TemporaryDelegate at 706
				// and DatabaseTemporaryDelegate at 600.
				case 854:
					return new TdDelegateProvider<TContext>.TemporaryVolatileKeywordDelegate(this, request);
				// 855 is TimeZoneKeywordEnumDelegate. Time zones also appear under 31, 43, 44, 374
				// through 378, 713, 816, 817 and 818; each of those is a different class, so edits
				// to one time zone form do not reach the others.
				case 855:
					return new TdDelegateProvider<TContext>.TimeZoneKeywordEnumDelegate(this, request);
				// 856 is the keyword class naming transaction or valid time, distinct from
				// ValidTimeDelegate at 726 and TransactionTimeDelegate at 727.
				case 856:
					return new TdDelegateProvider<TContext>.TransactionTimeValidTimeKeywordDelegate(this, request);
				case 857:
					return new TdDelegateProvider<TContext>.TypeAliasKeywordDelegate(this, request);
				// 858 is UdtGrantKeywordDelegate, distinct from UdtGrantDelegate at 234 and the
				// three Udt grant classes at 235 through 237.
				case 858:
					return new TdDelegateProvider<TContext>.UdtGrantKeywordDelegate(this, request);
				// 859 is XmlCommonFunctionsKeywordsDelegate, separate from
				// XmlCommonFunctionsDelegate at 190; 860 is apart from XmlTypeDelegate at 776.
				case 859:
					return new TdDelegateProvider<TContext>.XmlCommonFunctionsKeywordsDelegate(this, request);
				case 860:
					return new TdDelegateProvider<TContext>.XmlOrXmlTypeKeywordDelegate(this, request);
				// Numbering resumes at 30 here and continues upward. 30 through 44 hold cast and
				// time-zone forms: 30 the ambiguous cast-or-function node, 32 the cast itself, 33
				// to 35 three cast argument shapes, 36 to 39 four cast or format targets, 40 the
				// format argument. TryCastDelegate at 180, CastTargetTypeDelegate at 419 and
				// DateCastCurlyBracesDelegate at 464 are further cast classes outside this run.
				case 30:
					return new TdDelegateProvider<TContext>.AmbiguousCastOrFunctionDelegate(this, request);
				case 31:
					return new TdDelegateProvider<TContext>.AtTimeZoneDelegate(this, request);
				case 32:
					return new TdDelegateProvider<TContext>.CastDelegate(this, request);
				case 33:
					return new TdDelegateProvider<TContext>.CastArgumentDelegate(this, request);
				case 34:
					return new TdDelegateProvider<TContext>.CastArgumentByDataAttributeDelegate(this, request);
				case 35:
					return new TdDelegateProvider<TContext>.CastArgumentByTypeDelegate(this, request);
				case 36:
					return new TdDelegateProvider<TContext>.DataAttributeCastTargetDelegate(this, request);
				case 37:
					return new TdDelegateProvider<TContext>.DataAttributeFormatTargetDelegate(this, request);
				case 38:
					return new TdDelegateProvider<TContext>.DateCastTargetDelegate(this, request);
				case 39:
					return new TdDelegateProvider<TContext>.ExpressionCastTargetDelegate(this, request);
				case 40:
					return new TdDelegateProvider<TContext>.FormatArgumentDelegate(this, request);
				case 41:
					return new TdDelegateProvider<TContext>.LocalValueDelegate(this, request);
				case 42:
					return new TdDelegateProvider<TContext>.SourceValueDelegate(this, request);
				case 43:
					return new TdDelegateProvider<TContext>.TimeZoneValueDelegate(this, request);
				case 44:
					return new TdDelegateProvider<TContext>.WithTimeZoneAttributeDelegate(this, request);
				// 45 through 51 are column-constraint delegates. Case-specific (46) and
				// not-case-specific (50) are separate classes rather than one class with a flag,
				// so both must be kept in step if their output should match. 48 and 49 differ from
				// CompressUsingDelegate at 58 and DecompressUsingDelegate at 59.
				case 45:
					return new TdDelegateProvider<TContext>.BetweenColumnConstraintDelegate(this, request);
				case 46:
					return new TdDelegateProvider<TContext>.CaseSpecificColumnConstraintDelegate(this, request);
				case 47:
					return new TdDelegateProvider<TContext>.CompressColumnConstraintDelegate(this, request);
				case 48:
					return new TdDelegateProvider<TContext>.CompressUsingColumnConstraintDelegate(this, request);
				case 49:
					return new TdDelegateProvider<TContext>.DecompressUsingColumnConstraintDelegate(this, request);
				case 50:
					return new TdDelegateProvider<TContext>.NotCaseSpecificColumnConstraintDelegate(this, request);
				case 51:
					return new TdDelegateProvider<TContext>.TemporalColumnConstraintDelegate(this, request);
				// 52 builds ColumnDefinitionDelegate; ColumnDefinitionDefaultDelegate at 442 is a
				// different class, so a column definition node and its default form do not share
				// an instance.
				case 52:
					return new TdDelegateProvider<TContext>.ColumnDefinitionDelegate(this, request);
				// 53 is the object-name-only form of a comment target, while
				// CommentOnAliasDelegate sits at 867 and ObjectNameDelegate at 54 is separate from
				// ObjectNameKeywordDelegate at 843.
				case 53:
					return new TdDelegateProvider<TContext>.CommentOnObjectNameOnlyDelegate(this, request);
				case 54:
					return new TdDelegateProvider<TContext>.ObjectNameDelegate(this, request);
				// 55 through 59 handle compress constants, a constant sequence, the compress
				// phrase, and compress/decompress using; 111 builds NoCompressAttributeDelegate
				// and 414 AutoCompressDelegate, both outside this run.
				case 55:
					return new TdDelegateProvider<TContext>.CompressConstantDelegate(this, request);
				case 56:
					return new TdDelegateProvider<TContext>.CompressConstantSequenceDelegate(this, request);
				case 57:
					return new TdDelegateProvider<TContext>.CompressPhraseDelegate(this, request);
				case 58:
					return new TdDelegateProvider<TContext>.CompressUsingDelegate(this, request);
				case 59:
					return new TdDelegateProvider<TContext>.DecompressUsingDelegate(this, request);
				// 60 is the condition handler; 61 and 62 are its multiple-statement and
				// single-statement body forms, kept as two classes chosen by number.
				case 60:
					return new TdDelegateProvider<TContext>.ConditionHandlerDelegate(this, request);
				case 61:
					return new TdDelegateProvider<TContext>.HandlerMultipleStatementsDelegate(this, request);
				case 62:
					return new TdDelegateProvider<TContext>.HandlerSingleStatementDelegate(this, request);
				// 63 through 73 cover function-definition pieces: collation invoker, external data
				// access and name, parameter style keywords, references, replace-function start,
				// return expression, specific language, and the three varying forms from 71 to 73.
				case 63:
					return new TdDelegateProvider<TContext>.CollationInvokerDelegate(this, request);
				case 64:
					return new TdDelegateProvider<TContext>.ExternalDataAccessDelegate(this, request);
				case 65:
					return new TdDelegateProvider<TContext>.ExternalNameDelegate(this, request);
				case 66:
					return new TdDelegateProvider<TContext>.ParameterStyleKeywordsDelegate(this, request);
				case 67:
					return new TdDelegateProvider<TContext>.ReferencesClauseDelegate(this, request);
				case 68:
					return new TdDelegateProvider<TContext>.ReplaceFunctionStartDelegate(this, request);
				case 69:
					return new TdDelegateProvider<TContext>.ReturnExprDelegate(this, request);
				case 70:
					return new TdDelegateProvider<TContext>.SpecificLanguageDelegate(this, request);
				case 71:
					return new TdDelegateProvider<TContext>.VaryingClauseDelegate(this, request);
				case 72:
					return new TdDelegateProvider<TContext>.VaryingColumnsOptionDelegate(this, request);
				case 73:
					return new TdDelegateProvider<TContext>.VaryingUsingFunctionOptionDelegate(this, request);
				// 74 through 76 cover foreign-table creation and its using-external-table clause
				// and option; ForeignTableDelegate and its subquery forms are at 498 through 500.
				case 74:
					return new TdDelegateProvider<TContext>.CreateForeignTableStartDelegate(this, request);
				case 75:
					return new TdDelegateProvider<TContext>.UsingExternalTableDelegate(this, request);
				case 76:
					return new TdDelegateProvider<TContext>.UsingExternalTableOptionDelegate(this, request);
				// 77 through 88 cover create-table pieces. 87 builds MultiSetDelegate and 88 the
				// bare SetDelegate; the short name SetDelegate does not distinguish it from
				// SetQueryBandDelegate at 363 or SetRoleDelegate at 812, only the number does.
				case 77:
					return new TdDelegateProvider<TContext>.AndStatisticsDelegate(this, request);
				case 78:
					return new TdDelegateProvider<TContext>.IndexDefinitionOrPartitionOptionDelegate(this, request);
				case 79:
					return new TdDelegateProvider<TContext>.TableContentsSourceOptionDelegate(this, request);
				case 80:
					return new TdDelegateProvider<TContext>.AsTableOrViewReferenceDelegate(this, request);
				case 81:
					return new TdDelegateProvider<TContext>.CreateTableOptionScopeDelegate(this, request);
				case 82:
					return new TdDelegateProvider<TContext>.CreateTablePropertyDelegate(this, request);
				case 83:
					return new TdDelegateProvider<TContext>.CreateTableScopeOptionDelegate(this, request);
				case 84:
					return new TdDelegateProvider<TContext>.CreateTableStartDelegate(this, request);
				case 85:
					return new TdDelegateProvider<TContext>.CTDelegate(this, request);
				case 86:
					return new TdDelegateProvider<TContext>.GeneratedAsTimeColumnDelegate(this, request);
				case 87:
					return new TdDelegateProvider<TContext>.MultiSetDelegate(this, request);
				case 88:
					return new TdDelegateProvider<TContext>.SetDelegate(this, request);
				case 89:
					return new TdDelegateProvider<TContext>.CVStartDelegate(this, request);
				case 90:
					return new TdDelegateProvider<TContext>.ReplaceViewStartDelegate(this, request);
				case 91:
					return new TdDelegateProvider<TContext>.ViewQueryDelegate(this, request);
				// 92 through 103 cover database statements and options, including create, drop,
				// help and modify database at 95, 98, 99 and 100; 92 and 93 are separate from
				// AfterJournalDelegate at 590 and the keyword class at 820.
				case 92:
					return new TdDelegateProvider<TContext>.AfterJournalValuesEnumsDelegate(this, request);
				case 93:
					return new TdDelegateProvider<TContext>.AfterJournalValuesNotLocalDelegate(this, request);
				case 94:
					return new TdDelegateProvider<TContext>.CDKeywordDelegate(this, request);
				case 95:
					return new TdDelegateProvider<TContext>.CreateDatabaseDelegate(this, request);
				case 96:
					return new TdDelegateProvider<TContext>.CreateDatabaseKeywordDelegate(this, request);
				case 97:
					return new TdDelegateProvider<TContext>.DataBaseNameDelegate(this, request);
				case 98:
					return new TdDelegateProvider<TContext>.DropDatabaseDelegate(this, request);
				case 99:
					return new TdDelegateProvider<TContext>.HelpDatabaseDelegate(this, request);
				case 100:
					return new TdDelegateProvider<TContext>.ModifyDatabaseDelegate(this, request);
				case 101:
					return new TdDelegateProvider<TContext>.OverrideOnErrorDelegate(this, request);
				case 102:
					return new TdDelegateProvider<TContext>.SkewDelegate(this, request);
				case 103:
					return new TdDelegateProvider<TContext>.StorageOptionDelegate(this, request);
				// 104 through 116 are attribute delegates; UpperCaseAttributeDelegate at 114
				// differs from UcKeywordDelegate at 339, UppercaseKeywordDelegate at 340 and
				// UppercasePhraseDelegate at 341.
				case 104:
					return new TdDelegateProvider<TContext>.AutoColumnAttributeDelegate(this, request);
				case 105:
					return new TdDelegateProvider<TContext>.CaseSpecificAttributeDelegate(this, request);
				case 106:
					return new TdDelegateProvider<TContext>.CharacterSetDataTypeAttributeDelegate(this, request);
				case 107:
					return new TdDelegateProvider<TContext>.ConstraintAttributeDelegate(this, request);
				case 108:
					return new TdDelegateProvider<TContext>.DefaultClauseAttributeDelegate(this, request);
				case 109:
					return new TdDelegateProvider<TContext>.FormatDataTypeAttributeDelegate(this, request);
				case 110:
					return new TdDelegateProvider<TContext>.NamedAttributeDelegate(this, request);
				case 111:
					return new TdDelegateProvider<TContext>.NoCompressAttributeDelegate(this, request);
				case 112:
					return new TdDelegateProvider<TContext>.NotNullAttributeDelegate(this, request);
				case 113:
					return new TdDelegateProvider<TContext>.TitleDataTypeAttributeDelegate(this, request);
				case 114:
					return new TdDelegateProvider<TContext>.UpperCaseAttributeDelegate(this, request);
				case 115:
					return new TdDelegateProvider<TContext>.WithDefaultAttributeDelegate(this, request);
				case 116:
					return new TdDelegateProvider<TContext>.WithSchemaAttributeDelegate(this, request);
				// 117 through 125 cover monitor privileges, permanent users, privilege action and
				// option, role name, profile and role names.
				case 117:
					return new TdDelegateProvider<TContext>.MonitorExcludePrivilegesDelegate(this, request);
				case 118:
					return new TdDelegateProvider<TContext>.MonitorPrivilegeDelegate(this, request);
				case 119:
					return new TdDelegateProvider<TContext>.MonitorPrivilegesListDelegate(this, request);
				case 120:
					return new TdDelegateProvider<TContext>.PermanentUsersDelegate(this, request);
				case 121:
					return new TdDelegateProvider<TContext>.PrivilegeActionDelegate(this, request);
				case 122:
					return new TdDelegateProvider<TContext>.PrivilegeOptionDelegate(this, request);
				case 123:
					return new TdDelegateProvider<TContext>.RoleNameDelegate(this, request);
				case 124:
					return new TdDelegateProvider<TContext>.WithProfileDelegate(this, request);
				case 125:
					return new TdDelegateProvider<TContext>.WithRoleNamesDelegate(this, request);
				// 126 through 130 are DefaultOption delegates for database, date, period, session
				// and time; DefaultDatabaseDelegate at 789 is a different class.
				case 126:
					return new TdDelegateProvider<TContext>.DefaultOptionDatabaseDelegate(this, request);
				case 127:
					return new TdDelegateProvider<TContext>.DefaultOptionDateDelegate(this, request);
				case 128:
					return new TdDelegateProvider<TContext>.DefaultOptionPeriodDelegate(this, request);
				case 129:
					return new TdDelegateProvider<TContext>.DefaultOptionSessionDelegate(this, request);
				case 130:
					return new TdDelegateProvider<TContext>.DefaultOptionTimeDelegate(this, request);
				// 131 through 134 are literal forms. 861 sits between 132 and 133 in the text but
				// is matched by value like every other label, so its placement has no effect on
				// dispatch.
				case 131:
					return new TdDelegateProvider<TContext>.AsLiteralDelegate(this, request);
				case 132:
					return new TdDelegateProvider<TContext>.ExprAsLiteralDelegate(this, request);
				case 861:
					return new TdDelegateProvider<TContext>.LiteralNDelegate(this, request);
				case 133:
					return new TdDelegateProvider<TContext>.LiteralNameNExprDelegate(this, request);
				case 134:
					return new TdDelegateProvider<TContext>.LiteralNExprDelegate(this, request);
				// 135 through 139 are post-argument delegates and 140, 141 pre-argument ones; each
				// argument position has its own class.
				case 135:
					return new TdDelegateProvider<TContext>.AccordingToXmlSchemaValuePostArgumentDelegate(this, request);
				case 136:
					return new TdDelegateProvider<TContext>.DirectionPostArgumentDelegate(this, request);
				case 137:
					return new TdDelegateProvider<TContext>.ElementExpressionPostArgumentDelegate(this, request);
				case 138:
					return new TdDelegateProvider<TContext>.UsingNameValuesPostArgumentDelegate(this, request);
				case 139:
					return new TdDelegateProvider<TContext>.WhitespacePostArgumentDelegate(this, request);
				case 140:
					return new TdDelegateProvider<TContext>.NamePreArgumentDelegate(this, request);
				case 141:
					return new TdDelegateProvider<TContext>.OnPreArgumentDelegate(this, request);
				case 142:
					return new TdDelegateProvider<TContext>.CharacterSubstrFunctionExprDelegate(this, request);
				case 143:
					return new TdDelegateProvider<TContext>.SubstrFunctionSeparatorDelegate(this, request);
				case 144:
					return new TdDelegateProvider<TContext>.UserValueFunctionDelegate(this, request);
				// 145 through 151 cover table operators: by-expression sequence, execute map,
				// hash/partition/dimension, output tables and the ON clause.
				case 145:
					return new TdDelegateProvider<TContext>.ByExpressionSequenceDelegate(this, request);
				case 146:
					return new TdDelegateProvider<TContext>.ExecuteMapDelegate(this, request);
				case 147:
					return new TdDelegateProvider<TContext>.HashOrPartitionOrDimensionDelegate(this, request);
				case 148:
					return new TdDelegateProvider<TContext>.OutTableDelegate(this, request);
				case 149:
					return new TdDelegateProvider<TContext>.OutTableSequenceDelegate(this, request);
				case 150:
					return new TdDelegateProvider<TContext>.TableOperatorDelegate(this, request);
				case 151:
					return new TdDelegateProvider<TContext>.TableOperatorOnClauseDelegate(this, request);
				// 152 through 186 are function delegates. 862, 863 and 864 appear among them
				// beside related names but are separate classes; for instance 863
				// JsonAggOrComposeAliasDelegate is not the same class as 164
				// JsonAggOrComposeDelegate, so each number builds its own instance.
				case 152:
					return new TdDelegateProvider<TContext>.CalcMatrixDelegate(this, request);
				case 153:
					return new TdDelegateProvider<TContext>.CalcTypeDelegate(this, request);
				case 154:
					return new TdDelegateProvider<TContext>.CharacterFunctionDelegate(this, request);
				case 155:
					return new TdDelegateProvider<TContext>.ColumnNameDataTypeDelegate(this, request);
				case 156:
					return new TdDelegateProvider<TContext>.ColumnNameDataTypeListDelegate(this, request);
				case 862:
					return new TdDelegateProvider<TContext>.ComputationalOperationAliasDelegate(this, request);
				case 157:
					return new TdDelegateProvider<TContext>.CSumFunctionDelegate(this, request);
				case 158:
					return new TdDelegateProvider<TContext>.FirstLastValueFunctionDelegate(this, request);
				case 159:
					return new TdDelegateProvider<TContext>.GeneralSetFunctionDelegate(this, request);
				case 160:
					return new TdDelegateProvider<TContext>.GeometryToRowsDelegate(this, request);
				case 161:
					return new TdDelegateProvider<TContext>.HashampFunctionDelegate(this, request);
				case 162:
					return new TdDelegateProvider<TContext>.HashbakampFunctionDelegate(this, request);
				case 163:
					return new TdDelegateProvider<TContext>.HashByDelegate(this, request);
				case 164:
					return new TdDelegateProvider<TContext>.JsonAggOrComposeDelegate(this, request);
				case 863:
					return new TdDelegateProvider<TContext>.JsonAggOrComposeAliasDelegate(this, request);
				case 165:
					return new TdDelegateProvider<TContext>.JsonGetValueFunctionDelegate(this, request);
				case 166:
					return new TdDelegateProvider<TContext>.JsonPublishDelegate(this, request);
				case 864:
					return new TdDelegateProvider<TContext>.JsonShredBatchAliasDelegate(this, request);
				case 167:
					return new TdDelegateProvider<TContext>.JsonShredBatchFunctionDelegate(this, request);
				case 168:
					return new TdDelegateProvider<TContext>.LocalOrderByDelegate(this, request);
				case 169:
					return new TdDelegateProvider<TContext>.NullHandlingDelegate(this, request);
				case 170:
					return new TdDelegateProvider<TContext>.OutputDelegate(this, request);
				case 171:
					return new TdDelegateProvider<TContext>.QuantileFunctionDelegate(this, request);
				case 172:
					return new TdDelegateProvider<TContext>.RankFunctionDelegate(this, request);
				case 173:
					return new TdDelegateProvider<TContext>.ReturnsElementsDelegate(this, request);
				case 174:
					return new TdDelegateProvider<TContext>.ReturnsNameOrListDelegate(this, request);
				case 175:
					return new TdDelegateProvider<TContext>.SplitToTableDelegate(this, request);
				case 176:
					return new TdDelegateProvider<TContext>.SysfnlibDelegate(this, request);
				case 177:
					return new TdDelegateProvider<TContext>.SysFnLibDotDelegate(this, request);
				case 178:
					return new TdDelegateProvider<TContext>.SysLibDotDelegate(this, request);
				case 179:
					return new TdDelegateProvider<TContext>.TableFunctionDelegate(this, request);
				case 180:
					return new TdDelegateProvider<TContext>.TryCastDelegate(this, request);
				case 181:
					return new TdDelegateProvider<TContext>.UDFDelegate(this, request);
				case 182:
					return new TdDelegateProvider<TContext>.UnnestFunctionDelegate(this, request);
				case 183:
					return new TdDelegateProvider<TContext>.UsingPhaseDelegate(this, request);
				case 184:
					return new TdDelegateProvider<TContext>.NameOnOptionDelegate(this, request);
				case 185:
					return new TdDelegateProvider<TContext>.QueryOnOptionDelegate(this, request);
				case 186:
					return new TdDelegateProvider<TContext>.WindowUDFDelegate(this, request);
				case 187:
					return new TdDelegateProvider<TContext>.StripKeywordDelegate(this, request);
				case 188:
					return new TdDelegateProvider<TContext>.PreserveKeywordDelegate(this, request);
				// 187 through 196 cover the XML functions and their strip and preserve keywords;
				// the XML options at 743, 745 through 747 are outside this run.
				case 189:
					return new TdDelegateProvider<TContext>.XmlAggDelegate(this, request);
				case 190:
					return new TdDelegateProvider<TContext>.XmlCommonFunctionsDelegate(this, request);
				case 191:
					return new TdDelegateProvider<TContext>.XmlElementDelegate(this, request);
				case 192:
					return new TdDelegateProvider<TContext>.XmlForestDelegate(this, request);
				case 193:
					return new TdDelegateProvider<TContext>.XmlParseDelegate(this, request);
				case 194:
					return new TdDelegateProvider<TContext>.XmlQueryDelegate(this, request);
				case 195:
					return new TdDelegateProvider<TContext>.XmlSerializeDelegate(this, request);
				case 196:
					return new TdDelegateProvider<TContext>.XmlValidateDelegate(this, request);
				// 197 through 239 are mostly grant targets, nearly every class ending in
				// GrantDelegate. 223 through 228 are six Override grant classes, one per
				// operation, so the operation is fixed by the number and not by a field.
				case 197:
					return new TdDelegateProvider<TContext>.AbortSessionDelegate(this, request);
				case 198:
					return new TdDelegateProvider<TContext>.CheckpointGrantDelegate(this, request);
				case 199:
					return new TdDelegateProvider<TContext>.ConnectThroughDelegate(this, request);
				case 200:
					return new TdDelegateProvider<TContext>.ConstraintAssignmentDelegate(this, request);
				case 201:
					return new TdDelegateProvider<TContext>.ConstraintDefinitionDelegate(this, request);
				case 202:
					return new TdDelegateProvider<TContext>.CreateDatabaseGrantDelegate(this, request);
				case 203:
					return new TdDelegateProvider<TContext>.CreateDatasetSchemaGrantDelegate(this, request);
				case 204:
					return new TdDelegateProvider<TContext>.CreateGlopGrantDelegate(this, request);
				case 205:
					return new TdDelegateProvider<TContext>.CreateMacroGrantDelegate(this, request);
				case 206:
					return new TdDelegateProvider<TContext>.CreateMapGrantDelegate(this, request);
				case 207:
					return new TdDelegateProvider<TContext>.CreateOwnerProcedureGrantDelegate(this, request);
				case 208:
					return new TdDelegateProvider<TContext>.CreateServerGrantDelegate(this, request);
				case 209:
					return new TdDelegateProvider<TContext>.CreateZoneGrantDelegate(this, request);
				case 210:
					return new TdDelegateProvider<TContext>.DatabaseGrantDelegate(this, request);
				case 211:
					return new TdDelegateProvider<TContext>.DropDatabaseGrantDelegate(this, request);
				case 212:
					return new TdDelegateProvider<TContext>.DropDatasetSchemaGrantDelegate(this, request);
				case 213:
					return new TdDelegateProvider<TContext>.DropGlopGrantDelegate(this, request);
				case 214:
					return new TdDelegateProvider<TContext>.DropMacroGrantDelegate(this, request);
				case 215:
					return new TdDelegateProvider<TContext>.DropMapGrantDelegate(this, request);
				case 216:
					return new TdDelegateProvider<TContext>.DropServerGrantDelegate(this, request);
				case 217:
					return new TdDelegateProvider<TContext>.DropZoneGrantDelegate(this, request);
				case 218:
					return new TdDelegateProvider<TContext>.DumpGrantDelegate(this, request);
				case 219:
					return new TdDelegateProvider<TContext>.GlopMemberGrantDelegate(this, request);
				case 220:
					return new TdDelegateProvider<TContext>.MacroGrantDelegate(this, request);
				case 221:
					return new TdDelegateProvider<TContext>.MonitorResourceGrantDelegate(this, request);
				case 222:
					return new TdDelegateProvider<TContext>.MonitorSessionGrantDelegate(this, request);
				case 223:
					return new TdDelegateProvider<TContext>.OverrideDeleteGrantDelegate(this, request);
				case 224:
					return new TdDelegateProvider<TContext>.OverrideDumpGrantDelegate(this, request);
				case 225:
					return new TdDelegateProvider<TContext>.OverrideInsertGrantDelegate(this, request);
				case 226:
					return new TdDelegateProvider<TContext>.OverrideRestoreGrantDelegate(this, request);
				case 227:
					return new TdDelegateProvider<TContext>.OverrideSelectGrantDelegate(this, request);
				case 228:
					return new TdDelegateProvider<TContext>.OverrideUpdateGrantDelegate(this, request);
				case 229:
					return new TdDelegateProvider<TContext>.RestoreGrantDelegate(this, request);
				case 230:
					return new TdDelegateProvider<TContext>.RollbackDatabaseGrantDelegate(this, request);
				case 231:
					return new TdDelegateProvider<TContext>.RollforwardDatabaseGrantDelegate(this, request);
				case 232:
					return new TdDelegateProvider<TContext>.SetResourceRateGrantDelegate(this, request);
				case 233:
					return new TdDelegateProvider<TContext>.SetSessionRateGrantDelegate(this, request);
				case 234:
					return new TdDelegateProvider<TContext>.UdtGrantDelegate(this, request);
				case 235:
					return new TdDelegateProvider<TContext>.UdtmethodGrantDelegate(this, request);
				case 236:
					return new TdDelegateProvider<TContext>.UdttypeGrantDelegate(this, request);
				case 237:
					return new TdDelegateProvider<TContext>.UdtusageGrantDelegate(this, request);
				case 238:
					return new TdDelegateProvider<TContext>.WithDatasetSchemaGrantDelegate(this, request);
				case 239:
					return new TdDelegateProvider<TContext>.ZoneOverrideGrantDelegate(this, request);
				// 240 builds HelpViewDelegate; the other help statements are at 99, 501 through
				// 512, 688, 689, 752 and 799.
				case 240:
					return new TdDelegateProvider<TContext>.HelpViewDelegate(this, request);
				// 241 through 250 are JSON path access delegates: array access and its steps
				// (index list, integer, pointer, slice and slice part), entity reference, member
				// access and wildcard.
				case 241:
					return new TdDelegateProvider<TContext>.JsonArrayAccessDelegate(this, request);
				case 242:
					return new TdDelegateProvider<TContext>.JsonArrayStepDelegate(this, request);
				case 243:
					return new TdDelegateProvider<TContext>.JsonArrayStepIndexListDelegate(this, request);
				case 244:
					return new TdDelegateProvider<TContext>.JsonArrayStepIntegerDelegate(this, request);
				case 245:
					return new TdDelegateProvider<TContext>.JsonArrayStepPointerDelegate(this, request);
				case 246:
					return new TdDelegateProvider<TContext>.JsonArrayStepSliceDelegate(this, request);
				case 247:
					return new TdDelegateProvider<TContext>.JsonArrayStepSlicePartDelegate(this, request);
				case 248:
					return new TdDelegateProvider<TContext>.JsonEntityReferenceDelegate(this, request);
				case 249:
					return new TdDelegateProvider<TContext>.JsonObjectMemberAccessDelegate(this, request);
				case 250:
					return new TdDelegateProvider<TContext>.JsonWildcardAccessDelegate(this, request);
				// 251 through 256 are literal forms; 865 follows the three hexadecimal literal
				// classes and is a separate alias class, not one of them.
				case 251:
					return new TdDelegateProvider<TContext>.ApproximateNumericLiteralDelegate(this, request);
				case 252:
					return new TdDelegateProvider<TContext>.CharsetSuffixedCharacterLiteralDelegate(this, request);
				case 253:
					return new TdDelegateProvider<TContext>.CurrentTimestampLiteralDelegate(this, request);
				case 254:
					return new TdDelegateProvider<TContext>.HexadecimalByteLiteralDelegate(this, request);
				case 255:
					return new TdDelegateProvider<TContext>.HexadecimalCharacterLiteralDelegate(this, request);
				case 256:
					return new TdDelegateProvider<TContext>.HexadecimalIntegerLiteralDelegate(this, request);
				case 865:
					return new TdDelegateProvider<TContext>.HexadecimalLiteralAliasDelegate(this, request);
				// 257 through 261 cover isolated loading begin, checkpoint, end, in-session and
				// override session; 613 through 616 and 742 are further isolated loading classes.
				case 257:
					return new TdDelegateProvider<TContext>.BeginIsolatedLoadingDelegate(this, request);
				case 258:
					return new TdDelegateProvider<TContext>.CheckpointIsolatedLoadingDelegate(this, request);
				case 259:
					return new TdDelegateProvider<TContext>.EndIsolatedLoadingDelegate(this, request);
				case 260:
					return new TdDelegateProvider<TContext>.IsolatedLoadingInSessionDelegate(this, request);
				case 261:
					return new TdDelegateProvider<TContext>.OverrideSessionDelegate(this, request);
				// 262 through 264 cover the declare statement body, local conditions and local
				// variables.
				case 262:
					return new TdDelegateProvider<TContext>.DeclareStamentBodyDelegate(this, request);
				case 263:
					return new TdDelegateProvider<TContext>.LocalConditionDeclarationDelegate(this, request);
				case 264:
					return new TdDelegateProvider<TContext>.LocalVariableDeclareDelegate(this, request);
				// 265 through 312 form the logging and query capture run: limits, log access
				// targets from 268 to 277, four logging frequency classes, logging options, begin
				// and end statements, and ON-target forms. 866 sits in the middle of this run
				// beside the flush classes.
				case 265:
					return new TdDelegateProvider<TContext>.LoggingLimitSqlTextDelegate(this, request);
				case 266:
					return new TdDelegateProvider<TContext>.LoggingLimitSummaryDelegate(this, request);
				case 267:
					return new TdDelegateProvider<TContext>.LoggingLimitThresholdDelegate(this, request);
				case 268:
					return new TdDelegateProvider<TContext>.LogAccessAuthorizationDelegate(this, request);
				case 269:
					return new TdDelegateProvider<TContext>.LogAccessDatabaseDelegate(this, request);
				case 270:
					return new TdDelegateProvider<TContext>.LogAccessFunctionDelegate(this, request);
				case 271:
					return new TdDelegateProvider<TContext>.LogAccessFunctionMappingDelegate(this, request);
				case 272:
					return new TdDelegateProvider<TContext>.LogAccessMacroDelegate(this, request);
				case 273:
					return new TdDelegateProvider<TContext>.LogAccessProcedureDelegate(this, request);
				case 274:
					return new TdDelegateProvider<TContext>.LogAccessTableDelegate(this, request);
				case 275:
					return new TdDelegateProvider<TContext>.LogAccessTypeDelegate(this, request);
				case 276:
					return new TdDelegateProvider<TContext>.LogAccessUserDelegate(this, request);
				case 277:
					return new TdDelegateProvider<TContext>.LogAccessViewDelegate(this, request);
				case 278:
					return new TdDelegateProvider<TContext>.LoggingFrecuencyEachDelegate(this, request);
				case 279:
					return new TdDelegateProvider<TContext>.LoggingFrecuencyFirstDelegate(this, request);
				case 280:
					return new TdDelegateProvider<TContext>.LoggingFrecuencyFirstAndLastDelegate(this, request);
				case 281:
					return new TdDelegateProvider<TContext>.LoggingFrecuencyLastDelegate(this, request);
				case 282:
					return new TdDelegateProvider<TContext>.LoggingDetailedStatsUsageOptionDelegate(this, request);
				case 283:
					return new TdDelegateProvider<TContext>.LoggingKeywordOptionDelegate(this, request);
				case 284:
					return new TdDelegateProvider<TContext>.LoggingLockOptionDelegate(this, request);
				case 285:
					return new TdDelegateProvider<TContext>.LoggingObjectsOptionDelegate(this, request);
				case 286:
					return new TdDelegateProvider<TContext>.LoggingXmlPlanOptionDelegate(this, request);
				case 287:
					return new TdDelegateProvider<TContext>.NoColumnsDelegate(this, request);
				case 288:
					return new TdDelegateProvider<TContext>.QueryCaptureDetailedStatUsageOptionDelegate(this, request);
				case 289:
					return new TdDelegateProvider<TContext>.QueryCaptureVerboseOptionDelegate(this, request);
				case 290:
					return new TdDelegateProvider<TContext>.BegingQueryLoggingWithOptionsDelegate(this, request);
				case 291:
					return new TdDelegateProvider<TContext>.BeginLoggingDelegate(this, request);
				case 292:
					return new TdDelegateProvider<TContext>.BeginQueryCaptureDelegate(this, request);
				case 293:
					return new TdDelegateProvider<TContext>.BeginQueryLoggingDelegate(this, request);
				case 294:
					return new TdDelegateProvider<TContext>.ByUsersDelegate(this, request);
				case 295:
					return new TdDelegateProvider<TContext>.EndLoggingDelegate(this, request);
				case 296:
					return new TdDelegateProvider<TContext>.EndQueryCaptureDelegate(this, request);
				case 297:
					return new TdDelegateProvider<TContext>.EndQueryLoggingDelegate(this, request);
				// 866 is the flush options keyword class, distinct from FlushQueryLoggingDelegate
				// at 298.
				case 866:
					return new TdDelegateProvider<TContext>.FlushOptionsKeywordDelegate(this, request);
				case 298:
					return new TdDelegateProvider<TContext>.FlushQueryLoggingDelegate(this, request);
				case 299:
					return new TdDelegateProvider<TContext>.ForConstraintDelegate(this, request);
				case 300:
					return new TdDelegateProvider<TContext>.OnLogAccessObjectsDelegate(this, request);
				case 301:
					return new TdDelegateProvider<TContext>.QueryCaptureAsWorkloadDelegate(this, request);
				case 302:
					return new TdDelegateProvider<TContext>.QueryCaptureForIndezalnoTiaisDelegate(this, request);
				case 303:
					return new TdDelegateProvider<TContext>.QueryCaptureIntoDelegate(this, request);
				case 304:
					return new TdDelegateProvider<TContext>.QueryCaptureWithDelegate(this, request);
				case 305:
					return new TdDelegateProvider<TContext>.QueryLoggingLimitDelegate(this, request);
				case 306:
					return new TdDelegateProvider<TContext>.QueryLoggingModeDelegate(this, request);
				case 307:
					return new TdDelegateProvider<TContext>.QueryLoggingOnAllUserDelegate(this, request);
				case 308:
					return new TdDelegateProvider<TContext>.QueryLoggingOnAllUserAccountDelegate(this, request);
				case 309:
					return new TdDelegateProvider<TContext>.QueryLoggingOnApplNameDelegate(this, request);
				case 310:
					return new TdDelegateProvider<TContext>.QueryLoggingOnUserOrDatabaseDelegate(this, request);
				case 311:
					return new TdDelegateProvider<TContext>.ReplaceQueryLoggingDelegate(this, request);
				case 312:
					return new TdDelegateProvider<TContext>.ShowQueryLoggingDelegate(this, request);
				// 313 is the drop procedure statement; 314 through 318 cover templated names and
				// grant operations.
				case 313:
					return new TdDelegateProvider<TContext>.DropProcedureStatementDelegate(this, request);
				case 314:
					return new TdDelegateProvider<TContext>.BashTemplatedNameDelegate(this, request);
				case 315:
					return new TdDelegateProvider<TContext>.AllOperationsDelegate(this, request);
				case 316:
					return new TdDelegateProvider<TContext>.GrantOperationDelegate(this, request);
				case 317:
					return new TdDelegateProvider<TContext>.OperationDelegate(this, request);
				case 318:
					return new TdDelegateProvider<TContext>.OperationsListDelegate(this, request);
				// 319 through 325 are comparison operator classes. 324 NeDelegate and 325
				// NotEqDelegate are two separate classes, so a not-equal node is handled by
				// whichever one its number picks.
				case 319:
					return new TdDelegateProvider<TContext>.EqlDelegate(this, request);
				case 320:
					return new TdDelegateProvider<TContext>.GtDelegate(this, request);
				case 321:
					return new TdDelegateProvider<TContext>.GtEqDelegate(this, request);
				case 322:
					return new TdDelegateProvider<TContext>.LtDelegate(this, request);
				case 323:
					return new TdDelegateProvider<TContext>.LtEqDelegate(this, request);
				case 324:
					return new TdDelegateProvider<TContext>.NeDelegate(this, request);
				case 325:
					return new TdDelegateProvider<TContext>.NotEqDelegate(this, request);
				// 326 and 327 cover concatenation and P_INTERSECT; ImplicitConcatenationDelegate
				// at 514 and UnicodeConcatenationDelegate at 719 are separate concatenation
				// classes.
				case 326:
					return new TdDelegateProvider<TContext>.ConcatenationDelegate(this, request);
				case 327:
					return new TdDelegateProvider<TContext>.PIntersectExprDelegate(this, request);
				// 328 through 332 are on-null and on-no-content options, one class per option.
				case 328:
					return new TdDelegateProvider<TContext>.OptionAbsentOnNullDelegate(this, request);
				case 329:
					return new TdDelegateProvider<TContext>.OptionEmptyOnNullDelegate(this, request);
				case 330:
					return new TdDelegateProvider<TContext>.OptionNilOnNoContentDelegate(this, request);
				case 331:
					return new TdDelegateProvider<TContext>.OptionNilOnNullDelegate(this, request);
				case 332:
					return new TdDelegateProvider<TContext>.OptionNullOnNullDelegate(this, request);
				// 333 through 344 cover case specific, character set and uppercase phrasing, then
				// three procedure parameter attributes; similar classes also exist at 46, 50, 105,
				// 114 and 493, each reached by its own number.
				case 333:
					return new TdDelegateProvider<TContext>.CaseSpecificKeywordDelegate(this, request);
				case 334:
					return new TdDelegateProvider<TContext>.CaseSpecificPhraseDelegate(this, request);
				case 335:
					return new TdDelegateProvider<TContext>.CSKeywordDelegate(this, request);
				case 336:
					return new TdDelegateProvider<TContext>.CharacterSetPhraseDelegate(this, request);
				case 337:
					return new TdDelegateProvider<TContext>.CharactersSetPhraseDelegate(this, request);
				case 338:
					return new TdDelegateProvider<TContext>.CharSetPhraseDelegate(this, request);
				case 339:
					return new TdDelegateProvider<TContext>.UcKeywordDelegate(this, request);
				case 340:
					return new TdDelegateProvider<TContext>.UppercaseKeywordDelegate(this, request);
				case 341:
					return new TdDelegateProvider<TContext>.UppercasePhraseDelegate(this, request);
				case 342:
					return new TdDelegateProvider<TContext>.ProcedureParameterCaseSpecificAttributeDelegate(this, request);
				case 343:
					return new TdDelegateProvider<TContext>.ProcedureParameterCharacterSetAttributeDelegate(this, request);
				case 344:
					return new TdDelegateProvider<TContext>.ProcedureParameterLocatorAttributeDelegate(this, request);
				// 345 through 347 cover RANGE_N pieces; EachRangeSizeDelegate at 478 and
				// CaseNDelegate at 418 are nearby forms with their own numbers.
				case 345:
					return new TdDelegateProvider<TContext>.AndEndExpressionDelegate(this, request);
				case 346:
					return new TdDelegateProvider<TContext>.RangeNDelegate(this, request);
				case 347:
					return new TdDelegateProvider<TContext>.RangeNExpressionDelegate(this, request);
				// 348 through 379 cover alter constraint and function values, query band and
				// session settings, including the time-zone setters at 374 through 378.
				case 348:
					return new TdDelegateProvider<TContext>.AlterConstraintDelegate(this, request);
				case 349:
					return new TdDelegateProvider<TContext>.AlterFunctionActionDelegate(this, request);
				case 350:
					return new TdDelegateProvider<TContext>.AlterFunctionValuesOptionDelegate(this, request);
				case 351:
					return new TdDelegateProvider<TContext>.AlterValuesDelegate(this, request);
				case 352:
					return new TdDelegateProvider<TContext>.AlterValuesExpressionDelegate(this, request);
				case 353:
					return new TdDelegateProvider<TContext>.ConstraintNotNullDelegate(this, request);
				case 354:
					return new TdDelegateProvider<TContext>.CreateConstraintDelegate(this, request);
				case 355:
					return new TdDelegateProvider<TContext>.ForSessionSetQueryBandDelegate(this, request);
				case 356:
					return new TdDelegateProvider<TContext>.ForTransactionSetQueryBandDelegate(this, request);
				case 357:
					return new TdDelegateProvider<TContext>.FunctionTraceOptionEnabledDelegate(this, request);
				case 358:
					return new TdDelegateProvider<TContext>.FunctionTraceOptionOffDelegate(this, request);
				case 359:
					return new TdDelegateProvider<TContext>.IsolationLevelReadUncommitedAcronymDelegate(this, request);
				case 360:
					return new TdDelegateProvider<TContext>.IsolationLevelSerializableAcronymDelegate(this, request);
				case 361:
					return new TdDelegateProvider<TContext>.RequestKeywordDelegate(this, request);
				case 362:
					return new TdDelegateProvider<TContext>.SessionKeywordDelegate(this, request);
				case 363:
					return new TdDelegateProvider<TContext>.SetQueryBandDelegate(this, request);
				case 364:
					return new TdDelegateProvider<TContext>.SetSessionAccountDelegate(this, request);
				case 365:
					return new TdDelegateProvider<TContext>.SetSessionCalendarDelegate(this, request);
				case 366:
					return new TdDelegateProvider<TContext>.SetSessionCollationDelegate(this, request);
				case 367:
					return new TdDelegateProvider<TContext>.SetSessionConstraintDelegate(this, request);
				case 368:
					return new TdDelegateProvider<TContext>.SetSessionDataBaseDelegate(this, request);
				case 369:
					return new TdDelegateProvider<TContext>.SetSessionDateformDelegate(this, request);
				case 370:
					return new TdDelegateProvider<TContext>.SetSessionDebugFunctionDelegate(this, request);
				case 371:
					return new TdDelegateProvider<TContext>.SetSessionDotNotationDelegate(this, request);
				case 372:
					return new TdDelegateProvider<TContext>.SetSessionForIsolatedLoadingDelegate(this, request);
				case 373:
					return new TdDelegateProvider<TContext>.SetSessionFunctionTraceDelegate(this, request);
				case 374:
					return new TdDelegateProvider<TContext>.SetTimeZoneDelegate(this, request);
				case 375:
					return new TdDelegateProvider<TContext>.SetTimeZoneExprDelegate(this, request);
				case 376:
					return new TdDelegateProvider<TContext>.SetTimeZoneLocalDelegate(this, request);
				case 377:
					return new TdDelegateProvider<TContext>.SetTimeZoneStringDelegate(this, request);
				case 378:
					return new TdDelegateProvider<TContext>.SetTimeZoneUserDelegate(this, request);
				case 379:
					return new TdDelegateProvider<TContext>.SSKeywordDelegate(this, request);
				// 380 through 391 cover insert and update statements and their parts; 385 is the
				// insert with isolated loading.
				case 380:
					return new TdDelegateProvider<TContext>.ColumnNamesSequenceDelegate(this, request);
				case 381:
					return new TdDelegateProvider<TContext>.ExpressionSequenceDelegate(this, request);
				case 382:
					return new TdDelegateProvider<TContext>.InsertColumnsSelectDelegate(this, request);
				case 383:
					return new TdDelegateProvider<TContext>.InsertColumnsValuesSequenceDelegate(this, request);
				case 384:
					return new TdDelegateProvider<TContext>.InsertionTargetConnectorDelegate(this, request);
				case 385:
					return new TdDelegateProvider<TContext>.InsertStatementWithIsolatedLoadingDelegate(this, request);
				case 386:
					return new TdDelegateProvider<TContext>.InsertValuesSequenceDelegate(this, request);
				case 387:
					return new TdDelegateProvider<TContext>.StatDelegate(this, request);
				case 388:
					return new TdDelegateProvider<TContext>.UpdateElseInsertOptionDelegate(this, request);
				case 389:
					return new TdDelegateProvider<TContext>.UpdateStatementDelegate(this, request);
				case 390:
					return new TdDelegateProvider<TContext>.UpdateWhereOrAllOptionDelegate(this, request);
				case 391:
					return new TdDelegateProvider<TContext>.UpdKeywordStartDelegate(this, request);
				// 392 through 396 cover batch references, the JSON keys and publish table
				// operators and name-value pairs.
				case 392:
					return new TdDelegateProvider<TContext>.BatchReferencesSpecificationDelegate(this, request);
				case 393:
					return new TdDelegateProvider<TContext>.JsonKeysTableOperatorDelegate(this, request);
				case 394:
					return new TdDelegateProvider<TContext>.JsonKeysUsingClauseDelegate(this, request);
				case 395:
					return new TdDelegateProvider<TContext>.NameValuePairDelegate(this, request);
				case 396:
					return new TdDelegateProvider<TContext>.JsonPublishTableOperatorDelegate(this, request);
				// From 397 to 748 the labels run without a gap. The names here are grouped by
				// leading word, which helps locate a class but has no effect on dispatch.
				case 397:
					return new TdDelegateProvider<TContext>.AbortDelegate(this, request);
				case 398:
					return new TdDelegateProvider<TContext>.AddConstantDelegate(this, request);
				case 399:
					return new TdDelegateProvider<TContext>.AllButDelegate(this, request);
				case 400:
					return new TdDelegateProvider<TContext>.AlterHashIndexDelegate(this, request);
				case 401:
					return new TdDelegateProvider<TContext>.AlterJoinIndexDelegate(this, request);
				case 402:
					return new TdDelegateProvider<TContext>.AlterTableMapColocationDelegate(this, request);
				case 403:
					return new TdDelegateProvider<TContext>.AlterTableToCurrentDelegate(this, request);
				case 404:
					return new TdDelegateProvider<TContext>.AlterTableWithDeleteDelegate(this, request);
				case 405:
					return new TdDelegateProvider<TContext>.AlterTableWithInsertDelegate(this, request);
				case 406:
					return new TdDelegateProvider<TContext>.AlterZoneDelegate(this, request);
				case 407:
					return new TdDelegateProvider<TContext>.AlterZoneActionDelegate(this, request);
				case 408:
					return new TdDelegateProvider<TContext>.AsClauseDelegate(this, request);
				case 409:
					return new TdDelegateProvider<TContext>.AsDataTypeDelegate(this, request);
				case 410:
					return new TdDelegateProvider<TContext>.AsDeferredLocatorDelegate(this, request);
				case 411:
					return new TdDelegateProvider<TContext>.AssignmentStatDelegate(this, request);
				case 412:
					return new TdDelegateProvider<TContext>.AssignNumberDelegate(this, request);
				case 413:
					return new TdDelegateProvider<TContext>.AtNameExprDelegate(this, request);
				case 414:
					return new TdDelegateProvider<TContext>.AutoCompressDelegate(this, request);
				case 415:
					return new TdDelegateProvider<TContext>.BeginEndRequestDelegate(this, request);
				case 416:
					return new TdDelegateProvider<TContext>.BTDelegate(this, request);
				case 417:
					return new TdDelegateProvider<TContext>.ByMultipleColumnsDelegate(this, request);
				case 418:
					return new TdDelegateProvider<TContext>.CaseNDelegate(this, request);
				case 419:
					return new TdDelegateProvider<TContext>.CastTargetTypeDelegate(this, request);
				case 420:
					return new TdDelegateProvider<TContext>.CharacterStringLiteralDelegate(this, request);
				case 421:
					return new TdDelegateProvider<TContext>.CircumflexOperatorDelegate(this, request);
				case 422:
					return new TdDelegateProvider<TContext>.CMDelegate(this, request);
				// 423 through 439 are collect-statistics delegates: the statement, column and
				// index forms, alternate optimizer form and the four using options; 440 and 441
				// are the days and percent keywords used with them.
				case 423:
					return new TdDelegateProvider<TContext>.CollectDelegate(this, request);
				case 424:
					return new TdDelegateProvider<TContext>.CollectColumnDelegate(this, request);
				case 425:
					return new TdDelegateProvider<TContext>.CollectColumnAsStatisticsDelegate(this, request);
				case 426:
					return new TdDelegateProvider<TContext>.CollectColumnMultipleDataDelegate(this, request);
				case 427:
					return new TdDelegateProvider<TContext>.CollectColumnPartitionDelegate(this, request);
				case 428:
					return new TdDelegateProvider<TContext>.CollectColumnSequenceDataDelegate(this, request);
				case 429:
					return new TdDelegateProvider<TContext>.CollectColumnSingleDataDelegate(this, request);
				case 430:
					return new TdDelegateProvider<TContext>.CollectColumnStatisticsDelegate(this, request);
				case 431:
					return new TdDelegateProvider<TContext>.CollectFromOptionDelegate(this, request);
				case 432:
					return new TdDelegateProvider<TContext>.CollectIndexDelegate(this, request);
				case 433:
					return new TdDelegateProvider<TContext>.CollectIndexDefinitionDelegate(this, request);
				case 434:
					return new TdDelegateProvider<TContext>.CollectStatisticsAlternateOptimizerFormDelegate(this, request);
				case 435:
					return new TdDelegateProvider<TContext>.CollectUsingDelegate(this, request);
				case 436:
					return new TdDelegateProvider<TContext>.CollectUsingMaxIntervalsOptionDelegate(this, request);
				case 437:
					return new TdDelegateProvider<TContext>.CollectUsingMaxValueLengthOptionDelegate(this, request);
				case 438:
					return new TdDelegateProvider<TContext>.CollectUsingSampleOptionDelegate(this, request);
				case 439:
					return new TdDelegateProvider<TContext>.CollectUsingThresholdOptionDelegate(this, request);
				case 440:
					return new TdDelegateProvider<TContext>.DaysKeywordDelegate(this, request);
				case 441:
					return new TdDelegateProvider<TContext>.PercentKeywordDelegate(this, request);
				case 442:
					return new TdDelegateProvider<TContext>.ColumnDefinitionDefaultDelegate(this, request);
				case 443:
					return new TdDelegateProvider<TContext>.ColumnKeywordDelegate(this, request);
				case 444:
					return new TdDelegateProvider<TContext>.ColumnPartitionDelegate(this, request);
				case 445:
					return new TdDelegateProvider<TContext>.ColumnPartitionDefinitionDelegate(this, request);
				case 446:
					return new TdDelegateProvider<TContext>.SystemKeywordDelegate(this, request);
				case 447:
					return new TdDelegateProvider<TContext>.ColumnsDefinitionPathDelegate(this, request);
				case 448:
					return new TdDelegateProvider<TContext>.ColumnsForOrdinalityDelegate(this, request);
				case 867:
					return new TdDelegateProvider<TContext>.CommentOnAliasDelegate(this, request);
				case 449:
					return new TdDelegateProvider<TContext>.CompoundNameDelegate(this, request);
				case 450:
					return new TdDelegateProvider<TContext>.ConnectorDelegate(this, request);
				case 451:
					return new TdDelegateProvider<TContext>.CreateDatasetSchemaDelegate(this, request);
				case 452:
					return new TdDelegateProvider<TContext>.CreateErrorTableDelegate(this, request);
				case 453:
					return new TdDelegateProvider<TContext>.CreateHashIndexDelegate(this, request);
				case 454:
					return new TdDelegateProvider<TContext>.CreateIndexDelegate(this, request);
				case 455:
					return new TdDelegateProvider<TContext>.CreateJoinIndexDelegate(this, request);
				case 456:
					return new TdDelegateProvider<TContext>.CreateMacroDelegate(this, request);
				case 457:
					return new TdDelegateProvider<TContext>.CreateMacroStartDelegate(this, request);
				case 458:
					return new TdDelegateProvider<TContext>.CreateMapDelegate(this, request);
				case 459:
					return new TdDelegateProvider<TContext>.CreateViewAsOfDelegate(this, request);
				case 460:
					return new TdDelegateProvider<TContext>.CreateZoneDelegate(this, request);
				case 461:
					return new TdDelegateProvider<TContext>.CursorToClientDestinationDelegate(this, request);
				case 462:
					return new TdDelegateProvider<TContext>.CursorToCallerDestinationDelegate(this, request);
				case 463:
					return new TdDelegateProvider<TContext>.CursorWithReturnDelegate(this, request);
				case 464:
					return new TdDelegateProvider<TContext>.DateCastCurlyBracesDelegate(this, request);
				case 465:
					return new TdDelegateProvider<TContext>.DateExpressionDelegate(this, request);
				case 466:
					return new TdDelegateProvider<TContext>.DeferredByNameDelegate(this, request);
				case 467:
					return new TdDelegateProvider<TContext>.DeleteDelegate(this, request);
				case 468:
					return new TdDelegateProvider<TContext>.DerivedPeriodColumnDelegate(this, request);
				case 469:
					return new TdDelegateProvider<TContext>.DropConstraintDelegate(this, request);
				case 470:
					return new TdDelegateProvider<TContext>.DropErrorTableDelegate(this, request);
				case 471:
					return new TdDelegateProvider<TContext>.DropHashIndexDelegate(this, request);
				case 472:
					return new TdDelegateProvider<TContext>.DropIndexDelegate(this, request);
				case 473:
					return new TdDelegateProvider<TContext>.DropJoinIndexDelegate(this, request);
				case 474:
					return new TdDelegateProvider<TContext>.DropMacroDelegate(this, request);
				case 475:
					return new TdDelegateProvider<TContext>.DropMapDelegate(this, request);
				case 476:
					return new TdDelegateProvider<TContext>.DropTableDelegate(this, request);
				case 477:
					return new TdDelegateProvider<TContext>.DropZoneDelegate(this, request);
				case 478:
					return new TdDelegateProvider<TContext>.EachRangeSizeDelegate(this, request);
				case 479:
					return new TdDelegateProvider<TContext>.EchoDelegate(this, request);
				case 480:
					return new TdDelegateProvider<TContext>.EmptyExprDelegate(this, request);
				case 481:
					return new TdDelegateProvider<TContext>.EncodingXmlDelegate(this, request);
				case 482:
					return new TdDelegateProvider<TContext>.EndFunctionDelegate(this, request);
				case 483:
					return new TdDelegateProvider<TContext>.EndIsUntilChangedFunctionDelegate(this, request);
				case 484:
					return new TdDelegateProvider<TContext>.EndIsUntilClosedFunctionDelegate(this, request);
				case 485:
					return new TdDelegateProvider<TContext>.ETDelegate(this, request);
				case 486:
					return new TdDelegateProvider<TContext>.ExcludeKeywordDelegate(this, request);
				case 487:
					return new TdDelegateProvider<TContext>.ExpandIntervalDelegate(this, request);
				case 488:
					return new TdDelegateProvider<TContext>.ExpandIntervalAnchorDelegate(this, request);
				case 489:
					return new TdDelegateProvider<TContext>.ExpandIntervalLiteralDelegate(this, request);
				case 490:
					return new TdDelegateProvider<TContext>.ExpandOnDelegate(this, request);
				case 491:
					return new TdDelegateProvider<TContext>.ExplainClauseDelegate(this, request);
				case 492:
					return new TdDelegateProvider<TContext>.ExponentiateDelegate(this, request);
				case 493:
					return new TdDelegateProvider<TContext>.ExprCaseSpecificDelegate(this, request);
				case 494:
					return new TdDelegateProvider<TContext>.ExprDelegate(this, request);
				case 495:
					return new TdDelegateProvider<TContext>.NameAsteriskDelegate(this, request);
				case 496:
					return new TdDelegateProvider<TContext>.ExprWithNullTreatmentDelegate(this, request);
				case 497:
					return new TdDelegateProvider<TContext>.ForCurrentDelegate(this, request);
				case 498:
					return new TdDelegateProvider<TContext>.ForeignTableDelegate(this, request);
				case 499:
					return new TdDelegateProvider<TContext>.ForeignTableSubqueryDelegate(this, request);
				case 500:
					return new TdDelegateProvider<TContext>.ForeignTableSubqueryOrNameDelegate(this, request);
				case 501:
					return new TdDelegateProvider<TContext>.FromHelpTableNameDelegate(this, request);
				case 502:
					return new TdDelegateProvider<TContext>.FromHelpErrorTableDelegate(this, request);
				case 503:
					return new TdDelegateProvider<TContext>.HelpColumnDelegate(this, request);
				case 504:
					return new TdDelegateProvider<TContext>.HelpConstraintDelegate(this, request);
				case 505:
					return new TdDelegateProvider<TContext>.HelpErrorTableDelegate(this, request);
				case 506:
					return new TdDelegateProvider<TContext>.HelpHashIndexDelegate(this, request);
				case 507:
					return new TdDelegateProvider<TContext>.HelpIndexDelegate(this, request);
				case 508:
					return new TdDelegateProvider<TContext>.HelpJoinIndexDelegate(this, request);
				case 509:
					return new TdDelegateProvider<TContext>.HelpMacroDelegate(this, request);
				case 510:
					return new TdDelegateProvider<TContext>.HelpSessionDelegate(this, request);
				case 511:
					return new TdDelegateProvider<TContext>.HelpTableDelegate(this, request);
				case 512:
					return new TdDelegateProvider<TContext>.HelpVolatileTableDelegate(this, request);
				case 513:
					return new TdDelegateProvider<TContext>.IdentOrNotNamedDelegate(this, request);
				case 514:
					return new TdDelegateProvider<TContext>.ImplicitConcatenationDelegate(this, request);
				case 515:
					return new TdDelegateProvider<TContext>.IncludeKeywordDelegate(this, request);
				case 516:
					return new TdDelegateProvider<TContext>.IndentDelegate(this, request);
				case 517:
					return new TdDelegateProvider<TContext>.ColumnsPrimaryTimeIndexDelegate(this, request);
				case 518:
					return new TdDelegateProvider<TContext>.DropIndexDefinitionDelegate(this, request);
				case 519:
					return new TdDelegateProvider<TContext>.IndexDelegate(this, request);
				case 520:
					return new TdDelegateProvider<TContext>.NoPrimaryIndexDelegate(this, request);
				case 521:
					return new TdDelegateProvider<TContext>.PrimaryAMPDelegate(this, request);
				case 522:
					return new TdDelegateProvider<TContext>.PrimaryIndexDelegate(this, request);
				case 523:
					return new TdDelegateProvider<TContext>.PrimaryTimeIndexDelegate(this, request);
				case 524:
					return new TdDelegateProvider<TContext>.TimeBucketPrimaryTimeIndexDelegate(this, request);
				case 525:
					return new TdDelegateProvider<TContext>.TimeCodePrimaryTimeIndexDelegate(this, request);
				case 526:
					return new TdDelegateProvider<TContext>.TimeSeriesPrimaryTimeIndexDelegate(this, request);
				case 527:
					return new TdDelegateProvider<TContext>.TimeZeroDatePrimaryTimeIndexDelegate(this, request);
				case 528:
					return new TdDelegateProvider<TContext>.InPredicateDelegate(this, request);
				case 529:
					return new TdDelegateProvider<TContext>.InRangeDelegate(this, request);
				case 530:
					return new TdDelegateProvider<TContext>.InsStartKeywordDelegate(this, request);
				case 531:
					return new TdDelegateProvider<TContext>.IntoOrAutoCompressDelegate(this, request);
				case 532:
					return new TdDelegateProvider<TContext>.InXmlOptionDelegate(this, request);
				case 533:
					return new TdDelegateProvider<TContext>.LikeQuantifiedDelegate(this, request);
				case 534:
					return new TdDelegateProvider<TContext>.LimitOfErrorDelegate(this, request);
				case 535:
					return new TdDelegateProvider<TContext>.LoadingDelegate(this, request);
				// 536 through 554 are locking delegates. 549 LockingExclusiveTypeDelegate and 550
				// LockingExclTypeDelegate are distinct classes, as are 553 LockKeywordDelegate and
				// 554 LockingKeywordDelegate.
				case 536:
					return new TdDelegateProvider<TContext>.LockingDelegate(this, request);
				case 537:
					return new TdDelegateProvider<TContext>.LockingSimpleConfigDelegate(this, request);
				case 538:
					return new TdDelegateProvider<TContext>.LockingRowConfigDelegate(this, request);
				case 539:
					return new TdDelegateProvider<TContext>.LockingTableConfigDelegate(this, request);
				case 540:
					return new TdDelegateProvider<TContext>.LockingViewConfigDelegate(this, request);
				case 541:
					return new TdDelegateProvider<TContext>.LockingDbConfigDelegate(this, request);
				case 542:
					return new TdDelegateProvider<TContext>.LockingForPrepositionDelegate(this, request);
				case 543:
					return new TdDelegateProvider<TContext>.LockingInPrepositionDelegate(this, request);
				case 544:
					return new TdDelegateProvider<TContext>.LockingQueryDelegate(this, request);
				case 545:
					return new TdDelegateProvider<TContext>.LockingTransactionDelegate(this, request);
				case 546:
					return new TdDelegateProvider<TContext>.LockingAccessTypeDelegate(this, request);
				case 547:
					return new TdDelegateProvider<TContext>.LockingReadTypeDelegate(this, request);
				case 548:
					return new TdDelegateProvider<TContext>.LockingWriteTypeDelegate(this, request);
				case 549:
					return new TdDelegateProvider<TContext>.LockingExclusiveTypeDelegate(this, request);
				case 550:
					return new TdDelegateProvider<TContext>.LockingExclTypeDelegate(this, request);
				case 551:
					return new TdDelegateProvider<TContext>.LockingShareTypeDelegate(this, request);
				case 552:
					return new TdDelegateProvider<TContext>.LockingLoadCommittedTypeDelegate(this, request);
				case 553:
					return new TdDelegateProvider<TContext>.LockKeywordDelegate(this, request);
				case 554:
					return new TdDelegateProvider<TContext>.LockingKeywordDelegate(this, request);
				case 555:
					return new TdDelegateProvider<TContext>.LoggingErrorsDelegate(this, request);
				case 556:
					return new TdDelegateProvider<TContext>.LoggingWithDelegate(this, request);
				case 557:
					return new TdDelegateProvider<TContext>.MacroArgumentDelegate(this, request);
				case 558:
					return new TdDelegateProvider<TContext>.MacroArgumentAttributesDelegate(this, request);
				case 559:
					return new TdDelegateProvider<TContext>.MacroColumnsDelegate(this, request);
				case 560:
					return new TdDelegateProvider<TContext>.MeetsExpressionDelegate(this, request);
				case 561:
					return new TdDelegateProvider<TContext>.MergeInsertStatementDelegate(this, request);
				case 562:
					return new TdDelegateProvider<TContext>.MergeStatementDelegate(this, request);
				case 563:
					return new TdDelegateProvider<TContext>.MergeUpdStatementDelegate(this, request);
				case 564:
					return new TdDelegateProvider<TContext>.MergeUsingValuesExpressionDelegate(this, request);
				case 565:
					return new TdDelegateProvider<TContext>.ModDelegate(this, request);
				case 566:
					return new TdDelegateProvider<TContext>.MovingFunctionDelegate(this, request);
				case 567:
					return new TdDelegateProvider<TContext>.MultipleColumnsDelegate(this, request);
				case 568:
					return new TdDelegateProvider<TContext>.MultipleColumnsPartitioningDelegate(this, request);
				case 569:
					return new TdDelegateProvider<TContext>.NamedParameterDelegate(this, request);
				case 570:
					return new TdDelegateProvider<TContext>.NamespaceXMLDelegate(this, request);
				case 571:
					return new TdDelegateProvider<TContext>.NoCaseDelegate(this, request);
				case 572:
					return new TdDelegateProvider<TContext>.NoCaseUnknownDelegate(this, request);
				case 573:
					return new TdDelegateProvider<TContext>.NoLimitDelegate(this, request);
				case 574:
					return new TdDelegateProvider<TContext>.NoNamespaceDelegate(this, request);
				case 575:
					return new TdDelegateProvider<TContext>.NoRangeDelegate(this, request);
				case 576:
					return new TdDelegateProvider<TContext>.NoRangeUnknownDelegate(this, request);
				case 577:
					return new TdDelegateProvider<TContext>.NormalizeAllButDelegate(this, request);
				case 578:
					return new TdDelegateProvider<TContext>.NormalizeOptionDelegate(this, request);
				case 579:
					return new TdDelegateProvider<TContext>.NormalizeSetQuantifierDelegate(this, request);
				case 580:
					return new TdDelegateProvider<TContext>.NotNamedDelegate(this, request);
				case 581:
					return new TdDelegateProvider<TContext>.NullKeywordDelegate(this, request);
				case 582:
					return new TdDelegateProvider<TContext>.EmptyKeywordDelegate(this, request);
				case 583:
					return new TdDelegateProvider<TContext>.OnEmptyDelegate(this, request);
				case 584:
					return new TdDelegateProvider<TContext>.OnExpressionDelegate(this, request);
				case 585:
					return new TdDelegateProvider<TContext>.OnOverlapsDelegate(this, request);
				case 586:
					return new TdDelegateProvider<TContext>.OnMeetsOrOverlapsDelegate(this, request);
				case 587:
					return new TdDelegateProvider<TContext>.OnOverlapsOrMeetsDelegate(this, request);
				case 588:
					return new TdDelegateProvider<TContext>.OptionsDelegate(this, request);
				// 589 through 636 are table and database option delegates. The block-size unit
				// classes at 601 through 603 and the checksum classes at 594 through 598 each
				// stand for one option value, so the value is fixed by the number.
				case 589:
					return new TdDelegateProvider<TContext>.AccountDelegate(this, request);
				case 590:
					return new TdDelegateProvider<TContext>.AfterJournalDelegate(this, request);
				case 591:
					return new TdDelegateProvider<TContext>.BlockCompressionAlgorithmOptionDelegate(this, request);
				case 592:
					return new TdDelegateProvider<TContext>.BlockCompressionLevelOptionDelegate(this, request);
				case 593:
					return new TdDelegateProvider<TContext>.BlockCompressionOptionDelegate(this, request);
				case 594:
					return new TdDelegateProvider<TContext>.ChecksumOnIntegrityCheckingOptionDelegate(this, request);
				case 595:
					return new TdDelegateProvider<TContext>.ChecksumOffIntegrityCheckingOptionDelegate(this, request);
				case 596:
					return new TdDelegateProvider<TContext>.ChecksumDefaultIntegrityCheckingOptionDelegate(this, request);
				case 597:
					return new TdDelegateProvider<TContext>.ChecksumNoneIntegrityCheckingOptionDelegate(this, request);
				case 598:
					return new TdDelegateProvider<TContext>.ChecksumAllIntegrityCheckingOptionDelegate(this, request);
				case 599:
					return new TdDelegateProvider<TContext>.ChecksumOptionDelegate(this, request);
				case 600:
					return new TdDelegateProvider<TContext>.DatabaseTemporaryDelegate(this, request);
				case 601:
					return new TdDelegateProvider<TContext>.DataBlockSizeBytesDelegate(this, request);
				case 602:
					return new TdDelegateProvider<TContext>.DataBlockSizeKBytesDelegate(this, request);
				case 603:
					return new TdDelegateProvider<TContext>.DataBlockSizeKilobytesDelegate(this, request);
				case 604:
					return new TdDelegateProvider<TContext>.DataBlockSizeLimitMaximumDelegate(this, request);
				case 605:
					return new TdDelegateProvider<TContext>.DataBlockSizeLimitMinimumDelegate(this, request);
				case 606:
					return new TdDelegateProvider<TContext>.DataBlockSizeLimitDefaultDelegate(this, request);
				case 607:
					return new TdDelegateProvider<TContext>.DefaultJournalTableDelegate(this, request);
				case 608:
					return new TdDelegateProvider<TContext>.DefaultMapDelegate(this, request);
				case 609:
					return new TdDelegateProvider<TContext>.DropDefaultJournalTableDelegate(this, request);
				case 610:
					return new TdDelegateProvider<TContext>.ExternalSecurityDelegate(this, request);
				case 611:
					return new TdDelegateProvider<TContext>.FallbackOptionDelegate(this, request);
				case 612:
					return new TdDelegateProvider<TContext>.IdentNameOptionDelegate(this, request);
				case 613:
					return new TdDelegateProvider<TContext>.IsolatedLoadingPurposeDelegate(this, request);
				case 614:
					return new TdDelegateProvider<TContext>.IsolatedLoadingAllDelegate(this, request);
				case 615:
					return new TdDelegateProvider<TContext>.IsolatedLoadingInsertDelegate(this, request);
				case 616:
					return new TdDelegateProvider<TContext>.IsolatedLoadingNoneDelegate(this, request);
				case 617:
					return new TdDelegateProvider<TContext>.JournalDelegate(this, request);
				case 618:
					return new TdDelegateProvider<TContext>.MapColocationDelegate(this, request);
				case 619:
					return new TdDelegateProvider<TContext>.MapOptionDelegate(this, request);
				case 620:
					return new TdDelegateProvider<TContext>.PermanentDelegate(this, request);
				case 621:
					return new TdDelegateProvider<TContext>.SpoolDelegate(this, request);
				case 622:
					return new TdDelegateProvider<TContext>.TableAfterJournalOptionDelegate(this, request);
				case 623:
					return new TdDelegateProvider<TContext>.TableDataBlockSizeLimitOptionDelegate(this, request);
				case 624:
					return new TdDelegateProvider<TContext>.TableDataBlockSizeOptionDelegate(this, request);
				case 625:
					return new TdDelegateProvider<TContext>.TableFreeSpaceOptionDelegate(this, request);
				case 626:
					return new TdDelegateProvider<TContext>.TableIsolatedLoadingOptionDelegate(this, request);
				case 627:
					return new TdDelegateProvider<TContext>.TableJournalNoModifierOptionDelegate(this, request);
				case 628:
					return new TdDelegateProvider<TContext>.TableJournalDualModifierOptionDelegate(this, request);
				case 629:
					return new TdDelegateProvider<TContext>.TableJournalLocalOrNotLocalModifierOptionDelegate(this, request);
				case 630:
					return new TdDelegateProvider<TContext>.TableJournalOptionDelegate(this, request);
				case 631:
					return new TdDelegateProvider<TContext>.TableJournalTableOptionDelegate(this, request);
				case 632:
					return new TdDelegateProvider<TContext>.TableLogOptionDelegate(this, request);
				case 633:
					return new TdDelegateProvider<TContext>.TableMergeBlockRatioOptionDelegate(this, request);
				case 634:
					return new TdDelegateProvider<TContext>.TableOptionNoModifierDelegate(this, request);
				case 635:
					return new TdDelegateProvider<TContext>.TableOptionDefaultModifierDelegate(this, request);
				case 636:
					return new TdDelegateProvider<TContext>.TableQueueOptionDelegate(this, request);
				case 637:
					return new TdDelegateProvider<TContext>.OrderColumnNameDelegate(this, request);
				case 638:
					return new TdDelegateProvider<TContext>.OrderingDelegate(this, request);
				case 639:
					return new TdDelegateProvider<TContext>.OrUnknownDelegate(this, request);
				case 640:
					return new TdDelegateProvider<TContext>.CommaUnknownDelegate(this, request);
				case 641:
					return new TdDelegateProvider<TContext>.ParameterDeclarationDelegate(this, request);
				case 642:
					return new TdDelegateProvider<TContext>.ParamFormatAsNameDelegate(this, request);
				case 643:
					return new TdDelegateProvider<TContext>.ParenthesizedLiteralDelegate(this, request);
				case 644:
					return new TdDelegateProvider<TContext>.PartitionByDelegate(this, request);
				case 645:
					return new TdDelegateProvider<TContext>.PartitionByColumnExprDelegate(this, request);
				case 646:
					return new TdDelegateProvider<TContext>.PartitionByDerivedColumnLevelDelegate(this, request);
				case 647:
					return new TdDelegateProvider<TContext>.PartitionByExprDelegate(this, request);
				case 648:
					return new TdDelegateProvider<TContext>.PeriodDiffFunctionExprDelegate(this, request);
				case 649:
					return new TdDelegateProvider<TContext>.PeriodLiteralDelegate(this, request);
				case 650:
					return new TdDelegateProvider<TContext>.PivotInItemDelegate(this, request);
				case 651:
					return new TdDelegateProvider<TContext>.PrintStatementDelegate(this, request);
				case 652:
					return new TdDelegateProvider<TContext>.PrivilegeCreatorDelegate(this, request);
				case 653:
					return new TdDelegateProvider<TContext>.PrivilegeOwnerDelegate(this, request);
				case 654:
					return new TdDelegateProvider<TContext>.ProcedureBodyDelegate(this, request);
				case 655:
					return new TdDelegateProvider<TContext>.QualifiedAsteriskAllDelegate(this, request);
				case 656:
					return new TdDelegateProvider<TContext>.RdiffKeywordDelegate(this, request);
				case 657:
					return new TdDelegateProvider<TContext>.LdiffKeywordDelegate(this, request);
				case 658:
					return new TdDelegateProvider<TContext>.RenameAsKeywordDelegate(this, request);
				case 659:
					return new TdDelegateProvider<TContext>.RenameToKeywordDelegate(this, request);
				case 660:
					return new TdDelegateProvider<TContext>.RenameMacroDelegate(this, request);
				case 661:
					return new TdDelegateProvider<TContext>.RenameTableDelegate(this, request);
				case 662:
					return new TdDelegateProvider<TContext>.RenameViewDelegate(this, request);
				case 663:
					return new TdDelegateProvider<TContext>.ReplaceMacroStartDelegate(this, request);
				case 664:
					return new TdDelegateProvider<TContext>.ReplaceProcedureStartDelegate(this, request);
				case 665:
					return new TdDelegateProvider<TContext>.ReturningSequenceDelegate(this, request);
				case 666:
					return new TdDelegateProvider<TContext>.ReturnsDataTypeDelegate(this, request);
				case 667:
					return new TdDelegateProvider<TContext>.ReturnsStyleClauseDelegate(this, request);
				case 668:
					return new TdDelegateProvider<TContext>.RollBackLiteralDelegate(this, request);
				case 669:
					return new TdDelegateProvider<TContext>.RowKeywordDelegate(this, request);
				case 670:
					return new TdDelegateProvider<TContext>.SampleClauseDelegate(this, request);
				case 671:
					return new TdDelegateProvider<TContext>.SampleSequenceDelegate(this, request);
				case 672:
					return new TdDelegateProvider<TContext>.SampleWhenDelegate(this, request);
				case 673:
					return new TdDelegateProvider<TContext>.SchemaPropertyDelegate(this, request);
				case 674:
					return new TdDelegateProvider<TContext>.SchemaWithDelegate(this, request);
				case 675:
					return new TdDelegateProvider<TContext>.SelectBodyDelegate(this, request);
				case 676:
					return new TdDelegateProvider<TContext>.SelectConsumeDelegate(this, request);
				case 677:
					return new TdDelegateProvider<TContext>.ServerCharacterSetDelegate(this, request);
				// 868 is the server character set keyword class, apart from
				// ServerCharacterSetDelegate at 677 just above.
				case 868:
					return new TdDelegateProvider<TContext>.ServerCharacterSetKeywordDelegate(this, request);
				case 678:
					return new TdDelegateProvider<TContext>.SetQuantifierUniqueDelegate(this, request);
				case 679:
					return new TdDelegateProvider<TContext>.SetVariablesDotNameDelegate(this, request);
				case 680:
					return new TdDelegateProvider<TContext>.ShowMapDelegate(this, request);
				case 681:
					return new TdDelegateProvider<TContext>.ShowStatementDelegate(this, request);
				case 682:
					return new TdDelegateProvider<TContext>.ShowTableDelegate(this, request);
				case 683:
					return new TdDelegateProvider<TContext>.SingleColumnPartitioningDelegate(this, request);
				case 684:
					return new TdDelegateProvider<TContext>.SizeAssignDelegate(this, request);
				// 685 through 695 cover drop, help and show statistics; 694
				// StatisticsKeywordDelegate and 695 StatKeywordDelegate are separate classes, as
				// is StatDelegate at 387.
				case 685:
					return new TdDelegateProvider<TContext>.DropStatisticsDelegate(this, request);
				case 686:
					return new TdDelegateProvider<TContext>.DropStatisticsIndexAtEndDelegate(this, request);
				case 687:
					return new TdDelegateProvider<TContext>.ForQueryDelegate(this, request);
				case 688:
					return new TdDelegateProvider<TContext>.HelpStatisticsDelegate(this, request);
				case 689:
					return new TdDelegateProvider<TContext>.HelpStatisticsQcdDelegate(this, request);
				case 690:
					return new TdDelegateProvider<TContext>.SampleIdDelegate(this, request);
				case 691:
					return new TdDelegateProvider<TContext>.ShowStatisticsDelegate(this, request);
				case 692:
					return new TdDelegateProvider<TContext>.ShowStatisticsQCDDelegate(this, request);
				case 693:
					return new TdDelegateProvider<TContext>.UsingModifiedDelegate(this, request);
				case 694:
					return new TdDelegateProvider<TContext>.StatisticsKeywordDelegate(this, request);
				case 695:
					return new TdDelegateProvider<TContext>.StatKeywordDelegate(this, request);
				case 696:
					return new TdDelegateProvider<TContext>.StorageFormatDelegate(this, request);
				case 697:
					return new TdDelegateProvider<TContext>.SysExecSqlCallDelegate(this, request);
				// 698 through 705 are the temporal statement forms, one class each for abort,
				// column, delete, insert, merge, select, table constraint and update.
				case 698:
					return new TdDelegateProvider<TContext>.TemporalAbortDelegate(this, request);
				case 699:
					return new TdDelegateProvider<TContext>.TemporalColumnDelegate(this, request);
				case 700:
					return new TdDelegateProvider<TContext>.TemporalDeleteDelegate(this, request);
				case 701:
					return new TdDelegateProvider<TContext>.TemporalInsertDelegate(this, request);
				case 702:
					return new TdDelegateProvider<TContext>.TemporalMergeDelegate(this, request);
				case 703:
					return new TdDelegateProvider<TContext>.TemporalSelectDelegate(this, request);
				case 704:
					return new TdDelegateProvider<TContext>.TemporalTableConstraintDefinitionDelegate(this, request);
				case 705:
					return new TdDelegateProvider<TContext>.TemporalUpdateDelegate(this, request);
				case 706:
					return new TdDelegateProvider<TContext>.TemporaryDelegate(this, request);
				case 707:
					return new TdDelegateProvider<TContext>.TimeDateWZControlDelegate(this, request);
				case 708:
					return new TdDelegateProvider<TContext>.TimeOptionAsOfDelegate(this, request);
				case 709:
					return new TdDelegateProvider<TContext>.TimeOptionExpressionDelegate(this, request);
				case 710:
					return new TdDelegateProvider<TContext>.TimeOptionTransactionTimeDelegate(this, request);
				case 711:
					return new TdDelegateProvider<TContext>.TimeOptionValidTimeDelegate(this, request);
				case 712:
					return new TdDelegateProvider<TContext>.TimestampExpressionDelegate(this, request);
				case 713:
					return new TdDelegateProvider<TContext>.TimeZoneExpressionDelegate(this, request);
				case 714:
					return new TdDelegateProvider<TContext>.TopSetQuantifierDelegate(this, request);
				case 715:
					return new TdDelegateProvider<TContext>.TopSetValueHostParameterDelegate(this, request);
				case 716:
					return new TdDelegateProvider<TContext>.TopSetValueLiteralExprDelegate(this, request);
				case 717:
					return new TdDelegateProvider<TContext>.TrimOperandsDelegate(this, request);
				case 718:
					return new TdDelegateProvider<TContext>.UnicodeCharacterNameDelegate(this, request);
				case 719:
					return new TdDelegateProvider<TContext>.UnicodeConcatenationDelegate(this, request);
				case 720:
					return new TdDelegateProvider<TContext>.UnPivotInAsLiteralDelegate(this, request);
				case 721:
					return new TdDelegateProvider<TContext>.UnpivotInItemDelegate(this, request);
				case 722:
					return new TdDelegateProvider<TContext>.UsingNameValuesDelegate(this, request);
				case 723:
					return new TdDelegateProvider<TContext>.UsingRequestModifierDelegate(this, request);
				case 724:
					return new TdDelegateProvider<TContext>.UsingRequestModifierColumnDelegate(this, request);
				case 725:
					return new TdDelegateProvider<TContext>.UsingSpecDelegate(this, request);
				case 726:
					return new TdDelegateProvider<TContext>.ValidTimeDelegate(this, request);
				case 727:
					return new TdDelegateProvider<TContext>.TransactionTimeDelegate(this, request);
				case 728:
					return new TdDelegateProvider<TContext>.SystemTimeDelegate(this, request);
				case 729:
					return new TdDelegateProvider<TContext>.ValuesDelegate(this, request);
				case 730:
					return new TdDelegateProvider<TContext>.HashDelegate(this, request);
				case 731:
					return new TdDelegateProvider<TContext>.ValuesSequenceDelegate(this, request);
				case 732:
					return new TdDelegateProvider<TContext>.VersionCharDelegate(this, request);
				case 733:
					return new TdDelegateProvider<TContext>.VolatileTableScopeDelegate(this, request);
				case 734:
					return new TdDelegateProvider<TContext>.WhenElseDelegate(this, request);
				case 735:
					return new TdDelegateProvider<TContext>.WindowOrderByDelegate(this, request);
				case 736:
					return new TdDelegateProvider<TContext>.WindowSpecificationDelegate(this, request);
				case 737:
					return new TdDelegateProvider<TContext>.WithClauseDelegate(this, request);
				case 738:
					return new TdDelegateProvider<TContext>.WithDeletedRowsDelegate(this, request);
				case 739:
					return new TdDelegateProvider<TContext>.WithErrorDelegate(this, request);
				case 740:
					return new TdDelegateProvider<TContext>.WithInsertIntoDelegate(this, request);
				case 741:
					return new TdDelegateProvider<TContext>.WithDeleteDelegate(this, request);
				case 742:
					return new TdDelegateProvider<TContext>.WithIsolatedLoadingDelegate(this, request);
				case 743:
					return new TdDelegateProvider<TContext>.WithNoBomDelegate(this, request);
				case 744:
					return new TdDelegateProvider<TContext>.WithTiesDelegate(this, request);
				case 745:
					return new TdDelegateProvider<TContext>.XmlAttributesDelegate(this, request);
				case 746:
					return new TdDelegateProvider<TContext>.XmlDeclarationDelegate(this, request);
				case 747:
					return new TdDelegateProvider<TContext>.XmlRegularColumnDefinitionDelegate(this, request);
				case 748:
					return new TdDelegateProvider<TContext>.ZoneRootDelegate(this, request);
				// 749 through 757 cover triggers; 869 and 870 are placed among them in the text
				// and are separate classes, and AsOrToKeywordDelegate at 869 is distinct from the
				// rename keyword classes at 658 and 659.
				case 749:
					return new TdDelegateProvider<TContext>.AlterTriggerDelegate(this, request);
				case 869:
					return new TdDelegateProvider<TContext>.AsOrToKeywordDelegate(this, request);
				case 750:
					return new TdDelegateProvider<TContext>.BeginAtomicTriggeredStatementDelegate(this, request);
				case 751:
					return new TdDelegateProvider<TContext>.DropTriggerDelegate(this, request);
				case 752:
					return new TdDelegateProvider<TContext>.HelpTriggerDelegate(this, request);
				case 753:
					return new TdDelegateProvider<TContext>.ProceduresTriggeredStatementDelegate(this, request);
				case 754:
					return new TdDelegateProvider<TContext>.RenameTriggerDelegate(this, request);
				case 755:
					return new TdDelegateProvider<TContext>.ReplaceTriggerStartDelegate(this, request);
				case 756:
					return new TdDelegateProvider<TContext>.SetTriggeredStatementDelegate(this, request);
				case 870:
					return new TdDelegateProvider<TContext>.TriggerExecutionStatusKeywordDelegate(this, request);
				case 757:
					return new TdDelegateProvider<TContext>.TriggerOrderDelegate(this, request);
				// 758 through 761 are temporal qualifier options; 762 through 764 the new, old/new
				// and old table transitions.
				case 758:
					return new TdDelegateProvider<TContext>.CurrentValidTimeOptionDelegate(this, request);
				case 759:
					return new TdDelegateProvider<TContext>.NonSequencedValidTimeOptionDelegate(this, request);
				case 760:
					return new TdDelegateProvider<TContext>.NonTemporalOptionDelegate(this, request);
				case 761:
					return new TdDelegateProvider<TContext>.SequencedValidTimeOptionDelegate(this, request);
				case 762:
					return new TdDelegateProvider<TContext>.NewTableTransitionDelegate(this, request);
				case 763:
					return new TdDelegateProvider<TContext>.OldNewTableTransitionDelegate(this, request);
				case 764:
					return new TdDelegateProvider<TContext>.OldTableTransitionDelegate(this, request);
				// 765 through 776 are data type delegates, including period, JSON, XML and long
				// types and precision forms.
				case 765:
					return new TdDelegateProvider<TContext>.CharacterSetOrStorageFormatDelegate(this, request);
				case 766:
					return new TdDelegateProvider<TContext>.DatasetTypeDelegate(this, request);
				case 767:
					return new TdDelegateProvider<TContext>.InLineLengthDelegate(this, request);
				case 768:
					return new TdDelegateProvider<TContext>.JsonTypeDelegate(this, request);
				case 769:
					return new TdDelegateProvider<TContext>.LongDataTypeDelegate(this, request);
				case 770:
					return new TdDelegateProvider<TContext>.PeriodTypeDelegate(this, request);
				case 771:
					return new TdDelegateProvider<TContext>.PrecisionIntegerUndefinedDelegate(this, request);
				case 772:
					return new TdDelegateProvider<TContext>.PrecisionNonNumericLiteralDelegate(this, request);
				case 773:
					return new TdDelegateProvider<TContext>.STGeometryDelegate(this, request);
				case 774:
					return new TdDelegateProvider<TContext>.SysubtlibDelegate(this, request);
				case 775:
					return new TdDelegateProvider<TContext>.VarDateTypeDelegate(this, request);
				case 776:
					return new TdDelegateProvider<TContext>.XmlTypeDelegate(this, request);
				// 777 through 819 cover profiles, roles and users with their options, followed by
				// time zone and transform classes; 819 is the last label in this switch.
				case 777:
					return new TdDelegateProvider<TContext>.AsProfileOptionsDelegate(this, request);
				case 778:
					return new TdDelegateProvider<TContext>.CollationDelegate(this, request);
				case 779:
					return new TdDelegateProvider<TContext>.ConstraintDelegate(this, request);
				case 780:
					return new TdDelegateProvider<TContext>.CostProfileDelegate(this, request);
				case 781:
					return new TdDelegateProvider<TContext>.CreateProfileDelegate(this, request);
				case 782:
					return new TdDelegateProvider<TContext>.CreateRoleDelegate(this, request);
				case 783:
					return new TdDelegateProvider<TContext>.CreateUserDelegate(this, request);
				case 784:
					return new TdDelegateProvider<TContext>.CreateUserFirstOptionsDelegate(this, request);
				case 785:
					return new TdDelegateProvider<TContext>.CreateUserLastOptionsDelegate(this, request);
				case 786:
					return new TdDelegateProvider<TContext>.DateformDelegate(this, request);
				case 787:
					return new TdDelegateProvider<TContext>.DbaDelegate(this, request);
				case 788:
					return new TdDelegateProvider<TContext>.DefaultCharacterSetDelegate(this, request);
				case 789:
					return new TdDelegateProvider<TContext>.DefaultDatabaseDelegate(this, request);
				case 790:
					return new TdDelegateProvider<TContext>.DefaultRoleDelegate(this, request);
				case 791:
					return new TdDelegateProvider<TContext>.DefaultRoleKeywordValueDelegate(this, request);
				case 792:
					return new TdDelegateProvider<TContext>.DropProfileDelegate(this, request);
				case 793:
					return new TdDelegateProvider<TContext>.DropRoleDelegate(this, request);
				case 794:
					return new TdDelegateProvider<TContext>.DropUserDelegate(this, request);
				case 795:
					return new TdDelegateProvider<TContext>.ExportWidthDelegate(this, request);
				case 796:
					return new TdDelegateProvider<TContext>.ExportWidthDefaultDelegate(this, request);
				case 797:
					return new TdDelegateProvider<TContext>.ExportWidthStringDelegate(this, request);
				case 798:
					return new TdDelegateProvider<TContext>.FromDatabaseDelegate(this, request);
				case 799:
					return new TdDelegateProvider<TContext>.HelpUserDelegate(this, request);
				case 800:
					return new TdDelegateProvider<TContext>.IgnoreQueryBandDelegate(this, request);
				case 801:
					return new TdDelegateProvider<TContext>.ModifyProfileDelegate(this, request);
				case 802:
					return new TdDelegateProvider<TContext>.ModifyUserDelegate(this, request);
				case 803:
					return new TdDelegateProvider<TContext>.ModifyUserFirstOptionsDelegate(this, request);
				case 804:
					return new TdDelegateProvider<TContext>.ModifyUserLastOptionsDelegate(this, request);
				case 805:
					return new TdDelegateProvider<TContext>.NotDefaultDelegate(this, request);
				case 806:
					return new TdDelegateProvider<TContext>.PasswordDelegate(this, request);
				case 807:
					return new TdDelegateProvider<TContext>.ProfileDelegate(this, request);
				case 808:
					return new TdDelegateProvider<TContext>.ProfileIdentDelegate(this, request);
				case 809:
					return new TdDelegateProvider<TContext>.ProfileNullDelegate(this, request);
				case 810:
					return new TdDelegateProvider<TContext>.QueryBandDelegate(this, request);
				case 811:
					return new TdDelegateProvider<TContext>.RoleIdentValueDelegate(this, request);
				case 812:
					return new TdDelegateProvider<TContext>.SetRoleDelegate(this, request);
				case 813:
					return new TdDelegateProvider<TContext>.SetRoleKeywordDelegate(this, request);
				case 814:
					return new TdDelegateProvider<TContext>.SetRoleNameDelegate(this, request);
				case 815:
					return new TdDelegateProvider<TContext>.StartupDelegate(this, request);
				case 816:
					return new TdDelegateProvider<TContext>.TimeZoneDelegate(this, request);
				case 817:
					return new TdDelegateProvider<TContext>.TimeZoneStringDelegate(this, request);
				case 818:
					return new TdDelegateProvider<TContext>.TimeZoneValuesEnumsDelegate(this, request);
				case 819:
					return new TdDelegateProvider<TContext>.TransformDelegate(this, request);
				}
			}
			// Reached for any extent other than 1 and for an extent-1 number with no label here.
			// It passes all three arguments unchanged, so the base decides the outcome for those
			// inputs exactly as if this override did not exist.
			return base.CreateDelegate(languageExtent, astType, request);
		}
	}
}
