/*
 * Builds, for each instance, a lookup array that maps T-SQL node-kind constants from TSqlConstants
 * to the methods that prepare a matcher for that kind of compound node. The constructor allocates
 * a 609-slot array of delegates that take an ICompound and an IPrepareContext and return an
 * IMatcher. It then stores one Prepare…Matcher method group at the slot numbered by each constant.
 * Reading functions at a node kind's index gives that kind's preparer, or null where no entry is
 * set. A field initializer creates a separate ASTMatcherFactory for each instance alongside the
 * table.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// A field initializer creates this, so each instance gets its own ASTMatcherFactory before any
    /// constructor body runs, including the base class constructor. The field is public and
    /// writable, so other code can replace it after construction. Nothing in this constructor reads
    /// it, so the order of the field and the table does not matter here.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    /// <summary>
    /// Public, but the class is abstract, so this only runs while a derived type is being
    /// constructed. Its body runs after BaseMatcherProcessor's parameterless constructor and before
    /// the derived constructor body. A derived class therefore sees a completely filled table, and
    /// it can overwrite single slots afterwards without those changes being undone.
    /// </summary>
    public MatcherProcessor()
    {
        // 609 is the slot count, so every TSqlConstants value used below must lie from 0 to 608. A
        // value of 608 lands in the last slot, while 609 or any negative value throws
        // IndexOutOfRangeException and aborts construction. A new array starts with every element
        // null. The 542 assignments below are fewer than 609, so at least 67 slots stay null even
        // if no two constants collide.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[609];

        // Each assignment converts a method group to the delegate type, so the compiler checks
        // that the preparer takes (ICompound, IPrepareContext) and returns IMatcher. A wrong
        // signature fails at build time rather than when the slot is used. The pairs here follow
        // the pattern Prepare + constant name + Matcher, as with AbortAlterAction and
        // PrepareAbortAlterActionMatcher. These first entries cover the alter-action kinds.
        functions[TSqlConstants.AbortAlterAction] = PrepareAbortAlterActionMatcher;
        functions[TSqlConstants.DisableAlterAction] = PrepareDisableAlterActionMatcher;
        functions[TSqlConstants.PauseAlterAction] = PreparePauseAlterActionMatcher;
        // Lookup is by integer index only, so RebuildAlterIndexAction and ReorganizeAlterAction do
        // not share anything even though their names are close. If two constants ever had the same
        // value, the later assignment in this list would silently replace the earlier one. Order
        // in this list matters only in that case.
        functions[TSqlConstants.RebuildAlterIndexAction] = PrepareRebuildAlterIndexActionMatcher;
        functions[TSqlConstants.ReorganizeAlterAction] = PrepareReorganizeAlterActionMatcher;
        functions[TSqlConstants.ResumeAlterAction] = PrepareResumeAlterActionMatcher;
        functions[TSqlConstants.SetAlterAction] = PrepareSetAlterActionMatcher;
        // ALTER-level statement kinds for indexes, partition functions, partition schemes and
        // schema transfer come next. Each slot gets its own preparer, so TransferEntityType needs
        // its own entry even though it appears inside AlterSchemaTransfer. If a nested kind has no
        // entry here, its slot stays null however its parent is registered.
        functions[TSqlConstants.AlterIndex] = PrepareAlterIndexMatcher;
        functions[TSqlConstants.AlterPartitionFunction] = PrepareAlterPartitionFunctionMatcher;
        functions[TSqlConstants.AlterPartitionScheme] = PrepareAlterPartitionSchemeMatcher;
        functions[TSqlConstants.AlterSchemaTransfer] = PrepareAlterSchemaTransferMatcher;
        functions[TSqlConstants.TransferEntityType] = PrepareTransferEntityTypeMatcher;
        // These are the assembly alteration kinds. AlterAssembly and its AddFile, DropFile, From
        // and With parts are separate node kinds, and each is registered on its own. Adding a new
        // ALTER ASSEMBLY clause kind means adding a constant below 609, a matching Prepare…Matcher
        // method and a line here. If the line is missing, the slot stays null.
        functions[TSqlConstants.AlterAssembly] = PrepareAlterAssemblyMatcher;
        functions[TSqlConstants.AlterAssemblyAddFile] = PrepareAlterAssemblyAddFileMatcher;
        functions[TSqlConstants.AlterAssemblyDropFile] = PrepareAlterAssemblyDropFileMatcher;
        functions[TSqlConstants.AlterAssemblyFrom] = PrepareAlterAssemblyFromMatcher;
        functions[TSqlConstants.AlterAssemblyWith] = PrepareAlterAssemblyWithMatcher;
        functions[TSqlConstants.AssemblyFile] = PrepareAssemblyFileMatcher;
        functions[TSqlConstants.AssemblyPermissionSetOption] = PrepareAssemblyPermissionSetOptionMatcher;
        functions[TSqlConstants.AssemblyUncheckedDataOption] = PrepareAssemblyUncheckedDataOptionMatcher;
        functions[TSqlConstants.AssemblyVisibilityOption] = PrepareAssemblyVisibilityOptionMatcher;
        // This long run covers database-level option kinds. Each option has its own constant and
        // its own preparer, and there is no shared entry for options in general. The table has no
        // fallback: a kind such as AutoCleanup gets only what is written in its own slot.
        functions[TSqlConstants.AcceleratedRecovery] = PrepareAcceleratedRecoveryMatcher;
        functions[TSqlConstants.AutoCleanup] = PrepareAutoCleanupMatcher;
        functions[TSqlConstants.AutoCreateStatistics] = PrepareAutoCreateStatisticsMatcher;
        functions[TSqlConstants.AutomaticTuning] = PrepareAutomaticTuningMatcher;
        // ChangeRetention, ChangeTracking, ChangeTrackingOnOff and ChangeTrackingOptionList are
        // four separate slots. A list kind and the item kinds inside it are registered
        // independently, so a new change-tracking item kind also needs its own entry here.
        // Registering only the list kind is not enough.
        functions[TSqlConstants.ChangeRetention] = PrepareChangeRetentionMatcher;
        functions[TSqlConstants.ChangeTracking] = PrepareChangeTrackingMatcher;
        functions[TSqlConstants.ChangeTrackingOnOff] = PrepareChangeTrackingOnOffMatcher;
        functions[TSqlConstants.ChangeTrackingOptionList] = PrepareChangeTrackingOptionListMatcher;
        functions[TSqlConstants.CleanupPolicy] = PrepareCleanupPolicyMatcher;
        functions[TSqlConstants.CompatibilityLevelOption] = PrepareCompatibilityLevelOptionMatcher;
        functions[TSqlConstants.Containment] = PrepareContainmentMatcher;
        functions[TSqlConstants.CursorDefault] = PrepareCursorDefaultMatcher;
        functions[TSqlConstants.DefaultLanguageOption] = PrepareDefaultLanguageOptionMatcher;
        functions[TSqlConstants.DelayedDurability] = PrepareDelayedDurabilityMatcher;
        functions[TSqlConstants.DirectoryNameOption] = PrepareDirectoryNameOptionMatcher;
        functions[TSqlConstants.FederatedService] = PrepareFederatedServiceMatcher;
        functions[TSqlConstants.FileStreamOption] = PrepareFileStreamOptionMatcher;
        functions[TSqlConstants.IncrementalOnOff] = PrepareIncrementalOnOffMatcher;
        // KeywordEqualNumber and ModeCopyOnly are general-shaped kinds placed among the database
        // options. Their position in the list has no effect on lookup, because only the constant's
        // value decides the slot. Moving a line elsewhere in this constructor changes nothing
        // unless it crosses another write to the same index.
        functions[TSqlConstants.KeywordEqualNumber] = PrepareKeywordEqualNumberMatcher;
        functions[TSqlConstants.ModeCopyOnly] = PrepareModeCopyOnlyMatcher;
        functions[TSqlConstants.NonTransactedAccess] = PrepareNonTransactedAccessMatcher;
        functions[TSqlConstants.ParameterizationOption] = PrepareParameterizationOptionMatcher;
        functions[TSqlConstants.PersistentVersion] = PreparePersistentVersionMatcher;
        functions[TSqlConstants.QueryCapturePolicy] = PrepareQueryCapturePolicyMatcher;
        // There are eight query-store kinds, from QueryCapturePolicyOptionList through
        // QueryStoreOption. QueryStoreOn and QueryStoreOff are distinct slots from
        // QueryStoreOption. Filling the general option slot does not fill the on or off slots, and
        // removing one of these lines leaves only that slot null.
        functions[TSqlConstants.QueryCapturePolicyOptionList] = PrepareQueryCapturePolicyOptionListMatcher;
        functions[TSqlConstants.QueryStoreClear] = PrepareQueryStoreClearMatcher;
        functions[TSqlConstants.QueryStoreKeywordEqual] = PrepareQueryStoreKeywordEqualMatcher;
        functions[TSqlConstants.QueryStoreList] = PrepareQueryStoreListMatcher;
        functions[TSqlConstants.QueryStoreNumber] = PrepareQueryStoreNumberMatcher;
        functions[TSqlConstants.QueryStoreOff] = PrepareQueryStoreOffMatcher;
        functions[TSqlConstants.QueryStoreOn] = PrepareQueryStoreOnMatcher;
        functions[TSqlConstants.QueryStoreOption] = PrepareQueryStoreOptionMatcher;
        functions[TSqlConstants.RecoveryOption] = PrepareRecoveryOptionMatcher;
        functions[TSqlConstants.RemoteDataArchiveOption] = PrepareRemoteDataArchiveOptionMatcher;
        functions[TSqlConstants.RemoteDataArchiveServer] = PrepareRemoteDataArchiveServerMatcher;
        functions[TSqlConstants.ServerCredential] = PrepareServerCredentialMatcher;
        functions[TSqlConstants.SetEncryptionOption] = PrepareSetEncryptionOptionMatcher;
        functions[TSqlConstants.SetKeywordOnOff] = PrepareSetKeywordOnOffMatcher;
        functions[TSqlConstants.SetKeywordOption] = PrepareSetKeywordOptionMatcher;
        functions[TSqlConstants.SuspendForSnapshot] = PrepareSuspendForSnapshotMatcher;
        functions[TSqlConstants.TargetRecoveryTime] = PrepareTargetRecoveryTimeMatcher;
        functions[TSqlConstants.TwoDigitYear] = PrepareTwoDigitYearMatcher;
        // These are the ALTER DATABASE statement and termination kinds. WithTermination, NoWait,
        // RollbackImmediate and RollbackAfterValue each map to a separate preparer. A node of any
        // of these kinds finds its preparer directly by its constant, with no search through
        // related entries.
        functions[TSqlConstants.AlterDatabase] = PrepareAlterDatabaseMatcher;
        functions[TSqlConstants.AlterDatabaseCollateName] = PrepareAlterDatabaseCollateNameMatcher;
        functions[TSqlConstants.AlterDatabaseScoped] = PrepareAlterDatabaseScopedMatcher;
        functions[TSqlConstants.AlterScopedSetValue] = PrepareAlterScopedSetValueMatcher;
        functions[TSqlConstants.ClearProcedureCache] = PrepareClearProcedureCacheMatcher;
        functions[TSqlConstants.DbUserAccessOption] = PrepareDbUserAccessOptionMatcher;
        functions[TSqlConstants.ForSecondary] = PrepareForSecondaryMatcher;
        functions[TSqlConstants.ModifyDatabaseName] = PrepareModifyDatabaseNameMatcher;
        functions[TSqlConstants.NoWait] = PrepareNoWaitMatcher;
        functions[TSqlConstants.RollbackAfterValue] = PrepareRollbackAfterValueMatcher;
        functions[TSqlConstants.RollbackImmediate] = PrepareRollbackImmediateMatcher;
        functions[TSqlConstants.ScopedConfigurationSetOption] = PrepareScopedConfigurationSetOptionMatcher;
        functions[TSqlConstants.SetOptionKeywordExpr] = PrepareSetOptionKeywordExprMatcher;
        functions[TSqlConstants.SetOptionSpecWithTermination] = PrepareSetOptionSpecWithTerminationMatcher;
        functions[TSqlConstants.WithTermination] = PrepareWithTerminationMatcher;
        // These are the login alteration kinds, including the credential, password and status
        // options. PasswordOption, OldPassword and SetPassword are kept apart, so each shape has
        // its own preparer and changing one does not change how the others are prepared.
        // AlterLoginStatement is the statement-level entry in this group.
        functions[TSqlConstants.AddDropCredential] = PrepareAddDropCredentialMatcher;
        functions[TSqlConstants.AlterLoginStatement] = PrepareAlterLoginStatementMatcher;
        functions[TSqlConstants.CheckOnOff] = PrepareCheckOnOffMatcher;
        functions[TSqlConstants.NoCredential] = PrepareNoCredentialMatcher;
        functions[TSqlConstants.OldPassword] = PrepareOldPasswordMatcher;
        functions[TSqlConstants.PasswordOption] = PreparePasswordOptionMatcher;
        functions[TSqlConstants.SetOptionAssign] = PrepareSetOptionAssignMatcher;
        functions[TSqlConstants.SetPassword] = PrepareSetPasswordMatcher;
        functions[TSqlConstants.StatusOption] = PrepareStatusOptionMatcher;
        functions[TSqlConstants.WithAlterLoginOption] = PrepareWithAlterLoginOptionMatcher;
        // These are the role membership and rename kinds, followed by the clause kinds for adding
        // indexes and buckets. Two bucket shapes are split further: BucketClause and
        // HashBucketClause, and NonClusteredClause and NonClusteredHashBucketClause, each with its
        // own slot and preparer.
        functions[TSqlConstants.AlterRoleMember] = PrepareAlterRoleMemberMatcher;
        functions[TSqlConstants.AlterRoleWithName] = PrepareAlterRoleWithNameMatcher;
        functions[TSqlConstants.AddClusteredBody] = PrepareAddClusteredBodyMatcher;
        functions[TSqlConstants.AddFileGroupBody] = PrepareAddFileGroupBodyMatcher;
        functions[TSqlConstants.AddIndexClause] = PrepareAddIndexClauseMatcher;
        functions[TSqlConstants.AddNonClusteredBody] = PrepareAddNonClusteredBodyMatcher;
        functions[TSqlConstants.BucketClause] = PrepareBucketClauseMatcher;
        functions[TSqlConstants.HashBucketClause] = PrepareHashBucketClauseMatcher;
        functions[TSqlConstants.NonClusteredClause] = PrepareNonClusteredClauseMatcher;
        functions[TSqlConstants.NonClusteredHashBucketClause] = PrepareNonClusteredHashBucketClauseMatcher;
        // These are the alter-column kinds: masked options, property add and drop, data type
        // change and the full column definition. WithOnlineClause sits here in the list, but its
        // slot comes only from its constant's value, so any other kind that contains it reaches
        // the same preparer.
        functions[TSqlConstants.AlterColumnAddDropColumnMaskedOption] = PrepareAlterColumnAddDropColumnMaskedOptionMatcher;
        functions[TSqlConstants.AlterColumnAddDropColumnProperty] = PrepareAlterColumnAddDropColumnPropertyMatcher;
        functions[TSqlConstants.AlterColumnDataType] = PrepareAlterColumnDataTypeMatcher;
        functions[TSqlConstants.AlterColumnDefinition] = PrepareAlterColumnDefinitionMatcher;
        functions[TSqlConstants.WithOnlineClause] = PrepareWithOnlineClauseMatcher;
        // These are the retention and system-versioning body kinds. DeletionRetentionPeriod and
        // HistoryRetentionPeriod are separate constants, so matchers for the two retention periods
        // are prepared by different methods even where the surrounding syntax looks alike.
        functions[TSqlConstants.DataDeletionBody] = PrepareDataDeletionBodyMatcher;
        functions[TSqlConstants.DeletionRetentionPeriod] = PrepareDeletionRetentionPeriodMatcher;
        functions[TSqlConstants.FilterColumn] = PrepareFilterColumnMatcher;
        functions[TSqlConstants.HistoryRetentionPeriod] = PrepareHistoryRetentionPeriodMatcher;
        functions[TSqlConstants.SystemVersioningBody] = PrepareSystemVersioningBodyMatcher;
        // This is the largest ALTER TABLE group. It runs from adding table elements through the
        // generated-always columns, partition switching, lock escalation and low-priority waits.
        // All its entries write to the one shared array, so a value above 608 in any of these
        // constants would stop construction before any later entry is written.
        functions[TSqlConstants.AddTableElement] = PrepareAddTableElementMatcher;
        functions[TSqlConstants.AlterTableEnableDisableTracking] = PrepareAlterTableEnableDisableTrackingMatcher;
        functions[TSqlConstants.CheckConstraintAction] = PrepareCheckConstraintActionMatcher;
        functions[TSqlConstants.DefaultColumnConstraint] = PrepareDefaultColumnConstraintMatcher;
        functions[TSqlConstants.DropColumnDefinition] = PrepareDropColumnDefinitionMatcher;
        functions[TSqlConstants.DropTableConstraintDefinition] = PrepareDropTableConstraintDefinitionMatcher;
        functions[TSqlConstants.EnableDisableFileTableNamespaceAction] = PrepareEnableDisableFileTableNamespaceActionMatcher;
        functions[TSqlConstants.EnableDisableTrigger] = PrepareEnableDisableTriggerMatcher;
        functions[TSqlConstants.GeneratedAlwaysAddClause] = PrepareGeneratedAlwaysAddClauseMatcher;
        functions[TSqlConstants.GeneratedAlwaysColumnConstraints] = PrepareGeneratedAlwaysColumnConstraintsMatcher;
        functions[TSqlConstants.GeneratedAlwaysColumnData] = PrepareGeneratedAlwaysColumnDataMatcher;
        functions[TSqlConstants.GeneratedAlwaysColumnValues] = PrepareGeneratedAlwaysColumnValuesMatcher;
        functions[TSqlConstants.NameSequence] = PrepareNameSequenceMatcher;
        // PartitionAlterTableClause, RebuildAlterCompound and RebuildAlterTableAction are distinct
        // from the earlier RebuildAlterIndexAction. The REBUILD forms for tables and for indexes
        // are looked up through different slots and prepared by different methods.
        functions[TSqlConstants.PartitionAlterTableClause] = PreparePartitionAlterTableClauseMatcher;
        functions[TSqlConstants.RebuildAlterCompound] = PrepareRebuildAlterCompoundMatcher;
        functions[TSqlConstants.RebuildAlterTableAction] = PrepareRebuildAlterTableActionMatcher;
        functions[TSqlConstants.SetAlterTableAction] = PrepareSetAlterTableActionMatcher;
        functions[TSqlConstants.SwitchAlterTableAction] = PrepareSwitchAlterTableActionMatcher;
        functions[TSqlConstants.TableOptionLockEscalation] = PrepareTableOptionLockEscalationMatcher;
        functions[TSqlConstants.WaitAtLowPriority] = PrepareWaitAtLowPriorityMatcher;
        functions[TSqlConstants.WithCheckNoCheck] = PrepareWithCheckNoCheckMatcher;
        functions[TSqlConstants.WithLowPriorityLockWait] = PrepareWithLowPriorityLockWaitMatcher;
        functions[TSqlConstants.WithTrackColumnsClause] = PrepareWithTrackColumnsClauseMatcher;
        functions[TSqlConstants.WithValues] = PrepareWithValuesMatcher;
        // These are the backup statement kinds: the statement itself, its WITH clause, MIRROR TO,
        // backup devices and the differential option. ToBackupDevice here and FromBackupDevice in
        // the restore group further down are separate kinds, so the backup and restore device
        // clauses do not share a preparer.
        functions[TSqlConstants.BackupDatabase] = PrepareBackupDatabaseMatcher;
        functions[TSqlConstants.BackupWithClause] = PrepareBackupWithClauseMatcher;
        functions[TSqlConstants.MirrorToClause] = PrepareMirrorToClauseMatcher;
        functions[TSqlConstants.ToBackupDevice] = PrepareToBackupDeviceMatcher;
        functions[TSqlConstants.WithDifferential] = PrepareWithDifferentialMatcher;
        // Two operator kinds come next: BitwiseExclusiveOr and Is. They are registered like
        // statements, which shows that the table keys on node kind alone. Operators, clauses and
        // statements all share one index space bounded by 609.
        functions[TSqlConstants.BitwiseExclusiveOr] = PrepareBitwiseExclusiveOrMatcher;
        functions[TSqlConstants.Is] = PrepareIsMatcher;
        // These are the bulk insert kinds, then the start of the creation-statement kinds for
        // assemblies and database files. NameExprBulkOption and OrderBulkOption are separate
        // option shapes, each with its own preparer rather than a common bulk-option entry.
        functions[TSqlConstants.BulkInsert] = PrepareBulkInsertMatcher;
        functions[TSqlConstants.BulkWith] = PrepareBulkWithMatcher;
        functions[TSqlConstants.NameExprBulkOption] = PrepareNameExprBulkOptionMatcher;
        functions[TSqlConstants.OrderBulkOption] = PrepareOrderBulkOptionMatcher;
        functions[TSqlConstants.AssemblyPermissionSet] = PrepareAssemblyPermissionSetMatcher;
        functions[TSqlConstants.CreateAssembly] = PrepareCreateAssemblyMatcher;
        functions[TSqlConstants.DatabaseFileSpec] = PrepareDatabaseFileSpecMatcher;
        functions[TSqlConstants.DatabaseSnapshotClause] = PrepareDatabaseSnapshotClauseMatcher;
        // These are the external data source and external file format kinds, together with the
        // table options that refer to them. The TableOption… constants here are individual slots.
        // They are independent of the later TableOption… group except that all of them must have
        // distinct values to avoid overwriting.
        functions[TSqlConstants.CreateExternalDataSource] = PrepareCreateExternalDataSourceMatcher;
        functions[TSqlConstants.CreateExternalFileFormat] = PrepareCreateExternalFileFormatMatcher;
        functions[TSqlConstants.ExternalDataSourceCredential] = PrepareExternalDataSourceCredentialMatcher;
        functions[TSqlConstants.ExternalDataSourceLocation] = PrepareExternalDataSourceLocationMatcher;
        functions[TSqlConstants.ExternalDataSourcePushdown] = PrepareExternalDataSourcePushdownMatcher;
        functions[TSqlConstants.ExternalDataSourceType] = PrepareExternalDataSourceTypeMatcher;
        functions[TSqlConstants.ExternalFileFormatOptions] = PrepareExternalFileFormatOptionsMatcher;
        functions[TSqlConstants.ExternalFileFormatType] = PrepareExternalFileFormatTypeMatcher;
        functions[TSqlConstants.FileFormatOptionItem] = PrepareFileFormatOptionItemMatcher;
        functions[TSqlConstants.TableOptionDataSource] = PrepareTableOptionDataSourceMatcher;
        functions[TSqlConstants.TableOptionExternalLocation] = PrepareTableOptionExternalLocationMatcher;
        functions[TSqlConstants.TableOptionFileFormat] = PrepareTableOptionFileFormatMatcher;
        functions[TSqlConstants.TableOptionRejectType] = PrepareTableOptionRejectTypeMatcher;
        functions[TSqlConstants.TableOptionRejectValue] = PrepareTableOptionRejectValueMatcher;
        // These are the fulltext catalog creation kinds and their accent-sensitivity, default,
        // filegroup and path options. InlineOption is registered directly after them. Its place in
        // the list has no effect on which slot it fills.
        functions[TSqlConstants.CreateFulltextCatalog] = PrepareCreateFulltextCatalogMatcher;
        functions[TSqlConstants.FulltextCatalogAccentSensitivity] = PrepareFulltextCatalogAccentSensitivityMatcher;
        functions[TSqlConstants.FulltextCatalogAsDefault] = PrepareFulltextCatalogAsDefaultMatcher;
        functions[TSqlConstants.FulltextCatalogFilegroup] = PrepareFulltextCatalogFilegroupMatcher;
        functions[TSqlConstants.FulltextCatalogPath] = PrepareFulltextCatalogPathMatcher;
        functions[TSqlConstants.InlineOption] = PrepareInlineOptionMatcher;
        // These are the create-index kinds, then login, partition function, partition scheme and
        // procedure creation. The procedure options from EncryptionOption through
        // WithProcedureOption each get their own slot. A new procedure option kind has no preparer
        // until a matching line is added.
        functions[TSqlConstants.CreateIndex] = PrepareCreateIndexMatcher;
        functions[TSqlConstants.CreateIndexKind] = PrepareCreateIndexKindMatcher;
        functions[TSqlConstants.IncludeColumns] = PrepareIncludeColumnsMatcher;
        functions[TSqlConstants.IndexUsingClause] = PrepareIndexUsingClauseMatcher;
        functions[TSqlConstants.CreateLoginStatement] = PrepareCreateLoginStatementMatcher;
        functions[TSqlConstants.CreatePartitionFunction] = PrepareCreatePartitionFunctionMatcher;
        functions[TSqlConstants.CreatePartitionScheme] = PrepareCreatePartitionSchemeMatcher;
        functions[TSqlConstants.CreateProcedureStart] = PrepareCreateProcedureStartMatcher;
        functions[TSqlConstants.EncryptionOption] = PrepareEncryptionOptionMatcher;
        functions[TSqlConstants.ExecuteOption] = PrepareExecuteOptionMatcher;
        functions[TSqlConstants.ExternalNameOption] = PrepareExternalNameOptionMatcher;
        functions[TSqlConstants.ForReplicationClause] = PrepareForReplicationClauseMatcher;
        functions[TSqlConstants.NativeCompilationOption] = PrepareNativeCompilationOptionMatcher;
        functions[TSqlConstants.ProcedureParameter] = PrepareProcedureParameterMatcher;
        functions[TSqlConstants.RecompileOption] = PrepareRecompileOptionMatcher;
        functions[TSqlConstants.SchemaBindingOption] = PrepareSchemaBindingOptionMatcher;
        functions[TSqlConstants.WithProcedureOption] = PrepareWithProcedureOptionMatcher;
        // This run covers the column-definition and index-option kinds used inside CREATE
        // statements. Each entry costs one delegate allocation for every processor constructed,
        // because the table is rebuilt for each instance rather than shared.
        functions[TSqlConstants.AsExpressionColumnOption] = PrepareAsExpressionColumnOptionMatcher;
        functions[TSqlConstants.CheckColumnConstraint] = PrepareCheckColumnConstraintMatcher;
        functions[TSqlConstants.ColumnEncryptedOption] = PrepareColumnEncryptedOptionMatcher;
        functions[TSqlConstants.ColumnIndex] = PrepareColumnIndexMatcher;
        functions[TSqlConstants.ColumnMaskedOption] = PrepareColumnMaskedOptionMatcher;
        functions[TSqlConstants.ColumnOptionKeyword] = PrepareColumnOptionKeywordMatcher;
        functions[TSqlConstants.DataCompression] = PrepareDataCompressionMatcher;
        functions[TSqlConstants.EncryptionTypeEquals] = PrepareEncryptionTypeEqualsMatcher;
        functions[TSqlConstants.FileStreamOn] = PrepareFileStreamOnMatcher;
        // FillFactor, IndexOptionFillfactor and WithFillFactor are three separate kinds with three
        // preparers. IndexOptionDataCompression and DataCompression are also separate. A change to
        // one fill-factor or compression preparer does not reach the matching constructs that use
        // the other kinds.
        functions[TSqlConstants.FillFactor] = PrepareFillFactorMatcher;
        functions[TSqlConstants.GeneratedAsRow] = PrepareGeneratedAsRowMatcher;
        functions[TSqlConstants.IndexOptionCompressionDelay] = PrepareIndexOptionCompressionDelayMatcher;
        functions[TSqlConstants.IndexOptionDataCompression] = PrepareIndexOptionDataCompressionMatcher;
        functions[TSqlConstants.IndexOptionFillfactor] = PrepareIndexOptionFillfactorMatcher;
        functions[TSqlConstants.IndexOptionOnOff] = PrepareIndexOptionOnOffMatcher;
        functions[TSqlConstants.IndexOptionValue] = PrepareIndexOptionValueMatcher;
        functions[TSqlConstants.IndexOptionValueList] = PrepareIndexOptionValueListMatcher;
        functions[TSqlConstants.IndexOptionXMLCompression] = PrepareIndexOptionXMLCompressionMatcher;
        functions[TSqlConstants.MaxdopIndexOption] = PrepareMaxdopIndexOptionMatcher;
        functions[TSqlConstants.MaxDurationOption] = PrepareMaxDurationOptionMatcher;
        functions[TSqlConstants.MoveToIndexOption] = PrepareMoveToIndexOptionMatcher;
        functions[TSqlConstants.NotForReplicationOption] = PrepareNotForReplicationOptionMatcher;
        functions[TSqlConstants.OnFileGroupDefault] = PrepareOnFileGroupDefaultMatcher;
        functions[TSqlConstants.OnlineIndexOption] = PrepareOnlineIndexOptionMatcher;
        functions[TSqlConstants.OnPartitions] = PrepareOnPartitionsMatcher;
        functions[TSqlConstants.OnPartitionSchema] = PrepareOnPartitionSchemaMatcher;
        functions[TSqlConstants.PartitionsItem] = PreparePartitionsItemMatcher;
        functions[TSqlConstants.PersistedColumnOption] = PreparePersistedColumnOptionMatcher;
        functions[TSqlConstants.UniqueColumnConstraint] = PrepareUniqueColumnConstraintMatcher;
        functions[TSqlConstants.UniqueIndexColumnConstraint] = PrepareUniqueIndexColumnConstraintMatcher;
        functions[TSqlConstants.WithFillFactor] = PrepareWithFillFactorMatcher;
        functions[TSqlConstants.WithIndexOption] = PrepareWithIndexOptionMatcher;
        functions[TSqlConstants.XMLCompression] = PrepareXMLCompressionMatcher;
        // These are the table-level creation kinds: column sets, filestream and text-image
        // placement, WITH table options and table indexes. The TableOption… entries that follow
        // add distribution, heap, memory-optimized, partition, remote and system-versioning
        // options, each in its own slot.
        functions[TSqlConstants.ColumnSetDefinition] = PrepareColumnSetDefinitionMatcher;
        functions[TSqlConstants.FileStreamOnOption] = PrepareFileStreamOnOptionMatcher;
        functions[TSqlConstants.TextImageOn] = PrepareTextImageOnMatcher;
        functions[TSqlConstants.WithTableOption] = PrepareWithTableOptionMatcher;
        functions[TSqlConstants.TableIndex] = PrepareTableIndexMatcher;
        functions[TSqlConstants.TableIndexColumnItem] = PrepareTableIndexColumnItemMatcher;
        functions[TSqlConstants.DataConsistencyCheck] = PrepareDataConsistencyCheckMatcher;
        functions[TSqlConstants.HistoryTable] = PrepareHistoryTableMatcher;
        functions[TSqlConstants.OffMigrationState] = PrepareOffMigrationStateMatcher;
        functions[TSqlConstants.OnTableStretchOptions] = PrepareOnTableStretchOptionsMatcher;
        functions[TSqlConstants.RetentionValue] = PrepareRetentionValueMatcher;
        functions[TSqlConstants.TableOptionClusteredIndex] = PrepareTableOptionClusteredIndexMatcher;
        functions[TSqlConstants.TableOptionDataCompression] = PrepareTableOptionDataCompressionMatcher;
        functions[TSqlConstants.TableOptionDataDeletion] = PrepareTableOptionDataDeletionMatcher;
        functions[TSqlConstants.TableOptionDistribution] = PrepareTableOptionDistributionMatcher;
        functions[TSqlConstants.TableOptionFileTable] = PrepareTableOptionFileTableMatcher;
        functions[TSqlConstants.TableOptionHeap] = PrepareTableOptionHeapMatcher;
        functions[TSqlConstants.TableOptionMemoryOptimized] = PrepareTableOptionMemoryOptimizedMatcher;
        functions[TSqlConstants.TableOptionPartition] = PrepareTableOptionPartitionMatcher;
        functions[TSqlConstants.TableOptionRemote] = PrepareTableOptionRemoteMatcher;
        functions[TSqlConstants.TableOptionSystemVersioning] = PrepareTableOptionSystemVersioningMatcher;
        functions[TSqlConstants.TableStretchOptions] = PrepareTableStretchOptionsMatcher;
        // These are the file-table, period and table-element list kinds, then the unique
        // constraint definitions. UniqueConstraintDefinition and UniqueIndexConstraintDefinition
        // are table-level forms and are separate from the column-level UniqueColumnConstraint
        // registered earlier.
        functions[TSqlConstants.AsFileTable] = PrepareAsFileTableMatcher;
        functions[TSqlConstants.PeriodSystemTime] = PreparePeriodSystemTimeMatcher;
        functions[TSqlConstants.TableElementList] = PrepareTableElementListMatcher;
        functions[TSqlConstants.UniqueConstraintDefinition] = PrepareUniqueConstraintDefinitionMatcher;
        functions[TSqlConstants.UniqueIndexConstraintDefinition] = PrepareUniqueIndexConstraintDefinitionMatcher;
        // These are the type, user and view creation kinds, including the user login options and
        // OrAlter. ViewAttributeItem and ViewWithClause are an item kind and its enclosing clause.
        // As elsewhere in the table, both need entries for both levels to have preparers.
        functions[TSqlConstants.CreateTypeFromBody] = PrepareCreateTypeFromBodyMatcher;
        functions[TSqlConstants.AllowEncryptedValue] = PrepareAllowEncryptedValueMatcher;
        functions[TSqlConstants.CreateUser] = PrepareCreateUserMatcher;
        functions[TSqlConstants.DefaultLanguage] = PrepareDefaultLanguageMatcher;
        functions[TSqlConstants.DefaultSchemaName] = PrepareDefaultSchemaNameMatcher;
        functions[TSqlConstants.ExternalProvider] = PrepareExternalProviderMatcher;
        functions[TSqlConstants.ForOrFromLogin] = PrepareForOrFromLoginMatcher;
        functions[TSqlConstants.WithLimitedOptions] = PrepareWithLimitedOptionsMatcher;
        functions[TSqlConstants.WithoutLogin] = PrepareWithoutLoginMatcher;
        functions[TSqlConstants.OrAlter] = PrepareOrAlterMatcher;
        functions[TSqlConstants.ViewAttributeItem] = PrepareViewAttributeItemMatcher;
        functions[TSqlConstants.ViewWithClause] = PrepareViewWithClauseMatcher;
        functions[TSqlConstants.CreateXmlSchemaCollection] = PrepareCreateXmlSchemaCollectionMatcher;
        // These are the cursor option and cursor statement kinds. CursorLocal and CursorGlobal are
        // distinct slots, as are CursorScroll and CursorForwardScroll. Each alternative keyword
        // form is prepared by its own method rather than by one entry with a flag.
        functions[TSqlConstants.CursorDynamism] = PrepareCursorDynamismMatcher;
        functions[TSqlConstants.CursorForwardScroll] = PrepareCursorForwardScrollMatcher;
        functions[TSqlConstants.CursorGlobal] = PrepareCursorGlobalMatcher;
        functions[TSqlConstants.CursorLocal] = PrepareCursorLocalMatcher;
        functions[TSqlConstants.CursorOptimistic] = PrepareCursorOptimisticMatcher;
        functions[TSqlConstants.CursorReadOnly] = PrepareCursorReadOnlyMatcher;
        functions[TSqlConstants.CursorScroll] = PrepareCursorScrollMatcher;
        functions[TSqlConstants.SetCursor] = PrepareSetCursorMatcher;
        functions[TSqlConstants.Close] = PrepareCloseMatcher;
        functions[TSqlConstants.Deallocate] = PrepareDeallocateMatcher;
        functions[TSqlConstants.FetchStatement] = PrepareFetchStatementMatcher;
        functions[TSqlConstants.Open] = PrepareOpenMatcher;
        // These are the DBCC and DROP statement kinds. Each dropped object type has its own
        // constant, so support for a new DROP target needs both a constant below 609 and a line
        // here. IndexOnObject is the part used to name an index together with its object.
        functions[TSqlConstants.DbccStatement] = PrepareDbccStatementMatcher;
        functions[TSqlConstants.DbccWithClause] = PrepareDbccWithClauseMatcher;
        functions[TSqlConstants.DropAssembly] = PrepareDropAssemblyMatcher;
        functions[TSqlConstants.DropDatabase] = PrepareDropDatabaseMatcher;
        functions[TSqlConstants.DropIndex] = PrepareDropIndexMatcher;
        functions[TSqlConstants.DropProcedureStart] = PrepareDropProcedureStartMatcher;
        functions[TSqlConstants.DropRoute] = PrepareDropRouteMatcher;
        functions[TSqlConstants.DropSynonym] = PrepareDropSynonymMatcher;
        functions[TSqlConstants.DropTrigger] = PrepareDropTriggerMatcher;
        functions[TSqlConstants.DropType] = PrepareDropTypeMatcher;
        functions[TSqlConstants.IndexOnObject] = PrepareIndexOnObjectMatcher;
        // These are the EXECUTE-related kinds: the execution context, bodies for AS, AT, string
        // and sp_executesql forms, procedure arguments and result-set definitions. The six
        // ResultSets… kinds are all separate entries. A definition kind without a line here leaves
        // its slot null.
        functions[TSqlConstants.ContextSpecification] = PrepareContextSpecificationMatcher;
        functions[TSqlConstants.CookieInto] = PrepareCookieIntoMatcher;
        functions[TSqlConstants.ExecuteAsBody] = PrepareExecuteAsBodyMatcher;
        functions[TSqlConstants.ExecuteAtBody] = PrepareExecuteAtBodyMatcher;
        functions[TSqlConstants.ExecuteBody] = PrepareExecuteBodyMatcher;
        functions[TSqlConstants.ExecuteOpenDataSourceBody] = PrepareExecuteOpenDataSourceBodyMatcher;
        functions[TSqlConstants.ExecuteProcedureArg] = PrepareExecuteProcedureArgMatcher;
        functions[TSqlConstants.ExecuteRecompileOption] = PrepareExecuteRecompileOptionMatcher;
        functions[TSqlConstants.ExecuteResultSetOption] = PrepareExecuteResultSetOptionMatcher;
        functions[TSqlConstants.ExecuteSpExecSqlBody] = PrepareExecuteSpExecSqlBodyMatcher;
        functions[TSqlConstants.ExecuteStringBody] = PrepareExecuteStringBodyMatcher;
        functions[TSqlConstants.ModuleName] = PrepareModuleNameMatcher;
        functions[TSqlConstants.NoRevert] = PrepareNoRevertMatcher;
        functions[TSqlConstants.ResultSetsDefinitionColumn] = PrepareResultSetsDefinitionColumnMatcher;
        functions[TSqlConstants.ResultSetsDefinitionForXml] = PrepareResultSetsDefinitionForXmlMatcher;
        functions[TSqlConstants.ResultSetsDefinitionObject] = PrepareResultSetsDefinitionObjectMatcher;
        functions[TSqlConstants.ResultSetsDefinitionType] = PrepareResultSetsDefinitionTypeMatcher;
        functions[TSqlConstants.ResultSetsNone] = PrepareResultSetsNoneMatcher;
        functions[TSqlConstants.ResultSetsUndefined] = PrepareResultSetsUndefinedMatcher;
        functions[TSqlConstants.WithExecuteClause] = PrepareWithExecuteClauseMatcher;
        // These are the name-expression and CONTAINS predicate kinds. SingleNameExpr,
        // DotSingleNameExpr and QualifiedNameExpr are three separate slots. Names with different
        // numbers of parts each reach their own preparer by direct index instead of a shared name
        // entry.
        functions[TSqlConstants.AtNameExpr] = PrepareAtNameExprMatcher;
        functions[TSqlConstants.ContainsAllColumns] = PrepareContainsAllColumnsMatcher;
        functions[TSqlConstants.ContainsColumn] = PrepareContainsColumnMatcher;
        functions[TSqlConstants.ContainsColumnList] = PrepareContainsColumnListMatcher;
        functions[TSqlConstants.ContainsLanguage] = PrepareContainsLanguageMatcher;
        functions[TSqlConstants.ContainsPredicate] = PrepareContainsPredicateMatcher;
        functions[TSqlConstants.ContainsProperty] = PrepareContainsPropertyMatcher;
        functions[TSqlConstants.DotSingleNameExpr] = PrepareDotSingleNameExprMatcher;
        functions[TSqlConstants.ExprAlias] = PrepareExprAliasMatcher;
        functions[TSqlConstants.QualifiedNameExpr] = PrepareQualifiedNameExprMatcher;
        functions[TSqlConstants.SingleNameExpr] = PrepareSingleNameExprMatcher;
        // These are the DML table-factor and sampling kinds, followed by DENY and the permission
        // kinds. Each named permission shape, such as TakeOwnerShipPermission or
        // ViewDefinitionPermission, has its own entry instead of going through PermissionValue
        // alone.
        functions[TSqlConstants.DmlTableFactor] = PrepareDmlTableFactorMatcher;
        functions[TSqlConstants.DmlTableFactorSource] = PrepareDmlTableFactorSourceMatcher;
        functions[TSqlConstants.TableSampleClause] = PrepareTableSampleClauseMatcher;
        functions[TSqlConstants.ConnectSqlPermission] = PrepareConnectSqlPermissionMatcher;
        functions[TSqlConstants.DenyStatement] = PrepareDenyStatementMatcher;
        functions[TSqlConstants.ObjectNamePrivileges] = PrepareObjectNamePrivilegesMatcher;
        functions[TSqlConstants.PermissionValue] = PreparePermissionValueMatcher;
        functions[TSqlConstants.SinglePermissionKeyword] = PrepareSinglePermissionKeywordMatcher;
        functions[TSqlConstants.TakeOwnerShipPermission] = PrepareTakeOwnerShipPermissionMatcher;
        functions[TSqlConstants.ViewChangeTrackingPermission] = PrepareViewChangeTrackingPermissionMatcher;
        functions[TSqlConstants.ViewDefinitionPermission] = PrepareViewDefinitionPermissionMatcher;
        // These are the table hint and query hint kinds. OptimizeForQueryHint, OptimizeForUnknown,
        // OptimizeForVariable and OptimizeForVariableItem are four separate slots. An OPTIMIZE FOR
        // clause and the items inside it are prepared by separate methods, each looked up by its
        // own constant.
        functions[TSqlConstants.ForceSeekHint] = PrepareForceSeekHintMatcher;
        functions[TSqlConstants.IndexHint] = PrepareIndexHintMatcher;
        functions[TSqlConstants.NameExprTableHint] = PrepareNameExprTableHintMatcher;
        functions[TSqlConstants.NoExpandHint] = PrepareNoExpandHintMatcher;
        functions[TSqlConstants.NoExpandValue] = PrepareNoExpandValueMatcher;
        functions[TSqlConstants.StandAloneTableHint] = PrepareStandAloneTableHintMatcher;
        functions[TSqlConstants.GroupHint] = PrepareGroupHintMatcher;
        functions[TSqlConstants.NameExprQueryHint] = PrepareNameExprQueryHintMatcher;
        functions[TSqlConstants.OptimizeForQueryHint] = PrepareOptimizeForQueryHintMatcher;
        functions[TSqlConstants.OptimizeForUnknown] = PrepareOptimizeForUnknownMatcher;
        functions[TSqlConstants.OptimizeForVariable] = PrepareOptimizeForVariableMatcher;
        functions[TSqlConstants.OptimizeForVariableItem] = PrepareOptimizeForVariableItemMatcher;
        functions[TSqlConstants.TableQueryHint] = PrepareTableQueryHintMatcher;
        functions[TSqlConstants.UnionJoinHint] = PrepareUnionJoinHintMatcher;
        functions[TSqlConstants.UseHintName] = PrepareUseHintNameMatcher;
        functions[TSqlConstants.UsePlanN] = PrepareUsePlanNMatcher;
        functions[TSqlConstants.QueryHintOption] = PrepareQueryHintOptionMatcher;
        // These are the insert statement kinds, from the plain body through INTO with EXECUTE,
        // VALUES and a variable target. The name kinds AtName, DotSimpleName and SysName follow
        // them. These are separate from the …NameExpr kinds registered above, so each has its own
        // preparer.
        functions[TSqlConstants.InsertBodyStatement] = PrepareInsertBodyStatementMatcher;
        functions[TSqlConstants.InsertIntoBodyStatement] = PrepareInsertIntoBodyStatementMatcher;
        functions[TSqlConstants.InsertIntoExecute] = PrepareInsertIntoExecuteMatcher;
        functions[TSqlConstants.InsertIntoValues] = PrepareInsertIntoValuesMatcher;
        functions[TSqlConstants.InsertionTargetVariable] = PrepareInsertionTargetVariableMatcher;
        functions[TSqlConstants.AtName] = PrepareAtNameMatcher;
        functions[TSqlConstants.DotSimpleName] = PrepareDotSimpleNameMatcher;
        functions[TSqlConstants.SysName] = PrepareSysNameMatcher;
        // LegacyNotGt and LegacyNotLt are registered apart from NotGreaterThan and NotLessThan.
        // Each of the four comparison kinds has its own slot and preparer, so the legacy and
        // current forms can be matched differently.
        functions[TSqlConstants.LegacyNotGt] = PrepareLegacyNotGtMatcher;
        functions[TSqlConstants.LegacyNotLt] = PrepareLegacyNotLtMatcher;
        functions[TSqlConstants.NotGreaterThan] = PrepareNotGreaterThanMatcher;
        functions[TSqlConstants.NotLessThan] = PrepareNotLessThanMatcher;
        functions[TSqlConstants.ScopeResolution] = PrepareScopeResolutionMatcher;
        // These are the restore statement kinds and their file, filegroup, move, point-in-time,
        // recovery, stats and standby options. RestoreOptionKeyword and RestoreOptionKeywordEquals
        // are separate shapes with separate preparers, not one shared keyword entry.
        functions[TSqlConstants.FileFilegroupOption] = PrepareFileFilegroupOptionMatcher;
        functions[TSqlConstants.FileOrFilegroups] = PrepareFileOrFilegroupsMatcher;
        functions[TSqlConstants.FilePasswordRestoreOption] = PrepareFilePasswordRestoreOptionMatcher;
        functions[TSqlConstants.FilestreamWithOption] = PrepareFilestreamWithOptionMatcher;
        functions[TSqlConstants.FromBackupDevice] = PrepareFromBackupDeviceMatcher;
        functions[TSqlConstants.MoveTo] = PrepareMoveToMatcher;
        functions[TSqlConstants.MoveToSequence] = PrepareMoveToSequenceMatcher;
        functions[TSqlConstants.PointInTimeWithOption] = PreparePointInTimeWithOptionMatcher;
        functions[TSqlConstants.RecoveryOptionKeyword] = PrepareRecoveryOptionKeywordMatcher;
        functions[TSqlConstants.RestoreBody] = PrepareRestoreBodyMatcher;
        functions[TSqlConstants.RestoreDatabaseBase] = PrepareRestoreDatabaseBaseMatcher;
        functions[TSqlConstants.RestoreDatabasePages] = PrepareRestoreDatabasePagesMatcher;
        functions[TSqlConstants.RestoreOption] = PrepareRestoreOptionMatcher;
        functions[TSqlConstants.RestoreOptionKeyword] = PrepareRestoreOptionKeywordMatcher;
        functions[TSqlConstants.RestoreOptionKeywordEquals] = PrepareRestoreOptionKeywordEqualsMatcher;
        functions[TSqlConstants.RestoreOptionStats] = PrepareRestoreOptionStatsMatcher;
        functions[TSqlConstants.RestoreVerifyOnly] = PrepareRestoreVerifyOnlyMatcher;
        functions[TSqlConstants.ServiceBrokerWithOption] = PrepareServiceBrokerWithOptionMatcher;
        functions[TSqlConstants.StandByClause] = PrepareStandByClauseMatcher;
        functions[TSqlConstants.WithRestoreOption] = PrepareWithRestoreOptionMatcher;
        // These are miscellaneous kinds: DefaultCache and ElseIfStartDefinition, then the
        // master-key and symmetric-key open and close statements with their decryption mechanisms.
        // The three …DecryptionMechanism kinds are separate, so a mechanism with no entry here
        // would have a null slot.
        functions[TSqlConstants.DefaultCache] = PrepareDefaultCacheMatcher;
        functions[TSqlConstants.ElseIfStartDefinition] = PrepareElseIfStartDefinitionMatcher;
        functions[TSqlConstants.AllSymmetricKeys] = PrepareAllSymmetricKeysMatcher;
        functions[TSqlConstants.CertificateDecryptionMechanism] = PrepareCertificateDecryptionMechanismMatcher;
        functions[TSqlConstants.CloseMasterKey] = PrepareCloseMasterKeyMatcher;
        functions[TSqlConstants.CloseSymmetricKey] = PrepareCloseSymmetricKeyMatcher;
        functions[TSqlConstants.OpenMasterKey] = PrepareOpenMasterKeyMatcher;
        functions[TSqlConstants.OpenSymmetricKey] = PrepareOpenSymmetricKeyMatcher;
        functions[TSqlConstants.PasswordDecryptionMechanism] = PreparePasswordDecryptionMechanismMatcher;
        functions[TSqlConstants.SymmetricKeyDecryptionMechanism] = PrepareSymmetricKeyDecryptionMechanismMatcher;
        functions[TSqlConstants.WithPassword] = PrepareWithPasswordMatcher;
        // These are the RAISERROR, REVOKE class-type and Service Broker conversation kinds: END
        // CONVERSATION, RECEIVE and WAITFOR with its variants. WaitFor and the three WaitFor…
        // kinds are four independent slots in the same array.
        functions[TSqlConstants.RaiserrorStatement] = PrepareRaiserrorStatementMatcher;
        functions[TSqlConstants.WithRaiserrorOption] = PrepareWithRaiserrorOptionMatcher;
        functions[TSqlConstants.RevokeClassType] = PrepareRevokeClassTypeMatcher;
        functions[TSqlConstants.EndConversationStatement] = PrepareEndConversationStatementMatcher;
        functions[TSqlConstants.EndConversationWith] = PrepareEndConversationWithMatcher;
        functions[TSqlConstants.ErrorDescription] = PrepareErrorDescriptionMatcher;
        functions[TSqlConstants.ReceiveStatement] = PrepareReceiveStatementMatcher;
        functions[TSqlConstants.WaitFor] = PrepareWaitForMatcher;
        functions[TSqlConstants.WaitForStatementGetConversationGroup] = PrepareWaitForStatementGetConversationGroupMatcher;
        functions[TSqlConstants.WaitForStatementReceive] = PrepareWaitForStatementReceiveMatcher;
        functions[TSqlConstants.WaitForTimeOrDelay] = PrepareWaitForTimeOrDelayMatcher;
        functions[TSqlConstants.WithCleanupStatement] = PrepareWithCleanupStatementMatcher;
        // These are the connection and default-constraint kinds, then the trigger kinds from
        // creation through event lists and server or database scope. DefaultConstraintDefinition
        // is a table-level entry, separate from the column-level DefaultColumnConstraint
        // registered earlier.
        functions[TSqlConstants.ConnectionClause] = PrepareConnectionClauseMatcher;
        functions[TSqlConstants.ConnectionConstraint] = PrepareConnectionConstraintMatcher;
        functions[TSqlConstants.DefaultConstraintDefinition] = PrepareDefaultConstraintDefinitionMatcher;
        functions[TSqlConstants.CreateOrAlterTriggerStart] = PrepareCreateOrAlterTriggerStartMatcher;
        functions[TSqlConstants.EnableDisableTriggerStatement] = PrepareEnableDisableTriggerStatementMatcher;
        functions[TSqlConstants.ForActionTime] = PrepareForActionTimeMatcher;
        functions[TSqlConstants.LogonTriggerClause] = PrepareLogonTriggerClauseMatcher;
        functions[TSqlConstants.MultipleTriggerEvent] = PrepareMultipleTriggerEventMatcher;
        functions[TSqlConstants.TriggerOnAllServerClause] = PrepareTriggerOnAllServerClauseMatcher;
        functions[TSqlConstants.TriggerOnDatabaseClause] = PrepareTriggerOnDatabaseClauseMatcher;
        functions[TSqlConstants.WithAppend] = PrepareWithAppendMatcher;
        // This long run holds general statement and expression kinds, roughly in alphabetical
        // order by constant name. That order does not matter for lookup. It does make a missing or
        // duplicated name easier to spot when entries are added.
        functions[TSqlConstants.AsDataTypePostArgument] = PrepareAsDataTypePostArgumentMatcher;
        functions[TSqlConstants.Assignment] = PrepareAssignmentMatcher;
        functions[TSqlConstants.AtomicBlock] = PrepareAtomicBlockMatcher;
        functions[TSqlConstants.AtomicBlockWith] = PrepareAtomicBlockWithMatcher;
        functions[TSqlConstants.AtomicLanguageSetting] = PrepareAtomicLanguageSettingMatcher;
        functions[TSqlConstants.AuthorizationName] = PrepareAuthorizationNameMatcher;
        functions[TSqlConstants.BeginDialogStatement] = PrepareBeginDialogStatementMatcher;
        functions[TSqlConstants.BeginDialogToService] = PrepareBeginDialogToServiceMatcher;
        functions[TSqlConstants.BeginDialogWith] = PrepareBeginDialogWithMatcher;
        functions[TSqlConstants.BeginDialogWithElement] = PrepareBeginDialogWithElementMatcher;
        functions[TSqlConstants.BeginTransaction] = PrepareBeginTransactionMatcher;
        functions[TSqlConstants.ChangeTableChangesArguments] = PrepareChangeTableChangesArgumentsMatcher;
        functions[TSqlConstants.ChangeTableFunctionCall] = PrepareChangeTableFunctionCallMatcher;
        functions[TSqlConstants.ChangeTableVersionArguments] = PrepareChangeTableVersionArgumentsMatcher;
        functions[TSqlConstants.CheckConstraintDefinition] = PrepareCheckConstraintDefinitionMatcher;
        functions[TSqlConstants.CheckEnableNoValidate] = PrepareCheckEnableNoValidateMatcher;
        functions[TSqlConstants.CheckpointStat] = PrepareCheckpointStatMatcher;
        functions[TSqlConstants.ClusteredNonClusteredKeyword] = PrepareClusteredNonClusteredKeywordMatcher;
        functions[TSqlConstants.ColumnDefinitionTableHint] = PrepareColumnDefinitionTableHintMatcher;
        functions[TSqlConstants.ColumnJsonPathHint] = PrepareColumnJsonPathHintMatcher;
        functions[TSqlConstants.ColumnPointer] = PrepareColumnPointerMatcher;
        functions[TSqlConstants.CommitTransaction] = PrepareCommitTransactionMatcher;
        functions[TSqlConstants.CompoundSetStatement] = PrepareCompoundSetStatementMatcher;
        functions[TSqlConstants.CreateStatisticsStatement] = PrepareCreateStatisticsStatementMatcher;
        functions[TSqlConstants.CrossOuterApplyClause] = PrepareCrossOuterApplyClauseMatcher;
        functions[TSqlConstants.CursorProperties] = PrepareCursorPropertiesMatcher;
        functions[TSqlConstants.DataTypeArgument] = PrepareDataTypeArgumentMatcher;
        // Delete and DeleteTableValuedFunctionCall are separate, as are the later update and
        // insertion table-valued call kinds. A table-valued function used as a DML target is
        // prepared by a method specific to that statement.
        functions[TSqlConstants.Delete] = PrepareDeleteMatcher;
        functions[TSqlConstants.DeleteTableValuedFunctionCall] = PrepareDeleteTableValuedFunctionCallMatcher;
        functions[TSqlConstants.DoubleDotIdentifier] = PrepareDoubleDotIdentifierMatcher;
        functions[TSqlConstants.EmptyStat] = PrepareEmptyStatMatcher;
        functions[TSqlConstants.EqualDefault] = PrepareEqualDefaultMatcher;
        functions[TSqlConstants.ExprOrColumnPointer] = PrepareExprOrColumnPointerMatcher;
        functions[TSqlConstants.ForArguments] = PrepareForArgumentsMatcher;
        functions[TSqlConstants.ForArgumentsCallsOptions] = PrepareForArgumentsCallsOptionsMatcher;
        functions[TSqlConstants.ForArgumentsOption] = PrepareForArgumentsOptionMatcher;
        functions[TSqlConstants.ForClause] = PrepareForClauseMatcher;
        functions[TSqlConstants.ForSystemTimeAll] = PrepareForSystemTimeAllMatcher;
        functions[TSqlConstants.ForSystemTimeContainedIn] = PrepareForSystemTimeContainedInMatcher;
        functions[TSqlConstants.IfExists] = PrepareIfExistsMatcher;
        functions[TSqlConstants.IndexPartition] = PrepareIndexPartitionMatcher;
        functions[TSqlConstants.InsertionTargetTableValuedFunctionCall] = PrepareInsertionTargetTableValuedFunctionCallMatcher;
        functions[TSqlConstants.KeywordEqualsExpr] = PrepareKeywordEqualsExprMatcher;
        functions[TSqlConstants.LabeledMultiStat] = PrepareLabeledMultiStatMatcher;
        functions[TSqlConstants.LanguageArgument] = PrepareLanguageArgumentMatcher;
        functions[TSqlConstants.LinenoStatement] = PrepareLinenoStatementMatcher;
        functions[TSqlConstants.LocalVariableAssignExpression] = PrepareLocalVariableAssignExpressionMatcher;
        functions[TSqlConstants.LocalVariableDeclare] = PrepareLocalVariableDeclareMatcher;
        functions[TSqlConstants.MergeHint] = PrepareMergeHintMatcher;
        functions[TSqlConstants.MergeSetQuery] = PrepareMergeSetQueryMatcher;
        functions[TSqlConstants.MergeStatement] = PrepareMergeStatementMatcher;
        // These are join, sequence, ODBC escape, OPENDATASOURCE, OPENROWSET BULK, OPTION, ORDER BY
        // and OVER kinds, plus several transaction and routine kinds. Each preparer is bound here
        // once per instance, and later lookups only index into the array.
        functions[TSqlConstants.NaturalQualifiedJoin] = PrepareNaturalQualifiedJoinMatcher;
        functions[TSqlConstants.NextValueExpr] = PrepareNextValueExprMatcher;
        functions[TSqlConstants.OdbcEscapeSpecifier] = PrepareOdbcEscapeSpecifierMatcher;
        functions[TSqlConstants.OdbcScalarFunction] = PrepareOdbcScalarFunctionMatcher;
        functions[TSqlConstants.OnContract] = PrepareOnContractMatcher;
        functions[TSqlConstants.OpenDataSourceTableFactor] = PrepareOpenDataSourceTableFactorMatcher;
        functions[TSqlConstants.OpenRowsetBulkFunctionCall] = PrepareOpenRowsetBulkFunctionCallMatcher;
        functions[TSqlConstants.OptionClause] = PrepareOptionClauseMatcher;
        functions[TSqlConstants.OrderBy] = PrepareOrderByMatcher;
        functions[TSqlConstants.OverClause] = PrepareOverClauseMatcher;
        functions[TSqlConstants.ParenthesizedSelect] = PrepareParenthesizedSelectMatcher;
        functions[TSqlConstants.PartitionAll] = PreparePartitionAllMatcher;
        functions[TSqlConstants.Print] = PreparePrintMatcher;
        functions[TSqlConstants.ProcedureCall] = PrepareProcedureCallMatcher;
        functions[TSqlConstants.RangeOptionStatement] = PrepareRangeOptionStatementMatcher;
        functions[TSqlConstants.ReconfigureStatement] = PrepareReconfigureStatementMatcher;
        functions[TSqlConstants.RenameObjectStatement] = PrepareRenameObjectStatementMatcher;
        functions[TSqlConstants.ReturnsTableType] = PrepareReturnsTableTypeMatcher;
        functions[TSqlConstants.RevertStatement] = PrepareRevertStatementMatcher;
        functions[TSqlConstants.RollbackName] = PrepareRollbackNameMatcher;
        functions[TSqlConstants.RoutineBody] = PrepareRoutineBodyMatcher;
        functions[TSqlConstants.SaveTransaction] = PrepareSaveTransactionMatcher;
        // SelectBody and the SET statement kinds follow. SimpleSetStatement, CompoundSetStatement
        // and the specific SET … kinds such as SetDateformatStatement each have their own slot.
        // The generic entry does not cover the specific ones.
        functions[TSqlConstants.SelectBody] = PrepareSelectBodyMatcher;
        functions[TSqlConstants.SendStatement] = PrepareSendStatementMatcher;
        functions[TSqlConstants.SessionSettings] = PrepareSessionSettingsMatcher;
        functions[TSqlConstants.SessionSettingsArgument] = PrepareSessionSettingsArgumentMatcher;
        functions[TSqlConstants.SetDateformatStatement] = PrepareSetDateformatStatementMatcher;
        functions[TSqlConstants.SetDeadlockPriority] = PrepareSetDeadlockPriorityMatcher;
        functions[TSqlConstants.SetIdentityInsertStatement] = PrepareSetIdentityInsertStatementMatcher;
        functions[TSqlConstants.SetIsolationLevelStatement] = PrepareSetIsolationLevelStatementMatcher;
        functions[TSqlConstants.SetLocalVariableStatement] = PrepareSetLocalVariableStatementMatcher;
        functions[TSqlConstants.SetStatisticsStatement] = PrepareSetStatisticsStatementMatcher;
        functions[TSqlConstants.SetUserStatement] = PrepareSetUserStatementMatcher;
        functions[TSqlConstants.SetVariableMethod] = PrepareSetVariableMethodMatcher;
        functions[TSqlConstants.SignedNumericELiteral] = PrepareSignedNumericELiteralMatcher;
        functions[TSqlConstants.SimpleSetStatement] = PrepareSimpleSetStatementMatcher;
        // Stat is a single entry among the statement kinds. Its preparer is found only at the Stat
        // constant's index and does not stand in for the more specific statement kinds registered
        // around it.
        functions[TSqlConstants.Stat] = PrepareStatMatcher;
        functions[TSqlConstants.TableHintLimited] = PrepareTableHintLimitedMatcher;
        functions[TSqlConstants.TableValueConstructor] = PrepareTableValueConstructorMatcher;
        functions[TSqlConstants.TableValueConstructorTableFactor] = PrepareTableValueConstructorTableFactorMatcher;
        functions[TSqlConstants.ThrowStatement] = PrepareThrowStatementMatcher;
        functions[TSqlConstants.TopClause] = PrepareTopClauseMatcher;
        functions[TSqlConstants.TransactionIsolationLevel] = PrepareTransactionIsolationLevelMatcher;
        functions[TSqlConstants.TransactionIsolationLevelSnapshot] = PrepareTransactionIsolationLevelSnapshotMatcher;
        functions[TSqlConstants.TryCatchStatement] = PrepareTryCatchStatementMatcher;
        functions[TSqlConstants.UpdateTableValuedFunctionCall] = PrepareUpdateTableValuedFunctionCallMatcher;
        functions[TSqlConstants.Updatetext] = PrepareUpdatetextMatcher;
        functions[TSqlConstants.UseStatement] = PrepareUseStatementMatcher;
        functions[TSqlConstants.VariableFactor] = PrepareVariableFactorMatcher;
        functions[TSqlConstants.WithExprSequence] = PrepareWithExprSequenceMatcher;
        functions[TSqlConstants.WithLog] = PrepareWithLogMatcher;
        functions[TSqlConstants.WithMergeHint] = PrepareWithMergeHintMatcher;
        functions[TSqlConstants.WithNoDependents] = PrepareWithNoDependentsMatcher;
        functions[TSqlConstants.WithPartitionsClause] = PrepareWithPartitionsClauseMatcher;
        functions[TSqlConstants.XmlNameSpaceCTE] = PrepareXmlNameSpaceCTEMatcher;
        // These are the data type kinds: date-time, simple, user-defined and XML. Each type form
        // gets its own preparer, so a data type node is prepared according to its own kind.
        functions[TSqlConstants.DateTimes] = PrepareDateTimesMatcher;
        functions[TSqlConstants.DateTimeType] = PrepareDateTimeTypeMatcher;
        functions[TSqlConstants.SimpleDataType] = PrepareSimpleDataTypeMatcher;
        functions[TSqlConstants.UserDefinedType] = PrepareUserDefinedTypeMatcher;
        functions[TSqlConstants.XmlType] = PrepareXmlTypeMatcher;
        // These are the update statement kinds, including SET elements, target names and the
        // OPTIONS and OUTPUT clause entries. The UPDATE STATISTICS kinds follow them as a separate
        // run of constants with their own slots.
        functions[TSqlConstants.UpdateSetArgumentElement] = PrepareUpdateSetArgumentElementMatcher;
        functions[TSqlConstants.UpdateSetExprElement] = PrepareUpdateSetExprElementMatcher;
        functions[TSqlConstants.UpdateStatement] = PrepareUpdateStatementMatcher;
        functions[TSqlConstants.UpdateTargetName] = PrepareUpdateTargetNameMatcher;
        functions[TSqlConstants.WithTableHintLimitedClause] = PrepareWithTableHintLimitedClauseMatcher;
        functions[TSqlConstants.UpdateOptionsClauseOption] = PrepareUpdateOptionsClauseOptionMatcher;
        functions[TSqlConstants.UpdateOutputClauseOption] = PrepareUpdateOutputClauseOptionMatcher;
        // These are the statistics sampling and UPDATE STATISTICS option kinds. The six
        // UpdateStatisticsWith… kinds and UpdateStatsStreamOption are registered one by one, so an
        // option kind missing here has a null slot instead of reusing UpdateStatisticsWith.
        functions[TSqlConstants.FullscanPersist] = PrepareFullscanPersistMatcher;
        functions[TSqlConstants.PersistSamplePercent] = PreparePersistSamplePercentMatcher;
        functions[TSqlConstants.ResampleOnPartitions] = PrepareResampleOnPartitionsMatcher;
        functions[TSqlConstants.SamplePersist] = PrepareSamplePersistMatcher;
        functions[TSqlConstants.UpdateStatisticsName] = PrepareUpdateStatisticsNameMatcher;
        functions[TSqlConstants.UpdateStatisticsSeqName] = PrepareUpdateStatisticsSeqNameMatcher;
        functions[TSqlConstants.UpdateStatisticsStatement] = PrepareUpdateStatisticsStatementMatcher;
        functions[TSqlConstants.UpdateStatisticsWith] = PrepareUpdateStatisticsWithMatcher;
        functions[TSqlConstants.UpdateStatisticsWithIncremental] = PrepareUpdateStatisticsWithIncrementalMatcher;
        functions[TSqlConstants.UpdateStatisticsWithKeyword] = PrepareUpdateStatisticsWithKeywordMatcher;
        functions[TSqlConstants.UpdateStatisticsWithMaxop] = PrepareUpdateStatisticsWithMaxopMatcher;
        functions[TSqlConstants.UpdateStatisticsWithNorecompute] = PrepareUpdateStatisticsWithNorecomputeMatcher;
        functions[TSqlConstants.UpdateStatsStreamOption] = PrepareUpdateStatsStreamOptionMatcher;
        // These are the table hint list kinds, which close the table. This is the last write to
        // functions in this constructor, so anything a derived constructor does to the array
        // happens after all of these entries are in place.
        functions[TSqlConstants.CommaSeparatedTableHints] = PrepareCommaSeparatedTableHintsMatcher;
        functions[TSqlConstants.KeywordTableHint] = PrepareKeywordTableHintMatcher;
        functions[TSqlConstants.OpenXmlWithTableNameClause] = PrepareOpenXmlWithTableNameClauseMatcher;
        functions[TSqlConstants.TableHints] = PrepareTableHintsMatcher;
        functions[TSqlConstants.WithTableHintClause] = PrepareWithTableHintClauseMatcher;
    }
}
