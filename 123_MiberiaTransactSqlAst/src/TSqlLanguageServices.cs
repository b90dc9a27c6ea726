/*
 * Defines the Transact-SQL language services as a child of the ANSI SQL services. A static
 * constructor creates Instance and then runs Init. The overrides supply the dialect name, comment
 * markers, end-of-line characters, template reader and pretty printer. CreateLanguageSetup writes
 * a LanguageSetup struct straight into the caller's own storage. It fills in a parent link, fixed
 * counts, three tables of TSqlTaggedConstants and SqlTaggedConstants tags, and a map from each
 * compound name to its array index. The shared static state is Instance and InitToken, and the
 * pretty-printer template is read once and then cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Tools.PrettyPrinter;
using Nil = Zenletia.Common.Nil;

namespace Miberia.Transact.Sql.Ast;

public partial class TSqlLanguageServices : LanguageServices
{
    /// <summary>
    /// This is an expression-bodied override, so each read returns the same literal. It is spelled
    /// differently from the "TSql" prefix stored by CreateLanguageSetup, and neither string is
    /// built from the other. Because it is a protected override, the base class decides when it is
    /// read; nothing in this class reads it directly.
    /// </summary>
    protected override string InitName => "TransactSQL";

    /// <summary>
    /// Builds every table of the dialect setup in locals, then writes them into the caller's out
    /// variable. In C# an out parameter is scoped by default; [UnscopedRef] is what lets this
    /// method return it by ref. The returned reference therefore points at the caller's own
    /// LanguageSetup, not at a copy of the struct. Each call builds fresh arrays and a fresh
    /// dictionary, so two calls never share the outer tables. ExcludeFromCodeCoverage only tells
    /// coverage tools to skip the method and does not change what it does.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // Array.Empty<int>() returns one cached zero-length array for the element type. The two
        // places in compoundSets that use this local therefore hold the very same instance. With
        // no elements there is nothing to change through it, so the sharing cannot carry data
        // between those two entries, and no separate empty array is allocated for each.
        int[] empty = Array.Empty<int>();
        // A jagged table of tag groups. It opens with one single-tag entry per compound, in the
        // order of compoundNames (AbortAlterAction first, AlterIndex eighth). It then adds single
        // tags that compoundNames does not list, mainly keyword, punctuator, identifier and
        // operator tags, and ends with multi-tag groups. Groups may overlap: BitwiseExclusiveOr
        // and ScopeResolution sit in both the seven-operator group and a two-tag group, and
        // ExecuteProcedureArg forms a one-tag entry twice. Entries carry no key, and two are the
        // same empty array, so only position tells them apart. Inserting or moving an entry shifts
        // the index of every entry after it.
        int[][] compoundSets =
        [
            [TSqlTaggedConstants.AbortAlterAction], [TSqlTaggedConstants.DisableAlterAction], [TSqlTaggedConstants.PauseAlterAction],
            [TSqlTaggedConstants.RebuildAlterIndexAction], [TSqlTaggedConstants.ReorganizeAlterAction], [TSqlTaggedConstants.ResumeAlterAction],
            [TSqlTaggedConstants.SetAlterAction], [TSqlTaggedConstants.AlterIndex], [TSqlTaggedConstants.AlterPartitionFunction],
            [TSqlTaggedConstants.AlterPartitionScheme], [TSqlTaggedConstants.AlterSchemaTransfer], [TSqlTaggedConstants.TransferEntityType],
            [TSqlTaggedConstants.AlterAssembly], [TSqlTaggedConstants.AlterAssemblyAddFile], [TSqlTaggedConstants.AlterAssemblyDropFile],
            [TSqlTaggedConstants.AlterAssemblyFrom], [TSqlTaggedConstants.AlterAssemblyWith], [TSqlTaggedConstants.AssemblyFile],
            [TSqlTaggedConstants.AssemblyPermissionSetOption], [TSqlTaggedConstants.AssemblyUncheckedDataOption], [TSqlTaggedConstants.AssemblyVisibilityOption],
            [TSqlTaggedConstants.AcceleratedRecovery], [TSqlTaggedConstants.AutoCleanup], [TSqlTaggedConstants.AutoCreateStatistics],
            [TSqlTaggedConstants.AutomaticTuning], [TSqlTaggedConstants.ChangeRetention], [TSqlTaggedConstants.ChangeTracking],
            [TSqlTaggedConstants.ChangeTrackingOnOff], [TSqlTaggedConstants.ChangeTrackingOptionList], [TSqlTaggedConstants.CleanupPolicy],
            [TSqlTaggedConstants.CompatibilityLevelOption], [TSqlTaggedConstants.Containment], [TSqlTaggedConstants.CursorDefault],
            [TSqlTaggedConstants.DefaultLanguageOption], [TSqlTaggedConstants.DelayedDurability], [TSqlTaggedConstants.DirectoryNameOption],
            [TSqlTaggedConstants.FederatedService], [TSqlTaggedConstants.FileStreamOption], [TSqlTaggedConstants.IncrementalOnOff],
            [TSqlTaggedConstants.KeywordEqualNumber], [TSqlTaggedConstants.ModeCopyOnly], [TSqlTaggedConstants.NonTransactedAccess],
            [TSqlTaggedConstants.ParameterizationOption], [TSqlTaggedConstants.PersistentVersion], [TSqlTaggedConstants.QueryCapturePolicy],
            [TSqlTaggedConstants.QueryCapturePolicyOptionList], [TSqlTaggedConstants.QueryStoreClear], [TSqlTaggedConstants.QueryStoreKeywordEqual],
            [TSqlTaggedConstants.QueryStoreList], [TSqlTaggedConstants.QueryStoreNumber], [TSqlTaggedConstants.QueryStoreOff],
            [TSqlTaggedConstants.QueryStoreOn], [TSqlTaggedConstants.QueryStoreOption], [TSqlTaggedConstants.RecoveryOption],
            [TSqlTaggedConstants.RemoteDataArchiveOption], [TSqlTaggedConstants.RemoteDataArchiveServer], [TSqlTaggedConstants.ServerCredential],
            [TSqlTaggedConstants.SetEncryptionOption], [TSqlTaggedConstants.SetKeywordOnOff], [TSqlTaggedConstants.SetKeywordOption],
            [TSqlTaggedConstants.SuspendForSnapshot], [TSqlTaggedConstants.TargetRecoveryTime], [TSqlTaggedConstants.TwoDigitYear],
            [TSqlTaggedConstants.AlterDatabase], [TSqlTaggedConstants.AlterDatabaseCollateName], [TSqlTaggedConstants.AlterDatabaseScoped],
            [TSqlTaggedConstants.AlterScopedSetValue], [TSqlTaggedConstants.ClearProcedureCache], [TSqlTaggedConstants.DbUserAccessOption],
            [TSqlTaggedConstants.ForSecondary], [TSqlTaggedConstants.ModifyDatabaseName], [TSqlTaggedConstants.NoWait],
            [TSqlTaggedConstants.RollbackAfterValue], [TSqlTaggedConstants.RollbackImmediate], [TSqlTaggedConstants.ScopedConfigurationSetOption],
            [TSqlTaggedConstants.SetOptionKeywordExpr], [TSqlTaggedConstants.SetOptionSpecWithTermination], [TSqlTaggedConstants.WithTermination],
            [TSqlTaggedConstants.AddDropCredential], [TSqlTaggedConstants.AlterLoginStatement], [TSqlTaggedConstants.CheckOnOff],
            [TSqlTaggedConstants.NoCredential], [TSqlTaggedConstants.OldPassword], [TSqlTaggedConstants.PasswordOption],
            [TSqlTaggedConstants.SetOptionAssign], [TSqlTaggedConstants.SetPassword], [TSqlTaggedConstants.StatusOption],
            [TSqlTaggedConstants.WithAlterLoginOption], [TSqlTaggedConstants.AlterRoleMember], [TSqlTaggedConstants.AlterRoleWithName],
            [TSqlTaggedConstants.AddClusteredBody], [TSqlTaggedConstants.AddFileGroupBody], [TSqlTaggedConstants.AddIndexClause],
            [TSqlTaggedConstants.AddNonClusteredBody], [TSqlTaggedConstants.BucketClause], [TSqlTaggedConstants.HashBucketClause],
            [TSqlTaggedConstants.NonClusteredClause], [TSqlTaggedConstants.NonClusteredHashBucketClause], [TSqlTaggedConstants.AlterColumnAddDropColumnMaskedOption],
            [TSqlTaggedConstants.AlterColumnAddDropColumnProperty], [TSqlTaggedConstants.AlterColumnDataType], [TSqlTaggedConstants.AlterColumnDefinition],
            [TSqlTaggedConstants.WithOnlineClause], [TSqlTaggedConstants.DataDeletionBody], [TSqlTaggedConstants.DeletionRetentionPeriod],
            [TSqlTaggedConstants.FilterColumn], [TSqlTaggedConstants.HistoryRetentionPeriod], [TSqlTaggedConstants.SystemVersioningBody],
            [TSqlTaggedConstants.AddTableElement], [TSqlTaggedConstants.AlterTableEnableDisableTracking], [TSqlTaggedConstants.CheckConstraintAction],
            [TSqlTaggedConstants.DefaultColumnConstraint], [TSqlTaggedConstants.DropColumnDefinition], [TSqlTaggedConstants.DropTableConstraintDefinition],
            [TSqlTaggedConstants.EnableDisableFileTableNamespaceAction], [TSqlTaggedConstants.EnableDisableTrigger], [TSqlTaggedConstants.GeneratedAlwaysAddClause],
            [TSqlTaggedConstants.GeneratedAlwaysColumnConstraints], [TSqlTaggedConstants.GeneratedAlwaysColumnData], [TSqlTaggedConstants.GeneratedAlwaysColumnValues],
            [TSqlTaggedConstants.NameSequence], [TSqlTaggedConstants.PartitionAlterTableClause], [TSqlTaggedConstants.RebuildAlterCompound],
            [TSqlTaggedConstants.RebuildAlterTableAction], [TSqlTaggedConstants.SetAlterTableAction], [TSqlTaggedConstants.SwitchAlterTableAction],
            [TSqlTaggedConstants.TableOptionLockEscalation], [TSqlTaggedConstants.WaitAtLowPriority], [TSqlTaggedConstants.WithCheckNoCheck],
            [TSqlTaggedConstants.WithLowPriorityLockWait], [TSqlTaggedConstants.WithTrackColumnsClause], [TSqlTaggedConstants.WithValues],
            [TSqlTaggedConstants.BackupDatabase], [TSqlTaggedConstants.BackupWithClause], [TSqlTaggedConstants.MirrorToClause],
            [TSqlTaggedConstants.ToBackupDevice], [TSqlTaggedConstants.WithDifferential], [TSqlTaggedConstants.BitwiseExclusiveOr],
            [TSqlTaggedConstants.Is], [TSqlTaggedConstants.BulkInsert], [TSqlTaggedConstants.BulkWith],
            [TSqlTaggedConstants.NameExprBulkOption], [TSqlTaggedConstants.OrderBulkOption], [TSqlTaggedConstants.AssemblyPermissionSet],
            [TSqlTaggedConstants.CreateAssembly], [TSqlTaggedConstants.DatabaseFileSpec], [TSqlTaggedConstants.DatabaseSnapshotClause],
            [TSqlTaggedConstants.CreateExternalDataSource], [TSqlTaggedConstants.CreateExternalFileFormat], [TSqlTaggedConstants.ExternalDataSourceCredential],
            [TSqlTaggedConstants.ExternalDataSourceLocation], [TSqlTaggedConstants.ExternalDataSourcePushdown], [TSqlTaggedConstants.ExternalDataSourceType],
            [TSqlTaggedConstants.ExternalFileFormatOptions], [TSqlTaggedConstants.ExternalFileFormatType], [TSqlTaggedConstants.FileFormatOptionItem],
            [TSqlTaggedConstants.TableOptionDataSource], [TSqlTaggedConstants.TableOptionExternalLocation], [TSqlTaggedConstants.TableOptionFileFormat],
            [TSqlTaggedConstants.TableOptionRejectType], [TSqlTaggedConstants.TableOptionRejectValue], [TSqlTaggedConstants.CreateFulltextCatalog],
            [TSqlTaggedConstants.FulltextCatalogAccentSensitivity], [TSqlTaggedConstants.FulltextCatalogAsDefault], [TSqlTaggedConstants.FulltextCatalogFilegroup],
            [TSqlTaggedConstants.FulltextCatalogPath], [TSqlTaggedConstants.InlineOption], [TSqlTaggedConstants.CreateIndex],
            [TSqlTaggedConstants.CreateIndexKind], [TSqlTaggedConstants.IncludeColumns], [TSqlTaggedConstants.IndexUsingClause],
            [TSqlTaggedConstants.CreateLoginStatement], [TSqlTaggedConstants.CreatePartitionFunction], [TSqlTaggedConstants.CreatePartitionScheme],
            [TSqlTaggedConstants.CreateProcedureStart], [TSqlTaggedConstants.EncryptionOption], [TSqlTaggedConstants.ExecuteOption],
            [TSqlTaggedConstants.ExternalNameOption], [TSqlTaggedConstants.ForReplicationClause], [TSqlTaggedConstants.NativeCompilationOption],
            [TSqlTaggedConstants.ProcedureParameter], [TSqlTaggedConstants.RecompileOption], [TSqlTaggedConstants.SchemaBindingOption],
            [TSqlTaggedConstants.WithProcedureOption], [TSqlTaggedConstants.AsExpressionColumnOption], [TSqlTaggedConstants.CheckColumnConstraint],
            [TSqlTaggedConstants.ColumnEncryptedOption], [TSqlTaggedConstants.ColumnIndex], [TSqlTaggedConstants.ColumnMaskedOption],
            [TSqlTaggedConstants.ColumnOptionKeyword], [TSqlTaggedConstants.DataCompression], [TSqlTaggedConstants.EncryptionTypeEquals],
            [TSqlTaggedConstants.FileStreamOn], [TSqlTaggedConstants.FillFactor], [TSqlTaggedConstants.GeneratedAsRow],
            [TSqlTaggedConstants.IndexOptionCompressionDelay], [TSqlTaggedConstants.IndexOptionDataCompression], [TSqlTaggedConstants.IndexOptionFillfactor],
            [TSqlTaggedConstants.IndexOptionOnOff], [TSqlTaggedConstants.IndexOptionValue], [TSqlTaggedConstants.IndexOptionValueList],
            [TSqlTaggedConstants.IndexOptionXMLCompression], [TSqlTaggedConstants.MaxdopIndexOption], [TSqlTaggedConstants.MaxDurationOption],
            [TSqlTaggedConstants.MoveToIndexOption], [TSqlTaggedConstants.NotForReplicationOption], [TSqlTaggedConstants.OnFileGroupDefault],
            [TSqlTaggedConstants.OnlineIndexOption], [TSqlTaggedConstants.OnPartitions], [TSqlTaggedConstants.OnPartitionSchema],
            [TSqlTaggedConstants.PartitionsItem], [TSqlTaggedConstants.PersistedColumnOption], [TSqlTaggedConstants.UniqueColumnConstraint],
            [TSqlTaggedConstants.UniqueIndexColumnConstraint], [TSqlTaggedConstants.WithFillFactor], [TSqlTaggedConstants.WithIndexOption],
            [TSqlTaggedConstants.XMLCompression], [TSqlTaggedConstants.ColumnSetDefinition], [TSqlTaggedConstants.FileStreamOnOption],
            [TSqlTaggedConstants.TextImageOn], [TSqlTaggedConstants.WithTableOption], [TSqlTaggedConstants.TableIndex],
            [TSqlTaggedConstants.TableIndexColumnItem], [TSqlTaggedConstants.DataConsistencyCheck], [TSqlTaggedConstants.HistoryTable],
            [TSqlTaggedConstants.OffMigrationState], [TSqlTaggedConstants.OnTableStretchOptions], [TSqlTaggedConstants.RetentionValue],
            [TSqlTaggedConstants.TableOptionClusteredIndex], [TSqlTaggedConstants.TableOptionDataCompression], [TSqlTaggedConstants.TableOptionDataDeletion],
            [TSqlTaggedConstants.TableOptionDistribution], [TSqlTaggedConstants.TableOptionFileTable], [TSqlTaggedConstants.TableOptionHeap],
            [TSqlTaggedConstants.TableOptionMemoryOptimized], [TSqlTaggedConstants.TableOptionPartition], [TSqlTaggedConstants.TableOptionRemote],
            [TSqlTaggedConstants.TableOptionSystemVersioning], [TSqlTaggedConstants.TableStretchOptions], [TSqlTaggedConstants.AsFileTable],
            [TSqlTaggedConstants.PeriodSystemTime], [TSqlTaggedConstants.TableElementList], [TSqlTaggedConstants.UniqueConstraintDefinition],
            [TSqlTaggedConstants.UniqueIndexConstraintDefinition], [TSqlTaggedConstants.CreateTypeFromBody], [TSqlTaggedConstants.AllowEncryptedValue],
            [TSqlTaggedConstants.CreateUser], [TSqlTaggedConstants.DefaultLanguage], [TSqlTaggedConstants.DefaultSchemaName],
            [TSqlTaggedConstants.ExternalProvider], [TSqlTaggedConstants.ForOrFromLogin], [TSqlTaggedConstants.WithLimitedOptions],
            [TSqlTaggedConstants.WithoutLogin], [TSqlTaggedConstants.OrAlter], [TSqlTaggedConstants.ViewAttributeItem],
            [TSqlTaggedConstants.ViewWithClause], [TSqlTaggedConstants.CreateXmlSchemaCollection], [TSqlTaggedConstants.CursorDynamism],
            [TSqlTaggedConstants.CursorForwardScroll], [TSqlTaggedConstants.CursorGlobal], [TSqlTaggedConstants.CursorLocal],
            [TSqlTaggedConstants.CursorOptimistic], [TSqlTaggedConstants.CursorReadOnly], [TSqlTaggedConstants.CursorScroll],
            [TSqlTaggedConstants.SetCursor], [TSqlTaggedConstants.Close], [TSqlTaggedConstants.Deallocate],
            [TSqlTaggedConstants.FetchStatement], [TSqlTaggedConstants.Open], [TSqlTaggedConstants.DbccStatement],
            [TSqlTaggedConstants.DbccWithClause], [TSqlTaggedConstants.DropAssembly], [TSqlTaggedConstants.DropDatabase],
            [TSqlTaggedConstants.DropIndex], [TSqlTaggedConstants.DropProcedureStart], [TSqlTaggedConstants.DropRoute],
            [TSqlTaggedConstants.DropSynonym], [TSqlTaggedConstants.DropTrigger], [TSqlTaggedConstants.DropType],
            [TSqlTaggedConstants.IndexOnObject], [TSqlTaggedConstants.ContextSpecification], [TSqlTaggedConstants.CookieInto],
            [TSqlTaggedConstants.ExecuteAsBody], [TSqlTaggedConstants.ExecuteAtBody], [TSqlTaggedConstants.ExecuteBody],
            [TSqlTaggedConstants.ExecuteOpenDataSourceBody], [TSqlTaggedConstants.ExecuteProcedureArg], [TSqlTaggedConstants.ExecuteRecompileOption],
            [TSqlTaggedConstants.ExecuteResultSetOption], [TSqlTaggedConstants.ExecuteSpExecSqlBody], [TSqlTaggedConstants.ExecuteStringBody],
            [TSqlTaggedConstants.ModuleName], [TSqlTaggedConstants.NoRevert], [TSqlTaggedConstants.ResultSetsDefinitionColumn],
            [TSqlTaggedConstants.ResultSetsDefinitionForXml], [TSqlTaggedConstants.ResultSetsDefinitionObject], [TSqlTaggedConstants.ResultSetsDefinitionType],
            [TSqlTaggedConstants.ResultSetsNone], [TSqlTaggedConstants.ResultSetsUndefined], [TSqlTaggedConstants.WithExecuteClause],
            [TSqlTaggedConstants.AtNameExpr], [TSqlTaggedConstants.ContainsAllColumns], [TSqlTaggedConstants.ContainsColumn],
            [TSqlTaggedConstants.ContainsColumnList], [TSqlTaggedConstants.ContainsLanguage], [TSqlTaggedConstants.ContainsPredicate],
            [TSqlTaggedConstants.ContainsProperty], [TSqlTaggedConstants.DotSingleNameExpr], [TSqlTaggedConstants.ExprAlias],
            [TSqlTaggedConstants.QualifiedNameExpr], [TSqlTaggedConstants.SingleNameExpr], [TSqlTaggedConstants.DmlTableFactor],
            [TSqlTaggedConstants.DmlTableFactorSource], [TSqlTaggedConstants.TableSampleClause], [TSqlTaggedConstants.ConnectSqlPermission],
            [TSqlTaggedConstants.DenyStatement], [TSqlTaggedConstants.ObjectNamePrivileges], [TSqlTaggedConstants.PermissionValue],
            [TSqlTaggedConstants.SinglePermissionKeyword], [TSqlTaggedConstants.TakeOwnerShipPermission], [TSqlTaggedConstants.ViewChangeTrackingPermission],
            [TSqlTaggedConstants.ViewDefinitionPermission], [TSqlTaggedConstants.ForceSeekHint], [TSqlTaggedConstants.IndexHint],
            [TSqlTaggedConstants.NameExprTableHint], [TSqlTaggedConstants.NoExpandHint], [TSqlTaggedConstants.NoExpandValue],
            [TSqlTaggedConstants.StandAloneTableHint], [TSqlTaggedConstants.GroupHint], [TSqlTaggedConstants.NameExprQueryHint],
            [TSqlTaggedConstants.OptimizeForQueryHint], [TSqlTaggedConstants.OptimizeForUnknown], [TSqlTaggedConstants.OptimizeForVariable],
            [TSqlTaggedConstants.OptimizeForVariableItem], [TSqlTaggedConstants.TableQueryHint], [TSqlTaggedConstants.UnionJoinHint],
            [TSqlTaggedConstants.UseHintName], [TSqlTaggedConstants.UsePlanN], [TSqlTaggedConstants.QueryHintOption],
            [TSqlTaggedConstants.InsertBodyStatement], [TSqlTaggedConstants.InsertIntoBodyStatement], [TSqlTaggedConstants.InsertIntoExecute],
            [TSqlTaggedConstants.InsertIntoValues], [TSqlTaggedConstants.InsertionTargetVariable], [TSqlTaggedConstants.AtName],
            [TSqlTaggedConstants.DotSimpleName], [TSqlTaggedConstants.SysName], [TSqlTaggedConstants.LegacyNotGt],
            [TSqlTaggedConstants.LegacyNotLt], [TSqlTaggedConstants.NotGreaterThan], [TSqlTaggedConstants.NotLessThan],
            [TSqlTaggedConstants.ScopeResolution], [TSqlTaggedConstants.FileFilegroupOption], [TSqlTaggedConstants.FileOrFilegroups],
            [TSqlTaggedConstants.FilePasswordRestoreOption], [TSqlTaggedConstants.FilestreamWithOption], [TSqlTaggedConstants.FromBackupDevice],
            [TSqlTaggedConstants.MoveTo], [TSqlTaggedConstants.MoveToSequence], [TSqlTaggedConstants.PointInTimeWithOption],
            [TSqlTaggedConstants.RecoveryOptionKeyword], [TSqlTaggedConstants.RestoreBody], [TSqlTaggedConstants.RestoreDatabaseBase],
            [TSqlTaggedConstants.RestoreDatabasePages], [TSqlTaggedConstants.RestoreOption], [TSqlTaggedConstants.RestoreOptionKeyword],
            [TSqlTaggedConstants.RestoreOptionKeywordEquals], [TSqlTaggedConstants.RestoreOptionStats], [TSqlTaggedConstants.RestoreVerifyOnly],
            [TSqlTaggedConstants.ServiceBrokerWithOption], [TSqlTaggedConstants.StandByClause], [TSqlTaggedConstants.WithRestoreOption],
            [TSqlTaggedConstants.DefaultCache], [TSqlTaggedConstants.ElseIfStartDefinition], [TSqlTaggedConstants.AllSymmetricKeys],
            [TSqlTaggedConstants.CertificateDecryptionMechanism], [TSqlTaggedConstants.CloseMasterKey], [TSqlTaggedConstants.CloseSymmetricKey],
            [TSqlTaggedConstants.OpenMasterKey], [TSqlTaggedConstants.OpenSymmetricKey], [TSqlTaggedConstants.PasswordDecryptionMechanism],
            [TSqlTaggedConstants.SymmetricKeyDecryptionMechanism], [TSqlTaggedConstants.WithPassword], [TSqlTaggedConstants.RaiserrorStatement],
            [TSqlTaggedConstants.WithRaiserrorOption], [TSqlTaggedConstants.RevokeClassType], [TSqlTaggedConstants.EndConversationStatement],
            [TSqlTaggedConstants.EndConversationWith], [TSqlTaggedConstants.ErrorDescription], [TSqlTaggedConstants.ReceiveStatement],
            [TSqlTaggedConstants.WaitFor], [TSqlTaggedConstants.WaitForStatementGetConversationGroup], [TSqlTaggedConstants.WaitForStatementReceive],
            [TSqlTaggedConstants.WaitForTimeOrDelay], [TSqlTaggedConstants.WithCleanupStatement], [TSqlTaggedConstants.ConnectionClause],
            [TSqlTaggedConstants.ConnectionConstraint], [TSqlTaggedConstants.DefaultConstraintDefinition], [TSqlTaggedConstants.CreateOrAlterTriggerStart],
            [TSqlTaggedConstants.EnableDisableTriggerStatement], [TSqlTaggedConstants.ForActionTime], [TSqlTaggedConstants.LogonTriggerClause],
            [TSqlTaggedConstants.MultipleTriggerEvent], [TSqlTaggedConstants.TriggerOnAllServerClause], [TSqlTaggedConstants.TriggerOnDatabaseClause],
            [TSqlTaggedConstants.WithAppend], [TSqlTaggedConstants.AsDataTypePostArgument], [TSqlTaggedConstants.Assignment],
            [TSqlTaggedConstants.AtomicBlock], [TSqlTaggedConstants.AtomicBlockWith], [TSqlTaggedConstants.AtomicLanguageSetting],
            [TSqlTaggedConstants.AuthorizationName], [TSqlTaggedConstants.BeginDialogStatement], [TSqlTaggedConstants.BeginDialogToService],
            [TSqlTaggedConstants.BeginDialogWith], [TSqlTaggedConstants.BeginDialogWithElement], [TSqlTaggedConstants.BeginTransaction],
            [TSqlTaggedConstants.ChangeTableChangesArguments], [TSqlTaggedConstants.ChangeTableFunctionCall], [TSqlTaggedConstants.ChangeTableVersionArguments],
            [TSqlTaggedConstants.CheckConstraintDefinition], [TSqlTaggedConstants.CheckEnableNoValidate], [TSqlTaggedConstants.CheckpointStat],
            [TSqlTaggedConstants.ClusteredNonClusteredKeyword], [TSqlTaggedConstants.ColumnDefinitionTableHint], [TSqlTaggedConstants.ColumnJsonPathHint],
            [TSqlTaggedConstants.ColumnPointer], [TSqlTaggedConstants.CommitTransaction], [TSqlTaggedConstants.CompoundSetStatement],
            [TSqlTaggedConstants.CreateStatisticsStatement], [TSqlTaggedConstants.CrossOuterApplyClause], [TSqlTaggedConstants.CursorProperties],
            [TSqlTaggedConstants.DataTypeArgument], [TSqlTaggedConstants.Delete], [TSqlTaggedConstants.DeleteTableValuedFunctionCall],
            [TSqlTaggedConstants.DoubleDotIdentifier], [TSqlTaggedConstants.EmptyStat], [TSqlTaggedConstants.EqualDefault],
            [TSqlTaggedConstants.ExprOrColumnPointer], [TSqlTaggedConstants.ForArguments], [TSqlTaggedConstants.ForArgumentsCallsOptions],
            [TSqlTaggedConstants.ForArgumentsOption], [TSqlTaggedConstants.ForClause], [TSqlTaggedConstants.ForSystemTimeAll],
            [TSqlTaggedConstants.ForSystemTimeContainedIn], [TSqlTaggedConstants.IfExists], [TSqlTaggedConstants.IndexPartition],
            [TSqlTaggedConstants.InsertionTargetTableValuedFunctionCall], [TSqlTaggedConstants.KeywordEqualsExpr], [TSqlTaggedConstants.LabeledMultiStat],
            [TSqlTaggedConstants.LanguageArgument], [TSqlTaggedConstants.LinenoStatement], [TSqlTaggedConstants.LocalVariableAssignExpression],
            [TSqlTaggedConstants.LocalVariableDeclare], [TSqlTaggedConstants.MergeHint], [TSqlTaggedConstants.MergeSetQuery],
            [TSqlTaggedConstants.MergeStatement], [TSqlTaggedConstants.NaturalQualifiedJoin], [TSqlTaggedConstants.NextValueExpr],
            [TSqlTaggedConstants.OdbcEscapeSpecifier], [TSqlTaggedConstants.OdbcScalarFunction], [TSqlTaggedConstants.OnContract],
            [TSqlTaggedConstants.OpenDataSourceTableFactor], [TSqlTaggedConstants.OpenRowsetBulkFunctionCall], [TSqlTaggedConstants.OptionClause],
            [TSqlTaggedConstants.OrderBy], [TSqlTaggedConstants.OverClause], [TSqlTaggedConstants.ParenthesizedSelect],
            [TSqlTaggedConstants.PartitionAll], [TSqlTaggedConstants.Print], [TSqlTaggedConstants.ProcedureCall],
            [TSqlTaggedConstants.RangeOptionStatement], [TSqlTaggedConstants.ReconfigureStatement], [TSqlTaggedConstants.RenameObjectStatement],
            [TSqlTaggedConstants.ReturnsTableType], [TSqlTaggedConstants.RevertStatement], [TSqlTaggedConstants.RollbackName],
            [TSqlTaggedConstants.RoutineBody], [TSqlTaggedConstants.SaveTransaction], [TSqlTaggedConstants.SelectBody],
            [TSqlTaggedConstants.SendStatement], [TSqlTaggedConstants.SessionSettings], [TSqlTaggedConstants.SessionSettingsArgument],
            [TSqlTaggedConstants.SetDateformatStatement], [TSqlTaggedConstants.SetDeadlockPriority], [TSqlTaggedConstants.SetIdentityInsertStatement],
            [TSqlTaggedConstants.SetIsolationLevelStatement], [TSqlTaggedConstants.SetLocalVariableStatement], [TSqlTaggedConstants.SetStatisticsStatement],
            [TSqlTaggedConstants.SetUserStatement], [TSqlTaggedConstants.SetVariableMethod], [TSqlTaggedConstants.SignedNumericELiteral],
            [TSqlTaggedConstants.SimpleSetStatement], [TSqlTaggedConstants.Stat], [TSqlTaggedConstants.TableHintLimited],
            [TSqlTaggedConstants.TableValueConstructor], [TSqlTaggedConstants.TableValueConstructorTableFactor], [TSqlTaggedConstants.ThrowStatement],
            [TSqlTaggedConstants.TopClause], [TSqlTaggedConstants.TransactionIsolationLevel], [TSqlTaggedConstants.TransactionIsolationLevelSnapshot],
            [TSqlTaggedConstants.TryCatchStatement], [TSqlTaggedConstants.UpdateTableValuedFunctionCall], [TSqlTaggedConstants.Updatetext],
            [TSqlTaggedConstants.UseStatement], [TSqlTaggedConstants.VariableFactor], [TSqlTaggedConstants.WithExprSequence],
            [TSqlTaggedConstants.WithLog], [TSqlTaggedConstants.WithMergeHint], [TSqlTaggedConstants.WithNoDependents],
            [TSqlTaggedConstants.WithPartitionsClause], [TSqlTaggedConstants.XmlNameSpaceCTE], [TSqlTaggedConstants.DateTimes],
            [TSqlTaggedConstants.DateTimeType], [TSqlTaggedConstants.SimpleDataType], [TSqlTaggedConstants.UserDefinedType],
            [TSqlTaggedConstants.XmlType], [TSqlTaggedConstants.UpdateSetArgumentElement], [TSqlTaggedConstants.UpdateSetExprElement],
            [TSqlTaggedConstants.UpdateStatement], [TSqlTaggedConstants.UpdateTargetName], [TSqlTaggedConstants.WithTableHintLimitedClause],
            [TSqlTaggedConstants.UpdateOptionsClauseOption], [TSqlTaggedConstants.UpdateOutputClauseOption], [TSqlTaggedConstants.FullscanPersist],
            [TSqlTaggedConstants.PersistSamplePercent], [TSqlTaggedConstants.ResampleOnPartitions], [TSqlTaggedConstants.SamplePersist],
            [TSqlTaggedConstants.UpdateStatisticsName], [TSqlTaggedConstants.UpdateStatisticsSeqName], [TSqlTaggedConstants.UpdateStatisticsStatement],
            [TSqlTaggedConstants.UpdateStatisticsWith], [TSqlTaggedConstants.UpdateStatisticsWithIncremental], [TSqlTaggedConstants.UpdateStatisticsWithKeyword],
            [TSqlTaggedConstants.UpdateStatisticsWithMaxop], [TSqlTaggedConstants.UpdateStatisticsWithNorecompute], [TSqlTaggedConstants.UpdateStatsStreamOption],
            [TSqlTaggedConstants.CommaSeparatedTableHints], [TSqlTaggedConstants.KeywordTableHint], [TSqlTaggedConstants.OpenXmlWithTableNameClause],
            [TSqlTaggedConstants.TableHints], [TSqlTaggedConstants.WithTableHintClause], [TSqlTaggedConstants.AddDropKeyword],
            [TSqlTaggedConstants.AllColumnsIndexKeyword], [TSqlTaggedConstants.AlterDatabaseScopedKeyword], [TSqlTaggedConstants.BackupDeviceOptionKeyword],
            [TSqlTaggedConstants.CheckNoCheckKeyword], [TSqlTaggedConstants.CheckPolicyExpirationKeyword], [TSqlTaggedConstants.ClusteredNonClusteredKeywords],
            [TSqlTaggedConstants.ColumnOptionKeywords], [TSqlTaggedConstants.ConcatLoopHashMergeRemoteKeyword], [TSqlTaggedConstants.CrossOrOuterKeyword],
            [TSqlTaggedConstants.DatabaseLogKeyword], [TSqlTaggedConstants.DataCompressionKeyword], [TSqlTaggedConstants.DateTimeKeyword],
            [TSqlTaggedConstants.DayWeekMonthYearKeyword], [TSqlTaggedConstants.DbUserAccessKeyword], [TSqlTaggedConstants.DefaultLanguageKeyword],
            [TSqlTaggedConstants.DelayedDurabilityKeyword], [TSqlTaggedConstants.EncryptionOptionKeyword], [TSqlTaggedConstants.ExactNumericTypeKeyword],
            [TSqlTaggedConstants.FileFilegroupKeyword], [TSqlTaggedConstants.FilePasswordKeyword], [TSqlTaggedConstants.ForArgumentOptionKeyword],
            [TSqlTaggedConstants.ForClauseKeyword], [TSqlTaggedConstants.ForOptionsModesKeyword], [TSqlTaggedConstants.ForOrFromKeyword],
            [TSqlTaggedConstants.GeneratedAlwaysKindKeyword], [TSqlTaggedConstants.HashOrderKeyword], [TSqlTaggedConstants.Keyword],
            [TSqlTaggedConstants.LockEscalationMethodKeyword], [TSqlTaggedConstants.LowNormalHighKeyword], [TSqlTaggedConstants.MustChangeUnlockKeyword],
            [TSqlTaggedConstants.NonePartialKeyword], [TSqlTaggedConstants.NonTransactedAccessKeyword], [TSqlTaggedConstants.OffWithoutDataRecoveryKeywords],
            [TSqlTaggedConstants.PercentRowsKeyword], [TSqlTaggedConstants.PermissionsKeyword], [TSqlTaggedConstants.ProcedureOrProcKeyword],
            [TSqlTaggedConstants.PropertyKeyword], [TSqlTaggedConstants.Punctuator], [TSqlTaggedConstants.QueryHintOptionKeyword],
            [TSqlTaggedConstants.QueryStoreKeyword], [TSqlTaggedConstants.RaiserrorOptionKeyword], [TSqlTaggedConstants.RandomizedDeterministicKeyword],
            [TSqlTaggedConstants.RecoveryNorecoveryKeyword], [TSqlTaggedConstants.RestoreDatabaseOptionKeyword], [TSqlTaggedConstants.RetentionPeriodKeyword],
            [TSqlTaggedConstants.SecondsMinutesKeyword], [TSqlTaggedConstants.SecurableClassKeyword], [TSqlTaggedConstants.ServiceBrokerKeyword],
            [TSqlTaggedConstants.SetOptionAssignKeyword], [TSqlTaggedConstants.SetRecoveryOptionKeyword], [TSqlTaggedConstants.SimpleForcedKeyword],
            [TSqlTaggedConstants.SplitOrMergeKeyword], [TSqlTaggedConstants.StandaloneHintKeyword], [TSqlTaggedConstants.TableHintKeyword],
            [TSqlTaggedConstants.UnicodeCharacterStringKeyword], [TSqlTaggedConstants.UnionJoinKeyword], [TSqlTaggedConstants.ViewAttributeKeyword],
            [TSqlTaggedConstants.XmlFacetArgumentKeyword], [TSqlTaggedConstants.BracketedIdent], [TSqlTaggedConstants.StringLiteralAliasIdent],
            [TSqlTaggedConstants.CompoundAssignmentOperator], [TSqlTaggedConstants.Operator], [TSqlTaggedConstants.TimeOrDelay],
            [TSqlTaggedConstants.DotDoubleDotPunctuator], [TSqlTaggedConstants.OutOrOutput], [TSqlTaggedConstants.TypeAliasKeyword],
            [TSqlTaggedConstants.OldPassword, TSqlTaggedConstants.PasswordOption],
            [TSqlTaggedConstants.AddClusteredBody, TSqlTaggedConstants.AddFileGroupBody, TSqlTaggedConstants.AddNonClusteredBody],
            [TSqlTaggedConstants.DeletionRetentionPeriod, TSqlTaggedConstants.FilterColumn],
            [TSqlTaggedConstants.HistoryRetentionPeriod, TSqlTaggedConstants.DataConsistencyCheck, TSqlTaggedConstants.HistoryTable],
            [TSqlTaggedConstants.NameExprBulkOption, TSqlTaggedConstants.OrderBulkOption],
            [
                TSqlTaggedConstants.WaitAtLowPriority, TSqlTaggedConstants.FileStreamOn, TSqlTaggedConstants.IndexOptionCompressionDelay,
                TSqlTaggedConstants.IndexOptionDataCompression, TSqlTaggedConstants.IndexOptionFillfactor, TSqlTaggedConstants.IndexOptionOnOff,
                TSqlTaggedConstants.IndexOptionValue, TSqlTaggedConstants.IndexOptionValueList, TSqlTaggedConstants.IndexOptionXMLCompression,
                TSqlTaggedConstants.MaxdopIndexOption, TSqlTaggedConstants.MaxDurationOption, TSqlTaggedConstants.MoveToIndexOption,
                TSqlTaggedConstants.OnlineIndexOption
            ],
            [TSqlTaggedConstants.WithFillFactor, TSqlTaggedConstants.WithIndexOption],
            [TSqlTaggedConstants.OnFileGroupDefault, TSqlTaggedConstants.OnPartitionSchema],
            [
                TSqlTaggedConstants.TableOptionLockEscalation, TSqlTaggedConstants.TableOptionDataSource, TSqlTaggedConstants.TableOptionExternalLocation,
                TSqlTaggedConstants.TableOptionFileFormat, TSqlTaggedConstants.TableOptionRejectType, TSqlTaggedConstants.TableOptionRejectValue,
                TSqlTaggedConstants.TableOptionClusteredIndex, TSqlTaggedConstants.TableOptionDataCompression, TSqlTaggedConstants.TableOptionDataDeletion,
                TSqlTaggedConstants.TableOptionDistribution, TSqlTaggedConstants.TableOptionFileTable, TSqlTaggedConstants.TableOptionHeap,
                TSqlTaggedConstants.TableOptionMemoryOptimized, TSqlTaggedConstants.TableOptionPartition, TSqlTaggedConstants.TableOptionRemote,
                TSqlTaggedConstants.TableOptionSystemVersioning
            ],
            [TSqlTaggedConstants.AllowEncryptedValue, TSqlTaggedConstants.DefaultLanguage, TSqlTaggedConstants.DefaultSchemaName],
            [TSqlTaggedConstants.CursorGlobal, TSqlTaggedConstants.CursorLocal],
            [TSqlTaggedConstants.CursorOptimistic, TSqlTaggedConstants.CursorReadOnly, TSqlTaggedConstants.CursorScroll],
            [TSqlTaggedConstants.CookieInto, TSqlTaggedConstants.NoRevert],
            [TSqlTaggedConstants.ExecuteProcedureArg],
            [TSqlTaggedConstants.ExecuteRecompileOption, TSqlTaggedConstants.ExecuteResultSetOption],
            empty,
            [
                TSqlTaggedConstants.ResultSetsDefinitionColumn, TSqlTaggedConstants.ResultSetsDefinitionForXml, TSqlTaggedConstants.ResultSetsDefinitionObject,
                TSqlTaggedConstants.ResultSetsDefinitionType, TSqlTaggedConstants.ResultSetsNone, TSqlTaggedConstants.ResultSetsUndefined
            ],
            [
                TSqlTaggedConstants.ConnectSqlPermission, TSqlTaggedConstants.SinglePermissionKeyword, TSqlTaggedConstants.TakeOwnerShipPermission,
                TSqlTaggedConstants.ViewChangeTrackingPermission, TSqlTaggedConstants.ViewDefinitionPermission
            ],
            [
                TSqlTaggedConstants.ForceSeekHint, TSqlTaggedConstants.IndexHint, TSqlTaggedConstants.NameExprTableHint,
                TSqlTaggedConstants.NoExpandHint, TSqlTaggedConstants.StandAloneTableHint, TSqlTaggedConstants.ColumnDefinitionTableHint,
                TSqlTaggedConstants.ColumnJsonPathHint, TSqlTaggedConstants.KeywordTableHint
            ],
            [TSqlTaggedConstants.OptimizeForUnknown, TSqlTaggedConstants.OptimizeForVariable],
            [
                TSqlTaggedConstants.GroupHint, TSqlTaggedConstants.NameExprQueryHint, TSqlTaggedConstants.OptimizeForQueryHint,
                TSqlTaggedConstants.TableQueryHint, TSqlTaggedConstants.UnionJoinHint, TSqlTaggedConstants.UseHintName,
                TSqlTaggedConstants.UsePlanN, TSqlTaggedConstants.QueryHintOption
            ],
            [
                TSqlTaggedConstants.BitwiseExclusiveOr, TSqlTaggedConstants.Is, TSqlTaggedConstants.NotGreaterThan,
                TSqlTaggedConstants.LegacyNotGt, TSqlTaggedConstants.NotLessThan, TSqlTaggedConstants.LegacyNotLt,
                TSqlTaggedConstants.ScopeResolution
            ],
            [TSqlTaggedConstants.BitwiseExclusiveOr, TSqlTaggedConstants.ScopeResolution],
            [
                TSqlTaggedConstants.Is, TSqlTaggedConstants.NotGreaterThan, TSqlTaggedConstants.LegacyNotGt,
                TSqlTaggedConstants.NotLessThan, TSqlTaggedConstants.LegacyNotLt
            ],
            empty,
            [TSqlTaggedConstants.RecoveryOptionKeyword, TSqlTaggedConstants.StandByClause],
            [TSqlTaggedConstants.WaitForStatementGetConversationGroup, TSqlTaggedConstants.WaitForStatementReceive, TSqlTaggedConstants.WaitForTimeOrDelay],
            [TSqlTaggedConstants.WaitForStatementGetConversationGroup, TSqlTaggedConstants.WaitForStatementReceive],
            [
                TSqlTaggedConstants.TransferEntityType, TSqlTaggedConstants.AlterAssemblyAddFile, TSqlTaggedConstants.AlterAssemblyDropFile,
                TSqlTaggedConstants.AlterAssemblyFrom, TSqlTaggedConstants.AlterAssemblyWith, TSqlTaggedConstants.AssemblyFile,
                TSqlTaggedConstants.AssemblyPermissionSetOption, TSqlTaggedConstants.AssemblyUncheckedDataOption, TSqlTaggedConstants.AssemblyVisibilityOption,
                TSqlTaggedConstants.AcceleratedRecovery, TSqlTaggedConstants.AutoCleanup, TSqlTaggedConstants.AutoCreateStatistics,
                TSqlTaggedConstants.AutomaticTuning, TSqlTaggedConstants.ChangeRetention, TSqlTaggedConstants.ChangeTracking,
                TSqlTaggedConstants.ChangeTrackingOnOff, TSqlTaggedConstants.ChangeTrackingOptionList, TSqlTaggedConstants.CleanupPolicy,
                TSqlTaggedConstants.CompatibilityLevelOption, TSqlTaggedConstants.Containment, TSqlTaggedConstants.CursorDefault,
                TSqlTaggedConstants.DefaultLanguageOption, TSqlTaggedConstants.DelayedDurability, TSqlTaggedConstants.DirectoryNameOption,
                TSqlTaggedConstants.FederatedService, TSqlTaggedConstants.FileStreamOption, TSqlTaggedConstants.IncrementalOnOff,
                TSqlTaggedConstants.KeywordEqualNumber, TSqlTaggedConstants.ModeCopyOnly, TSqlTaggedConstants.NonTransactedAccess,
                TSqlTaggedConstants.ParameterizationOption, TSqlTaggedConstants.PersistentVersion, TSqlTaggedConstants.QueryCapturePolicy,
                TSqlTaggedConstants.QueryCapturePolicyOptionList, TSqlTaggedConstants.QueryStoreClear, TSqlTaggedConstants.QueryStoreKeywordEqual,
                TSqlTaggedConstants.QueryStoreList, TSqlTaggedConstants.QueryStoreNumber, TSqlTaggedConstants.QueryStoreOff,
                TSqlTaggedConstants.QueryStoreOn, TSqlTaggedConstants.QueryStoreOption, TSqlTaggedConstants.RecoveryOption,
                TSqlTaggedConstants.RemoteDataArchiveOption, TSqlTaggedConstants.RemoteDataArchiveServer, TSqlTaggedConstants.ServerCredential,
                TSqlTaggedConstants.SetEncryptionOption, TSqlTaggedConstants.SetKeywordOnOff, TSqlTaggedConstants.SetKeywordOption,
                TSqlTaggedConstants.SuspendForSnapshot, TSqlTaggedConstants.TargetRecoveryTime, TSqlTaggedConstants.TwoDigitYear,
                TSqlTaggedConstants.AlterDatabaseCollateName, TSqlTaggedConstants.AlterScopedSetValue, TSqlTaggedConstants.ClearProcedureCache,
                TSqlTaggedConstants.DbUserAccessOption, TSqlTaggedConstants.ForSecondary, TSqlTaggedConstants.ModifyDatabaseName,
                TSqlTaggedConstants.NoWait, TSqlTaggedConstants.RollbackAfterValue, TSqlTaggedConstants.RollbackImmediate,
                TSqlTaggedConstants.ScopedConfigurationSetOption, TSqlTaggedConstants.SetOptionKeywordExpr, TSqlTaggedConstants.SetOptionSpecWithTermination,
                TSqlTaggedConstants.WithTermination, TSqlTaggedConstants.AddDropCredential, TSqlTaggedConstants.CheckOnOff,
                TSqlTaggedConstants.NoCredential, TSqlTaggedConstants.OldPassword, TSqlTaggedConstants.PasswordOption,
                TSqlTaggedConstants.SetOptionAssign, TSqlTaggedConstants.SetPassword, TSqlTaggedConstants.StatusOption,
                TSqlTaggedConstants.AlterRoleMember, TSqlTaggedConstants.AlterRoleWithName, TSqlTaggedConstants.AddClusteredBody,
                TSqlTaggedConstants.AddFileGroupBody, TSqlTaggedConstants.AddNonClusteredBody, TSqlTaggedConstants.BucketClause,
                TSqlTaggedConstants.HashBucketClause, TSqlTaggedConstants.NonClusteredClause, TSqlTaggedConstants.NonClusteredHashBucketClause,
                TSqlTaggedConstants.DataDeletionBody, TSqlTaggedConstants.DeletionRetentionPeriod, TSqlTaggedConstants.FilterColumn,
                TSqlTaggedConstants.HistoryRetentionPeriod, TSqlTaggedConstants.SystemVersioningBody, TSqlTaggedConstants.GeneratedAlwaysColumnConstraints,
                TSqlTaggedConstants.GeneratedAlwaysColumnData, TSqlTaggedConstants.GeneratedAlwaysColumnValues, TSqlTaggedConstants.NameSequence,
                TSqlTaggedConstants.PartitionAlterTableClause, TSqlTaggedConstants.TableOptionLockEscalation, TSqlTaggedConstants.WaitAtLowPriority,
                TSqlTaggedConstants.WithCheckNoCheck, TSqlTaggedConstants.WithLowPriorityLockWait, TSqlTaggedConstants.WithTrackColumnsClause,
                TSqlTaggedConstants.WithValues, TSqlTaggedConstants.BackupWithClause, TSqlTaggedConstants.MirrorToClause,
                TSqlTaggedConstants.ToBackupDevice, TSqlTaggedConstants.WithDifferential, TSqlTaggedConstants.BulkWith,
                TSqlTaggedConstants.NameExprBulkOption, TSqlTaggedConstants.OrderBulkOption, TSqlTaggedConstants.AssemblyPermissionSet,
                TSqlTaggedConstants.DatabaseFileSpec, TSqlTaggedConstants.DatabaseSnapshotClause, TSqlTaggedConstants.ExternalDataSourceCredential,
                TSqlTaggedConstants.ExternalDataSourceLocation, TSqlTaggedConstants.ExternalDataSourcePushdown, TSqlTaggedConstants.ExternalDataSourceType,
                TSqlTaggedConstants.ExternalFileFormatOptions, TSqlTaggedConstants.ExternalFileFormatType, TSqlTaggedConstants.FileFormatOptionItem,
                TSqlTaggedConstants.TableOptionDataSource, TSqlTaggedConstants.TableOptionExternalLocation, TSqlTaggedConstants.TableOptionFileFormat,
                TSqlTaggedConstants.TableOptionRejectType, TSqlTaggedConstants.TableOptionRejectValue, TSqlTaggedConstants.FulltextCatalogAccentSensitivity,
                TSqlTaggedConstants.FulltextCatalogAsDefault, TSqlTaggedConstants.FulltextCatalogFilegroup, TSqlTaggedConstants.FulltextCatalogPath,
                TSqlTaggedConstants.IncludeColumns, TSqlTaggedConstants.IndexUsingClause, TSqlTaggedConstants.AsExpressionColumnOption,
                TSqlTaggedConstants.ColumnEncryptedOption, TSqlTaggedConstants.ColumnIndex, TSqlTaggedConstants.ColumnMaskedOption,
                TSqlTaggedConstants.ColumnOptionKeyword, TSqlTaggedConstants.DataCompression, TSqlTaggedConstants.EncryptionTypeEquals,
                TSqlTaggedConstants.FileStreamOn, TSqlTaggedConstants.FillFactor, TSqlTaggedConstants.IndexOptionCompressionDelay,
                TSqlTaggedConstants.IndexOptionDataCompression, TSqlTaggedConstants.IndexOptionFillfactor, TSqlTaggedConstants.IndexOptionOnOff,
                TSqlTaggedConstants.IndexOptionValue, TSqlTaggedConstants.IndexOptionValueList, TSqlTaggedConstants.IndexOptionXMLCompression,
                TSqlTaggedConstants.MaxdopIndexOption, TSqlTaggedConstants.MaxDurationOption, TSqlTaggedConstants.MoveToIndexOption,
                TSqlTaggedConstants.NotForReplicationOption, TSqlTaggedConstants.OnlineIndexOption, TSqlTaggedConstants.OnPartitions,
                TSqlTaggedConstants.PartitionsItem, TSqlTaggedConstants.PersistedColumnOption, TSqlTaggedConstants.WithFillFactor,
                TSqlTaggedConstants.WithIndexOption, TSqlTaggedConstants.XMLCompression, TSqlTaggedConstants.TableIndexColumnItem,
                TSqlTaggedConstants.DataConsistencyCheck, TSqlTaggedConstants.HistoryTable, TSqlTaggedConstants.OffMigrationState,
                TSqlTaggedConstants.OnTableStretchOptions, TSqlTaggedConstants.RetentionValue, TSqlTaggedConstants.TableOptionClusteredIndex,
                TSqlTaggedConstants.TableOptionDataCompression, TSqlTaggedConstants.TableOptionDataDeletion, TSqlTaggedConstants.TableOptionDistribution,
                TSqlTaggedConstants.TableOptionFileTable, TSqlTaggedConstants.TableOptionHeap, TSqlTaggedConstants.TableOptionMemoryOptimized,
                TSqlTaggedConstants.TableOptionPartition, TSqlTaggedConstants.TableOptionRemote, TSqlTaggedConstants.TableOptionSystemVersioning,
                TSqlTaggedConstants.TableStretchOptions, TSqlTaggedConstants.AsFileTable, TSqlTaggedConstants.AllowEncryptedValue,
                TSqlTaggedConstants.DefaultLanguage, TSqlTaggedConstants.DefaultSchemaName, TSqlTaggedConstants.ExternalProvider,
                TSqlTaggedConstants.ForOrFromLogin, TSqlTaggedConstants.WithLimitedOptions, TSqlTaggedConstants.WithoutLogin,
                TSqlTaggedConstants.ViewAttributeItem, TSqlTaggedConstants.DbccWithClause, TSqlTaggedConstants.ContextSpecification,
                TSqlTaggedConstants.CookieInto, TSqlTaggedConstants.ExecuteProcedureArg, TSqlTaggedConstants.ExecuteRecompileOption,
                TSqlTaggedConstants.ExecuteResultSetOption, TSqlTaggedConstants.ModuleName, TSqlTaggedConstants.NoRevert,
                TSqlTaggedConstants.ResultSetsDefinitionColumn, TSqlTaggedConstants.ResultSetsDefinitionForXml, TSqlTaggedConstants.ResultSetsDefinitionObject,
                TSqlTaggedConstants.ResultSetsDefinitionType, TSqlTaggedConstants.ResultSetsNone, TSqlTaggedConstants.ResultSetsUndefined,
                TSqlTaggedConstants.WithExecuteClause, TSqlTaggedConstants.ContainsAllColumns, TSqlTaggedConstants.ContainsColumn,
                TSqlTaggedConstants.ContainsColumnList, TSqlTaggedConstants.ContainsLanguage, TSqlTaggedConstants.ContainsProperty,
                TSqlTaggedConstants.DmlTableFactorSource, TSqlTaggedConstants.TableSampleClause, TSqlTaggedConstants.ConnectSqlPermission,
                TSqlTaggedConstants.ObjectNamePrivileges, TSqlTaggedConstants.PermissionValue, TSqlTaggedConstants.SinglePermissionKeyword,
                TSqlTaggedConstants.TakeOwnerShipPermission, TSqlTaggedConstants.ViewChangeTrackingPermission, TSqlTaggedConstants.ViewDefinitionPermission,
                TSqlTaggedConstants.ForceSeekHint, TSqlTaggedConstants.IndexHint, TSqlTaggedConstants.NameExprTableHint,
                TSqlTaggedConstants.NoExpandHint, TSqlTaggedConstants.NoExpandValue, TSqlTaggedConstants.StandAloneTableHint,
                TSqlTaggedConstants.GroupHint, TSqlTaggedConstants.NameExprQueryHint, TSqlTaggedConstants.OptimizeForQueryHint,
                TSqlTaggedConstants.OptimizeForUnknown, TSqlTaggedConstants.OptimizeForVariable, TSqlTaggedConstants.OptimizeForVariableItem,
                TSqlTaggedConstants.TableQueryHint, TSqlTaggedConstants.UnionJoinHint, TSqlTaggedConstants.UseHintName,
                TSqlTaggedConstants.UsePlanN, TSqlTaggedConstants.QueryHintOption, TSqlTaggedConstants.FileFilegroupOption,
                TSqlTaggedConstants.FileOrFilegroups, TSqlTaggedConstants.RestoreOption, TSqlTaggedConstants.FilePasswordRestoreOption,
                TSqlTaggedConstants.FilestreamWithOption, TSqlTaggedConstants.FromBackupDevice, TSqlTaggedConstants.MoveTo,
                TSqlTaggedConstants.MoveToSequence, TSqlTaggedConstants.PointInTimeWithOption, TSqlTaggedConstants.RecoveryOptionKeyword,
                TSqlTaggedConstants.RestoreBody, TSqlTaggedConstants.RestoreOptionKeyword, TSqlTaggedConstants.RestoreOptionKeywordEquals,
                TSqlTaggedConstants.RestoreOptionStats, TSqlTaggedConstants.ServiceBrokerWithOption, TSqlTaggedConstants.StandByClause,
                TSqlTaggedConstants.WithRestoreOption, TSqlTaggedConstants.ElseIfStartDefinition, TSqlTaggedConstants.AllSymmetricKeys,
                TSqlTaggedConstants.CertificateDecryptionMechanism, TSqlTaggedConstants.PasswordDecryptionMechanism, TSqlTaggedConstants.SymmetricKeyDecryptionMechanism,
                TSqlTaggedConstants.WithPassword, TSqlTaggedConstants.WithRaiserrorOption, TSqlTaggedConstants.RevokeClassType,
                TSqlTaggedConstants.EndConversationWith, TSqlTaggedConstants.ErrorDescription, TSqlTaggedConstants.WaitForStatementGetConversationGroup,
                TSqlTaggedConstants.WaitForStatementReceive, TSqlTaggedConstants.WaitForTimeOrDelay, TSqlTaggedConstants.WithCleanupStatement,
                TSqlTaggedConstants.ConnectionClause, TSqlTaggedConstants.LogonTriggerClause, TSqlTaggedConstants.MultipleTriggerEvent,
                TSqlTaggedConstants.WithAppend, TSqlTaggedConstants.Assignment, TSqlTaggedConstants.AtomicLanguageSetting,
                TSqlTaggedConstants.BeginDialogToService, TSqlTaggedConstants.BeginDialogWith, TSqlTaggedConstants.BeginDialogWithElement,
                TSqlTaggedConstants.ChangeTableChangesArguments, TSqlTaggedConstants.ChangeTableVersionArguments, TSqlTaggedConstants.CheckEnableNoValidate,
                TSqlTaggedConstants.ClusteredNonClusteredKeyword, TSqlTaggedConstants.ColumnDefinitionTableHint, TSqlTaggedConstants.ColumnJsonPathHint,
                TSqlTaggedConstants.ColumnPointer, TSqlTaggedConstants.EqualDefault, TSqlTaggedConstants.ExprOrColumnPointer,
                TSqlTaggedConstants.IfExists, TSqlTaggedConstants.IndexPartition, TSqlTaggedConstants.KeywordEqualsExpr,
                TSqlTaggedConstants.MergeHint, TSqlTaggedConstants.OnContract, TSqlTaggedConstants.OverClause,
                TSqlTaggedConstants.PartitionAll, TSqlTaggedConstants.RangeOptionStatement, TSqlTaggedConstants.RollbackName,
                TSqlTaggedConstants.TableHintLimited, TSqlTaggedConstants.TableValueConstructor, TSqlTaggedConstants.TopClause,
                TSqlTaggedConstants.TransactionIsolationLevel, TSqlTaggedConstants.WithExprSequence, TSqlTaggedConstants.WithLog,
                TSqlTaggedConstants.WithMergeHint, TSqlTaggedConstants.WithNoDependents, TSqlTaggedConstants.WithTableHintLimitedClause,
                TSqlTaggedConstants.FullscanPersist, TSqlTaggedConstants.PersistSamplePercent, TSqlTaggedConstants.ResampleOnPartitions,
                TSqlTaggedConstants.SamplePersist, TSqlTaggedConstants.UpdateStatisticsName, TSqlTaggedConstants.UpdateStatisticsSeqName,
                TSqlTaggedConstants.UpdateStatisticsWith, TSqlTaggedConstants.UpdateStatisticsWithIncremental, TSqlTaggedConstants.UpdateStatisticsWithKeyword,
                TSqlTaggedConstants.UpdateStatisticsWithMaxop, TSqlTaggedConstants.UpdateStatisticsWithNorecompute, TSqlTaggedConstants.UpdateStatsStreamOption,
                TSqlTaggedConstants.CommaSeparatedTableHints, TSqlTaggedConstants.KeywordTableHint, TSqlTaggedConstants.OpenXmlWithTableNameClause,
                TSqlTaggedConstants.TableHints, TSqlTaggedConstants.WithTableHintClause
            ],
            [TSqlTaggedConstants.ForArgumentsCallsOptions, TSqlTaggedConstants.ForArgumentsOption],
            [TSqlTaggedConstants.AtomicLanguageSetting, TSqlTaggedConstants.TransactionIsolationLevel],
            [
                TSqlTaggedConstants.SetCursor, TSqlTaggedConstants.CompoundSetStatement, TSqlTaggedConstants.SetDateformatStatement,
                TSqlTaggedConstants.SetDeadlockPriority, TSqlTaggedConstants.SetIdentityInsertStatement, TSqlTaggedConstants.SetIsolationLevelStatement,
                TSqlTaggedConstants.SetLocalVariableStatement, TSqlTaggedConstants.SetStatisticsStatement, TSqlTaggedConstants.SetVariableMethod,
                TSqlTaggedConstants.SimpleSetStatement
            ],
            [TSqlTaggedConstants.BeginTransaction, TSqlTaggedConstants.CommitTransaction, TSqlTaggedConstants.SaveTransaction],
            [TSqlTaggedConstants.UpdateStatisticsName, TSqlTaggedConstants.UpdateStatisticsSeqName],
            [
                TSqlTaggedConstants.UpdateStatisticsWithIncremental, TSqlTaggedConstants.UpdateStatisticsWithKeyword,
                TSqlTaggedConstants.UpdateStatisticsWithMaxop, TSqlTaggedConstants.UpdateStatisticsWithNorecompute
            ],
            [
                TSqlTaggedConstants.FullscanPersist, TSqlTaggedConstants.ResampleOnPartitions,
                TSqlTaggedConstants.SamplePersist, TSqlTaggedConstants.UpdateStatsStreamOption
            ],
        ];

        // A flat run of variable-length records: a SqlTaggedConstants base tag, a count n, then n
        // TSqlTaggedConstants tags. AlterIndexAction, 7 and its seven tags fill indices 0 to 8, so
        // Compound is read at index 9, its count 211 at index 10, and its tags from index 11. Only
        // the counts mark record boundaries. A count that disagrees with its list shifts every
        // later record, so child tags get read as base tags. One tag may appear in several
        // records: TSqlTaggedConstants.AlterIndex appears under Compound, AlterIndex,
        // AlterStatement, DataDefinitionLanguage and Stat.
        int[] descendantsInfo =
        [
            SqlTaggedConstants.AlterIndexAction, 7,
                TSqlTaggedConstants.AbortAlterAction, TSqlTaggedConstants.DisableAlterAction, TSqlTaggedConstants.PauseAlterAction,
                TSqlTaggedConstants.RebuildAlterIndexAction, TSqlTaggedConstants.ReorganizeAlterAction, TSqlTaggedConstants.ResumeAlterAction,
                TSqlTaggedConstants.SetAlterAction,
            SqlTaggedConstants.Compound, 211,
                TSqlTaggedConstants.AbortAlterAction, TSqlTaggedConstants.DisableAlterAction, TSqlTaggedConstants.PauseAlterAction,
                TSqlTaggedConstants.RebuildAlterIndexAction, TSqlTaggedConstants.ReorganizeAlterAction, TSqlTaggedConstants.ResumeAlterAction,
                TSqlTaggedConstants.SetAlterAction, TSqlTaggedConstants.AlterIndex, TSqlTaggedConstants.AlterPartitionFunction,
                TSqlTaggedConstants.AlterPartitionScheme, TSqlTaggedConstants.AlterSchemaTransfer, TSqlTaggedConstants.AlterAssembly,
                TSqlTaggedConstants.AlterDatabase, TSqlTaggedConstants.AlterDatabaseScoped, TSqlTaggedConstants.AlterLoginStatement,
                TSqlTaggedConstants.WithAlterLoginOption, TSqlTaggedConstants.AddIndexClause, TSqlTaggedConstants.AlterColumnAddDropColumnMaskedOption,
                TSqlTaggedConstants.AlterColumnAddDropColumnProperty, TSqlTaggedConstants.AlterColumnDataType, TSqlTaggedConstants.AlterColumnDefinition,
                TSqlTaggedConstants.WithOnlineClause, TSqlTaggedConstants.AddTableElement, TSqlTaggedConstants.AlterTableEnableDisableTracking,
                TSqlTaggedConstants.CheckConstraintAction, TSqlTaggedConstants.DefaultColumnConstraint, TSqlTaggedConstants.DropColumnDefinition,
                TSqlTaggedConstants.DropTableConstraintDefinition, TSqlTaggedConstants.EnableDisableFileTableNamespaceAction, TSqlTaggedConstants.EnableDisableTrigger,
                TSqlTaggedConstants.GeneratedAlwaysAddClause, TSqlTaggedConstants.RebuildAlterCompound, TSqlTaggedConstants.RebuildAlterTableAction,
                TSqlTaggedConstants.SetAlterTableAction, TSqlTaggedConstants.SwitchAlterTableAction, TSqlTaggedConstants.BackupDatabase,
                TSqlTaggedConstants.BulkInsert, TSqlTaggedConstants.CreateAssembly, TSqlTaggedConstants.CreateExternalDataSource,
                TSqlTaggedConstants.CreateExternalFileFormat, TSqlTaggedConstants.CreateFulltextCatalog, TSqlTaggedConstants.InlineOption,
                TSqlTaggedConstants.CreateIndex, TSqlTaggedConstants.CreateIndexKind, TSqlTaggedConstants.CreateLoginStatement,
                TSqlTaggedConstants.CreatePartitionFunction, TSqlTaggedConstants.CreatePartitionScheme, TSqlTaggedConstants.CreateProcedureStart,
                TSqlTaggedConstants.EncryptionOption, TSqlTaggedConstants.ExecuteOption, TSqlTaggedConstants.ExternalNameOption,
                TSqlTaggedConstants.ForReplicationClause, TSqlTaggedConstants.NativeCompilationOption, TSqlTaggedConstants.ProcedureParameter,
                TSqlTaggedConstants.RecompileOption, TSqlTaggedConstants.SchemaBindingOption, TSqlTaggedConstants.WithProcedureOption,
                TSqlTaggedConstants.CheckColumnConstraint, TSqlTaggedConstants.GeneratedAsRow, TSqlTaggedConstants.UniqueColumnConstraint,
                TSqlTaggedConstants.UniqueIndexColumnConstraint, TSqlTaggedConstants.ColumnSetDefinition, TSqlTaggedConstants.FileStreamOnOption,
                TSqlTaggedConstants.TextImageOn, TSqlTaggedConstants.WithTableOption, TSqlTaggedConstants.TableIndex,
                TSqlTaggedConstants.PeriodSystemTime, TSqlTaggedConstants.TableElementList, TSqlTaggedConstants.UniqueConstraintDefinition,
                TSqlTaggedConstants.UniqueIndexConstraintDefinition, TSqlTaggedConstants.CreateTypeFromBody, TSqlTaggedConstants.CreateUser,
                TSqlTaggedConstants.OrAlter, TSqlTaggedConstants.ViewWithClause, TSqlTaggedConstants.CreateXmlSchemaCollection,
                TSqlTaggedConstants.CursorDynamism, TSqlTaggedConstants.CursorForwardScroll, TSqlTaggedConstants.Close,
                TSqlTaggedConstants.Deallocate, TSqlTaggedConstants.FetchStatement, TSqlTaggedConstants.Open,
                TSqlTaggedConstants.DbccStatement, TSqlTaggedConstants.DropAssembly, TSqlTaggedConstants.DropDatabase,
                TSqlTaggedConstants.DropIndex, TSqlTaggedConstants.DropProcedureStart, TSqlTaggedConstants.DropRoute,
                TSqlTaggedConstants.DropSynonym, TSqlTaggedConstants.DropTrigger, TSqlTaggedConstants.DropType,
                TSqlTaggedConstants.IndexOnObject, TSqlTaggedConstants.ExecuteAsBody, TSqlTaggedConstants.ExecuteAtBody,
                TSqlTaggedConstants.ExecuteBody, TSqlTaggedConstants.ExecuteOpenDataSourceBody, TSqlTaggedConstants.ExecuteStringBody,
                TSqlTaggedConstants.AtNameExpr, TSqlTaggedConstants.ContainsPredicate, TSqlTaggedConstants.DotSingleNameExpr,
                TSqlTaggedConstants.ExprAlias, TSqlTaggedConstants.QualifiedNameExpr, TSqlTaggedConstants.SingleNameExpr,
                TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.DenyStatement, TSqlTaggedConstants.InsertBodyStatement,
                TSqlTaggedConstants.InsertIntoBodyStatement, TSqlTaggedConstants.InsertIntoExecute, TSqlTaggedConstants.InsertIntoValues,
                TSqlTaggedConstants.InsertionTargetVariable, TSqlTaggedConstants.AtName, TSqlTaggedConstants.DotSimpleName,
                TSqlTaggedConstants.SysName, TSqlTaggedConstants.RestoreDatabaseBase, TSqlTaggedConstants.RestoreVerifyOnly,
                TSqlTaggedConstants.DefaultCache, TSqlTaggedConstants.CloseMasterKey, TSqlTaggedConstants.CloseSymmetricKey,
                TSqlTaggedConstants.OpenMasterKey, TSqlTaggedConstants.OpenSymmetricKey, TSqlTaggedConstants.RaiserrorStatement,
                TSqlTaggedConstants.EndConversationStatement, TSqlTaggedConstants.ReceiveStatement, TSqlTaggedConstants.WaitFor,
                TSqlTaggedConstants.ConnectionConstraint, TSqlTaggedConstants.DefaultConstraintDefinition, TSqlTaggedConstants.CreateOrAlterTriggerStart,
                TSqlTaggedConstants.ForActionTime, TSqlTaggedConstants.TriggerOnAllServerClause, TSqlTaggedConstants.TriggerOnDatabaseClause,
                TSqlTaggedConstants.AsDataTypePostArgument, TSqlTaggedConstants.AtomicBlock, TSqlTaggedConstants.AtomicBlockWith,
                TSqlTaggedConstants.AuthorizationName, TSqlTaggedConstants.BeginDialogStatement, TSqlTaggedConstants.ChangeTableFunctionCall,
                TSqlTaggedConstants.CheckConstraintDefinition, TSqlTaggedConstants.CheckpointStat, TSqlTaggedConstants.CreateStatisticsStatement,
                TSqlTaggedConstants.CrossOuterApplyClause, TSqlTaggedConstants.CursorProperties, TSqlTaggedConstants.DataTypeArgument,
                TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall, TSqlTaggedConstants.DoubleDotIdentifier,
                TSqlTaggedConstants.EmptyStat, TSqlTaggedConstants.ForArguments, TSqlTaggedConstants.ForClause,
                TSqlTaggedConstants.ForSystemTimeAll, TSqlTaggedConstants.ForSystemTimeContainedIn, TSqlTaggedConstants.InsertionTargetTableValuedFunctionCall,
                TSqlTaggedConstants.LabeledMultiStat, TSqlTaggedConstants.LanguageArgument, TSqlTaggedConstants.LinenoStatement,
                TSqlTaggedConstants.LocalVariableAssignExpression, TSqlTaggedConstants.LocalVariableDeclare, TSqlTaggedConstants.MergeSetQuery,
                TSqlTaggedConstants.MergeStatement, TSqlTaggedConstants.NaturalQualifiedJoin, TSqlTaggedConstants.NextValueExpr,
                TSqlTaggedConstants.OdbcEscapeSpecifier, TSqlTaggedConstants.OdbcScalarFunction, TSqlTaggedConstants.OpenDataSourceTableFactor,
                TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.OptionClause, TSqlTaggedConstants.OrderBy,
                TSqlTaggedConstants.ParenthesizedSelect, TSqlTaggedConstants.Print, TSqlTaggedConstants.ProcedureCall,
                TSqlTaggedConstants.ReconfigureStatement, TSqlTaggedConstants.RenameObjectStatement, TSqlTaggedConstants.ReturnsTableType,
                TSqlTaggedConstants.RevertStatement, TSqlTaggedConstants.RoutineBody, TSqlTaggedConstants.SelectBody,
                TSqlTaggedConstants.SendStatement, TSqlTaggedConstants.SessionSettings, TSqlTaggedConstants.SessionSettingsArgument,
                TSqlTaggedConstants.SetUserStatement, TSqlTaggedConstants.SignedNumericELiteral, TSqlTaggedConstants.Stat,
                TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.ThrowStatement, TSqlTaggedConstants.TransactionIsolationLevelSnapshot,
                TSqlTaggedConstants.TryCatchStatement, TSqlTaggedConstants.UpdateTableValuedFunctionCall, TSqlTaggedConstants.Updatetext,
                TSqlTaggedConstants.UseStatement, TSqlTaggedConstants.VariableFactor, TSqlTaggedConstants.WithPartitionsClause,
                TSqlTaggedConstants.XmlNameSpaceCTE, TSqlTaggedConstants.DateTimes, TSqlTaggedConstants.DateTimeType,
                TSqlTaggedConstants.SimpleDataType, TSqlTaggedConstants.UserDefinedType, TSqlTaggedConstants.XmlType,
                TSqlTaggedConstants.UpdateSetArgumentElement, TSqlTaggedConstants.UpdateSetExprElement, TSqlTaggedConstants.UpdateStatement,
                TSqlTaggedConstants.UpdateTargetName, TSqlTaggedConstants.UpdateOptionsClauseOption, TSqlTaggedConstants.UpdateOutputClauseOption,
                TSqlTaggedConstants.UpdateStatisticsStatement, TSqlTaggedConstants.OnPartitionOrExpr, TSqlTaggedConstants.CursorLocalGlobal,
                TSqlTaggedConstants.CursorReadScroll, TSqlTaggedConstants.BinaryOperation, TSqlTaggedConstants.UnaryExpr,
                TSqlTaggedConstants.Compound, TSqlTaggedConstants.ForArgumentsMode, TSqlTaggedConstants.SetStatement,
                TSqlTaggedConstants.Transaction,
            SqlTaggedConstants.AlterIndex, 1,
                TSqlTaggedConstants.AlterIndex,
            SqlTaggedConstants.AlterStatement, 1,
                TSqlTaggedConstants.AlterIndex,
            SqlTaggedConstants.DataDefinitionLanguage, 27,
                TSqlTaggedConstants.AlterIndex, TSqlTaggedConstants.AlterPartitionFunction, TSqlTaggedConstants.AlterPartitionScheme,
                TSqlTaggedConstants.AlterSchemaTransfer, TSqlTaggedConstants.AlterAssembly, TSqlTaggedConstants.AlterDatabase,
                TSqlTaggedConstants.AlterDatabaseScoped, TSqlTaggedConstants.AlterLoginStatement, TSqlTaggedConstants.CreateAssembly,
                TSqlTaggedConstants.CreateExternalDataSource, TSqlTaggedConstants.CreateExternalFileFormat, TSqlTaggedConstants.CreateFulltextCatalog,
                TSqlTaggedConstants.CreateIndex, TSqlTaggedConstants.CreateLoginStatement, TSqlTaggedConstants.CreatePartitionFunction,
                TSqlTaggedConstants.CreatePartitionScheme, TSqlTaggedConstants.CreateUser, TSqlTaggedConstants.CreateXmlSchemaCollection,
                TSqlTaggedConstants.DropAssembly, TSqlTaggedConstants.DropDatabase, TSqlTaggedConstants.DropIndex,
                TSqlTaggedConstants.DropRoute, TSqlTaggedConstants.DropSynonym, TSqlTaggedConstants.DropTrigger,
                TSqlTaggedConstants.DropType, TSqlTaggedConstants.CreateStatisticsStatement, TSqlTaggedConstants.RenameObjectStatement,
            SqlTaggedConstants.Stat, 70,
                TSqlTaggedConstants.AlterIndex, TSqlTaggedConstants.AlterPartitionFunction, TSqlTaggedConstants.AlterPartitionScheme,
                TSqlTaggedConstants.AlterSchemaTransfer, TSqlTaggedConstants.AlterAssembly, TSqlTaggedConstants.AlterDatabase,
                TSqlTaggedConstants.AlterDatabaseScoped, TSqlTaggedConstants.AlterLoginStatement, TSqlTaggedConstants.BackupDatabase,
                TSqlTaggedConstants.BulkInsert, TSqlTaggedConstants.CreateAssembly, TSqlTaggedConstants.CreateExternalDataSource,
                TSqlTaggedConstants.CreateExternalFileFormat, TSqlTaggedConstants.CreateFulltextCatalog, TSqlTaggedConstants.CreateIndex,
                TSqlTaggedConstants.CreateLoginStatement, TSqlTaggedConstants.CreatePartitionFunction, TSqlTaggedConstants.CreatePartitionScheme,
                TSqlTaggedConstants.CreateUser, TSqlTaggedConstants.CreateXmlSchemaCollection, TSqlTaggedConstants.Close,
                TSqlTaggedConstants.Deallocate, TSqlTaggedConstants.FetchStatement, TSqlTaggedConstants.Open,
                TSqlTaggedConstants.DbccStatement, TSqlTaggedConstants.DropAssembly, TSqlTaggedConstants.DropDatabase,
                TSqlTaggedConstants.DropIndex, TSqlTaggedConstants.DropRoute, TSqlTaggedConstants.DropSynonym,
                TSqlTaggedConstants.DropTrigger, TSqlTaggedConstants.DropType, TSqlTaggedConstants.DenyStatement,
                TSqlTaggedConstants.RestoreDatabaseBase, TSqlTaggedConstants.RestoreVerifyOnly, TSqlTaggedConstants.CloseMasterKey,
                TSqlTaggedConstants.CloseSymmetricKey, TSqlTaggedConstants.OpenMasterKey, TSqlTaggedConstants.OpenSymmetricKey,
                TSqlTaggedConstants.RaiserrorStatement, TSqlTaggedConstants.EndConversationStatement, TSqlTaggedConstants.ReceiveStatement,
                TSqlTaggedConstants.WaitFor, TSqlTaggedConstants.BeginDialogStatement, TSqlTaggedConstants.CheckpointStat,
                TSqlTaggedConstants.CreateStatisticsStatement, TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall,
                TSqlTaggedConstants.EmptyStat, TSqlTaggedConstants.LabeledMultiStat, TSqlTaggedConstants.LinenoStatement,
                TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.MergeStatement, TSqlTaggedConstants.ParenthesizedSelect,
                TSqlTaggedConstants.Print, TSqlTaggedConstants.ProcedureCall, TSqlTaggedConstants.ReconfigureStatement,
                TSqlTaggedConstants.RenameObjectStatement, TSqlTaggedConstants.RevertStatement, TSqlTaggedConstants.SendStatement,
                TSqlTaggedConstants.SetUserStatement, TSqlTaggedConstants.Stat, TSqlTaggedConstants.ThrowStatement,
                TSqlTaggedConstants.TryCatchStatement, TSqlTaggedConstants.Updatetext, TSqlTaggedConstants.UseStatement,
                TSqlTaggedConstants.UpdateStatement, TSqlTaggedConstants.UpdateStatisticsStatement, TSqlTaggedConstants.SetStatement,
                TSqlTaggedConstants.Transaction,
            SqlTaggedConstants.AlterTableAction, 10,
                TSqlTaggedConstants.AddIndexClause, TSqlTaggedConstants.AlterColumnDefinition, TSqlTaggedConstants.AddTableElement,
                TSqlTaggedConstants.AlterTableEnableDisableTracking, TSqlTaggedConstants.CheckConstraintAction, TSqlTaggedConstants.EnableDisableFileTableNamespaceAction,
                TSqlTaggedConstants.EnableDisableTrigger, TSqlTaggedConstants.RebuildAlterTableAction, TSqlTaggedConstants.SetAlterTableAction,
                TSqlTaggedConstants.SwitchAlterTableAction,
            SqlTaggedConstants.AlterColumnAction, 3,
                TSqlTaggedConstants.AlterColumnAddDropColumnMaskedOption, TSqlTaggedConstants.AlterColumnAddDropColumnProperty, TSqlTaggedConstants.AlterColumnDataType,
            SqlTaggedConstants.AlterColumnDefinition, 1,
                TSqlTaggedConstants.AlterColumnDefinition,
            SqlTaggedConstants.AddTableElement, 1,
                TSqlTaggedConstants.AddTableElement,
            SqlTaggedConstants.DefaultColumnConstraint, 1,
                TSqlTaggedConstants.DefaultColumnConstraint,
            SqlTaggedConstants.ColumnConstraint, 4,
                TSqlTaggedConstants.DefaultColumnConstraint, TSqlTaggedConstants.CheckColumnConstraint, TSqlTaggedConstants.UniqueColumnConstraint,
                TSqlTaggedConstants.UniqueIndexColumnConstraint,
            SqlTaggedConstants.DropColumnDefinition, 1,
                TSqlTaggedConstants.DropColumnDefinition,
            SqlTaggedConstants.DropTableElement, 2,
                TSqlTaggedConstants.DropColumnDefinition, TSqlTaggedConstants.DropTableConstraintDefinition,
            SqlTaggedConstants.DropTableConstraintDefinition, 1,
                TSqlTaggedConstants.DropTableConstraintDefinition,
            SqlTaggedConstants.TableElement, 3,
                TSqlTaggedConstants.GeneratedAlwaysAddClause, TSqlTaggedConstants.ColumnSetDefinition, TSqlTaggedConstants.TableIndex,
            SqlTaggedConstants.Atom, 6,
                TSqlTaggedConstants.Keyword, TSqlTaggedConstants.Punctuator, TSqlTaggedConstants.BracketedIdent,
                TSqlTaggedConstants.StringLiteralAliasIdent, TSqlTaggedConstants.Operator, TSqlTaggedConstants.TypeAliasKeyword,
            SqlTaggedConstants.DataManipulationLanguage, 8,
                TSqlTaggedConstants.BulkInsert, TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall,
                TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.MergeStatement, TSqlTaggedConstants.ParenthesizedSelect,
                TSqlTaggedConstants.UpdateStatement, TSqlTaggedConstants.UpdateStatisticsStatement,
            SqlTaggedConstants.CreateIndex, 1,
                TSqlTaggedConstants.CreateIndex,
            SqlTaggedConstants.CreateIndexProperties, 1,
                TSqlTaggedConstants.CreateIndexKind,
            SqlTaggedConstants.ProcedureStart, 2,
                TSqlTaggedConstants.CreateProcedureStart, TSqlTaggedConstants.DropProcedureStart,
            SqlTaggedConstants.ParameterDeclaration, 1,
                TSqlTaggedConstants.ProcedureParameter,
            SqlTaggedConstants.CheckColumnConstraint, 1,
                TSqlTaggedConstants.CheckColumnConstraint,
            SqlTaggedConstants.GeneratedAsRow, 1,
                TSqlTaggedConstants.GeneratedAsRow,
            SqlTaggedConstants.GeneratedClauseValue, 1,
                TSqlTaggedConstants.GeneratedAsRow,
            SqlTaggedConstants.UniqueColumnConstraint, 2,
                TSqlTaggedConstants.UniqueColumnConstraint, TSqlTaggedConstants.UniqueIndexColumnConstraint,
            SqlTaggedConstants.PeriodSystemTime, 1,
                TSqlTaggedConstants.PeriodSystemTime,
            SqlTaggedConstants.PeriodSpecification, 1,
                TSqlTaggedConstants.PeriodSystemTime,
            SqlTaggedConstants.TableElementList, 1,
                TSqlTaggedConstants.TableElementList,
            SqlTaggedConstants.TableContentsSource, 1,
                TSqlTaggedConstants.TableElementList,
            SqlTaggedConstants.UniqueConstraintDefinition, 2,
                TSqlTaggedConstants.UniqueConstraintDefinition, TSqlTaggedConstants.UniqueIndexConstraintDefinition,
            SqlTaggedConstants.TableConstraint, 5,
                TSqlTaggedConstants.UniqueConstraintDefinition, TSqlTaggedConstants.UniqueIndexConstraintDefinition, TSqlTaggedConstants.ConnectionConstraint,
                TSqlTaggedConstants.DefaultConstraintDefinition, TSqlTaggedConstants.CheckConstraintDefinition,
            SqlTaggedConstants.CreateTypeBaseBody, 1,
                TSqlTaggedConstants.CreateTypeFromBody,
            SqlTaggedConstants.StartOption, 1,
                TSqlTaggedConstants.OrAlter,
            SqlTaggedConstants.ViewSpecification, 1,
                TSqlTaggedConstants.ViewWithClause,
            SqlTaggedConstants.CursorOption, 4,
                TSqlTaggedConstants.CursorDynamism, TSqlTaggedConstants.CursorForwardScroll, TSqlTaggedConstants.CursorLocalGlobal,
                TSqlTaggedConstants.CursorReadScroll,
            SqlTaggedConstants.CloseStatement, 1,
                TSqlTaggedConstants.Close,
            SqlTaggedConstants.FetchStatement, 1,
                TSqlTaggedConstants.FetchStatement,
            SqlTaggedConstants.OpenStatement, 1,
                TSqlTaggedConstants.Open,
            SqlTaggedConstants.DropIndex, 1,
                TSqlTaggedConstants.DropIndex,
            SqlTaggedConstants.DropStatement, 1,
                TSqlTaggedConstants.DropIndex,
            SqlTaggedConstants.DropSynonym, 1,
                TSqlTaggedConstants.DropSynonym,
            SqlTaggedConstants.DropTrigger, 1,
                TSqlTaggedConstants.DropTrigger,
            SqlTaggedConstants.IndexOnObject, 1,
                TSqlTaggedConstants.IndexOnObject,
            SqlTaggedConstants.ExecuteBody, 5,
                TSqlTaggedConstants.ExecuteAsBody, TSqlTaggedConstants.ExecuteAtBody, TSqlTaggedConstants.ExecuteBody,
                TSqlTaggedConstants.ExecuteOpenDataSourceBody, TSqlTaggedConstants.ExecuteStringBody,
            SqlTaggedConstants.ExprName, 4,
                TSqlTaggedConstants.AtNameExpr, TSqlTaggedConstants.DotSingleNameExpr, TSqlTaggedConstants.QualifiedNameExpr,
                TSqlTaggedConstants.SingleNameExpr,
            SqlTaggedConstants.Expr, 14,
                TSqlTaggedConstants.AtNameExpr, TSqlTaggedConstants.ContainsPredicate, TSqlTaggedConstants.DotSingleNameExpr,
                TSqlTaggedConstants.ExprAlias, TSqlTaggedConstants.QualifiedNameExpr, TSqlTaggedConstants.SingleNameExpr,
                TSqlTaggedConstants.DataTypeArgument, TSqlTaggedConstants.LanguageArgument, TSqlTaggedConstants.LocalVariableAssignExpression,
                TSqlTaggedConstants.NextValueExpr, TSqlTaggedConstants.OdbcScalarFunction, TSqlTaggedConstants.SignedNumericELiteral,
                TSqlTaggedConstants.BinaryOperation, TSqlTaggedConstants.UnaryExpr,
            SqlTaggedConstants.Predicate, 1,
                TSqlTaggedConstants.ContainsPredicate,
            SqlTaggedConstants.ExprAliasBase, 1,
                TSqlTaggedConstants.ExprAlias,
            SqlTaggedConstants.QualifiedNameExprBase, 1,
                TSqlTaggedConstants.QualifiedNameExpr,
            SqlTaggedConstants.TableFactor, 6,
                TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.ChangeTableFunctionCall, TSqlTaggedConstants.OpenDataSourceTableFactor,
                TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.VariableFactor,
            SqlTaggedConstants.TableReference, 6,
                TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.ChangeTableFunctionCall, TSqlTaggedConstants.OpenDataSourceTableFactor,
                TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.VariableFactor,
            SqlTaggedConstants.FromElement, 6,
                TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.ChangeTableFunctionCall, TSqlTaggedConstants.OpenDataSourceTableFactor,
                TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.VariableFactor,
            SqlTaggedConstants.DataControlPrivileges, 1,
                TSqlTaggedConstants.DenyStatement,
            SqlTaggedConstants.DataControlLanguage, 1,
                TSqlTaggedConstants.DenyStatement,
            SqlTaggedConstants.InsertStatementBody, 2,
                TSqlTaggedConstants.InsertBodyStatement, TSqlTaggedConstants.InsertIntoBodyStatement,
            SqlTaggedConstants.InsertIntoBody, 1,
                TSqlTaggedConstants.InsertIntoBodyStatement,
            SqlTaggedConstants.InsertIntoValues, 2,
                TSqlTaggedConstants.InsertIntoExecute, TSqlTaggedConstants.InsertIntoValues,
            SqlTaggedConstants.InsertionTarget, 2,
                TSqlTaggedConstants.InsertionTargetVariable, TSqlTaggedConstants.InsertionTargetTableValuedFunctionCall,
            SqlTaggedConstants.Name, 4,
                TSqlTaggedConstants.AtName, TSqlTaggedConstants.DotSimpleName, TSqlTaggedConstants.SysName,
                TSqlTaggedConstants.DoubleDotIdentifier,
            SqlTaggedConstants.Ident, 2,
                TSqlTaggedConstants.BracketedIdent, TSqlTaggedConstants.StringLiteralAliasIdent,
            SqlTaggedConstants.CacheIdentityOption, 1,
                TSqlTaggedConstants.DefaultCache,
            SqlTaggedConstants.BasicSequenceGeneratorOption, 1,
                TSqlTaggedConstants.DefaultCache,
            SqlTaggedConstants.CreateTriggerStart, 1,
                TSqlTaggedConstants.CreateOrAlterTriggerStart,
            SqlTaggedConstants.TriggerStart, 1,
                TSqlTaggedConstants.CreateOrAlterTriggerStart,
            SqlTaggedConstants.ActionTime, 1,
                TSqlTaggedConstants.ForActionTime,
            SqlTaggedConstants.BaseTriggerOnClause, 2,
                TSqlTaggedConstants.TriggerOnAllServerClause, TSqlTaggedConstants.TriggerOnDatabaseClause,
            SqlTaggedConstants.CheckConstraintDefinition, 1,
                TSqlTaggedConstants.CheckConstraintDefinition,
            SqlTaggedConstants.CrossOuterApplyClause, 1,
                TSqlTaggedConstants.CrossOuterApplyClause,
            SqlTaggedConstants.JoinElement, 2,
                TSqlTaggedConstants.CrossOuterApplyClause, TSqlTaggedConstants.NaturalQualifiedJoin,
            SqlTaggedConstants.CursorProperties, 1,
                TSqlTaggedConstants.CursorProperties,
            SqlTaggedConstants.ArgumentBase, 2,
                TSqlTaggedConstants.DataTypeArgument, TSqlTaggedConstants.LanguageArgument,
            SqlTaggedConstants.DeleteStatement, 1,
                TSqlTaggedConstants.Delete,
            SqlTaggedConstants.Delete, 2,
                TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall,
            SqlTaggedConstants.SelectBodyClause, 3,
                TSqlTaggedConstants.ForClause, TSqlTaggedConstants.OptionClause, TSqlTaggedConstants.OrderBy,
            SqlTaggedConstants.ForKeywordTime, 2,
                TSqlTaggedConstants.ForSystemTimeAll, TSqlTaggedConstants.ForSystemTimeContainedIn,
            SqlTaggedConstants.BaseLabeledStat, 1,
                TSqlTaggedConstants.LabeledMultiStat,
            SqlTaggedConstants.LocalVariableDeclare, 1,
                TSqlTaggedConstants.LocalVariableDeclare,
            SqlTaggedConstants.SetQuery, 2,
                TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.ParenthesizedSelect,
            SqlTaggedConstants.Query, 2,
                TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.ParenthesizedSelect,
            SqlTaggedConstants.MergeStatement, 1,
                TSqlTaggedConstants.MergeStatement,
            SqlTaggedConstants.NaturalQualifiedJoin, 1,
                TSqlTaggedConstants.NaturalQualifiedJoin,
            SqlTaggedConstants.NextValueExpr, 1,
                TSqlTaggedConstants.NextValueExpr,
            SqlTaggedConstants.EscapeSpecifier, 1,
                TSqlTaggedConstants.OdbcEscapeSpecifier,
            SqlTaggedConstants.OrderBy, 1,
                TSqlTaggedConstants.OrderBy,
            SqlTaggedConstants.ReturnsType, 1,
                TSqlTaggedConstants.ReturnsTableType,
            SqlTaggedConstants.TransactionControlLanguage, 1,
                TSqlTaggedConstants.RevertStatement,
            SqlTaggedConstants.RoutineBody, 1,
                TSqlTaggedConstants.RoutineBody,
            SqlTaggedConstants.SelectBody, 1,
                TSqlTaggedConstants.SelectBody,
            SqlTaggedConstants.SignedNumericLiteral, 1,
                TSqlTaggedConstants.SignedNumericELiteral,
            SqlTaggedConstants.LiteralExpr, 1,
                TSqlTaggedConstants.SignedNumericELiteral,
            SqlTaggedConstants.IsolationLevel, 1,
                TSqlTaggedConstants.TransactionIsolationLevelSnapshot,
            SqlTaggedConstants.UpdateTarget, 2,
                TSqlTaggedConstants.UpdateTableValuedFunctionCall, TSqlTaggedConstants.UpdateTargetName,
            SqlTaggedConstants.WithElement, 1,
                TSqlTaggedConstants.XmlNameSpaceCTE,
            SqlTaggedConstants.DateTime, 1,
                TSqlTaggedConstants.DateTimes,
            SqlTaggedConstants.DateTimeType, 1,
                TSqlTaggedConstants.DateTimeType,
            SqlTaggedConstants.DataType, 4,
                TSqlTaggedConstants.DateTimeType, TSqlTaggedConstants.SimpleDataType, TSqlTaggedConstants.UserDefinedType,
                TSqlTaggedConstants.XmlType,
            SqlTaggedConstants.SimpleDataType, 1,
                TSqlTaggedConstants.SimpleDataType,
            SqlTaggedConstants.TypeAliasKeywordBase, 1,
                TSqlTaggedConstants.TypeAliasKeyword,
            SqlTaggedConstants.Keyword, 1,
                TSqlTaggedConstants.TypeAliasKeyword,
            SqlTaggedConstants.UserDefinedType, 1,
                TSqlTaggedConstants.UserDefinedType,
            SqlTaggedConstants.UpdateSetElement, 2,
                TSqlTaggedConstants.UpdateSetArgumentElement, TSqlTaggedConstants.UpdateSetExprElement,
            SqlTaggedConstants.UpdateSetExprElement, 1,
                TSqlTaggedConstants.UpdateSetExprElement,
            SqlTaggedConstants.UpdateStatement, 1,
                TSqlTaggedConstants.UpdateStatement,
            SqlTaggedConstants.UpdateTargetName, 1,
                TSqlTaggedConstants.UpdateTargetName,
            SqlTaggedConstants.UpdateOption, 2,
                TSqlTaggedConstants.UpdateOptionsClauseOption, TSqlTaggedConstants.UpdateOutputClauseOption,
        ];

        // The compound names, spelled like the TSqlTaggedConstants members without any prefix, in
        // the same order as the single-tag entries that open compoundSets. The loop below stores
        // each name's position here as its map value. That makes this order the only link between
        // a name and its compoundSets entry. Reordering this list without reordering compoundSets
        // in the same way would make the two stop lining up by index. The trailing comma after the
        // last name is allowed by collection-expression syntax and adds no element.
        string[] compoundNames =
        [
            "AbortAlterAction", "DisableAlterAction", "PauseAlterAction", "RebuildAlterIndexAction", "ReorganizeAlterAction",
            "ResumeAlterAction", "SetAlterAction", "AlterIndex", "AlterPartitionFunction", "AlterPartitionScheme",
            "AlterSchemaTransfer", "TransferEntityType", "AlterAssembly", "AlterAssemblyAddFile", "AlterAssemblyDropFile",
            "AlterAssemblyFrom", "AlterAssemblyWith", "AssemblyFile", "AssemblyPermissionSetOption", "AssemblyUncheckedDataOption",
            "AssemblyVisibilityOption", "AcceleratedRecovery", "AutoCleanup", "AutoCreateStatistics", "AutomaticTuning",
            "ChangeRetention", "ChangeTracking", "ChangeTrackingOnOff", "ChangeTrackingOptionList", "CleanupPolicy",
            "CompatibilityLevelOption", "Containment", "CursorDefault", "DefaultLanguageOption", "DelayedDurability",
            "DirectoryNameOption", "FederatedService", "FileStreamOption", "IncrementalOnOff", "KeywordEqualNumber",
            "ModeCopyOnly", "NonTransactedAccess", "ParameterizationOption", "PersistentVersion", "QueryCapturePolicy",
            "QueryCapturePolicyOptionList", "QueryStoreClear", "QueryStoreKeywordEqual", "QueryStoreList", "QueryStoreNumber",
            "QueryStoreOff", "QueryStoreOn", "QueryStoreOption", "RecoveryOption", "RemoteDataArchiveOption",
            "RemoteDataArchiveServer", "ServerCredential", "SetEncryptionOption", "SetKeywordOnOff", "SetKeywordOption",
            "SuspendForSnapshot", "TargetRecoveryTime", "TwoDigitYear", "AlterDatabase", "AlterDatabaseCollateName",
            "AlterDatabaseScoped", "AlterScopedSetValue", "ClearProcedureCache", "DbUserAccessOption", "ForSecondary",
            "ModifyDatabaseName", "NoWait", "RollbackAfterValue", "RollbackImmediate", "ScopedConfigurationSetOption",
            "SetOptionKeywordExpr", "SetOptionSpecWithTermination", "WithTermination", "AddDropCredential", "AlterLoginStatement",
            "CheckOnOff", "NoCredential", "OldPassword", "PasswordOption", "SetOptionAssign",
            "SetPassword", "StatusOption", "WithAlterLoginOption", "AlterRoleMember", "AlterRoleWithName",
            "AddClusteredBody", "AddFileGroupBody", "AddIndexClause", "AddNonClusteredBody", "BucketClause",
            "HashBucketClause", "NonClusteredClause", "NonClusteredHashBucketClause", "AlterColumnAddDropColumnMaskedOption", "AlterColumnAddDropColumnProperty",
            "AlterColumnDataType", "AlterColumnDefinition", "WithOnlineClause", "DataDeletionBody", "DeletionRetentionPeriod",
            "FilterColumn", "HistoryRetentionPeriod", "SystemVersioningBody", "AddTableElement", "AlterTableEnableDisableTracking",
            "CheckConstraintAction", "DefaultColumnConstraint", "DropColumnDefinition", "DropTableConstraintDefinition", "EnableDisableFileTableNamespaceAction",
            "EnableDisableTrigger", "GeneratedAlwaysAddClause", "GeneratedAlwaysColumnConstraints", "GeneratedAlwaysColumnData", "GeneratedAlwaysColumnValues",
            "NameSequence", "PartitionAlterTableClause", "RebuildAlterCompound", "RebuildAlterTableAction", "SetAlterTableAction",
            "SwitchAlterTableAction", "TableOptionLockEscalation", "WaitAtLowPriority", "WithCheckNoCheck", "WithLowPriorityLockWait",
            "WithTrackColumnsClause", "WithValues", "BackupDatabase", "BackupWithClause", "MirrorToClause",
            "ToBackupDevice", "WithDifferential", "BitwiseExclusiveOr", "Is", "BulkInsert",
            "BulkWith", "NameExprBulkOption", "OrderBulkOption", "AssemblyPermissionSet", "CreateAssembly",
            "DatabaseFileSpec", "DatabaseSnapshotClause", "CreateExternalDataSource", "CreateExternalFileFormat", "ExternalDataSourceCredential",
            "ExternalDataSourceLocation", "ExternalDataSourcePushdown", "ExternalDataSourceType", "ExternalFileFormatOptions", "ExternalFileFormatType",
            "FileFormatOptionItem", "TableOptionDataSource", "TableOptionExternalLocation", "TableOptionFileFormat", "TableOptionRejectType",
            "TableOptionRejectValue", "CreateFulltextCatalog", "FulltextCatalogAccentSensitivity", "FulltextCatalogAsDefault", "FulltextCatalogFilegroup",
            "FulltextCatalogPath", "InlineOption", "CreateIndex", "CreateIndexKind", "IncludeColumns",
            "IndexUsingClause", "CreateLoginStatement", "CreatePartitionFunction", "CreatePartitionScheme", "CreateProcedureStart",
            "EncryptionOption", "ExecuteOption", "ExternalNameOption", "ForReplicationClause", "NativeCompilationOption",
            "ProcedureParameter", "RecompileOption", "SchemaBindingOption", "WithProcedureOption", "AsExpressionColumnOption",
            "CheckColumnConstraint", "ColumnEncryptedOption", "ColumnIndex", "ColumnMaskedOption", "ColumnOptionKeyword",
            "DataCompression", "EncryptionTypeEquals", "FileStreamOn", "FillFactor", "GeneratedAsRow",
            "IndexOptionCompressionDelay", "IndexOptionDataCompression", "IndexOptionFillfactor", "IndexOptionOnOff", "IndexOptionValue",
            "IndexOptionValueList", "IndexOptionXMLCompression", "MaxdopIndexOption", "MaxDurationOption", "MoveToIndexOption",
            "NotForReplicationOption", "OnFileGroupDefault", "OnlineIndexOption", "OnPartitions", "OnPartitionSchema",
            "PartitionsItem", "PersistedColumnOption", "UniqueColumnConstraint", "UniqueIndexColumnConstraint", "WithFillFactor",
            "WithIndexOption", "XMLCompression", "ColumnSetDefinition", "FileStreamOnOption", "TextImageOn",
            "WithTableOption", "TableIndex", "TableIndexColumnItem", "DataConsistencyCheck", "HistoryTable",
            "OffMigrationState", "OnTableStretchOptions", "RetentionValue", "TableOptionClusteredIndex", "TableOptionDataCompression",
            "TableOptionDataDeletion", "TableOptionDistribution", "TableOptionFileTable", "TableOptionHeap", "TableOptionMemoryOptimized",
            "TableOptionPartition", "TableOptionRemote", "TableOptionSystemVersioning", "TableStretchOptions", "AsFileTable",
            "PeriodSystemTime", "TableElementList", "UniqueConstraintDefinition", "UniqueIndexConstraintDefinition", "CreateTypeFromBody",
            "AllowEncryptedValue", "CreateUser", "DefaultLanguage", "DefaultSchemaName", "ExternalProvider",
            "ForOrFromLogin", "WithLimitedOptions", "WithoutLogin", "OrAlter", "ViewAttributeItem",
            "ViewWithClause", "CreateXmlSchemaCollection", "CursorDynamism", "CursorForwardScroll", "CursorGlobal",
            "CursorLocal", "CursorOptimistic", "CursorReadOnly", "CursorScroll", "SetCursor",
            "Close", "Deallocate", "FetchStatement", "Open", "DbccStatement",
            "DbccWithClause", "DropAssembly", "DropDatabase", "DropIndex", "DropProcedureStart",
            "DropRoute", "DropSynonym", "DropTrigger", "DropType", "IndexOnObject",
            "ContextSpecification", "CookieInto", "ExecuteAsBody", "ExecuteAtBody", "ExecuteBody",
            "ExecuteOpenDataSourceBody", "ExecuteProcedureArg", "ExecuteRecompileOption", "ExecuteResultSetOption", "ExecuteSpExecSqlBody",
            "ExecuteStringBody", "ModuleName", "NoRevert", "ResultSetsDefinitionColumn", "ResultSetsDefinitionForXml",
            "ResultSetsDefinitionObject", "ResultSetsDefinitionType", "ResultSetsNone", "ResultSetsUndefined", "WithExecuteClause",
            "AtNameExpr", "ContainsAllColumns", "ContainsColumn", "ContainsColumnList", "ContainsLanguage",
            "ContainsPredicate", "ContainsProperty", "DotSingleNameExpr", "ExprAlias", "QualifiedNameExpr",
            "SingleNameExpr", "DmlTableFactor", "DmlTableFactorSource", "TableSampleClause", "ConnectSqlPermission",
            "DenyStatement", "ObjectNamePrivileges", "PermissionValue", "SinglePermissionKeyword", "TakeOwnerShipPermission",
            "ViewChangeTrackingPermission", "ViewDefinitionPermission", "ForceSeekHint", "IndexHint", "NameExprTableHint",
            "NoExpandHint", "NoExpandValue", "StandAloneTableHint", "GroupHint", "NameExprQueryHint",
            "OptimizeForQueryHint", "OptimizeForUnknown", "OptimizeForVariable", "OptimizeForVariableItem", "TableQueryHint",
            "UnionJoinHint", "UseHintName", "UsePlanN", "QueryHintOption", "InsertBodyStatement",
            "InsertIntoBodyStatement", "InsertIntoExecute", "InsertIntoValues", "InsertionTargetVariable", "AtName",
            "DotSimpleName", "SysName", "LegacyNotGt", "LegacyNotLt", "NotGreaterThan",
            "NotLessThan", "ScopeResolution", "FileFilegroupOption", "FileOrFilegroups", "FilePasswordRestoreOption",
            "FilestreamWithOption", "FromBackupDevice", "MoveTo", "MoveToSequence", "PointInTimeWithOption",
            "RecoveryOptionKeyword", "RestoreBody", "RestoreDatabaseBase", "RestoreDatabasePages", "RestoreOption",
            "RestoreOptionKeyword", "RestoreOptionKeywordEquals", "RestoreOptionStats", "RestoreVerifyOnly", "ServiceBrokerWithOption",
            "StandByClause", "WithRestoreOption", "DefaultCache", "ElseIfStartDefinition", "AllSymmetricKeys",
            "CertificateDecryptionMechanism", "CloseMasterKey", "CloseSymmetricKey", "OpenMasterKey", "OpenSymmetricKey",
            "PasswordDecryptionMechanism", "SymmetricKeyDecryptionMechanism", "WithPassword", "RaiserrorStatement", "WithRaiserrorOption",
            "RevokeClassType", "EndConversationStatement", "EndConversationWith", "ErrorDescription", "ReceiveStatement",
            "WaitFor", "WaitForStatementGetConversationGroup", "WaitForStatementReceive", "WaitForTimeOrDelay", "WithCleanupStatement",
            "ConnectionClause", "ConnectionConstraint", "DefaultConstraintDefinition", "CreateOrAlterTriggerStart", "EnableDisableTriggerStatement",
            "ForActionTime", "LogonTriggerClause", "MultipleTriggerEvent", "TriggerOnAllServerClause", "TriggerOnDatabaseClause",
            "WithAppend", "AsDataTypePostArgument", "Assignment", "AtomicBlock", "AtomicBlockWith",
            "AtomicLanguageSetting", "AuthorizationName", "BeginDialogStatement", "BeginDialogToService", "BeginDialogWith",
            "BeginDialogWithElement", "BeginTransaction", "ChangeTableChangesArguments", "ChangeTableFunctionCall", "ChangeTableVersionArguments",
            "CheckConstraintDefinition", "CheckEnableNoValidate", "CheckpointStat", "ClusteredNonClusteredKeyword", "ColumnDefinitionTableHint",
            "ColumnJsonPathHint", "ColumnPointer", "CommitTransaction", "CompoundSetStatement", "CreateStatisticsStatement",
            "CrossOuterApplyClause", "CursorProperties", "DataTypeArgument", "Delete", "DeleteTableValuedFunctionCall",
            "DoubleDotIdentifier", "EmptyStat", "EqualDefault", "ExprOrColumnPointer", "ForArguments",
            "ForArgumentsCallsOptions", "ForArgumentsOption", "ForClause", "ForSystemTimeAll", "ForSystemTimeContainedIn",
            "IfExists", "IndexPartition", "InsertionTargetTableValuedFunctionCall", "KeywordEqualsExpr", "LabeledMultiStat",
            "LanguageArgument", "LinenoStatement", "LocalVariableAssignExpression", "LocalVariableDeclare", "MergeHint",
            "MergeSetQuery", "MergeStatement", "NaturalQualifiedJoin", "NextValueExpr", "OdbcEscapeSpecifier",
            "OdbcScalarFunction", "OnContract", "OpenDataSourceTableFactor", "OpenRowsetBulkFunctionCall", "OptionClause",
            "OrderBy", "OverClause", "ParenthesizedSelect", "PartitionAll", "Print",
            "ProcedureCall", "RangeOptionStatement", "ReconfigureStatement", "RenameObjectStatement", "ReturnsTableType",
            "RevertStatement", "RollbackName", "RoutineBody", "SaveTransaction", "SelectBody",
            "SendStatement", "SessionSettings", "SessionSettingsArgument", "SetDateformatStatement", "SetDeadlockPriority",
            "SetIdentityInsertStatement", "SetIsolationLevelStatement", "SetLocalVariableStatement", "SetStatisticsStatement", "SetUserStatement",
            "SetVariableMethod", "SignedNumericELiteral", "SimpleSetStatement", "Stat", "TableHintLimited",
            "TableValueConstructor", "TableValueConstructorTableFactor", "ThrowStatement", "TopClause", "TransactionIsolationLevel",
            "TransactionIsolationLevelSnapshot", "TryCatchStatement", "UpdateTableValuedFunctionCall", "Updatetext", "UseStatement",
            "VariableFactor", "WithExprSequence", "WithLog", "WithMergeHint", "WithNoDependents",
            "WithPartitionsClause", "XmlNameSpaceCTE", "DateTimes", "DateTimeType", "SimpleDataType",
            "UserDefinedType", "XmlType", "UpdateSetArgumentElement", "UpdateSetExprElement", "UpdateStatement",
            "UpdateTargetName", "WithTableHintLimitedClause", "UpdateOptionsClauseOption", "UpdateOutputClauseOption", "FullscanPersist",
            "PersistSamplePercent", "ResampleOnPartitions", "SamplePersist", "UpdateStatisticsName", "UpdateStatisticsSeqName",
            "UpdateStatisticsStatement", "UpdateStatisticsWith", "UpdateStatisticsWithIncremental", "UpdateStatisticsWithKeyword", "UpdateStatisticsWithMaxop",
            "UpdateStatisticsWithNorecompute", "UpdateStatsStreamOption", "CommaSeparatedTableHints", "KeywordTableHint", "OpenXmlWithTableNameClause",
            "TableHints", "WithTableHintClause",
        ];

        // A name-to-index lookup built from compoundNames. The parameterless Dictionary
        // constructor uses the default string comparer, which is ordinal and case-sensitive. So
        // "alterindex" finds nothing while "AlterIndex" finds 7. No capacity is preset; the
        // dictionary grows as the loop adds entries.
        var compoundMap = new Dictionary<string, int>();
        // Walks the names in array order, so each stored value equals the name's position.
        // "AbortAlterAction" gets 0, "SetAlterAction" gets 6 and "AlterIndex" gets 7. These are
        // the same indices those tags hold as single-tag entries at the head of compoundSets.
        for (var i = 0; i < compoundNames.Length; i++)
        {
            // Unlike the indexer, Add throws ArgumentException when the key is already present. A
            // repeated name in compoundNames therefore fails here, while the setup is being built,
            // instead of silently keeping only the later index.
            compoundMap.Add(compoundNames[i], i);
        }

        // An out parameter must be definitely assigned before its fields can be written. default
        // gives every field its zero value: null for references, zero or false for values. Any
        // LanguageSetup field not assigned below keeps that value.
        setup = default;
        // Links the dialect to the ANSI SQL services object held in SqlLanguageServices.Instance
        // at the moment this line runs. The base tags that head each descendantsInfo record come
        // from that language's SqlTaggedConstants.
        setup.Parent = SqlLanguageServices.Instance;
        // A fixed literal, not computed from any of the tables above. Growing or shrinking those
        // tables leaves it unchanged.
        setup.Extent = 1;
        // Also a fixed literal, not derived from the tag tables. Adding a tag constant elsewhere
        // does not change it.
        setup.LastNodeType = 608;
        // These fields store references to the local arrays, not copies, and the locals go out of
        // scope on return. After this method the setup holds the only references to the outer
        // arrays. The shared empty inner array is the exception, since it is the runtime's cached
        // instance.
        setup.CompoundSets = compoundSets;
        // Stored in its flat record form. The setup receives the raw counts and tags, not a parsed
        // structure, so the record layout described above is part of what the setup hands on.
        setup.DescendantsInfo = descendantsInfo;
        // Both the names array and the map built from it are stored, so a compound can be looked
        // up by index or by name. They agree only because both come from the same array in this
        // call.
        setup.CompoundNames = compoundNames;
        setup.CompoundMap = compoundMap;
        // Stored as a field of its own. None of the entries of compoundNames includes it, and it
        // differs from the "TransactSQL" string returned by InitName.
        setup.Prefix = "TSql";
        // Returns a reference to the caller's out variable itself. Without [UnscopedRef] on the
        // parameter the compiler rejects this line, because out parameters are implicitly scoped
        // and may not escape the method by ref.
        return ref setup;
    }

    /// <summary>
    /// A single line-comment marker, the double hyphen used by Transact-SQL. ImmutableArray.Create
    /// with one argument builds a new one-element array on each call. Because the result is
    /// immutable, a caller cannot add a second marker to the returned value.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks() => ImmutableArray.Create("--");

    /// <summary>
    /// One block-comment pair, given as a tuple of the opening marker then the closing marker. The
    /// returned array has exactly one element, so this is the only block-comment form offered here.
    /// </summary>
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks() =>
        ImmutableArray.Create(("/*", "*/"));

    /// <summary>
    /// Returns the double hyphen in both of the first two positions and a null reference in the
    /// third. Code that reads this tuple gets no string for the third slot.
    /// </summary>
    protected override (string, string, string) InitCommentedAstMarks() =>
        ("--", "--", null);

    /// <summary>
    /// Builds the finder with two boolean flags and then the characters it is given. These are
    /// carriage return, line feed, U+0085 NEXT LINE, U+2028 LINE SEPARATOR and U+2029 PARAGRAPH
    /// SEPARATOR. The type is written with its full namespace because no using directive in this
    /// file imports Miberia.Common.Text. The target-typed new creates a fresh finder on every call.
    /// </summary>
    protected override Miberia.Common.Text.EolFinder CreateEolFinder() =>
        new(true, true, '\r', '\n', '\u0085', '\u2028', '\u2029');

    /// <summary>
    /// Performs this dialect's registration and returns a Nil, so the call can be assigned to
    /// InitToken inside the static constructor. A static constructor runs at most once per
    /// application domain, so this registration happens at most once through that path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // Passes a fixed literal. Like the numbers in CreateLanguageSetup, it is not derived from
        // the tag tables in this class, so changing those tables does not adjust it.
        RegisterNonCompoundCount(67);
        // Returns default(Nil). The value carries nothing; it only gives the static constructor
        // something to store in InitToken.
        return default;
    }

    /// <summary>
    /// Creates a new TSqlTemplateReader on every call. Unlike the template below, no reader is
    /// cached in this class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new TSqlTemplateReader();

    /// <summary>
    /// Loads the pretty-printer template lazily. The first call reads "TSqlTemplate.pp" through
    /// ReadTemplate, with TSqlPrettyPrinter as the type argument, and caches the result in
    /// template. Later calls return the cached value without reading the file again. The ??=
    /// operator performs the read only while template is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
        template ??= ReadTemplate<TSqlPrettyPrinter>("TSqlTemplate.pp");

    /// <summary>
    /// A hook for a change to the language set. It calls the static TSqlPrettyPrinter.Reset and
    /// does nothing else. The printer is therefore reset each time the base class invokes this
    /// hook.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        TSqlPrettyPrinter.Reset();
    }

    /// <summary>
    /// Reads TSqlPrettyPrinter.Instance on every access instead of storing it here. The property
    /// yields whatever that member holds at the moment of the read, including after Reset has run.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => TSqlPrettyPrinter.Instance;

    /// <summary>
    /// An explicit static constructor runs once, before the first use of the type. The runtime
    /// serializes it across threads. Declaring it also keeps the type from being marked
    /// beforefieldinit, so this code does not run earlier than that first use.
    /// </summary>
    // Added: the callers (node classes, TSqlEmit, the parser) read Instance and InitToken, which the
    // first commit's halves of this class assign but do not declare (the form of SqlLanguageServices).
    public static TSqlLanguageServices Instance;
    /// <summary>
    /// Holds the Nil returned by Init. Its value carries nothing. Assigning it in the static
    /// constructor is what makes Init run, and it runs there after Instance has been set.
    /// </summary>
    internal static Nil InitToken;

    /// <summary>
    /// The two assignments run in the order written. Instance is created first and Init then
    /// registers the count, so code reached from Init can already read Instance.
    /// </summary>
    static TSqlLanguageServices()
    {
        // Creating the object runs the LanguageServices base constructor first, then this class's
        // own initialisation. The resulting object is what later reads of Instance return.
        Instance = new TSqlLanguageServices();
        // Runs Init once Instance exists and stores its Nil result. An exception thrown here makes
        // the type's static initialisation fail, and later uses of the type then throw
        // TypeInitializationException.
        InitToken = Init();
    }
}
