/*
 * Builds the Oracle lookup table that this reader returns from its Setup override. Each string key
 * names a group, and its value is an array of integer constants from OraConstants. The method
 * fills one local Dictionary with one Add call per group and returns it. Every call therefore
 * produces a new dictionary and new arrays, and nothing is kept on the instance between calls, so
 * call order does not matter. Most keys hold a short, specific set, while a few broad keys such as
 * Keyword, Operator, Clause and Compound collect long lists. Many constants sit under more than
 * one key, so the table cannot be turned into a constant-to-key map without losing entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Oracle specialisation of SqlTemplateReader whose only member is the Setup override below. It
    /// declares no fields, so two instances differ in nothing this class controls.
    /// ExcludeFromCodeCoverage asks coverage tools to leave the class out of their results. The
    /// body has no branches to exercise; it only adds entries to a dictionary.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraTemplateReader : SqlTemplateReader
    {
        /// <summary>
        /// Setups all the combinations of suffixes elements
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // The dictionary uses the default string comparer, which is ordinal and
            // case-sensitive. Dictionary.Add throws ArgumentException when a key is already
            // present. Every key added below must therefore stay distinct, or the first call to
            // Setup fails before anything is returned. Each value is the array built inline in its
            // Add call, and the dictionary stores that array as it is.
            var suffixes = new Dictionary<string, int[]>();
            // Alter Session
            suffixes.Add("AlterSessionOption", new[] { OraConstants.AlterSessionParallel, OraConstants.AlterSessionSetClause});
            // AlterSessionSetClauseOption holds a single constant, ParameterAssignOption. A
            // one-element array is still an array: looking up this key gives Length 1, and code
            // that walks the values sees exactly one candidate rather than a bare int. The two
            // constants under AlterSessionOption just above are also the first two entries of the
            // Compound list further down.
            suffixes.Add("AlterSessionSetClauseOption", new[] { OraConstants.ParameterAssignOption });
            // Alter Table
            suffixes.Add("PostAlterTableActionItem", new[] { OraConstants.PostAlterTableAllConstraints, OraConstants.PostAlterTableEnableDisableClause, OraConstants.PostAlterTableProperty });
            // AlterTableProperties collects eleven constants in the order written. The dictionary
            // neither sorts nor removes duplicates from a value array. Listing a constant twice
            // here would make it appear twice in the result of the lookup, and moving entries
            // changes the order a caller sees when it walks the array.
            suffixes.Add("AlterTableProperties", new[] { OraConstants.AddAttributeClusteringClause,OraConstants.AlterTablePropertiesSequence , OraConstants.DefaultCollationAlterTable , OraConstants.DropClustering , OraConstants.ModifyClustering , OraConstants.MoveTableClause , OraConstants.ReadOnlyAlterTableProperty , OraConstants.RekeyAlterTable , OraConstants.RenameTable , OraConstants.RowArchivalAlterTable , OraConstants.ShrinkClause});
            // ColumnClauses holds five constants. One of them, ColumnClausesActionSequence, shares
            // its stem with the next key, ColumnClausesActionSequenceItem. The dictionary treats
            // keys and constants as unrelated values, so no such link is recorded in the table
            // itself. Looking up one name does not bring in the entries of the other.
            suffixes.Add("ColumnClauses", new[] { OraConstants.AlterVarrayColProperties,OraConstants.ColumnClausesActionSequence,OraConstants.ModifyCollectionRetrieval,OraConstants.ModifyLOBStorageClause,OraConstants.RenameColumnClause});
            // ColumnClausesActionSequenceItem has four constants, and all four are listed again in
            // the Compound array. Its last two, ModifyColSubstituable and
            // ParentheziseColVisiblitySeq, are also the whole of ModifyColumnClauses on the next
            // line. Renaming any of these constants means editing every array that names it.
            suffixes.Add("ColumnClausesActionSequenceItem", new[] { OraConstants.AddColumnClause,OraConstants.DropPeriodClause,OraConstants.ModifyColSubstituable,OraConstants.ParentheziseColVisiblitySeq});
            // ConstraintClauses groups four constraint-related constants: add, drop, modify and
            // rename. None of them is repeated under another key in this method, so this key is
            // the only way to reach them through the table.
            suffixes.Add("ConstraintClauses", new[] { OraConstants.AddConstraint,OraConstants.DropConstraintClause,OraConstants.ModifyConstraintClause,OraConstants.RenameConstraint});
            // ModifyColumnClauses is a strict subset of the key just above. For example,
            // suffixes["ModifyColumnClauses"] has Length 2 and
            // suffixes["ColumnClausesActionSequenceItem"] has Length 4, and both contain
            // ModifyColSubstituable. They are separate arrays, so writing into one leaves the
            // other unchanged.
            suffixes.Add("ModifyColumnClauses", new[] { OraConstants.ModifyColSubstituable,OraConstants.ParentheziseColVisiblitySeq});
            // The key is spelled with an upper-case LOB. Because keys are compared ordinally and
            // case-sensitively, "ModifyLobParameterItem" would be a different key that is not in
            // the table, and the indexer would throw KeyNotFoundException for it. All three
            // constants listed here also appear in the Compound array.
            suffixes.Add("ModifyLOBParameterItem", new[] { OraConstants.LOBParametersItemStorageClause,OraConstants.ModifyLobParametersItem,OraConstants.ModifyStorageClauseItem});
            // Keywords
            suffixes.Add("Keyword", new[] { OraConstants.AbsentOrNullKeyword,OraConstants.AccessCreationModificationKeyword,OraConstants.AccessDriverTypesKeyword,OraConstants.AdvancedOrBasicKeyword,OraConstants.AggregateFuncKeyword,OraConstants.AllCurrentKeyword,OraConstants.AllDefaultNoneKeyword,OraConstants.AllowDisallowKeyword,OraConstants.AnyTypesKeyword,OraConstants.AssociateDisassociateKeyword,OraConstants.AutomaticSequentialKeyword,OraConstants.AutoMaxNoneKeyword,OraConstants.BadDiscardLogfileKeyword,OraConstants.BeginningEndKeyword,OraConstants.BlobClobKeyword,OraConstants.BytesCharactersKeyword,OraConstants.CacheNoCacheKeyword,OraConstants.CDeclarationPropertyKeyword,OraConstants.CharactersetLanguageTerritoryKeyword,OraConstants.CheckNocheckKeyword,OraConstants.ChunkPctversionFreepoolsKeyword,OraConstants.CollectionMethodNoParamKeyword,OraConstants.CollectionMethodOptionalParamKeyword,OraConstants.CollectionMethodParamKeyword,OraConstants.CollectionSubExprKeyword,OraConstants.CommitWriteOptionKeyword,OraConstants.CommonSequenceKeyword,OraConstants.CompatibleLatestKeyword,OraConstants.CompileSpecificationKeyword,OraConstants.CompressNoCompressKeyword,OraConstants.ContainerMapDefaultKeyword,OraConstants.CreateTypeOptionKeywords,OraConstants.CriticalHighLowMediumNoneKeyword,OraConstants.CurrentUserDefinerKeyword,OraConstants.CurrvalNextValKeyword,OraConstants.DatabaseEventKeyword,OraConstants.DataNoneMetadataKeyword,OraConstants.DatapumpAccessParameterKeyword,OraConstants.DateTimestampKeyword,OraConstants.DaysMonthsYearsKeyword,OraConstants.DdlEventKeyword,OraConstants.DeduplicateOrKeepDuplicatesKeyword,OraConstants.DegreeOrInstancesKeyword,OraConstants.DeleteDisableEnableAllKeyword,OraConstants.DeleteDisableEnableKeyword,OraConstants.DirectNodirectIOKeyword,OraConstants.DmlDdlQueryKeyword,OraConstants.DNFSDisableDirectoryKeyword,OraConstants.DnfsSkipDateCacheKeyword,OraConstants.DnfsSkipDateCacheReadsizeKeyword,OraConstants.DropPreserveKeyword,OraConstants.EditioningOrNonEditionableKeyword,OraConstants.EnableDisableForceKeyword,OraConstants.EnforcedTrustedKeyword,OraConstants.ErrorCodeErrorIndexKeyword,OraConstants.ErrorNullDefaultKeyword,OraConstants.ExtendNoExtendKeyword,OraConstants.FirstAllKeyword,OraConstants.FirstOrLastKeyword,OraConstants.FollowsPrecedesKeyword,OraConstants.ForceValidateKeyword,OraConstants.ForCompressKeyword,OraConstants.ForwardReverseKeyword,OraConstants.FullLeftRightKeyword,OraConstants.GlobalOrLocalKeyword,OraConstants.HashListRangeKeyword,OraConstants.HierFunctionName,OraConstants.HierLeadLagKeyword,OraConstants.HighOrLowKeyword,OraConstants.IdentifierOrIdKeyword,OraConstants.IgnoreErrorNullKeyword,OraConstants.IgnoreKeepKeyword,OraConstants.ImmediateOrDeferredKeyword,OraConstants.IncludeOrExcludeKeyword,OraConstants.IncrementDecrementKeyword,OraConstants.InsertingDeletingUpdatingKeyword,OraConstants.InternalExternalKeyword,OraConstants.IsAsKeyword,OraConstants.KeepDropKeyword,OraConstants.KeepNoneDefaultKeyword,OraConstants.KeepRecycleDefaultKeyword,OraConstants.LeadLagFunctionName,OraConstants.LengthSemanticKeyword,OraConstants.LevelDepthKeyword,OraConstants.LevelParentKeyword,OraConstants.LittleBigKeyword,OraConstants.LobsTablesKeyword,OraConstants.LocatorOrValueKeyword,OraConstants.LockModeKeyword,OraConstants.LogfileNologfileKeyword,OraConstants.LoggingClauseKeyword,OraConstants.MapOrOrderKeyword,OraConstants.MasterLocalKeyword,OraConstants.MemberOrStaticKeyword,OraConstants.MetadataNoneKeyword,OraConstants.MonitoringNoMonitoringKeyword,OraConstants.MutableImmutableKeyword,OraConstants.NoBadDiscardLogfileKeyword,OraConstants.NonEditionableKeyword,OraConstants.NullifNoNullifDefaultifKeyword,OraConstants.ObjectNameKeyword,OraConstants.OnlyOrWriteKeyword,OraConstants.OrderClusterKeyword,OraConstants.OverridingOrFinalOrInstantiableKeyword,OraConstants.PartitionSubpartitionKeyword,OraConstants.PartialOrFullKeyword,OraConstants.PhysicalAttributeTypeKeyword,OraConstants.PlFunctionDescriptionKeyword,OraConstants.PrecheckOrNoPrecheckKeyword,OraConstants.PreservePurgeKeyword,OraConstants.PrivilegeKeyword,OraConstants.ProcedureOrFunctionKeyword,OraConstants.ReadWriteKeyword,OraConstants.ReferencingOptionKeyword,OraConstants.RefreshMethodKeyword,OraConstants.RefreshOnOptionKeyword,OraConstants.RestrictReferencePragmaKeyword,OraConstants.ReturnReturningKeyword,OraConstants.RowColumnKeyword,OraConstants.RowCountBulkRowCountKeyword,OraConstants.RowIdTypeKeyword,OraConstants.RowNoRowDependenciesKeyword,OraConstants.RowTableKeyword,OraConstants.RowTypeTypeKeyword,OraConstants.ScalarTableKeyword,OraConstants.ScaleShardKeyword,OraConstants.ScnOrTimestampKeyword,OraConstants.SecureBasicFileKeyword,OraConstants.SizeClauseKeyword,OraConstants.SortOrNoSortKeyword,OraConstants.SpatialTypesKeyword,OraConstants.SqlPercentKeyword,OraConstants.StrictLaxKeyword,OraConstants.TableScopeKeyword,OraConstants.TdoStructKeyword,OraConstants.TimezoneAbbrRegionKeyword,OraConstants.ToTimestampKeyword,OraConstants.TrimSpecKeyword,OraConstants.UniqueBitmapMultivalueKeyword,OraConstants.UnitKindKeyword,OraConstants.UpdatedAllKeyword,OraConstants.UsableUnusableKeyword,OraConstants.ValidateNoValidateKeyword,OraConstants.ValueOrIsKeyword,OraConstants.ValuesIndicesPairsKeyword,OraConstants.VariableFixedKeyword,OraConstants.VisibleOrInvisibleKeyword,OraConstants.XmlElementNameFormKeyword,OraConstants.XmlSerializeDocumentContentKeyword,OraConstants.XmlTypesKeyword });
            // Operators
            suffixes.Add("Operator", new[] { OraConstants.ComparisonOperator });
            // Create Table
            suffixes.Add("ColumnInlineRefConstraint", new[] { OraConstants.ConstraintReferences, OraConstants.ScopeIs,  OraConstants.WithRowID});
            // Constraint maps to the inline and out-of-line column constraint constants. Both of
            // them also sit in Compound, so the same int can be reached under either name, and a
            // reverse lookup from the int does not give one unique key.
            suffixes.Add("Constraint", new[] { OraConstants.ColumnInlineConstraint, OraConstants.ColumnOutOfLineConstraint});
            // OutOfLineRefConstraint lists three constants. Compound holds a ForeignKey constant,
            // but ForeignKeyConstraint, the constant used here, is a different member of
            // OraConstants, and only this key lists it.
            suffixes.Add("OutOfLineRefConstraint", new[] { OraConstants.ForeignKeyConstraint, OraConstants.RefConstraint, OraConstants.ScopeForConstraint});
            // ConstraintStateItem holds seven constants, and Compound lists all seven again next
            // to a separate ConstraintState constant. A constant added here is not picked up by
            // Compound automatically; both arrays are written out by hand.
            suffixes.Add("ConstraintStateItem", new[] { OraConstants.Initially, OraConstants.NotDeferrable, OraConstants.ConstraintStateEnableDisable, OraConstants.ConstraintStateExceptionClause, OraConstants.ConstraintStateRelyNoRely, OraConstants.ConstraintStateUsingIndex, OraConstants.ConstraintStateValidateNoValidate });
            // IndexAttribute has five constants, and the Clause array lists all five again.
            // IndexAttibuteOnline is used with the spelling it has in OraConstants. Renaming that
            // member means updating both this array and Clause, or the method stops compiling.
            suffixes.Add("IndexAttribute", new[] { OraConstants.IndexAttibuteOnline, OraConstants.IndexAttributeReverse, OraConstants.IndexAttributeSortNoSort, OraConstants.IndexAttributeTablespace, OraConstants.IndexAttributeVisibleInvisible });
            // IndexProperties holds two constants, IndexPropertySequence and IndexType. Both also
            // sit in Compound, and both are repeated at the start of UsingIndexElement on the next
            // line.
            suffixes.Add("IndexProperties", new[] { OraConstants.IndexPropertySequence, OraConstants.IndexType });
            // UsingIndexElement is IndexProperties plus CreateIndexWithParenthesis and
            // UsingIndexName, four constants in all, and each of the four is also listed in
            // Compound. A lookup here returns Length 4, against Length 2 for IndexProperties.
            suffixes.Add("UsingIndexElement", new[] { OraConstants.IndexPropertySequence, OraConstants.IndexType,OraConstants.CreateIndexWithParenthesis,OraConstants.UsingIndexName });
            // ParallelClause maps to NoParallel and Parallel, so suffixes["ParallelClause"] is an
            // array of Length 2 in that order. Both constants are also members of the Clause
            // array, which makes them reachable under two keys.
            suffixes.Add("ParallelClause", new[] { OraConstants.NoParallel, OraConstants.Parallel });
            // Create Mv
            suffixes.Add("PhysicalAttributesItem", new[] { OraConstants.ComputeStatistics, OraConstants.PhysicalAttributeWithType, OraConstants.StorageClause });
            // SegmentAttributeItem lists five constants, and all five are also in Clause. Three of
            // them, ComputeStatistics, PhysicalAttributeWithType and StorageClause, are shared
            // with PhysicalAttributesItem just above; LoggingClause and TablespaceClause are the
            // extras.
            suffixes.Add("SegmentAttributeItem", new[] { OraConstants.ComputeStatistics, OraConstants.LoggingClause, OraConstants.PhysicalAttributeWithType, OraConstants.TablespaceClause, OraConstants.StorageClause });
            // Physical Attributes Clause
            suffixes.Add("StorageClauseItem", new[] { OraConstants.BufferPool, OraConstants.CellFlashCache, OraConstants.Encrypt,
                OraConstants.FlashCache, OraConstants.FreeList, OraConstants.FreeLists, OraConstants.Initial, OraConstants.Maxextents,
                OraConstants.Minextents, OraConstants.Next, OraConstants.Optimal, OraConstants.PctIncrease, OraConstants.StorageMaxSize});
            // Create Materialized View
            suffixes.Add("ColumnProperty", new[] { OraConstants.JsonStorageClause, OraConstants.ObjectTypeColProperties, OraConstants.VarrayLobStorage, OraConstants.XMLTypeColumnProperties, OraConstants.NestedTableColProperties});
            // CreateMvRefresh holds two constants, MaterializedViewRefresh and NeverRefresh. Both
            // are repeated in Compound, so a caller looking in either place finds them.
            suffixes.Add("CreateMvRefresh", new[] { OraConstants.MaterializedViewRefresh,OraConstants.NeverRefresh});
            // RefreshElement lists six constants, all of which are also in Compound. One of them,
            // RefreshStartWithNextClause, is a single int here. The two constants it shares its
            // name with, RefreshNext and RefreshStartWith, are grouped separately under the next
            // key.
            suffixes.Add("RefreshElement", new[] { OraConstants.RefreshMethod, OraConstants.RefreshOnOption, OraConstants.RefreshStartWithNextClause, OraConstants.RefreshUsingConstraints, OraConstants.RefreshUsingRollbackSegments, OraConstants.RefreshWithClause });
            // StartWithNextElement maps to RefreshNext and RefreshStartWith, both also in
            // Compound. The table does not link this key to RefreshStartWithNextClause; each is a
            // separate entry.
            suffixes.Add("StartWithNextElement", new[] { OraConstants.RefreshNext, OraConstants.RefreshStartWith });
            // MaterializedViewColumnElement holds two constants, both in Compound. Compound also
            // carries a separate MaterializedViewColumnElementList constant, which is not listed
            // under this key.
            suffixes.Add("MaterializedViewColumnElement", new[] { OraConstants.MaterializedViewColumnAlias, OraConstants.MaterializedViewScopedTableRefConstraint });
            // Create Package
            suffixes.Add("CreatePackage", new[] { OraConstants.CreatePackageBody });
            // PlRoutineElement groups the four PL function and procedure declaration and
            // definition constants. They differ from PlSqlFunctionDeclaration and
            // PlSqlProcedureDeclaration, which are grouped under PlSqlDeclaration further down.
            suffixes.Add("PlRoutineElement", new[] { OraConstants.PlFunctionDeclaration, OraConstants.PlFunctionDefinition, OraConstants.PlProcedureDeclaration, OraConstants.PlProcedureDefinition });
            // PlRoutineHeading maps to a single constant, PlFunctionHeading. Compound lists both
            // OraConstants.PlRoutineHeading and PlFunctionHeading, so here a key string and an
            // OraConstants member share a name, while the dictionary itself only stores the value
            // array.
            suffixes.Add("PlRoutineHeading", new[] { OraConstants.PlFunctionHeading });
            // CreatePackageStart follows the same pattern as the key above. Its only value is
            // CreatePackageBodyStart, and Compound lists both CreatePackageStart and
            // CreatePackageBodyStart as separate ints.
            suffixes.Add("CreatePackageStart", new[] { OraConstants.CreatePackageBodyStart });
            // External
            suffixes.Add("RecordSpecItem", new[] { OraConstants.CharactersetLanguageTerritory,OraConstants.DnfsSkipDateCache,OraConstants.DnfsSkipDateCacheReadsize,OraConstants.EtOutputFilesSequence,OraConstants.RecordSpecByteorder,OraConstants.RecordSpecCredential,OraConstants.RecordSpecDataIs,OraConstants.RecordSpecDNFSDisableDirectory,OraConstants.RecordSpecFieldNames,OraConstants.RecordSpecIoOptions,OraConstants.RecordSpecLoadWhen,OraConstants.RecordSpecPreprocessor,OraConstants.RecordSpecStringSize, OraConstants.RecoredSpecByteorder } );
            // FieldDefinitionsItem holds ten constants, and each of them is also listed in
            // Compound, which additionally has a FieldDefinitions constant.
            // RejectLimitValueAsFieldListIem is used with the spelling it has in OraConstants.
            suffixes.Add("FieldDefinitionsItem", new[] { OraConstants.FieldDefinitionAll,  OraConstants.FieldDefinitionCsv,  OraConstants.FieldDefinitionDateFormat,  OraConstants.FieldDefinitionDelimSpec,  OraConstants.FieldDefinitionIgnoreChars,  OraConstants.FieldDefinitionMissing,  OraConstants.FieldDefinitionNullif, OraConstants.FieldDefinitionReject,  OraConstants.FieldDefinitionTrimSpec,  OraConstants.RejectLimitValueAsFieldListIem } );
            // LoaderTransformOption lists five constants, and Compound repeats all five together
            // with a LoaderTransform constant. Order here is concat, constant, null, lobfile,
            // startof, as written.
            suffixes.Add("LoaderTransformOption", new[] { OraConstants.ConcatDefinition,  OraConstants.ConstantDefinition,  OraConstants.LoaderTransformNull,  OraConstants.LobfileDefinition,OraConstants.StartofDefinition} );
            // LobParametersItem has eight constants, all of which are also members of Clause. This
            // key is distinct from ModifyLOBParameterItem, and the two arrays share no constant.
            suffixes.Add("LobParametersItem", new[] { OraConstants.CacheNoCacheCacheReads,  OraConstants.EnableDisableStorageInRow,  OraConstants.EncryptDecrypt,  OraConstants.LobChunkPctversionFreepools,  OraConstants.LobCompressionClause,  OraConstants.LobDeduplicatedClause, OraConstants.LobKeywordAsParameter,  OraConstants.LobRetentionClause} );
            // RejectLimit maps to the single constant RejectLimitValue. Compound lists both
            // OraConstants.RejectLimit and RejectLimitValue, so the key name also exists as an int
            // in Compound.
            suffixes.Add("RejectLimit", new[] {  OraConstants.RejectLimitValue } );
            // SharingOption groups SharingExtendedData and SharingValue. Both are repeated in
            // Compound, which also holds a TableSharing constant that this key leaves out.
            suffixes.Add("SharingOption", new[] {  OraConstants.SharingExtendedData, OraConstants.SharingValue } );
            // TableCompressionOption lists three constants, and Compound repeats all three. Clause
            // carries a separate TableCompression constant, which is not part of this group.
            suffixes.Add("TableCompressionOption", new[] {  OraConstants.TableCompressionBasicAdvanced,  OraConstants.ColumnCompressForType,  OraConstants.ColumnCompressRowLevelLocking } );
            // Heap Org Table Clause
            suffixes.Add("DeferredSegmentPhysicalPropertyStart", new[] {  OraConstants.ExternalPartitionAttributesPhysicalPropertyStart,  OraConstants.OrganizationPhysicalPropertyStart } );
            // PhysicalPropertyOrganizationBody groups the external, heap and index organisation
            // constants. All three are also in Compound.
            suffixes.Add("PhysicalPropertyOrganizationBody", new[] {  OraConstants.PhysicalPropertiesOrgExternal,  OraConstants.PhysicalPropertiesOrgHeap,  OraConstants.PhysicalPropertiesOrgIndex } );
            // StartingPhysicalProperty holds four constants, all of which are also in Clause.
            // Three of them are the DeferredSegmentPhysicalPropertyStart constant and the two
            // values that the key of that name maps to just above. Nested keys are not expanded:
            // the lookup here returns Length 4 and the DeferredSegmentPhysicalPropertyStart key
            // returns Length 2.
            suffixes.Add("StartingPhysicalProperty", new[] {  OraConstants.DeferredSegmentPhysicalPropertyStart,  OraConstants.ExternalPartitionAttributesPhysicalPropertyStart,  OraConstants.OrganizationPhysicalPropertyStart,  OraConstants.PhysicalPropertiesCluster } );
            // Indexing Clause
            suffixes.Add("PrefixCompression", new[] {  OraConstants.PrefixCompressionCompress,  OraConstants.PrefixCompressionNoCompress } );
            // Table Partitioning Clause
            suffixes.Add("TablePartitionDescriptionItem", new[] {  OraConstants.OverFlow,  OraConstants.TableOrPrefixCompression,  OraConstants.TablePartitionDeferredSegmentItem,  OraConstants.TablePartitionDescriptionOptionItem,  OraConstants.TablePartitionIlmClauseItem,  OraConstants.TablePartitionIndexingClauseItem,  OraConstants.TablePartitionInmemoryClauseItem,  OraConstants.TablePartitionInternalExternalItem,  OraConstants.TablePartitionReadOnlyClauseItem,  OraConstants.TablePartitionSegmentAttributesItem } );
            // TablePartitioningClause lists eight partitioning constants, and all eight are
            // repeated in Clause. RangePartitions comes last even though the others run roughly
            // alphabetically; the array keeps the order exactly as written.
            suffixes.Add("TablePartitioningClause", new[] {  OraConstants.CommonListPartition,  OraConstants.CompositeHashPartition,  OraConstants.CompositeListPartitions,  OraConstants.CompositeRangePartitions,  OraConstants.ListPartition,  OraConstants.ReferencePartitioning,  OraConstants.SystemPartitioning,OraConstants.RangePartitions} );
            // TablePartitionDescriptionOption groups the LOB storage, nested table and varray
            // column properties constants for a partition description. All three also appear in
            // Compound.
            suffixes.Add("TablePartitionDescriptionOption", new[] {  OraConstants.TablePartitionDescriptionLobStorage,  OraConstants.TablePartitionDescriptionNestedTable,  OraConstants.TablePartitionDescriptionVarrayColProperties} );
            // SubpartsSequence holds four constants, each of which is also in Compound.
            // IndividualHashPartitionItem sits here next to three constants named as subpartition
            // sequences.
            suffixes.Add("SubpartsSequence", new[] {  OraConstants.IndividualHashPartitionItem,  OraConstants.IndividualHashSubpartsSequence,  OraConstants.ListSubpartitionDescSequence,  OraConstants.RangeSubpartitionDescSequence } );
            // Create Type
            suffixes.Add("CreateTypeElementSpecItem", new[] {  OraConstants.ConstructorSpec,  OraConstants.SubProgramSpec, OraConstants.MapOrderFunctionSpec  } );
            // SubProgramSpec maps to MapOrderFunctionSpec alone. CreateTypeElementSpecItem just
            // above lists both the SubProgramSpec constant and MapOrderFunctionSpec directly, so
            // MapOrderFunctionSpec can be reached under two keys.
            suffixes.Add("SubProgramSpec", new[] { OraConstants.MapOrderFunctionSpec});
            // Json
            suffixes.Add("JsonValueReturnType", new[] {  OraConstants.JsonObjectReturnVarcharWithTypename,  OraConstants.JsonValueReturnUserDefinedType,  OraConstants.JsonValueReturnVarchar } );
            // OnMismatchValue groups ExtraData, MissingData and TypeError. All three also sit in
            // Compound near the JSON value constants.
            suffixes.Add("OnMismatchValue", new[] {  OraConstants.ExtraData,  OraConstants.MissingData,  OraConstants.TypeError } );
            // OnPartitionedTableItem holds the partition and subpartition item constants. Compound
            // lists both of these and a constant named OnPartitionedTableItem as well.
            suffixes.Add("OnPartitionedTableItem", new[] {  OraConstants.OnPartitionedTablePartitionItem,  OraConstants.OnPartitionedTableSubpartitionItem } );
            // PartitionedTable lists four constants, one for the index subpartition clause and
            // three for the kinds of partitioned table. All four are also in Compound.
            suffixes.Add("PartitionedTable", new[] {  OraConstants.IndexSubpartitionClause,  OraConstants.OnCompPartitionedTable,  OraConstants.OnHashPartitionedTable,  OraConstants.OnRangeOrListPartitionedTable} );

            // Compound and generics
            suffixes.Add("Clause", new[] {
                OraConstants.PartitionFilterCondition,
                OraConstants.UpdateIndexClause,OraConstants.IndexAttibuteOnline, OraConstants.IndexAttributeReverse,
                OraConstants.IndexAttributeSortNoSort, OraConstants.IndexAttributeTablespace, OraConstants.IndexAttributeVisibleInvisible,
                OraConstants.CacheNoCacheClause, OraConstants.ComputeStatistics,OraConstants.DeferredSegmentCreation, OraConstants.LoggingClause,
                OraConstants.MonitoringNoMonitoringClause, OraConstants.RowNoRowDependenciesClause, OraConstants.NoParallel, OraConstants.Parallel,
                OraConstants.PhysicalAttributeWithType,OraConstants.SegmentAttributesClause,OraConstants.TablespaceClause, OraConstants.StorageClause,
                OraConstants.JsonStorageClause, OraConstants.ObjectTypeColProperties, OraConstants.VarrayLobStorage, OraConstants.XMLTypeColumnProperties,
                OraConstants.FlashbackArchiveClause, OraConstants.RowArchival, OraConstants.RowMovementClause, OraConstants.DollarIfPropertyClause,
                OraConstants.BuildClause, OraConstants.OnQueryComputationClause, OraConstants.QueryRewriteClause,OraConstants.CacheNoCacheCacheReads,
                OraConstants.EnableDisableStorageInRow, OraConstants.EncryptDecrypt, OraConstants.LobChunkPctversionFreepools, OraConstants.LobCompressionClause,
                OraConstants.LobDeduplicatedClause, OraConstants.LobKeywordAsParameter, OraConstants.LobRetentionClause, OraConstants.LobPartitioningStorage,
                OraConstants.EnableDisableClause, OraConstants.LogicalReplication, OraConstants.NestedTableColProperties, OraConstants.TableCompression,
                OraConstants.DeferredSegmentPhysicalPropertyStart,OraConstants.ExternalPartitionAttributesPhysicalPropertyStart,OraConstants.InmemoryTableClause,
                OraConstants.OrganizationPhysicalPropertyStart,OraConstants.PhysicalPropertiesCluster,OraConstants.InmemoryClause,OraConstants.CommonListPartition,
                OraConstants.CompositeHashPartition,OraConstants.CompositeListPartitions,OraConstants.CompositeRangePartitions,OraConstants.GlobalPartitionedIndex,
                OraConstants.IndexingClause,OraConstants.ListPartition,OraConstants.ReadOnlyClause,OraConstants.ReferencePartitioning,OraConstants.SystemPartitioning,
                OraConstants.PartitioningStorageOverFlow,OraConstants.RangePartitions, OraConstants.IndexCompression,OraConstants.LocalPartitionedIndex,
                OraConstants.AggregateClause, OraConstants.IdentifiedByPasswordClause,OraConstants.IlmClause,OraConstants.PartialIndexClause,OraConstants.PlAccessibleByClause,
                OraConstants.PlDefaultCollationClause, OraConstants.PlInvokerRightsClause, OraConstants.PlResultCacheClause, OraConstants.PlSharingClause, OraConstants.PlSqlMacroClause,
                OraConstants.PlDeterministicClause, OraConstants.PlParallelEnableClause, OraConstants.PlPipelinedClause, OraConstants.UnusableBefore, OraConstants.UnusableBeginningWith
            });
            // Compound is the longest array in the table. It covers constants from nearly every
            // group above plus many that have no key of their own, such as the grant, JSON, model,
            // row pattern and PL constants. It is written out separately, so adding a constant to
            // a specific group does not add it here. A membership test on this array, for example
            // Array.IndexOf, scans it element by element, unlike the hashed key lookup.
            suffixes.Add("Compound", new[] { OraConstants.AlterSessionParallel, OraConstants.AlterSessionSetClause, OraConstants.AllTriggers, OraConstants.PostAlterTableAllConstraints,
                OraConstants.PostAlterTableEnableDisableClause, OraConstants.PostAlterTableProperty, OraConstants.TableLock, OraConstants.AddColumnClause, OraConstants.DropPeriodClause, OraConstants.KeepDropIndex, 
                OraConstants.LOBParametersItemStorageClause, OraConstants.ModifyColSubstituable, OraConstants.ModifyColVisibility, OraConstants.ModifyLOBParameters,
                OraConstants.ModifyLobParametersItem, OraConstants.ModifyStorageClauseItem, OraConstants.NestedTableOrLobStorageOrVarrayColProp, OraConstants.OutofLineConstraintSequence,
                OraConstants.OutOfLinePartStorage, OraConstants.OutOfLinePartStorageSubpartition, OraConstants.ParenthesizeOutOfLinePartStorageSeq, OraConstants.ParentheziseColVisiblitySeq,
                OraConstants.UniqueWithNameList, OraConstants.AlterUsableUnusableOption, OraConstants.CommentOnAuditClause, OraConstants.ConstraintReferences, OraConstants.ScopeIs,
                OraConstants.WithRowID, OraConstants.ColumnInlineConstraint, OraConstants.ColumnOutOfLineConstraint, OraConstants.ConstraintState,  OraConstants.Initially,
                OraConstants.NotDeferrable, OraConstants.ConstraintStateEnableDisable, OraConstants.ConstraintStateExceptionClause, OraConstants.ConstraintStateRelyNoRely,
                OraConstants.ConstraintStateUsingIndex, OraConstants.ConstraintStateValidateNoValidate, OraConstants.IndexPropertySequence, OraConstants.IndexType, OraConstants.CreateIndexWithParenthesis,
                OraConstants.ExceptionsClause, OraConstants.MaxSizeClause, OraConstants.SizeClause, OraConstants.UsingIndexClause, OraConstants.UsingIndexName,
                OraConstants.ParallelOptionItem, OraConstants.ParallelOptions, OraConstants.OnDelete, OraConstants.SetNull, OraConstants.BufferPool, OraConstants.CellFlashCache,
                OraConstants.Encrypt, OraConstants.FlashCache, OraConstants.FreeList, OraConstants.FreeLists, OraConstants.Initial, OraConstants.Maxextents, OraConstants.Minextents,
                OraConstants.Next, OraConstants.Optimal, OraConstants.PctIncrease, OraConstants.StorageMaxSize,
                OraConstants.VarrayColProperties, OraConstants.VarrayColumnPropertyDescription, OraConstants.VarrayStorageClause, OraConstants.VarrayStorageLobSegment,
                OraConstants.XMLTypeStorage, OraConstants.AsSubquery, OraConstants.ForExchangeOrSubquery, OraConstants.PhysicalAndTableProperties,
                OraConstants.DollarIfPackageItemElse, OraConstants.DollarIfPackageItemElsif, OraConstants.DollarIfPropertyElse, OraConstants.MaterializedViewRefresh,
                OraConstants.NeverRefresh,OraConstants.RefreshMethod, OraConstants.RefreshNext,OraConstants.RefreshOnOption,OraConstants.RefreshStartWith,
                OraConstants.RefreshStartWithNextClause,OraConstants.RefreshUsingConstraints, OraConstants.RefreshUsingRollbackSegments,OraConstants.RefreshWithClause,
                OraConstants.RollbackSegmentItem,OraConstants.MaterializedViewColumnAlias,OraConstants.MaterializedViewColumnElementList, OraConstants.MaterializedViewEnableDisableClause,
                OraConstants.MaterializedViewForUpdateClause,OraConstants.MaterializedViewIndexClause, OraConstants.MaterializedViewScopedTableRefConstraint,
                OraConstants.OfObjectTypeClause,OraConstants.OnPrebuiltTableClause,OraConstants.OnPrebuiltTableOrMaterializedViewProps, OraConstants.PhysicalAndMaterializedViewProperties,
                OraConstants.ReducedPrecisionClause, OraConstants.UsingNoIndexClause, OraConstants.CreatePackageBlockEnd, OraConstants.PlRoutineHeading,OraConstants.CreatePackageStart,
                OraConstants.CreatePackageBodyStart, OraConstants.CharactersetLanguageTerritory,OraConstants.DnfsSkipDateCache,OraConstants.DnfsSkipDateCacheReadsize,OraConstants.EtOutputFiles,
                OraConstants.EtOutputFilesOption,OraConstants.EtOutputFilesSequence,OraConstants.NameColon,OraConstants.RecordSpecAllFiles,OraConstants.RecordSpecByteorder,OraConstants.RecordSpecCredential,
                OraConstants.RecordSpecDataIs,OraConstants.RecordSpecDNFSDisableDirectory,OraConstants.RecordSpecFieldNames,OraConstants.RecordSpecFirstFile,OraConstants.RecordSpecIoOptions,OraConstants.RecordSpecLoadWhen,
                OraConstants.RecordSpecOption,OraConstants.RecordSpecPreprocessor,OraConstants.RecordSpecStringSize,OraConstants.RecoredSpecByteorder,OraConstants.BlobClobClause,OraConstants.CharacterSetClause,OraConstants.ColumnTransformsClause,
                OraConstants.ConcatDefinition,OraConstants.ConstantDefinition,OraConstants.DataTypeSpec,OraConstants.FieldDefinitionAll,OraConstants.FieldDefinitionCsv,OraConstants.FieldDefinitionDateFormat,OraConstants.FieldDefinitionDelimSpec, 
                OraConstants.FieldDefinitionIgnoreChars,OraConstants.FieldDefinitionMissing,OraConstants.FieldDefinitionNullif, OraConstants.FieldDefinitionReject, OraConstants.FieldDefinitions, OraConstants.FieldDefinitionTrimSpec,OraConstants.FieldList,
                OraConstants.FieldListItem, OraConstants.FieldListPosSpec, OraConstants.FieldOrConstantDefinition,OraConstants.FromDirectoryClause,OraConstants.InitSpec,OraConstants.LLSClause,OraConstants.LoaderTransform,
                OraConstants.LoaderTransformNull, OraConstants.LobfileDefinition, OraConstants.PosSpecIncrement, OraConstants.RejectLimitValueAsFieldListIem, OraConstants.StartofDefinition, OraConstants.CompatibleLatestOption,
                OraConstants.CompressionClause, OraConstants.DatapumpAccessParameter,OraConstants.DatapumpClause,OraConstants.DebugClause, OraConstants.DelimitedBy, OraConstants.DetectedNewline, OraConstants.EnclosedBy, OraConstants.EncryptionClause,
                OraConstants.ExternalDataProps, OraConstants.ExternalTableClause, OraConstants.HadoopTrailersClause,OraConstants.JobClause, OraConstants.LogfileNologfileClause, OraConstants.OpaqueFormatSpec, OraConstants.RecordFormatInfo,
                OraConstants.TerminatedBy, OraConstants.VersionClause, OraConstants.VersionString,OraConstants.WorkeridClause, OraConstants.XmlTag,OraConstants.CacheReads,OraConstants.LobCompress, OraConstants.LobParameters,
                OraConstants.LobRetentionMin, OraConstants.LobRetentionOption, OraConstants.LobParameterOrTablespace, OraConstants.LobParameterOrTablespaceSeq,OraConstants.LobPartitioningStorageOrVarrayColProperties,
                OraConstants.LobPartitioningStoragePart, OraConstants.LobPartitionStorage, OraConstants.LobSegnameOrLobParameters, OraConstants.LobSegnameWithLobParameters, OraConstants.LobStorageClause, OraConstants.LobStorageClauseOrVarrayColProperties,
                OraConstants.LobStorageParameters,OraConstants.LobSubpartition, OraConstants.AccessParameters, OraConstants.AllPrimaryUniqueForeignItem, OraConstants.BinaryXml, OraConstants.ColumnAsExpr, OraConstants.ColumnConstraintSequence,
                OraConstants.ColumnEncrypt, OraConstants.ColumnNoLog, OraConstants.EncryptionSpec, OraConstants.FileWithClobOrBinaryAndLobParameter,OraConstants.ForeignKey, OraConstants.ForExchange, OraConstants.IdentityLimitValue,
                OraConstants.IdentitySequenceOptions, OraConstants.NestedTableProperties, OraConstants.ObjectRelational, OraConstants.ObjectTable, OraConstants.RejectLimit, OraConstants.RejectLimitValue, OraConstants.RelationalTableDefaultCollation,
                OraConstants.ReturnAs, OraConstants.SaltNoSalt, OraConstants.SharingExtendedData, OraConstants.SharingValue, OraConstants.SortColumnOption,OraConstants.StoreAsObjectOrFile,OraConstants.SubstitutableColumnClause,
                OraConstants.SupplementalIdKeyClause,OraConstants.SupplementalLogGrpClause,OraConstants.TableCompressionBasicAdvanced,OraConstants.TableOnCommitDefinition,OraConstants.TableOnCommitRows,OraConstants.TableSharing,
                OraConstants.UsingClob,OraConstants.VariableFixed,OraConstants.VirtualColumnOption,OraConstants.VisibleOrInvisibleColumnOption,OraConstants.XMLTypeVirtualColumns,OraConstants.HeapOrgTableClause,OraConstants.IndexOrgOverflowClause,
                OraConstants.IndexOrgTableClause,OraConstants.InmemoryAttributes,OraConstants.InmemoryAttributesOptions, OraConstants.InmemoryColumItem, OraConstants.InmemoryColumns,OraConstants.InmemoryDistribute,OraConstants.InmemoryDistributeAutoOrBy,
                OraConstants.InmemoryDistributeBy,OraConstants.InmemoryDistributeForService,OraConstants.InmemoryDuplicate,OraConstants.InmemoryDuplicateAll,OraConstants.InmemoryMemcompress,OraConstants.InmemoryMemcompressAuto,OraConstants.InmemoryMemcompressFor,
                OraConstants.InmemoryNoDuplicate,OraConstants.InmemoryNoMemcompress,OraConstants.InmemoryOrNoInmemory,OraConstants.InmemoryPriority,OraConstants.MappingPctthresholdPrefix,OraConstants.MappingTable,OraConstants.MappingTableClause, 
                OraConstants.NoInmemory,OraConstants.PctthresholdInteger,OraConstants.PhysicalPropertiesOrgExternal,OraConstants.PhysicalPropertiesOrgHeap,OraConstants.PhysicalPropertiesOrgIndex,OraConstants.PrefixCompressionCompress,OraConstants.PrefixCompressionNoCompress,  
                OraConstants.ColumnNameUsingItem, OraConstants.ColumnNameUsingSequence, OraConstants.InmemoryClauseChild, OraConstants.InmemoryText, OraConstants.AutomaticStoreIn, OraConstants.DefaultDirectory,OraConstants.DirectoryLocationSpecifier, 
                OraConstants.GlobalPartitionedRange, OraConstants.HashPartitionByQuantity,OraConstants.IndexPartitioningClause, OraConstants.IndividualHashPartitionItem,OraConstants.IndividualHashPartitions,OraConstants.ListPartitionDescription, 
                OraConstants.ListPartitionItem, OraConstants.ListValues, OraConstants.ListValuesClause, OraConstants.ListValuesSpecification, OraConstants.NullOrLiteral, OraConstants.OverFlow, OraConstants.OverFlowStoreIn, OraConstants.PartitionByInterval,
                OraConstants.PartitionByRange,OraConstants.RangePartitionDesc, OraConstants.PartitionDescOptions, OraConstants.ReferencePartitioningDesc, OraConstants.ReferencePartitioningDescSequence,OraConstants.StoreIn,
                OraConstants.TableOrIndexCompression,OraConstants.TableOrPrefixCompression, OraConstants.TablePartitionDescription,OraConstants.PartitioningStorageClause,OraConstants.LiteralOrMaxValue,OraConstants.RangePartitionsItemFromSequence,
                OraConstants.RangeValuesClause,OraConstants.TablePartitionDescriptionLobStorage,OraConstants.TablePartitionDescriptionNestedTable,OraConstants.TablePartitionDescriptionVarrayColProperties,OraConstants.DirectoryLocation,OraConstants.IndividualHashSubpartsSequence,
                OraConstants.ListSubpartitionDesc,OraConstants.ListSubpartitionDescSequence,OraConstants.RangeSubpartitionDesc,OraConstants.RangeSubpartitionDescSequence,OraConstants.SubpartitionByHash, OraConstants.SubpartitionByHashSubpartitions, 
                OraConstants.SubpartitionByList,OraConstants.SubpartitionByRange,OraConstants.SubPartitionOption,OraConstants.SubpartitionSequenceOptions, OraConstants.SubpartitionsOrSubpartitionTemplate, OraConstants.SubpartitionTemplate, 
                OraConstants.TableSubpartitioningClause, OraConstants.TablePartitionDeferredSegmentItem, OraConstants.TablePartitionDescriptionOptionItem, OraConstants.TablePartitionIlmClauseItem,OraConstants.TablePartitionIndexingClauseItem,
                OraConstants.TablePartitionInmemoryClauseItem,OraConstants.TablePartitionInternalExternalItem,OraConstants.TablePartitionReadOnlyClauseItem,OraConstants.TablePartitionSegmentAttributesItem,OraConstants.OidClause,
                OraConstants.OidIndexClause,OraConstants.XmlTypeTable,OraConstants.XmlTypeWithStorage,
                OraConstants.EachRowTimingOption, OraConstants.NestedTableOfClause, OraConstants.StatementTimingOption,OraConstants.TimingPoint,OraConstants.TimingPointSection,
                OraConstants.TriggerEditionClause, OraConstants.TriggerOrderingClause, OraConstants.CreateTypeInheritanceClause, OraConstants.CreateTypeOidClause,
                OraConstants.CreateTypeVarrayStart, OraConstants.CreateTypeVaryingArrayStart, OraConstants.TypeDeclElement, OraConstants.AllowDisallowAnySchema,
                OraConstants.AllowDisallowNonSchema, OraConstants.Bequeath, OraConstants.ObjectViewClause, OraConstants.ObjViewClauseConstraintOptions, OraConstants.ObjViewClauseUnder,
                OraConstants.ObjViewClauseWithObject, OraConstants.StoreAllVarrays, OraConstants.SubQueryRestrictionClause, OraConstants.ViewAliasInlineConstraint,
                OraConstants.ViewConstraintSequence, OraConstants.ViewEditionable, OraConstants.ViewOutOfLineOrAliasInline, OraConstants.ViewXmlObjectOrConstraints,
                OraConstants.ViewXmlType, OraConstants.XMLIndexClause, OraConstants.XmlSchema, OraConstants.XMLSchemaSpec, OraConstants.XMLSchemaSpecElementItem,
                OraConstants.XMLSchemaSpecId, OraConstants.XmlSchemaURLNumeralElement, OraConstants.AdministerDatabaseTriggerGrant, OraConstants.AdministerKeyManagementGrant,
                OraConstants.AdministerSqlManagementObjectGrant, OraConstants.AdministerSqlTuningSetGrant, OraConstants.AlterAnalyticViewGrant, OraConstants.AlterAnyIndexGrant,
                OraConstants.AlterAnyRoleGrant, OraConstants.AlterAnyTableGrant, OraConstants.AlterAnyTriggerGrant, OraConstants.AlterAnyTypeGrant,
                OraConstants.AlterAttributeDimensionGrant, OraConstants.AlterClusterGrant, OraConstants.AlterCubeGrant, OraConstants.AlterDatabaseGrant,
                OraConstants.AlterDatabaseLinkGrant, OraConstants.AlterDimensionGrant, OraConstants.AlterHierarchyGrant, OraConstants.AlterIndexTypeGrant,
                OraConstants.AlterLibraryGrant, OraConstants.AlterLockdownProfileGrant, OraConstants.AlterMaterializedViewGrant, OraConstants.AlterMiningModelGrant,
                OraConstants.AlterOperatorGrant, OraConstants.AlterOutlineGrant, OraConstants.AlterProfileGrant, OraConstants.AlterResourceCostGrant,
                OraConstants.AlterRollbackSegmentGrant, OraConstants.AlterSequenceGrant, OraConstants.AlterSessionGrant, OraConstants.AlterSqlProfileGrant,
                OraConstants.AlterSqlTranslationProfileGrant, OraConstants.AlterSystemGrant, OraConstants.AlterTablespaceGrant, OraConstants.AlterUserGrant,
                OraConstants.AnalyzeAnyDictionaryGrant, OraConstants.AnalyzeAnyGrant, OraConstants.AuditAnyGrant, OraConstants.AuditSystemGrant,
                OraConstants.BackupAnyTableGrant, OraConstants.BecomeUserGrant, OraConstants.ChangeNotificationGrant, OraConstants.CommentAnyTableGrant,
                OraConstants.CommentMiningModelGrant, OraConstants.CreateAnalyticViewGrant, OraConstants.CreateAnyContextGrant, OraConstants.CreateAnyDirectoryGrant,
                OraConstants.CreateAnyEditionGrant, OraConstants.CreateAnyIndexGrant, OraConstants.CreateAttributeDimensionGrant, OraConstants.CreateClusterGrant,
                OraConstants.CreateCubeBuildProcessGrant, OraConstants.CreateCubeGrant, OraConstants.CreateDatabaseLinkGrant, OraConstants.CreateDimensionGrant,
                OraConstants.CreateExternalJobGrant, OraConstants.CreateHierarchyGrant, OraConstants.CreateIndexTypeGrant, OraConstants.CreateJobGrant,
                OraConstants.CreateLibraryGrant, OraConstants.CreateLockdownProfileGrant, OraConstants.CreateMaterializedViewGrant, OraConstants.CreateMeasureFolderGrant,
                OraConstants.CreateMiningModelGrant, OraConstants.CreateOperatorGrant, OraConstants.CreateOutlineGrant, OraConstants.CreatePluggableDatabaseGrant,
                OraConstants.CreatePublicSynonymGrant, OraConstants.CreateRollbackSegmentGrant, OraConstants.CreateSequenceGrant, OraConstants.CreateSessionGrant,
                OraConstants.CreateSqlProfileGrant, OraConstants.CreateSqlTranslationProfileGrant, OraConstants.CreateSynonymGrant, OraConstants.CreateTablespaceGrant,
                OraConstants.CreateTypeGrant, OraConstants.DebugAnyProcedureGrant, OraConstants.DebugConnectSessionGrant, OraConstants.DeleteAnyTableGrant,
                OraConstants.DeleteCubeGrant, OraConstants.DeleteMeasureFolderGrant, OraConstants.DropAnalyticViewGrant, OraConstants.DropAnyContextGrant,
                OraConstants.DropAnyDirectoryGrant, OraConstants.DropAnyEditionGrant, OraConstants.DropAnyIndexGrant, OraConstants.DropAttributeDimensionGrant,
                OraConstants.DropClusterGrant, OraConstants.DropCubeBuildProcessGrant, OraConstants.DropCubeGrant, OraConstants.DropDatabaseLinkGrant,
                OraConstants.DropDimensionGrant, OraConstants.DropHierarchyGrant, OraConstants.DropIndexTypeGrant, OraConstants.DropLibraryGrant,
                OraConstants.DropLockdownProfileGrant, OraConstants.DropMaterializedViewGrant, OraConstants.DropMeasureFolderGrant, OraConstants.DropMiningModelGrant,
                OraConstants.DropOperatorGrant, OraConstants.DropOutlineGrant, OraConstants.DropPublicSynonymGrant, OraConstants.DropRollbackSegmentGrant,
                OraConstants.DropSequenceGrant, OraConstants.DropSqlProfileGrant, OraConstants.DropSqlTranslationProfileGrant, OraConstants.DropSynonymGrant,
                OraConstants.DropTablespaceGrant, OraConstants.ExecuteAnyClassGrant, OraConstants.ExecuteAnyProgramGrant, OraConstants.ExecuteAnyTypeGrant,
                OraConstants.ExecuteIndexTypeGrant, OraConstants.ExecuteLibraryGrant, OraConstants.ExecuteOperatorGrant, OraConstants.ExemptAccessPolicyGrant,
                OraConstants.ExemptRedactionPolicyGrant, OraConstants.FlashbackAnyTableGrant, OraConstants.FlashbackArchiveGrant, OraConstants.ForceTransactionGrant,
                OraConstants.GrantAnyPrivilegeGrant, OraConstants.GrantAnyRoleGrant, OraConstants.InheritPrivilegesGrant, OraConstants.InheritRemotePrivilegesGrant,
                OraConstants.InsertAnyTableGrant, OraConstants.InsertCubeGrant, OraConstants.InsertMeasureFolderGrant, OraConstants.KeepDatetimeGrant,
                OraConstants.KeepSequenceGrant, OraConstants.KeepSysguidGrant, OraConstants.LockAnyTableGrant, OraConstants.ManageSchedulerGrant,
                OraConstants.ManageTablespaceGrant, OraConstants.MergeViewGrant, OraConstants.OnCommitRefreshGrant, OraConstants.PrivilegeAction,
                OraConstants.PurgeDbaRecyclebinGrant, OraConstants.QueryRewriteGrant, OraConstants.ReadAnyTableGrant, OraConstants.RedefineAnyTableGrant,
                OraConstants.RestrictedSessionGrant, OraConstants.SelectAnyDictionaryGrant, OraConstants.SelectAnyTableGrant, OraConstants.SelectAnyTransactionGrant,
                OraConstants.SelectCubeGrant, OraConstants.SelectMiningModelGrant, OraConstants.SelectSequenceGrant, OraConstants.SetContainerGrant, OraConstants.TranslateSqlGrant,
                OraConstants.UnderAnyTypeGrant, OraConstants.UnderAnyViewGrant, OraConstants.UnlimitedTablespaceGrant, OraConstants.UpdateAnyTableGrant, OraConstants.UpdateCubeBuildProcessGrant,
                OraConstants.UpdateCubeGrant, OraConstants.UseAnyJobResourceGrant, OraConstants.UseSqlTranslationProfileGrant, OraConstants.CascadeConstraintsOption, OraConstants.ContainerOption,
                OraConstants.ForceOption, OraConstants.JavaResourceObject, OraConstants.JavaSourceObject, OraConstants.ObjectName, OraConstants.ObjectPrivilege, OraConstants.OnMiningClause,
                OraConstants.SqlTranslationProfileObject, OraConstants.DropSynonymForceOption,OraConstants.ErrorLoggingClause,OraConstants.Into,OraConstants.SetStatementId,OraConstants.FormatJson,
                OraConstants.ExprColonExprRegularEntry,OraConstants.JsonObjectAsteriskExpr,OraConstants.JsonObjectContent,OraConstants.JsonObjectEntrySequence,OraConstants.JsonValueReturnType,
                OraConstants.JsonObjectReturnVarcharWithTypename, OraConstants.JsonObjectWithUniqueKeysClause, OraConstants.JsonOnNullClause, OraConstants.KeyValueRegularEntry,
                OraConstants.RegularEntryWithFormatClause,OraConstants.WildCardEntry,OraConstants.ExtraData,OraConstants.JsonValueOnErrorEmptyClause,OraConstants.JsonValueOnMismatchClause,
                OraConstants.JsonValueOnMismatchValues,OraConstants.JsonValueReturningClause,OraConstants.JsonValueReturnUserDefinedType,OraConstants.JsonValueReturnVarchar,
                OraConstants.MissingData,OraConstants.TypeError,OraConstants.JsonPrettyClause,OraConstants.KeepDenseRank,OraConstants.OverAvWindowClause,
                OraConstants.ToFunctionDefault, OraConstants.ToFunctionFormatNLSParam,OraConstants.ExprAsIdentifier ,OraConstants.XMLNamespacesClause ,OraConstants.XMLPassingClause,
                OraConstants.AddPolicyClause,OraConstants.AdvancedIndexCompression,OraConstants.CompressAdvanced,OraConstants.ConditionClause,OraConstants.DeferredImmediateInvalidation,
                OraConstants.DeleteOrEnableOrDisablePolicy,OraConstants.IndexSubpartitionClause,OraConstants.LocalDomainIndexClause,OraConstants.LocalXMLIndexClause,OraConstants.NameOrAliasWithIndexExpr,
                OraConstants.NameWithAlias,OraConstants.OnCompPartitionedTable,OraConstants.OnHashPartitionedTable,OraConstants.OnPartitionedTableItem,OraConstants.OnPartitionedTableItemDescription,
                OraConstants.OnPartitionedTablePartitionItem,OraConstants.OnPartitionedTableSequence,OraConstants.OnPartitionedTableSubpartitionItem, OraConstants.OnPlSqlFunctionName, OraConstants.OnRangeOrListPartitionedTable,
                OraConstants.OptimizeClause,OraConstants.PolicyClause,OraConstants.SegmentAttrOrIndexCompression, OraConstants.TieringClause,OraConstants.TrackingStatisticsClause ,OraConstants.UsableUnusableOption,
                OraConstants.ArrobaDblink,OraConstants.ArrobaDblinkOrPartition,OraConstants.AsAlias,OraConstants.ByReference,OraConstants.CheckOption,OraConstants.Collate,OraConstants.Collation,OraConstants.ColumnCompressForType,
                OraConstants.ColumnCompressRowLevelLocking,OraConstants.CommentClause,OraConstants.CommitBody,OraConstants.CommitCommentWriteClause, OraConstants.CommitForceClause,OraConstants.CommonSequence,
                OraConstants.CommonSequenceScaleShardOption,OraConstants.ConditionalExpression,OraConstants.ConnectToClause,OraConstants.ConstraintsOptions,
                OraConstants.EvaluationEditionOption,OraConstants.CurrentEdition,OraConstants.DbLinkAuthenticationClause,OraConstants.DbLinkProperty,
                OraConstants.DefaultCollationClause,OraConstants.DomainIndexClause, OraConstants.DropAll, OraConstants.EvaluationEditionClause, OraConstants.BoundaryCurrentMember,
                OraConstants.BoundaryExprFollowing,OraConstants.BoundaryExprPreceding,OraConstants.BoundaryPrecedingFollowing,OraConstants.BoundaryUnboundedFollowing,OraConstants.CurrentMember,
                OraConstants.FollowingBoundary,OraConstants.PrecedingBoundary,OraConstants.AncestorAtLevel,OraConstants.AvWindowClause,OraConstants.LeadLagClause,OraConstants.LeadLagClauseAcross,OraConstants.AcrossAncestor,
                OraConstants.LeadLagClauseWith, OraConstants.PlSqlBulkExceptionsCount, OraConstants.PlSqlBulkExceptionsIndex, OraConstants.PositionFrom, OraConstants.Qualifier, OraConstants.RankClause, OraConstants.ShareClause,
                OraConstants.HierAncestorExpression, OraConstants.HierLeadLagClause, OraConstants.HierLeadLagExpression, OraConstants.HierParentExpression,OraConstants.MemberExpressionAll,OraConstants.MemberExpressionExpr,
                OraConstants.MemberExpressionHier,OraConstants.MemberExpressionMember,OraConstants.MemberExpressionNull,OraConstants.ShareClauseRefLevel,OraConstants.ShareClauseRefMember,OraConstants.ShareClauseRefParent,
                OraConstants.WithInLevelParentAcross,OraConstants.WithInLevelParentAncestor,OraConstants.ExprList,OraConstants.IdentifiedByClause,OraConstants.IdentWithColumnConstraintSeq,OraConstants.ConditionalInsertElse,
                OraConstants.ConditionalInsertItem, OraConstants.IsOfType, OraConstants.LibraryClause, OraConstants.LockExclusiveClause, OraConstants.LockRowClause, OraConstants.LockShareClause, OraConstants.LockTableInMode, OraConstants.LockTableName, 
                OraConstants.NameClause, OraConstants.NamedEdition, OraConstants.NowaitOrWaitOrSkipLocked, OraConstants.NullEdition, OraConstants.ODCIParameters, OraConstants.OnNull, OraConstants.OpaqueType, OraConstants.ParenthesizedLiteralList, 
                OraConstants.ParenthesizedName, OraConstants.ParenthesizedPlus,OraConstants.PartitionODCIParameters, OraConstants.PartitionODCIParametersSeq,OraConstants.PartitionXMLIndexParametersClause, OraConstants.PartitionXMLIndexParametersClauseSeq,
                OraConstants.PlAccessor,OraConstants.PlBoundsClauseBetween,OraConstants.PlBoundsClauseIndices,OraConstants.PlBoundsClauseLowerUpper,OraConstants.PlBoundsClauseValues,OraConstants.PlCDeclarationAgentInClause,OraConstants.PlCDeclarationExternalParameter,
                OraConstants.PlCDeclarationIndicatorClause,OraConstants.PlCDeclarationParametersClause,OraConstants.PlCDeclarationProperty,OraConstants.PlCDeclarationSelfClause,OraConstants.PlCDeclarationSelfClauseArgument,OraConstants.PlExternalParameterPropertyByReferenceClause,
                OraConstants.PlConstraint,OraConstants.PlConstraintOrCharacterSet,OraConstants.PlCursorNameParameters,OraConstants.PlCursorParameterSeq,OraConstants.PlCursorReturn, OraConstants.PlDefaultExprAssign,OraConstants.PlExpressionTarget,
                OraConstants.PlFunctionDescriptionItem, OraConstants.PlFunctionHeading, OraConstants.PlInitializeSection, OraConstants.PlParameterDescription,OraConstants.PlPlaceHolder, OraConstants.PlBody, OraConstants.PlRangeBoundsClauseLowerUpper,
                OraConstants.PlResultReliesOn, OraConstants.PlSqlFunctionDeclaration, OraConstants.PlSqlProcedureDeclaration, OraConstants.SqlMacroType,OraConstants.PlCursorIterationControl, OraConstants.PlIterandDeclarator, OraConstants.PlIterationOfControl,
                OraConstants.PlIterationOfControlExpr, OraConstants.PlIterationOfControlParenthesize, OraConstants.PlIterationValueDynamicSql, OraConstants.PlIterationValueExpr, OraConstants.PlIterationValueStat, OraConstants.PlIterator, OraConstants.PlPredClauseSeqWhen,
                OraConstants.PlPredClauseSeqWhile, OraConstants.PlRepeatExpr, OraConstants.PlSteppedControl, OraConstants.PlPartitionArgumentBy, OraConstants.PlPartitionArgumentByAny, OraConstants.PlPartitionArgumentByHashRange, OraConstants.PlPartitionArgumentByValueColumn,
                OraConstants.PlRowTablePolymorphic, OraConstants.PlStreamingClause, OraConstants.PlUsingSchemaImplementation, OraConstants.PlAssociateArrayIndexByClause, OraConstants.PlFieldDefinition, OraConstants.PlPragmaAutonomousTransaction,
                OraConstants.PlPragmaCoverage, OraConstants.PlPragmaDeprecate, OraConstants.PlPragmaExceptionInit, OraConstants.PlPragmaInline, OraConstants.PlPragmaRestrictReferences, OraConstants.PlPragmaSeriallyReusable, OraConstants.PlPragmaSuppressesWarning,
                OraConstants.PlPragmaUdf, OraConstants.RestrictReferencePragmaMode,OraConstants.QueryOrCapacityHighOrLowStatement,OraConstants.ReturningClause,OraConstants.RowIdRange,OraConstants.SampleClause,OraConstants.Seed,OraConstants.CellAssignment,
                OraConstants.CellAssignmentElementExpr,OraConstants.CellReferenceOptions,OraConstants.CellUniqueDimension,OraConstants.CellUniqueOption,OraConstants.CellUniqueSingle,OraConstants.MainModel,OraConstants.ModelColumnClauses,
                OraConstants.ModelIterateClause,OraConstants.ModelRulesClause,OraConstants.ModelRulesClauseRules,OraConstants.ModelRulesElement,OraConstants.MultiColumnForLoop,OraConstants.PartitionByExpression,
                OraConstants.ReferenceModel,OraConstants.ReturnRowClause,OraConstants.SingleColumnForLoop,OraConstants.SingleColumnIn,OraConstants.SingleColumnLike,OraConstants.UntilCondition,OraConstants.AnalyticClause,
                OraConstants.OnConditionOrUsing,OraConstants.OrderByClauseWithWindowingClause,OraConstants.OverAnalyticClause,OraConstants.OverWindowPartitionClause,OraConstants.QueryPartitionClause,OraConstants.WindowNameOrPartition,OraConstants.ArrayIntegerSequence,
                OraConstants.ArrayStepPointer,OraConstants.JsonObjectArray,OraConstants.JsonObjectKeySequence,OraConstants.NestedIdentifierPath,OraConstants.AggregateFunctionAs,OraConstants.AnyKeywordAst,OraConstants.AnyKeywordSequence,
                OraConstants.AsOfFlashback,OraConstants.ExprAliasSequence,OraConstants.ExprAndAlias,OraConstants.ModifiedExternalAccessParameters,OraConstants.ModifiedExternalTable,OraConstants.PartitionExtensionClause,OraConstants.RowPattern,
                OraConstants.RowPatternClause,OraConstants.RowPatternDefine,OraConstants.RowPatternDefinition,OraConstants.RowPatternMeasures,OraConstants.RowPatternPattern,OraConstants.RowPatternRowsPerMatch,OraConstants.RowPatternTerm,OraConstants.UnPivotInAsLiteral,
                OraConstants.UnPivotInClauseItem,OraConstants.OptionalHierarchiesClause, OraConstants.OptionalModifiedExternal,OraConstants.OptionalPartitionExtensionClause,OraConstants.SkipLocked,OraConstants.SubstitutableAtAllLevels,OraConstants.DropAllOrReuseStorage,
                OraConstants.MaterializedViewLog,OraConstants.UnusableEditionsClause,OraConstants.UsageQueue,OraConstants.ValuesPassword,OraConstants.VersionsClause,OraConstants.Wait, OraConstants.AddCalcsClause,OraConstants.CalcMeasClause,
                OraConstants.FilterClauseHierAlias,OraConstants.FilterClauseMeasures,OraConstants.FilterClauses, OraConstants.HierarchiesClause,OraConstants.SubAvClause,OraConstants.WithContext, OraConstants.WriteClause,
                OraConstants.NumberPrecisionWithoutParenthesis, OraConstants.PrecisionDecimals
            });
            // EvaluationEditionOption maps to the current, named and null edition constants.
            // Compound lists all three as well as a constant named EvaluationEditionOption, so the
            // key name also exists as an int in that list.
            suffixes.Add("EvaluationEditionOption", new[] { OraConstants.CurrentEdition,OraConstants.NamedEdition, OraConstants.NullEdition  });
            // PrecedingBoundaryEnd holds four boundary constants, and all four are in Compound.
            // Compound also has BoundaryPrecedingFollowing, which this key leaves out. Looking up
            // this key gives Length 4, not the five boundary constants that Compound lists
            // together.
            suffixes.Add("PrecedingBoundaryEnd", new[] { OraConstants.BoundaryCurrentMember, OraConstants.BoundaryExprFollowing,OraConstants.BoundaryExprPreceding,OraConstants.BoundaryUnboundedFollowing });
            // LeadLagClauseWithinAcross groups LeadLagClauseAcross and LeadLagClauseWith. Both are
            // in Compound, next to a separate LeadLagClause constant that is not listed here.
            suffixes.Add("LeadLagClauseWithinAcross", new[] { OraConstants.LeadLagClauseAcross, OraConstants.LeadLagClauseWith });
            // PlSqlBulkExceptionsFinal maps to the count and index variants. Both are also in
            // Compound, placed directly after LeadLagClauseWith.
            suffixes.Add("PlSqlBulkExceptionsFinal", new[] { OraConstants.PlSqlBulkExceptionsCount, OraConstants.PlSqlBulkExceptionsIndex });
            // HierNavigationExpression lists the ancestor, lead/lag and parent expression
            // constants, all three also in Compound. The Keyword array's HierLeadLagKeyword is a
            // different constant and is not part of this group.
            suffixes.Add("HierNavigationExpression", new[] { OraConstants.HierAncestorExpression, OraConstants.HierLeadLagExpression, OraConstants.HierParentExpression });
            // MemberExpression groups five constants, and Compound repeats all five in the same
            // order.
            suffixes.Add("MemberExpression", new[] {
                OraConstants.MemberExpressionAll,OraConstants.MemberExpressionExpr,OraConstants.MemberExpressionHier,
                OraConstants.MemberExpressionMember,OraConstants.MemberExpressionNull
            });
            // ShareClauseRef holds the level, member and parent reference constants. All three are
            // in Compound, which separately lists a ShareClause constant that is not included
            // here.
            suffixes.Add("ShareClauseRef", new[] { OraConstants.ShareClauseRefLevel, OraConstants.ShareClauseRefMember, OraConstants.ShareClauseRefParent });
            // The key MutiTableInsertValue is used with this exact spelling, and a lookup must
            // match it character for character. Its two constants, ConditionalInsertClause and
            // MultiTableInsertAll, are not repeated under any other key in this method.
            suffixes.Add("MutiTableInsertValue", new[] { OraConstants.ConditionalInsertClause, OraConstants.MultiTableInsertAll });
            // PlAssignStatementTarget groups PlExpressionTarget and PlPlaceHolder. Both also
            // appear in Compound.
            suffixes.Add("PlAssignStatementTarget", new[] { OraConstants.PlExpressionTarget, OraConstants.PlPlaceHolder });
            // PlBoundsClause lists the indices, lower-upper and values variants. Compound also
            // holds PlBoundsClauseBetween, which this key does not include.
            suffixes.Add("PlBoundsClause", new[] { OraConstants.PlBoundsClauseIndices, OraConstants.PlBoundsClauseLowerUpper, OraConstants.PlBoundsClauseValues });
            // PlCallSpecification maps to PlCDeclaration and PlJavaDeclaration. The same two ints
            // are repeated as the first entries of PlProceduralSourceBody a few keys below.
            suffixes.Add("PlCallSpecification", new[] { OraConstants.PlCDeclaration,OraConstants.PlJavaDeclaration});
            // PlCollectionMethodCall groups three constants for method calls with no, optional or
            // required parameters. The CollectionMethod*Keyword constants in the Keyword array are
            // different members and are not linked to these.
            suffixes.Add("PlCollectionMethodCall", new[] { OraConstants.PlCollectionMethodNoParam, OraConstants.PlCollectionMethodOptionalParam, OraConstants.PlCollectionMethodParam });
            // PlSqlCursorAttribute holds the boolean and numeric percent variants. The Keyword
            // array's SqlPercentKeyword is a separate constant.
            suffixes.Add("PlSqlCursorAttribute", new[] { OraConstants.PlSqlPercentBoolean,  OraConstants.PlSqlPercentNumeric});
            // PlProcedureCall has a single constant, PlDbmsSqlParseCall, so its lookup returns an
            // array of Length 1.
            suffixes.Add("PlProcedureCall", new[] { OraConstants.PlDbmsSqlParseCall });
            // PlProceduralSourceBody is PlCallSpecification plus PlProcedureDeclareSectionBody,
            // three constants in all. These are separate arrays, so changing one group does not
            // change the other.
            suffixes.Add("PlProceduralSourceBody", new[] { OraConstants.PlCDeclaration,  OraConstants.PlJavaDeclaration,  OraConstants.PlProcedureDeclareSectionBody });
            // PlPropertyClause lists eleven constants, and every one of them is also in the Clause
            // array. DollarIfPropertyClause comes first, ahead of AggregateClause and the nine PL
            // clause constants.
            suffixes.Add("PlPropertyClause", new[] {
                OraConstants.DollarIfPropertyClause,OraConstants.AggregateClause, OraConstants.PlAccessibleByClause, OraConstants.PlDefaultCollationClause,
                OraConstants.PlInvokerRightsClause, OraConstants.PlResultCacheClause, OraConstants.PlSharingClause, OraConstants.PlSqlMacroClause,
                OraConstants.PlDeterministicClause, OraConstants.PlParallelEnableClause, OraConstants.PlPipelinedClause });
            // PlSqlDeclaration groups PlSqlFunctionDeclaration and PlSqlProcedureDeclaration, both
            // also in Compound. They are distinct from the four PlRoutineElement constants.
            suffixes.Add("PlSqlDeclaration", new[] { OraConstants.PlSqlFunctionDeclaration, OraConstants.PlSqlProcedureDeclaration });
            // PlIterationControl holds four constants: cursor iteration, iteration-of control,
            // repeat expression and stepped control. All four are in Compound.
            suffixes.Add("PlIterationControl", new[] {
                OraConstants.PlCursorIterationControl, OraConstants.PlIterationOfControl, OraConstants.PlRepeatExpr, OraConstants.PlSteppedControl});
            // PlIterationOfControlValue maps to the expression and parenthesised forms, both
            // listed in Compound after PlIterationOfControl.
            suffixes.Add("PlIterationOfControlValue", new[] { OraConstants.PlIterationOfControlExpr,  OraConstants.PlIterationOfControlParenthesize});
            // PlIterationValue lists the dynamic SQL, expression and statement forms, and Compound
            // repeats all three.
            suffixes.Add("PlIterationValue", new[] { OraConstants.PlIterationValueDynamicSql, OraConstants.PlIterationValueExpr,  OraConstants.PlIterationValueStat});
            // PlPartitionArgumentByValue groups three constants that Compound also lists. Compound
            // additionally holds PlPartitionArgumentBy, which is not part of this group.
            suffixes.Add("PlPartitionArgumentByValue", new[] { OraConstants.PlPartitionArgumentByAny,  OraConstants.PlPartitionArgumentByHashRange,  OraConstants.PlPartitionArgumentByValueColumn});
            // PlTypeDefinition lists the collection, record, ref cursor and subtype definition
            // constants. None of them is repeated under another key in this method.
            suffixes.Add("PlTypeDefinition", new[] { OraConstants.PlCollectionTypeDefinition, OraConstants.PlRecordTypeDefinition, OraConstants.PlRefCursorTypeDefinition, OraConstants.PlSubtypeDefinition });
            suffixes.Add("PlPragma", new[] { OraConstants.PlPragmaAutonomousTransaction,OraConstants.PlPragmaCoverage, OraConstants.PlPragmaDeprecate , OraConstants.PlPragmaExceptionInit,
                OraConstants.PlPragmaInline, OraConstants.PlPragmaRestrictReferences, OraConstants.PlPragmaSeriallyReusable, OraConstants.PlPragmaSuppressesWarning, OraConstants.PlPragmaUdf});
            // ArrayStepElement maps to ArrayIntegerSequence and ArrayStepPointer, both also in
            // Compound.
            suffixes.Add("ArrayStepElement", new[] { OraConstants.ArrayIntegerSequence, OraConstants.ArrayStepPointer });
            // JsonValueColumn has one value, JsonQueryColumn, whose name differs from the key. The
            // table stores the pair as written, without any check that names match.
            suffixes.Add("JsonValueColumn", new[] { OraConstants.JsonQueryColumn });
            // NestedIdentifierExt groups JsonObjectKeySequence and NestedIdentifierPath. Both also
            // appear in Compound.
            suffixes.Add("NestedIdentifierExt", new[] { OraConstants.JsonObjectKeySequence, OraConstants.NestedIdentifierPath });
            // FlashbackQueryClause maps only to AsOfFlashback, which is also listed in Compound.
            suffixes.Add("FlashbackQueryClause", new[] { OraConstants.AsOfFlashback });
            // NameObjectOptionalField lists the three Optional* constants, and all three appear
            // together in Compound.
            suffixes.Add("NameObjectOptionalField", new[] { OraConstants.OptionalHierarchiesClause, OraConstants.OptionalModifiedExternal,OraConstants.OptionalPartitionExtensionClause});
            // FilterClause, singular, is the key here, while Compound holds a separate constant
            // named FilterClauses, plural. Keys are matched exactly, so "FilterClauses" is not a
            // key in this table.
            suffixes.Add("FilterClause", new[] { OraConstants.FilterClauseHierAlias, OraConstants.FilterClauseMeasures });
            // CreateWrappedElement lists six heading constants, covering function, package,
            // package body, procedure, type and type body.
            suffixes.Add("CreateWrappedElement", new[] { OraConstants.WrappedFunctionHeading, OraConstants.WrappedPackageHeading, OraConstants.WrappedPackageBodyHeading, OraConstants.WrappedProcedureHeading, OraConstants.WrappedTypeHeading, OraConstants.WrappedTypeBodyHeading });
            // WrappedPackageHeading maps to WrappedPackageBodyHeading. Both are also listed
            // directly under CreateWrappedElement, so the body heading can be reached through two
            // keys.
            suffixes.Add("WrappedPackageHeading", new[] { OraConstants.WrappedPackageBodyHeading });
            // WrappedTypeHeading mirrors the package entry above by mapping to
            // WrappedTypeBodyHeading. Both constants are also in CreateWrappedElement.
            suffixes.Add("WrappedTypeHeading", new[] { OraConstants.WrappedTypeBodyHeading });
            // The caller receives the only reference to the new dictionary. Changes to it or to
            // its arrays affect only that instance, because the next call to Setup builds every
            // key and array again from scratch.
            return suffixes;
        }
    }
}
