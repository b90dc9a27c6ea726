/*
 * Builds matcher objects for Ora syntax-tree nodes. Each virtual Create method takes one matcher
 * per node property and passes them, in the same order, to the constructor of the matching type
 * under MatcherProcessor, then returns it as IMatcher. None of these methods touches a field of
 * the factory or calls another, so they can be called in any order, and every call allocates a new
 * matcher. Property matchers come in four kinds: plain IMatcher, OptionMatcher, ChoiceMatcher, and
 * ISeqMatcher<T> over element type T. A subclass can override any single method to swap the
 * matcher for one node type and leave the rest unchanged.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// All four parameters are OptionMatcher, so passing them to the constructor in a different
        /// order still compiles but binds each matcher to the wrong property. For example, swapping
        /// Natural and Natural2 goes unnoticed by the compiler. Keep the argument order identical
        /// to the parameter order.
        /// </summary>
        public virtual IMatcher CreateOraCrossJoinMatcher(OptionMatcher NaturalPropMatcher, OptionMatcher Natural2PropMatcher, OptionMatcher InnerPropMatcher, OptionMatcher TableReference2PropMatcher)
        {
            // The caller gets back only IMatcher, so code that needs the concrete
            // OraCrossJoinMatcher has to cast. Every method below follows this same pattern.
            return new MatcherProcessor.OraCrossJoinMatcher(NaturalPropMatcher, Natural2PropMatcher, InnerPropMatcher, TableReference2PropMatcher);
        }

        /// <summary>
        /// The whole node is described by one sequence matcher whose elements are OraExprAndAlias.
        /// CreateOraRowPatternMeasuresMatcher takes a sequence matcher of the same element type.
        /// </summary>
        public virtual IMatcher CreateOraExprAliasSequenceMatcher(ISeqMatcher<OraExprAndAlias> ExprAliasSeqPropMatcher)
        {
            return new MatcherProcessor.OraExprAliasSequenceMatcher(ExprAliasSeqPropMatcher);
        }

        /// <summary>
        /// The expression is matched through a ChoiceMatcher and the alias through an
        /// OptionMatcher. The two must not be swapped, because their declared types differ and the
        /// call would fail to compile.
        /// </summary>
        public virtual IMatcher CreateOraExprAndAliasMatcher(ChoiceMatcher ExpressionPropMatcher, OptionMatcher AliasPropMatcher)
        {
            return new MatcherProcessor.OraExprAndAliasMatcher(ExpressionPropMatcher, AliasPropMatcher);
        }

        /// <summary>
        /// DerivedTable is the only plain IMatcher here, while the other single-value properties
        /// take OptionMatcher. The trailing options use a sequence matcher over
        /// ISqlTableFactorOption, the same element type taken by the name-object, only-table and
        /// shards creators.
        /// </summary>
        public virtual IMatcher CreateOraLateralSubqueryMatcher(OptionMatcher LateralPropMatcher, IMatcher DerivedTablePropMatcher, OptionMatcher RestrictionClausePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.OraLateralSubqueryMatcher(LateralPropMatcher, DerivedTablePropMatcher, RestrictionClausePropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateOraModifiedExternalAccessParametersMatcher(IMatcher KeywordPropMatcher, IMatcher FileNamePropMatcher)
        {
            return new MatcherProcessor.OraModifiedExternalAccessParametersMatcher(KeywordPropMatcher, FileNamePropMatcher);
        }

        /// <summary>
        /// Six OptionMatcher parameters in a row, including the left and right parenthesis slots.
        /// Any reordering in the constructor call type-checks silently, so Lpar must stay first and
        /// Rpar last to match the constructor.
        /// </summary>
        public virtual IMatcher CreateOraModifiedExternalTableMatcher(OptionMatcher LparPropMatcher, OptionMatcher DefaultDirectoryPropMatcher, OptionMatcher LocationPropMatcher, OptionMatcher AccessParametersPropMatcher, OptionMatcher RejectPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.OraModifiedExternalTableMatcher(LparPropMatcher, DefaultDirectoryPropMatcher, LocationPropMatcher, AccessParametersPropMatcher, RejectPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// Name is a plain IMatcher and the options a sequence matcher over ISqlTableFactorOption.
        /// The same two-part shape appears in CreateOraShardsClauseMatcher.
        /// </summary>
        public virtual IMatcher CreateOraNameObjectReferenceMatcher(IMatcher NamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.OraNameObjectReferenceMatcher(NamePropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateOraOnlyTableReferenceMatcher(IMatcher TableExpressionPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.OraOnlyTableReferenceMatcher(TableExpressionPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Partition and Partitions are both plain IMatcher with For as an OptionMatcher between
        /// them. The first and third arguments have the same type, so exchanging them would
        /// compile.
        /// </summary>
        public virtual IMatcher CreateOraPartitionExtensionClauseMatcher(IMatcher PartitionPropMatcher, OptionMatcher ForPropMatcher, IMatcher PartitionsPropMatcher)
        {
            return new MatcherProcessor.OraPartitionExtensionClauseMatcher(PartitionPropMatcher, ForPropMatcher, PartitionsPropMatcher);
        }

        /// <summary>
        /// Seven parameters, mixing plain, optional and sequence matchers. The aggregate function
        /// list is a sequence over SqlAggregateExpressionAs, and the With list is a single
        /// OptionMatcher. The three consecutive OptionMatchers at the end are interchangeable to
        /// the compiler, so their order relies only on matching the constructor.
        /// </summary>
        public virtual IMatcher CreateOraPivotOperationMatcher(IMatcher PivotUnpivotPropMatcher, OptionMatcher XmlPropMatcher, ISeqMatcher<SqlAggregateExpressionAs> AggregateFunctionListPropMatcher, IMatcher ForPropMatcher, OptionMatcher WithAggregateFunctionListPropMatcher, OptionMatcher AsDerivedTableNamePropMatcher, OptionMatcher DerivedColumnListPropMatcher)
        {
            return new MatcherProcessor.OraPivotOperationMatcher(PivotUnpivotPropMatcher, XmlPropMatcher, AggregateFunctionListPropMatcher, ForPropMatcher, WithAggregateFunctionListPropMatcher, AsDerivedTableNamePropMatcher, DerivedColumnListPropMatcher);
        }

        public virtual IMatcher CreateOraRowPatternMatcher(IMatcher ElementPropMatcher)
        {
            return new MatcherProcessor.OraRowPatternMatcher(ElementPropMatcher);
        }

        /// <summary>
        /// Pattern and Define are required plain matchers, while partition-by, order-by, measures
        /// and rows-per-match are optional. The define and pattern parts each have their own
        /// creator (CreateOraRowPatternDefineMatcher, CreateOraRowPatternPatternMatcher) whose
        /// returned IMatcher fits these plain slots.
        /// </summary>
        public virtual IMatcher CreateOraRowPatternClauseMatcher(OptionMatcher PartitionByPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher MeasuresPropMatcher, OptionMatcher RowsPerMatchPropMatcher, IMatcher PatternPropMatcher, IMatcher DefinePropMatcher)
        {
            return new MatcherProcessor.OraRowPatternClauseMatcher(PartitionByPropMatcher, OrderByPropMatcher, MeasuresPropMatcher, RowsPerMatchPropMatcher, PatternPropMatcher, DefinePropMatcher);
        }

        /// <summary>
        /// Definitions are matched as a sequence of OraRowPatternDefinition.
        /// CreateOraRowPatternDefinitionMatcher builds the matcher for that node type from a name
        /// and a condition.
        /// </summary>
        public virtual IMatcher CreateOraRowPatternDefineMatcher(ISeqMatcher<OraRowPatternDefinition> DefinitionsPropMatcher)
        {
            return new MatcherProcessor.OraRowPatternDefineMatcher(DefinitionsPropMatcher);
        }

        public virtual IMatcher CreateOraRowPatternDefinitionMatcher(IMatcher NamePropMatcher, IMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.OraRowPatternDefinitionMatcher(NamePropMatcher, ConditionPropMatcher);
        }

        public virtual IMatcher CreateOraRowPatternMeasuresMatcher(ISeqMatcher<OraExprAndAlias> ItemsPropMatcher)
        {
            return new MatcherProcessor.OraRowPatternMeasuresMatcher(ItemsPropMatcher);
        }

        /// <summary>
        /// Terms are a sequence over OraRowPatternTerm. The term creator below takes a required
        /// name and an optional plus marker.
        /// </summary>
        public virtual IMatcher CreateOraRowPatternPatternMatcher(ISeqMatcher<OraRowPatternTerm> TermsPropMatcher)
        {
            return new MatcherProcessor.OraRowPatternPatternMatcher(TermsPropMatcher);
        }

        public virtual IMatcher CreateOraRowPatternRowsPerMatchMatcher(IMatcher PerPropMatcher)
        {
            return new MatcherProcessor.OraRowPatternRowsPerMatchMatcher(PerPropMatcher);
        }

        public virtual IMatcher CreateOraRowPatternTermMatcher(IMatcher NamePropMatcher, OptionMatcher PlusPropMatcher)
        {
            return new MatcherProcessor.OraRowPatternTermMatcher(NamePropMatcher, PlusPropMatcher);
        }

        public virtual IMatcher CreateOraShardsClauseMatcher(IMatcher NamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.OraShardsClauseMatcher(NamePropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Literals go through a ChoiceMatcher, which CreateOraUnPivotInClauseItemMatcher also uses
        /// for its columns, paired with an optional as-literal part.
        /// </summary>
        public virtual IMatcher CreateOraUnPivotInAsLiteralMatcher(ChoiceMatcher LiteralsPropMatcher)
        {
            return new MatcherProcessor.OraUnPivotInAsLiteralMatcher(LiteralsPropMatcher);
        }

        public virtual IMatcher CreateOraUnPivotInClauseItemMatcher(ChoiceMatcher ColumnsPropMatcher, OptionMatcher AsLiteralPropMatcher)
        {
            return new MatcherProcessor.OraUnPivotInClauseItemMatcher(ColumnsPropMatcher, AsLiteralPropMatcher);
        }

        /// <summary>
        /// The three Optional creators each wrap exactly one plain IMatcher, so they add a node
        /// level around an inner matcher rather than taking several properties.
        /// </summary>
        public virtual IMatcher CreateOraOptionalHierarchiesClauseMatcher(IMatcher HierarchiesPropMatcher)
        {
            return new MatcherProcessor.OraOptionalHierarchiesClauseMatcher(HierarchiesPropMatcher);
        }

        public virtual IMatcher CreateOraOptionalModifiedExternalMatcher(IMatcher ModifiedExternalPropMatcher)
        {
            return new MatcherProcessor.OraOptionalModifiedExternalMatcher(ModifiedExternalPropMatcher);
        }

        public virtual IMatcher CreateOraOptionalPartitionExtensionClauseMatcher(IMatcher PartitionPropMatcher)
        {
            return new MatcherProcessor.OraOptionalPartitionExtensionClauseMatcher(PartitionPropMatcher);
        }

        /// <summary>
        /// Every one of the seven properties is an OptionMatcher, so none is required by the
        /// signature, and all seven positions accept each other's arguments. Rollback, Segment and
        /// RollbackSegmentName sit next to each other and are the easiest to misorder.
        /// </summary>
        public virtual IMatcher CreateOraSetTransactionStatementMatcher(OptionMatcher TransactionModePropMatcher, OptionMatcher UsePropMatcher, OptionMatcher RollbackPropMatcher, OptionMatcher SegmentPropMatcher, OptionMatcher RollbackSegmentNamePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher TransactionNamePropMatcher)
        {
            return new MatcherProcessor.OraSetTransactionStatementMatcher(TransactionModePropMatcher, UsePropMatcher, RollbackPropMatcher, SegmentPropMatcher, RollbackSegmentNamePropMatcher, NamePropMatcher, TransactionNamePropMatcher);
        }

        /// <summary>
        /// Takes no arguments, so the matcher has no properties to constrain. A fresh instance is
        /// still created on every call; callers that compare matchers by reference get a different
        /// object each time.
        /// </summary>
        public virtual IMatcher CreateOraSkipLockedMatcher()
        {
            return new MatcherProcessor.OraSkipLockedMatcher();
        }

        /// <summary>
        /// Pairs the wrapped statement matcher with an optional trailing semicolon matcher. The
        /// statement slot is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            return new MatcherProcessor.OraStatMatcher(StatPropMatcher, SemicolonPropMatcher);
        }

        public virtual IMatcher CreateOraSubstitutableAtAllLevelsMatcher(OptionMatcher NotPropMatcher)
        {
            return new MatcherProcessor.OraSubstitutableAtAllLevelsMatcher(NotPropMatcher);
        }

        /// <summary>
        /// Parameterless like CreateOraSkipLockedMatcher and CreateOraWithContextMatcher: nothing
        /// is configured and a new object is returned per call.
        /// </summary>
        public virtual IMatcher CreateOraSystemGeneratedMatcher()
        {
            return new MatcherProcessor.OraSystemGeneratedMatcher();
        }

        public virtual IMatcher CreateOraDropAllOrReuseStorageMatcher(ChoiceMatcher DropAllOrReusePropMatcher)
        {
            return new MatcherProcessor.OraDropAllOrReuseStorageMatcher(DropAllOrReusePropMatcher);
        }

        public virtual IMatcher CreateOraMaterializedViewLogMatcher(IMatcher KeywPropMatcher)
        {
            return new MatcherProcessor.OraMaterializedViewLogMatcher(KeywPropMatcher);
        }

        public virtual IMatcher CreateOraUnusableBeforeMatcher(IMatcher EditionPropMatcher)
        {
            return new MatcherProcessor.OraUnusableBeforeMatcher(EditionPropMatcher);
        }

        public virtual IMatcher CreateOraUnusableBeginningWithMatcher(IMatcher EditionPropMatcher)
        {
            return new MatcherProcessor.OraUnusableBeginningWithMatcher(EditionPropMatcher);
        }

        /// <summary>
        /// Both parts are optional. Their inner node matchers come from
        /// CreateOraUnusableBeforeMatcher and CreateOraUnusableBeginningWithMatcher, each built
        /// from a single edition matcher.
        /// </summary>
        public virtual IMatcher CreateOraUnusableEditionsClauseMatcher(OptionMatcher UnusableBeforePropMatcher, OptionMatcher UnusableBeginningWithPropMatcher)
        {
            return new MatcherProcessor.OraUnusableEditionsClauseMatcher(UnusableBeforePropMatcher, UnusableBeginningWithPropMatcher);
        }

        /// <summary>
        /// The update target is a sequence over ISqlUpdateTarget and the update options a sequence
        /// over SqlUpdateOption. The start and set clause are required, while returning and error
        /// logging are optional. Both sequence parameters have different element types, so the
        /// compiler catches a swap between them.
        /// </summary>
        public virtual IMatcher CreateOraUpdateStatementMatcher(IMatcher UpdateStartPropMatcher, ISeqMatcher<ISqlUpdateTarget> TargetTablePropMatcher, IMatcher SetClausePropMatcher, ISeqMatcher<SqlUpdateOption> UpdateOptionsPropMatcher, OptionMatcher ReturningClausePropMatcher, OptionMatcher ErrorLoggingPropMatcher)
        {
            return new MatcherProcessor.OraUpdateStatementMatcher(UpdateStartPropMatcher, TargetTablePropMatcher, SetClausePropMatcher, UpdateOptionsPropMatcher, ReturningClausePropMatcher, ErrorLoggingPropMatcher);
        }

        /// <summary>
        /// Name target is required, while the partition-or-dblink part and the correlation name are
        /// optional. These last two share OptionMatcher and could be swapped unnoticed.
        /// </summary>
        public virtual IMatcher CreateOraUpdateTargetNameMatcher(IMatcher NameTargetPropMatcher, OptionMatcher PartitionOrDblinkPropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
        {
            return new MatcherProcessor.OraUpdateTargetNameMatcher(NameTargetPropMatcher, PartitionOrDblinkPropMatcher, AsCorrelationNamePropMatcher);
        }

        public virtual IMatcher CreateOraUsageQueueMatcher(OptionMatcher QueuePropMatcher, OptionMatcher UsageNamePropMatcher)
        {
            return new MatcherProcessor.OraUsageQueueMatcher(QueuePropMatcher, UsageNamePropMatcher);
        }

        public virtual IMatcher CreateOraValuesPasswordMatcher(IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.OraValuesPasswordMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Start and end values are both ChoiceMatcher, so either position accepts either argument.
        /// The keyword is a plain matcher placed first.
        /// </summary>
        public virtual IMatcher CreateOraVersionsClauseMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher StartValuePropMatcher, ChoiceMatcher EndValuePropMatcher)
        {
            return new MatcherProcessor.OraVersionsClauseMatcher(KeywordPropMatcher, StartValuePropMatcher, EndValuePropMatcher);
        }

        public virtual IMatcher CreateOraWaitMatcher(IMatcher IntegerPropMatcher)
        {
            return new MatcherProcessor.OraWaitMatcher(IntegerPropMatcher);
        }

        /// <summary>
        /// The calcs clause is a sequence over OraCalcMeasClause. That element type is built by
        /// CreateOraCalcMeasClauseMatcher from a measure name and an expression.
        /// </summary>
        public virtual IMatcher CreateOraAddCalcsClauseMatcher(ISeqMatcher<OraCalcMeasClause> CalcMeasClausePropMatcher)
        {
            return new MatcherProcessor.OraAddCalcsClauseMatcher(CalcMeasClausePropMatcher);
        }

        public virtual IMatcher CreateOraCalcMeasClauseMatcher(IMatcher MeasNamePropMatcher, IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.OraCalcMeasClauseMatcher(MeasNamePropMatcher, ExprPropMatcher);
        }

        public virtual IMatcher CreateOraFilterClauseHierAliasMatcher(IMatcher HierAliasPropMatcher, IMatcher PredicatePropMatcher)
        {
            return new MatcherProcessor.OraFilterClauseHierAliasMatcher(HierAliasPropMatcher, PredicatePropMatcher);
        }

        public virtual IMatcher CreateOraFilterClauseMeasuresMatcher(IMatcher PredicatePropMatcher)
        {
            return new MatcherProcessor.OraFilterClauseMeasuresMatcher(PredicatePropMatcher);
        }

        /// <summary>
        /// Filter clauses are a sequence over OraFilterClause. The hierarchy-alias and measures
        /// creators above take a predicate matcher for their own nodes.
        /// </summary>
        public virtual IMatcher CreateOraFilterClausesMatcher(ISeqMatcher<OraFilterClause> FilterClausePropMatcher)
        {
            return new MatcherProcessor.OraFilterClausesMatcher(FilterClausePropMatcher);
        }

        public virtual IMatcher CreateOraHierarchiesClauseMatcher(IMatcher HierarchiesElementsPropMatcher)
        {
            return new MatcherProcessor.OraHierarchiesClauseMatcher(HierarchiesElementsPropMatcher);
        }

        public virtual IMatcher CreateOraSearchOderNameMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DirecPropMatcher, OptionMatcher NullsFirstLastPropMatcher)
        {
            return new MatcherProcessor.OraSearchOderNameMatcher(ColumnNamePropMatcher, DirecPropMatcher, NullsFirstLastPropMatcher);
        }

        /// <summary>
        /// Only the base name is required; hierarchies, filter and calcs parts are optional. Their
        /// node matchers come from the hierarchies, filter-clauses and add-calcs creators.
        /// </summary>
        public virtual IMatcher CreateOraSubAvClauseMatcher(IMatcher BaseAvNamePropMatcher, OptionMatcher HierarchiesClausePropMatcher, OptionMatcher FilterClausePropMatcher, OptionMatcher AddsCalcsClausePropMatcher)
        {
            return new MatcherProcessor.OraSubAvClauseMatcher(BaseAvNamePropMatcher, HierarchiesClausePropMatcher, FilterClausePropMatcher, AddsCalcsClausePropMatcher);
        }

        public virtual IMatcher CreateOraSubavFactoringClauseMatcher(IMatcher SubavNamePropMatcher, IMatcher SubAvClausePropMatcher)
        {
            return new MatcherProcessor.OraSubavFactoringClauseMatcher(SubavNamePropMatcher, SubAvClausePropMatcher);
        }

        /// <summary>
        /// The CTE list is a sequence over SqlWithElement, and the following statement is a
        /// required plain matcher. The parentheses and declarations are optional. Lpar,
        /// Declarations and Rpar share one type, so their positions depend only on matching the
        /// constructor.
        /// </summary>
        public virtual IMatcher CreateOraWithCteMatcher(OptionMatcher LparPropMatcher, OptionMatcher DeclarationsPropMatcher, ISeqMatcher<SqlWithElement> CTEsPropMatcher, OptionMatcher RparPropMatcher, IMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.OraWithCteMatcher(LparPropMatcher, DeclarationsPropMatcher, CTEsPropMatcher, RparPropMatcher, StatementPropMatcher);
        }

        public virtual IMatcher CreateOraWithContextMatcher()
        {
            return new MatcherProcessor.OraWithContextMatcher();
        }

        /// <summary>
        /// The two options are both OptionMatcher with no distinguishing names beyond their number,
        /// so order is the only thing tying each to its property.
        /// </summary>
        public virtual IMatcher CreateOraWriteClauseMatcher(OptionMatcher Option1PropMatcher, OptionMatcher Option2PropMatcher)
        {
            return new MatcherProcessor.OraWriteClauseMatcher(Option1PropMatcher, Option2PropMatcher);
        }

        /// <summary>
        /// The column definition is required, the returning sequence is optional, and the trailing
        /// elements are a sequence over SqlXmlRegularColumnDefinitionOption.
        /// </summary>
        public virtual IMatcher CreateOraXmlRegularColumnDefinitionMatcher(IMatcher ColumnDefinitionPropMatcher, OptionMatcher ReturningSeqPropMatcher, ISeqMatcher<SqlXmlRegularColumnDefinitionOption> ElementPropMatcher)
        {
            return new MatcherProcessor.OraXmlRegularColumnDefinitionMatcher(ColumnDefinitionPropMatcher, ReturningSeqPropMatcher, ElementPropMatcher);
        }

        /// <summary>
        /// The Q and U string literal creators have the same signature and differ only in the
        /// constructed type.
        /// </summary>
        public virtual IMatcher CreateOraQStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.OraQStringLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateOraUStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.OraUStringLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateOraLengthUnitMatcher(IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.OraLengthUnitMatcher(KeywordPropMatcher);
        }

        public virtual IMatcher CreateOraLongRawTypeMatcher(OptionMatcher RawPropMatcher)
        {
            return new MatcherProcessor.OraLongRawTypeMatcher(RawPropMatcher);
        }

        public virtual IMatcher CreateOraNumberPrecisionWithoutParenthesisMatcher(IMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher)
        {
            return new MatcherProcessor.OraNumberPrecisionWithoutParenthesisMatcher(PrecisionPropMatcher, ScalePropMatcher);
        }

        public virtual IMatcher CreateOraPrecisionDecimalsMatcher(IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.OraPrecisionDecimalsMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// The defined form carries a value matcher; CreateOraPrecisionIntegerUndefinedMatcher
        /// takes nothing, so it puts no constraint on any value.
        /// </summary>
        public virtual IMatcher CreateOraPrecisionIntegerDefinedMatcher(IMatcher ValuePropMatcher)
        {
            return new MatcherProcessor.OraPrecisionIntegerDefinedMatcher(ValuePropMatcher);
        }

        public virtual IMatcher CreateOraPrecisionIntegerUndefinedMatcher()
        {
            return new MatcherProcessor.OraPrecisionIntegerUndefinedMatcher();
        }

        public virtual IMatcher CreateOraStringTypeMatcher(IMatcher SizePropMatcher)
        {
            return new MatcherProcessor.OraStringTypeMatcher(SizePropMatcher);
        }

        public virtual IMatcher CreateOraSysPrefixMatcher()
        {
            return new MatcherProcessor.OraSysPrefixMatcher();
        }

        /// <summary>
        /// Sys is optional and the type alias required. The optional part's node matcher can come
        /// from the parameterless CreateOraSysPrefixMatcher.
        /// </summary>
        public virtual IMatcher CreateOraUriTypeMatcher(OptionMatcher SysPropMatcher, IMatcher TypeAliasPropMatcher)
        {
            return new MatcherProcessor.OraUriTypeMatcher(SysPropMatcher, TypeAliasPropMatcher);
        }

        /// <summary>
        /// The with-or-without keyword and the time zone are required, while Local is optional.
        /// </summary>
        public virtual IMatcher CreateOraWithLocalTimeZoneMatcher(IMatcher WithOrWithoutKeywordPropMatcher, OptionMatcher LocalPropMatcher, IMatcher TimeZonePropMatcher)
        {
            return new MatcherProcessor.OraWithLocalTimeZoneMatcher(WithOrWithoutKeywordPropMatcher, LocalPropMatcher, TimeZonePropMatcher);
        }

        /// <summary>
        /// This and the next four creators have identical parameter lists, differing only in the
        /// MatcherProcessor type they construct. When copying or editing one, make sure the
        /// constructed type is changed too, since the compiler cannot tell them apart by arguments.
        /// </summary>
        public virtual IMatcher CreateOraWrappedFunctionHeadingMatcher(OptionMatcher OrPropMatcher, OptionMatcher REPLACEPropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.OraWrappedFunctionHeadingMatcher(OrPropMatcher, REPLACEPropMatcher, EditionableKeywordPropMatcher, NamePropMatcher);
        }

        public virtual IMatcher CreateOraWrappedPackageBodyHeadingMatcher(OptionMatcher OrPropMatcher, OptionMatcher REPLACEPropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.OraWrappedPackageBodyHeadingMatcher(OrPropMatcher, REPLACEPropMatcher, EditionableKeywordPropMatcher, NamePropMatcher);
        }

        public virtual IMatcher CreateOraWrappedPackageHeadingMatcher(OptionMatcher OrPropMatcher, OptionMatcher REPLACEPropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.OraWrappedPackageHeadingMatcher(OrPropMatcher, REPLACEPropMatcher, EditionableKeywordPropMatcher, NamePropMatcher);
        }

        public virtual IMatcher CreateOraWrappedProcedureHeadingMatcher(OptionMatcher OrPropMatcher, OptionMatcher REPLACEPropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.OraWrappedProcedureHeadingMatcher(OrPropMatcher, REPLACEPropMatcher, EditionableKeywordPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Takes the same optional or, replace and editionable matchers and required name as the
        /// other wrapped-heading creators. It builds the type-body variant.
        /// </summary>
        public virtual IMatcher CreateOraWrappedTypeBodyHeadingMatcher(OptionMatcher OrPropMatcher, OptionMatcher REPLACEPropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.OraWrappedTypeBodyHeadingMatcher(OrPropMatcher, REPLACEPropMatcher, EditionableKeywordPropMatcher, NamePropMatcher);
        }
    }
}
