/*
 * Builds the matcher objects used to compare parsed statement nodes, with one factory method for
 * each nested matcher class in MatcherProcessor that it constructs. Every method is a single
 * expression that passes its arguments, in the same order, to that class's constructor and returns
 * the new instance typed as IMatcher. Callers build a tree by passing the result of one method as
 * an IMatcher argument to another, so inner matchers are created before the ones that contain
 * them. The class has no fields and keeps no state between calls, so the methods can be called in
 * any order and each call returns a separate object.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.GP.Sql.Ast.AMG;

/// <summary>
/// Coverage tools skip this class, which holds only forwarding calls. All methods are virtual and
/// the class is not sealed, so a subclass can override one method to return a different IMatcher
/// for one node kind and inherit the rest.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    /// <summary>
    /// The table-name matcher goes first and the alter-action sequence matcher second. The
    /// ISeqMatcher&lt;SqlAlterTableAction&gt; parameter type fixes the element type at compile
    /// time, so a sequence matcher built for any other element type is rejected.
    /// </summary>
    public virtual IMatcher CreateGPAlterExternalTableMatcher(IMatcher TableNamePropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher) =>
        new MatcherProcessor.GPAlterExternalTableMatcher(TableNamePropMatcher, AlterTableActionPropMatcher);

    /// <summary>
    /// No argument is checked for null here. A null sequence matcher reaches the MatcherProcessor
    /// constructor unchanged, so whatever that constructor does with null applies.
    /// </summary>
    public virtual IMatcher CreateGPAlterPartitionMatcher(ISeqMatcher<GPAlterPartitionChoiceValue> SeqValuePropMatcher) =>
        new MatcherProcessor.GPAlterPartitionMatcher(SeqValuePropMatcher);

    /// <summary>
    /// The parameter is typed ChoiceMatcher, not IMatcher, so the IMatcher result of another
    /// factory method can't be passed here without a cast. The caller must supply a ChoiceMatcher
    /// instance directly.
    /// </summary>
    public virtual IMatcher CreateGPAlterPartitionChoiceValueMatcher(ChoiceMatcher ValuePropMatcher) =>
        new MatcherProcessor.GPAlterPartitionChoiceValueMatcher(ValuePropMatcher);

    /// <summary>
    /// Both parameters are IMatcher, so swapping the name and action matchers still compiles. The
    /// order here, name then action, is the only thing that ties each argument to its constructor
    /// slot.
    /// </summary>
    public virtual IMatcher CreateGPAlterProtocolMatcher(IMatcher NamePropMatcher, IMatcher ActionPropMatcher) =>
        new MatcherProcessor.GPAlterProtocolMatcher(NamePropMatcher, ActionPropMatcher);

    /// <summary>
    /// The partition part is an OptionMatcher and the action is a plain IMatcher. A result from
    /// another factory method can therefore fill only the second slot.
    /// </summary>
    public virtual IMatcher CreateGPAlterTableAlterPartitionMatcher(OptionMatcher AlterPartitionPropMatcher, IMatcher ActionPropMatcher) =>
        new MatcherProcessor.GPAlterTableAlterPartitionMatcher(AlterPartitionPropMatcher, ActionPropMatcher);

    /// <summary>
    /// The default matcher comes first and the encoding matcher second. The types differ, so the
    /// compiler catches a swap here, unlike the next method.
    /// </summary>
    public virtual IMatcher CreateGPAlterTableSetEncodingMatcher(OptionMatcher DefaultPropMatcher, IMatcher EncodingPropMatcher) =>
        new MatcherProcessor.GPAlterTableSetEncodingMatcher(DefaultPropMatcher, EncodingPropMatcher);

    /// <summary>
    /// Both arguments are OptionMatcher, so passing them in the wrong order compiles silently.
    /// WithClausePropMatcher must stay first and DistributedPropMatcher second.
    /// </summary>
    public virtual IMatcher CreateGPAlterTableSetWithMatcher(OptionMatcher WithClausePropMatcher, OptionMatcher DistributedPropMatcher) =>
        new MatcherProcessor.GPAlterTableSetWithMatcher(WithClausePropMatcher, DistributedPropMatcher);

    /// <summary>
    /// All four parameters share the OptionMatcher type. The fixed order Default, Name,
    /// PartitionElement, SubpartitionSpec is the only thing that keeps each sub-matcher in its
    /// slot, so reordering the parameters here without reordering the constructor would mismatch
    /// every argument without a compile error.
    /// </summary>
    public virtual IMatcher CreateGPAddPartitionMatcher(OptionMatcher DefaultPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher PartitionElementPropMatcher, OptionMatcher SubpartitionSpecPropMatcher) =>
        new MatcherProcessor.GPAddPartitionMatcher(DefaultPropMatcher, NamePropMatcher, PartitionElementPropMatcher, SubpartitionSpecPropMatcher);

    /// <summary>
    /// The method takes no arguments and builds the matcher with no sub-matchers. It still
    /// allocates a new object on each call rather than reusing one instance.
    /// </summary>
    public virtual IMatcher CreateGPAlterDefaultPartitionMatcher() =>
        new MatcherProcessor.GPAlterDefaultPartitionMatcher();

    /// <summary>
    /// Four OptionMatcher arguments in the order Default, IfExists, Value, Cascade. Like the
    /// add-partition method, this order is checked only by position.
    /// </summary>
    public virtual IMatcher CreateGPDropPartitionMatcher(OptionMatcher DefaultPropMatcher, OptionMatcher IfExistsPropMatcher, OptionMatcher ValuePropMatcher, OptionMatcher CascadePropMatcher) =>
        new MatcherProcessor.GPDropPartitionMatcher(DefaultPropMatcher, IfExistsPropMatcher, ValuePropMatcher, CascadePropMatcher);

    /// <summary>
    /// The table-name slot is the one plain IMatcher among four parameters. It sits third, between
    /// the value matcher and the with/without matcher.
    /// </summary>
    public virtual IMatcher CreateGPExchangePartitionMatcher(OptionMatcher DefaultPropMatcher, OptionMatcher ValuePropMatcher, IMatcher TableNamePropMatcher, OptionMatcher WithWithoutPropMatcher) =>
        new MatcherProcessor.GPExchangePartitionMatcher(DefaultPropMatcher, ValuePropMatcher, TableNamePropMatcher, WithWithoutPropMatcher);

    /// <summary>
    /// The new-name matcher is a plain IMatcher placed last, after the two OptionMatcher arguments.
    /// </summary>
    public virtual IMatcher CreateGPRenamePartitionMatcher(OptionMatcher DefaultPropMatcher, OptionMatcher ValuePropMatcher, IMatcher NewNamePropMatcher) =>
        new MatcherProcessor.GPRenamePartitionMatcher(DefaultPropMatcher, ValuePropMatcher, NewNamePropMatcher);

    public virtual IMatcher CreateGPSetSubpartitionMatcher(IMatcher SubpartitionSpecPropMatcher) =>
        new MatcherProcessor.GPSetSubpartitionMatcher(SubpartitionSpecPropMatcher);

    /// <summary>
    /// Four OptionMatcher arguments in the order At, Start, End, IntoPartition. Any of them can be
    /// given in any order without a compile error, so the position is what matters.
    /// </summary>
    public virtual IMatcher CreateGPSplitDefaultPartitionMatcher(OptionMatcher AtPropMatcher, OptionMatcher StartPropMatcher, OptionMatcher EndPropMatcher, OptionMatcher IntoPartitionPropMatcher) =>
        new MatcherProcessor.GPSplitDefaultPartitionMatcher(AtPropMatcher, StartPropMatcher, EndPropMatcher, IntoPartitionPropMatcher);

    /// <summary>
    /// Unlike the default-partition split above, the value and at-value arguments are plain
    /// IMatcher, and only the into-partition argument is an OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateGPSplitPartitionMatcher(IMatcher ValuePropMatcher, IMatcher AtValuePropMatcher, OptionMatcher IntoPartitionPropMatcher) =>
        new MatcherProcessor.GPSplitPartitionMatcher(ValuePropMatcher, AtValuePropMatcher, IntoPartitionPropMatcher);

    public virtual IMatcher CreateGPTruncatePartitionMatcher(OptionMatcher DefaultPropMatcher, OptionMatcher ValuePropMatcher) =>
        new MatcherProcessor.GPTruncatePartitionMatcher(DefaultPropMatcher, ValuePropMatcher);

    /// <summary>
    /// This is the second method that takes a ChoiceMatcher. Here it goes first, ahead of the
    /// columns OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateGPAnalyzeRootPartitionOptionMatcher(ChoiceMatcher AllOrNamePropMatcher, OptionMatcher ColumnsPropMatcher) =>
        new MatcherProcessor.GPAnalyzeRootPartitionOptionMatcher(AllOrNamePropMatcher, ColumnsPropMatcher);

    public virtual IMatcher CreateGPCommentOnResourceMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher) =>
        new MatcherProcessor.GPCommentOnResourceMatcher(KeywordPropMatcher, ObjectNamePropMatcher);

    /// <summary>
    /// These parameterless creators, for the copy, execute-location, format and privilege nodes,
    /// all return a matcher that holds no sub-matchers.
    /// </summary>
    public virtual IMatcher CreateGPCopyWithIgnoreExternalMatcher() =>
        new MatcherProcessor.GPCopyWithIgnoreExternalMatcher();

    public virtual IMatcher CreateGPCopyWithOidsMatcher(OptionMatcher ValuePropMatcher) =>
        new MatcherProcessor.GPCopyWithOidsMatcher(ValuePropMatcher);

    /// <summary>
    /// AasPropMatcher is forwarded under that name as the first constructor argument, ahead of the
    /// value matcher. Both are OptionMatcher, so only the position separates them.
    /// </summary>
    public virtual IMatcher CreateGPCopyNewLineOptionMatcher(OptionMatcher AasPropMatcher, OptionMatcher ValuePropMatcher) =>
        new MatcherProcessor.GPCopyNewLineOptionMatcher(AasPropMatcher, ValuePropMatcher);

    public virtual IMatcher CreateGPCopyOnSegmentOptionMatcher() =>
        new MatcherProcessor.GPCopyOnSegmentOptionMatcher();

    public virtual IMatcher CreateGPDescribeFunctionMatcher(IMatcher DescribeFunctionNamePropMatcher) =>
        new MatcherProcessor.GPDescribeFunctionMatcher(DescribeFunctionNamePropMatcher);

    public virtual IMatcher CreateGPExecuteOnAllSegmentsMatcher() =>
        new MatcherProcessor.GPExecuteOnAllSegmentsMatcher();

    public virtual IMatcher CreateGPExecuteOnOptionsMatcher(IMatcher ExecuteOptionsPropMatcher) =>
        new MatcherProcessor.GPExecuteOnOptionsMatcher(ExecuteOptionsPropMatcher);

    /// <summary>
    /// The sequence element type GPDescribeFunction links this matcher to the items produced for
    /// CreateGPDescribeFunctionMatcher's node type, so the two are typically used together when
    /// composing.
    /// </summary>
    public virtual IMatcher CreateGPWithDescribeFunctionClauseMatcher(ISeqMatcher<GPDescribeFunction> DescribeFunctionPropMatcher) =>
        new MatcherProcessor.GPWithDescribeFunctionClauseMatcher(DescribeFunctionPropMatcher);

    public virtual IMatcher CreateGPExecuteLocationAllMatcher() =>
        new MatcherProcessor.GPExecuteLocationAllMatcher();

    public virtual IMatcher CreateGPExecuteLocationHostMatcher(OptionMatcher SegmentHostNamePropMatcher) =>
        new MatcherProcessor.GPExecuteLocationHostMatcher(SegmentHostNamePropMatcher);

    public virtual IMatcher CreateGPExecuteLocationMasterMatcher() =>
        new MatcherProcessor.GPExecuteLocationMasterMatcher();

    /// <summary>
    /// The number-of-segments matcher is a plain IMatcher. Any result of another factory method can
    /// be passed here directly.
    /// </summary>
    public virtual IMatcher CreateGPExecuteLocationNumberSegmentsMatcher(IMatcher NumberSegmentsPropMatcher) =>
        new MatcherProcessor.GPExecuteLocationNumberSegmentsMatcher(NumberSegmentsPropMatcher);

    public virtual IMatcher CreateGPExecuteLocationSegmentMatcher(IMatcher SegmentIdPropMatcher) =>
        new MatcherProcessor.GPExecuteLocationSegmentMatcher(SegmentIdPropMatcher);

    public virtual IMatcher CreateGPExternalTableOnOptionMatcher(IMatcher ExecuteOnOptionPropMatcher) =>
        new MatcherProcessor.GPExternalTableOnOptionMatcher(ExecuteOnOptionPropMatcher);

    public virtual IMatcher CreateGPFormatAsteriskMatcher() =>
        new MatcherProcessor.GPFormatAsteriskMatcher();

    public virtual IMatcher CreateGPFormatFillMatcher() =>
        new MatcherProcessor.GPFormatFillMatcher();

    /// <summary>
    /// Both arguments are IMatcher, with the not-null matcher first and the column-names matcher
    /// second.
    /// </summary>
    public virtual IMatcher CreateGPFormatForceNotNullMatcher(IMatcher NotNullPropMatcher, IMatcher ColumnsNamesPropMatcher) =>
        new MatcherProcessor.GPFormatForceNotNullMatcher(NotNullPropMatcher, ColumnsNamesPropMatcher);

    public virtual IMatcher CreateGPFormatForceQuoteMatcher(IMatcher NamesOrExprPropMatcher) =>
        new MatcherProcessor.GPFormatForceQuoteMatcher(NamesOrExprPropMatcher);

    public virtual IMatcher CreateGPFormatFormatterMatcher(IMatcher ExpressionPropMatcher) =>
        new MatcherProcessor.GPFormatFormatterMatcher(ExpressionPropMatcher);

    public virtual IMatcher CreateGPFormatHeaderMatcher() =>
        new MatcherProcessor.GPFormatHeaderMatcher();

    public virtual IMatcher CreateGPFormatNamesMatcher(IMatcher NamesPropMatcher) =>
        new MatcherProcessor.GPFormatNamesMatcher(NamesPropMatcher);

    /// <summary>
    /// The element type GPExternalTableFormatOption is checked at compile time. A sequence matcher
    /// for format options of another type won't bind.
    /// </summary>
    public virtual IMatcher CreateGPFormatOptionsListMatcher(ISeqMatcher<GPExternalTableFormatOption> ListPropMatcher) =>
        new MatcherProcessor.GPFormatOptionsListMatcher(ListPropMatcher);

    /// <summary>
    /// Three arguments: the keyword matcher is IMatcher, the Aas matcher is OptionMatcher and the
    /// literal matcher is IMatcher, in that order.
    /// </summary>
    public virtual IMatcher CreateGPFormatOptionsWithLiteralMatcher(IMatcher KeywordOptionsPropMatcher, OptionMatcher AasPropMatcher, IMatcher LiteralPropMatcher) =>
        new MatcherProcessor.GPFormatOptionsWithLiteralMatcher(KeywordOptionsPropMatcher, AasPropMatcher, LiteralPropMatcher);

    /// <summary>
    /// Five OptionMatcher arguments in the order OrReplace, ReadableWritable, Web, TableScope,
    /// IfNotExists. This is the longest run of same-typed parameters before the lock-table method.
    /// </summary>
    public virtual IMatcher CreateGPCreateExternalTableStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher ReadableWritablePropMatcher, OptionMatcher WebPropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher) =>
        new MatcherProcessor.GPCreateExternalTableStartMatcher(OrReplacePropMatcher, ReadableWritablePropMatcher, WebPropMatcher, TableScopePropMatcher, IfNotExistsPropMatcher);

    public virtual IMatcher CreateGPExternalTableEncodingMatcher(IMatcher ExpressionPropMatcher) =>
        new MatcherProcessor.GPExternalTableEncodingMatcher(ExpressionPropMatcher);

    public virtual IMatcher CreateGPExternalTableExecuteMatcher(IMatcher ExpressionPropMatcher) =>
        new MatcherProcessor.GPExternalTableExecuteMatcher(ExpressionPropMatcher);

    public virtual IMatcher CreateGPExternalTableFormatMatcher(IMatcher ExprPropMatcher, OptionMatcher OptionsPropMatcher) =>
        new MatcherProcessor.GPExternalTableFormatMatcher(ExprPropMatcher, OptionsPropMatcher);

    public virtual IMatcher CreateGPExternalTableFormatOptionListMatcher(OptionMatcher OptionsPropMatcher) =>
        new MatcherProcessor.GPExternalTableFormatOptionListMatcher(OptionsPropMatcher);

    /// <summary>
    /// The sequence element type SqlNameExprValue is from the shared AnsiSql AST namespace, not a
    /// type prefixed with GP.
    /// </summary>
    public virtual IMatcher CreateGPExternalTableKeyValueOptionMatcher(ISeqMatcher<SqlNameExprValue> OptionsListPropMatcher) =>
        new MatcherProcessor.GPExternalTableKeyValueOptionMatcher(OptionsListPropMatcher);

    public virtual IMatcher CreateGPExternalTableLocationMatcher(IMatcher ExprListPropMatcher) =>
        new MatcherProcessor.GPExternalTableLocationMatcher(ExprListPropMatcher);

    /// <summary>
    /// The count matcher is the only plain IMatcher among four parameters and is third in order.
    /// </summary>
    public virtual IMatcher CreateGPExternalTableSegmentRejectMatcher(OptionMatcher LogErrorsPropMatcher, OptionMatcher PersistentlyPropMatcher, IMatcher CountPropMatcher, OptionMatcher KeywordOptionsPropMatcher) =>
        new MatcherProcessor.GPExternalTableSegmentRejectMatcher(LogErrorsPropMatcher, PersistentlyPropMatcher, CountPropMatcher, KeywordOptionsPropMatcher);

    /// <summary>
    /// This takes an ISeqMatcher over SqlExpr, the same element type used by the encoding and
    /// values-partition creators further down.
    /// </summary>
    public virtual IMatcher CreateGPLiteralExprListMatcher(ISeqMatcher<SqlExpr> LiteralListPropMatcher) =>
        new MatcherProcessor.GPLiteralExprListMatcher(LiteralListPropMatcher);

    public virtual IMatcher CreateGPLogErrorsClauseMatcher() =>
        new MatcherProcessor.GPLogErrorsClauseMatcher();

    public virtual IMatcher CreateGPAtValueMatcher(IMatcher AtValuePropMatcher) =>
        new MatcherProcessor.GPAtValueMatcher(AtValuePropMatcher);

    public virtual IMatcher CreateGPColumnReferenceColumnNameMatcher(IMatcher ColumnNamePropMatcher, IMatcher EncodingPropMatcher) =>
        new MatcherProcessor.GPColumnReferenceColumnNameMatcher(ColumnNamePropMatcher, EncodingPropMatcher);

    public virtual IMatcher CreateGPColumnReferenceDefaultMatcher(IMatcher EncodingPropMatcher) =>
        new MatcherProcessor.GPColumnReferenceDefaultMatcher(EncodingPropMatcher);

    public virtual IMatcher CreateGPEncodingMatcher(ISeqMatcher<SqlExpr> StorageParametersPropMatcher) =>
        new MatcherProcessor.GPEncodingMatcher(StorageParametersPropMatcher);

    /// <summary>
    /// Both partition-name arguments are IMatcher. PartitionNamePropMatcher goes first and
    /// PartitionName2PropMatcher second, and swapping them compiles silently.
    /// </summary>
    public virtual IMatcher CreateGPIntoPartitionMatcher(IMatcher PartitionNamePropMatcher, IMatcher PartitionName2PropMatcher) =>
        new MatcherProcessor.GPIntoPartitionMatcher(PartitionNamePropMatcher, PartitionName2PropMatcher);

    public virtual IMatcher CreateGPAfterPartitionColumnBodyMatcher(OptionMatcher CommaPropMatcher, IMatcher ColumnReferenceStorageDirectivePropMatcher) =>
        new MatcherProcessor.GPAfterPartitionColumnBodyMatcher(CommaPropMatcher, ColumnReferenceStorageDirectivePropMatcher);

    public virtual IMatcher CreateGPAfterPartitionElementColumnMatcher(ISeqMatcher<GPAfterPartitionColumnBody> ColumnBodyPropMatcher) =>
        new MatcherProcessor.GPAfterPartitionElementColumnMatcher(ColumnBodyPropMatcher);

    public virtual IMatcher CreateGPAfterPartitionElementTableSpaceMatcher(IMatcher TableSpacePropMatcher) =>
        new MatcherProcessor.GPAfterPartitionElementTableSpaceMatcher(TableSpacePropMatcher);

    public virtual IMatcher CreateGPAfterPartitionElementWithMatcher(IMatcher WithClausePropMatcher) =>
        new MatcherProcessor.GPAfterPartitionElementWithMatcher(WithClausePropMatcher);

    public virtual IMatcher CreateGPChainedPartitionSpecMatcher(ISeqMatcher<GPPartitionElementWithSubpartitionSpec> PartitionElementsPropMatcher) =>
        new MatcherProcessor.GPChainedPartitionSpecMatcher(PartitionElementsPropMatcher);

    public virtual IMatcher CreateGPDefaultPartitionElementMatcher(IMatcher PartitionNamePropMatcher) =>
        new MatcherProcessor.GPDefaultPartitionElementMatcher(PartitionNamePropMatcher);

    public virtual IMatcher CreateGPEndPartitionElementMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher EndBodyPropMatcher, OptionMatcher EveryBodyPropMatcher) =>
        new MatcherProcessor.GPEndPartitionElementMatcher(PartitionNamePropMatcher, EndBodyPropMatcher, EveryBodyPropMatcher);

    public virtual IMatcher CreateGPEveryPartitionElementMatcher(OptionMatcher DataTypePropMatcher, IMatcher ValuePropMatcher) =>
        new MatcherProcessor.GPEveryPartitionElementMatcher(DataTypePropMatcher, ValuePropMatcher);

    public virtual IMatcher CreateGPParenthesizedPartitionSpecMatcher(IMatcher PartitionSpecPropMatcher) =>
        new MatcherProcessor.GPParenthesizedPartitionSpecMatcher(PartitionSpecPropMatcher);

    /// <summary>
    /// The two sequence parameters have different element types, ISqlPartitionByElement and
    /// IGPPartitionOption, so the compiler rejects a swap between them. It does not reject a swap
    /// of the by-option argument with another IMatcher.
    /// </summary>
    public virtual IMatcher CreateGPPartitionByMatcher(IMatcher ByOptionPropMatcher, ISeqMatcher<ISqlPartitionByElement> ElementsPropMatcher, ISeqMatcher<IGPPartitionOption> OptionsPropMatcher) =>
        new MatcherProcessor.GPPartitionByMatcher(ByOptionPropMatcher, ElementsPropMatcher, OptionsPropMatcher);

    public virtual IMatcher CreateGPPartitionElementMatcher(IMatcher PartitionElementPropMatcher, ISeqMatcher<GPAfterPartitionElement> AfterPartitionElementPropMatcher) =>
        new MatcherProcessor.GPPartitionElementMatcher(PartitionElementPropMatcher, AfterPartitionElementPropMatcher);

    public virtual IMatcher CreateGPPartitionElementWithSubpartitionSpecMatcher(IMatcher PartitionElementPropMatcher, OptionMatcher ChainedSubpartitionSpecPropMatcher) =>
        new MatcherProcessor.GPPartitionElementWithSubpartitionSpecMatcher(PartitionElementPropMatcher, ChainedSubpartitionSpecPropMatcher);

    public virtual IMatcher CreateGPPartitionNameMatcher(IMatcher PartitionOrSubpartitionPropMatcher, IMatcher NamePropMatcher) =>
        new MatcherProcessor.GPPartitionNameMatcher(PartitionOrSubpartitionPropMatcher, NamePropMatcher);

    public virtual IMatcher CreateGPPartitionOrSubpartitionSpecMatcher(ISeqMatcher<GPPartitionElement> PartitionSpecPropMatcher) =>
        new MatcherProcessor.GPPartitionOrSubpartitionSpecMatcher(PartitionSpecPropMatcher);

    /// <summary>
    /// The start-or-end and value matchers are IMatcher, while the data-type and
    /// exclusive/inclusive matchers are OptionMatcher. They alternate in that order.
    /// </summary>
    public virtual IMatcher CreateGPStartOrEndPartitionElementMatcher(IMatcher StartOrEndPropMatcher, OptionMatcher DataTypePropMatcher, IMatcher ValuePropMatcher, OptionMatcher ExclusiveOrInclusivePropMatcher) =>
        new MatcherProcessor.GPStartOrEndPartitionElementMatcher(StartOrEndPropMatcher, DataTypePropMatcher, ValuePropMatcher, ExclusiveOrInclusivePropMatcher);

    /// <summary>
    /// The start-body matcher is the one plain IMatcher here. It sits second, after the
    /// partition-name OptionMatcher.
    /// </summary>
    public virtual IMatcher CreateGPStartPartitionElementMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher StartBodyPropMatcher, OptionMatcher EndBodyPropMatcher, OptionMatcher EveryBodyPropMatcher) =>
        new MatcherProcessor.GPStartPartitionElementMatcher(PartitionNamePropMatcher, StartBodyPropMatcher, EndBodyPropMatcher, EveryBodyPropMatcher);

    public virtual IMatcher CreateGPSubpartitionByMatcher(IMatcher RangeOrListOrHashPropMatcher, IMatcher ColumnPropMatcher) =>
        new MatcherProcessor.GPSubpartitionByMatcher(RangeOrListOrHashPropMatcher, ColumnPropMatcher);

    /// <summary>
    /// This has the same parameter list as the body creator below, but it builds a different
    /// MatcherProcessor class, so mixing the two methods up still compiles.
    /// </summary>
    public virtual IMatcher CreateGPSubpartitionElementMatcher(IMatcher SubpartitionElementPropMatcher, OptionMatcher SubElementPropMatcher) =>
        new MatcherProcessor.GPSubpartitionElementMatcher(SubpartitionElementPropMatcher, SubElementPropMatcher);

    public virtual IMatcher CreateGPSubpartitionElementBodyMatcher(IMatcher SubpartitionElementPropMatcher, OptionMatcher SubElementPropMatcher) =>
        new MatcherProcessor.GPSubpartitionElementBodyMatcher(SubpartitionElementPropMatcher, SubElementPropMatcher);

    public virtual IMatcher CreateGPSubpartitionElementsMatcher(ISeqMatcher<GPSubpartitionElement> SubElementPropMatcher) =>
        new MatcherProcessor.GPSubpartitionElementsMatcher(SubElementPropMatcher);

    public virtual IMatcher CreateGPSubpartitionTemplateMatcher(IMatcher TemplateSpecPropMatcher) =>
        new MatcherProcessor.GPSubpartitionTemplateMatcher(TemplateSpecPropMatcher);

    public virtual IMatcher CreateGPValuesPartitionElementMatcher(OptionMatcher PartitionNamePropMatcher, ISeqMatcher<SqlExpr> ListValuesPropMatcher) =>
        new MatcherProcessor.GPValuesPartitionElementMatcher(PartitionNamePropMatcher, ListValuesPropMatcher);

    /// <summary>
    /// Five arguments: four OptionMatcher values in the order Binary, Sensitivity, Scrollability,
    /// ParallelRetrieve, and then a sequence matcher over SqlCursorOption.
    /// </summary>
    public virtual IMatcher CreateGPCursorPropertiesMatcher(OptionMatcher BinaryPropMatcher, OptionMatcher SensitivityPropMatcher, OptionMatcher ScrollabilityPropMatcher, OptionMatcher ParallelRetrievePropMatcher, ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher) =>
        new MatcherProcessor.GPCursorPropertiesMatcher(BinaryPropMatcher, SensitivityPropMatcher, ScrollabilityPropMatcher, ParallelRetrievePropMatcher, CursorOptionsPropMatcher);

    public virtual IMatcher CreateGPParallelRetrieveMatcher() =>
        new MatcherProcessor.GPParallelRetrieveMatcher();

    public virtual IMatcher CreateGPDistributedMatcher(IMatcher DistributedOptionPropMatcher) =>
        new MatcherProcessor.GPDistributedMatcher(DistributedOptionPropMatcher);

    public virtual IMatcher CreateGPDistributedByMatcher(ISeqMatcher<GPDistributedByBody> DistributedByBodyPropMatcher) =>
        new MatcherProcessor.GPDistributedByMatcher(DistributedByBodyPropMatcher);

    public virtual IMatcher CreateGPDistributedByBodyMatcher(IMatcher ColumnPropMatcher, OptionMatcher OpclassPropMatcher) =>
        new MatcherProcessor.GPDistributedByBodyMatcher(ColumnPropMatcher, OpclassPropMatcher);

    public virtual IMatcher CreateGPDistributedRandomlyOrReplicatedMatcher(IMatcher RandomlyOrReplicatedPropMatcher) =>
        new MatcherProcessor.GPDistributedRandomlyOrReplicatedMatcher(RandomlyOrReplicatedPropMatcher);

    /// <summary>
    /// IfNotExistsPropMatcher is forwarded under that name as the second argument. The table names
    /// and options are separate sequence matchers over SqlName and ISqlDropTableOption.
    /// </summary>
    public virtual IMatcher CreateGPDropExternalTableStatementMatcher(OptionMatcher WebPropMatcher, OptionMatcher IfNotExistsPropMatcher, ISeqMatcher<SqlName> TableNamesPropMatcher, ISeqMatcher<ISqlDropTableOption> OptionsPropMatcher) =>
        new MatcherProcessor.GPDropExternalTableStatementMatcher(WebPropMatcher, IfNotExistsPropMatcher, TableNamesPropMatcher, OptionsPropMatcher);

    public virtual IMatcher CreateGPForExprMatcher(IMatcher ExpressionPropMatcher) =>
        new MatcherProcessor.GPForExprMatcher(ExpressionPropMatcher);

    /// <summary>
    /// The statement matcher goes first and the semicolon OptionMatcher second.
    /// </summary>
    public virtual IMatcher CreateGPStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher) =>
        new MatcherProcessor.GPStatMatcher(StatPropMatcher, SemicolonPropMatcher);

    public virtual IMatcher CreateGPWithWithoutValidationMatcher(IMatcher KeywordPropMatcher) =>
        new MatcherProcessor.GPWithWithoutValidationMatcher(KeywordPropMatcher);

    public virtual IMatcher CreateGPProtocolPrivilegeMatcher() =>
        new MatcherProcessor.GPProtocolPrivilegeMatcher();

    public virtual IMatcher CreateGPCoordinatorOptionMatcher() =>
        new MatcherProcessor.GPCoordinatorOptionMatcher();

    /// <summary>
    /// Six arguments. The table-name list is an ISeqMatcher over SqlName placed third, and the
    /// other five are OptionMatcher values whose order (Table, Only, then LockMode, Nowait,
    /// Coordinator) is checked only by position.
    /// </summary>
    public virtual IMatcher CreateGPLockTableMatcher(OptionMatcher TablePropMatcher, OptionMatcher OnlyPropMatcher, ISeqMatcher<SqlName> TableNamePropMatcher, OptionMatcher LockModePropMatcher, OptionMatcher NowaitPropMatcher, OptionMatcher CoordinatorPropMatcher) =>
        new MatcherProcessor.GPLockTableMatcher(TablePropMatcher, OnlyPropMatcher, TableNamePropMatcher, LockModePropMatcher, NowaitPropMatcher, CoordinatorPropMatcher);
}
