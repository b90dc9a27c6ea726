/*
 * Turns parsed SQL AST nodes into matcher objects, one node kind per method. Each method casts the
 * incoming compound to its concrete Ora node type. It then builds one child matcher per field
 * through the base helpers PrepareTypeMatcher, PrepareAtomValueMatcher,
 * PrepareCompoundSequenceTypeMatcher, PrepareChoiceTypeMatcher and PrepareOptionTypeMatcher. Those
 * children go to the matching Factory create method in the node's field order. Child matchers are
 * always built before their parent, and the same ctxt is handed down unchanged, so a whole subtree
 * is prepared through this one recursive descent.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#pragma warning disable CA1034 // Nested types should not be visible
#pragma warning disable CA1040 // Avoid empty interfaces
#pragma warning disable CA1720 // Identifier contains type name
#pragma warning disable IDE0019 // Use pattern matching
#pragma warning disable IDE0028 // Simplify collection initialization
#pragma warning disable IDE0060 // Remove unused parameter
#pragma warning disable IDE0300 // Simplify collection initialization

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {

	/// <summary>
	/// The cast throws InvalidCastException if xP is any other compound type, so callers must route
	/// by node type. Only the chosen branch is prepared: Kind 1 builds a matcher from Value1, and
	/// any other Kind, for example 2, builds one from Value2. Value1 is then never read. The raw
	/// Kind number is passed alongside, so the choice matcher knows which branch it holds.
	/// </summary>
	public virtual IMatcher PrepareInmemoryOrNoInmemoryMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraInmemoryOrNoInmemory) xP;
		return Factory.CreateOraInmemoryOrNoInmemoryMatcher(PrepareChoiceTypeMatcher((Int32) aS.InmemoryOrNoInmemory.Kind, aS.InmemoryOrNoInmemory.Kind == 1 ? PrepareTypeMatcher(aS.InmemoryOrNoInmemory.Value1, ctxt) : PrepareTypeMatcher(aS.InmemoryOrNoInmemory.Value2, ctxt)));
	}

	/// <summary>
	/// The node holds one keyword token, so the result wraps a single atom matcher and nothing is
	/// recursed into.
	/// </summary>
	public virtual IMatcher PrepareInmemoryPriorityMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraInmemoryPriority) xP;
		return Factory.CreateOraInmemoryPriorityMatcher(PrepareAtomValueMatcher(aS.Keyword, ctxt));
	}

	/// <summary>
	/// The column list goes through the sequence helper, so every element gets its own matcher
	/// rather than one matcher for the list as a whole.
	/// </summary>
	public virtual IMatcher PrepareInmemoryTableClauseMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraInmemoryTableClause) xP;
		return Factory.CreateOraInmemoryTableClauseMatcher(PrepareCompoundSequenceTypeMatcher(aS.InmemoryColumns, ctxt));
	}

	/// <summary>
	/// This uses the same two-way choice as the other choice nodes: Kind 1 prepares Value1 and
	/// every other Kind prepares Value2. Both branches are prepared as typed children here.
	/// </summary>
	public virtual IMatcher PrepareMappingPctthresholdPrefixMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraMappingPctthresholdPrefix) xP;
		return Factory.CreateOraMappingPctthresholdPrefixMatcher(PrepareChoiceTypeMatcher((Int32) aS.IndexOrgTableClauseItem.Kind, aS.IndexOrgTableClauseItem.Kind == 1 ? PrepareTypeMatcher(aS.IndexOrgTableClauseItem.Value1, ctxt) : PrepareTypeMatcher(aS.IndexOrgTableClauseItem.Value2, ctxt)));
	}

	/// <summary>
	/// The node carries no fields that need matching, so the factory takes no arguments. The cast
	/// still runs first, so a node of the wrong kind fails here instead of producing a matcher.
	/// </summary>
	public virtual IMatcher PrepareMappingTableMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraMappingTable) xP;
		return Factory.CreateOraMappingTableMatcher();
	}

	/// <summary>
	/// The branches differ in kind: Kind 1 is a typed child prepared with PrepareTypeMatcher, while
	/// any other Kind is a bare token prepared with PrepareAtomValueMatcher.
	/// </summary>
	public virtual IMatcher PrepareMappingTableClauseMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraMappingTableClause) xP;
		return Factory.CreateOraMappingTableClauseMatcher(PrepareChoiceTypeMatcher((Int32) aS.MappingNoMapping.Kind, aS.MappingNoMapping.Kind == 1 ? PrepareTypeMatcher(aS.MappingNoMapping.Value1, ctxt) : PrepareAtomValueMatcher(aS.MappingNoMapping.Value2, ctxt)));
	}

	/// <summary>
	/// Like the mapping table node, this kind has nothing to match below it, so only the type check
	/// from the cast applies.
	/// </summary>
	public virtual IMatcher PrepareNoInmemoryMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraNoInmemory) xP;
		return Factory.CreateOraNoInmemoryMatcher();
	}

	/// <summary>
	/// The factory argument order is the optional deferred segment first, then the required
	/// organization body. When DeferredSegment has no value, null is passed and its Value is never
	/// read.
	/// </summary>
	public virtual IMatcher PrepareOrganizationPhysicalPropertyStartMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraOrganizationPhysicalPropertyStart) xP;
		return Factory.CreateOraOrganizationPhysicalPropertyStartMatcher(PrepareOptionTypeMatcher(true, aS.DeferredSegment.HasValue ? PrepareTypeMatcher(aS.DeferredSegment.Value, ctxt) : null), PrepareTypeMatcher(aS.OrganizationBody, ctxt));
	}

	/// <summary>
	/// The number is treated as an atom, so it is matched as a token value and not as a subtree.
	/// </summary>
	public virtual IMatcher PreparePctthresholdIntegerMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraPctthresholdInteger) xP;
		return Factory.CreateOraPctthresholdIntegerMatcher(PrepareAtomValueMatcher(aS.Number, ctxt));
	}

	/// <summary>
	/// The factory argument order is the cluster name matcher, then one matcher per key column.
	/// </summary>
	public virtual IMatcher PreparePhysicalPropertiesClusterMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraPhysicalPropertiesCluster) xP;
		return Factory.CreateOraPhysicalPropertiesClusterMatcher(PrepareTypeMatcher(aS.ClusterName, ctxt), PrepareCompoundSequenceTypeMatcher(aS.ClusterKeyColumnList, ctxt));
	}

	public virtual IMatcher PreparePhysicalPropertiesOrgExternalMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraPhysicalPropertiesOrgExternal) xP;
		return Factory.CreateOraPhysicalPropertiesOrgExternalMatcher(PrepareTypeMatcher(aS.OrgExternalTableClause, ctxt));
	}

	/// <summary>
	/// An absent heap clause still yields an option matcher, holding null, so the factory always
	/// gets exactly one argument.
	/// </summary>
	public virtual IMatcher PreparePhysicalPropertiesOrgHeapMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraPhysicalPropertiesOrgHeap) xP;
		return Factory.CreateOraPhysicalPropertiesOrgHeapMatcher(PrepareOptionTypeMatcher(true, aS.HeapOrgTableClause.HasValue ? PrepareTypeMatcher(aS.HeapOrgTableClause.Value, ctxt) : null));
	}

	/// <summary>
	/// The three arguments are the optional prefix compression, the segment attribute sequence and
	/// the required index-organized table clause, in that order.
	/// </summary>
	public virtual IMatcher PreparePhysicalPropertiesOrgIndexMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraPhysicalPropertiesOrgIndex) xP;
		return Factory.CreateOraPhysicalPropertiesOrgIndexMatcher(PrepareOptionTypeMatcher(true, aS.PrefixCompression.HasValue ? PrepareTypeMatcher(aS.PrefixCompression.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(aS.SegmentAttributeClause, ctxt), PrepareTypeMatcher(aS.IndexOrgTableClause, ctxt));
	}

	/// <summary>
	/// The optional integer is an atom, and in this file every option built around an atom matcher
	/// passes false as the first flag. Options built around PrepareTypeMatcher pass true.
	/// </summary>
	public virtual IMatcher PreparePrefixCompressionCompressMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraPrefixCompressionCompress) xP;
		return Factory.CreateOraPrefixCompressionCompressMatcher(PrepareOptionTypeMatcher(false, aS.Integer.HasValue ? PrepareAtomValueMatcher(aS.Integer.Value, ctxt) : null));
	}

	public virtual IMatcher PreparePrefixCompressionNoCompressMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraPrefixCompressionNoCompress) xP;
		return Factory.CreateOraPrefixCompressionNoCompressMatcher();
	}

	/// <summary>
	/// Both the column name and the policy name are required here, so neither needs an option
	/// wrapper.
	/// </summary>
	public virtual IMatcher PrepareColumnNameUsingItemMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraColumnNameUsingItem) xP;
		return Factory.CreateOraColumnNameUsingItemMatcher(PrepareTypeMatcher(aS.ColumnName, ctxt), PrepareTypeMatcher(aS.PolicyName, ctxt));
	}

	public virtual IMatcher PrepareColumnNameUsingSequenceMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraColumnNameUsingSequence) xP;
		return Factory.CreateOraColumnNameUsingSequenceMatcher(PrepareCompoundSequenceTypeMatcher(aS.Items, ctxt));
	}

	/// <summary>
	/// The choice pattern is the same as above, with both alternatives prepared as typed subtrees.
	/// </summary>
	public virtual IMatcher PrepareInmemoryClauseMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraInmemoryClause) xP;
		return Factory.CreateOraInmemoryClauseMatcher(PrepareChoiceTypeMatcher((Int32) aS.Item.Kind, aS.Item.Kind == 1 ? PrepareTypeMatcher(aS.Item.Value1, ctxt) : PrepareTypeMatcher(aS.Item.Value2, ctxt)));
	}

	/// <summary>
	/// The attributes are always present, while the text part goes through an option and yields
	/// null when absent.
	/// </summary>
	public virtual IMatcher PrepareInmemoryClauseChildMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraInmemoryClauseChild) xP;
		return Factory.CreateOraInmemoryClauseChildMatcher(PrepareTypeMatcher(aS.Attributes, ctxt), PrepareOptionTypeMatcher(true, aS.InmemoryText.HasValue ? PrepareTypeMatcher(aS.InmemoryText.Value, ctxt) : null));
	}

	public virtual IMatcher PrepareInmemoryTextMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraInmemoryText) xP;
		return Factory.CreateOraInmemoryTextMatcher(PrepareChoiceTypeMatcher((Int32) aS.Items.Kind, aS.Items.Kind == 1 ? PrepareTypeMatcher(aS.Items.Value1, ctxt) : PrepareTypeMatcher(aS.Items.Value2, ctxt)));
	}

	/// <summary>
	/// An automatic clause without a store-in part still produces a matcher, with a null-valued
	/// option inside.
	/// </summary>
	public virtual IMatcher PrepareAutomaticStoreInMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraAutomaticStoreIn) xP;
		return Factory.CreateOraAutomaticStoreInMatcher(PrepareOptionTypeMatcher(true, aS.StoreIn.HasValue ? PrepareTypeMatcher(aS.StoreIn.Value, ctxt) : null));
	}

	/// <summary>
	/// Columns are required and the automatic part is optional, and the argument order follows that
	/// field order.
	/// </summary>
	public virtual IMatcher PrepareCommonListPartitionMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraCommonListPartition) xP;
		return Factory.CreateOraCommonListPartitionMatcher(PrepareTypeMatcher(aS.Columns, ctxt), PrepareOptionTypeMatcher(true, aS.Automatic.HasValue ? PrepareTypeMatcher(aS.Automatic.Value, ctxt) : null));
	}

	/// <summary>
	/// Three children are built in order: the columns, the optional subpartition spec, and a
	/// two-way choice. Kind 1 of that choice prepares the individual-partitions value, and any
	/// other Kind prepares the by-quantity value.
	/// </summary>
	public virtual IMatcher PrepareCompositeHashPartitionMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraCompositeHashPartition) xP;
		return Factory.CreateOraCompositeHashPartitionMatcher(PrepareTypeMatcher(aS.Columns, ctxt), PrepareOptionTypeMatcher(true, aS.SubPartitionByRangeOrListOrHash.HasValue ? PrepareTypeMatcher(aS.SubPartitionByRangeOrListOrHash.Value, ctxt) : null), PrepareChoiceTypeMatcher((Int32) aS.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind, aS.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == 1 ? PrepareTypeMatcher(aS.IndividualHashPartitionsOrHashPartitionsByQuantity.Value1, ctxt) : PrepareTypeMatcher(aS.IndividualHashPartitionsOrHashPartitionsByQuantity.Value2, ctxt)));
	}

	/// <summary>
	/// The body and the subpartition spec are single required children, followed by a per-element
	/// sequence of list partition descriptions.
	/// </summary>
	public virtual IMatcher PrepareCompositeListPartitionsMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraCompositeListPartitions) xP;
		return Factory.CreateOraCompositeListPartitionsMatcher(PrepareTypeMatcher(aS.Body, ctxt), PrepareTypeMatcher(aS.SubPartitionByRangeOrListOrHash, ctxt), PrepareCompoundSequenceTypeMatcher(aS.ListPartitionDesc, ctxt));
	}

	/// <summary>
	/// This has the same shape as the composite list case: two required children, then a sequence
	/// of range partition descriptions.
	/// </summary>
	public virtual IMatcher PrepareCompositeRangePartitionsMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraCompositeRangePartitions) xP;
		return Factory.CreateOraCompositeRangePartitionsMatcher(PrepareTypeMatcher(aS.PartitionByRange, ctxt), PrepareTypeMatcher(aS.SubpartitionOption, ctxt), PrepareCompoundSequenceTypeMatcher(aS.RangePartitionDescSequence, ctxt));
	}

	public virtual IMatcher PrepareDefaultDirectoryMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraDefaultDirectory) xP;
		return Factory.CreateOraDefaultDirectoryMatcher(PrepareTypeMatcher(aS.DirectoryName, ctxt));
	}

	/// <summary>
	/// The two optional parts use different flags. DirectoryName is a typed child and passes true,
	/// while Colon is an atom and passes false. The location specifier itself is always present and
	/// is matched as an atom.
	/// </summary>
	public virtual IMatcher PrepareDirectoryLocationSpecifierMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraDirectoryLocationSpecifier) xP;
		return Factory.CreateOraDirectoryLocationSpecifierMatcher(PrepareOptionTypeMatcher(true, aS.DirectoryName.HasValue ? PrepareTypeMatcher(aS.DirectoryName.Value, ctxt) : null), PrepareOptionTypeMatcher(false, aS.Colon.HasValue ? PrepareAtomValueMatcher(aS.Colon.Value, ctxt) : null), PrepareAtomValueMatcher(aS.LocationSpecifier, ctxt));
	}

	/// <summary>
	/// Kind 1 prepares the range form, and any other Kind prepares the hash form.
	/// </summary>
	public virtual IMatcher PrepareGlobalPartitionedIndexMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraGlobalPartitionedIndex) xP;
		return Factory.CreateOraGlobalPartitionedIndexMatcher(PrepareChoiceTypeMatcher((Int32) aS.RangeOrHash.Kind, aS.RangeOrHash.Kind == 1 ? PrepareTypeMatcher(aS.RangeOrHash.Value1, ctxt) : PrepareTypeMatcher(aS.RangeOrHash.Value2, ctxt)));
	}

	public virtual IMatcher PrepareGlobalPartitionedRangeMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraGlobalPartitionedRange) xP;
		return Factory.CreateOraGlobalPartitionedRangeMatcher(PrepareTypeMatcher(aS.PartitionByRange, ctxt), PrepareCompoundSequenceTypeMatcher(aS.IndexPartitioningClauses, ctxt));
	}

	/// <summary>
	/// The quantity is a required atom, followed by three independent options. For example, a node
	/// with only StoreIn set gives one filled option and two null-valued ones, always four
	/// arguments in total.
	/// </summary>
	public virtual IMatcher PrepareHashPartitionByQuantityMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraHashPartitionByQuantity) xP;
		return Factory.CreateOraHashPartitionByQuantityMatcher(PrepareAtomValueMatcher(aS.HashPartitionQuantity, ctxt), PrepareOptionTypeMatcher(true, aS.StoreIn.HasValue ? PrepareTypeMatcher(aS.StoreIn.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.TableOrIndexCompression.HasValue ? PrepareTypeMatcher(aS.TableOrIndexCompression.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.Overflow.HasValue ? PrepareTypeMatcher(aS.Overflow.Value, ctxt) : null));
	}

	public virtual IMatcher PrepareIndexingClauseMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraIndexingClause) xP;
		return Factory.CreateOraIndexingClauseMatcher(PrepareAtomValueMatcher(aS.OnOrOff, ctxt));
	}

	/// <summary>
	/// The partition name is optional, while the range values clause and the segment attribute
	/// sequence are always prepared.
	/// </summary>
	public virtual IMatcher PrepareIndexPartitioningClauseMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraIndexPartitioningClause) xP;
		return Factory.CreateOraIndexPartitioningClauseMatcher(PrepareOptionTypeMatcher(true, aS.PartitionName.HasValue ? PrepareTypeMatcher(aS.PartitionName.Value, ctxt) : null), PrepareTypeMatcher(aS.RangeValuesClause, ctxt), PrepareCompoundSequenceTypeMatcher(aS.SegmentAttributeClause, ctxt));
	}

	/// <summary>
	/// The leading partition token is an atom, and each of the five remaining fields is optional.
	/// Each one is checked with HasValue on its own, so any combination of present and absent parts
	/// is accepted.
	/// </summary>
	public virtual IMatcher PrepareIndividualHashPartitionItemMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraIndividualHashPartitionItem) xP;
		return Factory.CreateOraIndividualHashPartitionItemMatcher(PrepareAtomValueMatcher(aS.Partition, ctxt), PrepareOptionTypeMatcher(true, aS.PartitionName.HasValue ? PrepareTypeMatcher(aS.PartitionName.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.ReadOnlyClause.HasValue ? PrepareTypeMatcher(aS.ReadOnlyClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.IndexingClause.HasValue ? PrepareTypeMatcher(aS.IndexingClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.Segment.HasValue ? PrepareTypeMatcher(aS.Segment.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.PartitioningStorageClause.HasValue ? PrepareTypeMatcher(aS.PartitioningStorageClause.Value, ctxt) : null));
	}

	public virtual IMatcher PrepareIndividualHashPartitionsMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraIndividualHashPartitions) xP;
		return Factory.CreateOraIndividualHashPartitionsMatcher(PrepareCompoundSequenceTypeMatcher(aS.Items, ctxt));
	}

	/// <summary>
	/// The factory argument order is the body first, then one matcher per item.
	/// </summary>
	public virtual IMatcher PrepareListPartitionMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraListPartition) xP;
		return Factory.CreateOraListPartitionMatcher(PrepareTypeMatcher(aS.Body, ctxt), PrepareCompoundSequenceTypeMatcher(aS.Items, ctxt));
	}

	/// <summary>
	/// Only Values is required, and the name, description and range option each become an option
	/// matcher that may hold null.
	/// </summary>
	public virtual IMatcher PrepareListPartitionDescriptionMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraListPartitionDescription) xP;
		return Factory.CreateOraListPartitionDescriptionMatcher(PrepareOptionTypeMatcher(true, aS.Name.HasValue ? PrepareTypeMatcher(aS.Name.Value, ctxt) : null), PrepareTypeMatcher(aS.Values, ctxt), PrepareOptionTypeMatcher(true, aS.Description.HasValue ? PrepareTypeMatcher(aS.Description.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.RangePartitionDescOption.HasValue ? PrepareTypeMatcher(aS.RangePartitionDescOption.Value, ctxt) : null));
	}

	/// <summary>
	/// The list values clause is the one required child, and it sits between two optional parts,
	/// with data properties last.
	/// </summary>
	public virtual IMatcher PrepareListPartitionItemMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraListPartitionItem) xP;
		return Factory.CreateOraListPartitionItemMatcher(PrepareOptionTypeMatcher(true, aS.PartitionName.HasValue ? PrepareTypeMatcher(aS.PartitionName.Value, ctxt) : null), PrepareTypeMatcher(aS.ListValuesClause, ctxt), PrepareOptionTypeMatcher(true, aS.PartitionDescription.HasValue ? PrepareTypeMatcher(aS.PartitionDescription.Value, ctxt) : null), PrepareOptionTypeMatcher(true, aS.DataProps.HasValue ? PrepareTypeMatcher(aS.DataProps.Value, ctxt) : null));
	}

	public virtual IMatcher PrepareListValuesMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraListValues) xP;
		return Factory.CreateOraListValuesMatcher(PrepareCompoundSequenceTypeMatcher(aS.Values, ctxt));
	}

	/// <summary>
	/// The parentheses are optional atoms, so a clause without them still matches through
	/// null-valued options. The middle choice prepares a typed child for Kind 1 and an atom
	/// otherwise.
	/// </summary>
	public virtual IMatcher PrepareListValuesClauseMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraListValuesClause) xP;
		return Factory.CreateOraListValuesClauseMatcher(PrepareOptionTypeMatcher(false, aS.Lpar.HasValue ? PrepareAtomValueMatcher(aS.Lpar.Value, ctxt) : null), PrepareChoiceTypeMatcher((Int32) aS.ListValue.Kind, aS.ListValue.Kind == 1 ? PrepareTypeMatcher(aS.ListValue.Value1, ctxt) : PrepareAtomValueMatcher(aS.ListValue.Value2, ctxt)), PrepareOptionTypeMatcher(false, aS.Rpar.HasValue ? PrepareAtomValueMatcher(aS.Rpar.Value, ctxt) : null));
	}

	/// <summary>
	/// This is the same optional-parentheses layout as the clause above, but the middle part is a
	/// sequence of values, with one matcher each.
	/// </summary>
	public virtual IMatcher PrepareListValuesSpecificationMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraListValuesSpecification) xP;
		return Factory.CreateOraListValuesSpecificationMatcher(PrepareOptionTypeMatcher(false, aS.Lpar.HasValue ? PrepareAtomValueMatcher(aS.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(aS.Values, ctxt), PrepareOptionTypeMatcher(false, aS.Rpar.HasValue ? PrepareAtomValueMatcher(aS.Rpar.Value, ctxt) : null));
	}

	/// <summary>
	/// Kind 1 is prepared as a typed subtree, and any other Kind is a single token atom.
	/// </summary>
	public virtual IMatcher PrepareNullOrLiteralMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraNullOrLiteral) xP;
		return Factory.CreateOraNullOrLiteralMatcher(PrepareChoiceTypeMatcher((Int32) aS.NullOrLiteral.Kind, aS.NullOrLiteral.Kind == 1 ? PrepareTypeMatcher(aS.NullOrLiteral.Value1, ctxt) : PrepareAtomValueMatcher(aS.NullOrLiteral.Value2, ctxt)));
	}

	/// <summary>
	/// The overflow node holds only its segment attribute sequence, which may hold any number of
	/// elements.
	/// </summary>
	public virtual IMatcher PrepareOverFlowMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraOverFlow) xP;
		return Factory.CreateOraOverFlowMatcher(PrepareCompoundSequenceTypeMatcher(aS.SegmentAttributeClause, ctxt));
	}

	/// <summary>
	/// The store-in child is required here, unlike in the automatic store-in node, so no option
	/// wrapper is built.
	/// </summary>
	public virtual IMatcher PrepareOverFlowStoreInMatcher(ICompound xP, IPrepareContext ctxt) {
		var aS = (OraOverFlowStoreIn) xP;
		return Factory.CreateOraOverFlowStoreInMatcher(PrepareTypeMatcher(aS.StoreIn, ctxt));
	}
}
