/*
 * Builds matcher objects for one group of AST node kinds. Each virtual Create method takes the
 * matchers for a node's parts and passes them, unchanged and in the same order, to the constructor
 * of the nested MatcherProcessor type of the same name, then returns the new object as IMatcher.
 * These methods read and write no fields, so they can be called in any order, and every call
 * creates a separate instance. The parameter types show what a caller must supply for each part: a
 * plain IMatcher, an OptionMatcher, a ChoiceMatcher, or an ISeqMatcher over an AST element type.
 * Because every method is virtual, a subclass can replace the matcher for one node kind and
 * inherit the rest.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory 
    {
        /// <summary>
        /// Takes only the NotProp option matcher. The next method has the same one-parameter shape
        /// but builds a different matcher type, so calling the wrong one still compiles and yields
        /// a matcher for the other node kind.
        /// </summary>
        public virtual IMatcher CreateTdEndIsUntilChangedFunctionMatcher(OptionMatcher NotPropMatcher)
        {
            return new MatcherProcessor.TdEndIsUntilChangedFunctionMatcher(NotPropMatcher);
        }
        public virtual IMatcher CreateTdEndIsUntilClosedFunctionMatcher(OptionMatcher NotPropMatcher)
        {
            return new MatcherProcessor.TdEndIsUntilClosedFunctionMatcher(NotPropMatcher);
        }
        /// <summary>
        /// Node kinds with no parts take no arguments. Each call still allocates a new TdETMatcher
        /// instead of reusing a cached one.
        /// </summary>
        public virtual IMatcher CreateTdETMatcher()
        {
            return new MatcherProcessor.TdETMatcher();
        }
        public virtual IMatcher CreateTdExcludeKeywordMatcher()
        {
            return new MatcherProcessor.TdExcludeKeywordMatcher();
        }
        /// <summary>
        /// Arguments reach the constructor in parameter order: the expression matcher first, then
        /// For, then PeriodExpr. The two OptionMatcher parameters share a type, so swapping them at
        /// a call site compiles but hands each matcher to the other slot.
        /// </summary>
        public virtual IMatcher CreateTdExpandIntervalMatcher(
            IMatcher ExpandIntervalExpressionPropMatcher,
            OptionMatcher ForPropMatcher,
            OptionMatcher PeriodExprPropMatcher)
        {
            return new MatcherProcessor.TdExpandIntervalMatcher(ExpandIntervalExpressionPropMatcher, ForPropMatcher, PeriodExprPropMatcher);
        }
        /// <summary>
        /// Here the option matcher comes first and the required IMatcher second, the reverse of the
        /// method above. Callers must follow each method's own order rather than a common pattern.
        /// </summary>
        public virtual IMatcher CreateTdExpandIntervalAnchorMatcher(
            OptionMatcher PeriodPropMatcher,
            IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.TdExpandIntervalAnchorMatcher(PeriodPropMatcher, ExpressionPropMatcher);
        }
        public virtual IMatcher CreateTdExpandIntervalLiteralMatcher(IMatcher IntervalLiteralPropMatcher)
        {
            return new MatcherProcessor.TdExpandIntervalLiteralMatcher(IntervalLiteralPropMatcher);
        }
        /// <summary>
        /// The four part matchers pass through in order. The alias slot takes a plain IMatcher,
        /// while As and Interval are OptionMatcher, so only those two positions accept the option
        /// type.
        /// </summary>
        public virtual IMatcher CreateTdExpandOnMatcher(
            IMatcher ExpressionPropMatcher,
            OptionMatcher AasPropMatcher,
            IMatcher ColumnAliasPropMatcher,
            OptionMatcher IntervalPropMatcher)
        {
            return new MatcherProcessor.TdExpandOnMatcher(
                ExpressionPropMatcher,
                AasPropMatcher,
                ColumnAliasPropMatcher,
                IntervalPropMatcher);
        }
        /// <summary>
        /// The whole inner statement arrives as one matcher and is forwarded as the single
        /// constructor argument.
        /// </summary>
        public virtual IMatcher CreateTdExplainClauseMatcher(IMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.TdExplainClauseMatcher(StatementPropMatcher);
        }
        /// <summary>
        /// Left and right are both plain IMatcher, so the compiler cannot catch a swap. The order
        /// at the call site alone decides which matcher the constructor receives as the left
        /// operand.
        /// </summary>
        public virtual IMatcher CreateTdExponentiateMatcher(
            IMatcher LeftPropMatcher,
            IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.TdExponentiateMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// Expression first, then the case-specific part, the same two-argument positional pattern
        /// as the operator matchers.
        /// </summary>
        public virtual IMatcher CreateTdExprCaseSpecificMatcher(
            IMatcher ExprPropMatcher,
            IMatcher CaseSpecificPropMatcher)
        {
            return new MatcherProcessor.TdExprCaseSpecificMatcher(ExprPropMatcher, CaseSpecificPropMatcher);

        }
        public virtual IMatcher CreateTdExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.TdExprMatcher(ExprPropMatcher);

        }
        public virtual IMatcher CreateTdNameAsteriskMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdNameAsteriskMatcher(NamePropMatcher);

        }
        /// <summary>
        /// The expression matcher comes before the null-treatment matcher, and both are forwarded
        /// as given.
        /// </summary>
        public virtual IMatcher CreateTdExprWithNullTreatmentMatcher(
            IMatcher ExprPropMatcher,
            IMatcher NullTreatmentPropMatcher)
        {
            return new MatcherProcessor.TdExprWithNullTreatmentMatcher(ExprPropMatcher, NullTreatmentPropMatcher);

        }
        public virtual IMatcher CreateTdForCurrentMatcher()
        {
            return new MatcherProcessor.TdForCurrentMatcher();

        }
        public virtual IMatcher CreateTdForeignTableMatcher()
        {
            return new MatcherProcessor.TdForeignTableMatcher();
        }
        /// <summary>
        /// The foreign-table matcher precedes the subquery matcher, and both are required IMatcher
        /// parts.
        /// </summary>
        public virtual IMatcher CreateTdForeignTableSubqueryMatcher(
            IMatcher ForeignTablePropMatcher,
            IMatcher SubQueryPropMatcher)
        {
            return new MatcherProcessor.TdForeignTableSubqueryMatcher(ForeignTablePropMatcher, SubQueryPropMatcher);

        }
        /// <summary>
        /// Takes a single ChoiceMatcher for the whole subquery-or-name node rather than separate
        /// matchers for each alternative, so the caller builds the choice before calling.
        /// </summary>
        public virtual IMatcher CreateTdForeignTableSubqueryOrNameMatcher(ChoiceMatcher ForeignTableSubqueryOrNamePropMatcher)
        {
            return new MatcherProcessor.TdForeignTableSubqueryOrNameMatcher(ForeignTableSubqueryOrNamePropMatcher);

        }
        /// <summary>
        /// The names come as one ISeqMatcher over SqlName elements, not as one matcher per name
        /// part.
        /// </summary>
        public virtual IMatcher CreateTdFromHelpTableNameMatcher(ISeqMatcher<SqlName> NamesPropMatcher)
        {
            return new MatcherProcessor.TdFromHelpTableNameMatcher(NamesPropMatcher);

        }
        
        /// <summary>
        /// Same parameter shape as CreateTdHelpErrorTableMatcher below, but it builds
        /// TdFromHelpErrorTableMatcher. Keep the two distinct when wiring calls.
        /// </summary>
        public virtual IMatcher CreateTdFromHelpErrorTableMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdFromHelpErrorTableMatcher(NamePropMatcher);

        }       
        /// <summary>
        /// Columns use a sequence matcher over TdExprOrNameAsterisk, and From is optional. The
        /// sequence argument is forwarded without being inspected.
        /// </summary>
        public virtual IMatcher CreateTdHelpColumnMatcher(
            ISeqMatcher<TdExprOrNameAsterisk> ColumnsPropMatcher,
            OptionMatcher FromPropMatcher)
        {
            return new MatcherProcessor.TdHelpColumnMatcher(ColumnsPropMatcher, FromPropMatcher);

        }
        public virtual IMatcher CreateTdHelpConstraintMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdHelpConstraintMatcher(NamePropMatcher);

        }
        public virtual IMatcher CreateTdHelpErrorTableMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdHelpErrorTableMatcher(NamePropMatcher);

        }
        public virtual IMatcher CreateTdHelpHashIndexMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdHelpHashIndexMatcher(NamePropMatcher);

        }
        /// <summary>
        /// All three parts are OptionMatcher, so this matcher takes no required part. Because all
        /// three share a type, they are forwarded strictly in the order Temporary, Name, Column.
        /// </summary>
        public virtual IMatcher CreateTdHelpIndexMatcher(OptionMatcher TemporaryPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher ColumnPropMatcher)
        {
            return new MatcherProcessor.TdHelpIndexMatcher(TemporaryPropMatcher,NamePropMatcher,ColumnPropMatcher);

        }
        public virtual IMatcher CreateTdHelpJoinIndexMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdHelpJoinIndexMatcher(NamePropMatcher);

        }
        public virtual IMatcher CreateTdHelpMacroMatcher(IMatcher MacroNamePropMatcher)
        {
            return new MatcherProcessor.TdHelpMacroMatcher(MacroNamePropMatcher);

        }
        /// <summary>
        /// Parameterless, like the other keyword-only factories; every call returns a fresh
        /// TdHelpSessionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdHelpSessionMatcher()
        {
            return new MatcherProcessor.TdHelpSessionMatcher();

        }
        public virtual IMatcher CreateTdHelpTableMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdHelpTableMatcher(NamePropMatcher);

        }
        public virtual IMatcher CreateTdHelpVolatileTableMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdHelpVolatileTableMatcher(NamePropMatcher);

        }
        /// <summary>
        /// The value is a ChoiceMatcher, so the caller supplies the alternatives already combined
        /// into one argument.
        /// </summary>
        public virtual IMatcher CreateTdIdentOrNotNamedMatcher(ChoiceMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.TdIdentOrNotNamedMatcher(ValuePropMatcher);

        }
        /// <summary>
        /// The values are an ISeqMatcher over SqlExpr, so every concatenated part is matched
        /// through that one sequence argument.
        /// </summary>
        public virtual IMatcher CreateTdImplicitConcatenationMatcher(ISeqMatcher<SqlExpr> ValuesPropMatcher)
        {
            return new MatcherProcessor.TdImplicitConcatenationMatcher(ValuesPropMatcher);

        }
        public virtual IMatcher CreateTdIncludeKeywordMatcher()
        {
            return new MatcherProcessor.TdIncludeKeywordMatcher();

        }
        /// <summary>
        /// The No and SizeAssign options are forwarded in that order, and either may be any
        /// OptionMatcher the caller builds.
        /// </summary>
        public virtual IMatcher CreateTdIndentMatcher(OptionMatcher NoPropMatcher, OptionMatcher SizeAssignPropMatcher)
        {
            return new MatcherProcessor.TdIndentMatcher(NoPropMatcher, SizeAssignPropMatcher);

        }
        public virtual IMatcher CreateTdColumnsPrimaryTimeIndexMatcher(IMatcher ColumnsListPropMatcher)
        {
            return new MatcherProcessor.TdColumnsPrimaryTimeIndexMatcher(ColumnsListPropMatcher);
        }
        /// <summary>
        /// The index definition is passed as one ChoiceMatcher, following the same combined-choice
        /// convention as the other ChoiceMatcher parameters here.
        /// </summary>
        public virtual IMatcher CreateTdDropIndexDefinitionMatcher(ChoiceMatcher IndexDefintionPropMatcher)
        {
            return new MatcherProcessor.TdDropIndexDefinitionMatcher(IndexDefintionPropMatcher);

        }
        /// <summary>
        /// Seven positional arguments, and IndexColumns is the only plain IMatcher. The other six
        /// are OptionMatcher, so a misordered call still compiles. The trailing CommaPropMatcher
        /// follows the same convention as the next three index factories.
        /// </summary>
        public virtual IMatcher CreateTdIndexMatcher(
            OptionMatcher UniquePropMatcher,
            OptionMatcher IndexNamePropMatcher,
            OptionMatcher AllPropMatcher,
            IMatcher IndexColumnsPropMatcher,
            OptionMatcher OrderingPropMatcher,
            OptionMatcher LoadingPropMatcher,
            OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.TdIndexMatcher(UniquePropMatcher, IndexNamePropMatcher, AllPropMatcher, IndexColumnsPropMatcher, OrderingPropMatcher, LoadingPropMatcher, CommaPropMatcher);

        }
        /// <summary>
        /// Only the trailing comma option is taken, so a no-primary-index matcher is built from a
        /// single OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdNoPrimaryIndexMatcher(OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.TdNoPrimaryIndexMatcher(CommaPropMatcher);

        }
        /// <summary>
        /// Same shape as CreateTdPrimaryIndexMatcher below, except the first option is Index rather
        /// than Unique. Both end with the comma option.
        /// </summary>
        public virtual IMatcher CreateTdPrimaryAMPMatcher(OptionMatcher IndexPropMatcher, OptionMatcher IndexNamePropMatcher, IMatcher IndexColumnsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.TdPrimaryAMPMatcher(IndexPropMatcher, IndexNamePropMatcher, IndexColumnsPropMatcher, CommaPropMatcher);

        }
        public virtual IMatcher CreateTdPrimaryIndexMatcher(OptionMatcher UniquePropMatcher, OptionMatcher IndexNamePropMatcher, IMatcher IndexColumnsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.TdPrimaryIndexMatcher(UniquePropMatcher, IndexNamePropMatcher, IndexColumnsPropMatcher, CommaPropMatcher);

        }
        /// <summary>
        /// The options are a sequence typed by the interface ITdOptionPrimaryTimeIndex, and the
        /// optional name comes first.
        /// </summary>
        public virtual IMatcher CreateTdPrimaryTimeIndexMatcher(OptionMatcher NamePropMatcher, ISeqMatcher<ITdOptionPrimaryTimeIndex> OptionsPropMatcher)
        {
            return new MatcherProcessor.TdPrimaryTimeIndexMatcher(NamePropMatcher, OptionsPropMatcher);
        }
        /// <summary>
        /// One required precision matcher is passed through, as in the time-code variant that
        /// follows.
        /// </summary>
        public virtual IMatcher CreateTdTimeBucketPrimaryTimeIndexMatcher(IMatcher PrecisionPropMatcher)
        {
            return new MatcherProcessor.TdTimeBucketPrimaryTimeIndexMatcher(PrecisionPropMatcher);

        }
        public virtual IMatcher CreateTdTimeCodePrimaryTimeIndexMatcher(IMatcher TimePrecisionPropMatcher)
        {
            return new MatcherProcessor.TdTimeCodePrimaryTimeIndexMatcher(TimePrecisionPropMatcher);

        }
        /// <summary>
        /// Lpar, SeqMaximum and Rpar are independent OptionMatcher arguments, forwarded after the
        /// required keyword matcher in that order.
        /// </summary>
        public virtual IMatcher CreateTdTimeSeriesPrimaryTimeIndexMatcher(IMatcher KeywordPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher SeqMaximumPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.TdTimeSeriesPrimaryTimeIndexMatcher(KeywordPropMatcher, LparPropMatcher, SeqMaximumPropMatcher, RparPropMatcher);

        }
        public virtual IMatcher CreateTdTimeZeroDatePrimaryTimeIndexMatcher(IMatcher DateLiteralPropMatcher)
        {
            return new MatcherProcessor.TdTimeZeroDatePrimaryTimeIndexMatcher(DateLiteralPropMatcher);

        }

        /// <summary>
        /// Five arguments, with the row-value predicand first and the In value last. Is, Not and
        /// QuantifierAlias between them are all OptionMatcher, so their relative order matters.
        /// </summary>
        public virtual IMatcher CreateTdInPredicateMatcher(IMatcher RowValuePredicandPropMatcher, OptionMatcher IsPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher QuantifierAliasPropMatcher, IMatcher InPredicateValuePropMatcher)
        {
            return new MatcherProcessor.TdInPredicateMatcher(RowValuePredicandPropMatcher, IsPropMatcher, NotPropMatcher, QuantifierAliasPropMatcher, InPredicateValuePropMatcher);

        }
        /// <summary>
        /// RangeStart is passed before RangeEnd. Both are IMatcher, so only their position
        /// separates the start matcher from the end matcher.
        /// </summary>
        public virtual IMatcher CreateTdInRangeMatcher(IMatcher PreviousExprPropMatcher, OptionMatcher IsPropMatcher, OptionMatcher NotPropMatcher, IMatcher RangeStartPropMatcher, IMatcher RangeEndPropMatcher)
        {
            return new MatcherProcessor.TdInRangeMatcher(PreviousExprPropMatcher, IsPropMatcher, NotPropMatcher, RangeStartPropMatcher, RangeEndPropMatcher);

        }
        public virtual IMatcher CreateTdInsStartKeywordMatcher()
        {
            return new MatcherProcessor.TdInsStartKeywordMatcher();

        }
        public virtual IMatcher CreateTdIntoOrAutoCompressMatcher(ChoiceMatcher NodeValuePropMatcher)
        {
            return new MatcherProcessor.TdIntoOrAutoCompressMatcher(NodeValuePropMatcher);

        }
        public virtual IMatcher CreateTdInXmlOptionMatcher()
        {
            return new MatcherProcessor.TdInXmlOptionMatcher();

        }
        /// <summary>
        /// Left precedes Right, with the Not option and the alias matcher between them. The escape
        /// specifier is an optional last argument.
        /// </summary>
        public virtual IMatcher CreateTdLikeQuantifiedMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher AliasPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
            return new MatcherProcessor.TdLikeQuantifiedMatcher(LeftPropMatcher, NotPropMatcher, AliasPropMatcher, RightPropMatcher, EscapeSpecifierPropMatcher);

        }
        /// <summary>
        /// The OffsetWithin option precedes the required limit-value matcher.
        /// </summary>
        public virtual IMatcher CreateTdLimitOfErrorMatcher(OptionMatcher OffsetWithinPropMatcher, IMatcher LimitValuePropMatcher)
        {
            return new MatcherProcessor.TdLimitOfErrorMatcher(OffsetWithinPropMatcher, LimitValuePropMatcher);

        }
        public virtual IMatcher CreateTdLoadingMatcher(OptionMatcher NoPropMatcher)
        {
            return new MatcherProcessor.TdLoadingMatcher(NoPropMatcher);

        }
        /// <summary>
        /// Seven arguments: Keyword and Config are required, LockingType is required in the middle,
        /// and the four OptionMatcher slots around it are positional. A swap between same-typed
        /// slots compiles silently.
        /// </summary>
        public virtual IMatcher CreateTdLockingMatcher(IMatcher KeywordPropMatcher, IMatcher ConfigPropMatcher, OptionMatcher LockingPlacePropMatcher, IMatcher LockingTypePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ModePropMatcher, OptionMatcher NoWaitPropMatcher)
        {
            return new MatcherProcessor.TdLockingMatcher(KeywordPropMatcher, ConfigPropMatcher, LockingPlacePropMatcher, LockingTypePropMatcher, CommaPropMatcher, ModePropMatcher, NoWaitPropMatcher);

        }
        /// <summary>
        /// This and the next four factories each build one locking-config variant. Four take one
        /// identifier-style matcher; the row variant takes none.
        /// </summary>
        public virtual IMatcher CreateTdLockingSimpleConfigMatcher(IMatcher ObjectIdentifierPropMatcher)
        {
            return new MatcherProcessor.TdLockingSimpleConfigMatcher(ObjectIdentifierPropMatcher);

        }
        public virtual IMatcher CreateTdLockingRowConfigMatcher()
        {
            return new MatcherProcessor.TdLockingRowConfigMatcher();

        }
        public virtual IMatcher CreateTdLockingTableConfigMatcher(IMatcher TableIdentifierPropMatcher)
        {
            return new MatcherProcessor.TdLockingTableConfigMatcher(TableIdentifierPropMatcher);

        }
        public virtual IMatcher CreateTdLockingViewConfigMatcher(IMatcher ViewIdentifierPropMatcher)
        {
            return new MatcherProcessor.TdLockingViewConfigMatcher(ViewIdentifierPropMatcher);

        }
        public virtual IMatcher CreateTdLockingDbConfigMatcher(IMatcher DbNamePropMatcher)
        {
            return new MatcherProcessor.TdLockingDbConfigMatcher(DbNamePropMatcher);

        }
        /// <summary>
        /// The For and In preposition matchers are parameterless and are created fresh on each
        /// call.
        /// </summary>
        public virtual IMatcher CreateTdLockingForPrepositionMatcher()
        {
            return new MatcherProcessor.TdLockingForPrepositionMatcher();

        }
        public virtual IMatcher CreateTdLockingInPrepositionMatcher()
        {
            return new MatcherProcessor.TdLockingInPrepositionMatcher();

        }
        /// <summary>
        /// Locking clauses come as a sequence over TdLocking. The parenthesised query is three
        /// OptionMatcher parts: Lpar, Query, Rpar.
        /// </summary>
        public virtual IMatcher CreateTdLockingQueryMatcher(ISeqMatcher<TdLocking> LockingPropMatcher, OptionMatcher LparPropMatcher, OptionMatcher QueryPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.TdLockingQueryMatcher(LockingPropMatcher, LparPropMatcher, QueryPropMatcher, RparPropMatcher);

        }
        /// <summary>
        /// Shares the TdLocking sequence parameter with the query form, but takes one required
        /// statement matcher instead of the optional parenthesised parts.
        /// </summary>
        public virtual IMatcher CreateTdLockingTransactionMatcher(ISeqMatcher<TdLocking> LockingPropMatcher, IMatcher StatPropMatcher)
        {
            return new MatcherProcessor.TdLockingTransactionMatcher(LockingPropMatcher, StatPropMatcher);

        }
        /// <summary>
        /// The access, write, exclusive, excl, share and load-committed types take no parts. Only
        /// the read type below takes an option.
        /// </summary>
        public virtual IMatcher CreateTdLockingAccessTypeMatcher()
        {
            return new MatcherProcessor.TdLockingAccessTypeMatcher();

        }
        /// <summary>
        /// Read is the one locking type with a part: an Override option forwarded to its
        /// constructor.
        /// </summary>
        public virtual IMatcher CreateTdLockingReadTypeMatcher(OptionMatcher OverridePropMatcher)
        {
            return new MatcherProcessor.TdLockingReadTypeMatcher(OverridePropMatcher);

        }
        public virtual IMatcher CreateTdLockingWriteTypeMatcher()
        {
            return new MatcherProcessor.TdLockingWriteTypeMatcher();

        }
        public virtual IMatcher CreateTdLockingExclusiveTypeMatcher()
        {
            return new MatcherProcessor.TdLockingExclusiveTypeMatcher();

        }
        public virtual IMatcher CreateTdLockingExclTypeMatcher()
        {
            return new MatcherProcessor.TdLockingExclTypeMatcher();

        }
        public virtual IMatcher CreateTdLockingShareTypeMatcher()
        {
            return new MatcherProcessor.TdLockingShareTypeMatcher();

        }
        public virtual IMatcher CreateTdLockingLoadCommittedTypeMatcher()
        {
            return new MatcherProcessor.TdLockingLoadCommittedTypeMatcher();

        }
        public virtual IMatcher CreateTdLockKeywordMatcher()
        {
            return new MatcherProcessor.TdLockKeywordMatcher();

        }
        public virtual IMatcher CreateTdLockingKeywordMatcher()
        {
            return new MatcherProcessor.TdLockingKeywordMatcher();

        }
        /// <summary>
        /// The All option precedes the WithNode option.
        /// </summary>
        public virtual IMatcher CreateTdLoggingErrorsMatcher(OptionMatcher AllPropMatcher, OptionMatcher WithNodePropMatcher)
        {
            return new MatcherProcessor.TdLoggingErrorsMatcher(AllPropMatcher, WithNodePropMatcher);

        }
        /// <summary>
        /// The limit is given as a ChoiceMatcher, so the caller chooses among the limit
        /// alternatives before this call.
        /// </summary>
        public virtual IMatcher CreateTdLoggingWithMatcher(ChoiceMatcher LimitPropMatcher)
        {
            return new MatcherProcessor.TdLoggingWithMatcher(LimitPropMatcher);

        }
        /// <summary>
        /// The column name and type are required. The attributes are a sequence over
        /// TdMacroArgumentAttributes, placed between the optional Lpar and Rpar matchers.
        /// </summary>
        public virtual IMatcher CreateTdMacroArgumentMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher LparPropMatcher, IMatcher ColumnTypePropMatcher, ISeqMatcher<TdMacroArgumentAttributes> ArgumentAttributesPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.TdMacroArgumentMatcher(ColumnNamePropMatcher, LparPropMatcher, ColumnTypePropMatcher, ArgumentAttributesPropMatcher, RparPropMatcher);

        }
        /// <summary>
        /// Each attribute entry pairs an optional leading comma with a required attribute matcher.
        /// </summary>
        public virtual IMatcher CreateTdMacroArgumentAttributesMatcher(OptionMatcher CommaPropMatcher, IMatcher AttributePropMatcher)
        {
            return new MatcherProcessor.TdMacroArgumentAttributesMatcher(CommaPropMatcher, AttributePropMatcher);

        }
        /// <summary>
        /// The macro columns are one sequence over TdMacroArgument, each element shaped like the
        /// argument matcher above.
        /// </summary>
        public virtual IMatcher CreateTdMacroColumnsMatcher(ISeqMatcher<TdMacroArgument> ColumnSequencePropMatcher)
        {
            return new MatcherProcessor.TdMacroColumnsMatcher(ColumnSequencePropMatcher);

        }
        /// <summary>
        /// Same left/not/right pattern as the other binary predicates. Left and Right are both
        /// IMatcher, so their order sets which side each is.
        /// </summary>
        public virtual IMatcher CreateTdMeetsExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.TdMeetsExpressionMatcher(LeftPropMatcher, NotPropMatcher, RightPropMatcher);

        }
        /// <summary>
        /// The keyword and body are required, and the column list between them is optional.
        /// </summary>
        public virtual IMatcher CreateTdMergeInsertStatementMatcher(IMatcher KeywordPropMatcher, OptionMatcher ColumnsPropMatcher, IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.TdMergeInsertStatementMatcher(KeywordPropMatcher, ColumnsPropMatcher, BodyPropMatcher);

        }
        /// <summary>
        /// Eight arguments in constructor order. The target, MergeUsing and SearchCondition
        /// matchers are required. The merge operations are a sequence over ISqlMergeMatchOperation,
        /// and the logging option comes last. Any reordering of the five OptionMatcher slots
        /// compiles but changes which part each matcher is paired with.
        /// </summary>
        public virtual IMatcher CreateTdMergeStatementMatcher(OptionMatcher WithIsolatedLoadingPropMatcher, OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher, OptionMatcher MergeLoggingPropMatcher)
        {
            return new MatcherProcessor.TdMergeStatementMatcher(WithIsolatedLoadingPropMatcher, IntoPropMatcher, TargetPropMatcher, AsCorrelationNamePropMatcher, MergeUsingPropMatcher, SearchConditionPropMatcher, MergeOperationPropMatcher, MergeLoggingPropMatcher);

        }
        /// <summary>
        /// Only the SET list is taken, as a sequence over SqlExpr.
        /// </summary>
        public virtual IMatcher CreateTdMergeUpdStatementMatcher(ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
        {
            return new MatcherProcessor.TdMergeUpdStatementMatcher(SetClauseListPropMatcher);

        }
        /// <summary>
        /// The required expression sits between the Values option and the AsName and ColumNames
        /// options, and all four are forwarded in this order.
        /// </summary>
        public virtual IMatcher CreateTdMergeUsingValuesExpressionMatcher(OptionMatcher ValuesPropMatcher, IMatcher ExpressionPropMatcher, OptionMatcher AsNamePropMatcher, OptionMatcher ColumNamesPropMatcher)
        {
            return new MatcherProcessor.TdMergeUsingValuesExpressionMatcher(ValuesPropMatcher, ExpressionPropMatcher, AsNamePropMatcher, ColumNamesPropMatcher);
        }
    }
}
