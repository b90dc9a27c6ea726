/*
 * Builds the matcher objects for a range of Oracle table, physical-property, in-memory,
 * supplemental-logging and partitioning syntax nodes by creating the matching nested type of
 * MatcherProcessor for each request. Every method takes already-built child matchers, passes them
 * unchanged and in the same order to that constructor, and returns the result as a plain IMatcher.
 * Callers therefore build matchers bottom-up: the child matchers must exist before the parent's
 * factory method is called. The factory keeps no state and does no checks of its own. Each method
 * is virtual, so a derived factory can substitute a different matcher for any one node kind.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG;

public partial class ASTMatcherFactory
{
	/// <summary>
	/// The single sequence matcher is typed by its element, SqlClause, so a sequence matcher built
	/// for any other element type will not compile here.
	/// </summary>
	public virtual IMatcher CreateOraNestedTablePropertiesMatcher(ISeqMatcher<SqlClause> ItemsPropMatcher) { return new MatcherProcessor.OraNestedTablePropertiesMatcher(ItemsPropMatcher); }

	/// <summary>
	/// Takes no child matchers, and a new instance is created on every call; nothing is cached, so
	/// two calls never return the same object.
	/// </summary>
	public virtual IMatcher CreateOraObjectRelationalMatcher() { return new MatcherProcessor.OraObjectRelationalMatcher(); }

	/// <summary>
	/// Five of the six parameters share the type OptionMatcher, so the compiler cannot catch two of
	/// them being swapped at a call site or in the forwarding call below.
	/// </summary>
	public virtual IMatcher CreateOraObjectTableMatcher(IMatcher ObjectTypePropMatcher, OptionMatcher ObjectPropertiesPropMatcher,
		OptionMatcher CommitRowsPropMatcher, OptionMatcher OidClausePropMatcher, OptionMatcher OidIndexClausePropMatcher,
		OptionMatcher PhysicalAndTablePropertyPropMatcher)
	{
		// Arguments are forwarded strictly by position; reordering the parameter list without
		// matching the constructor's order would silently bind each optional matcher to the wrong
		// slot.
		return new MatcherProcessor.OraObjectTableMatcher(ObjectTypePropMatcher, ObjectPropertiesPropMatcher, CommitRowsPropMatcher, OidClausePropMatcher, OidIndexClausePropMatcher, PhysicalAndTablePropertyPropMatcher);
	}

	/// <summary>
	/// Accepts any IMatcher for the single item, with no narrower type required, and hands it
	/// straight to the constructor.
	/// </summary>
	public virtual IMatcher CreateOraOutOfLineConstraintPropertyMatcher(IMatcher ItemPropMatcher) { return new MatcherProcessor.OraOutOfLineConstraintPropertyMatcher(ItemPropMatcher); }

	public virtual IMatcher CreateOraPrivateTableScopeMatcher() { return new MatcherProcessor.OraPrivateTableScopeMatcher(); }

	public virtual IMatcher CreateOraRejectLimitMatcher() { return new MatcherProcessor.OraRejectLimitMatcher(); }

	/// <summary>
	/// The parameter is declared as ChoiceMatcher rather than IMatcher, so callers must pass that
	/// concrete type; a general IMatcher is rejected at compile time.
	/// </summary>
	public virtual IMatcher CreateOraRejectLimitValueMatcher(ChoiceMatcher ValuePropMatcher) { return new MatcherProcessor.OraRejectLimitValueMatcher(ValuePropMatcher); }

	/// <summary>
	/// The first argument is a sequence over ISqlTableElement, and the remaining six are all
	/// OptionMatcher, which again leaves their relative order unchecked by the compiler.
	/// </summary>
	public virtual IMatcher CreateOraRelationalTableMatcher(ISeqMatcher<ISqlTableElement> TableElementsPropMatcher,
		OptionMatcher BlockchainClausePropMatcher, OptionMatcher DefaultCollationPropMatcher, OptionMatcher OnCommitDefinitionPropMatcher,
		OptionMatcher OnCommitRowsPropMatcher, OptionMatcher UsageQueuePropMatcher, OptionMatcher PropertiesPropMatcher)
	{
		// All seven arguments go through in declaration order: the element sequence first, then
		// the six option matchers exactly as listed.
		return new MatcherProcessor.OraRelationalTableMatcher(TableElementsPropMatcher, BlockchainClausePropMatcher, DefaultCollationPropMatcher, OnCommitDefinitionPropMatcher, OnCommitRowsPropMatcher, UsageQueuePropMatcher, PropertiesPropMatcher);
	}

	public virtual IMatcher CreateOraRelationalTableDefaultCollationMatcher(IMatcher DefaultCollationPropMatcher)
	{
		return new MatcherProcessor.OraRelationalTableDefaultCollationMatcher(DefaultCollationPropMatcher);
	}

	/// <summary>
	/// An optional matcher comes first and a required IMatcher second; the names are kept as they
	/// stand and passed in that order.
	/// </summary>
	public virtual IMatcher CreateOraReturnAsMatcher(OptionMatcher AasPropMatcher, IMatcher LocatorOrValuePropMatcher)
	{
		return new MatcherProcessor.OraReturnAsMatcher(AasPropMatcher, LocatorOrValuePropMatcher);
	}

	/// <summary>
	/// Only the single OptionMatcher is supplied; the constructor receives it with no default
	/// substituted when it is null.
	/// </summary>
	public virtual IMatcher CreateOraSaltNoSaltMatcher(OptionMatcher NoPropMatcher) { return new MatcherProcessor.OraSaltNoSaltMatcher(NoPropMatcher); }

	public virtual IMatcher CreateOraSharingExtendedDataMatcher() { return new MatcherProcessor.OraSharingExtendedDataMatcher(); }

	public virtual IMatcher CreateOraSharingValueMatcher(IMatcher ValuePropMatcher) { return new MatcherProcessor.OraSharingValueMatcher(ValuePropMatcher); }

	public virtual IMatcher CreateOraSortColumnOptionMatcher() { return new MatcherProcessor.OraSortColumnOptionMatcher(); }

	public virtual IMatcher CreateOraStoreAsObjectOrFileMatcher(ChoiceMatcher StoreAsOptionsPropMatcher)
	{
		return new MatcherProcessor.OraStoreAsObjectOrFileMatcher(StoreAsOptionsPropMatcher);
	}

	public virtual IMatcher CreateOraSubstitutableColumnClauseMatcher(ChoiceMatcher ConditionPropMatcher)
	{
		return new MatcherProcessor.OraSubstitutableColumnClauseMatcher(ConditionPropMatcher);
	}

	/// <summary>
	/// The sequence matcher's element type is OraAllPrimaryUniqueForeignItem, so only sequence
	/// matchers over that node type fit this parameter.
	/// </summary>
	public virtual IMatcher CreateOraSupplementalIdKeyClauseMatcher(ISeqMatcher<OraAllPrimaryUniqueForeignItem> SupplementalIdKeyPropMatcher)
	{
		return new MatcherProcessor.OraSupplementalIdKeyClauseMatcher(SupplementalIdKeyPropMatcher);
	}

	public virtual IMatcher CreateOraSupplementalLoggingPropsMatcher(ChoiceMatcher SupplementalLogDescriptionPropMatcher)
	{
		return new MatcherProcessor.OraSupplementalLoggingPropsMatcher(SupplementalLogDescriptionPropMatcher);
	}

	/// <summary>
	/// Takes a plain IMatcher for the group name, a sequence over OraColumnNoLog for the columns,
	/// and an OptionMatcher last, each forwarded in that position.
	/// </summary>
	public virtual IMatcher CreateOraSupplementalLogGrpClauseMatcher(IMatcher GroupNamePropMatcher, ISeqMatcher<OraColumnNoLog> ColumnsSequencePropMatcher,
		OptionMatcher AlwaysPropMatcher)
	{
		return new MatcherProcessor.OraSupplementalLogGrpClauseMatcher(GroupNamePropMatcher, ColumnsSequencePropMatcher, AlwaysPropMatcher);
	}

	/// <summary>
	/// Two OptionMatcher parameters lead, followed by a required IMatcher and a sequence over
	/// OraTableCompressionOption; swapping the first two would compile but change which part each
	/// one matches.
	/// </summary>
	public virtual IMatcher CreateOraTableCompressionMatcher(OptionMatcher RowColumnPropMatcher, OptionMatcher StorePropMatcher,
		IMatcher CompressNoCompressPropMatcher, ISeqMatcher<OraTableCompressionOption> TableCompressionOptionsPropMatcher)
	{
		return new MatcherProcessor.OraTableCompressionMatcher(RowColumnPropMatcher, StorePropMatcher, CompressNoCompressPropMatcher, TableCompressionOptionsPropMatcher);
	}

	public virtual IMatcher CreateOraTableCompressionBasicAdvancedMatcher(IMatcher BasicOrAdvancedPropMatcher)
	{
		return new MatcherProcessor.OraTableCompressionBasicAdvancedMatcher(BasicOrAdvancedPropMatcher);
	}

	/// <summary>
	/// Single-argument factory; the IMatcher passed in becomes the constructor's only argument.
	/// </summary>
	public virtual IMatcher CreateOraTableMemoptimizeMatcher(IMatcher ReadWritePropMatcher) { return new MatcherProcessor.OraTableMemoptimizeMatcher(ReadWritePropMatcher); }

	public virtual IMatcher CreateOraTableOnCommitDefinitionMatcher(IMatcher DropPreservePropMatcher)
	{
		return new MatcherProcessor.OraTableOnCommitDefinitionMatcher(DropPreservePropMatcher);
	}

	public virtual IMatcher CreateOraTableOnCommitRowsMatcher(IMatcher DeletePreservePropMatcher)
	{
		return new MatcherProcessor.OraTableOnCommitRowsMatcher(DeletePreservePropMatcher);
	}

	/// <summary>
	/// Like its neighbours, this returns the interface type, so callers cannot reach members of the
	/// concrete matcher without a cast.
	/// </summary>
	public virtual IMatcher CreateOraTableParentMatcher(IMatcher ParentNamePropMatcher) { return new MatcherProcessor.OraTableParentMatcher(ParentNamePropMatcher); }

	public virtual IMatcher CreateOraTableScopeMatcher(IMatcher ScopePropMatcher) { return new MatcherProcessor.OraTableScopeMatcher(ScopePropMatcher); }

	public virtual IMatcher CreateOraTableSharingMatcher(IMatcher SharingOptionPropMatcher)
	{
		return new MatcherProcessor.OraTableSharingMatcher(SharingOptionPropMatcher);
	}

	public virtual IMatcher CreateOraUniqueIndexMatcher(OptionMatcher IndexPropMatcher) { return new MatcherProcessor.OraUniqueIndexMatcher(IndexPropMatcher); }

	public virtual IMatcher CreateOraUsingClobMatcher(IMatcher SubqueryPropMatcher) { return new MatcherProcessor.OraUsingClobMatcher(SubqueryPropMatcher); }

	public virtual IMatcher CreateOraVariableFixedMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher)
	{
		return new MatcherProcessor.OraVariableFixedMatcher(KeywordPropMatcher, ValuePropMatcher);
	}

	/// <summary>
	/// Parameterless, like the other keyword-only factories here, and a fresh object is allocated
	/// per call.
	/// </summary>
	public virtual IMatcher CreateOraVirtualColumnOptionMatcher() { return new MatcherProcessor.OraVirtualColumnOptionMatcher(); }

	public virtual IMatcher CreateOraVisibleOrInvisibleColumnOptionMatcher(IMatcher KeywordPropMatcher)
	{
		return new MatcherProcessor.OraVisibleOrInvisibleColumnOptionMatcher(KeywordPropMatcher);
	}

	public virtual IMatcher CreateOraXMLTypeVirtualColumnsMatcher(ISeqMatcher<OraColumnAsExpr> SequenceOfColumAsExprPropMatcher)
	{
		return new MatcherProcessor.OraXMLTypeVirtualColumnsMatcher(SequenceOfColumAsExprPropMatcher);
	}

	/// <summary>
	/// Its OptionMatcher parameter has the same name and type as the leading parameter of the two
	/// other physical-property-start factories below, and it is passed first in each.
	/// </summary>
	public virtual IMatcher CreateOraDeferredSegmentPhysicalPropertyStartMatcher(OptionMatcher DeferredSegmentPropMatcher)
	{
		return new MatcherProcessor.OraDeferredSegmentPhysicalPropertyStartMatcher(DeferredSegmentPropMatcher);
	}

	/// <summary>
	/// Three arguments: an optional matcher, a required IMatcher, then another optional matcher;
	/// the two OptionMatcher slots are interchangeable to the compiler.
	/// </summary>
	public virtual IMatcher CreateOraExternalPartitionAttributesPhysicalPropertyStartMatcher(OptionMatcher DeferredSegmentPropMatcher, IMatcher ExternalTableClausePropMatcher, OptionMatcher RejectLimitPropMatcher)
	{
		return new MatcherProcessor.OraExternalPartitionAttributesPhysicalPropertyStartMatcher(DeferredSegmentPropMatcher, ExternalTableClausePropMatcher, RejectLimitPropMatcher);
	}

	/// <summary>
	/// Uses the same ISeqMatcher&lt;SqlClause&gt; parameter type as the nested-table factory at the
	/// top.
	/// </summary>
	public virtual IMatcher CreateOraHeapOrgTableClauseMatcher(ISeqMatcher<SqlClause> ClausesPropMatcher) { return new MatcherProcessor.OraHeapOrgTableClauseMatcher(ClausesPropMatcher); }

	/// <summary>
	/// Two OptionMatcher parameters precede the SqlClause sequence; callers must keep the
	/// optional-including and optional-column order exactly as declared.
	/// </summary>
	public virtual IMatcher CreateOraIndexOrgOverflowClauseMatcher(OptionMatcher IncludingPropMatcher, OptionMatcher ColumnNamePropMatcher, ISeqMatcher<SqlClause> SegmentAttributeClausePropMatcher)
	{
		return new MatcherProcessor.OraIndexOrgOverflowClauseMatcher(IncludingPropMatcher, ColumnNamePropMatcher, SegmentAttributeClausePropMatcher);
	}

	/// <summary>
	/// Combines a sequence over OraMappingPctthresholdPrefix with one optional matcher, forwarded
	/// sequence first.
	/// </summary>
	public virtual IMatcher CreateOraIndexOrgTableClauseMatcher(ISeqMatcher<OraMappingPctthresholdPrefix> IndexOrgTableSequencePropMatcher, OptionMatcher IndexOrgOverflowClausePropMatcher)
	{
		return new MatcherProcessor.OraIndexOrgTableClauseMatcher(IndexOrgTableSequencePropMatcher, IndexOrgOverflowClausePropMatcher);
	}

	public virtual IMatcher CreateOraInmemoryAttributesMatcher(OptionMatcher InmemoryAttributesOptionsPropMatcher) { return new MatcherProcessor.OraInmemoryAttributesMatcher(InmemoryAttributesOptionsPropMatcher); }

	/// <summary>
	/// All four parameters are OptionMatcher, so any permutation of them compiles; correctness
	/// depends entirely on callers and this forwarding call keeping the declared order of priority,
	/// memcompress, distribute, duplicate.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryAttributesOptionsMatcher(OptionMatcher PriorityPropMatcher, OptionMatcher MemcompressPropMatcher, OptionMatcher DistributePropMatcher, OptionMatcher DuplicatePropMatcher)
	{
		return new MatcherProcessor.OraInmemoryAttributesOptionsMatcher(PriorityPropMatcher, MemcompressPropMatcher, DistributePropMatcher, DuplicatePropMatcher);
	}

	/// <summary>
	/// A required IMatcher comes first and an optional one second; both go to the constructor
	/// unchanged.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryColumItemMatcher(IMatcher InMemoryOrNoInMemoryPropMatcher, OptionMatcher ColumnsPropMatcher) { return new MatcherProcessor.OraInmemoryColumItemMatcher(InMemoryOrNoInMemoryPropMatcher, ColumnsPropMatcher); }

	/// <summary>
	/// The column sequence is typed over SqlName, the same element type used for the cluster key
	/// columns further down.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryColumnsMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher) { return new MatcherProcessor.OraInmemoryColumnsMatcher(ColumnsPropMatcher); }

	public virtual IMatcher CreateOraInmemoryDistributeMatcher(OptionMatcher DistributeAutoOrByPropMatcher, OptionMatcher ForServicePropMatcher) { return new MatcherProcessor.OraInmemoryDistributeMatcher(DistributeAutoOrByPropMatcher, ForServicePropMatcher); }

	/// <summary>
	/// Each of these distribute factories takes exactly one ChoiceMatcher and wraps it without
	/// inspecting it.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryDistributeAutoOrByMatcher(ChoiceMatcher AutoOrByPropMatcher) { return new MatcherProcessor.OraInmemoryDistributeAutoOrByMatcher(AutoOrByPropMatcher); }

	public virtual IMatcher CreateOraInmemoryDistributeByMatcher(ChoiceMatcher ByOptionsPropMatcher) { return new MatcherProcessor.OraInmemoryDistributeByMatcher(ByOptionsPropMatcher); }

	public virtual IMatcher CreateOraInmemoryDistributeForServiceMatcher(ChoiceMatcher ForServiceOptionPropMatcher) { return new MatcherProcessor.OraInmemoryDistributeForServiceMatcher(ForServiceOptionPropMatcher); }

	public virtual IMatcher CreateOraInmemoryDuplicateMatcher(ChoiceMatcher DuplicateOrNoDuplicatePropMatcher) { return new MatcherProcessor.OraInmemoryDuplicateMatcher(DuplicateOrNoDuplicatePropMatcher); }

	public virtual IMatcher CreateOraInmemoryDuplicateAllMatcher(OptionMatcher AllPropMatcher) { return new MatcherProcessor.OraInmemoryDuplicateAllMatcher(AllPropMatcher); }

	public virtual IMatcher CreateOraInmemoryMemcompressMatcher(ChoiceMatcher InmemoryMemcompressClausePropMatcher) { return new MatcherProcessor.OraInmemoryMemcompressMatcher(InmemoryMemcompressClausePropMatcher); }

	/// <summary>
	/// One of three parameterless in-memory factories; none takes arguments, and each call
	/// allocates a new instance.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryMemcompressAutoMatcher() { return new MatcherProcessor.OraInmemoryMemcompressAutoMatcher(); }

	public virtual IMatcher CreateOraInmemoryMemcompressForMatcher(ChoiceMatcher ForStatementPropMatcher) { return new MatcherProcessor.OraInmemoryMemcompressForMatcher(ForStatementPropMatcher); }

	public virtual IMatcher CreateOraInmemoryNoDuplicateMatcher() { return new MatcherProcessor.OraInmemoryNoDuplicateMatcher(); }

	public virtual IMatcher CreateOraInmemoryNoMemcompressMatcher() { return new MatcherProcessor.OraInmemoryNoMemcompressMatcher(); }

	/// <summary>
	/// Requires a ChoiceMatcher, so a caller must build the alternatives as a choice before calling
	/// here.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryOrNoInmemoryMatcher(ChoiceMatcher InmemoryOrNoInmemoryPropMatcher) { return new MatcherProcessor.OraInmemoryOrNoInmemoryMatcher(InmemoryOrNoInmemoryPropMatcher); }

	public virtual IMatcher CreateOraInmemoryPriorityMatcher(IMatcher KeywordPropMatcher) { return new MatcherProcessor.OraInmemoryPriorityMatcher(KeywordPropMatcher); }

	/// <summary>
	/// The sequence element type is OraInmemoryColumItem, spelled as it stands, and must match that
	/// type exactly.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryTableClauseMatcher(ISeqMatcher<OraInmemoryColumItem> InmemoryColumnsPropMatcher)
	{
		return new MatcherProcessor.OraInmemoryTableClauseMatcher(InmemoryColumnsPropMatcher);
	}

	public virtual IMatcher CreateOraMappingPctthresholdPrefixMatcher(ChoiceMatcher IndexOrgTableClauseItemPropMatcher)
	{
		return new MatcherProcessor.OraMappingPctthresholdPrefixMatcher(IndexOrgTableClauseItemPropMatcher);
	}

	public virtual IMatcher CreateOraMappingTableMatcher() { return new MatcherProcessor.OraMappingTableMatcher(); }

	/// <summary>
	/// The single ChoiceMatcher is passed on as the matcher's only argument.
	/// </summary>
	public virtual IMatcher CreateOraMappingTableClauseMatcher(ChoiceMatcher MappingNoMappingPropMatcher) { return new MatcherProcessor.OraMappingTableClauseMatcher(MappingNoMappingPropMatcher); }

	public virtual IMatcher CreateOraNoInmemoryMatcher() { return new MatcherProcessor.OraNoInmemoryMatcher(); }

	/// <summary>
	/// Optional matcher first, required body matcher second, forwarded in that order.
	/// </summary>
	public virtual IMatcher CreateOraOrganizationPhysicalPropertyStartMatcher(OptionMatcher DeferredSegmentPropMatcher, IMatcher OrganizationBodyPropMatcher)
	{
		return new MatcherProcessor.OraOrganizationPhysicalPropertyStartMatcher(DeferredSegmentPropMatcher, OrganizationBodyPropMatcher);
	}

	public virtual IMatcher CreateOraPctthresholdIntegerMatcher(IMatcher NumberPropMatcher) { return new MatcherProcessor.OraPctthresholdIntegerMatcher(NumberPropMatcher); }

	/// <summary>
	/// The cluster name is a plain IMatcher and the key column list a sequence over SqlName.
	/// </summary>
	public virtual IMatcher CreateOraPhysicalPropertiesClusterMatcher(IMatcher ClusterNamePropMatcher, ISeqMatcher<SqlName> ClusterKeyColumnListPropMatcher)
	{
		return new MatcherProcessor.OraPhysicalPropertiesClusterMatcher(ClusterNamePropMatcher, ClusterKeyColumnListPropMatcher);
	}

	public virtual IMatcher CreateOraPhysicalPropertiesOrgExternalMatcher(IMatcher OrgExternalTableClausePropMatcher) { return new MatcherProcessor.OraPhysicalPropertiesOrgExternalMatcher(OrgExternalTableClausePropMatcher); }

	public virtual IMatcher CreateOraPhysicalPropertiesOrgHeapMatcher(OptionMatcher HeapOrgTableClausePropMatcher) { return new MatcherProcessor.OraPhysicalPropertiesOrgHeapMatcher(HeapOrgTableClausePropMatcher); }

	/// <summary>
	/// Three arguments of three different types, so misordering here is caught at compile time,
	/// unlike the all-OptionMatcher factories.
	/// </summary>
	public virtual IMatcher CreateOraPhysicalPropertiesOrgIndexMatcher(OptionMatcher PrefixCompressionPropMatcher, ISeqMatcher<SqlClause> SegmentAttributeClausePropMatcher,
		IMatcher IndexOrgTableClausePropMatcher)
	{
		return new MatcherProcessor.OraPhysicalPropertiesOrgIndexMatcher(PrefixCompressionPropMatcher, SegmentAttributeClausePropMatcher, IndexOrgTableClausePropMatcher);
	}

	/// <summary>
	/// Pairs with the parameterless factory below; this one takes an optional integer matcher and
	/// the other takes nothing.
	/// </summary>
	public virtual IMatcher CreateOraPrefixCompressionCompressMatcher(OptionMatcher IntegerPropMatcher) { return new MatcherProcessor.OraPrefixCompressionCompressMatcher(IntegerPropMatcher); }

	public virtual IMatcher CreateOraPrefixCompressionNoCompressMatcher() { return new MatcherProcessor.OraPrefixCompressionNoCompressMatcher(); }

	public virtual IMatcher CreateOraColumnNameUsingItemMatcher(IMatcher ColumnNamePropMatcher, IMatcher PolicyNamePropMatcher)
	{
		return new MatcherProcessor.OraColumnNameUsingItemMatcher(ColumnNamePropMatcher, PolicyNamePropMatcher);
	}

	/// <summary>
	/// Sequence element type is OraColumnNameUsingItem; the sequence matcher is passed as is.
	/// </summary>
	public virtual IMatcher CreateOraColumnNameUsingSequenceMatcher(ISeqMatcher<OraColumnNameUsingItem> ItemsPropMatcher)
	{
		return new MatcherProcessor.OraColumnNameUsingSequenceMatcher(ItemsPropMatcher);
	}

	public virtual IMatcher CreateOraInmemoryClauseMatcher(ChoiceMatcher ItemPropMatcher) { return new MatcherProcessor.OraInmemoryClauseMatcher(ItemPropMatcher); }

	/// <summary>
	/// A required attributes matcher and an optional text matcher, forwarded in declared order.
	/// </summary>
	public virtual IMatcher CreateOraInmemoryClauseChildMatcher(IMatcher AttributesPropMatcher, OptionMatcher InmemoryTextPropMatcher)
	{
		return new MatcherProcessor.OraInmemoryClauseChildMatcher(AttributesPropMatcher, InmemoryTextPropMatcher);
	}

	public virtual IMatcher CreateOraInmemoryTextMatcher(ChoiceMatcher ItemsPropMatcher) { return new MatcherProcessor.OraInmemoryTextMatcher(ItemsPropMatcher); }

	public virtual IMatcher CreateOraAutomaticStoreInMatcher(OptionMatcher StoreInPropMatcher) { return new MatcherProcessor.OraAutomaticStoreInMatcher(StoreInPropMatcher); }

	public virtual IMatcher CreateOraCommonListPartitionMatcher(IMatcher ColumnsPropMatcher, OptionMatcher AutomaticPropMatcher)
	{
		return new MatcherProcessor.OraCommonListPartitionMatcher(ColumnsPropMatcher, AutomaticPropMatcher);
	}

	/// <summary>
	/// The third parameter must be a ChoiceMatcher while the second is an OptionMatcher; both types
	/// are enforced by the compiler.
	/// </summary>
	public virtual IMatcher CreateOraCompositeHashPartitionMatcher(IMatcher ColumnsPropMatcher, OptionMatcher SubPartitionByRangeOrListOrHashPropMatcher, ChoiceMatcher IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher)
	{
		return new MatcherProcessor.OraCompositeHashPartitionMatcher(ColumnsPropMatcher, SubPartitionByRangeOrListOrHashPropMatcher, IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher);
	}

	/// <summary>
	/// Two required IMatcher parameters come before the sequence over OraListPartitionDescription;
	/// the two IMatcher slots can be swapped without a compile error.
	/// </summary>
	public virtual IMatcher CreateOraCompositeListPartitionsMatcher(IMatcher BodyPropMatcher, IMatcher SubPartitionByRangeOrListOrHashPropMatcher, ISeqMatcher<OraListPartitionDescription> ListPartitionDescPropMatcher)
	{
		return new MatcherProcessor.OraCompositeListPartitionsMatcher(BodyPropMatcher, SubPartitionByRangeOrListOrHashPropMatcher, ListPartitionDescPropMatcher);
	}

	/// <summary>
	/// Likewise two IMatcher parameters precede a sequence over OraRangePartitionDesc, so their
	/// order is the caller's responsibility.
	/// </summary>
	public virtual IMatcher CreateOraCompositeRangePartitionsMatcher(IMatcher PartitionByRangePropMatcher, IMatcher SubpartitionOptionPropMatcher, ISeqMatcher<OraRangePartitionDesc> RangePartitionDescSequencePropMatcher)
	{
		return new MatcherProcessor.OraCompositeRangePartitionsMatcher(PartitionByRangePropMatcher, SubpartitionOptionPropMatcher, RangePartitionDescSequencePropMatcher);
	}

	public virtual IMatcher CreateOraDefaultDirectoryMatcher(IMatcher DirectoryNamePropMatcher) { return new MatcherProcessor.OraDefaultDirectoryMatcher(DirectoryNamePropMatcher); }

	/// <summary>
	/// Two OptionMatcher parameters lead and one required IMatcher follows; all three go to the
	/// constructor in that order.
	/// </summary>
	public virtual IMatcher CreateOraDirectoryLocationSpecifierMatcher(OptionMatcher DirectoryNamePropMatcher, OptionMatcher ColonPropMatcher, IMatcher LocationSpecifierPropMatcher)
	{
		return new MatcherProcessor.OraDirectoryLocationSpecifierMatcher(DirectoryNamePropMatcher, ColonPropMatcher, LocationSpecifierPropMatcher);
	}

	/// <summary>
	/// Takes one ChoiceMatcher and, like every factory here, returns a newly created matcher
	/// without further checks.
	/// </summary>
	public virtual IMatcher CreateOraGlobalPartitionedIndexMatcher(ChoiceMatcher RangeOrHashPropMatcher) { return new MatcherProcessor.OraGlobalPartitionedIndexMatcher(RangeOrHashPropMatcher); }
}
