/*
 * Builds matchers for SQL AST nodes: trigger transition variables and events, data types such as
 * time, timestamp, struct, array and large-object types, UPDATE statements, and window clauses,
 * frames and specifications. Every method creates a new MatcherProcessor matcher for one node kind
 * and forwards its sub-matchers unchanged and in declared order. The factory keeps no state, and
 * each call returns a fresh object. A caller builds a matcher tree bottom-up: it first creates the
 * matchers for a node's properties, then hands them to the factory method for the parent node. The
 * methods are virtual, so a subclass can replace the matcher for a single node kind and inherit
 * all the others.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// The row sub-matcher is typed OptionMatcher, while the NEW/OLD and AS-clause sub-matchers
        /// accept any IMatcher. A caller must therefore supply an OptionMatcher for the row part,
        /// and passing a plain IMatcher there does not compile.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRowTransitionVariableMatcher(Zenletia.Common.Tools.Matching.IMatcher NewOrOldPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RowPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher)
        {
            return new MatcherProcessor.SqlRowTransitionVariableMatcher(NewOrOldPropMatcher, RowPropMatcher, AsClausePropMatcher);
        }
        /// <summary>
        /// The table variant has the same shape as the row variant above but has no row parameter,
        /// so its constructor receives only two sub-matchers.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTableTransitionMatcher(Zenletia.Common.Tools.Matching.IMatcher NewOrOldPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AsClausePropMatcher)
        {
            return new MatcherProcessor.SqlTableTransitionMatcher(NewOrOldPropMatcher, AsClausePropMatcher);
        }
        /// <summary>
        /// The delete and insert event matchers take no sub-matchers, whereas the update event
        /// below receives one OptionMatcher for its OF-columns property.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDeleteTriggerEventMatcher()
        {
            return new MatcherProcessor.SqlDeleteTriggerEventMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInsertTriggerEventMatcher()
        {
            return new MatcherProcessor.SqlInsertTriggerEventMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateTriggerEventMatcher(Zenletia.Common.Tools.Matching.OptionMatcher OfColumnsPropMatcher)
        {
            return new MatcherProcessor.SqlUpdateTriggerEventMatcher(OfColumnsPropMatcher);
        }
        /// <summary>
        /// The array type wraps a single element data-type matcher. Since that matcher can itself
        /// come from this factory, nested array types are built by calling this method on its own
        /// result.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlArrayTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.SqlArrayTypeMatcher(DataTypePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlAtTimeZoneMatcher(Zenletia.Common.Tools.Matching.IMatcher SpecifierPropMatcher)
        {
            return new MatcherProcessor.SqlAtTimeZoneMatcher(SpecifierPropMatcher);
        }
        /// <summary>
        /// The character type is a required IMatcher and the size is an OptionMatcher. The two
        /// arguments are forwarded in that order, so the parameter types stop them from being
        /// swapped at a call site.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlCharacterVaryingTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher CharacterTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.SqlCharacterVaryingTypeMatcher(CharacterTypePropMatcher, SizePropMatcher);
        }
        /// <summary>
        /// All four parameters are OptionMatcher, so the compiler cannot catch two of them passed
        /// in the wrong position. The constructor receives precision, comma, scale and length unit
        /// in exactly that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDataTypeSizeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LengthUnitPropMatcher)
        {
            return new MatcherProcessor.SqlDataTypeSizeMatcher(PrecisionPropMatcher, CommaPropMatcher, ScalePropMatcher, LengthUnitPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDateMatcher()
        {
            return new MatcherProcessor.SqlDateMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDateTimeDataTypeMatcher()
        {
            return new MatcherProcessor.SqlDateTimeDataTypeMatcher();
        }
        /// <summary>
        /// Both the primary and the time-zone matcher are required IMatchers. Pass the time-zone
        /// part as the second argument, for example a matcher from CreateSqlAtTimeZoneMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDateTimeFactorMatcher(Zenletia.Common.Tools.Matching.IMatcher PrimaryPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher)
        {
            return new MatcherProcessor.SqlDateTimeFactorMatcher(PrimaryPropMatcher, TimeZonePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDateTimeTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher DateTimePropMatcher)
        {
            return new MatcherProcessor.SqlDateTimeTypeMatcher(DateTimePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlDoublePrecisionTypeMatcher()
        {
            return new MatcherProcessor.SqlDoublePrecisionTypeMatcher();
        }
        /// <summary>
        /// The time zone comes first and the interval second, which is the reverse of how the words
        /// usually read. The constructor receives them in this same order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlIntervalTimeZoneSpecifierMatcher(Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher, Zenletia.Common.Tools.Matching.IMatcher IntervalPropMatcher)
        {
            return new MatcherProcessor.SqlIntervalTimeZoneSpecifierMatcher(TimeZonePropMatcher, IntervalPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlIntervalTypeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IntervalQualifierPropMatcher)
        {
            return new MatcherProcessor.SqlIntervalTypeMatcher(IntervalQualifierPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLargeObjectTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher LargeObjectTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.SqlLargeObjectTypeMatcher(LargeObjectTypePropMatcher, SizePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLiteralPrecisionMatcher(Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher)
        {
            return new MatcherProcessor.SqlLiteralPrecisionMatcher(PrecisionPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLocalTimeZoneSpecifierMatcher()
        {
            return new MatcherProcessor.SqlLocalTimeZoneSpecifierMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLongTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher)
        {
            return new MatcherProcessor.SqlLongTypeMatcher(AliasPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlMaxArgumentMatcher()
        {
            return new MatcherProcessor.SqlMaxArgumentMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNationalCharacterLargeObjectTypeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.SqlNationalCharacterLargeObjectTypeMatcher(SizePropMatcher);
        }
        /// <summary>
        /// Only the CHAR/CHARACTER part is required; the varying and size parts are both
        /// OptionMatcher and can be swapped without a compile error.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNationalCharCharacterTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher CharCharacterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VaryingPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SizePropMatcher)
        {
            return new MatcherProcessor.SqlNationalCharCharacterTypeMatcher(CharCharacterPropMatcher, VaryingPropMatcher, SizePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSimpleDataTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypeAliasPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypeSizePropMatcher)
        {
            return new MatcherProcessor.SqlSimpleDataTypeMatcher(TypeAliasPropMatcher, DataTypeSizePropMatcher);
        }
        /// <summary>
        /// The data type is the only required IMatcher here. Field name, colon, NOT NULL and
        /// comment are OptionMatcher and are forwarded around it in declared order, so a misplaced
        /// option argument still compiles.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlStructBodyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NotNullPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommentPropMatcher)
        {
            return new MatcherProcessor.SqlStructBodyMatcher(FieldNamePropMatcher, ColonPropMatcher, DataTypePropMatcher, NotNullPropMatcher, CommentPropMatcher);
        }
        /// <summary>
        /// The sequence matcher's element type is fixed to SqlStructBody at compile time, so a
        /// sequence matcher over any other node type is rejected.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlStructDefinitionMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlStructBody> ExpressionsPropMatcher)
        {
            return new MatcherProcessor.SqlStructDefinitionMatcher(ExpressionsPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlStructLiteralExprMatcher(Zenletia.Common.Tools.Matching.IMatcher StructTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher StructTuplePropMatcher)
        {
            return new MatcherProcessor.SqlStructLiteralExprMatcher(StructTypePropMatcher, StructTuplePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlStructTypeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher StructDefinitionPropMatcher)
        {
            return new MatcherProcessor.SqlStructTypeMatcher(StructDefinitionPropMatcher);
        }
        /// <summary>
        /// Elements is a plain IMatcher here, unlike the struct definition above, which takes a
        /// typed sequence. Any matcher fits, including one from
        /// CreateSqlTableTypeColumnDefinitionMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTableTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher ElementsPropMatcher)
        {
            return new MatcherProcessor.SqlTableTypeMatcher(ElementsPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTableTypeColumnDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnDefintionListPropMatcher)
        {
            return new MatcherProcessor.SqlTableTypeColumnDefinitionMatcher(ColumnDefintionListPropMatcher);
        }
        /// <summary>
        /// Time and timestamp have identical parameter lists. Only the matcher class they create
        /// differs, so calling the wrong one compiles and the mistake appears only when matching.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTimeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TimePrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutTimeZonePropMatcher)
        {
            return new MatcherProcessor.SqlTimeMatcher(TimePrecisionPropMatcher, WithWithoutTimeZonePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTimestampMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TimePrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithWithoutTimeZonePropMatcher)
        {
            return new MatcherProcessor.SqlTimestampMatcher(TimePrecisionPropMatcher, WithWithoutTimeZonePropMatcher);
        }
        /// <summary>
        /// The LTZ, NTZ, timestamptz and timetz variants each take just one precision
        /// OptionMatcher, and none of them takes a with/without-time-zone part.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTimestampLTZMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
        {
            return new MatcherProcessor.SqlTimestampLTZMatcher(PrecisionPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTimestampNTZMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
        {
            return new MatcherProcessor.SqlTimestampNTZMatcher(PrecisionPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTimestamptzTypeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
        {
            return new MatcherProcessor.SqlTimestamptzTypeMatcher(PrecisionPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTimetzTypeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher)
        {
            return new MatcherProcessor.SqlTimetzTypeMatcher(PrecisionPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlTimeZoneMatcher()
        {
            return new MatcherProcessor.SqlTimeZoneMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUnsignedDataTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.SqlUnsignedDataTypeMatcher(DataTypePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUserDefinedTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypeNamePropMatcher)
        {
            return new MatcherProcessor.SqlUserDefinedTypeMatcher(TypeNamePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlVariantTypeMatcher()
        {
            return new MatcherProcessor.SqlVariantTypeMatcher();
        }
        /// <summary>
        /// Both the WITH/WITHOUT keyword and the time-zone part are required IMatchers, forwarded
        /// keyword first.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWithWithoutTimeZoneMatcher(Zenletia.Common.Tools.Matching.IMatcher WithOrWithoutKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TimeZonePropMatcher)
        {
            return new MatcherProcessor.SqlWithWithoutTimeZoneMatcher(WithOrWithoutKeywordPropMatcher, TimeZonePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateKeywordStartMatcher()
        {
            return new MatcherProcessor.SqlUpdateKeywordStartMatcher();
        }
        /// <summary>
        /// The set clause matches a sequence whose element type is fixed to SqlUpdateSetElement. A
        /// matcher from CreateSqlUpdateSetExprElementMatcher therefore describes a single element,
        /// not the whole list.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateSetClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlUpdateSetElement> SetClauseListPropMatcher)
        {
            return new MatcherProcessor.SqlUpdateSetClauseMatcher(SetClauseListPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateSetExprElementMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlUpdateSetExprElementMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The start and the set clause are single IMatchers, while the targets and options are
        /// sequence matchers typed to ISqlUpdateTarget and SqlUpdateOption. The constructor
        /// receives start, targets, set clause and options in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher UpdateStartPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlUpdateTarget> TargetTablePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SetClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlUpdateOption> UpdateOptionsPropMatcher)
        {
            return new MatcherProcessor.SqlUpdateStatementMatcher(UpdateStartPropMatcher, TargetTablePropMatcher, SetClausePropMatcher, UpdateOptionsPropMatcher);
        }
        /// <summary>
        /// This target matcher takes only the correlation-name option. The name variant below takes
        /// a name-target matcher in front of the same option.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateTargetMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher)
        {
            return new MatcherProcessor.SqlUpdateTargetMatcher(AsCorrelationNamePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateTargetNameMatcher(Zenletia.Common.Tools.Matching.IMatcher NameTargetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsCorrelationNamePropMatcher)
        {
            return new MatcherProcessor.SqlUpdateTargetNameMatcher(NameTargetPropMatcher, AsCorrelationNamePropMatcher);
        }
        /// <summary>
        /// The FROM and WHERE option matchers each wrap a single clause matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateFromOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher FromClausePropMatcher)
        {
            return new MatcherProcessor.SqlUpdateFromOptionMatcher(FromClausePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUpdateWhereOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher WhereClausePropMatcher)
        {
            return new MatcherProcessor.SqlUpdateWhereOptionMatcher(WhereClausePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlParenthesizedBooleanValueExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher BooleanValueExpressionPropMatcher)
        {
            return new MatcherProcessor.SqlParenthesizedBooleanValueExpressionMatcher(BooleanValueExpressionPropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowCurrentRowMatcher()
        {
            return new MatcherProcessor.SqlWindowCurrentRowMatcher();
        }
        /// <summary>
        /// Name and specification are both required IMatchers, forwarded name first.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher WindowNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SpecificationPropMatcher)
        {
            return new MatcherProcessor.SqlWindowDefinitionMatcher(WindowNamePropMatcher, SpecificationPropMatcher);
        }
        /// <summary>
        /// The two bound matchers are positional: the first becomes Value1 and the second Value2,
        /// and both are required.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameBetweenMatcher(Zenletia.Common.Tools.Matching.IMatcher Value1PropMatcher, Zenletia.Common.Tools.Matching.IMatcher Value2PropMatcher)
        {
            return new MatcherProcessor.SqlWindowFrameBetweenMatcher(Value1PropMatcher, Value2PropMatcher);
        }
        /// <summary>
        /// Units and frame are required, while the exclusion is an OptionMatcher. Pass the units
        /// matcher first, for example from CreateSqlRowsUnitMatcher, CreateSqlRangeUnitMatcher or
        /// CreateSqlGroupsUnitMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher UnitsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FramePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExclusionPropMatcher)
        {
            return new MatcherProcessor.SqlWindowFrameClauseMatcher(UnitsPropMatcher, FramePropMatcher, ExclusionPropMatcher);
        }
        /// <summary>
        /// The general exclusion matcher and the four specific exclusion matchers below take no
        /// sub-matchers. Each one only chooses which MatcherProcessor class is created.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameExclusionMatcher()
        {
            return new MatcherProcessor.SqlWindowFrameExclusionMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameExcludeCurrentRowMatcher()
        {
            return new MatcherProcessor.SqlWindowFrameExcludeCurrentRowMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameExcludeGroupMatcher()
        {
            return new MatcherProcessor.SqlWindowFrameExcludeGroupMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameExcludeTiesMatcher()
        {
            return new MatcherProcessor.SqlWindowFrameExcludeTiesMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameExcludeNoOthersMatcher()
        {
            return new MatcherProcessor.SqlWindowFrameExcludeNoOthersMatcher();
        }
        /// <summary>
        /// The extent value must be a ChoiceMatcher rather than any IMatcher, so a caller wraps its
        /// alternatives in one before calling.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameExtentMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ExtentValuePropMatcher)
        {
            return new MatcherProcessor.SqlWindowFrameExtentMatcher(ExtentValuePropMatcher);
        }
        /// <summary>
        /// Following and preceding share the same single-argument shape. Calling the wrong one
        /// compiles and goes unnoticed until matching.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFrameFollowingMatcher(Zenletia.Common.Tools.Matching.IMatcher UnsignedValuePropMatcher)
        {
            return new MatcherProcessor.SqlWindowFrameFollowingMatcher(UnsignedValuePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFramePrecedingMatcher(Zenletia.Common.Tools.Matching.IMatcher UnsignedValuePropMatcher)
        {
            return new MatcherProcessor.SqlWindowFramePrecedingMatcher(UnsignedValuePropMatcher);
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRowsUnitMatcher()
        {
            return new MatcherProcessor.SqlRowsUnitMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlGroupsUnitMatcher()
        {
            return new MatcherProcessor.SqlGroupsUnitMatcher();
        }
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRangeUnitMatcher()
        {
            return new MatcherProcessor.SqlRangeUnitMatcher();
        }
        /// <summary>
        /// The function type and the name-or-specification part are both required IMatchers. The
        /// second one can come from CreateSqlWindowNameOrSpecificationMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowFunctionExprMatcher(Zenletia.Common.Tools.Matching.IMatcher WindowFunctionTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher NameOrSpecificationPropMatcher)
        {
            return new MatcherProcessor.SqlWindowFunctionExprMatcher(WindowFunctionTypePropMatcher, NameOrSpecificationPropMatcher);
        }
        /// <summary>
        /// Like the frame extent, this method requires a ChoiceMatcher, here for choosing between a
        /// window name and a specification.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowNameOrSpecificationMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher NameOrSpecPropMatcher)
        {
            return new MatcherProcessor.SqlWindowNameOrSpecificationMatcher(NameOrSpecPropMatcher);
        }
        /// <summary>
        /// The optional left and right parenthesis matchers surround a sequence typed to SqlExpr.
        /// All three are forwarded in that order, so the parentheses are matched independently of
        /// each other.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowPartitionClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> PartitionReferencePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.SqlWindowPartitionClauseMatcher(LparPropMatcher, PartitionReferencePropMatcher, RparPropMatcher);
        }
        /// <summary>
        /// The column is required and the collation is an OptionMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowPartitionColumnReferenceMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CollatePropMatcher)
        {
            return new MatcherProcessor.SqlWindowPartitionColumnReferenceMatcher(ColumnPropMatcher, CollatePropMatcher);
        }
        /// <summary>
        /// The window clause matches a sequence whose element type is fixed to SqlWindowDefinition.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlWindowDefinition> WindowDefinitionListPropMatcher)
        {
            return new MatcherProcessor.SqlWindowClauseMatcher(WindowDefinitionListPropMatcher);
        }
        /// <summary>
        /// All four parts are OptionMatcher, forwarded as existing name, partition, ORDER BY and
        /// frame. Their shared type means a misordered call still compiles.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWindowSpecificationMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ExistingWindowNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PartitionClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FrameClausePropMatcher)
        {
            return new MatcherProcessor.SqlWindowSpecificationMatcher(ExistingWindowNamePropMatcher, PartitionClausePropMatcher, OrderByClausePropMatcher, FrameClausePropMatcher);
        }
    }
}
