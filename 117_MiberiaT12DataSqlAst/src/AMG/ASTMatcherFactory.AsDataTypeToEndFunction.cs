/*
 * Builds matcher objects for the Td-prefixed AST node kinds. Each virtual Create method takes one
 * property matcher per node property and passes them, in parameter order, to the constructor of
 * the matcher class of the same name nested in MatcherProcessor. It returns the new object as
 * IMatcher. The factory keeps no state of its own, so the methods can be called in any order and
 * every call yields a new matcher. Results are IMatcher, so one Create call's output can be fed
 * into an IMatcher parameter of another to match nested nodes. A subclass can override a single
 * method to swap in a different matcher for one node kind.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using System.Collections.Immutable;
    using Zenletia.Common.Tools.Matching;
    
    
    public partial class ASTMatcherFactory
    {
        
        /// <summary>
        /// DataTypeAttributePropMatcher is typed OptionMatcher, so a plain IMatcher will not
        /// compile in that position. No argument is checked here: a null property matcher reaches
        /// the constructor unchanged, and what happens then depends on that constructor.
        /// </summary>
        public virtual IMatcher CreateTdAsDataTypeMatcher(IMatcher DataTypePropMatcher, OptionMatcher DataTypeAttributePropMatcher)
        {
            // The concrete TdAsDataTypeMatcher type is hidden behind IMatcher, so callers that
            // need its own members must cast. Every other Create method in this class hides its
            // concrete type the same way.
            return new MatcherProcessor.TdAsDataTypeMatcher(DataTypePropMatcher, DataTypeAttributePropMatcher);
        }
        
        /// <summary>
        /// The single property is typed ChoiceMatcher rather than IMatcher, so only a ChoiceMatcher
        /// instance is accepted here.
        /// </summary>
        public virtual IMatcher CreateTdAsDeferredLocatorMatcher(ChoiceMatcher DeferredOrLocatorPropMatcher)
        {
            return new MatcherProcessor.TdAsDeferredLocatorMatcher(DeferredOrLocatorPropMatcher);
        }
        
        /// <summary>
        /// Left and Right share the type IMatcher, so swapping the two arguments still compiles.
        /// The left-hand pattern would then be handed to the constructor's right slot and the other
        /// way round.
        /// </summary>
        public virtual IMatcher CreateTdAssignmentStatMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.TdAssignmentStatMatcher(LeftPropMatcher, RightPropMatcher);
        }
        
        public virtual IMatcher CreateTdAssignNumberMatcher(IMatcher NumberPropMatcher)
        {
            return new MatcherProcessor.TdAssignNumberMatcher(NumberPropMatcher);
        }
        
        public virtual IMatcher CreateTdAtNameExprMatcher(IMatcher IdentifierPropMatcher)
        {
            return new MatcherProcessor.TdAtNameExprMatcher(IdentifierPropMatcher);
        }
        
        public virtual IMatcher CreateTdAutoCompressMatcher(OptionMatcher NoPropMatcher)
        {
            return new MatcherProcessor.TdAutoCompressMatcher(NoPropMatcher);
        }
        
        /// <summary>
        /// The sequence matcher is parameterised by ISqlStatement from Miberia.AnsiSql.AST, so an
        /// ISeqMatcher built for another element type does not fit this parameter.
        /// </summary>
        public virtual IMatcher CreateTdBeginEndRequestMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher)
        {
            return new MatcherProcessor.TdBeginEndRequestMatcher(StatementsPropMatcher);
        }
        
        /// <summary>
        /// No property matchers are taken, so there is nothing to configure per call. Each call
        /// still allocates a fresh TdBTMatcher, and overriding this method is the way to change
        /// what it returns.
        /// </summary>
        public virtual IMatcher CreateTdBTMatcher()
        {
            return new MatcherProcessor.TdBTMatcher();
        }
        
        public virtual IMatcher CreateTdByMultipleColumnsMatcher(IMatcher IndexColumnsPropMatcher)
        {
            return new MatcherProcessor.TdByMultipleColumnsMatcher(IndexColumnsPropMatcher);
        }
        
        /// <summary>
        /// Takes a sequence matcher over SqlExpr for the conditional expressions, followed by an
        /// OptionMatcher for NoCaseUnknown. The constructor gets them in that same order.
        /// </summary>
        public virtual IMatcher CreateTdCaseNMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ConditionalExpressionsPropMatcher, OptionMatcher NoCaseUnknownPropMatcher)
        {
            return new MatcherProcessor.TdCaseNMatcher(ConditionalExpressionsPropMatcher, NoCaseUnknownPropMatcher);
        }
        
        /// <summary>
        /// ColumnAttributesPropMatcher is a sequence matcher whose element type is
        /// ISqlColumnDefinitionOption, while the target type is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdCastTargetTypeMatcher(IMatcher TypeTargetPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnAttributesPropMatcher)
        {
            return new MatcherProcessor.TdCastTargetTypeMatcher(TypeTargetPropMatcher, ColumnAttributesPropMatcher);
        }
        
        public virtual IMatcher CreateTdCharacterStringLiteralMatcher(OptionMatcher CharacterSetPropMatcher, IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.TdCharacterStringLiteralMatcher(CharacterSetPropMatcher, LiteralPropMatcher);
        }
        
        public virtual IMatcher CreateTdCircumflexOperatorMatcher()
        {
            return new MatcherProcessor.TdCircumflexOperatorMatcher();
        }
        
        public virtual IMatcher CreateTdCMMatcher()
        {
            return new MatcherProcessor.TdCMMatcher();
        }
        
        /// <summary>
        /// Seven arguments are passed positionally. CollectStatPropMatcher and
        /// CollectStat2PropMatcher are both ISeqMatcher&lt;TdCollectExpr&gt;, so exchanging them
        /// compiles silently: with arguments (a, b, c, s1, t, s2, f), s1 reaches the constructor's
        /// fourth slot and s2 its sixth.
        /// </summary>
        public virtual IMatcher CreateTdCollectMatcher(OptionMatcher SummaryPropMatcher, IMatcher StatisticsPropMatcher, OptionMatcher CollectUsingPropMatcher, ISeqMatcher<TdCollectExpr> CollectStatPropMatcher, IMatcher CollectOnTemporaryPropMatcher, ISeqMatcher<TdCollectExpr> CollectStat2PropMatcher, OptionMatcher FromOptionPropMatcher)
        {
            return new MatcherProcessor.TdCollectMatcher(SummaryPropMatcher, StatisticsPropMatcher, CollectUsingPropMatcher, CollectStatPropMatcher, CollectOnTemporaryPropMatcher, CollectStat2PropMatcher, FromOptionPropMatcher);
        }
        
        public virtual IMatcher CreateTdCollectColumnMatcher(IMatcher ColumnOptionsPropMatcher)
        {
            return new MatcherProcessor.TdCollectColumnMatcher(ColumnOptionsPropMatcher);
        }
        
        /// <summary>
        /// The names AasPropMatcher and StatiticsNamePropMatcher are forwarded as they stand. The
        /// first must be an OptionMatcher and the second any IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdCollectColumnAsStatisticsMatcher(OptionMatcher AasPropMatcher, IMatcher StatiticsNamePropMatcher)
        {
            return new MatcherProcessor.TdCollectColumnAsStatisticsMatcher(AasPropMatcher, StatiticsNamePropMatcher);
        }
        
        /// <summary>
        /// Takes a sequence matcher over TdCollectColumnSequenceData plus the same OptionMatcher
        /// AsStatisticPropMatcher that the single-data variant below takes.
        /// </summary>
        public virtual IMatcher CreateTdCollectColumnMultipleDataMatcher(ISeqMatcher<TdCollectColumnSequenceData> SequenceDataPropMatcher, OptionMatcher AsStatisticPropMatcher)
        {
            return new MatcherProcessor.TdCollectColumnMultipleDataMatcher(SequenceDataPropMatcher, AsStatisticPropMatcher);
        }
        
        public virtual IMatcher CreateTdCollectColumnPartitionMatcher()
        {
            return new MatcherProcessor.TdCollectColumnPartitionMatcher();
        }
        
        public virtual IMatcher CreateTdCollectColumnSequenceDataMatcher(ChoiceMatcher SequenceDataPropMatcher)
        {
            return new MatcherProcessor.TdCollectColumnSequenceDataMatcher(SequenceDataPropMatcher);
        }
        
        /// <summary>
        /// Differs from the multiple-data variant in taking a ChoiceMatcher instead of a sequence
        /// matcher as its first argument. Both variants put the AsStatistic option second.
        /// </summary>
        public virtual IMatcher CreateTdCollectColumnSingleDataMatcher(ChoiceMatcher SingleDataPropMatcher, OptionMatcher AsStatisticPropMatcher)
        {
            return new MatcherProcessor.TdCollectColumnSingleDataMatcher(SingleDataPropMatcher, AsStatisticPropMatcher);
        }
        
        /// <summary>
        /// The parameter is named SatisticsNamePropMatcher, which differs from the
        /// StatiticsNamePropMatcher name used above. Either way it is passed straight through.
        /// </summary>
        public virtual IMatcher CreateTdCollectColumnStatisticsMatcher(IMatcher SatisticsNamePropMatcher)
        {
            return new MatcherProcessor.TdCollectColumnStatisticsMatcher(SatisticsNamePropMatcher);
        }
        
        public virtual IMatcher CreateTdCollectFromOptionMatcher(IMatcher TableOrIndexPropMatcher, OptionMatcher ColumnPropMatcher)
        {
            return new MatcherProcessor.TdCollectFromOptionMatcher(TableOrIndexPropMatcher, ColumnPropMatcher);
        }
        
        /// <summary>
        /// UniquePropMatcher comes before IndexNamePropMatcher in both the parameter list and the
        /// constructor call.
        /// </summary>
        public virtual IMatcher CreateTdCollectIndexMatcher(OptionMatcher UniquePropMatcher, IMatcher IndexNamePropMatcher)
        {
            return new MatcherProcessor.TdCollectIndexMatcher(UniquePropMatcher, IndexNamePropMatcher);
        }
        
        public virtual IMatcher CreateTdCollectIndexDefinitionMatcher(IMatcher IndexDefinitionPropMatcher)
        {
            return new MatcherProcessor.TdCollectIndexDefinitionMatcher(IndexDefinitionPropMatcher);
        }
        
        /// <summary>
        /// Eight arguments are passed in order. The first three (Summary, Statistics, CollectUsing)
        /// and the last one (FromOption) line up with CreateTdCollectMatcher. Six of the eight are
        /// OptionMatcher, so swapping any two of them compiles.
        /// </summary>
        public virtual IMatcher CreateTdCollectStatisticsAlternateOptimizerFormMatcher(OptionMatcher SummaryPropMatcher, IMatcher StatisticsPropMatcher, OptionMatcher CollectUsingPropMatcher, OptionMatcher OnPropMatcher, OptionMatcher TemporaryOrVolatilePropMatcher, IMatcher TableOrIndexNamePropMatcher, OptionMatcher ColumnOrIndexPropMatcher, OptionMatcher FromOptionPropMatcher)
        {
            return new MatcherProcessor.TdCollectStatisticsAlternateOptimizerFormMatcher(SummaryPropMatcher, StatisticsPropMatcher, CollectUsingPropMatcher, OnPropMatcher, TemporaryOrVolatilePropMatcher, TableOrIndexNamePropMatcher, ColumnOrIndexPropMatcher, FromOptionPropMatcher);
        }
        
        public virtual IMatcher CreateTdCollectUsingMatcher(ISeqMatcher<TdCollectUsingOptions> UsingOptionsPropMatcher)
        {
            return new MatcherProcessor.TdCollectUsingMatcher(UsingOptionsPropMatcher);
        }
        
        /// <summary>
        /// Has the same signature as CreateTdCollectUsingMaxValueLengthOptionMatcher: three
        /// OptionMatchers named System, Number and ForCurrent. Calling the wrong one of the two
        /// compiles and yields the other matcher type.
        /// </summary>
        public virtual IMatcher CreateTdCollectUsingMaxIntervalsOptionMatcher(OptionMatcher SystemPropMatcher, OptionMatcher NumberPropMatcher, OptionMatcher ForCurrentPropMatcher)
        {
            return new MatcherProcessor.TdCollectUsingMaxIntervalsOptionMatcher(SystemPropMatcher, NumberPropMatcher, ForCurrentPropMatcher);
        }
        
        public virtual IMatcher CreateTdCollectUsingMaxValueLengthOptionMatcher(OptionMatcher SystemPropMatcher, OptionMatcher NumberPropMatcher, OptionMatcher ForCurrentPropMatcher)
        {
            return new MatcherProcessor.TdCollectUsingMaxValueLengthOptionMatcher(SystemPropMatcher, NumberPropMatcher, ForCurrentPropMatcher);
        }
        
        /// <summary>
        /// Five OptionMatchers are forwarded in order System, No, Number, Percent, ForCurrent. The
        /// threshold variant below has the same shape except that its fourth argument is
        /// DaysOrPercent.
        /// </summary>
        public virtual IMatcher CreateTdCollectUsingSampleOptionMatcher(OptionMatcher SystemPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher NumberPropMatcher, OptionMatcher PercentPropMatcher, OptionMatcher ForCurrentPropMatcher)
        {
            return new MatcherProcessor.TdCollectUsingSampleOptionMatcher(SystemPropMatcher, NoPropMatcher, NumberPropMatcher, PercentPropMatcher, ForCurrentPropMatcher);
        }
        
        /// <summary>
        /// The fourth position holds DaysOrPercentPropMatcher, and all five arguments are
        /// OptionMatcher. A misplaced argument still compiles and reaches the wrong constructor
        /// slot.
        /// </summary>
        public virtual IMatcher CreateTdCollectUsingThresholdOptionMatcher(OptionMatcher SystemPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher NumberPropMatcher, OptionMatcher DaysOrPercentPropMatcher, OptionMatcher ForCurrentPropMatcher)
        {
            return new MatcherProcessor.TdCollectUsingThresholdOptionMatcher(SystemPropMatcher, NoPropMatcher, NumberPropMatcher, DaysOrPercentPropMatcher, ForCurrentPropMatcher);
        }
        
        /// <summary>
        /// Parameterless, like CreateTdPercentKeywordMatcher below. The result is IMatcher, not
        /// OptionMatcher, so it cannot be passed directly as an OptionMatcher argument to another
        /// Create method.
        /// </summary>
        public virtual IMatcher CreateTdDaysKeywordMatcher()
        {
            return new MatcherProcessor.TdDaysKeywordMatcher();
        }
        
        public virtual IMatcher CreateTdPercentKeywordMatcher()
        {
            return new MatcherProcessor.TdPercentKeywordMatcher();
        }
        
        public virtual IMatcher CreateTdColumnDefinitionDefaultMatcher(IMatcher DefaultClausePropMatcher)
        {
            return new MatcherProcessor.TdColumnDefinitionDefaultMatcher(DefaultClausePropMatcher);
        }
        
        public virtual IMatcher CreateTdColumnKeywordMatcher()
        {
            return new MatcherProcessor.TdColumnKeywordMatcher();
        }
        
        /// <summary>
        /// The sequence matcher's element type is TdColumnPartitionDefinition. The parameter name
        /// TColumnPartitionDefinitionsPropMatcher is forwarded unchanged as the second constructor
        /// argument.
        /// </summary>
        public virtual IMatcher CreateTdColumnPartitionMatcher(OptionMatcher AllButPropMatcher, ISeqMatcher<TdColumnPartitionDefinition> TColumnPartitionDefinitionsPropMatcher)
        {
            return new MatcherProcessor.TdColumnPartitionMatcher(AllButPropMatcher, TColumnPartitionDefinitionsPropMatcher);
        }
        
        /// <summary>
        /// Three arguments: the middle one is a plain IMatcher between two OptionMatchers, so only
        /// the two OptionMatchers could be swapped without a compile error.
        /// </summary>
        public virtual IMatcher CreateTdColumnPartitionDefinitionMatcher(OptionMatcher ColumnOrRowPropMatcher, IMatcher MultipleColumnsPropMatcher, OptionMatcher AutoCompressPropMatcher)
        {
            return new MatcherProcessor.TdColumnPartitionDefinitionMatcher(ColumnOrRowPropMatcher, MultipleColumnsPropMatcher, AutoCompressPropMatcher);
        }
        
        public virtual IMatcher CreateTdSystemKeywordMatcher()
        {
            return new MatcherProcessor.TdSystemKeywordMatcher();
        }
        
        public virtual IMatcher CreateTdColumnsDefinitionPathMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.TdColumnsDefinitionPathMatcher(ExprPropMatcher);
        }
        
        public virtual IMatcher CreateTdColumnsForOrdinalityMatcher(IMatcher ColumnNamePropMatcher)
        {
            return new MatcherProcessor.TdColumnsForOrdinalityMatcher(ColumnNamePropMatcher);
        }
        
        /// <summary>
        /// The compound name is matched through a sequence matcher over SqlName from
        /// Miberia.AnsiSql.AST. This is the only property the constructor receives.
        /// </summary>
        public virtual IMatcher CreateTdCompoundNameMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlName> NameSequencePropMatcher)
        {
            return new MatcherProcessor.TdCompoundNameMatcher(NameSequencePropMatcher);
        }
        
        /// <summary>
        /// ForeignTableNamePropMatcher and NamePropMatcher are both IMatcher. Their order decides
        /// which one the constructor uses for which property.
        /// </summary>
        public virtual IMatcher CreateTdConnectorMatcher(IMatcher ForeignTableNamePropMatcher, IMatcher NamePropMatcher, OptionMatcher AsClausePropMatcher)
        {
            return new MatcherProcessor.TdConnectorMatcher(ForeignTableNamePropMatcher, NamePropMatcher, AsClausePropMatcher);
        }
        
        /// <summary>
        /// All three arguments are IMatcher, so any permutation of storage format, schema name and
        /// schema value compiles. Only the order shown reaches the constructor as intended.
        /// </summary>
        public virtual IMatcher CreateTdCreateDatasetSchemaMatcher(IMatcher StorageFormatPropMatcher, IMatcher SchemaNamePropMatcher, IMatcher SchemaValuePropMatcher)
        {
            return new MatcherProcessor.TdCreateDatasetSchemaMatcher(StorageFormatPropMatcher, SchemaNamePropMatcher, SchemaValuePropMatcher);
        }
        
        /// <summary>
        /// The error table name is optional (OptionMatcher) while the data table name is a required
        /// IMatcher. No and Rls follow as OptionMatchers.
        /// </summary>
        public virtual IMatcher CreateTdCreateErrorTableMatcher(OptionMatcher ErrorTableNamePropMatcher, IMatcher DataTableNamePropMatcher, OptionMatcher NoPropMatcher, OptionMatcher RlsPropMatcher)
        {
            return new MatcherProcessor.TdCreateErrorTableMatcher(ErrorTableNamePropMatcher, DataTableNamePropMatcher, NoPropMatcher, RlsPropMatcher);
        }
        
        /// <summary>
        /// Six arguments are forwarded positionally, and IndexColumns and TableName are adjacent
        /// IMatchers. Passing (n, o, cols, tbl, by, ord) gives the constructor cols third and tbl
        /// fourth.
        /// </summary>
        public virtual IMatcher CreateTdCreateHashIndexMatcher(IMatcher HashIndexNamePropMatcher, OptionMatcher HashIndexOptionsPropMatcher, IMatcher IndexColumnsPropMatcher, IMatcher TableNamePropMatcher, OptionMatcher ByColumnsPropMatcher, OptionMatcher OrderingPropMatcher)
        {
            return new MatcherProcessor.TdCreateHashIndexMatcher(HashIndexNamePropMatcher, HashIndexOptionsPropMatcher, IndexColumnsPropMatcher, TableNamePropMatcher, ByColumnsPropMatcher, OrderingPropMatcher);
        }
        
        public virtual IMatcher CreateTdCreateIndexMatcher(ISeqMatcher<TdIndex> IndexDefinitionsPropMatcher, IMatcher OnTemporaryPropMatcher)
        {
            return new MatcherProcessor.TdCreateIndexMatcher(IndexDefinitionsPropMatcher, OnTemporaryPropMatcher);
        }
        
        /// <summary>
        /// System_DefinedPropMatcher is forwarded as it stands. The indexes are matched by a
        /// sequence matcher over TdIndexDefinitionOrPartition, which is the last argument.
        /// </summary>
        public virtual IMatcher CreateTdCreateJoinIndexMatcher(OptionMatcher System_DefinedPropMatcher, IMatcher JoinIndexNamePropMatcher, OptionMatcher JoinIndexOptionsPropMatcher, OptionMatcher TemporalQualifierPropMatcher, IMatcher SelectQueryPropMatcher, ISeqMatcher<TdIndexDefinitionOrPartition> IndexesPropMatcher)
        {
            return new MatcherProcessor.TdCreateJoinIndexMatcher(System_DefinedPropMatcher, JoinIndexNamePropMatcher, JoinIndexOptionsPropMatcher, TemporalQualifierPropMatcher, SelectQueryPropMatcher, IndexesPropMatcher);
        }
        
        /// <summary>
        /// MacroStartPropMatcher is a plain IMatcher, so the parameterless result of
        /// CreateTdCreateMacroStartMatcher below fits it by type. The macro body is a sequence
        /// matcher over ISqlStatement.
        /// </summary>
        public virtual IMatcher CreateTdCreateMacroMatcher(IMatcher MacroStartPropMatcher, IMatcher MacroNamePropMatcher, OptionMatcher MacroColumnsPropMatcher, OptionMatcher UsingRequestModifierPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> SqlStatementPropMatcher)
        {
            return new MatcherProcessor.TdCreateMacroMatcher(MacroStartPropMatcher, MacroNamePropMatcher, MacroColumnsPropMatcher, UsingRequestModifierPropMatcher, SqlStatementPropMatcher);
        }
        
        public virtual IMatcher CreateTdCreateMacroStartMatcher()
        {
            return new MatcherProcessor.TdCreateMacroStartMatcher();
        }
        
        /// <summary>
        /// Sparse map name, contiguous map name and amp map are all IMatcher. Because the types
        /// give no protection, the argument order alone decides which property each one is matched
        /// against.
        /// </summary>
        public virtual IMatcher CreateTdCreateMapMatcher(IMatcher SparseMapNamePropMatcher, IMatcher ContiguousMapNamePropMatcher, IMatcher AmpMapPropMatcher)
        {
            return new MatcherProcessor.TdCreateMapMatcher(SparseMapNamePropMatcher, ContiguousMapNamePropMatcher, AmpMapPropMatcher);
        }
        
        public virtual IMatcher CreateTdCreateViewAsOfMatcher(IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.TdCreateViewAsOfMatcher(ExpressionPropMatcher);
        }
        
        public virtual IMatcher CreateTdCreateZoneMatcher(IMatcher NamePropMatcher, OptionMatcher ZoneRootPropMatcher)
        {
            return new MatcherProcessor.TdCreateZoneMatcher(NamePropMatcher, ZoneRootPropMatcher);
        }
        
        /// <summary>
        /// Parameterless, as is the caller-destination variant below. Neither returns an
        /// OptionMatcher, so neither fits DestinationPropMatcher in CreateTdCursorWithReturnMatcher
        /// without a conversion.
        /// </summary>
        public virtual IMatcher CreateTdCursorToClientDestinationMatcher()
        {
            return new MatcherProcessor.TdCursorToClientDestinationMatcher();
        }
        
        public virtual IMatcher CreateTdCursorToCallerDestinationMatcher()
        {
            return new MatcherProcessor.TdCursorToCallerDestinationMatcher();
        }
        
        /// <summary>
        /// OnlyPropMatcher and DestinationPropMatcher are both OptionMatcher and reach the
        /// constructor in that order.
        /// </summary>
        public virtual IMatcher CreateTdCursorWithReturnMatcher(OptionMatcher OnlyPropMatcher, OptionMatcher DestinationPropMatcher)
        {
            return new MatcherProcessor.TdCursorWithReturnMatcher(OnlyPropMatcher, DestinationPropMatcher);
        }
        
        public virtual IMatcher CreateTdDateCastCurlyBracesMatcher(IMatcher DateLiteralPropMatcher)
        {
            return new MatcherProcessor.TdDateCastCurlyBracesMatcher(DateLiteralPropMatcher);
        }
        
        public virtual IMatcher CreateTdDateExpressionMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.TdDateExpressionMatcher(ExprPropMatcher);
        }
        
        public virtual IMatcher CreateTdDeferredByNameMatcher(OptionMatcher ByPropMatcher, OptionMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdDeferredByNameMatcher(ByPropMatcher, NamePropMatcher);
        }
        
        /// <summary>
        /// Every one of the eight parameters is an OptionMatcher, so any reordering compiles. For
        /// (w, db, u, t, f, wh, us, a), the constructor must receive TableName fourth and Where
        /// sixth, exactly as listed.
        /// </summary>
        public virtual IMatcher CreateTdDeleteMatcher(OptionMatcher WithIsolatedLoadingPropMatcher, OptionMatcher DatabasePropMatcher, OptionMatcher UserPropMatcher, OptionMatcher TableNamePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher AllPropMatcher)
        {
            return new MatcherProcessor.TdDeleteMatcher(WithIsolatedLoadingPropMatcher, DatabasePropMatcher, UserPropMatcher, TableNamePropMatcher, FromPropMatcher, WherePropMatcher, UsingPropMatcher, AllPropMatcher);
        }
        
        /// <summary>
        /// The period name and the begin/end columns are required IMatchers, while the Aas and
        /// ValidOrTransaction matchers are OptionMatchers.
        /// </summary>
        public virtual IMatcher CreateTdDerivedPeriodColumnMatcher(IMatcher PeriodNamePropMatcher, IMatcher BeginEndColumnsPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher ValidOrTransactionPropMatcher)
        {
            return new MatcherProcessor.TdDerivedPeriodColumnMatcher(PeriodNamePropMatcher, BeginEndColumnsPropMatcher, AasPropMatcher, ValidOrTransactionPropMatcher);
        }
        
        public virtual IMatcher CreateTdDropConstraintMatcher(IMatcher IdentPropMatcher)
        {
            return new MatcherProcessor.TdDropConstraintMatcher(IdentPropMatcher);
        }
        
        public virtual IMatcher CreateTdDropErrorTableMatcher(IMatcher DataTableNamePropMatcher)
        {
            return new MatcherProcessor.TdDropErrorTableMatcher(DataTableNamePropMatcher);
        }
        
        public virtual IMatcher CreateTdDropHashIndexMatcher(IMatcher IndexNamePropMatcher)
        {
            return new MatcherProcessor.TdDropHashIndexMatcher(IndexNamePropMatcher);
        }
        
        /// <summary>
        /// Takes a sequence matcher over TdDropIndexDefinition, then an optional ordering, then a
        /// required IMatcher for the temporary part, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTdDropIndexMatcher(ISeqMatcher<TdDropIndexDefinition> IndexDefinitionsPropMatcher, OptionMatcher OrderingPropMatcher, IMatcher OnTemporaryPropMatcher)
        {
            return new MatcherProcessor.TdDropIndexMatcher(IndexDefinitionsPropMatcher, OrderingPropMatcher, OnTemporaryPropMatcher);
        }
        
        public virtual IMatcher CreateTdDropJoinIndexMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdDropJoinIndexMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateTdDropMacroMatcher(IMatcher MacroNamePropMatcher)
        {
            return new MatcherProcessor.TdDropMacroMatcher(MacroNamePropMatcher);
        }
        
        public virtual IMatcher CreateTdDropMapMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdDropMapMatcher(NamePropMatcher);
        }
        
        /// <summary>
        /// TemporaryPropMatcher and AllPropMatcher are both OptionMatcher on either side of the
        /// required name matcher. Swapping them compiles.
        /// </summary>
        public virtual IMatcher CreateTdDropTableMatcher(OptionMatcher TemporaryPropMatcher, IMatcher NamePropMatcher, OptionMatcher AllPropMatcher)
        {
            return new MatcherProcessor.TdDropTableMatcher(TemporaryPropMatcher, NamePropMatcher, AllPropMatcher);
        }
        
        public virtual IMatcher CreateTdDropZoneMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.TdDropZoneMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateTdEachRangeSizeMatcher(IMatcher RangeSizePropMatcher)
        {
            return new MatcherProcessor.TdEachRangeSizeMatcher(RangeSizePropMatcher);
        }
        
        public virtual IMatcher CreateTdEchoMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.TdEchoMatcher(LiteralPropMatcher);
        }
        
        /// <summary>
        /// The only property is the optional CommaPropMatcher, so this matcher is configured by
        /// that one OptionMatcher alone.
        /// </summary>
        public virtual IMatcher CreateTdEmptyExprMatcher(OptionMatcher CommaPropMatcher)
        {
            return new MatcherProcessor.TdEmptyExprMatcher(CommaPropMatcher);
        }
        
        public virtual IMatcher CreateTdEncodingXmlMatcher(IMatcher EncodingNamePropMatcher)
        {
            return new MatcherProcessor.TdEncodingXmlMatcher(EncodingNamePropMatcher);
        }
        
        /// <summary>
        /// The period expression is a required IMatcher and IsFunctionPropMatcher an OptionMatcher.
        /// Like every method here, this one returns a new instance and keeps no reference to it.
        /// </summary>
        public virtual IMatcher CreateTdEndFunctionMatcher(IMatcher PeriodExpressionPropMatcher, OptionMatcher IsFunctionPropMatcher)
        {
            return new MatcherProcessor.TdEndFunctionMatcher(PeriodExpressionPropMatcher, IsFunctionPropMatcher);
        }
    }
}
