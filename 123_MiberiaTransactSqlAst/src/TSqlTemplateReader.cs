/*
 * Builds a fixed lookup table that files integer values from TSqlConstants under string group
 * names, as the override of the base reader's Setup method. A new dictionary is created and filled
 * on every call, so no state is kept in fields or shared between calls. The same constant may be
 * filed under several keys: small groups such as BinaryOperation or TableHint list values that
 * also appear in larger ones, most of all the Compound group. The string keys are the only link to
 * each group, and nothing in this code ties a key to a constant that happens to share its name.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The attribute keeps this class out of code-coverage measurement. It has no effect on how
    /// Setup behaves at runtime.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TSqlTemplateReader : SqlTemplateReader
    {
        /// <summary>
        /// Returns a freshly built table on each call, so a caller that changes the returned
        /// dictionary or its arrays does not affect later calls. Every key is added with
        /// Dictionary.Add, which throws ArgumentException on a repeated key. Adding a group under a
        /// name already used below would therefore make this method fail the first time it runs,
        /// rather than silently replacing the earlier group.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // Uses the default string comparer, so lookups by group name are exact and
            // case-sensitive. For example, "keyword" would not find the "Keyword" entry.
            var types = new Dictionary<string, int[]>();
            // Both members of this group are also listed in Compound. Because the arrays are
            // separate, editing one list never updates the other, and the same constant has to be
            // kept in step by hand.
            types.Add("SetPasswordOption", new int[]{
                TSqlConstants.OldPassword,
                TSqlConstants.PasswordOption
            });
            // All three add-body constants in this group also appear in Compound. Dropping one
            // here removes it from this group only, not from Compound.
            types.Add("AddIndexBody", new int[]{
                TSqlConstants.AddClusteredBody,
                TSqlConstants.AddFileGroupBody,
                TSqlConstants.AddNonClusteredBody
            });
            // The key matches the name of a separate constant, TSqlConstants.NonClusteredClause,
            // which is filed in Compound. This key's only member is NonClusteredHashBucketClause,
            // so the key string and that constant are not linked.
            types.Add("NonClusteredClause", new int[]{
                TSqlConstants.NonClusteredHashBucketClause
            });
            // Both retention and filter constants here also appear in Compound. The related
            // TableOptionDataDeletion is filed under TableOption instead, so the group has no
            // entry for the table option itself.
            types.Add("DataDeletionOption", new int[]{
                TSqlConstants.DeletionRetentionPeriod,
                TSqlConstants.FilterColumn
            });
            // Retention period, consistency check and history table are each listed again in
            // Compound. TableOptionSystemVersioning sits in TableOption rather than here.
            types.Add("HistoryTableOption", new int[]{
                TSqlConstants.HistoryRetentionPeriod,
                TSqlConstants.DataConsistencyCheck,
                TSqlConstants.HistoryTable
            });
            // Single-member group whose constant appears under no other key in this table. Looking
            // up this name gives a one-element array.
            types.Add("EnableDisableTrigger", new int[]{
                TSqlConstants.EnableDisableTriggerStatement
            });
            // Largest keyword group, nearly all in alphabetical order apart from the last two
            // entries. None of its members is also in Compound. Similar-looking pairs stay
            // distinct constants: ClusteredNonClusteredKeywords here differs from the singular
            // ClusteredNonClusteredKeyword in Compound, and TimeOrDelay differs from
            // WaitForTimeOrDelay in WaitForItem.
            types.Add("Keyword", new int[]{
                TSqlConstants.AddDropKeyword,
                TSqlConstants.AllColumnsIndexKeyword,
                TSqlConstants.AlterDatabaseScopedKeyword,
                TSqlConstants.BackupDeviceOptionKeyword,
                TSqlConstants.CheckNoCheckKeyword,
                TSqlConstants.CheckPolicyExpirationKeyword,
                TSqlConstants.ClusteredNonClusteredKeywords,
                TSqlConstants.ColumnOptionKeywords,
                TSqlConstants.ConcatLoopHashMergeRemoteKeyword,
                TSqlConstants.CrossOrOuterKeyword,
                TSqlConstants.DatabaseLogKeyword,
                TSqlConstants.DataCompressionKeyword,
                TSqlConstants.DateTimeKeyword,
                TSqlConstants.DayWeekMonthYearKeyword,
                TSqlConstants.DbUserAccessKeyword,
                TSqlConstants.DefaultLanguageKeyword,
                TSqlConstants.DelayedDurabilityKeyword,
                TSqlConstants.EncryptionOptionKeyword,
                TSqlConstants.ExactNumericTypeKeyword,
                TSqlConstants.FileFilegroupKeyword,
                TSqlConstants.FilePasswordKeyword,
                TSqlConstants.ForArgumentOptionKeyword,
                TSqlConstants.ForClauseKeyword,
                TSqlConstants.ForOptionsModesKeyword,
                TSqlConstants.ForOrFromKeyword,
                TSqlConstants.GeneratedAlwaysKindKeyword,
                TSqlConstants.HashOrderKeyword,
                TSqlConstants.LockEscalationMethodKeyword,
                TSqlConstants.LowNormalHighKeyword,
                TSqlConstants.MustChangeUnlockKeyword,
                TSqlConstants.NonePartialKeyword,
                TSqlConstants.NonTransactedAccessKeyword,
                TSqlConstants.OffWithoutDataRecoveryKeywords,
                TSqlConstants.PercentRowsKeyword,
                TSqlConstants.PermissionsKeyword,
                TSqlConstants.ProcedureOrProcKeyword,
                TSqlConstants.PropertyKeyword,
                TSqlConstants.QueryHintOptionKeyword,
                TSqlConstants.QueryStoreKeyword,
                TSqlConstants.RaiserrorOptionKeyword,
                TSqlConstants.RandomizedDeterministicKeyword,
                TSqlConstants.RecoveryNorecoveryKeyword,
                TSqlConstants.RestoreDatabaseOptionKeyword,
                TSqlConstants.RetentionPeriodKeyword,
                TSqlConstants.SecondsMinutesKeyword,
                TSqlConstants.SecurableClassKeyword,
                TSqlConstants.ServiceBrokerKeyword,
                TSqlConstants.SetOptionAssignKeyword,
                TSqlConstants.SetRecoveryOptionKeyword,
                TSqlConstants.SimpleForcedKeyword,
                TSqlConstants.SplitOrMergeKeyword,
                TSqlConstants.StandaloneHintKeyword,
                TSqlConstants.TableHintKeyword,
                TSqlConstants.UnicodeCharacterStringKeyword,
                TSqlConstants.UnionJoinKeyword,
                TSqlConstants.ViewAttributeKeyword,
                TSqlConstants.XmlFacetArgumentKeyword,
                TSqlConstants.TimeOrDelay,
                TSqlConstants.OutOrOutput
            });
            // Both bulk options also appear in Compound, next to BulkWith, which is not part of
            // this group.
            types.Add("BulkOption", new int[]{
                TSqlConstants.NameExprBulkOption,
                TSqlConstants.OrderBulkOption
            });
            // Each of these thirteen index options, WaitAtLowPriority and FileStreamOn included,
            // is listed again in Compound. A new index option added here alone would be missing
            // from that larger group.
            types.Add("IndexOption", new int[]{
                TSqlConstants.WaitAtLowPriority,
                TSqlConstants.FileStreamOn,
                TSqlConstants.IndexOptionCompressionDelay,
                TSqlConstants.IndexOptionDataCompression,
                TSqlConstants.IndexOptionFillfactor,
                TSqlConstants.IndexOptionOnOff,
                TSqlConstants.IndexOptionValue,
                TSqlConstants.IndexOptionValueList,
                TSqlConstants.IndexOptionXMLCompression,
                TSqlConstants.MaxdopIndexOption,
                TSqlConstants.MaxDurationOption,
                TSqlConstants.MoveToIndexOption,
                TSqlConstants.OnlineIndexOption
            });
            // Both WITH variants are also in Compound. The separate FillFactor constant in
            // Compound is a different value from WithFillFactor and is not part of this group.
            types.Add("UniqueColumnConstraintWith", new int[]{
                TSqlConstants.WithFillFactor,
                TSqlConstants.WithIndexOption
            });
            // Neither the filegroup-default nor the partition-scheme constant appears anywhere
            // else in this table, so this key is the only way to find them here.
            types.Add("OnPartitionOrExpr", new int[]{
                TSqlConstants.OnFileGroupDefault,
                TSqlConstants.OnPartitionSchema
            });
            // All sixteen table options listed here appear again in Compound, including the ones
            // that also head the DataDeletionOption and HistoryTableOption groups. Keeping the two
            // lists in step is done by hand.
            types.Add("TableOption", new int[]{
                TSqlConstants.TableOptionLockEscalation,
                TSqlConstants.TableOptionDataSource,
                TSqlConstants.TableOptionExternalLocation,
                TSqlConstants.TableOptionFileFormat,
                TSqlConstants.TableOptionRejectType,
                TSqlConstants.TableOptionRejectValue,
                TSqlConstants.TableOptionClusteredIndex,
                TSqlConstants.TableOptionDataCompression,
                TSqlConstants.TableOptionDataDeletion,
                TSqlConstants.TableOptionDistribution,
                TSqlConstants.TableOptionFileTable,
                TSqlConstants.TableOptionHeap,
                TSqlConstants.TableOptionMemoryOptimized,
                TSqlConstants.TableOptionPartition,
                TSqlConstants.TableOptionRemote,
                TSqlConstants.TableOptionSystemVersioning
            });
            // These three login options also appear in Compound, where WithLimitedOptions is
            // listed as well. That constant is not part of this group.
            types.Add("LimitedOptionsList", new int[]{
                TSqlConstants.AllowEncryptedValue,
                TSqlConstants.DefaultLanguage,
                TSqlConstants.DefaultSchemaName
            });
            // Global and local cursor scope constants appear only here. CursorDefault is a
            // separate constant filed under Compound.
            types.Add("CursorLocalGlobal", new int[]{
                TSqlConstants.CursorGlobal,
                TSqlConstants.CursorLocal
            });
            // Optimistic, read-only and scroll constants are found under this key alone. The group
            // has no overlap with CursorLocalGlobal.
            types.Add("CursorReadScroll", new int[]{
                TSqlConstants.CursorOptimistic,
                TSqlConstants.CursorReadOnly,
                TSqlConstants.CursorScroll
            });
            // CookieInto and NoRevert are both repeated in Compound. ContextSpecification is
            // listed there as a separate constant outside this group.
            types.Add("ContextSpecificationWithClause", new int[]{
                TSqlConstants.CookieInto,
                TSqlConstants.NoRevert
            });
            // One-member group. ExecuteProcedureArg is also in Compound, so looking up either key
            // finds it.
            types.Add("ExecuteArg", new int[]{
                TSqlConstants.ExecuteProcedureArg
            });
            // One-member group whose constant is listed under no other key in this table.
            types.Add("ExecuteBody", new int[]{
                TSqlConstants.ExecuteSpExecSqlBody
            });
            // Recompile and result-set options are both also in Compound, beside
            // WithExecuteClause, which this group leaves out.
            types.Add("ExecuteWithOption", new int[]{
                TSqlConstants.ExecuteRecompileOption,
                TSqlConstants.ExecuteResultSetOption
            });
            // All six result-set entries, including the none and undefined cases, are duplicated
            // in Compound.
            types.Add("ResultSetsDefinitionItem", new int[]{
                TSqlConstants.ResultSetsDefinitionColumn,
                TSqlConstants.ResultSetsDefinitionForXml,
                TSqlConstants.ResultSetsDefinitionObject,
                TSqlConstants.ResultSetsDefinitionType,
                TSqlConstants.ResultSetsNone,
                TSqlConstants.ResultSetsUndefined
            });
            // Every permission constant here also appears in Compound. Compound also holds
            // PermissionValue and ObjectNamePrivileges, which are not part of this group.
            types.Add("PermissionKeywordValue", new int[]{
                TSqlConstants.ConnectSqlPermission,
                TSqlConstants.SinglePermissionKeyword,
                TSqlConstants.TakeOwnerShipPermission,
                TSqlConstants.ViewChangeTrackingPermission,
                TSqlConstants.ViewDefinitionPermission
            });
            // All eight hints here are repeated in Compound. Compound also lists hint-related
            // constants this group omits, such as NoExpandValue, TableHints and TableHintLimited.
            types.Add("TableHint", new int[]{
                TSqlConstants.ForceSeekHint,
                TSqlConstants.IndexHint,
                TSqlConstants.NameExprTableHint,
                TSqlConstants.NoExpandHint,
                TSqlConstants.StandAloneTableHint,
                TSqlConstants.ColumnDefinitionTableHint,
                TSqlConstants.ColumnJsonPathHint,
                TSqlConstants.KeywordTableHint
            });
            // The unknown and variable forms are both in Compound. OptimizeForVariableItem is
            // filed there too but is not part of this group.
            types.Add("OptimizeForValue", new int[]{
                TSqlConstants.OptimizeForUnknown,
                TSqlConstants.OptimizeForVariable
            });
            // All eight query hints, QueryHintOption included, are also listed in Compound.
            // QueryHintOptionKeyword is a separate constant filed under Keyword.
            types.Add("QueryHint", new int[]{
                TSqlConstants.GroupHint,
                TSqlConstants.NameExprQueryHint,
                TSqlConstants.OptimizeForQueryHint,
                TSqlConstants.TableQueryHint,
                TSqlConstants.UnionJoinHint,
                TSqlConstants.UseHintName,
                TSqlConstants.UsePlanN,
                TSqlConstants.QueryHintOption
            });
            // Exactly the union of CalculationOperation (two members) and EvaluationOperation
            // (five members), giving seven entries. Adding an operator to either smaller group
            // without also adding it here breaks that relation.
            types.Add("BinaryOperation", new int[]{
                TSqlConstants.BitwiseExclusiveOr,
                TSqlConstants.Is,
                TSqlConstants.NotGreaterThan,
                TSqlConstants.LegacyNotGt,
                TSqlConstants.NotLessThan,
                TSqlConstants.LegacyNotLt,
                TSqlConstants.ScopeResolution
            });
            // The two-member subset of BinaryOperation made up of BitwiseExclusiveOr and
            // ScopeResolution. Neither value appears in EvaluationOperation.
            types.Add("CalculationOperation", new int[]{
                TSqlConstants.BitwiseExclusiveOr,
                TSqlConstants.ScopeResolution
            });
            // The other five members of BinaryOperation, with no overlap with
            // CalculationOperation. Each not-greater and not-less constant is paired with its
            // legacy form.
            types.Add("EvaluationOperation", new int[]{
                TSqlConstants.Is,
                TSqlConstants.NotGreaterThan,
                TSqlConstants.LegacyNotGt,
                TSqlConstants.NotLessThan,
                TSqlConstants.LegacyNotLt
            });
            // This key shares its name with the constant TSqlConstants.NotGreaterThan, but its
            // only member is LegacyNotGt. The NotGreaterThan constant itself is filed under
            // BinaryOperation and EvaluationOperation.
            types.Add("NotGreaterThan", new int[]{
                TSqlConstants.LegacyNotGt
            });
            // Mirrors the NotGreaterThan entry. The key holds only LegacyNotLt, while the
            // NotLessThan constant is listed in the two operation groups above.
            types.Add("NotLessThan", new int[]{
                TSqlConstants.LegacyNotLt
            });
            // Both members appear only under this key. CompoundAssignmentOperator is not part of
            // the Compound group despite its name.
            types.Add("Operator", new int[]{
                TSqlConstants.CompoundAssignmentOperator,
                TSqlConstants.DotDoubleDotPunctuator
            });
            // Single-member group. RestoreDatabasePages is listed nowhere else in the table.
            types.Add("RestoreDatabaseBase", new int[]{
                TSqlConstants.RestoreDatabasePages
            });
            // All ten restore options here also appear in Compound. Compound additionally holds a
            // constant named RestoreOption, which is a separate value from this key and not part
            // of this group.
            types.Add("RestoreOption", new int[]{
                TSqlConstants.FilePasswordRestoreOption,
                TSqlConstants.FilestreamWithOption,
                TSqlConstants.MoveToSequence,
                TSqlConstants.PointInTimeWithOption,
                TSqlConstants.RecoveryOptionKeyword,
                TSqlConstants.RestoreOptionKeyword,
                TSqlConstants.RestoreOptionKeywordEquals,
                TSqlConstants.RestoreOptionStats,
                TSqlConstants.ServiceBrokerWithOption,
                TSqlConstants.StandByClause
            });
            // Two-member subset of RestoreOption, above. Both RecoveryOptionKeyword and
            // StandByClause therefore sit under three keys: this one, RestoreOption and Compound.
            types.Add("RestoreRecoveryOption", new int[]{
                TSqlConstants.RecoveryOptionKeyword,
                TSqlConstants.StandByClause
            });
            // WaitForStatement's two members plus WaitForTimeOrDelay. Adding a statement to
            // WaitForStatement without also adding it here breaks that superset relation. All
            // three are also in Compound.
            types.Add("WaitForItem", new int[]{
                TSqlConstants.WaitForStatementGetConversationGroup,
                TSqlConstants.WaitForStatementReceive,
                TSqlConstants.WaitForTimeOrDelay
            });
            // Subset of WaitForItem that leaves out the time-or-delay constant.
            types.Add("WaitForStatement", new int[]{
                TSqlConstants.WaitForStatementGetConversationGroup,
                TSqlConstants.WaitForStatementReceive
            });
            // Broadest group in the table, and many smaller groups repeat its members. For
            // example, all of TableOption, IndexOption, TableHint, QueryHint, RestoreOption and
            // ResultSetsDefinitionItem appear again here. Some smaller groups share nothing with
            // it, such as Keyword, SetStatement and Transaction. The array does not stop a value
            // from being listed twice, so order and uniqueness are kept only by hand.
            types.Add("Compound", new int[]{
                    TSqlConstants.TransferEntityType,
                    TSqlConstants.AlterAssemblyAddFile,
                    TSqlConstants.AlterAssemblyDropFile,
                    TSqlConstants.AlterAssemblyFrom,
                    TSqlConstants.AlterAssemblyWith,
                    TSqlConstants.AssemblyFile,
                    TSqlConstants.AssemblyPermissionSetOption,
                    TSqlConstants.AssemblyUncheckedDataOption,
                    TSqlConstants.AssemblyVisibilityOption,
                    TSqlConstants.AcceleratedRecovery,
                    TSqlConstants.AutoCleanup,
                    TSqlConstants.AutoCreateStatistics,
                    TSqlConstants.AutomaticTuning,
                    TSqlConstants.ChangeRetention,
                    TSqlConstants.ChangeTracking,
                    TSqlConstants.ChangeTrackingOnOff,
                    TSqlConstants.ChangeTrackingOptionList,
                    TSqlConstants.CleanupPolicy,
                    TSqlConstants.CompatibilityLevelOption,
                    TSqlConstants.Containment,
                    TSqlConstants.CursorDefault,
                    TSqlConstants.DefaultLanguageOption,
                    TSqlConstants.DelayedDurability,
                    TSqlConstants.DirectoryNameOption,
                    TSqlConstants.FederatedService,
                    TSqlConstants.FileStreamOption,
                    TSqlConstants.IncrementalOnOff,
                    TSqlConstants.KeywordEqualNumber,
                    TSqlConstants.ModeCopyOnly,
                    TSqlConstants.NonTransactedAccess,
                    TSqlConstants.ParameterizationOption,
                    TSqlConstants.PersistentVersion,
                    TSqlConstants.QueryCapturePolicy,
                    TSqlConstants.QueryCapturePolicyOptionList,
                    TSqlConstants.QueryStoreClear,
                    TSqlConstants.QueryStoreKeywordEqual,
                    TSqlConstants.QueryStoreList,
                    TSqlConstants.QueryStoreNumber,
                    TSqlConstants.QueryStoreOff,
                    TSqlConstants.QueryStoreOn,
                    TSqlConstants.QueryStoreOption,
                    TSqlConstants.RecoveryOption,
                    TSqlConstants.RemoteDataArchiveOption,
                    TSqlConstants.RemoteDataArchiveServer,
                    TSqlConstants.ServerCredential,
                    TSqlConstants.SetEncryptionOption,
                    TSqlConstants.SetKeywordOnOff,
                    TSqlConstants.SetKeywordOption,
                    TSqlConstants.SuspendForSnapshot,
                    TSqlConstants.TargetRecoveryTime,
                    TSqlConstants.TwoDigitYear,
                    TSqlConstants.AlterDatabaseCollateName,
                    TSqlConstants.AlterScopedSetValue,
                    TSqlConstants.ClearProcedureCache,
                    TSqlConstants.DbUserAccessOption,
                    TSqlConstants.ForSecondary,
                    TSqlConstants.ModifyDatabaseName,
                    TSqlConstants.NoWait,
                    TSqlConstants.RollbackAfterValue,
                    TSqlConstants.RollbackImmediate,
                    TSqlConstants.ScopedConfigurationSetOption,
                    TSqlConstants.SetOptionKeywordExpr,
                    TSqlConstants.SetOptionSpecWithTermination,
                    TSqlConstants.WithTermination,
                    TSqlConstants.AddDropCredential,
                    TSqlConstants.CheckOnOff,
                    TSqlConstants.NoCredential,
                    TSqlConstants.OldPassword,
                    TSqlConstants.PasswordOption,
                    TSqlConstants.SetOptionAssign,
                    TSqlConstants.SetPassword,
                    TSqlConstants.StatusOption,
                    TSqlConstants.AlterRoleMember,
                    TSqlConstants.AlterRoleWithName,
                    TSqlConstants.AddClusteredBody,
                    TSqlConstants.AddFileGroupBody,
                    TSqlConstants.AddNonClusteredBody,
                    TSqlConstants.BucketClause,
                    TSqlConstants.HashBucketClause,
                    TSqlConstants.NonClusteredClause,
                    TSqlConstants.NonClusteredHashBucketClause,
                    TSqlConstants.DataDeletionBody,
                    TSqlConstants.DeletionRetentionPeriod,
                    TSqlConstants.FilterColumn,
                    TSqlConstants.HistoryRetentionPeriod,
                    TSqlConstants.SystemVersioningBody,
                    TSqlConstants.GeneratedAlwaysColumnConstraints,
                    TSqlConstants.GeneratedAlwaysColumnData,
                    TSqlConstants.GeneratedAlwaysColumnValues,
                    TSqlConstants.NameSequence,
                    TSqlConstants.PartitionAlterTableClause,
                    TSqlConstants.TableOptionLockEscalation,
                    TSqlConstants.WaitAtLowPriority,
                    TSqlConstants.WithCheckNoCheck,
                    TSqlConstants.WithLowPriorityLockWait,
                    TSqlConstants.WithTrackColumnsClause,
                    TSqlConstants.WithValues,
                    TSqlConstants.BackupWithClause,
                    TSqlConstants.MirrorToClause,
                    TSqlConstants.ToBackupDevice,
                    TSqlConstants.WithDifferential,
                    TSqlConstants.BulkWith,
                    TSqlConstants.NameExprBulkOption,
                    TSqlConstants.OrderBulkOption,
                    TSqlConstants.AssemblyPermissionSet,
                    TSqlConstants.DatabaseFileSpec,
                    TSqlConstants.DatabaseSnapshotClause,
                    TSqlConstants.ExternalDataSourceCredential,
                    TSqlConstants.ExternalDataSourceLocation,
                    TSqlConstants.ExternalDataSourcePushdown,
                    TSqlConstants.ExternalDataSourceType,
                    TSqlConstants.ExternalFileFormatOptions,
                    TSqlConstants.ExternalFileFormatType,
                    TSqlConstants.FileFormatOptionItem,
                    TSqlConstants.TableOptionDataSource,
                    TSqlConstants.TableOptionExternalLocation,
                    TSqlConstants.TableOptionFileFormat,
                    TSqlConstants.TableOptionRejectType,
                    TSqlConstants.TableOptionRejectValue,
                    TSqlConstants.FulltextCatalogAccentSensitivity,
                    TSqlConstants.FulltextCatalogAsDefault,
                    TSqlConstants.FulltextCatalogFilegroup,
                    TSqlConstants.FulltextCatalogPath,
                    TSqlConstants.IncludeColumns,
                    TSqlConstants.IndexUsingClause,
                    TSqlConstants.AsExpressionColumnOption,
                    TSqlConstants.ColumnEncryptedOption,
                    TSqlConstants.ColumnIndex,
                    TSqlConstants.ColumnMaskedOption,
                    TSqlConstants.ColumnOptionKeyword,
                    TSqlConstants.DataCompression,
                    TSqlConstants.EncryptionTypeEquals,
                    TSqlConstants.FileStreamOn,
                    TSqlConstants.FillFactor,
                    TSqlConstants.IndexOptionCompressionDelay,
                    TSqlConstants.IndexOptionDataCompression,
                    TSqlConstants.IndexOptionFillfactor,
                    TSqlConstants.IndexOptionOnOff,
                    TSqlConstants.IndexOptionValue,
                    TSqlConstants.IndexOptionValueList,
                    TSqlConstants.IndexOptionXMLCompression,
                    TSqlConstants.MaxdopIndexOption,
                    TSqlConstants.MaxDurationOption,
                    TSqlConstants.MoveToIndexOption,
                    TSqlConstants.NotForReplicationOption,
                    TSqlConstants.OnlineIndexOption,
                    TSqlConstants.OnPartitions,
                    TSqlConstants.PartitionsItem,
                    TSqlConstants.PersistedColumnOption,
                    TSqlConstants.WithFillFactor,
                    TSqlConstants.WithIndexOption,
                    TSqlConstants.XMLCompression,
                    TSqlConstants.TableIndexColumnItem,
                    TSqlConstants.DataConsistencyCheck,
                    TSqlConstants.HistoryTable,
                    TSqlConstants.OffMigrationState,
                    TSqlConstants.OnTableStretchOptions,
                    TSqlConstants.RetentionValue,
                    TSqlConstants.TableOptionClusteredIndex,
                    TSqlConstants.TableOptionDataCompression,
                    TSqlConstants.TableOptionDataDeletion,
                    TSqlConstants.TableOptionDistribution,
                    TSqlConstants.TableOptionFileTable,
                    TSqlConstants.TableOptionHeap,
                    TSqlConstants.TableOptionMemoryOptimized,
                    TSqlConstants.TableOptionPartition,
                    TSqlConstants.TableOptionRemote,
                    TSqlConstants.TableOptionSystemVersioning,
                    TSqlConstants.TableStretchOptions,
                    TSqlConstants.AsFileTable,
                    TSqlConstants.AllowEncryptedValue,
                    TSqlConstants.DefaultLanguage,
                    TSqlConstants.DefaultSchemaName,
                    TSqlConstants.ExternalProvider,
                    TSqlConstants.ForOrFromLogin,
                    TSqlConstants.WithLimitedOptions,
                    TSqlConstants.WithoutLogin,
                    TSqlConstants.ViewAttributeItem,
                    TSqlConstants.DbccWithClause,
                    TSqlConstants.ContextSpecification,
                    TSqlConstants.CookieInto,
                    TSqlConstants.ExecuteProcedureArg,
                    TSqlConstants.ExecuteRecompileOption,
                    TSqlConstants.ExecuteResultSetOption,
                    TSqlConstants.ModuleName,
                    TSqlConstants.NoRevert,
                    TSqlConstants.ResultSetsDefinitionColumn,
                    TSqlConstants.ResultSetsDefinitionForXml,
                    TSqlConstants.ResultSetsDefinitionObject,
                    TSqlConstants.ResultSetsDefinitionType,
                    TSqlConstants.ResultSetsNone,
                    TSqlConstants.ResultSetsUndefined,
                    TSqlConstants.WithExecuteClause,
                    TSqlConstants.ContainsAllColumns,
                    TSqlConstants.ContainsColumn,
                    TSqlConstants.ContainsColumnList,
                    TSqlConstants.ContainsLanguage,
                    TSqlConstants.ContainsProperty,
                    TSqlConstants.DmlTableFactorSource,
                    TSqlConstants.TableSampleClause,
                    TSqlConstants.ConnectSqlPermission,
                    TSqlConstants.ObjectNamePrivileges,
                    TSqlConstants.PermissionValue,
                    TSqlConstants.SinglePermissionKeyword,
                    TSqlConstants.TakeOwnerShipPermission,
                    TSqlConstants.ViewChangeTrackingPermission,
                    TSqlConstants.ViewDefinitionPermission,
                    TSqlConstants.ForceSeekHint,
                    TSqlConstants.IndexHint,
                    TSqlConstants.NameExprTableHint,
                    TSqlConstants.NoExpandHint,
                    TSqlConstants.NoExpandValue,
                    TSqlConstants.StandAloneTableHint,
                    TSqlConstants.GroupHint,
                    TSqlConstants.NameExprQueryHint,
                    TSqlConstants.OptimizeForQueryHint,
                    TSqlConstants.OptimizeForUnknown,
                    TSqlConstants.OptimizeForVariable,
                    TSqlConstants.OptimizeForVariableItem,
                    TSqlConstants.TableQueryHint,
                    TSqlConstants.UnionJoinHint,
                    TSqlConstants.UseHintName,
                    TSqlConstants.UsePlanN,
                    TSqlConstants.QueryHintOption,
                    TSqlConstants.FileFilegroupOption,
                    TSqlConstants.FileOrFilegroups,
                    TSqlConstants.RestoreOption,
                    TSqlConstants.FilePasswordRestoreOption,
                    TSqlConstants.FilestreamWithOption,
                    TSqlConstants.FromBackupDevice,
                    TSqlConstants.MoveTo,
                    TSqlConstants.MoveToSequence,
                    TSqlConstants.PointInTimeWithOption,
                    TSqlConstants.RecoveryOptionKeyword,
                    TSqlConstants.RestoreBody,
                    TSqlConstants.RestoreOptionKeyword,
                    TSqlConstants.RestoreOptionKeywordEquals,
                    TSqlConstants.RestoreOptionStats,
                    TSqlConstants.ServiceBrokerWithOption,
                    TSqlConstants.StandByClause,
                    TSqlConstants.WithRestoreOption,
                    TSqlConstants.ElseIfStartDefinition,
                    TSqlConstants.AllSymmetricKeys,
                    TSqlConstants.CertificateDecryptionMechanism,
                    TSqlConstants.PasswordDecryptionMechanism,
                    TSqlConstants.SymmetricKeyDecryptionMechanism,
                    TSqlConstants.WithPassword,
                    TSqlConstants.WithRaiserrorOption,
                    TSqlConstants.RevokeClassType,
                    TSqlConstants.EndConversationWith,
                    TSqlConstants.ErrorDescription,
                    TSqlConstants.WaitForStatementGetConversationGroup,
                    TSqlConstants.WaitForStatementReceive,
                    TSqlConstants.WaitForTimeOrDelay,
                    TSqlConstants.WithCleanupStatement,
                    TSqlConstants.ConnectionClause,
                    TSqlConstants.LogonTriggerClause,
                    TSqlConstants.MultipleTriggerEvent,
                    TSqlConstants.WithAppend,
                    TSqlConstants.Assignment,
                    TSqlConstants.AtomicLanguageSetting,
                    TSqlConstants.BeginDialogToService,
                    TSqlConstants.BeginDialogWith,
                    TSqlConstants.BeginDialogWithElement,
                    TSqlConstants.ChangeTableChangesArguments,
                    TSqlConstants.ChangeTableVersionArguments,
                    TSqlConstants.CheckEnableNoValidate,
                    TSqlConstants.ClusteredNonClusteredKeyword,
                    TSqlConstants.ColumnDefinitionTableHint,
                    TSqlConstants.ColumnJsonPathHint,
                    TSqlConstants.ColumnPointer,
                    TSqlConstants.EqualDefault,
                    TSqlConstants.ExprOrColumnPointer,
                    TSqlConstants.IfExists,
                    TSqlConstants.IndexPartition,
                    TSqlConstants.KeywordEqualsExpr,
                    TSqlConstants.MergeHint,
                    TSqlConstants.OnContract,
                    TSqlConstants.OverClause,
                    TSqlConstants.PartitionAll,
                    TSqlConstants.RangeOptionStatement,
                    TSqlConstants.RollbackName,
                    TSqlConstants.TableHintLimited,
                    TSqlConstants.TableValueConstructor,
                    TSqlConstants.TopClause,
                    TSqlConstants.TransactionIsolationLevel,
                    TSqlConstants.WithExprSequence,
                    TSqlConstants.WithLog,
                    TSqlConstants.WithMergeHint,
                    TSqlConstants.WithNoDependents,
                    TSqlConstants.WithTableHintLimitedClause,
                    TSqlConstants.FullscanPersist,
                    TSqlConstants.PersistSamplePercent,
                    TSqlConstants.ResampleOnPartitions,
                    TSqlConstants.SamplePersist,
                    TSqlConstants.UpdateStatisticsName,
                    TSqlConstants.UpdateStatisticsSeqName,
                    TSqlConstants.UpdateStatisticsWith,
                    TSqlConstants.UpdateStatisticsWithIncremental,
                    TSqlConstants.UpdateStatisticsWithKeyword,
                    TSqlConstants.UpdateStatisticsWithMaxop,
                    TSqlConstants.UpdateStatisticsWithNorecompute,
                    TSqlConstants.UpdateStatsStreamOption,
                    TSqlConstants.CommaSeparatedTableHints,
                    TSqlConstants.KeywordTableHint,
                    TSqlConstants.OpenXmlWithTableNameClause,
                    TSqlConstants.TableHints,
                    TSqlConstants.WithTableHintClause
            });
            // Both for-arguments constants appear only here. ForArgumentOptionKeyword is a
            // separate constant filed under Keyword.
            types.Add("ForArgumentsMode", new int[]{
                TSqlConstants.ForArgumentsCallsOptions,
                TSqlConstants.ForArgumentsOption
            });
            // AtomicLanguageSetting and TransactionIsolationLevel are both also in Compound.
            // Looking up either group yields these two settings.
            types.Add("RequiredAtomicBlockSetting", new int[]{
                TSqlConstants.AtomicLanguageSetting,
                TSqlConstants.TransactionIsolationLevel
            });
            // Ten SET statement forms, none of which appears under Compound. The similarly named
            // SetOptionAssign, SetPassword and SetKeywordOnOff in Compound are different
            // constants.
            types.Add("SetStatement", new int[]{
                TSqlConstants.SetCursor,
                TSqlConstants.CompoundSetStatement,
                TSqlConstants.SetDateformatStatement,
                TSqlConstants.SetDeadlockPriority,
                TSqlConstants.SetIdentityInsertStatement,
                TSqlConstants.SetIsolationLevelStatement,
                TSqlConstants.SetLocalVariableStatement,
                TSqlConstants.SetStatisticsStatement,
                TSqlConstants.SetVariableMethod,
                TSqlConstants.SimpleSetStatement
            });
            // Begin, commit and save transaction constants are filed only under this key.
            // RollbackName is listed in Compound instead.
            types.Add("Transaction", new int[]{
                TSqlConstants.BeginTransaction,
                TSqlConstants.CommitTransaction,
                TSqlConstants.SaveTransaction
            });
            // Both name forms are also in Compound. UpdateStatisticsWith is filed only there and
            // is not part of any of the three update-statistics groups.
            types.Add("UpdateStatisticsAfterName", new int[]{
                TSqlConstants.UpdateStatisticsName,
                TSqlConstants.UpdateStatisticsSeqName
            });
            // All four with-options are repeated in Compound. This group does not overlap with
            // UpdateStatisticsWithValue.
            types.Add("UpdateStatisticsWithOptions", new int[]{
                TSqlConstants.UpdateStatisticsWithIncremental,
                TSqlConstants.UpdateStatisticsWithKeyword,
                TSqlConstants.UpdateStatisticsWithMaxop,
                TSqlConstants.UpdateStatisticsWithNorecompute
            });
            // All four values also appear in Compound. PersistSamplePercent is filed in Compound
            // but left out of this group.
            types.Add("UpdateStatisticsWithValue", new int[]{
                TSqlConstants.FullscanPersist,
                TSqlConstants.ResampleOnPartitions,
                TSqlConstants.SamplePersist,
                TSqlConstants.UpdateStatsStreamOption
            });

            // Hands the fully built table back to the caller. Each key was added exactly once
            // above, so no Add call has thrown by this point.
            return types;
        }
    }
}
