/*
 * Builds matcher objects for Oracle partitioning, subpartitioning, XMLType table and trigger AST
 * nodes. Each virtual method takes matchers that are already built for the node's properties and
 * passes them, in the same order, to the constructor of a nested MatcherProcessor type. It returns
 * the result typed as IMatcher. The child matchers come in four kinds: plain IMatcher,
 * OptionMatcher, ChoiceMatcher, or ISeqMatcher<T> over a node type, and any IMatcher parameter can
 * take the result of another Create method here. No state is kept between calls, every call
 * creates a new instance, and because each method is virtual a derived factory can swap in its own
 * matcher for any node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast.AMG
{
	public partial class ASTMatcherFactory
	{
		/// <summary>
		/// Pairs a matcher for the PartitionByRange property with a sequence matcher whose elements
		/// are typed as OraIndexPartitioningClause nodes.
		/// </summary>
		public virtual IMatcher CreateOraGlobalPartitionedRangeMatcher(IMatcher PartitionByRangePropMatcher,ISeqMatcher<OraIndexPartitioningClause> IndexPartitioningClausesPropMatcher)
		{
			// Both arguments reach the constructor by position with no null check, copy or
			// wrapping here, so a null argument is passed on as is.
			return new MatcherProcessor.OraGlobalPartitionedRangeMatcher(PartitionByRangePropMatcher,IndexPartitioningClausesPropMatcher);
		}
		/// <summary>
		/// One plain matcher for the quantity is followed by three OptionMatcher arguments of the
		/// same type. Swapping store-in, compression and overflow still compiles but changes which
		/// constructor parameter gets each one.
		/// </summary>
		public virtual IMatcher CreateOraHashPartitionByQuantityMatcher(IMatcher HashPartitionQuantityPropMatcher,OptionMatcher StoreInPropMatcher,OptionMatcher TableOrIndexCompressionPropMatcher,OptionMatcher OverflowPropMatcher)
		{
			return new MatcherProcessor.OraHashPartitionByQuantityMatcher(HashPartitionQuantityPropMatcher,StoreInPropMatcher,TableOrIndexCompressionPropMatcher,OverflowPropMatcher);
		}
		/// <summary>
		/// Wraps a single matcher for the OnOrOff property. The only thing the factory decides is
		/// which concrete MatcherProcessor type to build.
		/// </summary>
		public virtual IMatcher CreateOraIndexingClauseMatcher(IMatcher OnOrOffPropMatcher)
		{
			return new MatcherProcessor.OraIndexingClauseMatcher(OnOrOffPropMatcher);
		}
		/// <summary>
		/// The partition name comes as an OptionMatcher, the range values clause as a plain
		/// IMatcher, and the segment attributes as a sequence over OraSegmentAttrOrIndexCompression
		/// nodes, in that constructor order.
		/// </summary>
		public virtual IMatcher CreateOraIndexPartitioningClauseMatcher(OptionMatcher PartitionNamePropMatcher,IMatcher RangeValuesClausePropMatcher,ISeqMatcher<OraSegmentAttrOrIndexCompression> SegmentAttributeClausePropMatcher)
		{
			return new MatcherProcessor.OraIndexPartitioningClauseMatcher(PartitionNamePropMatcher,RangeValuesClausePropMatcher,SegmentAttributeClausePropMatcher);
		}
		/// <summary>
		/// One plain matcher for Partition is followed by five OptionMatchers of the same type.
		/// Their order must match the constructor exactly, because the compiler cannot catch a swap
		/// between them.
		/// </summary>
		public virtual IMatcher CreateOraIndividualHashPartitionItemMatcher(IMatcher PartitionPropMatcher,OptionMatcher PartitionNamePropMatcher,OptionMatcher ReadOnlyClausePropMatcher,OptionMatcher IndexingClausePropMatcher,OptionMatcher SegmentPropMatcher,OptionMatcher PartitioningStorageClausePropMatcher)
		{
			return new MatcherProcessor.OraIndividualHashPartitionItemMatcher(PartitionPropMatcher,PartitionNamePropMatcher,ReadOnlyClausePropMatcher,IndexingClausePropMatcher,SegmentPropMatcher,PartitioningStorageClausePropMatcher);
		}
		/// <summary>
		/// Takes only a sequence matcher over OraIndividualHashPartitionItem. The subparts sequence
		/// method further down uses the same element type but builds a different concrete matcher.
		/// </summary>
		public virtual IMatcher CreateOraIndividualHashPartitionsMatcher(ISeqMatcher<OraIndividualHashPartitionItem> ItemsPropMatcher)
		{
			return new MatcherProcessor.OraIndividualHashPartitionsMatcher(ItemsPropMatcher);
		}
		/// <summary>
		/// Combines a matcher for the Body property with a sequence matcher over
		/// OraListPartitionItem nodes.
		/// </summary>
		public virtual IMatcher CreateOraListPartitionMatcher(IMatcher BodyPropMatcher,ISeqMatcher<OraListPartitionItem> ItemsPropMatcher)
		{
			return new MatcherProcessor.OraListPartitionMatcher(BodyPropMatcher,ItemsPropMatcher);
		}
		/// <summary>
		/// This method and the next share a shape: an optional name, a required values matcher and
		/// two more OptionMatchers. Each still returns its own concrete matcher type.
		/// </summary>
		public virtual IMatcher CreateOraListPartitionDescriptionMatcher(OptionMatcher NamePropMatcher,IMatcher ValuesPropMatcher,OptionMatcher DescriptionPropMatcher,OptionMatcher RangePartitionDescOptionPropMatcher)
		{
			return new MatcherProcessor.OraListPartitionDescriptionMatcher(NamePropMatcher,ValuesPropMatcher,DescriptionPropMatcher,RangePartitionDescOptionPropMatcher);
		}
		public virtual IMatcher CreateOraListPartitionItemMatcher(OptionMatcher PartitionNamePropMatcher,IMatcher ListValuesClausePropMatcher,OptionMatcher PartitionDescriptionPropMatcher,OptionMatcher DataPropsPropMatcher)
		{
			return new MatcherProcessor.OraListPartitionItemMatcher(PartitionNamePropMatcher,ListValuesClausePropMatcher,PartitionDescriptionPropMatcher,DataPropsPropMatcher);
		}
		/// <summary>
		/// The element type OraListValuesSpecification is the node type that the specification
		/// factory below targets by name.
		/// </summary>
		public virtual IMatcher CreateOraListValuesMatcher(ISeqMatcher<OraListValuesSpecification> ValuesPropMatcher)
		{
			return new MatcherProcessor.OraListValuesMatcher(ValuesPropMatcher);
		}
		/// <summary>
		/// The left and right parenthesis matchers are both OptionMatcher and sit on either side of
		/// the ChoiceMatcher, so passing them in reverse order would compile.
		/// </summary>
		public virtual IMatcher CreateOraListValuesClauseMatcher(OptionMatcher LparPropMatcher,ChoiceMatcher ListValuePropMatcher,OptionMatcher RparPropMatcher)
		{
			return new MatcherProcessor.OraListValuesClauseMatcher(LparPropMatcher,ListValuePropMatcher,RparPropMatcher);
		}
		/// <summary>
		/// Same parenthesis layout as the clause above, but the middle argument is a sequence over
		/// OraNullOrLiteral rather than a single choice.
		/// </summary>
		public virtual IMatcher CreateOraListValuesSpecificationMatcher(OptionMatcher LparPropMatcher,ISeqMatcher<OraNullOrLiteral> ValuesPropMatcher,OptionMatcher RparPropMatcher)
		{
			return new MatcherProcessor.OraListValuesSpecificationMatcher(LparPropMatcher,ValuesPropMatcher,RparPropMatcher);
		}
		/// <summary>
		/// Wraps a single ChoiceMatcher for the NullOrLiteral property.
		/// </summary>
		public virtual IMatcher CreateOraNullOrLiteralMatcher(ChoiceMatcher NullOrLiteralPropMatcher)
		{
			return new MatcherProcessor.OraNullOrLiteralMatcher(NullOrLiteralPropMatcher);
		}
		/// <summary>
		/// Its sequence is typed on SqlClause from Miberia.AnsiSql.AST rather than on an
		/// Ora-prefixed node type.
		/// </summary>
		public virtual IMatcher CreateOraOverFlowMatcher(ISeqMatcher<SqlClause> SegmentAttributeClausePropMatcher)
		{
			return new MatcherProcessor.OraOverFlowMatcher(SegmentAttributeClausePropMatcher);
		}
		/// <summary>
		/// Here StoreIn is a required plain IMatcher, whereas the hash-by-quantity factory takes
		/// its store-in matcher as an OptionMatcher.
		/// </summary>
		public virtual IMatcher CreateOraOverFlowStoreInMatcher(IMatcher StoreInPropMatcher)
		{
			return new MatcherProcessor.OraOverFlowStoreInMatcher(StoreInPropMatcher);
		}
		/// <summary>
		/// The interval expression is required and the store matcher is optional by type.
		/// </summary>
		public virtual IMatcher CreateOraPartitionByIntervalMatcher(IMatcher ExprPropMatcher,OptionMatcher StorePropMatcher)
		{
			return new MatcherProcessor.OraPartitionByIntervalMatcher(ExprPropMatcher,StorePropMatcher);
		}
		/// <summary>
		/// Takes the columns matcher first and an OptionMatcher for the interval second.
		/// </summary>
		public virtual IMatcher CreateOraPartitionByRangeMatcher(IMatcher ColumnsPropMatcher,OptionMatcher IntervalPropMatcher)
		{
			return new MatcherProcessor.OraPartitionByRangeMatcher(ColumnsPropMatcher,IntervalPropMatcher);
		}
		/// <summary>
		/// Shape matches the list description and list item factories: an optional name, a required
		/// values clause, then two OptionMatchers.
		/// </summary>
		public virtual IMatcher CreateOraRangePartitionDescMatcher(OptionMatcher PartitionNamePropMatcher,IMatcher RangeValuesClausePropMatcher,OptionMatcher TablePartitionDescPropMatcher,OptionMatcher RangePartitionDescOptionsPropMatcher)
		{
			return new MatcherProcessor.OraRangePartitionDescMatcher(PartitionNamePropMatcher,RangeValuesClausePropMatcher,TablePartitionDescPropMatcher,RangePartitionDescOptionsPropMatcher);
		}
		/// <summary>
		/// Wraps a single ChoiceMatcher. The parameter carries the range-options name even though
		/// the method is named for general description options.
		/// </summary>
		public virtual IMatcher CreateOraPartitionDescOptionsMatcher(ChoiceMatcher RangePartitionDescOptionsPropMatcher)
		{
			return new MatcherProcessor.OraPartitionDescOptionsMatcher(RangePartitionDescOptionsPropMatcher);
		}
		/// <summary>
		/// Wraps a single matcher for the keyword property named OnlyOrWrite.
		/// </summary>
		public virtual IMatcher CreateOraReadOnlyClauseMatcher(IMatcher OnlyOrWriteKeywordPropMatcher)
		{
			return new MatcherProcessor.OraReadOnlyClauseMatcher(OnlyOrWriteKeywordPropMatcher);
		}
		/// <summary>
		/// The constraint name is required, and the description sequence is passed as an
		/// OptionMatcher.
		/// </summary>
		public virtual IMatcher CreateOraReferencePartitioningMatcher(IMatcher ConstraintNamePropMatcher,OptionMatcher ReferencePartitioningDescSequencePropMatcher)
		{
			return new MatcherProcessor.OraReferencePartitioningMatcher(ConstraintNamePropMatcher,ReferencePartitioningDescSequencePropMatcher);
		}
		public virtual IMatcher CreateOraReferencePartitioningDescMatcher(OptionMatcher PartitionNamePropMatcher,OptionMatcher TablePartitionDescriptionPropMatcher)
		{
			return new MatcherProcessor.OraReferencePartitioningDescMatcher(PartitionNamePropMatcher,TablePartitionDescriptionPropMatcher);
		}
		/// <summary>
		/// Builds the sequence matcher over OraReferencePartitioningDesc elements that sits under
		/// reference partitioning.
		/// </summary>
		public virtual IMatcher CreateOraReferencePartitioningDescSequenceMatcher(ISeqMatcher<OraReferencePartitioningDesc> PartitioningDescSequencePropMatcher)
		{
			return new MatcherProcessor.OraReferencePartitioningDescSequenceMatcher(PartitioningDescSequencePropMatcher);
		}
		/// <summary>
		/// Wraps a single matcher for the Tablespaces property.
		/// </summary>
		public virtual IMatcher CreateOraStoreInMatcher(IMatcher TablespacesPropMatcher)
		{
			return new MatcherProcessor.OraStoreInMatcher(TablespacesPropMatcher);
		}
		/// <summary>
		/// Takes one ChoiceMatcher whose property name lists two alternatives: individual hash
		/// partitions, or hash partitions by quantity.
		/// </summary>
		public virtual IMatcher CreateOraSystemPartitioningMatcher(ChoiceMatcher IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher)
		{
			return new MatcherProcessor.OraSystemPartitioningMatcher(IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher);
		}
		/// <summary>
		/// This method and the next each wrap one ChoiceMatcher for a compression property and
		/// differ only in the concrete type they return.
		/// </summary>
		public virtual IMatcher CreateOraTableOrIndexCompressionMatcher(ChoiceMatcher TableOrIndexCompressionPropMatcher)
		{
			return new MatcherProcessor.OraTableOrIndexCompressionMatcher(TableOrIndexCompressionPropMatcher);
		}
		public virtual IMatcher CreateOraTableOrPrefixCompressionMatcher(ChoiceMatcher TableOrPrefixCompressionPropMatcher)
		{
			return new MatcherProcessor.OraTableOrPrefixCompressionMatcher(TableOrPrefixCompressionPropMatcher);
		}
		/// <summary>
		/// Takes a sequence matcher over OraTablePartitionDescriptionItem elements.
		/// </summary>
		public virtual IMatcher CreateOraTablePartitionDescriptionMatcher(ISeqMatcher<OraTablePartitionDescriptionItem> TablePartitionDescriptionSequencePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionDescriptionMatcher(TablePartitionDescriptionSequencePropMatcher);
		}
		/// <summary>
		/// Like the overflow factory, this one takes a sequence typed on SqlClause.
		/// </summary>
		public virtual IMatcher CreateOraPartitioningStorageClauseMatcher(ISeqMatcher<SqlClause> ItemsPropMatcher)
		{
			return new MatcherProcessor.OraPartitioningStorageClauseMatcher(ItemsPropMatcher);
		}
		/// <summary>
		/// Its only argument, the tablespace, is an OptionMatcher.
		/// </summary>
		public virtual IMatcher CreateOraPartitioningStorageOverFlowMatcher(OptionMatcher TablespacePropMatcher)
		{
			return new MatcherProcessor.OraPartitioningStorageOverFlowMatcher(TablespacePropMatcher);
		}
		/// <summary>
		/// Wraps a ChoiceMatcher for a property that is either MAXVALUE or a literal.
		/// </summary>
		public virtual IMatcher CreateOraLiteralOrMaxValueMatcher(ChoiceMatcher MaxvalueOrLiteralPropMatcher)
		{
			return new MatcherProcessor.OraLiteralOrMaxValueMatcher(MaxvalueOrLiteralPropMatcher);
		}
		/// <summary>
		/// Takes the same two-part shape as the global range factory at the top, but with items
		/// typed as OraRangePartitionsItemFromSequence.
		/// </summary>
		public virtual IMatcher CreateOraRangePartitionsMatcher(IMatcher PartitionByRangePropMatcher,ISeqMatcher<OraRangePartitionsItemFromSequence> ItemsPropMatcher)
		{
			return new MatcherProcessor.OraRangePartitionsMatcher(PartitionByRangePropMatcher,ItemsPropMatcher);
		}
		public virtual IMatcher CreateOraRangePartitionsItemFromSequenceMatcher(OptionMatcher PartitionNamePropMatcher,IMatcher RangeValuesClausePropMatcher,OptionMatcher TablePartitionDescriptionPropMatcher,OptionMatcher ExternalParSubpartDataPropsPropMatcher)
		{
			return new MatcherProcessor.OraRangePartitionsItemFromSequenceMatcher(PartitionNamePropMatcher,RangeValuesClausePropMatcher,TablePartitionDescriptionPropMatcher,ExternalParSubpartDataPropsPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over OraLiteralOrMaxValue elements, the node type that the
		/// literal-or-maxvalue factory above targets by name.
		/// </summary>
		public virtual IMatcher CreateOraRangeValuesClauseMatcher(ISeqMatcher<OraLiteralOrMaxValue> ItemsPropMatcher)
		{
			return new MatcherProcessor.OraRangeValuesClauseMatcher(ItemsPropMatcher);
		}
		/// <summary>
		/// This method and the two after it each wrap one plain matcher for a single
		/// table-partition-description property.
		/// </summary>
		public virtual IMatcher CreateOraTablePartitionDescriptionLobStorageMatcher(IMatcher LobStorageClausePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionDescriptionLobStorageMatcher(LobStorageClausePropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionDescriptionNestedTableMatcher(IMatcher NestedTableColPropertiesPropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionDescriptionNestedTableMatcher(NestedTableColPropertiesPropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionDescriptionVarrayColPropertiesMatcher(IMatcher VarrayColPropertiesPropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionDescriptionVarrayColPropertiesMatcher(VarrayColPropertiesPropMatcher);
		}
		/// <summary>
		/// Places the directory location sequence between two OptionMatchers for the parentheses,
		/// in the same layout as the list values specification.
		/// </summary>
		public virtual IMatcher CreateOraDirectoryLocationMatcher(OptionMatcher LparPropMatcher,ISeqMatcher<OraDirectoryLocationSpecifier> DirectoryLocationSequencePropMatcher,OptionMatcher RparPropMatcher)
		{
			return new MatcherProcessor.OraDirectoryLocationMatcher(LparPropMatcher,DirectoryLocationSequencePropMatcher,RparPropMatcher);
		}
		public virtual IMatcher CreateOraIndividualHashSubpartsSequenceMatcher(ISeqMatcher<OraIndividualHashPartitionItem> IndividualHashSubpartsSequencePropMatcher)
		{
			return new MatcherProcessor.OraIndividualHashSubpartsSequenceMatcher(IndividualHashSubpartsSequencePropMatcher);
		}
		/// <summary>
		/// List and range subpartition descriptions take identical parameter shapes and differ only
		/// in the name of the second, required argument. The four OptionMatchers that follow it
		/// must keep their order.
		/// </summary>
		public virtual IMatcher CreateOraListSubpartitionDescMatcher(OptionMatcher SubpartitionNamePropMatcher,IMatcher ListValuesClausePropMatcher,OptionMatcher ReadOnlyClausePropMatcher,OptionMatcher IndexingClausePropMatcher,OptionMatcher PartitoningStorageClausePropMatcher,OptionMatcher ExternalPartSubpartDataPropsPropMatcher)
		{
			return new MatcherProcessor.OraListSubpartitionDescMatcher(SubpartitionNamePropMatcher,ListValuesClausePropMatcher,ReadOnlyClausePropMatcher,IndexingClausePropMatcher,PartitoningStorageClausePropMatcher,ExternalPartSubpartDataPropsPropMatcher);
		}
		/// <summary>
		/// This method and the range variant below each build a sequence matcher typed on the
		/// matching subpartition description node.
		/// </summary>
		public virtual IMatcher CreateOraListSubpartitionDescSequenceMatcher(ISeqMatcher<OraListSubpartitionDesc> ListSubpartitionDescSequencePropMatcher)
		{
			return new MatcherProcessor.OraListSubpartitionDescSequenceMatcher(ListSubpartitionDescSequencePropMatcher);
		}
		public virtual IMatcher CreateOraRangeSubpartitionDescMatcher(OptionMatcher SubpartitionNamePropMatcher,IMatcher RangeValuesClausePropMatcher,OptionMatcher ReadOnlyClausePropMatcher,OptionMatcher IndexingClausePropMatcher,OptionMatcher PartitoningStorageClausePropMatcher,OptionMatcher ExternalPartSubpartDataPropsPropMatcher)
		{
			return new MatcherProcessor.OraRangeSubpartitionDescMatcher(SubpartitionNamePropMatcher,RangeValuesClausePropMatcher,ReadOnlyClausePropMatcher,IndexingClausePropMatcher,PartitoningStorageClausePropMatcher,ExternalPartSubpartDataPropsPropMatcher);
		}
		public virtual IMatcher CreateOraRangeSubpartitionDescSequenceMatcher(ISeqMatcher<OraRangeSubpartitionDesc> RangeSubpartitionDescSequencePropMatcher)
		{
			return new MatcherProcessor.OraRangeSubpartitionDescSequenceMatcher(RangeSubpartitionDescSequencePropMatcher);
		}
		/// <summary>
		/// Takes a required subpartitioning clause and an optional subpartition clause.
		/// </summary>
		public virtual IMatcher CreateOraSubpartitionByHashMatcher(IMatcher SubpartitioningClausePropMatcher,OptionMatcher SubpartitionClausePropMatcher)
		{
			return new MatcherProcessor.OraSubpartitionByHashMatcher(SubpartitioningClausePropMatcher,SubpartitionClausePropMatcher);
		}
		/// <summary>
		/// The integer count is required, and the store-in-tablespace matcher is optional by type.
		/// </summary>
		public virtual IMatcher CreateOraSubpartitionByHashSubpartitionsMatcher(IMatcher IntegerPropMatcher,OptionMatcher StoreInTablespacePropMatcher)
		{
			return new MatcherProcessor.OraSubpartitionByHashSubpartitionsMatcher(IntegerPropMatcher,StoreInTablespacePropMatcher);
		}
		/// <summary>
		/// The list and range subpartition factories share the same shape: a required clause and an
		/// optional template.
		/// </summary>
		public virtual IMatcher CreateOraSubpartitionByListMatcher(IMatcher SubpartitioningClausePropMatcher,OptionMatcher SubpartitionTemplatePropMatcher)
		{
			return new MatcherProcessor.OraSubpartitionByListMatcher(SubpartitioningClausePropMatcher,SubpartitionTemplatePropMatcher);
		}
		public virtual IMatcher CreateOraSubpartitionByRangeMatcher(IMatcher SubpartitioningClausePropMatcher,OptionMatcher SubpartitionTemplatePropMatcher)
		{
			return new MatcherProcessor.OraSubpartitionByRangeMatcher(SubpartitioningClausePropMatcher,SubpartitionTemplatePropMatcher);
		}
		/// <summary>
		/// Wraps a ChoiceMatcher whose property name lists range, list or hash alternatives.
		/// </summary>
		public virtual IMatcher CreateOraSubPartitionOptionMatcher(ChoiceMatcher SubPartitionByRangeOrListOrHashPropMatcher)
		{
			return new MatcherProcessor.OraSubPartitionOptionMatcher(SubPartitionByRangeOrListOrHashPropMatcher);
		}
		public virtual IMatcher CreateOraSubpartitionSequenceOptionsMatcher(IMatcher SubpartsSequencePropMatcher)
		{
			return new MatcherProcessor.OraSubpartitionSequenceOptionsMatcher(SubpartsSequencePropMatcher);
		}
		public virtual IMatcher CreateOraSubpartitionsOrSubpartitionTemplateMatcher(ChoiceMatcher SubpartitionByHashOptionsPropMatcher)
		{
			return new MatcherProcessor.OraSubpartitionsOrSubpartitionTemplateMatcher(SubpartitionByHashOptionsPropMatcher);
		}
		public virtual IMatcher CreateOraSubpartitionTemplateMatcher(ChoiceMatcher SubpartitonTemplateChoicePropMatcher)
		{
			return new MatcherProcessor.OraSubpartitionTemplateMatcher(SubpartitonTemplateChoicePropMatcher);
		}
		/// <summary>
		/// Both arguments are plain IMatchers: the keyword first, then the columns list.
		/// </summary>
		public virtual IMatcher CreateOraTableSubpartitioningClauseMatcher(IMatcher KeywordPropMatcher,IMatcher ColumnsListPropMatcher)
		{
			return new MatcherProcessor.OraTableSubpartitioningClauseMatcher(KeywordPropMatcher,ColumnsListPropMatcher);
		}
		/// <summary>
		/// This method and the six item factories after it each wrap one plain matcher for a single
		/// table partition property.
		/// </summary>
		public virtual IMatcher CreateOraTablePartitionDeferredSegmentItemMatcher(IMatcher DeferredSegmentCreationPropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionDeferredSegmentItemMatcher(DeferredSegmentCreationPropMatcher);
		}
		/// <summary>
		/// Unlike the other item factories, this one takes a sequence over
		/// OraTablePartitionDescriptionOption nodes.
		/// </summary>
		public virtual IMatcher CreateOraTablePartitionDescriptionOptionItemMatcher(ISeqMatcher<OraTablePartitionDescriptionOption> TableDescriptionOptionsSequencePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionDescriptionOptionItemMatcher(TableDescriptionOptionsSequencePropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionIlmClauseItemMatcher(IMatcher IlmClausePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionIlmClauseItemMatcher(IlmClausePropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionIndexingClauseItemMatcher(IMatcher IndexingClausePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionIndexingClauseItemMatcher(IndexingClausePropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionInmemoryClauseItemMatcher(IMatcher InmemoryClausePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionInmemoryClauseItemMatcher(InmemoryClausePropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionInternalExternalItemMatcher(IMatcher InternalOrExternalPropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionInternalExternalItemMatcher(InternalOrExternalPropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionReadOnlyClauseItemMatcher(IMatcher ReadOnlyClausePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionReadOnlyClauseItemMatcher(ReadOnlyClausePropMatcher);
		}
		public virtual IMatcher CreateOraTablePartitionSegmentAttributesItemMatcher(IMatcher SegmentAttributesClausePropMatcher)
		{
			return new MatcherProcessor.OraTablePartitionSegmentAttributesItemMatcher(SegmentAttributesClausePropMatcher);
		}
		public virtual IMatcher CreateOraOidClauseMatcher(IMatcher UniqueSpecificationPropMatcher)
		{
			return new MatcherProcessor.OraOidClauseMatcher(UniqueSpecificationPropMatcher);
		}
		/// <summary>
		/// The index name is optional, and the physical attributes come as a sequence typed on
		/// SqlClause.
		/// </summary>
		public virtual IMatcher CreateOraOidIndexClauseMatcher(OptionMatcher IndexNamePropMatcher,ISeqMatcher<SqlClause> PhysicalAttributesItemsPropMatcher)
		{
			return new MatcherProcessor.OraOidIndexClauseMatcher(IndexNamePropMatcher,PhysicalAttributesItemsPropMatcher);
		}
		/// <summary>
		/// All eight arguments are OptionMatchers, so the compiler accepts any order. Each one must
		/// be in the position the constructor expects.
		/// </summary>
		public virtual IMatcher CreateOraXmlTypeTableMatcher(OptionMatcher ObjectPropertiesPropMatcher,OptionMatcher XmlTypeWithStoragePropMatcher,OptionMatcher XmlSchemaSpecPropMatcher,OptionMatcher VirtualColumnsPropMatcher,OptionMatcher CommitRowsPropMatcher,OptionMatcher OidClausePropMatcher,OptionMatcher OidIndexClausePropMatcher,OptionMatcher PhysicalAndTablePropertyPropMatcher)
		{
			return new MatcherProcessor.OraXmlTypeTableMatcher(ObjectPropertiesPropMatcher,XmlTypeWithStoragePropMatcher,XmlSchemaSpecPropMatcher,VirtualColumnsPropMatcher,CommitRowsPropMatcher,OidClausePropMatcher,OidIndexClausePropMatcher,PhysicalAndTablePropertyPropMatcher);
		}
		/// <summary>
		/// Wraps a single matcher for the XmlTypeStorage property.
		/// </summary>
		public virtual IMatcher CreateOraXmlTypeWithStorageMatcher(IMatcher XmlTypeStoragePropMatcher)
		{
			return new MatcherProcessor.OraXmlTypeWithStorageMatcher(XmlTypeStoragePropMatcher);
		}
		/// <summary>
		/// Wraps a single matcher for the keyword property named AssociateDissassociate.
		/// </summary>
		public virtual IMatcher CreateOraAssociatesStatisticsTriggerEventMatcher(IMatcher AssociateDissassociateKeywordPropMatcher)
		{
			return new MatcherProcessor.OraAssociatesStatisticsTriggerEventMatcher(AssociateDissassociateKeywordPropMatcher);
		}
		/// <summary>
		/// The timing sections sequence sits between two OptionMatchers: the declare section first
		/// and the trigger name last.
		/// </summary>
		public virtual IMatcher CreateOraCompoundTriggerMatcher(OptionMatcher DeclareSectionPropMatcher,ISeqMatcher<OraTimingPointSection> TimingSectionPropMatcher,OptionMatcher TriggerNamePropMatcher)
		{
			return new MatcherProcessor.OraCompoundTriggerMatcher(DeclareSectionPropMatcher,TimingSectionPropMatcher,TriggerNamePropMatcher);
		}
		/// <summary>
		/// Two OptionMatchers, for OrReplace and the editionable keyword, come before the required
		/// name matcher.
		/// </summary>
		public virtual IMatcher CreateOraCreateTriggerStartMatcher(OptionMatcher OrReplacePropMatcher,OptionMatcher EditionableKeywordPropMatcher,IMatcher NamePropMatcher)
		{
			return new MatcherProcessor.OraCreateTriggerStartMatcher(OrReplacePropMatcher,EditionableKeywordPropMatcher,NamePropMatcher);
		}
		/// <summary>
		/// Wraps a single matcher for the DatabaseEvent property.
		/// </summary>
		public virtual IMatcher CreateOraDatabaseTriggerEventMatcher(IMatcher DatabaseEventPropMatcher)
		{
			return new MatcherProcessor.OraDatabaseTriggerEventMatcher(DatabaseEventPropMatcher);
		}
	}
}
