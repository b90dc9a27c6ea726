/*
 * Builds matcher objects for a set of AST node kinds, with one virtual factory method per kind.
 * Each method constructs a new matcher and passes its arguments straight to that matcher's
 * constructor, in the order received. Callers must create the child matchers for a node's
 * properties first, often with other methods of this factory, and then pass them in, so a matcher
 * tree is assembled bottom-up. The methods here read and write no fields, so the only ordering
 * rule is that arguments exist before the call. Parameter types show how each property is
 * constrained: OptionMatcher, ChoiceMatcher and ISeqMatcher<T> arguments are narrower than plain
 * IMatcher ones.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using static Miberia.T12Data.Sql.Ast.AMG.MatcherProcessor;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Ast.AMG;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory 
    {

        /// <summary>
        /// Parameterless creators like this one receive no child matchers from the factory. Each
        /// call returns a fresh instance, and because the method is virtual, a derived factory can
        /// override it to return a different matcher wherever this one is requested.
        /// </summary>
        public virtual IMatcher CreateTdOptionAbsentOnNullMatcher()
        {

            return new TdOptionAbsentOnNullMatcher();
        }

        public virtual IMatcher CreateTdOptionEmptyOnNullMatcher()
        {

            return new TdOptionEmptyOnNullMatcher();
        }

        public virtual IMatcher CreateTdOptionNilOnNoContentMatcher()
        {

            return new TdOptionNilOnNoContentMatcher();
        }

        public virtual IMatcher CreateTdOptionNilOnNullMatcher()
        {

            return new TdOptionNilOnNullMatcher();
        }

        public virtual IMatcher CreateTdOptionNullOnNullMatcher()
        {

            return new TdOptionNullOnNullMatcher();
        }

        public virtual IMatcher CreateTdCaseSpecificKeywordMatcher()
        {

            return new TdCaseSpecificKeywordMatcher();
        }

        /// <summary>
        /// The first argument must be an OptionMatcher, while the second accepts any IMatcher, so
        /// the compiler rejects a plain matcher in the first slot. Arguments are forwarded
        /// positionally with no checks, so null handling is left entirely to the constructor.
        /// </summary>
        public virtual IMatcher CreateTdCaseSpecificPhraseMatcher(OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher)
        {

            return new TdCaseSpecificPhraseMatcher(NotPropMatcher, KeywordPropMatcher);
        }

        public virtual IMatcher CreateTdCSKeywordMatcher()
        {

            return new TdCSKeywordMatcher();
        }

        /// <summary>
        /// This and the next two creators share the same single IMatcher parameter and differ only
        /// in the matcher type they construct. Calling the wrong one compiles fine, so the method
        /// name is the only guard when choosing among them.
        /// </summary>
        public virtual IMatcher CreateTdCharacterSetPhraseMatcher(IMatcher ServerCharacterSetPropMatcher)
        {

            return new TdCharacterSetPhraseMatcher(ServerCharacterSetPropMatcher);
        }

        public virtual IMatcher CreateTdCharactersSetPhraseMatcher(IMatcher ServerCharacterSetPropMatcher)
        {

            return new TdCharactersSetPhraseMatcher(ServerCharacterSetPropMatcher);
        }

        public virtual IMatcher CreateTdCharSetPhraseMatcher(IMatcher ServerCharacterSetPropMatcher)
        {

            return new TdCharSetPhraseMatcher(ServerCharacterSetPropMatcher);
        }

        public virtual IMatcher CreateTdUcKeywordMatcher()
        {

            return new TdUcKeywordMatcher();
        }

        public virtual IMatcher CreateTdUppercaseKeywordMatcher()
        {

            return new TdUppercaseKeywordMatcher();
        }

        /// <summary>
        /// The factory never builds the keyword child itself. A caller would typically obtain it
        /// from one of the parameterless keyword creators above and pass it here.
        /// </summary>
        public virtual IMatcher CreateTdUppercasePhraseMatcher(IMatcher KeywordPropMatcher)
        {

            return new TdUppercasePhraseMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// This creator and the two after it each wrap one IMatcher and differ only in the
        /// constructed type. The same caution applies as for the character-set group: the
        /// signatures alone cannot catch a mix-up.
        /// </summary>
        public virtual IMatcher CreateTdProcedureParameterCaseSpecificAttributeMatcher(IMatcher CaseSpecificPhrasePropMatcher)
        {

            return new TdProcedureParameterCaseSpecificAttributeMatcher(CaseSpecificPhrasePropMatcher);
        }

        public virtual IMatcher CreateTdProcedureParameterCharacterSetAttributeMatcher(IMatcher CharacterSetPhrasePropMatcher)
        {

            return new TdProcedureParameterCharacterSetAttributeMatcher(CharacterSetPhrasePropMatcher);
        }

        public virtual IMatcher CreateTdProcedureParameterLocatorAttributeMatcher(IMatcher LocatorIndicationPropMatcher)
        {

            return new TdProcedureParameterLocatorAttributeMatcher(LocatorIndicationPropMatcher);
        }

        /// <summary>
        /// The parameter is typed ChoiceMatcher rather than IMatcher, so only a ChoiceMatcher
        /// instance can be supplied for the end-expression property.
        /// </summary>
        public virtual IMatcher CreateTdAndEndExpressionMatcher(ChoiceMatcher EndExprPropMatcher)
        {

            return new TdAndEndExpressionMatcher(EndExprPropMatcher);
        }

        /// <summary>
        /// The three parameters have three different kinds. The sequence matcher is typed over
        /// TdRangeNExpression, which is the node name used by the next creator, so its elements
        /// relate to that creator's output.
        /// </summary>
        public virtual IMatcher CreateTdRangeNMatcher(IMatcher TestExprPropMatcher, ISeqMatcher<TdRangeNExpression> ExpressionPropMatcher, OptionMatcher NoRangeUnknownPropMatcher)
        {

            return new TdRangeNMatcher(TestExprPropMatcher, ExpressionPropMatcher, NoRangeUnknownPropMatcher);
        }

        /// <summary>
        /// The second and third arguments are both OptionMatcher. Swapping them still compiles but
        /// produces a matcher with the two properties crossed, so keep the order AndEnd before
        /// EachRangeSize.
        /// </summary>
        public virtual IMatcher CreateTdRangeNExpressionMatcher(ChoiceMatcher StartExpressionPropMatcher, OptionMatcher AndEndExpressionPropMatcher, OptionMatcher EachRangeSizePropMatcher)
        {

            return new TdRangeNExpressionMatcher(StartExpressionPropMatcher, AndEndExpressionPropMatcher, EachRangeSizePropMatcher);
        }

        public virtual IMatcher CreateTdAlterConstraintMatcher(IMatcher NamePropMatcher, OptionMatcher AlterOptionPropMatcher)
        {

            return new TdAlterConstraintMatcher(NamePropMatcher, AlterOptionPropMatcher);
        }

        /// <summary>
        /// FunctionActions and Values are both IMatcher and sit next to each other. Positional
        /// forwarding means a swapped pair would go unnoticed at compile time.
        /// </summary>
        public virtual IMatcher CreateTdAlterFunctionActionMatcher(IMatcher FunctionActionsPropMatcher, IMatcher ValuesPropMatcher, OptionMatcher NamePropMatcher)
        {

            return new TdAlterFunctionActionMatcher(FunctionActionsPropMatcher, ValuesPropMatcher, NamePropMatcher);
        }

        public virtual IMatcher CreateTdAlterFunctionValuesOptionMatcher(IMatcher ValuesPropMatcher, IMatcher NamePropMatcher)
        {

            return new TdAlterFunctionValuesOptionMatcher(ValuesPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// The sequence is typed over TdAlterValuesExpression, the same node name as the next
        /// creator's matcher. That is the usual source of matchers for this sequence.
        /// </summary>
        public virtual IMatcher CreateTdAlterValuesMatcher(ISeqMatcher<TdAlterValuesExpression> ExpressionValuesPropMatcher)
        {

            return new TdAlterValuesMatcher(ExpressionValuesPropMatcher);
        }

        public virtual IMatcher CreateTdAlterValuesExpressionMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
        {

            return new TdAlterValuesExpressionMatcher(NamePropMatcher, ValuePropMatcher);
        }

        public virtual IMatcher CreateTdConstraintNotNullMatcher(IMatcher NotNullPropMatcher)
        {

            return new TdConstraintNotNullMatcher(NotNullPropMatcher);
        }

        /// <summary>
        /// This creator takes five parameters. NotNull and AlterValues are adjacent OptionMatchers,
        /// and Name and ConstraintDataType are adjacent IMatchers. Either pair can be transposed
        /// without a compile error, so match each argument to its position carefully.
        /// </summary>
        public virtual IMatcher CreateTdCreateConstraintMatcher(IMatcher NamePropMatcher, IMatcher ConstraintDataTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AlterValuesPropMatcher, ISeqMatcher<TdAlterFunctionValuesOption> FunctionValuesOptionsPropMatcher)
        {

            return new TdCreateConstraintMatcher(NamePropMatcher, ConstraintDataTypePropMatcher, NotNullPropMatcher, AlterValuesPropMatcher, FunctionValuesOptionsPropMatcher);
        }

        public virtual IMatcher CreateTdForSessionSetQueryBandMatcher(OptionMatcher VolatilePropMatcher)
        {

            return new TdForSessionSetQueryBandMatcher(VolatilePropMatcher);
        }

        public virtual IMatcher CreateTdForTransactionSetQueryBandMatcher()
        {

            return new TdForTransactionSetQueryBandMatcher();
        }

        /// <summary>
        /// MaskString and TableName are both IMatcher with an OptionMatcher between them. The
        /// middle argument's type fixes its slot, but the outer two can still be exchanged
        /// silently.
        /// </summary>
        public virtual IMatcher CreateTdFunctionTraceOptionEnabledMatcher(IMatcher MaskStringPropMatcher, OptionMatcher TracePropMatcher, IMatcher TableNamePropMatcher)
        {

            return new TdFunctionTraceOptionEnabledMatcher(MaskStringPropMatcher, TracePropMatcher, TableNamePropMatcher);
        }

        public virtual IMatcher CreateTdFunctionTraceOptionOffMatcher()
        {

            return new TdFunctionTraceOptionOffMatcher();
        }

        public virtual IMatcher CreateTdIsolationLevelReadUncommitedAcronymMatcher()
        {

            return new TdIsolationLevelReadUncommitedAcronymMatcher();
        }

        public virtual IMatcher CreateTdIsolationLevelSerializableAcronymMatcher()
        {

            return new TdIsolationLevelSerializableAcronymMatcher();
        }

        public virtual IMatcher CreateTdRequestKeywordMatcher()
        {

            return new TdRequestKeywordMatcher();
        }

        public virtual IMatcher CreateTdSessionKeywordMatcher()
        {

            return new TdSessionKeywordMatcher();
        }

        /// <summary>
        /// QueryBandSpecification and ForSetQueryBand are both plain IMatcher, so only their
        /// positions distinguish them. Update is the only argument whose type constrains it.
        /// </summary>
        public virtual IMatcher CreateTdSetQueryBandMatcher(IMatcher QueryBandSpecificationPropMatcher, OptionMatcher UpdatePropMatcher, IMatcher ForSetQueryBandPropMatcher)
        {

            return new TdSetQueryBandMatcher(QueryBandSpecificationPropMatcher, UpdatePropMatcher, ForSetQueryBandPropMatcher);
        }

        /// <summary>
        /// The SetSession creators from here down all take the SetSession property matcher as their
        /// first argument. Code that builds several of them can therefore share one pattern, though
        /// the factory itself creates nothing shared.
        /// </summary>
        public virtual IMatcher CreateTdSetSessionAccountMatcher(IMatcher SetSessionPropMatcher, IMatcher AccountPropMatcher, IMatcher SessionOrRequestPropMatcher)
        {

            return new TdSetSessionAccountMatcher(SetSessionPropMatcher, AccountPropMatcher, SessionOrRequestPropMatcher);
        }

        public virtual IMatcher CreateTdSetSessionCalendarMatcher(IMatcher SetSessionPropMatcher, IMatcher CalendarNamePropMatcher)
        {

            return new TdSetSessionCalendarMatcher(SetSessionPropMatcher, CalendarNamePropMatcher);
        }

        public virtual IMatcher CreateTdSetSessionCollationMatcher(IMatcher SetSessionPropMatcher, IMatcher CollationSequencePropMatcher)
        {

            return new TdSetSessionCollationMatcher(SetSessionPropMatcher, CollationSequencePropMatcher);
        }

        public virtual IMatcher CreateTdSetSessionConstraintMatcher(IMatcher SetSessionPropMatcher, ISeqMatcher<TdConstraint> ConstraintExpressionPropMatcher)
        {

            return new TdSetSessionConstraintMatcher(SetSessionPropMatcher, ConstraintExpressionPropMatcher);
        }

        public virtual IMatcher CreateTdSetSessionDataBaseMatcher(IMatcher SetSessionPropMatcher, IMatcher NamePropMatcher)
        {

            return new TdSetSessionDataBaseMatcher(SetSessionPropMatcher, NamePropMatcher);
        }

        public virtual IMatcher CreateTdSetSessionDateformMatcher(IMatcher SetSessionPropMatcher, IMatcher DateformValuePropMatcher)
        {

            return new TdSetSessionDateformMatcher(SetSessionPropMatcher, DateformValuePropMatcher);
        }

        /// <summary>
        /// All four parameters are plain IMatcher, so no argument is protected by its type. An
        /// incorrect order anywhere in the list compiles and yields a matcher that compares the
        /// wrong properties.
        /// </summary>
        public virtual IMatcher CreateTdSetSessionDebugFunctionMatcher(IMatcher SetSessionPropMatcher, IMatcher DebugTypePropMatcher, IMatcher NamePropMatcher, IMatcher OnOrOffPropMatcher)
        {

            return new TdSetSessionDebugFunctionMatcher(SetSessionPropMatcher, DebugTypePropMatcher, NamePropMatcher, OnOrOffPropMatcher);
        }

        public virtual IMatcher CreateTdSetSessionDotNotationMatcher(IMatcher SetSessionPropMatcher, IMatcher NotationSequencePropMatcher)
        {

            return new TdSetSessionDotNotationMatcher(SetSessionPropMatcher, NotationSequencePropMatcher);
        }

        /// <summary>
        /// No and Concurrent are both OptionMatcher and follow the SetSession matcher. Their
        /// relative order is the only thing that distinguishes them.
        /// </summary>
        public virtual IMatcher CreateTdSetSessionForIsolatedLoadingMatcher(IMatcher SetSessionPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher ConcurrentPropMatcher)
        {

            return new TdSetSessionForIsolatedLoadingMatcher(SetSessionPropMatcher, NoPropMatcher, ConcurrentPropMatcher);
        }

        public virtual IMatcher CreateTdSetSessionFunctionTraceMatcher(IMatcher SetSessionPropMatcher, IMatcher TraceOptionPropMatcher)
        {

            return new TdSetSessionFunctionTraceMatcher(SetSessionPropMatcher, TraceOptionPropMatcher);
        }

        public virtual IMatcher CreateTdSetTimeZoneMatcher(IMatcher TimeZoneValuePropMatcher)
        {

            return new TdSetTimeZoneMatcher(TimeZoneValuePropMatcher);
        }

        public virtual IMatcher CreateTdSetTimeZoneExprMatcher(IMatcher ExpressionPropMatcher)
        {

            return new TdSetTimeZoneExprMatcher(ExpressionPropMatcher);
        }

        public virtual IMatcher CreateTdSetTimeZoneLocalMatcher()
        {

            return new TdSetTimeZoneLocalMatcher();
        }

        /// <summary>
        /// The sign slot must be an OptionMatcher and the time-zone string slot any IMatcher, so
        /// these two arguments cannot be confused by type.
        /// </summary>
        public virtual IMatcher CreateTdSetTimeZoneStringMatcher(OptionMatcher SignPropMatcher, IMatcher TimeZoneStringPropMatcher)
        {

            return new TdSetTimeZoneStringMatcher(SignPropMatcher, TimeZoneStringPropMatcher);
        }

        public virtual IMatcher CreateTdSetTimeZoneUserMatcher()
        {

            return new TdSetTimeZoneUserMatcher();
        }

        public virtual IMatcher CreateTdSSKeywordMatcher()
        {

            return new TdSSKeywordMatcher();
        }

        /// <summary>
        /// This creator and the next take identical ISeqMatcher&lt;SqlExpr&gt; parameters. Their
        /// signatures are interchangeable, and the choice between them is carried only by the
        /// method name and the constructed type.
        /// </summary>
        public virtual IMatcher CreateTdColumnNamesSequenceMatcher(ISeqMatcher<SqlExpr> ColumnNamesPropMatcher)
        {

            return new TdColumnNamesSequenceMatcher(ColumnNamesPropMatcher);
        }

        public virtual IMatcher CreateTdExpressionSequenceMatcher(ISeqMatcher<SqlExpr> ExpressionsPropMatcher)
        {

            return new TdExpressionSequenceMatcher(ExpressionsPropMatcher);
        }

        /// <summary>
        /// The select matcher is required as a plain IMatcher and sits between two OptionMatchers.
        /// The first and third arguments can be swapped without complaint.
        /// </summary>
        public virtual IMatcher CreateTdInsertColumnsSelectMatcher(OptionMatcher ColumnNamesSequencePropMatcher, IMatcher SelectPropMatcher, OptionMatcher LoggingErrorsPropMatcher)
        {

            return new TdInsertColumnsSelectMatcher(ColumnNamesSequencePropMatcher, SelectPropMatcher, LoggingErrorsPropMatcher);
        }

        /// <summary>
        /// Both arguments are IMatcher, ColumnNames first and then Values. Reversing them compiles.
        /// </summary>
        public virtual IMatcher CreateTdInsertColumnsValuesSequenceMatcher(IMatcher ColumnNamesSequencePropMatcher, IMatcher ValuesSequencePropMatcher)
        {

            return new TdInsertColumnsValuesSequenceMatcher(ColumnNamesSequencePropMatcher, ValuesSequencePropMatcher);
        }

        public virtual IMatcher CreateTdInsertionTargetConnectorMatcher(IMatcher ConnectorPropMatcher)
        {

            return new TdInsertionTargetConnectorMatcher(ConnectorPropMatcher);
        }

        public virtual IMatcher CreateTdInsertStatementWithIsolatedLoadingMatcher(IMatcher InsertStartPropMatcher, IMatcher WithIsolatedLoadingPropMatcher, IMatcher BodyPropMatcher)
        {

            return new TdInsertStatementWithIsolatedLoadingMatcher(InsertStartPropMatcher, WithIsolatedLoadingPropMatcher, BodyPropMatcher);
        }

        public virtual IMatcher CreateTdInsertValuesSequenceMatcher(OptionMatcher ValuesPropMatcher, IMatcher ValuesSequencePropMatcher)
        {

            return new TdInsertValuesSequenceMatcher(ValuesPropMatcher, ValuesSequencePropMatcher);
        }

        public virtual IMatcher CreateTdStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {

            return new TdStatMatcher(StatPropMatcher, SemicolonPropMatcher);
        }

        public virtual IMatcher CreateTdUpdateElseInsertOptionMatcher(IMatcher InsertPropMatcher)
        {

            return new TdUpdateElseInsertOptionMatcher(InsertPropMatcher);
        }

        /// <summary>
        /// This creator takes six parameters of four kinds, including two ISeqMatcher types over
        /// different element types. Those element types stop a target-table sequence matcher from
        /// being passed where an update-option sequence is expected, and the reverse.
        /// </summary>
        public virtual IMatcher CreateTdUpdateStatementMatcher(IMatcher UpdateStartPropMatcher, OptionMatcher WithIsolatedLoadingPropMatcher, ISeqMatcher<ISqlUpdateTarget> TargetTablePropMatcher, OptionMatcher FromNodePropMatcher, IMatcher SetClausePropMatcher, ISeqMatcher<SqlUpdateOption> UpdateOptionsPropMatcher)
        {

            return new TdUpdateStatementMatcher(UpdateStartPropMatcher, WithIsolatedLoadingPropMatcher, TargetTablePropMatcher, FromNodePropMatcher, SetClausePropMatcher, UpdateOptionsPropMatcher);
        }

        public virtual IMatcher CreateTdUpdateWhereOrAllOptionMatcher(ChoiceMatcher WhereOrAllPropMatcher)
        {

            return new TdUpdateWhereOrAllOptionMatcher(WhereOrAllPropMatcher);
        }

        public virtual IMatcher CreateTdUpdKeywordStartMatcher()
        {

            return new TdUpdKeywordStartMatcher();
        }

        /// <summary>
        /// The first four arguments are consecutive OptionMatchers (With, No, Check, Option_), so
        /// their order is kept only by position. After them come the referenced-table IMatcher and
        /// a sequence over ISqlColumnDefinitionOption.
        /// </summary>
        public virtual IMatcher CreateTdBatchReferencesSpecificationMatcher(OptionMatcher WithPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher CheckPropMatcher, OptionMatcher Option_PropMatcher, IMatcher ReferencedTableAndColumnsPropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> OptionsPropMatcher)
        {

            return new TdBatchReferencesSpecificationMatcher(WithPropMatcher, NoPropMatcher, CheckPropMatcher, Option_PropMatcher, ReferencedTableAndColumnsPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// This creator and CreateTdJsonPublishTableOperatorMatcher have the same parameter shape:
        /// option, matcher, option, matcher. Only the constructed type differs between them, so
        /// pick the creator by name.
        /// </summary>
        public virtual IMatcher CreateTdJsonKeysTableOperatorMatcher(OptionMatcher TdSysfnlibDotPropMatcher, IMatcher OnExpressionPropMatcher, OptionMatcher UsingNameValuesPropMatcher, IMatcher AsClausePropMatcher)
        {

            return new TdJsonKeysTableOperatorMatcher(TdSysfnlibDotPropMatcher, OnExpressionPropMatcher, UsingNameValuesPropMatcher, AsClausePropMatcher);
        }

        /// <summary>
        /// The sequence is typed over TdNameValuePair, the node name used by the next creator,
        /// which is the usual source of its element matchers.
        /// </summary>
        public virtual IMatcher CreateTdJsonKeysUsingClauseMatcher(ISeqMatcher<TdNameValuePair> NameValuePairsPropMatcher)
        {

            return new TdJsonKeysUsingClauseMatcher(NameValuePairsPropMatcher);
        }

        public virtual IMatcher CreateTdNameValuePairMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
        {

            return new TdNameValuePairMatcher(NamePropMatcher, ValuePropMatcher);
        }

        public virtual IMatcher CreateTdJsonPublishTableOperatorMatcher(OptionMatcher TdSysfnlibDotPropMatcher, IMatcher OnClausePropMatcher, OptionMatcher UsingNameValuesPropMatcher, IMatcher AsClausePropMatcher)
        {

            return new TdJsonPublishTableOperatorMatcher(TdSysfnlibDotPropMatcher, OnClausePropMatcher, UsingNameValuesPropMatcher, AsClausePropMatcher);
        }

        /// <summary>
        /// Every argument is an OptionMatcher, so all three slots accept the same type. Message,
        /// FromOption and Where must be supplied in exactly this order.
        /// </summary>
        public virtual IMatcher CreateTdAbortMatcher(OptionMatcher MessagePropMatcher, OptionMatcher FromOptionPropMatcher, OptionMatcher WherePropMatcher)
        {

            return new TdAbortMatcher(MessagePropMatcher, FromOptionPropMatcher, WherePropMatcher);
        }

        public virtual IMatcher CreateTdAddConstantMatcher(IMatcher ConstantPropMatcher)
        {

            return new TdAddConstantMatcher(ConstantPropMatcher);
        }

        public virtual IMatcher CreateTdAllButMatcher()
        {

            return new TdAllButMatcher();
        }

        /// <summary>
        /// This creator and the two after it share a two-IMatcher signature whose second parameter
        /// is always MapOption. As with the other same-shaped groups, only the method name
        /// separates them.
        /// </summary>
        public virtual IMatcher CreateTdAlterHashIndexMatcher(IMatcher IndexNamePropMatcher, IMatcher MapOptionPropMatcher)
        {

            return new TdAlterHashIndexMatcher(IndexNamePropMatcher, MapOptionPropMatcher);
        }

        public virtual IMatcher CreateTdAlterJoinIndexMatcher(IMatcher NamePropMatcher, IMatcher MapOptionPropMatcher)
        {

            return new TdAlterJoinIndexMatcher(NamePropMatcher, MapOptionPropMatcher);
        }

        public virtual IMatcher CreateTdAlterTableMapColocationMatcher(IMatcher NamePropMatcher, IMatcher MapOptionPropMatcher)
        {

            return new TdAlterTableMapColocationMatcher(NamePropMatcher, MapOptionPropMatcher);
        }

        /// <summary>
        /// With and WithValue are both OptionMatcher and come after the required name matcher.
        /// Transposing them compiles, so keep the declared order.
        /// </summary>
        public virtual IMatcher CreateTdAlterTableToCurrentMatcher(IMatcher NamePropMatcher, OptionMatcher WithPropMatcher, OptionMatcher WithValuePropMatcher)
        {

            return new TdAlterTableToCurrentMatcher(NamePropMatcher, WithPropMatcher, WithValuePropMatcher);
        }

        public virtual IMatcher CreateTdAlterTableWithDeleteMatcher()
        {

            return new TdAlterTableWithDeleteMatcher();
        }

        public virtual IMatcher CreateTdAlterTableWithInsertMatcher(OptionMatcher IntoPropMatcher, IMatcher SaveTableNamePropMatcher)
        {

            return new TdAlterTableWithInsertMatcher(IntoPropMatcher, SaveTableNamePropMatcher);
        }

        public virtual IMatcher CreateTdAlterZoneMatcher(IMatcher NamePropMatcher, OptionMatcher AlterActionPropMatcher)
        {

            return new TdAlterZoneMatcher(NamePropMatcher, AlterActionPropMatcher);
        }

        public virtual IMatcher CreateTdAlterZoneActionMatcher(IMatcher ActionPropMatcher, IMatcher ZoneRootPropMatcher)
        {

            return new TdAlterZoneActionMatcher(ActionPropMatcher, ZoneRootPropMatcher);
        }

        /// <summary>
        /// Aas and ColumnNameList are OptionMatchers on either side of the required name IMatcher.
        /// The types keep the name in the middle slot, but the two optional matchers could be
        /// exchanged without a compile error.
        /// </summary>
        public virtual IMatcher CreateTdAsClauseMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher, OptionMatcher ColumnNameListPropMatcher)
        {

            return new TdAsClauseMatcher(AasPropMatcher, NamePropMatcher, ColumnNameListPropMatcher);
        }
    }
}
