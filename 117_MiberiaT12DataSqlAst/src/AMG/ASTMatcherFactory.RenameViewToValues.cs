/*
 * Builds composable matchers for one group of dialect AST node kinds, one factory method per kind.
 * Each method takes one matcher per property of its node and passes them, unchanged and in the
 * same order, to that node's matcher constructor. It returns the new object typed as IMatcher.
 * Property matchers are declared as IMatcher, OptionMatcher, ChoiceMatcher or ISeqMatcher<T>, and
 * the C# compiler rejects an argument of the wrong shape. The factory holds no fields, so calls
 * need no particular order, and nothing is cached: every call builds a fresh matcher.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using static Miberia.T12Data.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.T12Data.Sql.Ast.AMG;

public partial class ASTMatcherFactory
{
    /// <summary>
    /// Every method here is virtual, so a subclass can override one node kind's factory to return a
    /// different matcher while the rest stay as they are. The three property matchers go
    /// positionally to the constructor: old name, the rename keyword part, then the new name.
    /// Swapping two arguments of the same IMatcher type still compiles but attaches each matcher to
    /// the wrong property.
    /// </summary>
    public virtual IMatcher CreateTdRenameViewMatcher(
        IMatcher OldNamePropMatcher,
        IMatcher RenameAsToPropMatcher,
        IMatcher NewNamePropMatcher) 
    {
        // No null check happens here. A null property matcher is forwarded as is, and what it
        // means is left to the constructed matcher.
        return new TdRenameViewMatcher(
            OldNamePropMatcher,
            RenameAsToPropMatcher,
            NewNamePropMatcher);
    }

    /// <summary>
    /// A parameterless factory like this one builds a matcher with no child matchers, so the node
    /// kind can only be matched as a whole. A new instance is returned on every call, so two
    /// results are never the same object reference.
    /// </summary>
    public virtual IMatcher CreateTdReplaceMacroStartMatcher() 
    {
        return new TdReplaceMacroStartMatcher();
    }

    public virtual IMatcher CreateTdReplaceProcedureStartMatcher() 
    {
        return new TdReplaceProcedureStartMatcher();
    }

    public virtual IMatcher CreateTdReturningSequenceMatcher() 
    {
        return new TdReturningSequenceMatcher();
    }

    /// <summary>
    /// The first argument is a plain IMatcher, while the locator and character-set arguments must
    /// be OptionMatcher instances. A general IMatcher cannot be passed for those two without first
    /// wrapping it in an OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateTdReturnsDataTypeMatcher(
        IMatcher DataTypePropMatcher,
        OptionMatcher LocatorIndicationPropMatcher,
        OptionMatcher CharacterSetPhrasePropMatcher) 
    {
        return new TdReturnsDataTypeMatcher(
            DataTypePropMatcher,
            LocatorIndicationPropMatcher,
            CharacterSetPhrasePropMatcher);
    }

    public virtual IMatcher CreateTdReturnsStyleClauseMatcher(
        IMatcher NamePropMatcher) 
    {
        return new TdReturnsStyleClauseMatcher(
            NamePropMatcher);
    }

    public virtual IMatcher CreateTdRollBackLiteralMatcher(
        IMatcher AbortMessagePropMatcher) 
    {
        return new TdRollBackLiteralMatcher(
            AbortMessagePropMatcher);
    }

    public virtual IMatcher CreateTdRowKeywordMatcher() 
    {
        return new TdRowKeywordMatcher();
    }

    /// <summary>
    /// Four OptionMatcher arguments come first and a ChoiceMatcher for the sample value comes last,
    /// matching the constructor's parameter order. Because the first four share one type, the
    /// compiler cannot catch a swap between them. The order must be kept exactly in step with the
    /// constructor.
    /// </summary>
    public virtual IMatcher CreateTdSampleClauseMatcher(
        OptionMatcher WithPropMatcher,
        OptionMatcher ReplacementPropMatcher,
        OptionMatcher RandomizedPropMatcher,
        OptionMatcher AllocationPropMatcher,
        ChoiceMatcher SampleValuePropMatcher) 
    {
        return new TdSampleClauseMatcher(
            WithPropMatcher,
            ReplacementPropMatcher,
            RandomizedPropMatcher,
            AllocationPropMatcher,
            SampleValuePropMatcher);
    }

    /// <summary>
    /// The expression list is matched as a sequence through ISeqMatcher&lt;SqlExpr&gt;, so the
    /// element type is fixed to SqlExpr at compile time. The whole sequence is handed over as one
    /// argument rather than as separate element matchers.
    /// </summary>
    public virtual IMatcher CreateTdSampleSequenceMatcher(
        ISeqMatcher<SqlExpr> ExprPropMatcher) 
    {
        return new TdSampleSequenceMatcher(
            ExprPropMatcher);
    }

    /// <summary>
    /// Takes a single condition matcher and a sequence matcher over the SqlExpr list that follows
    /// it. Both are passed in that order.
    /// </summary>
    public virtual IMatcher CreateTdSampleWhenMatcher(
        IMatcher ConditionPropMatcher,
        ISeqMatcher<SqlExpr> ThenListPropMatcher) 
    {
        return new TdSampleWhenMatcher(
            ConditionPropMatcher,
            ThenListPropMatcher);
    }

    public virtual IMatcher CreateTdSchemaPropertyMatcher(
        IMatcher PropertyNamePropMatcher,
        IMatcher PropertyValuePropMatcher) 
    {
        return new TdSchemaPropertyMatcher(
            PropertyNamePropMatcher,
            PropertyValuePropMatcher);
    }

    /// <summary>
    /// The properties list is typed as ISeqMatcher&lt;TdSchemaProperty&gt;. Its element matchers
    /// are therefore the kind built by CreateTdSchemaPropertyMatcher above, which pairs a name
    /// matcher with a value matcher.
    /// </summary>
    public virtual IMatcher CreateTdSchemaWithMatcher(
        ISeqMatcher<TdSchemaProperty> PropertiesPropMatcher) 
    {
        return new TdSchemaWithMatcher(
            PropertiesPropMatcher);
    }

    /// <summary>
    /// Three sequence matchers, one each for start options, result columns and trailing clauses.
    /// Each has its own element type, so the compiler rejects passing them in the wrong order.
    /// </summary>
    public virtual IMatcher CreateTdSelectBodyMatcher(
        ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher,
        ISeqMatcher<SqlExpr> ColumnsPropMatcher,
        ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher) 
    {
        return new TdSelectBodyMatcher(
            StartOptionsPropMatcher,
            ColumnsPropMatcher,
            SelectBodyClausesPropMatcher);
    }

    /// <summary>
    /// Mixes two required IMatcher arguments with three OptionMatcher arguments for order-by,
    /// offset and fetch-first. The same three trailing option matchers appear, in the same order,
    /// in CreateTdTemporalSelectMatcher below.
    /// </summary>
    public virtual IMatcher CreateTdSelectConsumeMatcher(
        IMatcher OnePropMatcher,
        IMatcher SelectBodyPropMatcher,
        OptionMatcher OrderByPropMatcher,
        OptionMatcher ResultOffsetPropMatcher,
        OptionMatcher FetchFirstClausePropMatcher) 
    {
        return new TdSelectConsumeMatcher(
            OnePropMatcher,
            SelectBodyPropMatcher,
            OrderByPropMatcher,
            ResultOffsetPropMatcher,
            FetchFirstClausePropMatcher);
    }

    public virtual IMatcher CreateTdServerCharacterSetMatcher(
        IMatcher AliasPropMatcher) 
    {
        return new TdServerCharacterSetMatcher(
            AliasPropMatcher);
    }

    public virtual IMatcher CreateTdSetQuantifierUniqueMatcher() 
    {
        return new TdSetQuantifierUniqueMatcher();
    }

    /// <summary>
    /// Left, dot and right are all plain IMatcher, so their positional order is the only thing that
    /// binds each matcher to its property.
    /// </summary>
    public virtual IMatcher CreateTdSetVariablesDotNameMatcher(
        IMatcher LeftPropMatcher,
        IMatcher DotPropMatcher,
        IMatcher RightPropMatcher) 
    {
        return new TdSetVariablesDotNameMatcher(
            LeftPropMatcher,
            DotPropMatcher,
            RightPropMatcher);
    }

    public virtual IMatcher CreateTdShowMapMatcher(
        OptionMatcher InXmlPropMatcher,
        IMatcher NamePropMatcher) 
    {
        return new TdShowMapMatcher(
            InXmlPropMatcher,
            NamePropMatcher);
    }

    public virtual IMatcher CreateTdShowStatementMatcher(
        IMatcher ObjectPropMatcher,
        IMatcher NamePropMatcher) 
    {
        return new TdShowStatementMatcher(
            ObjectPropMatcher,
            NamePropMatcher);
    }

    /// <summary>
    /// Takes two OptionMatcher arguments before the required name matcher. CreateTdShowMapMatcher
    /// takes only the first option and the name, in the same relative order.
    /// </summary>
    public virtual IMatcher CreateTdShowTableMatcher(
        OptionMatcher InXmlPropMatcher,
        OptionMatcher TemporaryPropMatcher,
        IMatcher NamePropMatcher) 
    {
        return new TdShowTableMatcher(
            InXmlPropMatcher,
            TemporaryPropMatcher,
            NamePropMatcher);
    }

    public virtual IMatcher CreateTdSingleColumnPartitioningMatcher(
        IMatcher NamePropMatcher) 
    {
        return new TdSingleColumnPartitioningMatcher(
            NamePropMatcher);
    }

    public virtual IMatcher CreateTdSizeAssignMatcher(
        IMatcher SizeValuePropMatcher) 
    {
        return new TdSizeAssignMatcher(
            SizeValuePropMatcher);
    }

    /// <summary>
    /// Here the index-all property is an ISeqMatcher&lt;TdCollectExpr&gt; in the second position.
    /// The index-at-end variant below instead takes it as an OptionMatcher in the last position, so
    /// the two factories cannot share an argument list.
    /// </summary>
    public virtual IMatcher CreateTdDropStatisticsMatcher(
        IMatcher StatisticsPropMatcher,
        ISeqMatcher<TdCollectExpr> IndexAllPropMatcher,
        OptionMatcher OnPropMatcher,
        IMatcher CollectOnTemporaryPropMatcher) 
    {
        return new TdDropStatisticsMatcher(
            StatisticsPropMatcher,
            IndexAllPropMatcher,
            OnPropMatcher,
            CollectOnTemporaryPropMatcher);
    }

    /// <summary>
    /// The statistics, on and temporary arguments match the first, third and fourth arguments of
    /// CreateTdDropStatisticsMatcher. Index-all moves to the end and changes type from sequence to
    /// option.
    /// </summary>
    public virtual IMatcher CreateTdDropStatisticsIndexAtEndMatcher(
        IMatcher StatisticsPropMatcher,
        OptionMatcher OnPropMatcher,
        IMatcher CollectOnTemporaryPropMatcher,
        OptionMatcher IndexAllPropMatcher) 
    {
        return new TdDropStatisticsIndexAtEndMatcher(
            StatisticsPropMatcher,
            OnPropMatcher,
            CollectOnTemporaryPropMatcher,
            IndexAllPropMatcher);
    }

    public virtual IMatcher CreateTdForQueryMatcher(
        IMatcher QueryIdPropMatcher) 
    {
        return new TdForQueryMatcher(
            QueryIdPropMatcher);
    }

    /// <summary>
    /// Current and on are OptionMatcher, while the collect-on-temporary matcher is a required
    /// IMatcher. This is the same shape as the shared tail of the drop-statistics factories.
    /// </summary>
    public virtual IMatcher CreateTdHelpStatisticsMatcher(
        OptionMatcher CurrentPropMatcher,
        OptionMatcher OnPropMatcher,
        IMatcher CollectOnTemporaryPropMatcher) 
    {
        return new TdHelpStatisticsMatcher(
            CurrentPropMatcher,
            OnPropMatcher,
            CollectOnTemporaryPropMatcher);
    }

    /// <summary>
    /// Seven arguments in total, and only the id argument is a plain IMatcher; the other six are
    /// OptionMatcher. Because six arguments share one type, a reordering would compile and silently
    /// attach matchers to the wrong properties.
    /// </summary>
    public virtual IMatcher CreateTdHelpStatisticsQcdMatcher(
        OptionMatcher CurrentPropMatcher,
        OptionMatcher OnPropMatcher,
        OptionMatcher NamePropMatcher,
        IMatcher IdPropMatcher,
        OptionMatcher ForQueryPropMatcher,
        OptionMatcher SampleIdPropMatcher,
        OptionMatcher UsingModifiedPropMatcher) 
    {
        return new TdHelpStatisticsQcdMatcher(
            CurrentPropMatcher,
            OnPropMatcher,
            NamePropMatcher,
            IdPropMatcher,
            ForQueryPropMatcher,
            SampleIdPropMatcher,
            UsingModifiedPropMatcher);
    }

    /// <summary>
    /// The sample id is an OptionMatcher and the statistics id a required IMatcher. The node this
    /// matcher targets appears as the sample-id property in the help and show statistics QCD
    /// factories.
    /// </summary>
    public virtual IMatcher CreateTdSampleIdMatcher(
        OptionMatcher SampleIdPropMatcher,
        IMatcher StatisticsIdPropMatcher) 
    {
        return new TdSampleIdMatcher(
            SampleIdPropMatcher,
            StatisticsIdPropMatcher);
    }

    /// <summary>
    /// The seven arguments go straight through in declaration order. The statistics and
    /// collect-on-temporary matchers are the only required ones; the remaining five are
    /// OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateTdShowStatisticsMatcher(
        OptionMatcher InXmlOptionPropMatcher,
        OptionMatcher SummaryPropMatcher,
        OptionMatcher CurrentPropMatcher,
        IMatcher StatisticsPropMatcher,
        OptionMatcher ValuesSequencePropMatcher,
        OptionMatcher IndexAllPropMatcher,
        IMatcher CollectOnTemporaryPropMatcher) 
    {
        return new TdShowStatisticsMatcher(
            InXmlOptionPropMatcher,
            SummaryPropMatcher,
            CurrentPropMatcher,
            StatisticsPropMatcher,
            ValuesSequencePropMatcher,
            IndexAllPropMatcher,
            CollectOnTemporaryPropMatcher);
    }

    /// <summary>
    /// The first five arguments repeat the show-statistics shape minus summary and current. They
    /// are followed by the id, for-query, sample-id and using-modified matchers seen in
    /// CreateTdHelpStatisticsQcdMatcher.
    /// </summary>
    public virtual IMatcher CreateTdShowStatisticsQCDMatcher(
        OptionMatcher InXmlOptionPropMatcher,
        IMatcher StatisticsPropMatcher,
        OptionMatcher ValuesSequencePropMatcher,
        OptionMatcher IndexAllPropMatcher,
        IMatcher CollectOnTemporaryPropMatcher,
        IMatcher IdPropMatcher,
        OptionMatcher ForQueryPropMatcher,
        OptionMatcher SampleIdPropMatcher,
        OptionMatcher UsingModifiedPropMatcher) 
    {
        return new TdShowStatisticsQCDMatcher(
            InXmlOptionPropMatcher,
            StatisticsPropMatcher,
            ValuesSequencePropMatcher,
            IndexAllPropMatcher,
            CollectOnTemporaryPropMatcher,
            IdPropMatcher,
            ForQueryPropMatcher,
            SampleIdPropMatcher,
            UsingModifiedPropMatcher);
    }

    /// <summary>
    /// Takes no arguments and returns a new matcher on each call. It suits the using-modified slot
    /// of the QCD factories once wrapped as an OptionMatcher there.
    /// </summary>
    public virtual IMatcher CreateTdUsingModifiedMatcher() 
    {
        return new TdUsingModifiedMatcher();
    }

    public virtual IMatcher CreateTdStatisticsKeywordMatcher() 
    {
        return new TdStatisticsKeywordMatcher();
    }

    public virtual IMatcher CreateTdStatKeywordMatcher() 
    {
        return new TdStatKeywordMatcher();
    }

    public virtual IMatcher CreateTdStorageFormatMatcher(
        OptionMatcher BinaryOptionPropMatcher,
        OptionMatcher DatasetStorageFormatPropMatcher) 
    {
        return new TdStorageFormatMatcher(
            BinaryOptionPropMatcher,
            DatasetStorageFormatPropMatcher);
    }

    public virtual IMatcher CreateTdSysExecSqlCallMatcher(
        IMatcher RoutineInvocationPropMatcher) 
    {
        return new TdSysExecSqlCallMatcher(
            RoutineInvocationPropMatcher);
    }

    /// <summary>
    /// The temporal abort, delete, insert, merge and update factories share one shape: an optional
    /// leading time matcher and then a required matcher for the wrapped statement.
    /// </summary>
    public virtual IMatcher CreateTdTemporalAbortMatcher(
        OptionMatcher TimeOptionExpressionPropMatcher,
        IMatcher AbortPropMatcher) 
    {
        return new TdTemporalAbortMatcher(
            TimeOptionExpressionPropMatcher,
            AbortPropMatcher);
    }

    /// <summary>
    /// The column identifier, period type and time matchers are required. The not-null and as
    /// matchers between them are OptionMatcher, so the required and optional arguments alternate in
    /// position.
    /// </summary>
    public virtual IMatcher CreateTdTemporalColumnMatcher(
        IMatcher ColumnIdentPropMatcher,
        IMatcher PeriodTypePropMatcher,
        OptionMatcher NotNullPropMatcher,
        OptionMatcher AasPropMatcher,
        IMatcher TimePropMatcher) 
    {
        return new TdTemporalColumnMatcher(
            ColumnIdentPropMatcher,
            PeriodTypePropMatcher,
            NotNullPropMatcher,
            AasPropMatcher,
            TimePropMatcher);
    }

    public virtual IMatcher CreateTdTemporalDeleteMatcher(
        OptionMatcher ValidTimePropMatcher,
        IMatcher DeletePropMatcher) 
    {
        return new TdTemporalDeleteMatcher(
            ValidTimePropMatcher,
            DeletePropMatcher);
    }

    public virtual IMatcher CreateTdTemporalInsertMatcher(
        OptionMatcher ValidTimePropMatcher,
        IMatcher InsertPropMatcher) 
    {
        return new TdTemporalInsertMatcher(
            ValidTimePropMatcher,
            InsertPropMatcher);
    }

    public virtual IMatcher CreateTdTemporalMergeMatcher(
        OptionMatcher ValidTimePropMatcher,
        IMatcher MergePropMatcher) 
    {
        return new TdTemporalMergeMatcher(
            ValidTimePropMatcher,
            MergePropMatcher);
    }

    /// <summary>
    /// The select matcher is required and sits between the optional time expression and the three
    /// optional trailing clause matchers.
    /// </summary>
    public virtual IMatcher CreateTdTemporalSelectMatcher(
        OptionMatcher TimeOptionExpressionPropMatcher,
        IMatcher SelectPropMatcher,
        OptionMatcher OrderByPropMatcher,
        OptionMatcher ResultOffsetPropMatcher,
        OptionMatcher FetchFirstClausePropMatcher) 
    {
        return new TdTemporalSelectMatcher(
            TimeOptionExpressionPropMatcher,
            SelectPropMatcher,
            OrderByPropMatcher,
            ResultOffsetPropMatcher,
            FetchFirstClausePropMatcher);
    }

    /// <summary>
    /// The constraint characteristics are matched as a sequence of ISqlConstraintCharacteristics.
    /// The leading name and time expression are options and the table constraint itself is
    /// required.
    /// </summary>
    public virtual IMatcher CreateTdTemporalTableConstraintDefinitionMatcher(
        OptionMatcher ConstraintNameDefinitionPropMatcher,
        OptionMatcher TimeOptionExpressionPropMatcher,
        IMatcher TableConstraintPropMatcher,
        ISeqMatcher<ISqlConstraintCharacteristics> ConstraintCharacteristicsPropMatcher) 
    {
        return new TdTemporalTableConstraintDefinitionMatcher(
            ConstraintNameDefinitionPropMatcher,
            TimeOptionExpressionPropMatcher,
            TableConstraintPropMatcher,
            ConstraintCharacteristicsPropMatcher);
    }

    public virtual IMatcher CreateTdTemporalUpdateMatcher(
        OptionMatcher ValidTimePropMatcher,
        IMatcher UpdatePropMatcher) 
    {
        return new TdTemporalUpdateMatcher(
            ValidTimePropMatcher,
            UpdatePropMatcher);
    }

    public virtual IMatcher CreateTdTemporaryMatcher(
        OptionMatcher TemporaryPropMatcher,
        IMatcher TableOrIndexNamePropMatcher) 
    {
        return new TdTemporaryMatcher(
            TemporaryPropMatcher,
            TableOrIndexNamePropMatcher);
    }

    public virtual IMatcher CreateTdTimeDateWZControlMatcher(
        IMatcher TimeDateNumberPropMatcher) 
    {
        return new TdTimeDateWZControlMatcher(
            TimeDateNumberPropMatcher);
    }

    /// <summary>
    /// All five arguments are OptionMatcher, so the node can be matched with any subset of its
    /// parts constrained. Their order must follow the constructor exactly because the compiler
    /// cannot tell them apart.
    /// </summary>
    public virtual IMatcher CreateTdTimeOptionAsOfMatcher(
        OptionMatcher AasPropMatcher,
        OptionMatcher OfPropMatcher,
        OptionMatcher TimeExpressionPropMatcher,
        OptionMatcher QueryExpressionPropMatcher,
        OptionMatcher AliasNamePropMatcher) 
    {
        return new TdTimeOptionAsOfMatcher(
            AasPropMatcher,
            OfPropMatcher,
            TimeExpressionPropMatcher,
            QueryExpressionPropMatcher,
            AliasNamePropMatcher);
    }

    /// <summary>
    /// Two time-option matchers sit on either side of the and matcher, with as-of last. All four
    /// are OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateTdTimeOptionExpressionMatcher(
        OptionMatcher TdTimeOption1PropMatcher,
        OptionMatcher AndPropMatcher,
        OptionMatcher TdTimeOption2PropMatcher,
        OptionMatcher AsOfPropMatcher) 
    {
        return new TdTimeOptionExpressionMatcher(
            TdTimeOption1PropMatcher,
            AndPropMatcher,
            TdTimeOption2PropMatcher,
            AsOfPropMatcher);
    }

    public virtual IMatcher CreateTdTimeOptionTransactionTimeMatcher(
        OptionMatcher KeywordPropMatcher,
        IMatcher TransactiontimePropMatcher,
        OptionMatcher AsOfPropMatcher) 
    {
        return new TdTimeOptionTransactionTimeMatcher(
            KeywordPropMatcher,
            TransactiontimePropMatcher,
            AsOfPropMatcher);
    }

    /// <summary>
    /// Five OptionMatcher arguments in keyword, valid time, period literal, period constructor and
    /// as-of order. The transaction-time variant above instead requires its middle matcher as a
    /// plain IMatcher.
    /// </summary>
    public virtual IMatcher CreateTdTimeOptionValidTimeMatcher(
        OptionMatcher KeywordPropMatcher,
        OptionMatcher ValidTimePropMatcher,
        OptionMatcher PeriodLiteralPropMatcher,
        OptionMatcher PeriodConstructorPropMatcher,
        OptionMatcher AsOfPropMatcher) 
    {
        return new TdTimeOptionValidTimeMatcher(
            KeywordPropMatcher,
            ValidTimePropMatcher,
            PeriodLiteralPropMatcher,
            PeriodConstructorPropMatcher,
            AsOfPropMatcher);
    }

    public virtual IMatcher CreateTdTimestampExpressionMatcher(
        OptionMatcher WithTimeZonePropMatcher,
        IMatcher ExprPropMatcher) 
    {
        return new TdTimestampExpressionMatcher(
            WithTimeZonePropMatcher,
            ExprPropMatcher);
    }

    public virtual IMatcher CreateTdTimeZoneExpressionMatcher(
        IMatcher ValuePropMatcher) 
    {
        return new TdTimeZoneExpressionMatcher(
            ValuePropMatcher);
    }

    /// <summary>
    /// The value matcher is required and the percent matcher optional. The two top-set value
    /// factories that follow each wrap a single value matcher.
    /// </summary>
    public virtual IMatcher CreateTdTopSetQuantifierMatcher(
        IMatcher ValuePropMatcher,
        OptionMatcher PercentPropMatcher) 
    {
        return new TdTopSetQuantifierMatcher(
            ValuePropMatcher,
            PercentPropMatcher);
    }

    public virtual IMatcher CreateTdTopSetValueHostParameterMatcher(
        IMatcher ValuePropMatcher) 
    {
        return new TdTopSetValueHostParameterMatcher(
            ValuePropMatcher);
    }

    public virtual IMatcher CreateTdTopSetValueLiteralExprMatcher(
        IMatcher ValuePropMatcher) 
    {
        return new TdTopSetValueLiteralExprMatcher(
            ValuePropMatcher);
    }

    public virtual IMatcher CreateTdTrimOperandsMatcher(
        OptionMatcher SpecificationPropMatcher,
        OptionMatcher CharsetPropMatcher,
        IMatcher SourcePropMatcher) 
    {
        return new TdTrimOperandsMatcher(
            SpecificationPropMatcher,
            CharsetPropMatcher,
            SourcePropMatcher);
    }

    public virtual IMatcher CreateTdUnicodeCharacterNameMatcher(
        IMatcher NamePropMatcher,
        IMatcher EscapeSpecifierPropMatcher) 
    {
        return new TdUnicodeCharacterNameMatcher(
            NamePropMatcher,
            EscapeSpecifierPropMatcher);
    }

    public virtual IMatcher CreateTdUnicodeConcatenationMatcher(
        ISeqMatcher<SqlExpr> ValuesPropMatcher,
        IMatcher EscapeSpecifierPropMatcher) 
    {
        return new TdUnicodeConcatenationMatcher(
            ValuesPropMatcher,
            EscapeSpecifierPropMatcher);
    }

    public virtual IMatcher CreateTdUnPivotInAsLiteralMatcher(
        IMatcher LiteralPropMatcher) 
    {
        return new TdUnPivotInAsLiteralMatcher(
            LiteralPropMatcher);
    }

    /// <summary>
    /// Columns are a ChoiceMatcher, so one matcher covers the alternative forms the columns
    /// property can take. The as-literal part is an OptionMatcher, typically the kind built by
    /// CreateTdUnPivotInAsLiteralMatcher.
    /// </summary>
    public virtual IMatcher CreateTdUnpivotInItemMatcher(
        ChoiceMatcher ColumnsPropMatcher,
        OptionMatcher AsLiteralPropMatcher) 
    {
        return new TdUnpivotInItemMatcher(
            ColumnsPropMatcher,
            AsLiteralPropMatcher);
    }

    public virtual IMatcher CreateTdUsingNameValuesMatcher(
        ISeqMatcher<TdUsingSpec> UsingSpecsPropMatcher) 
    {
        return new TdUsingNameValuesMatcher(
            UsingSpecsPropMatcher);
    }

    /// <summary>
    /// The parentheses are OptionMatcher and surround a sequence of column matchers. A separate
    /// sequence of statement matchers comes last.
    /// </summary>
    public virtual IMatcher CreateTdUsingRequestModifierMatcher(
        OptionMatcher LparPropMatcher,
        ISeqMatcher<TdUsingRequestModifierColumn> ColumnElementsPropMatcher,
        OptionMatcher RparPropMatcher,
        ISeqMatcher<ISqlStatement> StatementRequestPropMatcher) 
    {
        return new TdUsingRequestModifierMatcher(
            LparPropMatcher,
            ColumnElementsPropMatcher,
            RparPropMatcher,
            StatementRequestPropMatcher);
    }

    /// <summary>
    /// Six arguments: name and data type are required, the parentheses and deferred-locator part
    /// are options, and attributes form an ISeqMatcher&lt;TdDataTypeAttribute&gt;.
    /// </summary>
    public virtual IMatcher CreateTdUsingRequestModifierColumnMatcher(
        IMatcher NamePropMatcher,
        OptionMatcher LparPropMatcher,
        IMatcher DataTypePropMatcher,
        OptionMatcher RparPropMatcher,
        ISeqMatcher<TdDataTypeAttribute> AttributesPropMatcher,
        OptionMatcher AsDefferredLocatorPropMatcher) 
    {
        return new TdUsingRequestModifierColumnMatcher(
            NamePropMatcher,
            LparPropMatcher,
            DataTypePropMatcher,
            RparPropMatcher,
            AttributesPropMatcher,
            AsDefferredLocatorPropMatcher);
    }

    public virtual IMatcher CreateTdUsingSpecMatcher(
        IMatcher NamePropMatcher,
        ISeqMatcher<SqlExpr> ExpressionListPropMatcher) 
    {
        return new TdUsingSpecMatcher(
            NamePropMatcher,
            ExpressionListPropMatcher);
    }

    /// <summary>
    /// Valid time, transaction time and system time each get a parameterless factory that returns a
    /// new keyword matcher on every call.
    /// </summary>
    public virtual IMatcher CreateTdValidTimeMatcher() 
    {
        return new TdValidTimeMatcher();
    }

    public virtual IMatcher CreateTdTransactionTimeMatcher() 
    {
        return new TdTransactionTimeMatcher();
    }

    public virtual IMatcher CreateTdSystemTimeMatcher() 
    {
        return new TdSystemTimeMatcher();
    }

    /// <summary>
    /// Takes no arguments and returns a fresh matcher each time, like the other keyword factories
    /// in this group.
    /// </summary>
    public virtual IMatcher CreateTdValuesMatcher() 
    {
        return new TdValuesMatcher();
    }
}
