/*
 * Builds a matcher from a syntax-tree node. Each method casts the incoming ICompound to its
 * concrete node type, turns each child of that node into a child matcher, and passes them to the
 * matching creation method on the shared Factory. Children are converted with shared helpers:
 * PrepareTypeMatcher for compound children, PrepareAtomValueMatcher for atom values,
 * PrepareCompoundSequenceTypeMatcher for lists, PrepareOptionTypeMatcher for fields that may be
 * absent, and PrepareChoiceTypeMatcher for two-way alternatives. The same ctxt is passed unchanged
 * to every child conversion. Node kinds with no children map to a parameterless factory call.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    
    
    /// <summary>
    /// Two-way choice pattern, also used by several methods below. Kind selects the branch: Kind 1
    /// prepares Value1, and any other Kind prepares Value2. For example, Kind 2 yields
    /// PrepareChoiceTypeMatcher(2, matcher of Value2).
    /// </summary>
    public virtual IMatcher PrepareRejectLimitValueMatcher(ICompound xP, IPrepareContext ctxt) {
        // The explicit cast throws an InvalidCastException if xP is any other node type, so a
        // caller must route only matching nodes here.
        OraRejectLimitValue OraRejectLimitValue = ((OraRejectLimitValue)(xP));
        // Only the selected branch is prepared, so the unused alternative is never touched. Kind
        // is also passed as an int, which ties the child matcher to its alternative.
        return this.Factory.CreateOraRejectLimitValueMatcher(this.PrepareChoiceTypeMatcher(((int)(OraRejectLimitValue.Value.Kind)), OraRejectLimitValue.Value.Kind == 1 ? this.PrepareAtomValueMatcher(OraRejectLimitValue.Value.Value1, ctxt) : this.PrepareAtomValueMatcher(OraRejectLimitValue.Value.Value2, ctxt)));
    }
    
    /// <summary>
    /// Combines one required element sequence with six optional clauses. Each optional clause is
    /// prepared only when present.
    /// </summary>
    public virtual IMatcher PrepareRelationalTableMatcher(ICompound xP, IPrepareContext ctxt) {
        OraRelationalTable OraRelationalTable = ((OraRelationalTable)(xP));
        // Arguments are positional, so their order must match the factory's parameter order. If
        // only DefaultCollation is set, the other five option calls each receive
        // PrepareOptionTypeMatcher(true, null).
        return this.Factory.CreateOraRelationalTableMatcher(this.PrepareCompoundSequenceTypeMatcher(OraRelationalTable.TableElements, ctxt), this.PrepareOptionTypeMatcher(true, OraRelationalTable.BlockchainClause.HasValue ? this.PrepareTypeMatcher(OraRelationalTable.BlockchainClause.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraRelationalTable.DefaultCollation.HasValue ? this.PrepareTypeMatcher(OraRelationalTable.DefaultCollation.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraRelationalTable.OnCommitDefinition.HasValue ? this.PrepareTypeMatcher(OraRelationalTable.OnCommitDefinition.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraRelationalTable.OnCommitRows.HasValue ? this.PrepareTypeMatcher(OraRelationalTable.OnCommitRows.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraRelationalTable.UsageQueue.HasValue ? this.PrepareTypeMatcher(OraRelationalTable.UsageQueue.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraRelationalTable.Properties.HasValue ? this.PrepareTypeMatcher(OraRelationalTable.Properties.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Wraps a single required compound child, so the result depends entirely on how
    /// PrepareTypeMatcher handles DefaultCollation.
    /// </summary>
    public virtual IMatcher PrepareRelationalTableDefaultCollationMatcher(ICompound xP, IPrepareContext ctxt) {
        OraRelationalTableDefaultCollation OraRelationalTableDefaultCollation = ((OraRelationalTableDefaultCollation)(xP));
        return this.Factory.CreateOraRelationalTableDefaultCollationMatcher(this.PrepareTypeMatcher(OraRelationalTableDefaultCollation.DefaultCollation, ctxt));
    }
    
    /// <summary>
    /// An optional atom is followed by a required atom. Optional atoms use the flag false in this
    /// file, while optional compound children use true.
    /// </summary>
    public virtual IMatcher PrepareReturnAsMatcher(ICompound xP, IPrepareContext ctxt) {
        OraReturnAs OraReturnAs = ((OraReturnAs)(xP));
        // If Aas is absent, the first argument becomes PrepareOptionTypeMatcher(false, null).
        // LocatorOrValue is prepared in every case.
        return this.Factory.CreateOraReturnAsMatcher(this.PrepareOptionTypeMatcher(false, OraReturnAs.Aas.HasValue ? this.PrepareAtomValueMatcher(OraReturnAs.Aas.Value, ctxt) : null), this.PrepareAtomValueMatcher(OraReturnAs.LocatorOrValue, ctxt));
    }
    
    /// <summary>
    /// The node's only content is the optional atom No. An absent No yields an option matcher built
    /// from false and null.
    /// </summary>
    public virtual IMatcher PrepareSaltNoSaltMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSaltNoSalt OraSaltNoSalt = ((OraSaltNoSalt)(xP));
        return this.Factory.CreateOraSaltNoSaltMatcher(this.PrepareOptionTypeMatcher(false, OraSaltNoSalt.No.HasValue ? this.PrepareAtomValueMatcher(OraSaltNoSalt.No.Value, ctxt) : null));
    }
    
    /// <summary>
    /// This node has no children. The cast still runs, so a node of the wrong type throws before
    /// any matcher is created.
    /// </summary>
    public virtual IMatcher PrepareSharingExtendedDataMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSharingExtendedData OraSharingExtendedData = ((OraSharingExtendedData)(xP));
        return this.Factory.CreateOraSharingExtendedDataMatcher();
    }
    
    /// <summary>
    /// Wraps one required atom value.
    /// </summary>
    public virtual IMatcher PrepareSharingValueMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSharingValue OraSharingValue = ((OraSharingValue)(xP));
        return this.Factory.CreateOraSharingValueMatcher(this.PrepareAtomValueMatcher(OraSharingValue.Value, ctxt));
    }
    
    /// <summary>
    /// Childless node. The cast only checks the node type, and the factory call takes no arguments.
    /// </summary>
    public virtual IMatcher PrepareSortColumnOptionMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSortColumnOption OraSortColumnOption = ((OraSortColumnOption)(xP));
        return this.Factory.CreateOraSortColumnOptionMatcher();
    }
    
    /// <summary>
    /// Choice between two compound alternatives. Both branches go through PrepareTypeMatcher, and
    /// Kind 1 picks Value1.
    /// </summary>
    public virtual IMatcher PrepareStoreAsObjectOrFileMatcher(ICompound xP, IPrepareContext ctxt) {
        OraStoreAsObjectOrFile OraStoreAsObjectOrFile = ((OraStoreAsObjectOrFile)(xP));
        return this.Factory.CreateOraStoreAsObjectOrFileMatcher(this.PrepareChoiceTypeMatcher(((int)(OraStoreAsObjectOrFile.StoreAsOptions.Kind)), OraStoreAsObjectOrFile.StoreAsOptions.Kind == 1 ? this.PrepareTypeMatcher(OraStoreAsObjectOrFile.StoreAsOptions.Value1, ctxt) : this.PrepareTypeMatcher(OraStoreAsObjectOrFile.StoreAsOptions.Value2, ctxt)));
    }
    
    /// <summary>
    /// Same choice shape as above, applied to Condition. Any Kind other than 1 falls through to
    /// Value2.
    /// </summary>
    public virtual IMatcher PrepareSubstitutableColumnClauseMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSubstitutableColumnClause OraSubstitutableColumnClause = ((OraSubstitutableColumnClause)(xP));
        return this.Factory.CreateOraSubstitutableColumnClauseMatcher(this.PrepareChoiceTypeMatcher(((int)(OraSubstitutableColumnClause.Condition.Kind)), OraSubstitutableColumnClause.Condition.Kind == 1 ? this.PrepareTypeMatcher(OraSubstitutableColumnClause.Condition.Value1, ctxt) : this.PrepareTypeMatcher(OraSubstitutableColumnClause.Condition.Value2, ctxt)));
    }
    
    /// <summary>
    /// Passes a whole list of compound children to the sequence helper. Handling of an empty list
    /// is left to that helper.
    /// </summary>
    public virtual IMatcher PrepareSupplementalIdKeyClauseMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSupplementalIdKeyClause OraSupplementalIdKeyClause = ((OraSupplementalIdKeyClause)(xP));
        return this.Factory.CreateOraSupplementalIdKeyClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(OraSupplementalIdKeyClause.SupplementalIdKey, ctxt));
    }
    
    /// <summary>
    /// Two-way compound choice over SupplementalLogDescription, resolved by Kind exactly as in the
    /// first method.
    /// </summary>
    public virtual IMatcher PrepareSupplementalLoggingPropsMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSupplementalLoggingProps OraSupplementalLoggingProps = ((OraSupplementalLoggingProps)(xP));
        return this.Factory.CreateOraSupplementalLoggingPropsMatcher(this.PrepareChoiceTypeMatcher(((int)(OraSupplementalLoggingProps.SupplementalLogDescription.Kind)), OraSupplementalLoggingProps.SupplementalLogDescription.Kind == 1 ? this.PrepareTypeMatcher(OraSupplementalLoggingProps.SupplementalLogDescription.Value1, ctxt) : this.PrepareTypeMatcher(OraSupplementalLoggingProps.SupplementalLogDescription.Value2, ctxt)));
    }
    
    /// <summary>
    /// Three parts in order: a required GroupName compound, a required column sequence, and an
    /// optional Always atom.
    /// </summary>
    public virtual IMatcher PrepareSupplementalLogGrpClauseMatcher(ICompound xP, IPrepareContext ctxt) {
        OraSupplementalLogGrpClause OraSupplementalLogGrpClause = ((OraSupplementalLogGrpClause)(xP));
        // Arguments are evaluated left to right, so GroupName is prepared before the sequence. An
        // absent Always becomes PrepareOptionTypeMatcher(false, null).
        return this.Factory.CreateOraSupplementalLogGrpClauseMatcher(this.PrepareTypeMatcher(OraSupplementalLogGrpClause.GroupName, ctxt), this.PrepareCompoundSequenceTypeMatcher(OraSupplementalLogGrpClause.ColumnsSequence, ctxt), this.PrepareOptionTypeMatcher(false, OraSupplementalLogGrpClause.Always.HasValue ? this.PrepareAtomValueMatcher(OraSupplementalLogGrpClause.Always.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Four parts: two optional atoms, RowColumn and Store, then the required CompressNoCompress
    /// atom, then a sequence of option nodes.
    /// </summary>
    public virtual IMatcher PrepareTableCompressionMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableCompression OraTableCompression = ((OraTableCompression)(xP));
        // With neither RowColumn nor Store present, the first two arguments are option matchers
        // over null. The required atom and the sequence are still prepared.
        return this.Factory.CreateOraTableCompressionMatcher(this.PrepareOptionTypeMatcher(false, OraTableCompression.RowColumn.HasValue ? this.PrepareAtomValueMatcher(OraTableCompression.RowColumn.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, OraTableCompression.Store.HasValue ? this.PrepareAtomValueMatcher(OraTableCompression.Store.Value, ctxt) : null), this.PrepareAtomValueMatcher(OraTableCompression.CompressNoCompress, ctxt), this.PrepareCompoundSequenceTypeMatcher(OraTableCompression.TableCompressionOptions, ctxt));
    }
    
    /// <summary>
    /// Wraps a single atom holding the basic or advanced choice.
    /// </summary>
    public virtual IMatcher PrepareTableCompressionBasicAdvancedMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableCompressionBasicAdvanced OraTableCompressionBasicAdvanced = ((OraTableCompressionBasicAdvanced)(xP));
        return this.Factory.CreateOraTableCompressionBasicAdvancedMatcher(this.PrepareAtomValueMatcher(OraTableCompressionBasicAdvanced.BasicOrAdvanced, ctxt));
    }
    
    /// <summary>
    /// Wraps a single atom, ReadWrite.
    /// </summary>
    public virtual IMatcher PrepareTableMemoptimizeMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableMemoptimize OraTableMemoptimize = ((OraTableMemoptimize)(xP));
        return this.Factory.CreateOraTableMemoptimizeMatcher(this.PrepareAtomValueMatcher(OraTableMemoptimize.ReadWrite, ctxt));
    }
    
    /// <summary>
    /// Single atom DropPreserve. It is treated as a plain atom value, not as a choice.
    /// </summary>
    public virtual IMatcher PrepareTableOnCommitDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableOnCommitDefinition OraTableOnCommitDefinition = ((OraTableOnCommitDefinition)(xP));
        return this.Factory.CreateOraTableOnCommitDefinitionMatcher(this.PrepareAtomValueMatcher(OraTableOnCommitDefinition.DropPreserve, ctxt));
    }
    
    /// <summary>
    /// Single atom DeletePreserve, prepared the same way as the on-commit definition above.
    /// </summary>
    public virtual IMatcher PrepareTableOnCommitRowsMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableOnCommitRows OraTableOnCommitRows = ((OraTableOnCommitRows)(xP));
        return this.Factory.CreateOraTableOnCommitRowsMatcher(this.PrepareAtomValueMatcher(OraTableOnCommitRows.DeletePreserve, ctxt));
    }
    
    /// <summary>
    /// Wraps one required compound child, ParentName.
    /// </summary>
    public virtual IMatcher PrepareTableParentMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableParent OraTableParent = ((OraTableParent)(xP));
        return this.Factory.CreateOraTableParentMatcher(this.PrepareTypeMatcher(OraTableParent.ParentName, ctxt));
    }
    
    /// <summary>
    /// Wraps a single atom, Scope.
    /// </summary>
    public virtual IMatcher PrepareTableScopeMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableScope OraTableScope = ((OraTableScope)(xP));
        return this.Factory.CreateOraTableScopeMatcher(this.PrepareAtomValueMatcher(OraTableScope.Scope, ctxt));
    }
    
    /// <summary>
    /// Wraps one required compound child, SharingOption.
    /// </summary>
    public virtual IMatcher PrepareTableSharingMatcher(ICompound xP, IPrepareContext ctxt) {
        OraTableSharing OraTableSharing = ((OraTableSharing)(xP));
        return this.Factory.CreateOraTableSharingMatcher(this.PrepareTypeMatcher(OraTableSharing.SharingOption, ctxt));
    }
    
    /// <summary>
    /// The only child is the optional atom Index. When it is absent, the factory gets an option
    /// matcher over null.
    /// </summary>
    public virtual IMatcher PrepareUniqueIndexMatcher(ICompound xP, IPrepareContext ctxt) {
        OraUniqueIndex OraUniqueIndex = ((OraUniqueIndex)(xP));
        return this.Factory.CreateOraUniqueIndexMatcher(this.PrepareOptionTypeMatcher(false, OraUniqueIndex.Index.HasValue ? this.PrepareAtomValueMatcher(OraUniqueIndex.Index.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Wraps one required compound child, Subquery.
    /// </summary>
    public virtual IMatcher PrepareUsingClobMatcher(ICompound xP, IPrepareContext ctxt) {
        OraUsingClob OraUsingClob = ((OraUsingClob)(xP));
        return this.Factory.CreateOraUsingClobMatcher(this.PrepareTypeMatcher(OraUsingClob.Subquery, ctxt));
    }
    
    /// <summary>
    /// Two required atoms, Keyword then Value, passed positionally in that order.
    /// </summary>
    public virtual IMatcher PrepareVariableFixedMatcher(ICompound xP, IPrepareContext ctxt) {
        OraVariableFixed OraVariableFixed = ((OraVariableFixed)(xP));
        return this.Factory.CreateOraVariableFixedMatcher(this.PrepareAtomValueMatcher(OraVariableFixed.Keyword, ctxt), this.PrepareAtomValueMatcher(OraVariableFixed.Value, ctxt));
    }
    
    /// <summary>
    /// Childless node. Only the type-checking cast runs before the parameterless factory call.
    /// </summary>
    public virtual IMatcher PrepareVirtualColumnOptionMatcher(ICompound xP, IPrepareContext ctxt) {
        OraVirtualColumnOption OraVirtualColumnOption = ((OraVirtualColumnOption)(xP));
        return this.Factory.CreateOraVirtualColumnOptionMatcher();
    }
    
    /// <summary>
    /// Wraps the single Keyword atom.
    /// </summary>
    public virtual IMatcher PrepareVisibleOrInvisibleColumnOptionMatcher(ICompound xP, IPrepareContext ctxt) {
        OraVisibleOrInvisibleColumnOption OraVisibleOrInvisibleColumnOption = ((OraVisibleOrInvisibleColumnOption)(xP));
        return this.Factory.CreateOraVisibleOrInvisibleColumnOptionMatcher(this.PrepareAtomValueMatcher(OraVisibleOrInvisibleColumnOption.Keyword, ctxt));
    }
    
    /// <summary>
    /// Passes the node's column-expression list to the sequence helper.
    /// </summary>
    public virtual IMatcher PrepareXMLTypeVirtualColumnsMatcher(ICompound xP, IPrepareContext ctxt) {
        OraXMLTypeVirtualColumns OraXMLTypeVirtualColumns = ((OraXMLTypeVirtualColumns)(xP));
        return this.Factory.CreateOraXMLTypeVirtualColumnsMatcher(this.PrepareCompoundSequenceTypeMatcher(OraXMLTypeVirtualColumns.SequenceOfColumAsExpr, ctxt));
    }
    
    /// <summary>
    /// The only child is an optional compound, so the flag is true. An absent DeferredSegment
    /// yields PrepareOptionTypeMatcher(true, null).
    /// </summary>
    public virtual IMatcher PrepareDeferredSegmentPhysicalPropertyStartMatcher(ICompound xP, IPrepareContext ctxt) {
        OraDeferredSegmentPhysicalPropertyStart OraDeferredSegmentPhysicalPropertyStart = ((OraDeferredSegmentPhysicalPropertyStart)(xP));
        return this.Factory.CreateOraDeferredSegmentPhysicalPropertyStartMatcher(this.PrepareOptionTypeMatcher(true, OraDeferredSegmentPhysicalPropertyStart.DeferredSegment.HasValue ? this.PrepareTypeMatcher(OraDeferredSegmentPhysicalPropertyStart.DeferredSegment.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Order is an optional DeferredSegment, a required ExternalTableClause, then an optional
    /// RejectLimit. Both optional parts are compound, so both use the flag true.
    /// </summary>
    public virtual IMatcher PrepareExternalPartitionAttributesPhysicalPropertyStartMatcher(ICompound xP, IPrepareContext ctxt) {
        OraExternalPartitionAttributesPhysicalPropertyStart OraExternalPartitionAttributesPhysicalPropertyStart = ((OraExternalPartitionAttributesPhysicalPropertyStart)(xP));
        // Even when both optional parts are absent, ExternalTableClause is prepared and sits
        // between two null-based option matchers.
        return this.Factory.CreateOraExternalPartitionAttributesPhysicalPropertyStartMatcher(this.PrepareOptionTypeMatcher(true, OraExternalPartitionAttributesPhysicalPropertyStart.DeferredSegment.HasValue ? this.PrepareTypeMatcher(OraExternalPartitionAttributesPhysicalPropertyStart.DeferredSegment.Value, ctxt) : null), this.PrepareTypeMatcher(OraExternalPartitionAttributesPhysicalPropertyStart.ExternalTableClause, ctxt), this.PrepareOptionTypeMatcher(true, OraExternalPartitionAttributesPhysicalPropertyStart.RejectLimit.HasValue ? this.PrepareTypeMatcher(OraExternalPartitionAttributesPhysicalPropertyStart.RejectLimit.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Passes the node's Clauses list to the sequence helper.
    /// </summary>
    public virtual IMatcher PrepareHeapOrgTableClauseMatcher(ICompound xP, IPrepareContext ctxt) {
        OraHeapOrgTableClause OraHeapOrgTableClause = ((OraHeapOrgTableClause)(xP));
        return this.Factory.CreateOraHeapOrgTableClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(OraHeapOrgTableClause.Clauses, ctxt));
    }
    
    /// <summary>
    /// Mixes both option forms: Including is an optional atom with flag false, ColumnName is an
    /// optional compound with flag true, and a required sequence follows.
    /// </summary>
    public virtual IMatcher PrepareIndexOrgOverflowClauseMatcher(ICompound xP, IPrepareContext ctxt) {
        OraIndexOrgOverflowClause OraIndexOrgOverflowClause = ((OraIndexOrgOverflowClause)(xP));
        // The three arguments are positional, so swapping Including and ColumnName would also swap
        // their flags and preparation helpers.
        return this.Factory.CreateOraIndexOrgOverflowClauseMatcher(this.PrepareOptionTypeMatcher(false, OraIndexOrgOverflowClause.Including.HasValue ? this.PrepareAtomValueMatcher(OraIndexOrgOverflowClause.Including.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraIndexOrgOverflowClause.ColumnName.HasValue ? this.PrepareTypeMatcher(OraIndexOrgOverflowClause.ColumnName.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(OraIndexOrgOverflowClause.SegmentAttributeClause, ctxt));
    }
    
    /// <summary>
    /// A required sequence followed by an optional overflow clause. That clause is itself converted
    /// by PrepareTypeMatcher, and its shape matches the method above.
    /// </summary>
    public virtual IMatcher PrepareIndexOrgTableClauseMatcher(ICompound xP, IPrepareContext ctxt) {
        OraIndexOrgTableClause OraIndexOrgTableClause = ((OraIndexOrgTableClause)(xP));
        return this.Factory.CreateOraIndexOrgTableClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(OraIndexOrgTableClause.IndexOrgTableSequence, ctxt), this.PrepareOptionTypeMatcher(true, OraIndexOrgTableClause.IndexOrgOverflowClause.HasValue ? this.PrepareTypeMatcher(OraIndexOrgTableClause.IndexOrgOverflowClause.Value, ctxt) : null));
    }
    
    /// <summary>
    /// The only child is an optional compound, InmemoryAttributesOptions, which has the shape
    /// handled in the next method.
    /// </summary>
    public virtual IMatcher PrepareInmemoryAttributesMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryAttributes OraInmemoryAttributes = ((OraInmemoryAttributes)(xP));
        return this.Factory.CreateOraInmemoryAttributesMatcher(this.PrepareOptionTypeMatcher(true, OraInmemoryAttributes.InmemoryAttributesOptions.HasValue ? this.PrepareTypeMatcher(OraInmemoryAttributes.InmemoryAttributesOptions.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Four independent optional compound clauses: Priority, Memcompress, Distribute and Duplicate.
    /// Each one that is absent becomes PrepareOptionTypeMatcher(true, null) in its own position.
    /// </summary>
    public virtual IMatcher PrepareInmemoryAttributesOptionsMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryAttributesOptions OraInmemoryAttributesOptions = ((OraInmemoryAttributesOptions)(xP));
        // If only Distribute is present, the first, second and fourth arguments are null-based
        // option matchers and the third wraps the Distribute matcher.
        return this.Factory.CreateOraInmemoryAttributesOptionsMatcher(this.PrepareOptionTypeMatcher(true, OraInmemoryAttributesOptions.Priority.HasValue ? this.PrepareTypeMatcher(OraInmemoryAttributesOptions.Priority.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraInmemoryAttributesOptions.Memcompress.HasValue ? this.PrepareTypeMatcher(OraInmemoryAttributesOptions.Memcompress.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraInmemoryAttributesOptions.Distribute.HasValue ? this.PrepareTypeMatcher(OraInmemoryAttributesOptions.Distribute.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraInmemoryAttributesOptions.Duplicate.HasValue ? this.PrepareTypeMatcher(OraInmemoryAttributesOptions.Duplicate.Value, ctxt) : null));
    }
    
    /// <summary>
    /// A required InMemoryOrNoInMemory compound followed by an optional Columns compound.
    /// </summary>
    public virtual IMatcher PrepareInmemoryColumItemMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryColumItem OraInmemoryColumItem = ((OraInmemoryColumItem)(xP));
        return this.Factory.CreateOraInmemoryColumItemMatcher(this.PrepareTypeMatcher(OraInmemoryColumItem.InMemoryOrNoInMemory, ctxt), this.PrepareOptionTypeMatcher(true, OraInmemoryColumItem.Columns.HasValue ? this.PrepareTypeMatcher(OraInmemoryColumItem.Columns.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Passes the Columns list to the sequence helper.
    /// </summary>
    public virtual IMatcher PrepareInmemoryColumnsMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryColumns OraInmemoryColumns = ((OraInmemoryColumns)(xP));
        return this.Factory.CreateOraInmemoryColumnsMatcher(this.PrepareCompoundSequenceTypeMatcher(OraInmemoryColumns.Columns, ctxt));
    }
    
    /// <summary>
    /// Two optional compound parts, DistributeAutoOrBy and ForService. Either, both or neither may
    /// be present.
    /// </summary>
    public virtual IMatcher PrepareInmemoryDistributeMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryDistribute OraInmemoryDistribute = ((OraInmemoryDistribute)(xP));
        return this.Factory.CreateOraInmemoryDistributeMatcher(this.PrepareOptionTypeMatcher(true, OraInmemoryDistribute.DistributeAutoOrBy.HasValue ? this.PrepareTypeMatcher(OraInmemoryDistribute.DistributeAutoOrBy.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, OraInmemoryDistribute.ForService.HasValue ? this.PrepareTypeMatcher(OraInmemoryDistribute.ForService.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Mixed choice: Kind 1 prepares Value1 as an atom value, and any other Kind prepares Value2 as
    /// a compound. A change to the branch types must keep these helpers aligned.
    /// </summary>
    public virtual IMatcher PrepareInmemoryDistributeAutoOrByMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryDistributeAutoOrBy OraInmemoryDistributeAutoOrBy = ((OraInmemoryDistributeAutoOrBy)(xP));
        return this.Factory.CreateOraInmemoryDistributeAutoOrByMatcher(this.PrepareChoiceTypeMatcher(((int)(OraInmemoryDistributeAutoOrBy.AutoOrBy.Kind)), OraInmemoryDistributeAutoOrBy.AutoOrBy.Kind == 1 ? this.PrepareAtomValueMatcher(OraInmemoryDistributeAutoOrBy.AutoOrBy.Value1, ctxt) : this.PrepareTypeMatcher(OraInmemoryDistributeAutoOrBy.AutoOrBy.Value2, ctxt)));
    }
    
    /// <summary>
    /// Mixed choice in the opposite direction: Value1 is a compound and Value2 is an atom value.
    /// </summary>
    public virtual IMatcher PrepareInmemoryDistributeByMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryDistributeBy OraInmemoryDistributeBy = ((OraInmemoryDistributeBy)(xP));
        return this.Factory.CreateOraInmemoryDistributeByMatcher(this.PrepareChoiceTypeMatcher(((int)(OraInmemoryDistributeBy.ByOptions.Kind)), OraInmemoryDistributeBy.ByOptions.Kind == 1 ? this.PrepareTypeMatcher(OraInmemoryDistributeBy.ByOptions.Value1, ctxt) : this.PrepareAtomValueMatcher(OraInmemoryDistributeBy.ByOptions.Value2, ctxt)));
    }
    
    /// <summary>
    /// Kind 1 takes the atom alternative and any other Kind takes the compound alternative, like
    /// the AutoOrBy choice above.
    /// </summary>
    public virtual IMatcher PrepareInmemoryDistributeForServiceMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryDistributeForService OraInmemoryDistributeForService = ((OraInmemoryDistributeForService)(xP));
        return this.Factory.CreateOraInmemoryDistributeForServiceMatcher(this.PrepareChoiceTypeMatcher(((int)(OraInmemoryDistributeForService.ForServiceOption.Kind)), OraInmemoryDistributeForService.ForServiceOption.Kind == 1 ? this.PrepareAtomValueMatcher(OraInmemoryDistributeForService.ForServiceOption.Value1, ctxt) : this.PrepareTypeMatcher(OraInmemoryDistributeForService.ForServiceOption.Value2, ctxt)));
    }
    
    /// <summary>
    /// Compound-only choice. Kind 1 selects Value1 and any other Kind selects Value2.
    /// </summary>
    public virtual IMatcher PrepareInmemoryDuplicateMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryDuplicate OraInmemoryDuplicate = ((OraInmemoryDuplicate)(xP));
        return this.Factory.CreateOraInmemoryDuplicateMatcher(this.PrepareChoiceTypeMatcher(((int)(OraInmemoryDuplicate.DuplicateOrNoDuplicate.Kind)), OraInmemoryDuplicate.DuplicateOrNoDuplicate.Kind == 1 ? this.PrepareTypeMatcher(OraInmemoryDuplicate.DuplicateOrNoDuplicate.Value1, ctxt) : this.PrepareTypeMatcher(OraInmemoryDuplicate.DuplicateOrNoDuplicate.Value2, ctxt)));
    }
    
    /// <summary>
    /// The only child is the optional atom All, so the flag is false.
    /// </summary>
    public virtual IMatcher PrepareInmemoryDuplicateAllMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryDuplicateAll OraInmemoryDuplicateAll = ((OraInmemoryDuplicateAll)(xP));
        return this.Factory.CreateOraInmemoryDuplicateAllMatcher(this.PrepareOptionTypeMatcher(false, OraInmemoryDuplicateAll.All.HasValue ? this.PrepareAtomValueMatcher(OraInmemoryDuplicateAll.All.Value, ctxt) : null));
    }
    
    /// <summary>
    /// Compound-only choice over the memcompress clause, with Kind 1 selecting Value1.
    /// </summary>
    public virtual IMatcher PrepareInmemoryMemcompressMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryMemcompress OraInmemoryMemcompress = ((OraInmemoryMemcompress)(xP));
        return this.Factory.CreateOraInmemoryMemcompressMatcher(this.PrepareChoiceTypeMatcher(((int)(OraInmemoryMemcompress.InmemoryMemcompressClause.Kind)), OraInmemoryMemcompress.InmemoryMemcompressClause.Kind == 1 ? this.PrepareTypeMatcher(OraInmemoryMemcompress.InmemoryMemcompressClause.Value1, ctxt) : this.PrepareTypeMatcher(OraInmemoryMemcompress.InmemoryMemcompressClause.Value2, ctxt)));
    }
    
    /// <summary>
    /// Childless node, mapped straight to the parameterless factory call after the type-checking
    /// cast.
    /// </summary>
    public virtual IMatcher PrepareInmemoryMemcompressAutoMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryMemcompressAuto OraInmemoryMemcompressAuto = ((OraInmemoryMemcompressAuto)(xP));
        return this.Factory.CreateOraInmemoryMemcompressAutoMatcher();
    }
    
    /// <summary>
    /// Mixed choice: Kind 1 prepares ForStatement.Value1 as an atom value, and any other Kind
    /// prepares Value2 as a compound.
    /// </summary>
    public virtual IMatcher PrepareInmemoryMemcompressForMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryMemcompressFor OraInmemoryMemcompressFor = ((OraInmemoryMemcompressFor)(xP));
        return this.Factory.CreateOraInmemoryMemcompressForMatcher(this.PrepareChoiceTypeMatcher(((int)(OraInmemoryMemcompressFor.ForStatement.Kind)), OraInmemoryMemcompressFor.ForStatement.Kind == 1 ? this.PrepareAtomValueMatcher(OraInmemoryMemcompressFor.ForStatement.Value1, ctxt) : this.PrepareTypeMatcher(OraInmemoryMemcompressFor.ForStatement.Value2, ctxt)));
    }
    
    /// <summary>
    /// Childless node. The cast is the only work done before the factory call.
    /// </summary>
    public virtual IMatcher PrepareInmemoryNoDuplicateMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryNoDuplicate OraInmemoryNoDuplicate = ((OraInmemoryNoDuplicate)(xP));
        return this.Factory.CreateOraInmemoryNoDuplicateMatcher();
    }
    
    /// <summary>
    /// Childless node, handled the same way as the no-duplicate case above.
    /// </summary>
    public virtual IMatcher PrepareInmemoryNoMemcompressMatcher(ICompound xP, IPrepareContext ctxt) {
        OraInmemoryNoMemcompress OraInmemoryNoMemcompress = ((OraInmemoryNoMemcompress)(xP));
        return this.Factory.CreateOraInmemoryNoMemcompressMatcher();
    }
}
