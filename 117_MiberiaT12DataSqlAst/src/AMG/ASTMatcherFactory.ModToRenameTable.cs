/*
 * Builds matcher objects for the T12Data SQL AST node types. Each method takes zero or more
 * sub-matchers, whose parameter names end in PropMatcher, and passes them in the declared order to
 * the constructor of the nested MatcherProcessor type with the same name minus the Create prefix.
 * It returns the result typed as IMatcher. The methods read and write no fields, so they can be
 * called in any order, and each call allocates a new object. Every method is public virtual, so a
 * subclass can replace the matcher built for one node kind and leave the rest as they are. Because
 * results are IMatcher, the output of one method can be passed to any parameter here declared as
 * plain IMatcher, which is how larger matcher trees are composed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG;

public partial class ASTMatcherFactory
{
    /// <summary>
    /// Left and right sub-matchers reach the constructor positionally. Both parameters share the
    /// type IMatcher, so passing them in the wrong order compiles without complaint and is not
    /// detected by this method.
    /// </summary>
    public virtual IMatcher CreateTdModMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
        return new MatcherProcessor.TdModMatcher(LeftPropMatcher, RightPropMatcher);
    }
    /// <summary>
    /// Name, value and width accept any IMatcher, including results of other methods here. The sort
    /// argument must be an ISeqMatcher over SqlOrderDirection values, so it has to come from the
    /// sequence matcher API rather than from this factory.
    /// </summary>
    public virtual IMatcher CreateTdMovingFunctionMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher, IMatcher WidthPropMatcher, ISeqMatcher<SqlOrderDirection> SortPropMatcher)
    {
        return new MatcherProcessor.TdMovingFunctionMatcher(NamePropMatcher, ValuePropMatcher, WidthPropMatcher, SortPropMatcher);
    }
    /// <summary>
    /// Column names are matched as a sequence of SqlName, so the caller supplies an
    /// ISeqMatcher&lt;SqlName&gt;. An IMatcher returned by this factory does not fit this
    /// parameter's declared type.
    /// </summary>
    public virtual IMatcher CreateTdMultipleColumnsMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher)
    {
        return new MatcherProcessor.TdMultipleColumnsMatcher(ColumnNamesPropMatcher);
    }
    /// <summary>
    /// The single argument is a plain IMatcher, so the result of CreateTdMultipleColumnsMatcher
    /// above can be passed straight in. Nothing here requires that particular kind, though.
    /// </summary>
    public virtual IMatcher CreateTdMultipleColumnsPartitioningMatcher(IMatcher MultipleColumnsPropMatcher)
    {
        return new MatcherProcessor.TdMultipleColumnsPartitioningMatcher(MultipleColumnsPropMatcher);
    }
    public virtual IMatcher CreateTdNamedParameterMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TdNamedParameterMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateTdNamespaceXMLMatcher(IMatcher XmlUrlPropMatcher)
    {
        return new MatcherProcessor.TdNamespaceXMLMatcher(XmlUrlPropMatcher);
    }
    /// <summary>
    /// This method and the next form a pair that differs in parameter type. This one takes an
    /// OptionMatcher and CreateTdNoCaseUnknownMatcher takes a ChoiceMatcher, so handing one's
    /// argument to the other is a compile error rather than a silent mismatch.
    /// </summary>
    public virtual IMatcher CreateTdNoCaseMatcher(OptionMatcher OrUnknownPropMatcher)
    {
        return new MatcherProcessor.TdNoCaseMatcher(OrUnknownPropMatcher);
    }
    public virtual IMatcher CreateTdNoCaseUnknownMatcher(ChoiceMatcher NoCaseOrUnknowPropMatcher)
    {
        return new MatcherProcessor.TdNoCaseUnknownMatcher(NoCaseOrUnknowPropMatcher);
    }
    /// <summary>
    /// Parameterless methods like this one pass no sub-matchers, so whatever the result checks is
    /// fixed inside its type. Each call still allocates a fresh instance rather than returning a
    /// shared one.
    /// </summary>
    public virtual IMatcher CreateTdNoLimitMatcher()
    {
        return new MatcherProcessor.TdNoLimitMatcher();
    }
    public virtual IMatcher CreateTdNoNamespaceMatcher()
    {
        return new MatcherProcessor.TdNoNamespaceMatcher();
    }
    /// <summary>
    /// This pair mirrors the NoCase pair above: an OptionMatcher argument here, and a ChoiceMatcher
    /// argument in CreateTdNoRangeUnknownMatcher.
    /// </summary>
    public virtual IMatcher CreateTdNoRangeMatcher(OptionMatcher OrUnknownPropMatcher)
    {
        return new MatcherProcessor.TdNoRangeMatcher(OrUnknownPropMatcher);
    }
    public virtual IMatcher CreateTdNoRangeUnknownMatcher(ChoiceMatcher NoRangeOrUnknowPropMatcher)
    {
        return new MatcherProcessor.TdNoRangeUnknownMatcher(NoRangeOrUnknowPropMatcher);
    }
    public virtual IMatcher CreateTdNormalizeAllButMatcher(IMatcher NormalizeListPropMatcher)
    {
        return new MatcherProcessor.TdNormalizeAllButMatcher(NormalizeListPropMatcher);
    }
    /// <summary>
    /// Arguments go through in the order AllBut, NormalizeColumn, OnOverlaps. The first and last
    /// must be OptionMatcher, while the middle one accepts any IMatcher, such as a result of
    /// CreateTdNormalizeAllButMatcher.
    /// </summary>
    public virtual IMatcher CreateTdNormalizeOptionMatcher(OptionMatcher AllButPropMatcher, IMatcher NormalizeColumnPropMatcher, OptionMatcher OnOverlapsPropMatcher)
    {
        return new MatcherProcessor.TdNormalizeOptionMatcher(AllButPropMatcher, NormalizeColumnPropMatcher, OnOverlapsPropMatcher);
    }
    public virtual IMatcher CreateTdNormalizeSetQuantifierMatcher(OptionMatcher OnOverlapsPropMatcher)
    {
        return new MatcherProcessor.TdNormalizeSetQuantifierMatcher(OnOverlapsPropMatcher);
    }
    public virtual IMatcher CreateTdNotNamedMatcher()
    {
        return new MatcherProcessor.TdNotNamedMatcher();
    }
    public virtual IMatcher CreateTdNullKeywordMatcher()
    {
        return new MatcherProcessor.TdNullKeywordMatcher();
    }
    /// <summary>
    /// Like the null keyword matcher above, this takes nothing. Its IMatcher result can be passed
    /// as the keyword argument of CreateTdOnEmptyMatcher, whose parameter is a plain IMatcher.
    /// </summary>
    public virtual IMatcher CreateTdEmptyKeywordMatcher()
    {
        return new MatcherProcessor.TdEmptyKeywordMatcher();
    }
    public virtual IMatcher CreateTdOnEmptyMatcher(IMatcher KeywordPropMatcher)
    {
        return new MatcherProcessor.TdOnEmptyMatcher(KeywordPropMatcher);
    }
    public virtual IMatcher CreateTdOnExpressionMatcher(IMatcher ExpressionPropMatcher)
    {
        return new MatcherProcessor.TdOnExpressionMatcher(ExpressionPropMatcher);
    }
    /// <summary>
    /// This method and the two after it build three distinct parameterless types. Choosing between
    /// them is up to the caller, because no method here maps one to another.
    /// </summary>
    public virtual IMatcher CreateTdOnOverlapsMatcher()
    {
        return new MatcherProcessor.TdOnOverlapsMatcher();
    }
    public virtual IMatcher CreateTdOnMeetsOrOverlapsMatcher()
    {
        return new MatcherProcessor.TdOnMeetsOrOverlapsMatcher();
    }
    public virtual IMatcher CreateTdOnOverlapsOrMeetsMatcher()
    {
        return new MatcherProcessor.TdOnOverlapsOrMeetsMatcher();
    }
    /// <summary>
    /// Options are matched as a sequence of TdOption, so the argument is an
    /// ISeqMatcher&lt;TdOption&gt; and not a single IMatcher.
    /// </summary>
    public virtual IMatcher CreateTdOptionsMatcher(ISeqMatcher<TdOption> OptionsPropMatcher)
    {
        return new MatcherProcessor.TdOptionsMatcher(OptionsPropMatcher);
    }
    public virtual IMatcher CreateTdAccountMatcher(IMatcher AccountNamePropMatcher)
    {
        return new MatcherProcessor.TdAccountMatcher(AccountNamePropMatcher);
    }
    public virtual IMatcher CreateTdAfterJournalMatcher(OptionMatcher AfterJournalKeywordPropMatcher)
    {
        return new MatcherProcessor.TdAfterJournalMatcher(AfterJournalKeywordPropMatcher);
    }
    public virtual IMatcher CreateTdBlockCompressionAlgorithmOptionMatcher(IMatcher ExpressionPropMatcher)
    {
        return new MatcherProcessor.TdBlockCompressionAlgorithmOptionMatcher(ExpressionPropMatcher);
    }
    public virtual IMatcher CreateTdBlockCompressionLevelOptionMatcher(IMatcher ExpressionPropMatcher)
    {
        return new MatcherProcessor.TdBlockCompressionLevelOptionMatcher(ExpressionPropMatcher);
    }
    public virtual IMatcher CreateTdBlockCompressionOptionMatcher(IMatcher BlockCompressionOptionPropMatcher)
    {
        return new MatcherProcessor.TdBlockCompressionOptionMatcher(BlockCompressionOptionPropMatcher);
    }
    /// <summary>
    /// Five parameterless integrity-checking matchers follow: On, Off, Default, None and All. Each
    /// returns an IMatcher, which fits the single IMatcher parameter of
    /// CreateTdChecksumOptionMatcher below.
    /// </summary>
    public virtual IMatcher CreateTdChecksumOnIntegrityCheckingOptionMatcher()
    {
        return new MatcherProcessor.TdChecksumOnIntegrityCheckingOptionMatcher();
    }
    public virtual IMatcher CreateTdChecksumOffIntegrityCheckingOptionMatcher()
    {
        return new MatcherProcessor.TdChecksumOffIntegrityCheckingOptionMatcher();
    }
    public virtual IMatcher CreateTdChecksumDefaultIntegrityCheckingOptionMatcher()
    {
        return new MatcherProcessor.TdChecksumDefaultIntegrityCheckingOptionMatcher();
    }
    public virtual IMatcher CreateTdChecksumNoneIntegrityCheckingOptionMatcher()
    {
        return new MatcherProcessor.TdChecksumNoneIntegrityCheckingOptionMatcher();
    }
    public virtual IMatcher CreateTdChecksumAllIntegrityCheckingOptionMatcher()
    {
        return new MatcherProcessor.TdChecksumAllIntegrityCheckingOptionMatcher();
    }
    public virtual IMatcher CreateTdChecksumOptionMatcher(IMatcher IntegrityCheckingPropMatcher)
    {
        return new MatcherProcessor.TdChecksumOptionMatcher(IntegrityCheckingPropMatcher);
    }
    /// <summary>
    /// Temporary, permanent and spool each take one IMatcher argument named for a storage option.
    /// The three methods have identical signatures, so the compiler cannot tell a caller that
    /// picked the wrong one.
    /// </summary>
    public virtual IMatcher CreateTdDatabaseTemporaryMatcher(IMatcher StorageOptionPropMatcher)
    {
        return new MatcherProcessor.TdDatabaseTemporaryMatcher(StorageOptionPropMatcher);
    }
    /// <summary>
    /// The three size-unit matchers and the three limit matchers after them take no arguments.
    /// Their IMatcher results fit the plain IMatcher parameter of
    /// CreateTdTableDataBlockSizeLimitOptionMatcher further down.
    /// </summary>
    public virtual IMatcher CreateTdDataBlockSizeBytesMatcher()
    {
        return new MatcherProcessor.TdDataBlockSizeBytesMatcher();
    }
    public virtual IMatcher CreateTdDataBlockSizeKBytesMatcher()
    {
        return new MatcherProcessor.TdDataBlockSizeKBytesMatcher();
    }
    public virtual IMatcher CreateTdDataBlockSizeKilobytesMatcher()
    {
        return new MatcherProcessor.TdDataBlockSizeKilobytesMatcher();
    }
    public virtual IMatcher CreateTdDataBlockSizeLimitMaximumMatcher()
    {
        return new MatcherProcessor.TdDataBlockSizeLimitMaximumMatcher();
    }
    public virtual IMatcher CreateTdDataBlockSizeLimitMinimumMatcher()
    {
        return new MatcherProcessor.TdDataBlockSizeLimitMinimumMatcher();
    }
    public virtual IMatcher CreateTdDataBlockSizeLimitDefaultMatcher()
    {
        return new MatcherProcessor.TdDataBlockSizeLimitDefaultMatcher();
    }
    public virtual IMatcher CreateTdDefaultJournalTableMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TdDefaultJournalTableMatcher(NamePropMatcher);
    }
    /// <summary>
    /// The name can be any IMatcher, while the override-on-error argument must be an OptionMatcher.
    /// They are passed to the constructor in that order.
    /// </summary>
    public virtual IMatcher CreateTdDefaultMapMatcher(IMatcher NamePropMatcher, OptionMatcher OverrideOnErrorPropMatcher)
    {
        return new MatcherProcessor.TdDefaultMapMatcher(NamePropMatcher, OverrideOnErrorPropMatcher);
    }
    public virtual IMatcher CreateTdDropDefaultJournalTableMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TdDropDefaultJournalTableMatcher(NamePropMatcher);
    }
    /// <summary>
    /// Three arguments go through in the order Privilege, Trusted, Name. The first two are both
    /// OptionMatcher, so swapping them is not caught at compile time.
    /// </summary>
    public virtual IMatcher CreateTdExternalSecurityMatcher(OptionMatcher PrivilegePropMatcher, OptionMatcher TrustedPropMatcher, IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TdExternalSecurityMatcher(PrivilegePropMatcher, TrustedPropMatcher, NamePropMatcher);
    }
    public virtual IMatcher CreateTdFallbackOptionMatcher(OptionMatcher NoPropMatcher, OptionMatcher ProtectionPropMatcher)
    {
        return new MatcherProcessor.TdFallbackOptionMatcher(NoPropMatcher, ProtectionPropMatcher);
    }
    public virtual IMatcher CreateTdIdentNameOptionMatcher(IMatcher IdentNamePropMatcher)
    {
        return new MatcherProcessor.TdIdentNameOptionMatcher(IdentNamePropMatcher);
    }
    public virtual IMatcher CreateTdIsolatedLoadingPurposeMatcher(IMatcher ValuePropMatcher)
    {
        return new MatcherProcessor.TdIsolatedLoadingPurposeMatcher(ValuePropMatcher);
    }
    /// <summary>
    /// The All, Insert and None variants are parameterless, and each result can be passed as the
    /// IMatcher argument of CreateTdIsolatedLoadingPurposeMatcher above.
    /// </summary>
    public virtual IMatcher CreateTdIsolatedLoadingAllMatcher()
    {
        return new MatcherProcessor.TdIsolatedLoadingAllMatcher();
    }
    public virtual IMatcher CreateTdIsolatedLoadingInsertMatcher()
    {
        return new MatcherProcessor.TdIsolatedLoadingInsertMatcher();
    }
    public virtual IMatcher CreateTdIsolatedLoadingNoneMatcher()
    {
        return new MatcherProcessor.TdIsolatedLoadingNoneMatcher();
    }
    /// <summary>
    /// Both arguments are OptionMatcher, in the order journal keyword, then Before. Passing them in
    /// reverse still compiles.
    /// </summary>
    public virtual IMatcher CreateTdJournalMatcher(OptionMatcher JournalKeywordPropMatcher, OptionMatcher BeforePropMatcher)
    {
        return new MatcherProcessor.TdJournalMatcher(JournalKeywordPropMatcher, BeforePropMatcher);
    }
    public virtual IMatcher CreateTdMapColocationMatcher(OptionMatcher EqualPropMatcher, IMatcher ColocationNamePropMatcher)
    {
        return new MatcherProcessor.TdMapColocationMatcher(EqualPropMatcher, ColocationNamePropMatcher);
    }
    public virtual IMatcher CreateTdMapOptionMatcher(IMatcher MapNamePropMatcher, OptionMatcher ColocationPropMatcher)
    {
        return new MatcherProcessor.TdMapOptionMatcher(MapNamePropMatcher, ColocationPropMatcher);
    }
    public virtual IMatcher CreateTdPermanentMatcher(IMatcher StorageOptionPropMatcher)
    {
        return new MatcherProcessor.TdPermanentMatcher(StorageOptionPropMatcher);
    }
    public virtual IMatcher CreateTdSpoolMatcher(IMatcher StorageOptionPropMatcher)
    {
        return new MatcherProcessor.TdSpoolMatcher(StorageOptionPropMatcher);
    }
    public virtual IMatcher CreateTdTableAfterJournalOptionMatcher(OptionMatcher NoDualLocalNotLocalPropMatcher)
    {
        return new MatcherProcessor.TdTableAfterJournalOptionMatcher(NoDualLocalNotLocalPropMatcher);
    }
    public virtual IMatcher CreateTdTableDataBlockSizeLimitOptionMatcher(IMatcher LimitPropMatcher)
    {
        return new MatcherProcessor.TdTableDataBlockSizeLimitOptionMatcher(LimitPropMatcher);
    }
    /// <summary>
    /// Block size accepts any IMatcher, and the size measure must be an OptionMatcher. Both are
    /// handed to the constructor in that order.
    /// </summary>
    public virtual IMatcher CreateTdTableDataBlockSizeOptionMatcher(IMatcher BlockSizePropMatcher, OptionMatcher SizeMeasurePropMatcher)
    {
        return new MatcherProcessor.TdTableDataBlockSizeOptionMatcher(BlockSizePropMatcher, SizeMeasurePropMatcher);
    }
    public virtual IMatcher CreateTdTableFreeSpaceOptionMatcher(IMatcher IntegerPropMatcher, OptionMatcher PercentPropMatcher)
    {
        return new MatcherProcessor.TdTableFreeSpaceOptionMatcher(IntegerPropMatcher, PercentPropMatcher);
    }
    /// <summary>
    /// All three arguments share the OptionMatcher type and go through as No, Concurrent, Purpose.
    /// Keeping the order right is the caller's responsibility.
    /// </summary>
    public virtual IMatcher CreateTdTableIsolatedLoadingOptionMatcher(OptionMatcher NoPropMatcher, OptionMatcher ConcurrentPropMatcher, OptionMatcher PurposePropMatcher)
    {
        return new MatcherProcessor.TdTableIsolatedLoadingOptionMatcher(NoPropMatcher, ConcurrentPropMatcher, PurposePropMatcher);
    }
    /// <summary>
    /// The No and Dual journal modifier matchers are parameterless. The Local/NotLocal variant
    /// below differs: it takes an OptionMatcher for Not.
    /// </summary>
    public virtual IMatcher CreateTdTableJournalNoModifierOptionMatcher()
    {
        return new MatcherProcessor.TdTableJournalNoModifierOptionMatcher();
    }
    public virtual IMatcher CreateTdTableJournalDualModifierOptionMatcher()
    {
        return new MatcherProcessor.TdTableJournalDualModifierOptionMatcher();
    }
    public virtual IMatcher CreateTdTableJournalLocalOrNotLocalModifierOptionMatcher(OptionMatcher NotPropMatcher)
    {
        return new MatcherProcessor.TdTableJournalLocalOrNotLocalModifierOptionMatcher(NotPropMatcher);
    }
    public virtual IMatcher CreateTdTableJournalOptionMatcher(OptionMatcher NoOrDualPropMatcher, OptionMatcher BeforePropMatcher)
    {
        return new MatcherProcessor.TdTableJournalOptionMatcher(NoOrDualPropMatcher, BeforePropMatcher);
    }
    public virtual IMatcher CreateTdTableJournalTableOptionMatcher(IMatcher NamePropMatcher)
    {
        return new MatcherProcessor.TdTableJournalTableOptionMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateTdTableLogOptionMatcher(OptionMatcher NoPropMatcher)
    {
        return new MatcherProcessor.TdTableLogOptionMatcher(NoPropMatcher);
    }
    /// <summary>
    /// Four arguments, all OptionMatcher, are forwarded in the order Modifier, Assign,
    /// PercentValue, Percent. Because they share one type, a transposed pair compiles without
    /// error.
    /// </summary>
    public virtual IMatcher CreateTdTableMergeBlockRatioOptionMatcher(OptionMatcher ModifierPropMatcher, OptionMatcher AssignPropMatcher, OptionMatcher PercentValuePropMatcher, OptionMatcher PercentPropMatcher)
    {
        return new MatcherProcessor.TdTableMergeBlockRatioOptionMatcher(ModifierPropMatcher, AssignPropMatcher, PercentValuePropMatcher, PercentPropMatcher);
    }
    /// <summary>
    /// The No and Default modifier matchers take nothing, and each call returns a new instance.
    /// </summary>
    public virtual IMatcher CreateTdTableOptionNoModifierMatcher()
    {
        return new MatcherProcessor.TdTableOptionNoModifierMatcher();
    }
    public virtual IMatcher CreateTdTableOptionDefaultModifierMatcher()
    {
        return new MatcherProcessor.TdTableOptionDefaultModifierMatcher();
    }
    public virtual IMatcher CreateTdTableQueueOptionMatcher()
    {
        return new MatcherProcessor.TdTableQueueOptionMatcher();
    }
    public virtual IMatcher CreateTdOrderColumnNameMatcher(IMatcher OrderColumnNamePropMatcher)
    {
        return new MatcherProcessor.TdOrderColumnNameMatcher(OrderColumnNamePropMatcher);
    }
    /// <summary>
    /// Both arguments are OptionMatcher and go through as ValuesHash, then OrderColumnName. The
    /// result of CreateTdOrderColumnNameMatcher is typed IMatcher, not OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateTdOrderingMatcher(OptionMatcher ValuesHashPropMatcher, OptionMatcher OrderColumnNamePropMatcher)
    {
        return new MatcherProcessor.TdOrderingMatcher(ValuesHashPropMatcher, OrderColumnNamePropMatcher);
    }
    public virtual IMatcher CreateTdOrUnknownMatcher()
    {
        return new MatcherProcessor.TdOrUnknownMatcher();
    }
    public virtual IMatcher CreateTdCommaUnknownMatcher()
    {
        return new MatcherProcessor.TdCommaUnknownMatcher();
    }
    /// <summary>
    /// Mode and name are OptionMatcher and the column type is any IMatcher. The attributes are a
    /// sequence matcher over TdProcedureParameterAttribute, forwarded in that position.
    /// </summary>
    public virtual IMatcher CreateTdParameterDeclarationMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher, ISeqMatcher<TdProcedureParameterAttribute> ParameterAttributePropMatcher)
    {
        return new MatcherProcessor.TdParameterDeclarationMatcher(ParameterModePropMatcher, NamePropMatcher, ColumnTypePropMatcher, ParameterAttributePropMatcher);
    }
    /// <summary>
    /// The first argument must be a ChoiceMatcher, followed by four OptionMatcher arguments in the
    /// order Lpar, Format, Rpar, AsClause. Only the first is distinguished by type.
    /// </summary>
    public virtual IMatcher CreateTdParamFormatAsNameMatcher(ChoiceMatcher ParamPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher FormatPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher AsClausePropMatcher)
    {
        return new MatcherProcessor.TdParamFormatAsNameMatcher(ParamPropMatcher, LparPropMatcher, FormatPropMatcher, RparPropMatcher, AsClausePropMatcher);
    }
    public virtual IMatcher CreateTdParenthesizedLiteralMatcher(IMatcher LiteralPropMatcher)
    {
        return new MatcherProcessor.TdParenthesizedLiteralMatcher(LiteralPropMatcher);
    }
    /// <summary>
    /// Partitioning levels are matched as a sequence of TdPartitioningLevel. They sit between the
    /// Lpar and Rpar OptionMatcher arguments, with Comma last.
    /// </summary>
    public virtual IMatcher CreateTdPartitionByMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdPartitioningLevel> PartitioningLevelPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher CommaPropMatcher)
    {
        return new MatcherProcessor.TdPartitionByMatcher(LparPropMatcher, PartitioningLevelPropMatcher, RparPropMatcher, CommaPropMatcher);
    }
    public virtual IMatcher CreateTdPartitionByColumnExprMatcher(OptionMatcher AutoCompressPropMatcher, OptionMatcher ColumnPartitionPropMatcher, OptionMatcher AddConstantPropMatcher)
    {
        return new MatcherProcessor.TdPartitionByColumnExprMatcher(AutoCompressPropMatcher, ColumnPartitionPropMatcher, AddConstantPropMatcher);
    }
    public virtual IMatcher CreateTdPartitionByDerivedColumnLevelMatcher(IMatcher ColNamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher AddConstantPropMatcher)
    {
        return new MatcherProcessor.TdPartitionByDerivedColumnLevelMatcher(ColNamePropMatcher, DataTypePropMatcher, AddConstantPropMatcher);
    }
    public virtual IMatcher CreateTdPartitionByExprMatcher(IMatcher ExprPropMatcher, OptionMatcher AddConstantPropMatcher)
    {
        return new MatcherProcessor.TdPartitionByExprMatcher(ExprPropMatcher, AddConstantPropMatcher);
    }
    /// <summary>
    /// Left, keyword and right are all plain IMatcher. The results of CreateTdRdiffKeywordMatcher
    /// and CreateTdLdiffKeywordMatcher below fit the middle slot, and because the three share one
    /// type, a wrong order compiles.
    /// </summary>
    public virtual IMatcher CreateTdPeriodDiffFunctionExprMatcher(IMatcher LeftPeriodVariableExprPropMatcher, IMatcher KeywordPropMatcher, IMatcher RightPeriodVariableExprPropMatcher)
    {
        return new MatcherProcessor.TdPeriodDiffFunctionExprMatcher(LeftPeriodVariableExprPropMatcher, KeywordPropMatcher, RightPeriodVariableExprPropMatcher);
    }
    public virtual IMatcher CreateTdPeriodLiteralMatcher(IMatcher PeriodLiteralPropMatcher)
    {
        return new MatcherProcessor.TdPeriodLiteralMatcher(PeriodLiteralPropMatcher);
    }
    /// <summary>
    /// Exprs accepts any IMatcher and the second argument must be an OptionMatcher. The name
    /// AasPropMatcher is passed through as is.
    /// </summary>
    public virtual IMatcher CreateTdPivotInItemMatcher(IMatcher ExprsPropMatcher, OptionMatcher AasPropMatcher)
    {
        return new MatcherProcessor.TdPivotInItemMatcher(ExprsPropMatcher, AasPropMatcher);
    }
    public virtual IMatcher CreateTdPrintStatementMatcher(IMatcher IdentPropMatcher)
    {
        return new MatcherProcessor.TdPrintStatementMatcher(IdentPropMatcher);
    }
    public virtual IMatcher CreateTdPrivilegeCreatorMatcher()
    {
        return new MatcherProcessor.TdPrivilegeCreatorMatcher();
    }
    public virtual IMatcher CreateTdPrivilegeOwnerMatcher()
    {
        return new MatcherProcessor.TdPrivilegeOwnerMatcher();
    }
    public virtual IMatcher CreateTdProcedureBodyMatcher(IMatcher StatementPropMatcher)
    {
        return new MatcherProcessor.TdProcedureBodyMatcher(StatementPropMatcher);
    }
    /// <summary>
    /// The qualified-asterisk argument must be a ChoiceMatcher, unlike most single-argument methods
    /// here, which take a plain IMatcher.
    /// </summary>
    public virtual IMatcher CreateTdQualifiedAsteriskAllMatcher(ChoiceMatcher QualifiedAsteriskPropMatcher)
    {
        return new MatcherProcessor.TdQualifiedAsteriskAllMatcher(QualifiedAsteriskPropMatcher);
    }
    public virtual IMatcher CreateTdRdiffKeywordMatcher()
    {
        return new MatcherProcessor.TdRdiffKeywordMatcher();
    }
    public virtual IMatcher CreateTdLdiffKeywordMatcher()
    {
        return new MatcherProcessor.TdLdiffKeywordMatcher();
    }
    /// <summary>
    /// The As and To keyword matchers are parameterless. Either result can be passed as the
    /// RenameAsTo argument of the two rename methods below.
    /// </summary>
    public virtual IMatcher CreateTdRenameAsKeywordMatcher()
    {
        return new MatcherProcessor.TdRenameAsKeywordMatcher();
    }
    public virtual IMatcher CreateTdRenameToKeywordMatcher()
    {
        return new MatcherProcessor.TdRenameToKeywordMatcher();
    }
    /// <summary>
    /// The arguments are old name, keyword and new name, all plain IMatcher. Putting the new name
    /// first compiles and is not detected here.
    /// </summary>
    public virtual IMatcher CreateTdRenameMacroMatcher(IMatcher OldNamePropMatcher, IMatcher RenameAsToPropMatcher, IMatcher NewNamePropMatcher)
    {
        return new MatcherProcessor.TdRenameMacroMatcher(OldNamePropMatcher, RenameAsToPropMatcher, NewNamePropMatcher);
    }
    /// <summary>
    /// This has the same signature and argument order as CreateTdRenameMacroMatcher and differs
    /// only in the constructed type. Calling the wrong one of the two is not caught by the
    /// compiler.
    /// </summary>
    public virtual IMatcher CreateTdRenameTableMatcher(IMatcher OldNamePropMatcher, IMatcher RenameAsToPropMatcher, IMatcher NewNamePropMatcher)
    {
        return new MatcherProcessor.TdRenameTableMatcher(OldNamePropMatcher, RenameAsToPropMatcher, NewNamePropMatcher);
    }
}
