/*
 * Sets up the Transact-SQL dialect for the language-services framework. It gives the language
 * name, the comment markers and the line-end characters, and builds the tables that number the
 * dialect's AST node types and group them. CreateLanguageSetup fills one LanguageSetup with four
 * parallel structures: per-index tag sets, a flat list of base tags and their T-SQL members, the
 * compound names, and the reverse name map. The ANSI SQL services are set as parent. Pretty
 * printing goes to TSqlPrettyPrinter and to a template read once from "TSqlTemplate.pp". The
 * static constructor creates the shared Instance and then runs Init, which records 67 non-compound
 * node types. The tables expect 517 compound types at indices 0 to 516, followed by those 67, so
 * the last node type is 583.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.Transact.Sql.Tools.PrettyPrinter;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlLanguageServices : LanguageServices
    {
        /// <summary>
        /// Supplies the dialect's name to the LanguageServices base through its Init* override
        /// pattern, in place of a name passed to a constructor. The base reads the value through
        /// this override, so the string is the only thing to change if the dialect is to be
        /// reported under another name.
        /// </summary>
        protected override string InitName => "TransactSQL";

        /// <summary>
        /// Gives the line-comment markers as an immutable array. It holds the single "--" entry, so
        /// a comment opened by that mark runs to the end of the line. A new marker only needs one
        /// more element, because the base receives the whole array.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks()
            => ImmutableArray.Create("--");

        protected override ImmutableArray<(string beg, string end)> InitBlockCommentMarks()
            => ImmutableArray.Create<(string beg, string end)>(("/*", "*/"));

        /// <summary>
        /// Sets the marks used when an AST is written out commented. blockBegin and lineDelim are
        /// both "--", and blockEnd is null, so no closing mark is given. Each line of commented
        /// output starts with its own line-comment mark, because "--" only lasts to the end of its
        /// line and cannot enclose a multi-line block.
        /// </summary>
        protected override (string blockBegin, string lineDelim, string blockEnd) InitCommentedAstMarks()
            => ("--", "--", null);

        /// <summary>
        /// Builds the end-of-line finder. The characters are carriage return, line feed, NEL
        /// (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH SEPARATOR (U+2029), so line counting
        /// also breaks on the Unicode separators and not only on CR and LF. The two leading boolean
        /// flags are passed as they stand to EolFinder.
        /// </summary>
        protected override EolFinder CreateEolFinder()
            => new EolFinder(true, true
                , '\x0D', '\x0A', '\x0085', '\u2028', '\u2029'
                );

        /// <summary>
        /// Builds the complete node-type description of the dialect and writes it into the caller's
        /// variable. It also returns a ref to that same variable. [UnscopedRef] on the out
        /// parameter is what lets the method use `return ref setup`; out parameters are scoped by
        /// default, and the compiler rejects returning a reference to one without the attribute.
        /// The four local tables are indexed alike, so adding a node type means editing every one
        /// of them at the matching index, plus LastNodeType and the count passed in Init.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // One shared empty array used for the sets that have no members. It appears at two of
            // the later slots of compoundSets, 599 and 608. Array.Empty<int>() returns a cached
            // instance, so reusing it allocates nothing extra.
            var noLeft = Array.Empty<int>();

            // Jagged array of tag sets, one per index. Indices 0 to 516 each hold only the tag of
            // the compound whose name sits at the same index in compoundNames; for example, index
            // 128 holds BitwiseExclusiveOr and compoundNames[128] is "BitwiseExclusiveOr". Indices
            // 517 to 583 hold one tag each for the 67 non-compound types, AddDropKeyword through
            // TypeAliasKeyword. From 584 to 619 come sets with several members, such as
            // BeginTransaction, CommitTransaction and SaveTransaction together. The order is
            // significant: moving an entry changes the index that every other table uses for it.
            var compoundSets = new int[][]
            { new[] { TSqlTaggedConstants.AbortAlterAction } // 0: compound
            , new[] { TSqlTaggedConstants.DisableAlterAction } // 1: compound
            , new[] { TSqlTaggedConstants.PauseAlterAction } // 2: compound
            , new[] { TSqlTaggedConstants.RebuildAlterIndexAction } // 3: compound
            , new[] { TSqlTaggedConstants.ReorganizeAlterAction } // 4: compound
            , new[] { TSqlTaggedConstants.ResumeAlterAction } // 5: compound
            , new[] { TSqlTaggedConstants.SetAlterAction } // 6: compound
            , new[] { TSqlTaggedConstants.AlterIndex } // 7: compound
            , new[] { TSqlTaggedConstants.AlterPartitionFunction }
            , new[] { TSqlTaggedConstants.AlterPartitionScheme }
            , new[] { TSqlTaggedConstants.AlterSchemaTransfer }
            , new[] { TSqlTaggedConstants.TransferEntityType }
            , new[] { TSqlTaggedConstants.AcceleratedRecovery }
            , new[] { TSqlTaggedConstants.AutoCleanup }
            , new[] { TSqlTaggedConstants.AutoCreateStatistics }
            , new[] { TSqlTaggedConstants.AutomaticTuning }
            , new[] { TSqlTaggedConstants.ChangeRetention }
            , new[] { TSqlTaggedConstants.ChangeTracking }
            , new[] { TSqlTaggedConstants.ChangeTrackingOnOff }
            , new[] { TSqlTaggedConstants.ChangeTrackingOptionList }
            , new[] { TSqlTaggedConstants.CleanupPolicy }
            , new[] { TSqlTaggedConstants.CompatibilityLevelOption }
            , new[] { TSqlTaggedConstants.Containment }
            , new[] { TSqlTaggedConstants.CursorDefault }
            , new[] { TSqlTaggedConstants.DefaultLanguageOption }
            , new[] { TSqlTaggedConstants.DelayedDurability }
            , new[] { TSqlTaggedConstants.DirectoryNameOption }
            , new[] { TSqlTaggedConstants.FederatedService }
            , new[] { TSqlTaggedConstants.FileStreamOption }
            , new[] { TSqlTaggedConstants.IncrementalOnOff }
            , new[] { TSqlTaggedConstants.KeywordEqualNumber }
            , new[] { TSqlTaggedConstants.ModeCopyOnly }
            , new[] { TSqlTaggedConstants.NonTransactedAccess }
            , new[] { TSqlTaggedConstants.ParameterizationOption }
            , new[] { TSqlTaggedConstants.PersistentVersion }
            , new[] { TSqlTaggedConstants.QueryCapturePolicy }
            , new[] { TSqlTaggedConstants.QueryCapturePolicyOptionList }
            , new[] { TSqlTaggedConstants.QueryStoreClear }
            , new[] { TSqlTaggedConstants.QueryStoreKeywordEqual }
            , new[] { TSqlTaggedConstants.QueryStoreList }
            , new[] { TSqlTaggedConstants.QueryStoreNumber }
            , new[] { TSqlTaggedConstants.QueryStoreOff }
            , new[] { TSqlTaggedConstants.QueryStoreOn }
            , new[] { TSqlTaggedConstants.QueryStoreOption }
            , new[] { TSqlTaggedConstants.RecoveryOption }
            , new[] { TSqlTaggedConstants.RemoteDataArchiveOption }
            , new[] { TSqlTaggedConstants.RemoteDataArchiveServer }
            , new[] { TSqlTaggedConstants.ServerCredential }
            , new[] { TSqlTaggedConstants.SetEncryptionOption }
            , new[] { TSqlTaggedConstants.SetKeywordOnOff }
            , new[] { TSqlTaggedConstants.SetKeywordOption }
            , new[] { TSqlTaggedConstants.SuspendForSnapshot }
            , new[] { TSqlTaggedConstants.TargetRecoveryTime }
            , new[] { TSqlTaggedConstants.TwoDigitYear }
            , new[] { TSqlTaggedConstants.AlterDatabase }
            , new[] { TSqlTaggedConstants.AlterDatabaseCollateName }
            , new[] { TSqlTaggedConstants.AlterDatabaseScoped }
            , new[] { TSqlTaggedConstants.AlterScopedSetValue }
            , new[] { TSqlTaggedConstants.ClearProcedureCache }
            , new[] { TSqlTaggedConstants.DbUserAccessOption }
            , new[] { TSqlTaggedConstants.ForSecondary }
            , new[] { TSqlTaggedConstants.ModifyDatabaseName }
            , new[] { TSqlTaggedConstants.NoWait }
            , new[] { TSqlTaggedConstants.RollbackAfterValue }
            , new[] { TSqlTaggedConstants.RollbackImmediate }
            , new[] { TSqlTaggedConstants.ScopedConfigurationSetOption }
            , new[] { TSqlTaggedConstants.SetOptionKeywordExpr }
            , new[] { TSqlTaggedConstants.SetOptionSpecWithTermination }
            , new[] { TSqlTaggedConstants.WithTermination }
            , new[] { TSqlTaggedConstants.AddDropCredential }
            , new[] { TSqlTaggedConstants.AlterLoginStatement }
            , new[] { TSqlTaggedConstants.CheckOnOff }
            , new[] { TSqlTaggedConstants.NoCredential }
            , new[] { TSqlTaggedConstants.OldPassword }
            , new[] { TSqlTaggedConstants.PasswordOption }
            , new[] { TSqlTaggedConstants.SetOptionAssign }
            , new[] { TSqlTaggedConstants.SetPassword }
            , new[] { TSqlTaggedConstants.StatusOption }
            , new[] { TSqlTaggedConstants.WithAlterLoginOption }
            , new[] { TSqlTaggedConstants.AlterRoleMember }
            , new[] { TSqlTaggedConstants.AlterRoleWithName }
            , new[] { TSqlTaggedConstants.AddClusteredBody }
            , new[] { TSqlTaggedConstants.AddFileGroupBody }
            , new[] { TSqlTaggedConstants.AddIndexClause }
            , new[] { TSqlTaggedConstants.AddNonClusteredBody }
            , new[] { TSqlTaggedConstants.BucketClause }
            , new[] { TSqlTaggedConstants.HashBucketClause }
            , new[] { TSqlTaggedConstants.NonClusteredClause }
            , new[] { TSqlTaggedConstants.NonClusteredHashBucketClause }
            , new[] { TSqlTaggedConstants.AlterColumnAddDropColumnMaskedOption }
            , new[] { TSqlTaggedConstants.AlterColumnAddDropColumnProperty }
            , new[] { TSqlTaggedConstants.AlterColumnDataType }
            , new[] { TSqlTaggedConstants.AlterColumnDefinition }
            , new[] { TSqlTaggedConstants.WithOnlineClause }
            , new[] { TSqlTaggedConstants.DataDeletionBody }
            , new[] { TSqlTaggedConstants.DeletionRetentionPeriod }
            , new[] { TSqlTaggedConstants.FilterColumn }
            , new[] { TSqlTaggedConstants.HistoryRetentionPeriod }
            , new[] { TSqlTaggedConstants.SystemVersioningBody }
            , new[] { TSqlTaggedConstants.AddTableElement }
            , new[] { TSqlTaggedConstants.AlterTableEnableDisableTracking }
            , new[] { TSqlTaggedConstants.CheckConstraintAction }
            , new[] { TSqlTaggedConstants.DefaultColumnConstraint }
            , new[] { TSqlTaggedConstants.DropColumnDefinition }
            , new[] { TSqlTaggedConstants.DropTableConstraintDefinition }
            , new[] { TSqlTaggedConstants.EnableDisableFileTableNamespaceAction }
            , new[] { TSqlTaggedConstants.EnableDisableTrigger }
            , new[] { TSqlTaggedConstants.GeneratedAlwaysAddClause }
            , new[] { TSqlTaggedConstants.GeneratedAlwaysColumnConstraints }
            , new[] { TSqlTaggedConstants.GeneratedAlwaysColumnData }
            , new[] { TSqlTaggedConstants.GeneratedAlwaysColumnValues }
            , new[] { TSqlTaggedConstants.NameSequence }
            , new[] { TSqlTaggedConstants.PartitionAlterTableClause }
            , new[] { TSqlTaggedConstants.RebuildAlterCompound }
            , new[] { TSqlTaggedConstants.RebuildAlterTableAction }
            , new[] { TSqlTaggedConstants.SetAlterTableAction }
            , new[] { TSqlTaggedConstants.SwitchAlterTableAction }
            , new[] { TSqlTaggedConstants.TableOptionLockEscalation }
            , new[] { TSqlTaggedConstants.WaitAtLowPriority }
            , new[] { TSqlTaggedConstants.WithCheckNoCheck }
            , new[] { TSqlTaggedConstants.WithLowPriorityLockWait }
            , new[] { TSqlTaggedConstants.WithTrackColumnsClause }
            , new[] { TSqlTaggedConstants.WithValues }
            , new[] { TSqlTaggedConstants.BackupDatabase }
            , new[] { TSqlTaggedConstants.BackupWithClause }
            , new[] { TSqlTaggedConstants.MirrorToClause }
            , new[] { TSqlTaggedConstants.ToBackupDevice }
            , new[] { TSqlTaggedConstants.WithDifferential }
            , new[] { TSqlTaggedConstants.BitwiseExclusiveOr }
            , new[] { TSqlTaggedConstants.Is }
            , new[] { TSqlTaggedConstants.BulkInsert }
            , new[] { TSqlTaggedConstants.BulkWith }
            , new[] { TSqlTaggedConstants.NameExprBulkOption }
            , new[] { TSqlTaggedConstants.OrderBulkOption }
            , new[] { TSqlTaggedConstants.AssemblyPermissionSet }
            , new[] { TSqlTaggedConstants.CreateAssembly }
            , new[] { TSqlTaggedConstants.CreateExternalDataSource }
            , new[] { TSqlTaggedConstants.CreateExternalFileFormat }
            , new[] { TSqlTaggedConstants.ExternalDataSourceCredential }
            , new[] { TSqlTaggedConstants.ExternalDataSourceLocation }
            , new[] { TSqlTaggedConstants.ExternalDataSourcePushdown }
            , new[] { TSqlTaggedConstants.ExternalDataSourceType }
            , new[] { TSqlTaggedConstants.ExternalFileFormatOptions }
            , new[] { TSqlTaggedConstants.ExternalFileFormatType }
            , new[] { TSqlTaggedConstants.FileFormatOptionItem }
            , new[] { TSqlTaggedConstants.TableOptionDataSource }
            , new[] { TSqlTaggedConstants.TableOptionExternalLocation }
            , new[] { TSqlTaggedConstants.TableOptionFileFormat }
            , new[] { TSqlTaggedConstants.TableOptionRejectType }
            , new[] { TSqlTaggedConstants.TableOptionRejectValue }
            , new[] { TSqlTaggedConstants.InlineOption }
            , new[] { TSqlTaggedConstants.CreateIndex }
            , new[] { TSqlTaggedConstants.CreateIndexKind }
            , new[] { TSqlTaggedConstants.IncludeColumns }
            , new[] { TSqlTaggedConstants.IndexUsingClause }
            , new[] { TSqlTaggedConstants.CreateLoginStatement }
            , new[] { TSqlTaggedConstants.CreatePartitionFunction }
            , new[] { TSqlTaggedConstants.CreatePartitionScheme }
            , new[] { TSqlTaggedConstants.CreateProcedureStart }
            , new[] { TSqlTaggedConstants.EncryptionOption }
            , new[] { TSqlTaggedConstants.ExecuteOption }
            , new[] { TSqlTaggedConstants.ExternalNameOption }
            , new[] { TSqlTaggedConstants.ForReplicationClause }
            , new[] { TSqlTaggedConstants.NativeCompilationOption }
            , new[] { TSqlTaggedConstants.ProcedureParameter }
            , new[] { TSqlTaggedConstants.RecompileOption }
            , new[] { TSqlTaggedConstants.SchemaBindingOption }
            , new[] { TSqlTaggedConstants.WithProcedureOption }
            , new[] { TSqlTaggedConstants.AsExpressionColumnOption }
            , new[] { TSqlTaggedConstants.CheckColumnConstraint }
            , new[] { TSqlTaggedConstants.ColumnEncryptedOption }
            , new[] { TSqlTaggedConstants.ColumnIndex }
            , new[] { TSqlTaggedConstants.ColumnMaskedOption }
            , new[] { TSqlTaggedConstants.ColumnOptionKeyword }
            , new[] { TSqlTaggedConstants.DataCompression }
            , new[] { TSqlTaggedConstants.EncryptionTypeEquals }
            , new[] { TSqlTaggedConstants.FileStreamOn }
            , new[] { TSqlTaggedConstants.FillFactor }
            , new[] { TSqlTaggedConstants.GeneratedAsRow }
            , new[] { TSqlTaggedConstants.IndexOptionCompressionDelay }
            , new[] { TSqlTaggedConstants.IndexOptionDataCompression }
            , new[] { TSqlTaggedConstants.IndexOptionFillfactor }
            , new[] { TSqlTaggedConstants.IndexOptionOnOff }
            , new[] { TSqlTaggedConstants.IndexOptionValue }
            , new[] { TSqlTaggedConstants.IndexOptionValueList }
            , new[] { TSqlTaggedConstants.IndexOptionXMLCompression }
            , new[] { TSqlTaggedConstants.MaxdopIndexOption }
            , new[] { TSqlTaggedConstants.MaxDurationOption }
            , new[] { TSqlTaggedConstants.MoveToIndexOption }
            , new[] { TSqlTaggedConstants.NotForReplicationOption }
            , new[] { TSqlTaggedConstants.OnFileGroupDefault }
            , new[] { TSqlTaggedConstants.OnlineIndexOption }
            , new[] { TSqlTaggedConstants.OnPartitions }
            , new[] { TSqlTaggedConstants.OnPartitionSchema }
            , new[] { TSqlTaggedConstants.PartitionsItem }
            , new[] { TSqlTaggedConstants.PersistedColumnOption }
            , new[] { TSqlTaggedConstants.UniqueColumnConstraint }
            , new[] { TSqlTaggedConstants.UniqueIndexColumnConstraint }
            , new[] { TSqlTaggedConstants.WithFillFactor }
            , new[] { TSqlTaggedConstants.WithIndexOption }
            , new[] { TSqlTaggedConstants.XMLCompression }
            , new[] { TSqlTaggedConstants.ColumnSetDefinition }
            , new[] { TSqlTaggedConstants.FileStreamOnOption }
            , new[] { TSqlTaggedConstants.TextImageOn }
            , new[] { TSqlTaggedConstants.WithTableOption }
            , new[] { TSqlTaggedConstants.TableIndex }
            , new[] { TSqlTaggedConstants.TableIndexColumnItem }
            , new[] { TSqlTaggedConstants.DataConsistencyCheck }
            , new[] { TSqlTaggedConstants.HistoryTable }
            , new[] { TSqlTaggedConstants.OffMigrationState }
            , new[] { TSqlTaggedConstants.OnTableStretchOptions }
            , new[] { TSqlTaggedConstants.RetentionValue }
            , new[] { TSqlTaggedConstants.TableOptionClusteredIndex }
            , new[] { TSqlTaggedConstants.TableOptionDataCompression }
            , new[] { TSqlTaggedConstants.TableOptionDataDeletion }
            , new[] { TSqlTaggedConstants.TableOptionDistribution }
            , new[] { TSqlTaggedConstants.TableOptionFileTable }
            , new[] { TSqlTaggedConstants.TableOptionHeap }
            , new[] { TSqlTaggedConstants.TableOptionMemoryOptimized }
            , new[] { TSqlTaggedConstants.TableOptionPartition }
            , new[] { TSqlTaggedConstants.TableOptionRemote }
            , new[] { TSqlTaggedConstants.TableOptionSystemVersioning }
            , new[] { TSqlTaggedConstants.TableStretchOptions }
            , new[] { TSqlTaggedConstants.AsFileTable }
            , new[] { TSqlTaggedConstants.PeriodSystemTime }
            , new[] { TSqlTaggedConstants.TableElementList }
            , new[] { TSqlTaggedConstants.UniqueConstraintDefinition }
            , new[] { TSqlTaggedConstants.UniqueIndexConstraintDefinition }
            , new[] { TSqlTaggedConstants.CreateTypeFromBody }
            , new[] { TSqlTaggedConstants.AllowEncryptedValue }
            , new[] { TSqlTaggedConstants.CreateUser }
            , new[] { TSqlTaggedConstants.DefaultLanguage }
            , new[] { TSqlTaggedConstants.DefaultSchemaName }
            , new[] { TSqlTaggedConstants.ExternalProvider }
            , new[] { TSqlTaggedConstants.ForOrFromLogin }
            , new[] { TSqlTaggedConstants.WithLimitedOptions }
            , new[] { TSqlTaggedConstants.OrAlter }
            , new[] { TSqlTaggedConstants.ViewAttributeItem }
            , new[] { TSqlTaggedConstants.ViewWithClause }
            , new[] { TSqlTaggedConstants.CreateXmlSchemaCollection }
            , new[] { TSqlTaggedConstants.CursorDynamism }
            , new[] { TSqlTaggedConstants.CursorForwardScroll }
            , new[] { TSqlTaggedConstants.CursorGlobal }
            , new[] { TSqlTaggedConstants.CursorLocal }
            , new[] { TSqlTaggedConstants.CursorOptimistic }
            , new[] { TSqlTaggedConstants.CursorReadOnly }
            , new[] { TSqlTaggedConstants.CursorScroll }
            , new[] { TSqlTaggedConstants.SetCursor }
            , new[] { TSqlTaggedConstants.Close }
            , new[] { TSqlTaggedConstants.Deallocate }
            , new[] { TSqlTaggedConstants.FetchStatement }
            , new[] { TSqlTaggedConstants.Open }
            , new[] { TSqlTaggedConstants.DbccStatement }
            , new[] { TSqlTaggedConstants.DbccWithClause }
            , new[] { TSqlTaggedConstants.DropAssembly }
            , new[] { TSqlTaggedConstants.DropDatabase }
            , new[] { TSqlTaggedConstants.DropIndex }
            , new[] { TSqlTaggedConstants.DropProcedureStart }
            , new[] { TSqlTaggedConstants.DropSynonym }
            , new[] { TSqlTaggedConstants.DropTrigger }
            , new[] { TSqlTaggedConstants.DropType }
            , new[] { TSqlTaggedConstants.IndexOnObject }
            , new[] { TSqlTaggedConstants.ContextSpecification }
            , new[] { TSqlTaggedConstants.CookieInto }
            , new[] { TSqlTaggedConstants.ExecuteAsBody }
            , new[] { TSqlTaggedConstants.ExecuteAtBody }
            , new[] { TSqlTaggedConstants.ExecuteBody }
            , new[] { TSqlTaggedConstants.ExecuteOpenDataSourceBody }
            , new[] { TSqlTaggedConstants.ExecuteProcedureArg }
            , new[] { TSqlTaggedConstants.ExecuteRecompileOption }
            , new[] { TSqlTaggedConstants.ExecuteResultSetOption }
            , new[] { TSqlTaggedConstants.ExecuteSpExecSqlBody }
            , new[] { TSqlTaggedConstants.ExecuteStringBody }
            , new[] { TSqlTaggedConstants.ModuleName }
            , new[] { TSqlTaggedConstants.NoRevert }
            , new[] { TSqlTaggedConstants.ResultSetsDefinitionColumn }
            , new[] { TSqlTaggedConstants.ResultSetsDefinitionForXml }
            , new[] { TSqlTaggedConstants.ResultSetsDefinitionObject }
            , new[] { TSqlTaggedConstants.ResultSetsDefinitionType }
            , new[] { TSqlTaggedConstants.ResultSetsNone }
            , new[] { TSqlTaggedConstants.ResultSetsUndefined }
            , new[] { TSqlTaggedConstants.WithExecuteClause }
            , new[] { TSqlTaggedConstants.AtNameExpr }
            , new[] { TSqlTaggedConstants.DotSingleNameExpr }
            , new[] { TSqlTaggedConstants.ExprAlias }
            , new[] { TSqlTaggedConstants.QualifiedNameExpr }
            , new[] { TSqlTaggedConstants.SingleNameExpr }
            , new[] { TSqlTaggedConstants.DmlTableFactor }
            , new[] { TSqlTaggedConstants.DmlTableFactorSource }
            , new[] { TSqlTaggedConstants.TableSampleClause }
            , new[] { TSqlTaggedConstants.ConnectSqlPermission }
            , new[] { TSqlTaggedConstants.DenyStatement }
            , new[] { TSqlTaggedConstants.ObjectNamePrivileges }
            , new[] { TSqlTaggedConstants.PermissionValue }
            , new[] { TSqlTaggedConstants.SinglePermissionKeyword }
            , new[] { TSqlTaggedConstants.TakeOwnerShipPermission }
            , new[] { TSqlTaggedConstants.ViewChangeTrackingPermission }
            , new[] { TSqlTaggedConstants.ViewDefinitionPermission }
            , new[] { TSqlTaggedConstants.ForceSeekHint }
            , new[] { TSqlTaggedConstants.IndexHint }
            , new[] { TSqlTaggedConstants.NameExprTableHint }
            , new[] { TSqlTaggedConstants.NoExpandHint }
            , new[] { TSqlTaggedConstants.NoExpandValue }
            , new[] { TSqlTaggedConstants.StandAloneTableHint }
            , new[] { TSqlTaggedConstants.GroupHint }
            , new[] { TSqlTaggedConstants.NameExprQueryHint }
            , new[] { TSqlTaggedConstants.OptimizeForQueryHint }
            , new[] { TSqlTaggedConstants.OptimizeForUnknown }
            , new[] { TSqlTaggedConstants.OptimizeForVariable }
            , new[] { TSqlTaggedConstants.OptimizeForVariableItem }
            , new[] { TSqlTaggedConstants.TableQueryHint }
            , new[] { TSqlTaggedConstants.UnionJoinHint }
            , new[] { TSqlTaggedConstants.UseHintName }
            , new[] { TSqlTaggedConstants.UsePlanN }
            , new[] { TSqlTaggedConstants.QueryHintOption }
            , new[] { TSqlTaggedConstants.InsertBodyStatement }
            , new[] { TSqlTaggedConstants.InsertIntoBodyStatement }
            , new[] { TSqlTaggedConstants.InsertIntoExecute }
            , new[] { TSqlTaggedConstants.InsertIntoValues }
            , new[] { TSqlTaggedConstants.InsertionTargetVariable }
            , new[] { TSqlTaggedConstants.AtName }
            , new[] { TSqlTaggedConstants.DotSimpleName }
            , new[] { TSqlTaggedConstants.SysName }
            , new[] { TSqlTaggedConstants.LegacyNotGt }
            , new[] { TSqlTaggedConstants.LegacyNotLt }
            , new[] { TSqlTaggedConstants.NotGreaterThan }
            , new[] { TSqlTaggedConstants.NotLessThan }
            , new[] { TSqlTaggedConstants.ScopeResolution }
            , new[] { TSqlTaggedConstants.FileFilegroupOption }
            , new[] { TSqlTaggedConstants.FileOrFilegroups }
            , new[] { TSqlTaggedConstants.FilePasswordRestoreOption }
            , new[] { TSqlTaggedConstants.FilestreamWithOption }
            , new[] { TSqlTaggedConstants.FromBackupDevice }
            , new[] { TSqlTaggedConstants.MoveTo }
            , new[] { TSqlTaggedConstants.MoveToSequence }
            , new[] { TSqlTaggedConstants.PointInTimeWithOption }
            , new[] { TSqlTaggedConstants.RecoveryOptionKeyword }
            , new[] { TSqlTaggedConstants.RestoreBody }
            , new[] { TSqlTaggedConstants.RestoreDatabaseBase }
            , new[] { TSqlTaggedConstants.RestoreDatabasePages }
            , new[] { TSqlTaggedConstants.RestoreOption }
            , new[] { TSqlTaggedConstants.RestoreOptionKeyword }
            , new[] { TSqlTaggedConstants.RestoreOptionKeywordEquals }
            , new[] { TSqlTaggedConstants.RestoreOptionStats }
            , new[] { TSqlTaggedConstants.RestoreVerifyOnly }
            , new[] { TSqlTaggedConstants.ServiceBrokerWithOption }
            , new[] { TSqlTaggedConstants.StandByClause }
            , new[] { TSqlTaggedConstants.WithRestoreOption }
            , new[] { TSqlTaggedConstants.DefaultCache }
            , new[] { TSqlTaggedConstants.ElseIfStartDefinition }
            , new[] { TSqlTaggedConstants.AllSymmetricKeys }
            , new[] { TSqlTaggedConstants.CertificateDecryptionMechanism }
            , new[] { TSqlTaggedConstants.CloseMasterKey }
            , new[] { TSqlTaggedConstants.CloseSymmetricKey }
            , new[] { TSqlTaggedConstants.OpenMasterKey }
            , new[] { TSqlTaggedConstants.OpenSymmetricKey }
            , new[] { TSqlTaggedConstants.PasswordDecryptionMechanism }
            , new[] { TSqlTaggedConstants.SymmetricKeyDecryptionMechanism }
            , new[] { TSqlTaggedConstants.WithPassword }
            , new[] { TSqlTaggedConstants.RaiserrorStatement }
            , new[] { TSqlTaggedConstants.WithRaiserrorOption }
            , new[] { TSqlTaggedConstants.RevokeClassType }
            , new[] { TSqlTaggedConstants.EndConversationStatement }
            , new[] { TSqlTaggedConstants.EndConversationWith }
            , new[] { TSqlTaggedConstants.ErrorDescription }
            , new[] { TSqlTaggedConstants.ReceiveStatement }
            , new[] { TSqlTaggedConstants.WaitFor }
            , new[] { TSqlTaggedConstants.WaitForStatementGetConversationGroup }
            , new[] { TSqlTaggedConstants.WaitForStatementReceive }
            , new[] { TSqlTaggedConstants.WaitForTimeOrDelay }
            , new[] { TSqlTaggedConstants.WithCleanupStatement }
            , new[] { TSqlTaggedConstants.ConnectionClause }
            , new[] { TSqlTaggedConstants.ConnectionConstraint }
            , new[] { TSqlTaggedConstants.DefaultConstraintDefinition }
            , new[] { TSqlTaggedConstants.CreateOrAlterTriggerStart }
            , new[] { TSqlTaggedConstants.EnableDisableTriggerStatement }
            , new[] { TSqlTaggedConstants.ForActionTime }
            , new[] { TSqlTaggedConstants.LogonTriggerClause }
            , new[] { TSqlTaggedConstants.MultipleTriggerEvent }
            , new[] { TSqlTaggedConstants.TriggerOnAllServerClause }
            , new[] { TSqlTaggedConstants.TriggerOnDatabaseClause }
            , new[] { TSqlTaggedConstants.WithAppend }
            , new[] { TSqlTaggedConstants.AsDataTypePostArgument }
            , new[] { TSqlTaggedConstants.Assignment }
            , new[] { TSqlTaggedConstants.AtomicBlock }
            , new[] { TSqlTaggedConstants.AtomicBlockWith }
            , new[] { TSqlTaggedConstants.AtomicLanguageSetting }
            , new[] { TSqlTaggedConstants.AuthorizationName }
            , new[] { TSqlTaggedConstants.BeginDialogStatement }
            , new[] { TSqlTaggedConstants.BeginDialogToService }
            , new[] { TSqlTaggedConstants.BeginDialogWith }
            , new[] { TSqlTaggedConstants.BeginDialogWithElement }
            , new[] { TSqlTaggedConstants.BeginTransaction }
            , new[] { TSqlTaggedConstants.ChangeTableChangesArguments }
            , new[] { TSqlTaggedConstants.ChangeTableFunctionCall }
            , new[] { TSqlTaggedConstants.ChangeTableVersionArguments }
            , new[] { TSqlTaggedConstants.CheckConstraintDefinition }
            , new[] { TSqlTaggedConstants.CheckEnableNoValidate }
            , new[] { TSqlTaggedConstants.CheckpointStat }
            , new[] { TSqlTaggedConstants.ClusteredNonClusteredKeyword }
            , new[] { TSqlTaggedConstants.ColumnDefinitionTableHint }
            , new[] { TSqlTaggedConstants.ColumnJsonPathHint }
            , new[] { TSqlTaggedConstants.ColumnPointer }
            , new[] { TSqlTaggedConstants.CommitTransaction }
            , new[] { TSqlTaggedConstants.CompoundSetStatement }
            , new[] { TSqlTaggedConstants.CreateStatisticsStatement }
            , new[] { TSqlTaggedConstants.CrossOuterApplyClause }
            , new[] { TSqlTaggedConstants.CursorProperties }
            , new[] { TSqlTaggedConstants.DataTypeArgument }
            , new[] { TSqlTaggedConstants.Delete }
            , new[] { TSqlTaggedConstants.DeleteTableValuedFunctionCall }
            , new[] { TSqlTaggedConstants.DoubleDotIdentifier }
            , new[] { TSqlTaggedConstants.EmptyStat }
            , new[] { TSqlTaggedConstants.EqualDefault }
            , new[] { TSqlTaggedConstants.ExprOrColumnPointer }
            , new[] { TSqlTaggedConstants.ForArguments }
            , new[] { TSqlTaggedConstants.ForArgumentsCallsOptions }
            , new[] { TSqlTaggedConstants.ForArgumentsOption }
            , new[] { TSqlTaggedConstants.ForClause }
            , new[] { TSqlTaggedConstants.ForSystemTimeAll }
            , new[] { TSqlTaggedConstants.ForSystemTimeContainedIn }
            , new[] { TSqlTaggedConstants.IfExists }
            , new[] { TSqlTaggedConstants.IndexPartition }
            , new[] { TSqlTaggedConstants.InsertionTargetTableValuedFunctionCall }
            , new[] { TSqlTaggedConstants.KeywordEqualsExpr }
            , new[] { TSqlTaggedConstants.LabeledMultiStat }
            , new[] { TSqlTaggedConstants.LanguageArgument }
            , new[] { TSqlTaggedConstants.LinenoStatement }
            , new[] { TSqlTaggedConstants.LocalVariableAssignExpression }
            , new[] { TSqlTaggedConstants.LocalVariableDeclare }
            , new[] { TSqlTaggedConstants.MergeHint }
            , new[] { TSqlTaggedConstants.MergeSetQuery }
            , new[] { TSqlTaggedConstants.MergeStatement }
            , new[] { TSqlTaggedConstants.NaturalQualifiedJoin }
            , new[] { TSqlTaggedConstants.NextValueExpr }
            , new[] { TSqlTaggedConstants.OdbcScalarFunction }
            , new[] { TSqlTaggedConstants.OnContract }
            , new[] { TSqlTaggedConstants.OpenDataSourceTableFactor }
            , new[] { TSqlTaggedConstants.OpenRowsetBulkFunctionCall }
            , new[] { TSqlTaggedConstants.OptionClause }
            , new[] { TSqlTaggedConstants.OrderBy }
            , new[] { TSqlTaggedConstants.OverClause }
            , new[] { TSqlTaggedConstants.ParenthesizedSelect }
            , new[] { TSqlTaggedConstants.PartitionAll }
            , new[] { TSqlTaggedConstants.Print }
            , new[] { TSqlTaggedConstants.ProcedureCall }
            , new[] { TSqlTaggedConstants.RangeOptionStatement }
            , new[] { TSqlTaggedConstants.ReconfigureStatement }
            , new[] { TSqlTaggedConstants.RenameObjectStatement }
            , new[] { TSqlTaggedConstants.ReturnsTableType }
            , new[] { TSqlTaggedConstants.RevertStatement }
            , new[] { TSqlTaggedConstants.RollbackName }
            , new[] { TSqlTaggedConstants.RoutineBody }
            , new[] { TSqlTaggedConstants.SaveTransaction }
            , new[] { TSqlTaggedConstants.SelectBody }
            , new[] { TSqlTaggedConstants.SendStatement }
            , new[] { TSqlTaggedConstants.SessionSettings }
            , new[] { TSqlTaggedConstants.SessionSettingsArgument }
            , new[] { TSqlTaggedConstants.SetDateformatStatement }
            , new[] { TSqlTaggedConstants.SetDeadlockPriority }
            , new[] { TSqlTaggedConstants.SetIdentityInsertStatement }
            , new[] { TSqlTaggedConstants.SetIsolationLevelStatement }
            , new[] { TSqlTaggedConstants.SetLocalVariableStatement }
            , new[] { TSqlTaggedConstants.SetStatisticsStatement }
            , new[] { TSqlTaggedConstants.SetUserStatement }
            , new[] { TSqlTaggedConstants.SetVariableMethod }
            , new[] { TSqlTaggedConstants.SignedNumericELiteral }
            , new[] { TSqlTaggedConstants.SimpleSetStatement }
            , new[] { TSqlTaggedConstants.Stat }
            , new[] { TSqlTaggedConstants.TableHintLimited }
            , new[] { TSqlTaggedConstants.TableValueConstructor }
            , new[] { TSqlTaggedConstants.TableValueConstructorTableFactor }
            , new[] { TSqlTaggedConstants.ThrowStatement }
            , new[] { TSqlTaggedConstants.TopClause }
            , new[] { TSqlTaggedConstants.TransactionIsolationLevel }
            , new[] { TSqlTaggedConstants.TransactionIsolationLevelSnapshot }
            , new[] { TSqlTaggedConstants.TryCatchStatement }
            , new[] { TSqlTaggedConstants.UpdateTableValuedFunctionCall }
            , new[] { TSqlTaggedConstants.Updatetext }
            , new[] { TSqlTaggedConstants.UseStatement }
            , new[] { TSqlTaggedConstants.VariableFactor }
            , new[] { TSqlTaggedConstants.WithExprSequence }
            , new[] { TSqlTaggedConstants.WithLog }
            , new[] { TSqlTaggedConstants.WithMergeHint }
            , new[] { TSqlTaggedConstants.WithNoDependents }
            , new[] { TSqlTaggedConstants.WithPartitionsClause }
            , new[] { TSqlTaggedConstants.XmlNameSpaceCTE }
            , new[] { TSqlTaggedConstants.DateTimes }
            , new[] { TSqlTaggedConstants.DateTimeType }
            , new[] { TSqlTaggedConstants.SimpleDataType }
            , new[] { TSqlTaggedConstants.UserDefinedType }
            , new[] { TSqlTaggedConstants.XmlType }
            , new[] { TSqlTaggedConstants.UpdateSetArgumentElement }
            , new[] { TSqlTaggedConstants.UpdateSetExprElement }
            , new[] { TSqlTaggedConstants.UpdateStatement }
            , new[] { TSqlTaggedConstants.UpdateTargetName }
            , new[] { TSqlTaggedConstants.WithTableHintLimitedClause }
            , new[] { TSqlTaggedConstants.UpdateOptionsClauseOption }
            , new[] { TSqlTaggedConstants.UpdateOutputClauseOption }
            , new[] { TSqlTaggedConstants.FullscanPersist }
            , new[] { TSqlTaggedConstants.PersistSamplePercent }
            , new[] { TSqlTaggedConstants.ResampleOnPartitions }
            , new[] { TSqlTaggedConstants.SamplePersist }
            , new[] { TSqlTaggedConstants.UpdateStatisticsName }
            , new[] { TSqlTaggedConstants.UpdateStatisticsSeqName }
            , new[] { TSqlTaggedConstants.UpdateStatisticsStatement }
            , new[] { TSqlTaggedConstants.UpdateStatisticsWith }
            , new[] { TSqlTaggedConstants.UpdateStatisticsWithIncremental }
            , new[] { TSqlTaggedConstants.UpdateStatisticsWithKeyword }
            , new[] { TSqlTaggedConstants.UpdateStatisticsWithMaxop }
            , new[] { TSqlTaggedConstants.UpdateStatisticsWithNorecompute }
            , new[] { TSqlTaggedConstants.UpdateStatsStreamOption }
            , new[] { TSqlTaggedConstants.CommaSeparatedTableHints }
            , new[] { TSqlTaggedConstants.KeywordTableHint }
            , new[] { TSqlTaggedConstants.OpenXmlWithTableNameClause }
            , new[] { TSqlTaggedConstants.TableHints }
            , new[] { TSqlTaggedConstants.WithTableHintClause }
            , new[] { TSqlTaggedConstants.AddDropKeyword }
            , new[] { TSqlTaggedConstants.AllColumnsIndexKeyword }
            , new[] { TSqlTaggedConstants.AlterDatabaseScopedKeyword }
            , new[] { TSqlTaggedConstants.BackupDeviceOptionKeyword }
            , new[] { TSqlTaggedConstants.CheckNoCheckKeyword }
            , new[] { TSqlTaggedConstants.CheckPolicyExpirationKeyword }
            , new[] { TSqlTaggedConstants.ClusteredNonClusteredKeywords }
            , new[] { TSqlTaggedConstants.ColumnOptionKeywords }
            , new[] { TSqlTaggedConstants.ConcatLoopHashMergeRemoteKeyword }
            , new[] { TSqlTaggedConstants.CrossOrOuterKeyword }
            , new[] { TSqlTaggedConstants.DatabaseLogKeyword }
            , new[] { TSqlTaggedConstants.DataCompressionKeyword }
            , new[] { TSqlTaggedConstants.DateTimeKeyword }
            , new[] { TSqlTaggedConstants.DayWeekMonthYearKeyword }
            , new[] { TSqlTaggedConstants.DbUserAccessKeyword }
            , new[] { TSqlTaggedConstants.DefaultLanguageKeyword }
            , new[] { TSqlTaggedConstants.DelayedDurabilityKeyword }
            , new[] { TSqlTaggedConstants.EncryptionOptionKeyword }
            , new[] { TSqlTaggedConstants.ExactNumericTypeKeyword }
            , new[] { TSqlTaggedConstants.FileFilegroupKeyword }
            , new[] { TSqlTaggedConstants.FilePasswordKeyword }
            , new[] { TSqlTaggedConstants.ForArgumentOptionKeyword }
            , new[] { TSqlTaggedConstants.ForClauseKeyword }
            , new[] { TSqlTaggedConstants.ForOptionsModesKeyword }
            , new[] { TSqlTaggedConstants.ForOrFromKeyword }
            , new[] { TSqlTaggedConstants.GeneratedAlwaysKindKeyword }
            , new[] { TSqlTaggedConstants.HashOrderKeyword }
            , new[] { TSqlTaggedConstants.Keyword }
            , new[] { TSqlTaggedConstants.LockEscalationMethodKeyword }
            , new[] { TSqlTaggedConstants.LowNormalHighKeyword }
            , new[] { TSqlTaggedConstants.MustChangeUnlockKeyword }
            , new[] { TSqlTaggedConstants.NonePartialKeyword }
            , new[] { TSqlTaggedConstants.NonTransactedAccessKeyword }
            , new[] { TSqlTaggedConstants.OffWithoutDataRecoveryKeywords }
            , new[] { TSqlTaggedConstants.PercentRowsKeyword }
            , new[] { TSqlTaggedConstants.PermissionsKeyword }
            , new[] { TSqlTaggedConstants.ProcedureOrProcKeyword }
            , new[] { TSqlTaggedConstants.PropertyKeyword }
            , new[] { TSqlTaggedConstants.Punctuator }
            , new[] { TSqlTaggedConstants.QueryHintOptionKeyword }
            , new[] { TSqlTaggedConstants.QueryStoreKeyword }
            , new[] { TSqlTaggedConstants.RaiserrorOptionKeyword }
            , new[] { TSqlTaggedConstants.RandomizedDeterministicKeyword }
            , new[] { TSqlTaggedConstants.RecoveryNorecoveryKeyword }
            , new[] { TSqlTaggedConstants.RestoreDatabaseOptionKeyword }
            , new[] { TSqlTaggedConstants.RetentionPeriodKeyword }
            , new[] { TSqlTaggedConstants.SecondsMinutesKeyword }
            , new[] { TSqlTaggedConstants.SecurableClassKeyword }
            , new[] { TSqlTaggedConstants.ServiceBrokerKeyword }
            , new[] { TSqlTaggedConstants.SetOptionAssignKeyword }
            , new[] { TSqlTaggedConstants.SetRecoveryOptionKeyword }
            , new[] { TSqlTaggedConstants.SimpleForcedKeyword }
            , new[] { TSqlTaggedConstants.SplitOrMergeKeyword }
            , new[] { TSqlTaggedConstants.StandaloneHintKeyword }
            , new[] { TSqlTaggedConstants.TableHintKeyword }
            , new[] { TSqlTaggedConstants.UnicodeCharacterStringKeyword }
            , new[] { TSqlTaggedConstants.UnionJoinKeyword }
            , new[] { TSqlTaggedConstants.ViewAttributeKeyword }
            , new[] { TSqlTaggedConstants.XmlFacetArgumentKeyword }
            , new[] { TSqlTaggedConstants.BracketedIdent }
            , new[] { TSqlTaggedConstants.StringLiteralAliasIdent }
            , new[] { TSqlTaggedConstants.CompoundAssignmentOperator }
            , new[] { TSqlTaggedConstants.Operator }
            , new[] { TSqlTaggedConstants.TimeOrDelay }
            , new[] { TSqlTaggedConstants.DotDoubleDotPunctuator }
            , new[] { TSqlTaggedConstants.OutOrOutput }
            , new[] { TSqlTaggedConstants.TypeAliasKeyword }
            , new[] { TSqlTaggedConstants.OldPassword, TSqlTaggedConstants.PasswordOption }
            , new[] { TSqlTaggedConstants.AddClusteredBody, TSqlTaggedConstants.AddFileGroupBody, TSqlTaggedConstants.AddNonClusteredBody }
            , new[] { TSqlTaggedConstants.DeletionRetentionPeriod, TSqlTaggedConstants.FilterColumn }
            , new[] { TSqlTaggedConstants.HistoryRetentionPeriod, TSqlTaggedConstants.DataConsistencyCheck, TSqlTaggedConstants.HistoryTable }
            , new[] { TSqlTaggedConstants.NameExprBulkOption, TSqlTaggedConstants.OrderBulkOption }
            , new[] { TSqlTaggedConstants.WaitAtLowPriority, TSqlTaggedConstants.FileStreamOn, TSqlTaggedConstants.IndexOptionCompressionDelay, TSqlTaggedConstants.IndexOptionDataCompression, TSqlTaggedConstants.IndexOptionFillfactor, TSqlTaggedConstants.IndexOptionOnOff, TSqlTaggedConstants.IndexOptionValue, TSqlTaggedConstants.IndexOptionValueList, TSqlTaggedConstants.IndexOptionXMLCompression, TSqlTaggedConstants.MaxdopIndexOption, TSqlTaggedConstants.MaxDurationOption, TSqlTaggedConstants.MoveToIndexOption, TSqlTaggedConstants.OnlineIndexOption }
            , new[] { TSqlTaggedConstants.WithFillFactor, TSqlTaggedConstants.WithIndexOption }
            , new[] { TSqlTaggedConstants.OnFileGroupDefault, TSqlTaggedConstants.OnPartitionSchema }
            , new[] { TSqlTaggedConstants.TableOptionLockEscalation, TSqlTaggedConstants.TableOptionDataSource, TSqlTaggedConstants.TableOptionExternalLocation, TSqlTaggedConstants.TableOptionFileFormat, TSqlTaggedConstants.TableOptionRejectType, TSqlTaggedConstants.TableOptionRejectValue, TSqlTaggedConstants.TableOptionClusteredIndex, TSqlTaggedConstants.TableOptionDataCompression, TSqlTaggedConstants.TableOptionDataDeletion, TSqlTaggedConstants.TableOptionDistribution, TSqlTaggedConstants.TableOptionFileTable, TSqlTaggedConstants.TableOptionHeap, TSqlTaggedConstants.TableOptionMemoryOptimized, TSqlTaggedConstants.TableOptionPartition, TSqlTaggedConstants.TableOptionRemote, TSqlTaggedConstants.TableOptionSystemVersioning }
            , new[] { TSqlTaggedConstants.AllowEncryptedValue, TSqlTaggedConstants.DefaultLanguage, TSqlTaggedConstants.DefaultSchemaName }
            , new[] { TSqlTaggedConstants.CursorGlobal, TSqlTaggedConstants.CursorLocal }
            , new[] { TSqlTaggedConstants.CursorOptimistic, TSqlTaggedConstants.CursorReadOnly, TSqlTaggedConstants.CursorScroll }
            , new[] { TSqlTaggedConstants.CookieInto, TSqlTaggedConstants.NoRevert }
            , new[] { TSqlTaggedConstants.ExecuteProcedureArg }
            , new[] { TSqlTaggedConstants.ExecuteRecompileOption, TSqlTaggedConstants.ExecuteResultSetOption }
            , noLeft
            , new[] { TSqlTaggedConstants.ResultSetsDefinitionColumn, TSqlTaggedConstants.ResultSetsDefinitionForXml, TSqlTaggedConstants.ResultSetsDefinitionObject, TSqlTaggedConstants.ResultSetsDefinitionType, TSqlTaggedConstants.ResultSetsNone, TSqlTaggedConstants.ResultSetsUndefined }
            , new[] { TSqlTaggedConstants.ConnectSqlPermission, TSqlTaggedConstants.SinglePermissionKeyword, TSqlTaggedConstants.TakeOwnerShipPermission, TSqlTaggedConstants.ViewChangeTrackingPermission, TSqlTaggedConstants.ViewDefinitionPermission }
            , new[] { TSqlTaggedConstants.ForceSeekHint, TSqlTaggedConstants.IndexHint, TSqlTaggedConstants.NameExprTableHint, TSqlTaggedConstants.NoExpandHint, TSqlTaggedConstants.StandAloneTableHint, TSqlTaggedConstants.ColumnDefinitionTableHint, TSqlTaggedConstants.ColumnJsonPathHint, TSqlTaggedConstants.KeywordTableHint }
            , new[] { TSqlTaggedConstants.OptimizeForUnknown, TSqlTaggedConstants.OptimizeForVariable }
            , new[] { TSqlTaggedConstants.GroupHint, TSqlTaggedConstants.NameExprQueryHint, TSqlTaggedConstants.OptimizeForQueryHint, TSqlTaggedConstants.TableQueryHint, TSqlTaggedConstants.UnionJoinHint, TSqlTaggedConstants.UseHintName, TSqlTaggedConstants.UsePlanN, TSqlTaggedConstants.QueryHintOption }
            , new[] { TSqlTaggedConstants.BitwiseExclusiveOr, TSqlTaggedConstants.Is, TSqlTaggedConstants.NotGreaterThan, TSqlTaggedConstants.LegacyNotGt, TSqlTaggedConstants.NotLessThan, TSqlTaggedConstants.LegacyNotLt, TSqlTaggedConstants.ScopeResolution }
            , new[] { TSqlTaggedConstants.BitwiseExclusiveOr, TSqlTaggedConstants.ScopeResolution }
            , new[] { TSqlTaggedConstants.Is, TSqlTaggedConstants.NotGreaterThan, TSqlTaggedConstants.LegacyNotGt, TSqlTaggedConstants.NotLessThan, TSqlTaggedConstants.LegacyNotLt }
            , noLeft
            , new[] { TSqlTaggedConstants.RecoveryOptionKeyword, TSqlTaggedConstants.StandByClause }
            , new[] { TSqlTaggedConstants.WaitForStatementGetConversationGroup, TSqlTaggedConstants.WaitForStatementReceive, TSqlTaggedConstants.WaitForTimeOrDelay }
            , new[] { TSqlTaggedConstants.WaitForStatementGetConversationGroup, TSqlTaggedConstants.WaitForStatementReceive }
            , new[]
                { TSqlTaggedConstants.TransferEntityType, TSqlTaggedConstants.AcceleratedRecovery, TSqlTaggedConstants.AutoCleanup, TSqlTaggedConstants.AutoCreateStatistics, TSqlTaggedConstants.AutomaticTuning, TSqlTaggedConstants.ChangeRetention, TSqlTaggedConstants.ChangeTracking, TSqlTaggedConstants.ChangeTrackingOnOff, TSqlTaggedConstants.ChangeTrackingOptionList, TSqlTaggedConstants.CleanupPolicy, TSqlTaggedConstants.CompatibilityLevelOption, TSqlTaggedConstants.Containment, TSqlTaggedConstants.CursorDefault, TSqlTaggedConstants.DefaultLanguageOption, TSqlTaggedConstants.DelayedDurability, TSqlTaggedConstants.DirectoryNameOption, TSqlTaggedConstants.FederatedService, TSqlTaggedConstants.FileStreamOption, TSqlTaggedConstants.IncrementalOnOff, TSqlTaggedConstants.KeywordEqualNumber, TSqlTaggedConstants.ModeCopyOnly, TSqlTaggedConstants.NonTransactedAccess, TSqlTaggedConstants.ParameterizationOption, TSqlTaggedConstants.PersistentVersion, TSqlTaggedConstants.QueryCapturePolicy, TSqlTaggedConstants.QueryCapturePolicyOptionList, TSqlTaggedConstants.QueryStoreClear, TSqlTaggedConstants.QueryStoreKeywordEqual, TSqlTaggedConstants.QueryStoreList, TSqlTaggedConstants.QueryStoreNumber, TSqlTaggedConstants.QueryStoreOff, TSqlTaggedConstants.QueryStoreOn, TSqlTaggedConstants.QueryStoreOption, TSqlTaggedConstants.RecoveryOption, TSqlTaggedConstants.RemoteDataArchiveOption, TSqlTaggedConstants.RemoteDataArchiveServer, TSqlTaggedConstants.ServerCredential, TSqlTaggedConstants.SetEncryptionOption, TSqlTaggedConstants.SetKeywordOnOff, TSqlTaggedConstants.SetKeywordOption, TSqlTaggedConstants.SuspendForSnapshot, TSqlTaggedConstants.TargetRecoveryTime, TSqlTaggedConstants.TwoDigitYear
                , TSqlTaggedConstants.AlterDatabaseCollateName, TSqlTaggedConstants.AlterScopedSetValue, TSqlTaggedConstants.ClearProcedureCache, TSqlTaggedConstants.DbUserAccessOption, TSqlTaggedConstants.ForSecondary, TSqlTaggedConstants.ModifyDatabaseName, TSqlTaggedConstants.NoWait, TSqlTaggedConstants.RollbackAfterValue, TSqlTaggedConstants.RollbackImmediate, TSqlTaggedConstants.ScopedConfigurationSetOption, TSqlTaggedConstants.SetOptionKeywordExpr, TSqlTaggedConstants.SetOptionSpecWithTermination, TSqlTaggedConstants.WithTermination
                , TSqlTaggedConstants.AddDropCredential, TSqlTaggedConstants.CheckOnOff, TSqlTaggedConstants.NoCredential, TSqlTaggedConstants.OldPassword, TSqlTaggedConstants.PasswordOption, TSqlTaggedConstants.SetOptionAssign, TSqlTaggedConstants.SetPassword, TSqlTaggedConstants.StatusOption, TSqlTaggedConstants.AlterRoleMember, TSqlTaggedConstants.AlterRoleWithName
                , TSqlTaggedConstants.AddClusteredBody, TSqlTaggedConstants.AddFileGroupBody, TSqlTaggedConstants.AddNonClusteredBody, TSqlTaggedConstants.BucketClause, TSqlTaggedConstants.HashBucketClause, TSqlTaggedConstants.NonClusteredClause, TSqlTaggedConstants.NonClusteredHashBucketClause, TSqlTaggedConstants.DataDeletionBody, TSqlTaggedConstants.DeletionRetentionPeriod, TSqlTaggedConstants.FilterColumn, TSqlTaggedConstants.HistoryRetentionPeriod, TSqlTaggedConstants.SystemVersioningBody
                , TSqlTaggedConstants.GeneratedAlwaysColumnConstraints, TSqlTaggedConstants.GeneratedAlwaysColumnData, TSqlTaggedConstants.GeneratedAlwaysColumnValues, TSqlTaggedConstants.NameSequence, TSqlTaggedConstants.PartitionAlterTableClause, TSqlTaggedConstants.TableOptionLockEscalation, TSqlTaggedConstants.WaitAtLowPriority, TSqlTaggedConstants.WithCheckNoCheck, TSqlTaggedConstants.WithLowPriorityLockWait, TSqlTaggedConstants.WithTrackColumnsClause, TSqlTaggedConstants.WithValues
                , TSqlTaggedConstants.BackupWithClause, TSqlTaggedConstants.MirrorToClause, TSqlTaggedConstants.ToBackupDevice, TSqlTaggedConstants.WithDifferential, TSqlTaggedConstants.BulkWith, TSqlTaggedConstants.NameExprBulkOption, TSqlTaggedConstants.OrderBulkOption, TSqlTaggedConstants.AssemblyPermissionSet
                , TSqlTaggedConstants.ExternalDataSourceCredential, TSqlTaggedConstants.ExternalDataSourceLocation, TSqlTaggedConstants.ExternalDataSourcePushdown, TSqlTaggedConstants.ExternalDataSourceType, TSqlTaggedConstants.ExternalFileFormatOptions, TSqlTaggedConstants.ExternalFileFormatType, TSqlTaggedConstants.FileFormatOptionItem, TSqlTaggedConstants.TableOptionDataSource, TSqlTaggedConstants.TableOptionExternalLocation, TSqlTaggedConstants.TableOptionFileFormat, TSqlTaggedConstants.TableOptionRejectType, TSqlTaggedConstants.TableOptionRejectValue
                , TSqlTaggedConstants.IncludeColumns, TSqlTaggedConstants.IndexUsingClause, TSqlTaggedConstants.AsExpressionColumnOption, TSqlTaggedConstants.ColumnEncryptedOption, TSqlTaggedConstants.ColumnIndex, TSqlTaggedConstants.ColumnMaskedOption, TSqlTaggedConstants.ColumnOptionKeyword, TSqlTaggedConstants.DataCompression, TSqlTaggedConstants.EncryptionTypeEquals, TSqlTaggedConstants.FileStreamOn, TSqlTaggedConstants.FillFactor
                , TSqlTaggedConstants.IndexOptionCompressionDelay, TSqlTaggedConstants.IndexOptionDataCompression, TSqlTaggedConstants.IndexOptionFillfactor, TSqlTaggedConstants.IndexOptionOnOff, TSqlTaggedConstants.IndexOptionValue, TSqlTaggedConstants.IndexOptionValueList, TSqlTaggedConstants.IndexOptionXMLCompression, TSqlTaggedConstants.MaxdopIndexOption, TSqlTaggedConstants.MaxDurationOption, TSqlTaggedConstants.MoveToIndexOption, TSqlTaggedConstants.NotForReplicationOption, TSqlTaggedConstants.OnlineIndexOption, TSqlTaggedConstants.OnPartitions, TSqlTaggedConstants.PartitionsItem, TSqlTaggedConstants.PersistedColumnOption, TSqlTaggedConstants.WithFillFactor, TSqlTaggedConstants.WithIndexOption, TSqlTaggedConstants.XMLCompression
                , TSqlTaggedConstants.TableIndexColumnItem, TSqlTaggedConstants.DataConsistencyCheck, TSqlTaggedConstants.HistoryTable, TSqlTaggedConstants.OffMigrationState, TSqlTaggedConstants.OnTableStretchOptions, TSqlTaggedConstants.RetentionValue, TSqlTaggedConstants.TableOptionClusteredIndex, TSqlTaggedConstants.TableOptionDataCompression, TSqlTaggedConstants.TableOptionDataDeletion, TSqlTaggedConstants.TableOptionDistribution, TSqlTaggedConstants.TableOptionFileTable, TSqlTaggedConstants.TableOptionHeap, TSqlTaggedConstants.TableOptionMemoryOptimized, TSqlTaggedConstants.TableOptionPartition, TSqlTaggedConstants.TableOptionRemote, TSqlTaggedConstants.TableOptionSystemVersioning, TSqlTaggedConstants.TableStretchOptions, TSqlTaggedConstants.AsFileTable
                , TSqlTaggedConstants.AllowEncryptedValue, TSqlTaggedConstants.DefaultLanguage, TSqlTaggedConstants.DefaultSchemaName, TSqlTaggedConstants.ExternalProvider, TSqlTaggedConstants.ForOrFromLogin, TSqlTaggedConstants.WithLimitedOptions, TSqlTaggedConstants.ViewAttributeItem, TSqlTaggedConstants.DbccWithClause
                , TSqlTaggedConstants.ContextSpecification, TSqlTaggedConstants.CookieInto, TSqlTaggedConstants.ExecuteProcedureArg, TSqlTaggedConstants.ExecuteRecompileOption, TSqlTaggedConstants.ExecuteResultSetOption, TSqlTaggedConstants.ModuleName, TSqlTaggedConstants.NoRevert, TSqlTaggedConstants.ResultSetsDefinitionColumn, TSqlTaggedConstants.ResultSetsDefinitionForXml, TSqlTaggedConstants.ResultSetsDefinitionObject, TSqlTaggedConstants.ResultSetsDefinitionType, TSqlTaggedConstants.ResultSetsNone, TSqlTaggedConstants.ResultSetsUndefined, TSqlTaggedConstants.WithExecuteClause
                , TSqlTaggedConstants.DmlTableFactorSource, TSqlTaggedConstants.TableSampleClause, TSqlTaggedConstants.ConnectSqlPermission, TSqlTaggedConstants.ObjectNamePrivileges, TSqlTaggedConstants.PermissionValue, TSqlTaggedConstants.SinglePermissionKeyword, TSqlTaggedConstants.TakeOwnerShipPermission, TSqlTaggedConstants.ViewChangeTrackingPermission, TSqlTaggedConstants.ViewDefinitionPermission
                , TSqlTaggedConstants.ForceSeekHint, TSqlTaggedConstants.IndexHint, TSqlTaggedConstants.NameExprTableHint, TSqlTaggedConstants.NoExpandHint, TSqlTaggedConstants.NoExpandValue, TSqlTaggedConstants.StandAloneTableHint, TSqlTaggedConstants.GroupHint, TSqlTaggedConstants.NameExprQueryHint, TSqlTaggedConstants.OptimizeForQueryHint, TSqlTaggedConstants.OptimizeForUnknown, TSqlTaggedConstants.OptimizeForVariable, TSqlTaggedConstants.OptimizeForVariableItem, TSqlTaggedConstants.TableQueryHint, TSqlTaggedConstants.UnionJoinHint, TSqlTaggedConstants.UseHintName, TSqlTaggedConstants.UsePlanN, TSqlTaggedConstants.QueryHintOption
                , TSqlTaggedConstants.FileFilegroupOption, TSqlTaggedConstants.FileOrFilegroups, TSqlTaggedConstants.RestoreOption, TSqlTaggedConstants.FilePasswordRestoreOption, TSqlTaggedConstants.FilestreamWithOption, TSqlTaggedConstants.FromBackupDevice, TSqlTaggedConstants.MoveTo, TSqlTaggedConstants.MoveToSequence, TSqlTaggedConstants.PointInTimeWithOption, TSqlTaggedConstants.RecoveryOptionKeyword, TSqlTaggedConstants.RestoreBody, TSqlTaggedConstants.RestoreOptionKeyword, TSqlTaggedConstants.RestoreOptionKeywordEquals, TSqlTaggedConstants.RestoreOptionStats, TSqlTaggedConstants.ServiceBrokerWithOption, TSqlTaggedConstants.StandByClause, TSqlTaggedConstants.WithRestoreOption
                , TSqlTaggedConstants.ElseIfStartDefinition, TSqlTaggedConstants.AllSymmetricKeys, TSqlTaggedConstants.CertificateDecryptionMechanism, TSqlTaggedConstants.PasswordDecryptionMechanism, TSqlTaggedConstants.SymmetricKeyDecryptionMechanism, TSqlTaggedConstants.WithPassword, TSqlTaggedConstants.WithRaiserrorOption, TSqlTaggedConstants.RevokeClassType, TSqlTaggedConstants.EndConversationWith, TSqlTaggedConstants.ErrorDescription
                , TSqlTaggedConstants.WaitForStatementGetConversationGroup, TSqlTaggedConstants.WaitForStatementReceive, TSqlTaggedConstants.WaitForTimeOrDelay, TSqlTaggedConstants.WithCleanupStatement, TSqlTaggedConstants.ConnectionClause, TSqlTaggedConstants.LogonTriggerClause, TSqlTaggedConstants.MultipleTriggerEvent, TSqlTaggedConstants.WithAppend, TSqlTaggedConstants.Assignment, TSqlTaggedConstants.AtomicLanguageSetting, TSqlTaggedConstants.BeginDialogToService, TSqlTaggedConstants.BeginDialogWith, TSqlTaggedConstants.BeginDialogWithElement
                , TSqlTaggedConstants.ChangeTableChangesArguments, TSqlTaggedConstants.ChangeTableVersionArguments, TSqlTaggedConstants.CheckEnableNoValidate, TSqlTaggedConstants.ClusteredNonClusteredKeyword, TSqlTaggedConstants.ColumnDefinitionTableHint, TSqlTaggedConstants.ColumnJsonPathHint, TSqlTaggedConstants.ColumnPointer, TSqlTaggedConstants.EqualDefault, TSqlTaggedConstants.ExprOrColumnPointer, TSqlTaggedConstants.IfExists, TSqlTaggedConstants.IndexPartition, TSqlTaggedConstants.KeywordEqualsExpr, TSqlTaggedConstants.MergeHint, TSqlTaggedConstants.OnContract, TSqlTaggedConstants.OverClause, TSqlTaggedConstants.PartitionAll, TSqlTaggedConstants.RangeOptionStatement, TSqlTaggedConstants.RollbackName
                , TSqlTaggedConstants.TableHintLimited, TSqlTaggedConstants.TableValueConstructor, TSqlTaggedConstants.TopClause, TSqlTaggedConstants.TransactionIsolationLevel, TSqlTaggedConstants.WithExprSequence, TSqlTaggedConstants.WithLog, TSqlTaggedConstants.WithMergeHint, TSqlTaggedConstants.WithNoDependents, TSqlTaggedConstants.WithTableHintLimitedClause
                , TSqlTaggedConstants.FullscanPersist, TSqlTaggedConstants.PersistSamplePercent, TSqlTaggedConstants.ResampleOnPartitions, TSqlTaggedConstants.SamplePersist, TSqlTaggedConstants.UpdateStatisticsName, TSqlTaggedConstants.UpdateStatisticsSeqName, TSqlTaggedConstants.UpdateStatisticsWith, TSqlTaggedConstants.UpdateStatisticsWithIncremental, TSqlTaggedConstants.UpdateStatisticsWithKeyword, TSqlTaggedConstants.UpdateStatisticsWithMaxop, TSqlTaggedConstants.UpdateStatisticsWithNorecompute, TSqlTaggedConstants.UpdateStatsStreamOption
                , TSqlTaggedConstants.CommaSeparatedTableHints, TSqlTaggedConstants.KeywordTableHint, TSqlTaggedConstants.OpenXmlWithTableNameClause, TSqlTaggedConstants.TableHints, TSqlTaggedConstants.WithTableHintClause
                }
            , new[] { TSqlTaggedConstants.ForArgumentsCallsOptions, TSqlTaggedConstants.ForArgumentsOption }
            , new[] { TSqlTaggedConstants.AtomicLanguageSetting, TSqlTaggedConstants.TransactionIsolationLevel }
            , new[] { TSqlTaggedConstants.SetCursor, TSqlTaggedConstants.CompoundSetStatement, TSqlTaggedConstants.SetDateformatStatement, TSqlTaggedConstants.SetDeadlockPriority, TSqlTaggedConstants.SetIdentityInsertStatement, TSqlTaggedConstants.SetIsolationLevelStatement, TSqlTaggedConstants.SetLocalVariableStatement, TSqlTaggedConstants.SetStatisticsStatement, TSqlTaggedConstants.SetVariableMethod, TSqlTaggedConstants.SimpleSetStatement }
            , new[] { TSqlTaggedConstants.BeginTransaction, TSqlTaggedConstants.CommitTransaction, TSqlTaggedConstants.SaveTransaction }
            , new[] { TSqlTaggedConstants.UpdateStatisticsName, TSqlTaggedConstants.UpdateStatisticsSeqName }
            , new[] { TSqlTaggedConstants.UpdateStatisticsWithIncremental, TSqlTaggedConstants.UpdateStatisticsWithKeyword, TSqlTaggedConstants.UpdateStatisticsWithMaxop, TSqlTaggedConstants.UpdateStatisticsWithNorecompute }
            , new[] { TSqlTaggedConstants.FullscanPersist, TSqlTaggedConstants.ResampleOnPartitions, TSqlTaggedConstants.SamplePersist, TSqlTaggedConstants.UpdateStatsStreamOption }
            };

            // Flat int array made of records in the form [base tag, count, count T-SQL tags]. Keys
            // come from the ANSI SQL SqlTaggedConstants, and members come from
            // TSqlTaggedConstants. The first record is AlterIndexAction, 7, followed by seven
            // alter actions, so the next record, Compound, starts at offset 1 + 1 + 7 = 9. There
            // is no other separator, so each count must equal the number of tags after it;
            // otherwise every later record would be read from the wrong offset. When a T-SQL type
            // is added under a base type, both its tag and the updated count go into every record
            // it belongs to.
            var descendantsInfo = new[]
            { Miberia.AnsiSql.AST.SqlTaggedConstants.AlterIndexAction, 7, TSqlTaggedConstants.AbortAlterAction, TSqlTaggedConstants.DisableAlterAction, TSqlTaggedConstants.PauseAlterAction, TSqlTaggedConstants.RebuildAlterIndexAction, TSqlTaggedConstants.ReorganizeAlterAction, TSqlTaggedConstants.ResumeAlterAction, TSqlTaggedConstants.SetAlterAction
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Compound, 206, TSqlTaggedConstants.AbortAlterAction, TSqlTaggedConstants.DisableAlterAction, TSqlTaggedConstants.PauseAlterAction, TSqlTaggedConstants.RebuildAlterIndexAction, TSqlTaggedConstants.ReorganizeAlterAction, TSqlTaggedConstants.ResumeAlterAction, TSqlTaggedConstants.SetAlterAction, TSqlTaggedConstants.AlterIndex, TSqlTaggedConstants.AlterPartitionFunction, TSqlTaggedConstants.AlterPartitionScheme, TSqlTaggedConstants.AlterSchemaTransfer, TSqlTaggedConstants.AlterDatabase, TSqlTaggedConstants.AlterDatabaseScoped, TSqlTaggedConstants.AlterLoginStatement, TSqlTaggedConstants.WithAlterLoginOption, TSqlTaggedConstants.AddIndexClause, TSqlTaggedConstants.AlterColumnAddDropColumnMaskedOption, TSqlTaggedConstants.AlterColumnAddDropColumnProperty, TSqlTaggedConstants.AlterColumnDataType, TSqlTaggedConstants.AlterColumnDefinition, TSqlTaggedConstants.WithOnlineClause, TSqlTaggedConstants.AddTableElement, TSqlTaggedConstants.AlterTableEnableDisableTracking, TSqlTaggedConstants.CheckConstraintAction, TSqlTaggedConstants.DefaultColumnConstraint, TSqlTaggedConstants.DropColumnDefinition, TSqlTaggedConstants.DropTableConstraintDefinition, TSqlTaggedConstants.EnableDisableFileTableNamespaceAction, TSqlTaggedConstants.EnableDisableTrigger, TSqlTaggedConstants.GeneratedAlwaysAddClause, TSqlTaggedConstants.RebuildAlterCompound, TSqlTaggedConstants.RebuildAlterTableAction, TSqlTaggedConstants.SetAlterTableAction, TSqlTaggedConstants.SwitchAlterTableAction, TSqlTaggedConstants.BackupDatabase, TSqlTaggedConstants.BulkInsert, TSqlTaggedConstants.CreateAssembly, TSqlTaggedConstants.CreateExternalDataSource, TSqlTaggedConstants.CreateExternalFileFormat, TSqlTaggedConstants.InlineOption, TSqlTaggedConstants.CreateIndex, TSqlTaggedConstants.CreateIndexKind, TSqlTaggedConstants.CreateLoginStatement, TSqlTaggedConstants.CreatePartitionFunction, TSqlTaggedConstants.CreatePartitionScheme, TSqlTaggedConstants.CreateProcedureStart, TSqlTaggedConstants.EncryptionOption, TSqlTaggedConstants.ExecuteOption, TSqlTaggedConstants.ExternalNameOption, TSqlTaggedConstants.ForReplicationClause, TSqlTaggedConstants.NativeCompilationOption, TSqlTaggedConstants.ProcedureParameter, TSqlTaggedConstants.RecompileOption, TSqlTaggedConstants.SchemaBindingOption, TSqlTaggedConstants.WithProcedureOption, TSqlTaggedConstants.CheckColumnConstraint, TSqlTaggedConstants.GeneratedAsRow, TSqlTaggedConstants.UniqueColumnConstraint, TSqlTaggedConstants.UniqueIndexColumnConstraint, TSqlTaggedConstants.ColumnSetDefinition, TSqlTaggedConstants.FileStreamOnOption, TSqlTaggedConstants.TextImageOn, TSqlTaggedConstants.WithTableOption, TSqlTaggedConstants.TableIndex, TSqlTaggedConstants.PeriodSystemTime, TSqlTaggedConstants.TableElementList, TSqlTaggedConstants.UniqueConstraintDefinition, TSqlTaggedConstants.UniqueIndexConstraintDefinition, TSqlTaggedConstants.CreateTypeFromBody, TSqlTaggedConstants.CreateUser, TSqlTaggedConstants.OrAlter, TSqlTaggedConstants.ViewWithClause, TSqlTaggedConstants.CreateXmlSchemaCollection, TSqlTaggedConstants.CursorDynamism, TSqlTaggedConstants.CursorForwardScroll, TSqlTaggedConstants.Close, TSqlTaggedConstants.Deallocate, TSqlTaggedConstants.FetchStatement, TSqlTaggedConstants.Open, TSqlTaggedConstants.DbccStatement, TSqlTaggedConstants.DropAssembly, TSqlTaggedConstants.DropDatabase, TSqlTaggedConstants.DropIndex, TSqlTaggedConstants.DropProcedureStart, TSqlTaggedConstants.DropSynonym, TSqlTaggedConstants.DropTrigger, TSqlTaggedConstants.DropType, TSqlTaggedConstants.IndexOnObject, TSqlTaggedConstants.ExecuteAsBody, TSqlTaggedConstants.ExecuteAtBody, TSqlTaggedConstants.ExecuteBody, TSqlTaggedConstants.ExecuteOpenDataSourceBody, TSqlTaggedConstants.ExecuteStringBody, TSqlTaggedConstants.AtNameExpr, TSqlTaggedConstants.DotSingleNameExpr, TSqlTaggedConstants.ExprAlias, TSqlTaggedConstants.QualifiedNameExpr, TSqlTaggedConstants.SingleNameExpr, TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.DenyStatement, TSqlTaggedConstants.InsertBodyStatement, TSqlTaggedConstants.InsertIntoBodyStatement, TSqlTaggedConstants.InsertIntoExecute, TSqlTaggedConstants.InsertIntoValues, TSqlTaggedConstants.InsertionTargetVariable, TSqlTaggedConstants.AtName, TSqlTaggedConstants.DotSimpleName, TSqlTaggedConstants.SysName, TSqlTaggedConstants.RestoreDatabaseBase, TSqlTaggedConstants.RestoreVerifyOnly, TSqlTaggedConstants.DefaultCache, TSqlTaggedConstants.CloseMasterKey, TSqlTaggedConstants.CloseSymmetricKey, TSqlTaggedConstants.OpenMasterKey, TSqlTaggedConstants.OpenSymmetricKey, TSqlTaggedConstants.RaiserrorStatement, TSqlTaggedConstants.EndConversationStatement, TSqlTaggedConstants.ReceiveStatement, TSqlTaggedConstants.WaitFor, TSqlTaggedConstants.ConnectionConstraint, TSqlTaggedConstants.DefaultConstraintDefinition, TSqlTaggedConstants.CreateOrAlterTriggerStart, TSqlTaggedConstants.ForActionTime, TSqlTaggedConstants.TriggerOnAllServerClause, TSqlTaggedConstants.TriggerOnDatabaseClause, TSqlTaggedConstants.AsDataTypePostArgument, TSqlTaggedConstants.AtomicBlock, TSqlTaggedConstants.AtomicBlockWith, TSqlTaggedConstants.AuthorizationName, TSqlTaggedConstants.BeginDialogStatement, TSqlTaggedConstants.ChangeTableFunctionCall, TSqlTaggedConstants.CheckConstraintDefinition, TSqlTaggedConstants.CheckpointStat, TSqlTaggedConstants.CreateStatisticsStatement, TSqlTaggedConstants.CrossOuterApplyClause, TSqlTaggedConstants.CursorProperties, TSqlTaggedConstants.DataTypeArgument, TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall, TSqlTaggedConstants.DoubleDotIdentifier, TSqlTaggedConstants.EmptyStat, TSqlTaggedConstants.ForArguments, TSqlTaggedConstants.ForClause, TSqlTaggedConstants.ForSystemTimeAll, TSqlTaggedConstants.ForSystemTimeContainedIn, TSqlTaggedConstants.InsertionTargetTableValuedFunctionCall, TSqlTaggedConstants.LabeledMultiStat, TSqlTaggedConstants.LanguageArgument, TSqlTaggedConstants.LinenoStatement, TSqlTaggedConstants.LocalVariableAssignExpression, TSqlTaggedConstants.LocalVariableDeclare, TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.MergeStatement, TSqlTaggedConstants.NaturalQualifiedJoin, TSqlTaggedConstants.NextValueExpr, TSqlTaggedConstants.OdbcScalarFunction, TSqlTaggedConstants.OpenDataSourceTableFactor, TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.OptionClause, TSqlTaggedConstants.OrderBy, TSqlTaggedConstants.ParenthesizedSelect, TSqlTaggedConstants.Print, TSqlTaggedConstants.ProcedureCall, TSqlTaggedConstants.ReconfigureStatement, TSqlTaggedConstants.RenameObjectStatement, TSqlTaggedConstants.ReturnsTableType, TSqlTaggedConstants.RevertStatement, TSqlTaggedConstants.RoutineBody, TSqlTaggedConstants.SelectBody, TSqlTaggedConstants.SendStatement, TSqlTaggedConstants.SessionSettings, TSqlTaggedConstants.SessionSettingsArgument, TSqlTaggedConstants.SetUserStatement, TSqlTaggedConstants.SignedNumericELiteral, TSqlTaggedConstants.Stat, TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.ThrowStatement, TSqlTaggedConstants.TransactionIsolationLevelSnapshot, TSqlTaggedConstants.TryCatchStatement, TSqlTaggedConstants.UpdateTableValuedFunctionCall, TSqlTaggedConstants.Updatetext, TSqlTaggedConstants.UseStatement, TSqlTaggedConstants.VariableFactor, TSqlTaggedConstants.WithPartitionsClause, TSqlTaggedConstants.XmlNameSpaceCTE, TSqlTaggedConstants.DateTimes, TSqlTaggedConstants.DateTimeType, TSqlTaggedConstants.SimpleDataType, TSqlTaggedConstants.UserDefinedType, TSqlTaggedConstants.XmlType, TSqlTaggedConstants.UpdateSetArgumentElement, TSqlTaggedConstants.UpdateSetExprElement, TSqlTaggedConstants.UpdateStatement, TSqlTaggedConstants.UpdateTargetName, TSqlTaggedConstants.UpdateOptionsClauseOption, TSqlTaggedConstants.UpdateOutputClauseOption, TSqlTaggedConstants.UpdateStatisticsStatement, TSqlTaggedConstants.OnPartitionOrExpr, TSqlTaggedConstants.CursorLocalGlobal, TSqlTaggedConstants.CursorReadScroll, TSqlTaggedConstants.BinaryOperation, TSqlTaggedConstants.UnaryExpr, TSqlTaggedConstants.Compound, TSqlTaggedConstants.ForArgumentsMode, TSqlTaggedConstants.SetStatement, TSqlTaggedConstants.Transaction
            , Miberia.AnsiSql.AST.SqlTaggedConstants.AlterIndex, 1, TSqlTaggedConstants.AlterIndex
            , Miberia.AnsiSql.AST.SqlTaggedConstants.AlterStatement, 1, TSqlTaggedConstants.AlterIndex
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DataDefinitionLanguage, 24, TSqlTaggedConstants.AlterIndex, TSqlTaggedConstants.AlterPartitionFunction, TSqlTaggedConstants.AlterPartitionScheme, TSqlTaggedConstants.AlterSchemaTransfer, TSqlTaggedConstants.AlterDatabase, TSqlTaggedConstants.AlterDatabaseScoped, TSqlTaggedConstants.AlterLoginStatement, TSqlTaggedConstants.CreateAssembly, TSqlTaggedConstants.CreateExternalDataSource, TSqlTaggedConstants.CreateExternalFileFormat, TSqlTaggedConstants.CreateIndex, TSqlTaggedConstants.CreateLoginStatement, TSqlTaggedConstants.CreatePartitionFunction, TSqlTaggedConstants.CreatePartitionScheme, TSqlTaggedConstants.CreateUser, TSqlTaggedConstants.CreateXmlSchemaCollection, TSqlTaggedConstants.DropAssembly, TSqlTaggedConstants.DropDatabase, TSqlTaggedConstants.DropIndex, TSqlTaggedConstants.DropSynonym, TSqlTaggedConstants.DropTrigger, TSqlTaggedConstants.DropType, TSqlTaggedConstants.CreateStatisticsStatement, TSqlTaggedConstants.RenameObjectStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Stat, 67, TSqlTaggedConstants.AlterIndex, TSqlTaggedConstants.AlterPartitionFunction, TSqlTaggedConstants.AlterPartitionScheme, TSqlTaggedConstants.AlterSchemaTransfer, TSqlTaggedConstants.AlterDatabase, TSqlTaggedConstants.AlterDatabaseScoped, TSqlTaggedConstants.AlterLoginStatement, TSqlTaggedConstants.BackupDatabase, TSqlTaggedConstants.BulkInsert, TSqlTaggedConstants.CreateAssembly, TSqlTaggedConstants.CreateExternalDataSource, TSqlTaggedConstants.CreateExternalFileFormat, TSqlTaggedConstants.CreateIndex, TSqlTaggedConstants.CreateLoginStatement, TSqlTaggedConstants.CreatePartitionFunction, TSqlTaggedConstants.CreatePartitionScheme, TSqlTaggedConstants.CreateUser, TSqlTaggedConstants.CreateXmlSchemaCollection, TSqlTaggedConstants.Close, TSqlTaggedConstants.Deallocate, TSqlTaggedConstants.FetchStatement, TSqlTaggedConstants.Open, TSqlTaggedConstants.DbccStatement, TSqlTaggedConstants.DropAssembly, TSqlTaggedConstants.DropDatabase, TSqlTaggedConstants.DropIndex, TSqlTaggedConstants.DropSynonym, TSqlTaggedConstants.DropTrigger, TSqlTaggedConstants.DropType, TSqlTaggedConstants.DenyStatement, TSqlTaggedConstants.RestoreDatabaseBase, TSqlTaggedConstants.RestoreVerifyOnly, TSqlTaggedConstants.CloseMasterKey, TSqlTaggedConstants.CloseSymmetricKey, TSqlTaggedConstants.OpenMasterKey, TSqlTaggedConstants.OpenSymmetricKey, TSqlTaggedConstants.RaiserrorStatement, TSqlTaggedConstants.EndConversationStatement, TSqlTaggedConstants.ReceiveStatement, TSqlTaggedConstants.WaitFor, TSqlTaggedConstants.BeginDialogStatement, TSqlTaggedConstants.CheckpointStat, TSqlTaggedConstants.CreateStatisticsStatement, TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall, TSqlTaggedConstants.EmptyStat, TSqlTaggedConstants.LabeledMultiStat, TSqlTaggedConstants.LinenoStatement, TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.MergeStatement, TSqlTaggedConstants.ParenthesizedSelect, TSqlTaggedConstants.Print, TSqlTaggedConstants.ProcedureCall, TSqlTaggedConstants.ReconfigureStatement, TSqlTaggedConstants.RenameObjectStatement, TSqlTaggedConstants.RevertStatement, TSqlTaggedConstants.SendStatement, TSqlTaggedConstants.SetUserStatement, TSqlTaggedConstants.Stat, TSqlTaggedConstants.ThrowStatement, TSqlTaggedConstants.TryCatchStatement, TSqlTaggedConstants.Updatetext, TSqlTaggedConstants.UseStatement, TSqlTaggedConstants.UpdateStatement, TSqlTaggedConstants.UpdateStatisticsStatement, TSqlTaggedConstants.SetStatement, TSqlTaggedConstants.Transaction
            , Miberia.AnsiSql.AST.SqlTaggedConstants.AlterTableAction, 10, TSqlTaggedConstants.AddIndexClause, TSqlTaggedConstants.AlterColumnDefinition, TSqlTaggedConstants.AddTableElement, TSqlTaggedConstants.AlterTableEnableDisableTracking, TSqlTaggedConstants.CheckConstraintAction, TSqlTaggedConstants.EnableDisableFileTableNamespaceAction, TSqlTaggedConstants.EnableDisableTrigger, TSqlTaggedConstants.RebuildAlterTableAction, TSqlTaggedConstants.SetAlterTableAction, TSqlTaggedConstants.SwitchAlterTableAction
            , Miberia.AnsiSql.AST.SqlTaggedConstants.AlterColumnAction, 3, TSqlTaggedConstants.AlterColumnAddDropColumnMaskedOption, TSqlTaggedConstants.AlterColumnAddDropColumnProperty, TSqlTaggedConstants.AlterColumnDataType
            , Miberia.AnsiSql.AST.SqlTaggedConstants.AlterColumnDefinition, 1, TSqlTaggedConstants.AlterColumnDefinition
            , Miberia.AnsiSql.AST.SqlTaggedConstants.AddTableElement, 1, TSqlTaggedConstants.AddTableElement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DefaultColumnConstraint, 1, TSqlTaggedConstants.DefaultColumnConstraint
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ColumnConstraint, 4, TSqlTaggedConstants.DefaultColumnConstraint, TSqlTaggedConstants.CheckColumnConstraint, TSqlTaggedConstants.UniqueColumnConstraint, TSqlTaggedConstants.UniqueIndexColumnConstraint
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DropColumnDefinition, 1, TSqlTaggedConstants.DropColumnDefinition
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DropTableElement, 2, TSqlTaggedConstants.DropColumnDefinition, TSqlTaggedConstants.DropTableConstraintDefinition
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DropTableConstraintDefinition, 1, TSqlTaggedConstants.DropTableConstraintDefinition
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TableElement, 3, TSqlTaggedConstants.GeneratedAlwaysAddClause, TSqlTaggedConstants.ColumnSetDefinition, TSqlTaggedConstants.TableIndex
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Atom, 6, TSqlTaggedConstants.Keyword, TSqlTaggedConstants.Punctuator, TSqlTaggedConstants.BracketedIdent, TSqlTaggedConstants.StringLiteralAliasIdent, TSqlTaggedConstants.Operator, TSqlTaggedConstants.TypeAliasKeyword
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DataManipulationLanguage, 8, TSqlTaggedConstants.BulkInsert, TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall, TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.MergeStatement, TSqlTaggedConstants.ParenthesizedSelect, TSqlTaggedConstants.UpdateStatement, TSqlTaggedConstants.UpdateStatisticsStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CreateIndex, 1, TSqlTaggedConstants.CreateIndex
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CreateIndexProperties, 1, TSqlTaggedConstants.CreateIndexKind
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ProcedureStart, 2, TSqlTaggedConstants.CreateProcedureStart, TSqlTaggedConstants.DropProcedureStart
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ParameterDeclaration, 1, TSqlTaggedConstants.ProcedureParameter
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CheckColumnConstraint, 1, TSqlTaggedConstants.CheckColumnConstraint
            , Miberia.AnsiSql.AST.SqlTaggedConstants.GeneratedAsRow, 1, TSqlTaggedConstants.GeneratedAsRow
            , Miberia.AnsiSql.AST.SqlTaggedConstants.GeneratedClauseValue, 1, TSqlTaggedConstants.GeneratedAsRow
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UniqueColumnConstraint, 2, TSqlTaggedConstants.UniqueColumnConstraint, TSqlTaggedConstants.UniqueIndexColumnConstraint
            , Miberia.AnsiSql.AST.SqlTaggedConstants.PeriodSystemTime, 1, TSqlTaggedConstants.PeriodSystemTime
            , Miberia.AnsiSql.AST.SqlTaggedConstants.PeriodSpecification, 1, TSqlTaggedConstants.PeriodSystemTime
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TableElementList, 1, TSqlTaggedConstants.TableElementList
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TableContentsSource, 1, TSqlTaggedConstants.TableElementList
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UniqueConstraintDefinition, 2, TSqlTaggedConstants.UniqueConstraintDefinition, TSqlTaggedConstants.UniqueIndexConstraintDefinition
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TableConstraint, 5, TSqlTaggedConstants.UniqueConstraintDefinition, TSqlTaggedConstants.UniqueIndexConstraintDefinition, TSqlTaggedConstants.ConnectionConstraint, TSqlTaggedConstants.DefaultConstraintDefinition, TSqlTaggedConstants.CheckConstraintDefinition
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CreateTypeBaseBody, 1, TSqlTaggedConstants.CreateTypeFromBody
            , Miberia.AnsiSql.AST.SqlTaggedConstants.StartOption, 1, TSqlTaggedConstants.OrAlter
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ViewSpecification, 1, TSqlTaggedConstants.ViewWithClause
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CursorOption, 4, TSqlTaggedConstants.CursorDynamism, TSqlTaggedConstants.CursorForwardScroll, TSqlTaggedConstants.CursorLocalGlobal, TSqlTaggedConstants.CursorReadScroll
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CloseStatement, 1, TSqlTaggedConstants.Close
            , Miberia.AnsiSql.AST.SqlTaggedConstants.FetchStatement, 1, TSqlTaggedConstants.FetchStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.OpenStatement, 1, TSqlTaggedConstants.Open
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DropIndex, 1, TSqlTaggedConstants.DropIndex
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DropStatement, 1, TSqlTaggedConstants.DropIndex
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DropSynonym, 1, TSqlTaggedConstants.DropSynonym
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DropTrigger, 1, TSqlTaggedConstants.DropTrigger
            , Miberia.AnsiSql.AST.SqlTaggedConstants.IndexOnObject, 1, TSqlTaggedConstants.IndexOnObject
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ExecuteBody, 5, TSqlTaggedConstants.ExecuteAsBody, TSqlTaggedConstants.ExecuteAtBody, TSqlTaggedConstants.ExecuteBody, TSqlTaggedConstants.ExecuteOpenDataSourceBody, TSqlTaggedConstants.ExecuteStringBody
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ExprName, 4, TSqlTaggedConstants.AtNameExpr, TSqlTaggedConstants.DotSingleNameExpr, TSqlTaggedConstants.QualifiedNameExpr, TSqlTaggedConstants.SingleNameExpr
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Expr, 13, TSqlTaggedConstants.AtNameExpr, TSqlTaggedConstants.DotSingleNameExpr, TSqlTaggedConstants.ExprAlias, TSqlTaggedConstants.QualifiedNameExpr, TSqlTaggedConstants.SingleNameExpr, TSqlTaggedConstants.DataTypeArgument, TSqlTaggedConstants.LanguageArgument, TSqlTaggedConstants.LocalVariableAssignExpression, TSqlTaggedConstants.NextValueExpr, TSqlTaggedConstants.OdbcScalarFunction, TSqlTaggedConstants.SignedNumericELiteral, TSqlTaggedConstants.BinaryOperation, TSqlTaggedConstants.UnaryExpr
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ExprAliasBase, 1, TSqlTaggedConstants.ExprAlias
            , Miberia.AnsiSql.AST.SqlTaggedConstants.QualifiedNameExprBase, 1, TSqlTaggedConstants.QualifiedNameExpr
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TableFactor, 6, TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.ChangeTableFunctionCall, TSqlTaggedConstants.OpenDataSourceTableFactor, TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.VariableFactor
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TableReference, 6, TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.ChangeTableFunctionCall, TSqlTaggedConstants.OpenDataSourceTableFactor, TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.VariableFactor
            , Miberia.AnsiSql.AST.SqlTaggedConstants.FromElement, 6, TSqlTaggedConstants.DmlTableFactor, TSqlTaggedConstants.ChangeTableFunctionCall, TSqlTaggedConstants.OpenDataSourceTableFactor, TSqlTaggedConstants.OpenRowsetBulkFunctionCall, TSqlTaggedConstants.TableValueConstructorTableFactor, TSqlTaggedConstants.VariableFactor
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DataControlPrivileges, 1, TSqlTaggedConstants.DenyStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DataControlLanguage, 1, TSqlTaggedConstants.DenyStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.InsertStatementBody, 2, TSqlTaggedConstants.InsertBodyStatement, TSqlTaggedConstants.InsertIntoBodyStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.InsertIntoBody, 1, TSqlTaggedConstants.InsertIntoBodyStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.InsertIntoValues, 2, TSqlTaggedConstants.InsertIntoExecute, TSqlTaggedConstants.InsertIntoValues
            , Miberia.AnsiSql.AST.SqlTaggedConstants.InsertionTarget, 2, TSqlTaggedConstants.InsertionTargetVariable, TSqlTaggedConstants.InsertionTargetTableValuedFunctionCall
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Name, 4, TSqlTaggedConstants.AtName, TSqlTaggedConstants.DotSimpleName, TSqlTaggedConstants.SysName, TSqlTaggedConstants.DoubleDotIdentifier
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Ident, 2, TSqlTaggedConstants.BracketedIdent, TSqlTaggedConstants.StringLiteralAliasIdent
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CacheIdentityOption, 1, TSqlTaggedConstants.DefaultCache
            , Miberia.AnsiSql.AST.SqlTaggedConstants.BasicSequenceGeneratorOption, 1, TSqlTaggedConstants.DefaultCache
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CreateTriggerStart, 1, TSqlTaggedConstants.CreateOrAlterTriggerStart
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TriggerStart, 1, TSqlTaggedConstants.CreateOrAlterTriggerStart
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ActionTime, 1, TSqlTaggedConstants.ForActionTime
            , Miberia.AnsiSql.AST.SqlTaggedConstants.BaseTriggerOnClause, 2, TSqlTaggedConstants.TriggerOnAllServerClause, TSqlTaggedConstants.TriggerOnDatabaseClause
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CheckConstraintDefinition, 1, TSqlTaggedConstants.CheckConstraintDefinition
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CrossOuterApplyClause, 1, TSqlTaggedConstants.CrossOuterApplyClause
            , Miberia.AnsiSql.AST.SqlTaggedConstants.JoinElement, 2, TSqlTaggedConstants.CrossOuterApplyClause, TSqlTaggedConstants.NaturalQualifiedJoin
            , Miberia.AnsiSql.AST.SqlTaggedConstants.CursorProperties, 1, TSqlTaggedConstants.CursorProperties
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ArgumentBase, 2, TSqlTaggedConstants.DataTypeArgument, TSqlTaggedConstants.LanguageArgument
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DeleteStatement, 1, TSqlTaggedConstants.Delete
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Delete, 2, TSqlTaggedConstants.Delete, TSqlTaggedConstants.DeleteTableValuedFunctionCall
            , Miberia.AnsiSql.AST.SqlTaggedConstants.SelectBodyClause, 3, TSqlTaggedConstants.ForClause, TSqlTaggedConstants.OptionClause, TSqlTaggedConstants.OrderBy
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ForKeywordTime, 2, TSqlTaggedConstants.ForSystemTimeAll, TSqlTaggedConstants.ForSystemTimeContainedIn
            , Miberia.AnsiSql.AST.SqlTaggedConstants.BaseLabeledStat, 1, TSqlTaggedConstants.LabeledMultiStat
            , Miberia.AnsiSql.AST.SqlTaggedConstants.LocalVariableDeclare, 1, TSqlTaggedConstants.LocalVariableDeclare
            , Miberia.AnsiSql.AST.SqlTaggedConstants.SetQuery, 2, TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.ParenthesizedSelect
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Query, 2, TSqlTaggedConstants.MergeSetQuery, TSqlTaggedConstants.ParenthesizedSelect
            , Miberia.AnsiSql.AST.SqlTaggedConstants.MergeStatement, 1, TSqlTaggedConstants.MergeStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.NaturalQualifiedJoin, 1, TSqlTaggedConstants.NaturalQualifiedJoin
            , Miberia.AnsiSql.AST.SqlTaggedConstants.NextValueExpr, 1, TSqlTaggedConstants.NextValueExpr
            , Miberia.AnsiSql.AST.SqlTaggedConstants.OrderBy, 1, TSqlTaggedConstants.OrderBy
            , Miberia.AnsiSql.AST.SqlTaggedConstants.ReturnsType, 1, TSqlTaggedConstants.ReturnsTableType
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TransactionControlLanguage, 1, TSqlTaggedConstants.RevertStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.RoutineBody, 1, TSqlTaggedConstants.RoutineBody
            , Miberia.AnsiSql.AST.SqlTaggedConstants.SelectBody, 1, TSqlTaggedConstants.SelectBody
            , Miberia.AnsiSql.AST.SqlTaggedConstants.SignedNumericLiteral, 1, TSqlTaggedConstants.SignedNumericELiteral
            , Miberia.AnsiSql.AST.SqlTaggedConstants.LiteralExpr, 1, TSqlTaggedConstants.SignedNumericELiteral
            , Miberia.AnsiSql.AST.SqlTaggedConstants.IsolationLevel, 1, TSqlTaggedConstants.TransactionIsolationLevelSnapshot
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UpdateTarget, 2, TSqlTaggedConstants.UpdateTableValuedFunctionCall, TSqlTaggedConstants.UpdateTargetName
            , Miberia.AnsiSql.AST.SqlTaggedConstants.WithElement, 1, TSqlTaggedConstants.XmlNameSpaceCTE
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DateTime, 1, TSqlTaggedConstants.DateTimes
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DateTimeType, 1, TSqlTaggedConstants.DateTimeType
            , Miberia.AnsiSql.AST.SqlTaggedConstants.DataType, 4, TSqlTaggedConstants.DateTimeType, TSqlTaggedConstants.SimpleDataType, TSqlTaggedConstants.UserDefinedType, TSqlTaggedConstants.XmlType
            , Miberia.AnsiSql.AST.SqlTaggedConstants.SimpleDataType, 1, TSqlTaggedConstants.SimpleDataType
            , Miberia.AnsiSql.AST.SqlTaggedConstants.TypeAliasKeywordBase, 1, TSqlTaggedConstants.TypeAliasKeyword
            , Miberia.AnsiSql.AST.SqlTaggedConstants.Keyword, 1, TSqlTaggedConstants.TypeAliasKeyword
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UserDefinedType, 1, TSqlTaggedConstants.UserDefinedType
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UpdateSetElement, 2, TSqlTaggedConstants.UpdateSetArgumentElement, TSqlTaggedConstants.UpdateSetExprElement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UpdateSetExprElement, 1, TSqlTaggedConstants.UpdateSetExprElement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UpdateStatement, 1, TSqlTaggedConstants.UpdateStatement
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UpdateTargetName, 1, TSqlTaggedConstants.UpdateTargetName
            , Miberia.AnsiSql.AST.SqlTaggedConstants.UpdateOption, 2, TSqlTaggedConstants.UpdateOptionsClauseOption, TSqlTaggedConstants.UpdateOutputClauseOption
            };

            // Names of the 517 compound node types, indexed 0 to 516 in the same order as the
            // first 517 entries of compoundSets. The strings carry no dialect prefix; "TSql" is
            // given separately as Prefix in the setup. Inserting a name anywhere but the end
            // shifts every later index. compoundMap, the trailing comments and compoundSets would
            // then all need the same shift.
            var compoundNames = new[]
            {
                "AbortAlterAction", // 0
                "DisableAlterAction", // 1
                "PauseAlterAction", // 2
                "RebuildAlterIndexAction", // 3
                "ReorganizeAlterAction", // 4
                "ResumeAlterAction", // 5
                "SetAlterAction", // 6
                "AlterIndex", // 7
                "AlterPartitionFunction", // 8
                "AlterPartitionScheme", // 9
                "AlterSchemaTransfer", // 10
                "TransferEntityType", // 11
                "AcceleratedRecovery", // 12
                "AutoCleanup", // 13
                "AutoCreateStatistics", // 14
                "AutomaticTuning", // 15
                "ChangeRetention", // 16
                "ChangeTracking", // 17
                "ChangeTrackingOnOff", // 18
                "ChangeTrackingOptionList", // 19
                "CleanupPolicy", // 20
                "CompatibilityLevelOption", // 21
                "Containment", // 22
                "CursorDefault", // 23
                "DefaultLanguageOption", // 24
                "DelayedDurability", // 25
                "DirectoryNameOption", // 26
                "FederatedService", // 27
                "FileStreamOption", // 28
                "IncrementalOnOff", // 29
                "KeywordEqualNumber", // 30
                "ModeCopyOnly", // 31
                "NonTransactedAccess", // 32
                "ParameterizationOption", // 33
                "PersistentVersion", // 34
                "QueryCapturePolicy", // 35
                "QueryCapturePolicyOptionList", // 36
                "QueryStoreClear", // 37
                "QueryStoreKeywordEqual", // 38
                "QueryStoreList", // 39
                "QueryStoreNumber", // 40
                "QueryStoreOff", // 41
                "QueryStoreOn", // 42
                "QueryStoreOption", // 43
                "RecoveryOption", // 44
                "RemoteDataArchiveOption", // 45
                "RemoteDataArchiveServer", // 46
                "ServerCredential", // 47
                "SetEncryptionOption", // 48
                "SetKeywordOnOff", // 49
                "SetKeywordOption", // 50
                "SuspendForSnapshot", // 51
                "TargetRecoveryTime", // 52
                "TwoDigitYear", // 53
                "AlterDatabase", // 54
                "AlterDatabaseCollateName", // 55
                "AlterDatabaseScoped", // 56
                "AlterScopedSetValue", // 57
                "ClearProcedureCache", // 58
                "DbUserAccessOption", // 59
                "ForSecondary", // 60
                "ModifyDatabaseName", // 61
                "NoWait", // 62
                "RollbackAfterValue", // 63
                "RollbackImmediate", // 64
                "ScopedConfigurationSetOption", // 65
                "SetOptionKeywordExpr", // 66
                "SetOptionSpecWithTermination", // 67
                "WithTermination", // 68
                "AddDropCredential", // 69
                "AlterLoginStatement", // 70
                "CheckOnOff", // 71
                "NoCredential", // 72
                "OldPassword", // 73
                "PasswordOption", // 74
                "SetOptionAssign", // 75
                "SetPassword", // 76
                "StatusOption", // 77
                "WithAlterLoginOption", // 78
                "AlterRoleMember", // 79
                "AlterRoleWithName", // 80
                "AddClusteredBody", // 81
                "AddFileGroupBody", // 82
                "AddIndexClause", // 83
                "AddNonClusteredBody", // 84
                "BucketClause", // 85
                "HashBucketClause", // 86
                "NonClusteredClause", // 87
                "NonClusteredHashBucketClause", // 88
                "AlterColumnAddDropColumnMaskedOption", // 89
                "AlterColumnAddDropColumnProperty", // 90
                "AlterColumnDataType", // 91
                "AlterColumnDefinition", // 92
                "WithOnlineClause", // 93
                "DataDeletionBody", // 94
                "DeletionRetentionPeriod", // 95
                "FilterColumn", // 96
                "HistoryRetentionPeriod", // 97
                "SystemVersioningBody", // 98
                "AddTableElement", // 99
                "AlterTableEnableDisableTracking", // 100
                "CheckConstraintAction", // 101
                "DefaultColumnConstraint", // 102
                "DropColumnDefinition", // 103
                "DropTableConstraintDefinition", // 104
                "EnableDisableFileTableNamespaceAction", // 105
                "EnableDisableTrigger", // 106
                "GeneratedAlwaysAddClause", // 107
                "GeneratedAlwaysColumnConstraints", // 108
                "GeneratedAlwaysColumnData", // 109
                "GeneratedAlwaysColumnValues", // 110
                "NameSequence", // 111
                "PartitionAlterTableClause", // 112
                "RebuildAlterCompound", // 113
                "RebuildAlterTableAction", // 114
                "SetAlterTableAction", // 115
                "SwitchAlterTableAction", // 116
                "TableOptionLockEscalation", // 117
                "WaitAtLowPriority", // 118
                "WithCheckNoCheck", // 119
                "WithLowPriorityLockWait", // 120
                "WithTrackColumnsClause", // 121
                "WithValues", // 122
                "BackupDatabase", // 123
                "BackupWithClause", // 124
                "MirrorToClause", // 125
                "ToBackupDevice", // 126
                "WithDifferential", // 127
                "BitwiseExclusiveOr", // 128
                "Is", // 129
                "BulkInsert", // 130
                "BulkWith", // 131
                "NameExprBulkOption", // 132
                "OrderBulkOption", // 133
                "AssemblyPermissionSet", // 134
                "CreateAssembly", // 135
                "CreateExternalDataSource", // 136
                "CreateExternalFileFormat", // 137
                "ExternalDataSourceCredential", // 138
                "ExternalDataSourceLocation", // 139
                "ExternalDataSourcePushdown", // 140
                "ExternalDataSourceType", // 141
                "ExternalFileFormatOptions", // 142
                "ExternalFileFormatType", // 143
                "FileFormatOptionItem", // 144
                "TableOptionDataSource", // 145
                "TableOptionExternalLocation", // 146
                "TableOptionFileFormat", // 147
                "TableOptionRejectType", // 148
                "TableOptionRejectValue", // 149
                "InlineOption", // 150
                "CreateIndex", // 151
                "CreateIndexKind", // 152
                "IncludeColumns", // 153
                "IndexUsingClause", // 154
                "CreateLoginStatement", // 155
                "CreatePartitionFunction", // 156
                "CreatePartitionScheme", // 157
                "CreateProcedureStart", // 158
                "EncryptionOption", // 159
                "ExecuteOption", // 160
                "ExternalNameOption", // 161
                "ForReplicationClause", // 162
                "NativeCompilationOption", // 163
                "ProcedureParameter", // 164
                "RecompileOption", // 165
                "SchemaBindingOption", // 166
                "WithProcedureOption", // 167
                "AsExpressionColumnOption", // 168
                "CheckColumnConstraint", // 169
                "ColumnEncryptedOption", // 170
                "ColumnIndex", // 171
                "ColumnMaskedOption", // 172
                "ColumnOptionKeyword", // 173
                "DataCompression", // 174
                "EncryptionTypeEquals", // 175
                "FileStreamOn", // 176
                "FillFactor", // 177
                "GeneratedAsRow", // 178
                "IndexOptionCompressionDelay", // 179
                "IndexOptionDataCompression", // 180
                "IndexOptionFillfactor", // 181
                "IndexOptionOnOff", // 182
                "IndexOptionValue", // 183
                "IndexOptionValueList", // 184
                "IndexOptionXMLCompression", // 185
                "MaxdopIndexOption", // 186
                "MaxDurationOption", // 187
                "MoveToIndexOption", // 188
                "NotForReplicationOption", // 189
                "OnFileGroupDefault", // 190
                "OnlineIndexOption", // 191
                "OnPartitions", // 192
                "OnPartitionSchema", // 193
                "PartitionsItem", // 194
                "PersistedColumnOption", // 195
                "UniqueColumnConstraint", // 196
                "UniqueIndexColumnConstraint", // 197
                "WithFillFactor", // 198
                "WithIndexOption", // 199
                "XMLCompression", // 200
                "ColumnSetDefinition", // 201
                "FileStreamOnOption", // 202
                "TextImageOn", // 203
                "WithTableOption", // 204
                "TableIndex", // 205
                "TableIndexColumnItem", // 206
                "DataConsistencyCheck", // 207
                "HistoryTable", // 208
                "OffMigrationState", // 209
                "OnTableStretchOptions", // 210
                "RetentionValue", // 211
                "TableOptionClusteredIndex", // 212
                "TableOptionDataCompression", // 213
                "TableOptionDataDeletion", // 214
                "TableOptionDistribution", // 215
                "TableOptionFileTable", // 216
                "TableOptionHeap", // 217
                "TableOptionMemoryOptimized", // 218
                "TableOptionPartition", // 219
                "TableOptionRemote", // 220
                "TableOptionSystemVersioning", // 221
                "TableStretchOptions", // 222
                "AsFileTable", // 223
                "PeriodSystemTime", // 224
                "TableElementList", // 225
                "UniqueConstraintDefinition", // 226
                "UniqueIndexConstraintDefinition", // 227
                "CreateTypeFromBody", // 228
                "AllowEncryptedValue", // 229
                "CreateUser", // 230
                "DefaultLanguage", // 231
                "DefaultSchemaName", // 232
                "ExternalProvider", // 233
                "ForOrFromLogin", // 234
                "WithLimitedOptions", // 235
                "OrAlter", // 236
                "ViewAttributeItem", // 237
                "ViewWithClause", // 238
                "CreateXmlSchemaCollection", // 239
                "CursorDynamism", // 240
                "CursorForwardScroll", // 241
                "CursorGlobal", // 242
                "CursorLocal", // 243
                "CursorOptimistic", // 244
                "CursorReadOnly", // 245
                "CursorScroll", // 246
                "SetCursor", // 247
                "Close", // 248
                "Deallocate", // 249
                "FetchStatement", // 250
                "Open", // 251
                "DbccStatement", // 252
                "DbccWithClause", // 253
                "DropAssembly", // 254
                "DropDatabase", // 255
                "DropIndex", // 256
                "DropProcedureStart", // 257
                "DropSynonym", // 258
                "DropTrigger", // 259
                "DropType", // 260
                "IndexOnObject", // 261
                "ContextSpecification", // 262
                "CookieInto", // 263
                "ExecuteAsBody", // 264
                "ExecuteAtBody", // 265
                "ExecuteBody", // 266
                "ExecuteOpenDataSourceBody", // 267
                "ExecuteProcedureArg", // 268
                "ExecuteRecompileOption", // 269
                "ExecuteResultSetOption", // 270
                "ExecuteSpExecSqlBody", // 271
                "ExecuteStringBody", // 272
                "ModuleName", // 273
                "NoRevert", // 274
                "ResultSetsDefinitionColumn", // 275
                "ResultSetsDefinitionForXml", // 276
                "ResultSetsDefinitionObject", // 277
                "ResultSetsDefinitionType", // 278
                "ResultSetsNone", // 279
                "ResultSetsUndefined", // 280
                "WithExecuteClause", // 281
                "AtNameExpr", // 282
                "DotSingleNameExpr", // 283
                "ExprAlias", // 284
                "QualifiedNameExpr", // 285
                "SingleNameExpr", // 286
                "DmlTableFactor", // 287
                "DmlTableFactorSource", // 288
                "TableSampleClause", // 289
                "ConnectSqlPermission", // 290
                "DenyStatement", // 291
                "ObjectNamePrivileges", // 292
                "PermissionValue", // 293
                "SinglePermissionKeyword", // 294
                "TakeOwnerShipPermission", // 295
                "ViewChangeTrackingPermission", // 296
                "ViewDefinitionPermission", // 297
                "ForceSeekHint", // 298
                "IndexHint", // 299
                "NameExprTableHint", // 300
                "NoExpandHint", // 301
                "NoExpandValue", // 302
                "StandAloneTableHint", // 303
                "GroupHint", // 304
                "NameExprQueryHint", // 305
                "OptimizeForQueryHint", // 306
                "OptimizeForUnknown", // 307
                "OptimizeForVariable", // 308
                "OptimizeForVariableItem", // 309
                "TableQueryHint", // 310
                "UnionJoinHint", // 311
                "UseHintName", // 312
                "UsePlanN", // 313
                "QueryHintOption", // 314
                "InsertBodyStatement", // 315
                "InsertIntoBodyStatement", // 316
                "InsertIntoExecute", // 317
                "InsertIntoValues", // 318
                "InsertionTargetVariable", // 319
                "AtName", // 320
                "DotSimpleName", // 321
                "SysName", // 322
                "LegacyNotGt", // 323
                "LegacyNotLt", // 324
                "NotGreaterThan", // 325
                "NotLessThan", // 326
                "ScopeResolution", // 327
                "FileFilegroupOption", // 328
                "FileOrFilegroups", // 329
                "FilePasswordRestoreOption", // 330
                "FilestreamWithOption", // 331
                "FromBackupDevice", // 332
                "MoveTo", // 333
                "MoveToSequence", // 334
                "PointInTimeWithOption", // 335
                "RecoveryOptionKeyword", // 336
                "RestoreBody", // 337
                "RestoreDatabaseBase", // 338
                "RestoreDatabasePages", // 339
                "RestoreOption", // 340
                "RestoreOptionKeyword", // 341
                "RestoreOptionKeywordEquals", // 342
                "RestoreOptionStats", // 343
                "RestoreVerifyOnly", // 344
                "ServiceBrokerWithOption", // 345
                "StandByClause", // 346
                "WithRestoreOption", // 347
                "DefaultCache", // 348
                "ElseIfStartDefinition", // 349
                "AllSymmetricKeys", // 350
                "CertificateDecryptionMechanism", // 351
                "CloseMasterKey", // 352
                "CloseSymmetricKey", // 353
                "OpenMasterKey", // 354
                "OpenSymmetricKey", // 355
                "PasswordDecryptionMechanism", // 356
                "SymmetricKeyDecryptionMechanism", // 357
                "WithPassword", // 358
                "RaiserrorStatement", // 359
                "WithRaiserrorOption", // 360
                "RevokeClassType", // 361
                "EndConversationStatement", // 362
                "EndConversationWith", // 363
                "ErrorDescription", // 364
                "ReceiveStatement", // 365
                "WaitFor", // 366
                "WaitForStatementGetConversationGroup", // 367
                "WaitForStatementReceive", // 368
                "WaitForTimeOrDelay", // 369
                "WithCleanupStatement", // 370
                "ConnectionClause", // 371
                "ConnectionConstraint", // 372
                "DefaultConstraintDefinition", // 373
                "CreateOrAlterTriggerStart", // 374
                "EnableDisableTriggerStatement", // 375
                "ForActionTime", // 376
                "LogonTriggerClause", // 377
                "MultipleTriggerEvent", // 378
                "TriggerOnAllServerClause", // 379
                "TriggerOnDatabaseClause", // 380
                "WithAppend", // 381
                "AsDataTypePostArgument", // 382
                "Assignment", // 383
                "AtomicBlock", // 384
                "AtomicBlockWith", // 385
                "AtomicLanguageSetting", // 386
                "AuthorizationName", // 387
                "BeginDialogStatement", // 388
                "BeginDialogToService", // 389
                "BeginDialogWith", // 390
                "BeginDialogWithElement", // 391
                "BeginTransaction", // 392
                "ChangeTableChangesArguments", // 393
                "ChangeTableFunctionCall", // 394
                "ChangeTableVersionArguments", // 395
                "CheckConstraintDefinition", // 396
                "CheckEnableNoValidate", // 397
                "CheckpointStat", // 398
                "ClusteredNonClusteredKeyword", // 399
                "ColumnDefinitionTableHint", // 400
                "ColumnJsonPathHint", // 401
                "ColumnPointer", // 402
                "CommitTransaction", // 403
                "CompoundSetStatement", // 404
                "CreateStatisticsStatement", // 405
                "CrossOuterApplyClause", // 406
                "CursorProperties", // 407
                "DataTypeArgument", // 408
                "Delete", // 409
                "DeleteTableValuedFunctionCall", // 410
                "DoubleDotIdentifier", // 411
                "EmptyStat", // 412
                "EqualDefault", // 413
                "ExprOrColumnPointer", // 414
                "ForArguments", // 415
                "ForArgumentsCallsOptions", // 416
                "ForArgumentsOption", // 417
                "ForClause", // 418
                "ForSystemTimeAll", // 419
                "ForSystemTimeContainedIn", // 420
                "IfExists", // 421
                "IndexPartition", // 422
                "InsertionTargetTableValuedFunctionCall", // 423
                "KeywordEqualsExpr", // 424
                "LabeledMultiStat", // 425
                "LanguageArgument", // 426
                "LinenoStatement", // 427
                "LocalVariableAssignExpression", // 428
                "LocalVariableDeclare", // 429
                "MergeHint", // 430
                "MergeSetQuery", // 431
                "MergeStatement", // 432
                "NaturalQualifiedJoin", // 433
                "NextValueExpr", // 434
                "OdbcScalarFunction", // 435
                "OnContract", // 436
                "OpenDataSourceTableFactor", // 437
                "OpenRowsetBulkFunctionCall", // 438
                "OptionClause", // 439
                "OrderBy", // 440
                "OverClause", // 441
                "ParenthesizedSelect", // 442
                "PartitionAll", // 443
                "Print", // 444
                "ProcedureCall", // 445
                "RangeOptionStatement", // 446
                "ReconfigureStatement", // 447
                "RenameObjectStatement", // 448
                "ReturnsTableType", // 449
                "RevertStatement", // 450
                "RollbackName", // 451
                "RoutineBody", // 452
                "SaveTransaction", // 453
                "SelectBody", // 454
                "SendStatement", // 455
                "SessionSettings", // 456
                "SessionSettingsArgument", // 457
                "SetDateformatStatement", // 458
                "SetDeadlockPriority", // 459
                "SetIdentityInsertStatement", // 460
                "SetIsolationLevelStatement", // 461
                "SetLocalVariableStatement", // 462
                "SetStatisticsStatement", // 463
                "SetUserStatement", // 464
                "SetVariableMethod", // 465
                "SignedNumericELiteral", // 466
                "SimpleSetStatement", // 467
                "Stat", // 468
                "TableHintLimited", // 469
                "TableValueConstructor", // 470
                "TableValueConstructorTableFactor", // 471
                "ThrowStatement", // 472
                "TopClause", // 473
                "TransactionIsolationLevel", // 474
                "TransactionIsolationLevelSnapshot", // 475
                "TryCatchStatement", // 476
                "UpdateTableValuedFunctionCall", // 477
                "Updatetext", // 478
                "UseStatement", // 479
                "VariableFactor", // 480
                "WithExprSequence", // 481
                "WithLog", // 482
                "WithMergeHint", // 483
                "WithNoDependents", // 484
                "WithPartitionsClause", // 485
                "XmlNameSpaceCTE", // 486
                "DateTimes", // 487
                "DateTimeType", // 488
                "SimpleDataType", // 489
                "UserDefinedType", // 490
                "XmlType", // 491
                "UpdateSetArgumentElement", // 492
                "UpdateSetExprElement", // 493
                "UpdateStatement", // 494
                "UpdateTargetName", // 495
                "WithTableHintLimitedClause", // 496
                "UpdateOptionsClauseOption", // 497
                "UpdateOutputClauseOption", // 498
                "FullscanPersist", // 499
                "PersistSamplePercent", // 500
                "ResampleOnPartitions", // 501
                "SamplePersist", // 502
                "UpdateStatisticsName", // 503
                "UpdateStatisticsSeqName", // 504
                "UpdateStatisticsStatement", // 505
                "UpdateStatisticsWith", // 506
                "UpdateStatisticsWithIncremental", // 507
                "UpdateStatisticsWithKeyword", // 508
                "UpdateStatisticsWithMaxop", // 509
                "UpdateStatisticsWithNorecompute", // 510
                "UpdateStatsStreamOption", // 511
                "CommaSeparatedTableHints", // 512
                "KeywordTableHint", // 513
                "OpenXmlWithTableNameClause", // 514
                "TableHints", // 515
                "WithTableHintClause", // 516
            };

            // Reverse lookup from compound name to index. It must agree entry by entry with
            // compoundNames; for example, "Stat" maps to 468 and compoundNames[468] is "Stat". The
            // collection initializer calls Add for each pair, so a repeated name throws
            // ArgumentException when the setup is built. With the default comparer, lookups are
            // case-sensitive, so "Updatetext" is found and "UpdateText" is not.
            var compoundMap = new Dictionary<string, int>
            {
                { "AbortAlterAction", 0 }, // 0
                { "DisableAlterAction", 1 }, // 1
                { "PauseAlterAction", 2 }, // 2
                { "RebuildAlterIndexAction", 3 }, // 3
                { "ReorganizeAlterAction", 4 }, // 4
                { "ResumeAlterAction", 5 }, // 5
                { "SetAlterAction", 6 }, // 6
                { "AlterIndex", 7 }, // 7
                { "AlterPartitionFunction", 8 }, // 8
                { "AlterPartitionScheme", 9 }, // 9
                { "AlterSchemaTransfer", 10 }, // 10
                { "TransferEntityType", 11 }, // 11
                { "AcceleratedRecovery", 12 }, // 12
                { "AutoCleanup", 13 }, // 13
                { "AutoCreateStatistics", 14 }, // 14
                { "AutomaticTuning", 15 }, // 15
                { "ChangeRetention", 16 }, // 16
                { "ChangeTracking", 17 }, // 17
                { "ChangeTrackingOnOff", 18 }, // 18
                { "ChangeTrackingOptionList", 19 }, // 19
                { "CleanupPolicy", 20 }, // 20
                { "CompatibilityLevelOption", 21 }, // 21
                { "Containment", 22 }, // 22
                { "CursorDefault", 23 }, // 23
                { "DefaultLanguageOption", 24 }, // 24
                { "DelayedDurability", 25 }, // 25
                { "DirectoryNameOption", 26 }, // 26
                { "FederatedService", 27 }, // 27
                { "FileStreamOption", 28 }, // 28
                { "IncrementalOnOff", 29 }, // 29
                { "KeywordEqualNumber", 30 }, // 30
                { "ModeCopyOnly", 31 }, // 31
                { "NonTransactedAccess", 32 }, // 32
                { "ParameterizationOption", 33 }, // 33
                { "PersistentVersion", 34 }, // 34
                { "QueryCapturePolicy", 35 }, // 35
                { "QueryCapturePolicyOptionList", 36 }, // 36
                { "QueryStoreClear", 37 }, // 37
                { "QueryStoreKeywordEqual", 38 }, // 38
                { "QueryStoreList", 39 }, // 39
                { "QueryStoreNumber", 40 }, // 40
                { "QueryStoreOff", 41 }, // 41
                { "QueryStoreOn", 42 }, // 42
                { "QueryStoreOption", 43 }, // 43
                { "RecoveryOption", 44 }, // 44
                { "RemoteDataArchiveOption", 45 }, // 45
                { "RemoteDataArchiveServer", 46 }, // 46
                { "ServerCredential", 47 }, // 47
                { "SetEncryptionOption", 48 }, // 48
                { "SetKeywordOnOff", 49 }, // 49
                { "SetKeywordOption", 50 }, // 50
                { "SuspendForSnapshot", 51 }, // 51
                { "TargetRecoveryTime", 52 }, // 52
                { "TwoDigitYear", 53 }, // 53
                { "AlterDatabase", 54 }, // 54
                { "AlterDatabaseCollateName", 55 }, // 55
                { "AlterDatabaseScoped", 56 }, // 56
                { "AlterScopedSetValue", 57 }, // 57
                { "ClearProcedureCache", 58 }, // 58
                { "DbUserAccessOption", 59 }, // 59
                { "ForSecondary", 60 }, // 60
                { "ModifyDatabaseName", 61 }, // 61
                { "NoWait", 62 }, // 62
                { "RollbackAfterValue", 63 }, // 63
                { "RollbackImmediate", 64 }, // 64
                { "ScopedConfigurationSetOption", 65 }, // 65
                { "SetOptionKeywordExpr", 66 }, // 66
                { "SetOptionSpecWithTermination", 67 }, // 67
                { "WithTermination", 68 }, // 68
                { "AddDropCredential", 69 }, // 69
                { "AlterLoginStatement", 70 }, // 70
                { "CheckOnOff", 71 }, // 71
                { "NoCredential", 72 }, // 72
                { "OldPassword", 73 }, // 73
                { "PasswordOption", 74 }, // 74
                { "SetOptionAssign", 75 }, // 75
                { "SetPassword", 76 }, // 76
                { "StatusOption", 77 }, // 77
                { "WithAlterLoginOption", 78 }, // 78
                { "AlterRoleMember", 79 }, // 79
                { "AlterRoleWithName", 80 }, // 80
                { "AddClusteredBody", 81 }, // 81
                { "AddFileGroupBody", 82 }, // 82
                { "AddIndexClause", 83 }, // 83
                { "AddNonClusteredBody", 84 }, // 84
                { "BucketClause", 85 }, // 85
                { "HashBucketClause", 86 }, // 86
                { "NonClusteredClause", 87 }, // 87
                { "NonClusteredHashBucketClause", 88 }, // 88
                { "AlterColumnAddDropColumnMaskedOption", 89 }, // 89
                { "AlterColumnAddDropColumnProperty", 90 }, // 90
                { "AlterColumnDataType", 91 }, // 91
                { "AlterColumnDefinition", 92 }, // 92
                { "WithOnlineClause", 93 }, // 93
                { "DataDeletionBody", 94 }, // 94
                { "DeletionRetentionPeriod", 95 }, // 95
                { "FilterColumn", 96 }, // 96
                { "HistoryRetentionPeriod", 97 }, // 97
                { "SystemVersioningBody", 98 }, // 98
                { "AddTableElement", 99 }, // 99
                { "AlterTableEnableDisableTracking", 100 }, // 100
                { "CheckConstraintAction", 101 }, // 101
                { "DefaultColumnConstraint", 102 }, // 102
                { "DropColumnDefinition", 103 }, // 103
                { "DropTableConstraintDefinition", 104 }, // 104
                { "EnableDisableFileTableNamespaceAction", 105 }, // 105
                { "EnableDisableTrigger", 106 }, // 106
                { "GeneratedAlwaysAddClause", 107 }, // 107
                { "GeneratedAlwaysColumnConstraints", 108 }, // 108
                { "GeneratedAlwaysColumnData", 109 }, // 109
                { "GeneratedAlwaysColumnValues", 110 }, // 110
                { "NameSequence", 111 }, // 111
                { "PartitionAlterTableClause", 112 }, // 112
                { "RebuildAlterCompound", 113 }, // 113
                { "RebuildAlterTableAction", 114 }, // 114
                { "SetAlterTableAction", 115 }, // 115
                { "SwitchAlterTableAction", 116 }, // 116
                { "TableOptionLockEscalation", 117 }, // 117
                { "WaitAtLowPriority", 118 }, // 118
                { "WithCheckNoCheck", 119 }, // 119
                { "WithLowPriorityLockWait", 120 }, // 120
                { "WithTrackColumnsClause", 121 }, // 121
                { "WithValues", 122 }, // 122
                { "BackupDatabase", 123 }, // 123
                { "BackupWithClause", 124 }, // 124
                { "MirrorToClause", 125 }, // 125
                { "ToBackupDevice", 126 }, // 126
                { "WithDifferential", 127 }, // 127
                { "BitwiseExclusiveOr", 128 }, // 128
                { "Is", 129 }, // 129
                { "BulkInsert", 130 }, // 130
                { "BulkWith", 131 }, // 131
                { "NameExprBulkOption", 132 }, // 132
                { "OrderBulkOption", 133 }, // 133
                { "AssemblyPermissionSet", 134 }, // 134
                { "CreateAssembly", 135 }, // 135
                { "CreateExternalDataSource", 136 }, // 136
                { "CreateExternalFileFormat", 137 }, // 137
                { "ExternalDataSourceCredential", 138 }, // 138
                { "ExternalDataSourceLocation", 139 }, // 139
                { "ExternalDataSourcePushdown", 140 }, // 140
                { "ExternalDataSourceType", 141 }, // 141
                { "ExternalFileFormatOptions", 142 }, // 142
                { "ExternalFileFormatType", 143 }, // 143
                { "FileFormatOptionItem", 144 }, // 144
                { "TableOptionDataSource", 145 }, // 145
                { "TableOptionExternalLocation", 146 }, // 146
                { "TableOptionFileFormat", 147 }, // 147
                { "TableOptionRejectType", 148 }, // 148
                { "TableOptionRejectValue", 149 }, // 149
                { "InlineOption", 150 }, // 150
                { "CreateIndex", 151 }, // 151
                { "CreateIndexKind", 152 }, // 152
                { "IncludeColumns", 153 }, // 153
                { "IndexUsingClause", 154 }, // 154
                { "CreateLoginStatement", 155 }, // 155
                { "CreatePartitionFunction", 156 }, // 156
                { "CreatePartitionScheme", 157 }, // 157
                { "CreateProcedureStart", 158 }, // 158
                { "EncryptionOption", 159 }, // 159
                { "ExecuteOption", 160 }, // 160
                { "ExternalNameOption", 161 }, // 161
                { "ForReplicationClause", 162 }, // 162
                { "NativeCompilationOption", 163 }, // 163
                { "ProcedureParameter", 164 }, // 164
                { "RecompileOption", 165 }, // 165
                { "SchemaBindingOption", 166 }, // 166
                { "WithProcedureOption", 167 }, // 167
                { "AsExpressionColumnOption", 168 }, // 168
                { "CheckColumnConstraint", 169 }, // 169
                { "ColumnEncryptedOption", 170 }, // 170
                { "ColumnIndex", 171 }, // 171
                { "ColumnMaskedOption", 172 }, // 172
                { "ColumnOptionKeyword", 173 }, // 173
                { "DataCompression", 174 }, // 174
                { "EncryptionTypeEquals", 175 }, // 175
                { "FileStreamOn", 176 }, // 176
                { "FillFactor", 177 }, // 177
                { "GeneratedAsRow", 178 }, // 178
                { "IndexOptionCompressionDelay", 179 }, // 179
                { "IndexOptionDataCompression", 180 }, // 180
                { "IndexOptionFillfactor", 181 }, // 181
                { "IndexOptionOnOff", 182 }, // 182
                { "IndexOptionValue", 183 }, // 183
                { "IndexOptionValueList", 184 }, // 184
                { "IndexOptionXMLCompression", 185 }, // 185
                { "MaxdopIndexOption", 186 }, // 186
                { "MaxDurationOption", 187 }, // 187
                { "MoveToIndexOption", 188 }, // 188
                { "NotForReplicationOption", 189 }, // 189
                { "OnFileGroupDefault", 190 }, // 190
                { "OnlineIndexOption", 191 }, // 191
                { "OnPartitions", 192 }, // 192
                { "OnPartitionSchema", 193 }, // 193
                { "PartitionsItem", 194 }, // 194
                { "PersistedColumnOption", 195 }, // 195
                { "UniqueColumnConstraint", 196 }, // 196
                { "UniqueIndexColumnConstraint", 197 }, // 197
                { "WithFillFactor", 198 }, // 198
                { "WithIndexOption", 199 }, // 199
                { "XMLCompression", 200 }, // 200
                { "ColumnSetDefinition", 201 }, // 201
                { "FileStreamOnOption", 202 }, // 202
                { "TextImageOn", 203 }, // 203
                { "WithTableOption", 204 }, // 204
                { "TableIndex", 205 }, // 205
                { "TableIndexColumnItem", 206 }, // 206
                { "DataConsistencyCheck", 207 }, // 207
                { "HistoryTable", 208 }, // 208
                { "OffMigrationState", 209 }, // 209
                { "OnTableStretchOptions", 210 }, // 210
                { "RetentionValue", 211 }, // 211
                { "TableOptionClusteredIndex", 212 }, // 212
                { "TableOptionDataCompression", 213 }, // 213
                { "TableOptionDataDeletion", 214 }, // 214
                { "TableOptionDistribution", 215 }, // 215
                { "TableOptionFileTable", 216 }, // 216
                { "TableOptionHeap", 217 }, // 217
                { "TableOptionMemoryOptimized", 218 }, // 218
                { "TableOptionPartition", 219 }, // 219
                { "TableOptionRemote", 220 }, // 220
                { "TableOptionSystemVersioning", 221 }, // 221
                { "TableStretchOptions", 222 }, // 222
                { "AsFileTable", 223 }, // 223
                { "PeriodSystemTime", 224 }, // 224
                { "TableElementList", 225 }, // 225
                { "UniqueConstraintDefinition", 226 }, // 226
                { "UniqueIndexConstraintDefinition", 227 }, // 227
                { "CreateTypeFromBody", 228 }, // 228
                { "AllowEncryptedValue", 229 }, // 229
                { "CreateUser", 230 }, // 230
                { "DefaultLanguage", 231 }, // 231
                { "DefaultSchemaName", 232 }, // 232
                { "ExternalProvider", 233 }, // 233
                { "ForOrFromLogin", 234 }, // 234
                { "WithLimitedOptions", 235 }, // 235
                { "OrAlter", 236 }, // 236
                { "ViewAttributeItem", 237 }, // 237
                { "ViewWithClause", 238 }, // 238
                { "CreateXmlSchemaCollection", 239 }, // 239
                { "CursorDynamism", 240 }, // 240
                { "CursorForwardScroll", 241 }, // 241
                { "CursorGlobal", 242 }, // 242
                { "CursorLocal", 243 }, // 243
                { "CursorOptimistic", 244 }, // 244
                { "CursorReadOnly", 245 }, // 245
                { "CursorScroll", 246 }, // 246
                { "SetCursor", 247 }, // 247
                { "Close", 248 }, // 248
                { "Deallocate", 249 }, // 249
                { "FetchStatement", 250 }, // 250
                { "Open", 251 }, // 251
                { "DbccStatement", 252 }, // 252
                { "DbccWithClause", 253 }, // 253
                { "DropAssembly", 254 }, // 254
                { "DropDatabase", 255 }, // 255
                { "DropIndex", 256 }, // 256
                { "DropProcedureStart", 257 }, // 257
                { "DropSynonym", 258 }, // 258
                { "DropTrigger", 259 }, // 259
                { "DropType", 260 }, // 260
                { "IndexOnObject", 261 }, // 261
                { "ContextSpecification", 262 }, // 262
                { "CookieInto", 263 }, // 263
                { "ExecuteAsBody", 264 }, // 264
                { "ExecuteAtBody", 265 }, // 265
                { "ExecuteBody", 266 }, // 266
                { "ExecuteOpenDataSourceBody", 267 }, // 267
                { "ExecuteProcedureArg", 268 }, // 268
                { "ExecuteRecompileOption", 269 }, // 269
                { "ExecuteResultSetOption", 270 }, // 270
                { "ExecuteSpExecSqlBody", 271 }, // 271
                { "ExecuteStringBody", 272 }, // 272
                { "ModuleName", 273 }, // 273
                { "NoRevert", 274 }, // 274
                { "ResultSetsDefinitionColumn", 275 }, // 275
                { "ResultSetsDefinitionForXml", 276 }, // 276
                { "ResultSetsDefinitionObject", 277 }, // 277
                { "ResultSetsDefinitionType", 278 }, // 278
                { "ResultSetsNone", 279 }, // 279
                { "ResultSetsUndefined", 280 }, // 280
                { "WithExecuteClause", 281 }, // 281
                { "AtNameExpr", 282 }, // 282
                { "DotSingleNameExpr", 283 }, // 283
                { "ExprAlias", 284 }, // 284
                { "QualifiedNameExpr", 285 }, // 285
                { "SingleNameExpr", 286 }, // 286
                { "DmlTableFactor", 287 }, // 287
                { "DmlTableFactorSource", 288 }, // 288
                { "TableSampleClause", 289 }, // 289
                { "ConnectSqlPermission", 290 }, // 290
                { "DenyStatement", 291 }, // 291
                { "ObjectNamePrivileges", 292 }, // 292
                { "PermissionValue", 293 }, // 293
                { "SinglePermissionKeyword", 294 }, // 294
                { "TakeOwnerShipPermission", 295 }, // 295
                { "ViewChangeTrackingPermission", 296 }, // 296
                { "ViewDefinitionPermission", 297 }, // 297
                { "ForceSeekHint", 298 }, // 298
                { "IndexHint", 299 }, // 299
                { "NameExprTableHint", 300 }, // 300
                { "NoExpandHint", 301 }, // 301
                { "NoExpandValue", 302 }, // 302
                { "StandAloneTableHint", 303 }, // 303
                { "GroupHint", 304 }, // 304
                { "NameExprQueryHint", 305 }, // 305
                { "OptimizeForQueryHint", 306 }, // 306
                { "OptimizeForUnknown", 307 }, // 307
                { "OptimizeForVariable", 308 }, // 308
                { "OptimizeForVariableItem", 309 }, // 309
                { "TableQueryHint", 310 }, // 310
                { "UnionJoinHint", 311 }, // 311
                { "UseHintName", 312 }, // 312
                { "UsePlanN", 313 }, // 313
                { "QueryHintOption", 314 }, // 314
                { "InsertBodyStatement", 315 }, // 315
                { "InsertIntoBodyStatement", 316 }, // 316
                { "InsertIntoExecute", 317 }, // 317
                { "InsertIntoValues", 318 }, // 318
                { "InsertionTargetVariable", 319 }, // 319
                { "AtName", 320 }, // 320
                { "DotSimpleName", 321 }, // 321
                { "SysName", 322 }, // 322
                { "LegacyNotGt", 323 }, // 323
                { "LegacyNotLt", 324 }, // 324
                { "NotGreaterThan", 325 }, // 325
                { "NotLessThan", 326 }, // 326
                { "ScopeResolution", 327 }, // 327
                { "FileFilegroupOption", 328 }, // 328
                { "FileOrFilegroups", 329 }, // 329
                { "FilePasswordRestoreOption", 330 }, // 330
                { "FilestreamWithOption", 331 }, // 331
                { "FromBackupDevice", 332 }, // 332
                { "MoveTo", 333 }, // 333
                { "MoveToSequence", 334 }, // 334
                { "PointInTimeWithOption", 335 }, // 335
                { "RecoveryOptionKeyword", 336 }, // 336
                { "RestoreBody", 337 }, // 337
                { "RestoreDatabaseBase", 338 }, // 338
                { "RestoreDatabasePages", 339 }, // 339
                { "RestoreOption", 340 }, // 340
                { "RestoreOptionKeyword", 341 }, // 341
                { "RestoreOptionKeywordEquals", 342 }, // 342
                { "RestoreOptionStats", 343 }, // 343
                { "RestoreVerifyOnly", 344 }, // 344
                { "ServiceBrokerWithOption", 345 }, // 345
                { "StandByClause", 346 }, // 346
                { "WithRestoreOption", 347 }, // 347
                { "DefaultCache", 348 }, // 348
                { "ElseIfStartDefinition", 349 }, // 349
                { "AllSymmetricKeys", 350 }, // 350
                { "CertificateDecryptionMechanism", 351 }, // 351
                { "CloseMasterKey", 352 }, // 352
                { "CloseSymmetricKey", 353 }, // 353
                { "OpenMasterKey", 354 }, // 354
                { "OpenSymmetricKey", 355 }, // 355
                { "PasswordDecryptionMechanism", 356 }, // 356
                { "SymmetricKeyDecryptionMechanism", 357 }, // 357
                { "WithPassword", 358 }, // 358
                { "RaiserrorStatement", 359 }, // 359
                { "WithRaiserrorOption", 360 }, // 360
                { "RevokeClassType", 361 }, // 361
                { "EndConversationStatement", 362 }, // 362
                { "EndConversationWith", 363 }, // 363
                { "ErrorDescription", 364 }, // 364
                { "ReceiveStatement", 365 }, // 365
                { "WaitFor", 366 }, // 366
                { "WaitForStatementGetConversationGroup", 367 }, // 367
                { "WaitForStatementReceive", 368 }, // 368
                { "WaitForTimeOrDelay", 369 }, // 369
                { "WithCleanupStatement", 370 }, // 370
                { "ConnectionClause", 371 }, // 371
                { "ConnectionConstraint", 372 }, // 372
                { "DefaultConstraintDefinition", 373 }, // 373
                { "CreateOrAlterTriggerStart", 374 }, // 374
                { "EnableDisableTriggerStatement", 375 }, // 375
                { "ForActionTime", 376 }, // 376
                { "LogonTriggerClause", 377 }, // 377
                { "MultipleTriggerEvent", 378 }, // 378
                { "TriggerOnAllServerClause", 379 }, // 379
                { "TriggerOnDatabaseClause", 380 }, // 380
                { "WithAppend", 381 }, // 381
                { "AsDataTypePostArgument", 382 }, // 382
                { "Assignment", 383 }, // 383
                { "AtomicBlock", 384 }, // 384
                { "AtomicBlockWith", 385 }, // 385
                { "AtomicLanguageSetting", 386 }, // 386
                { "AuthorizationName", 387 }, // 387
                { "BeginDialogStatement", 388 }, // 388
                { "BeginDialogToService", 389 }, // 389
                { "BeginDialogWith", 390 }, // 390
                { "BeginDialogWithElement", 391 }, // 391
                { "BeginTransaction", 392 }, // 392
                { "ChangeTableChangesArguments", 393 }, // 393
                { "ChangeTableFunctionCall", 394 }, // 394
                { "ChangeTableVersionArguments", 395 }, // 395
                { "CheckConstraintDefinition", 396 }, // 396
                { "CheckEnableNoValidate", 397 }, // 397
                { "CheckpointStat", 398 }, // 398
                { "ClusteredNonClusteredKeyword", 399 }, // 399
                { "ColumnDefinitionTableHint", 400 }, // 400
                { "ColumnJsonPathHint", 401 }, // 401
                { "ColumnPointer", 402 }, // 402
                { "CommitTransaction", 403 }, // 403
                { "CompoundSetStatement", 404 }, // 404
                { "CreateStatisticsStatement", 405 }, // 405
                { "CrossOuterApplyClause", 406 }, // 406
                { "CursorProperties", 407 }, // 407
                { "DataTypeArgument", 408 }, // 408
                { "Delete", 409 }, // 409
                { "DeleteTableValuedFunctionCall", 410 }, // 410
                { "DoubleDotIdentifier", 411 }, // 411
                { "EmptyStat", 412 }, // 412
                { "EqualDefault", 413 }, // 413
                { "ExprOrColumnPointer", 414 }, // 414
                { "ForArguments", 415 }, // 415
                { "ForArgumentsCallsOptions", 416 }, // 416
                { "ForArgumentsOption", 417 }, // 417
                { "ForClause", 418 }, // 418
                { "ForSystemTimeAll", 419 }, // 419
                { "ForSystemTimeContainedIn", 420 }, // 420
                { "IfExists", 421 }, // 421
                { "IndexPartition", 422 }, // 422
                { "InsertionTargetTableValuedFunctionCall", 423 }, // 423
                { "KeywordEqualsExpr", 424 }, // 424
                { "LabeledMultiStat", 425 }, // 425
                { "LanguageArgument", 426 }, // 426
                { "LinenoStatement", 427 }, // 427
                { "LocalVariableAssignExpression", 428 }, // 428
                { "LocalVariableDeclare", 429 }, // 429
                { "MergeHint", 430 }, // 430
                { "MergeSetQuery", 431 }, // 431
                { "MergeStatement", 432 }, // 432
                { "NaturalQualifiedJoin", 433 }, // 433
                { "NextValueExpr", 434 }, // 434
                { "OdbcScalarFunction", 435 }, // 435
                { "OnContract", 436 }, // 436
                { "OpenDataSourceTableFactor", 437 }, // 437
                { "OpenRowsetBulkFunctionCall", 438 }, // 438
                { "OptionClause", 439 }, // 439
                { "OrderBy", 440 }, // 440
                { "OverClause", 441 }, // 441
                { "ParenthesizedSelect", 442 }, // 442
                { "PartitionAll", 443 }, // 443
                { "Print", 444 }, // 444
                { "ProcedureCall", 445 }, // 445
                { "RangeOptionStatement", 446 }, // 446
                { "ReconfigureStatement", 447 }, // 447
                { "RenameObjectStatement", 448 }, // 448
                { "ReturnsTableType", 449 }, // 449
                { "RevertStatement", 450 }, // 450
                { "RollbackName", 451 }, // 451
                { "RoutineBody", 452 }, // 452
                { "SaveTransaction", 453 }, // 453
                { "SelectBody", 454 }, // 454
                { "SendStatement", 455 }, // 455
                { "SessionSettings", 456 }, // 456
                { "SessionSettingsArgument", 457 }, // 457
                { "SetDateformatStatement", 458 }, // 458
                { "SetDeadlockPriority", 459 }, // 459
                { "SetIdentityInsertStatement", 460 }, // 460
                { "SetIsolationLevelStatement", 461 }, // 461
                { "SetLocalVariableStatement", 462 }, // 462
                { "SetStatisticsStatement", 463 }, // 463
                { "SetUserStatement", 464 }, // 464
                { "SetVariableMethod", 465 }, // 465
                { "SignedNumericELiteral", 466 }, // 466
                { "SimpleSetStatement", 467 }, // 467
                { "Stat", 468 }, // 468
                { "TableHintLimited", 469 }, // 469
                { "TableValueConstructor", 470 }, // 470
                { "TableValueConstructorTableFactor", 471 }, // 471
                { "ThrowStatement", 472 }, // 472
                { "TopClause", 473 }, // 473
                { "TransactionIsolationLevel", 474 }, // 474
                { "TransactionIsolationLevelSnapshot", 475 }, // 475
                { "TryCatchStatement", 476 }, // 476
                { "UpdateTableValuedFunctionCall", 477 }, // 477
                { "Updatetext", 478 }, // 478
                { "UseStatement", 479 }, // 479
                { "VariableFactor", 480 }, // 480
                { "WithExprSequence", 481 }, // 481
                { "WithLog", 482 }, // 482
                { "WithMergeHint", 483 }, // 483
                { "WithNoDependents", 484 }, // 484
                { "WithPartitionsClause", 485 }, // 485
                { "XmlNameSpaceCTE", 486 }, // 486
                { "DateTimes", 487 }, // 487
                { "DateTimeType", 488 }, // 488
                { "SimpleDataType", 489 }, // 489
                { "UserDefinedType", 490 }, // 490
                { "XmlType", 491 }, // 491
                { "UpdateSetArgumentElement", 492 }, // 492
                { "UpdateSetExprElement", 493 }, // 493
                { "UpdateStatement", 494 }, // 494
                { "UpdateTargetName", 495 }, // 495
                { "WithTableHintLimitedClause", 496 }, // 496
                { "UpdateOptionsClauseOption", 497 }, // 497
                { "UpdateOutputClauseOption", 498 }, // 498
                { "FullscanPersist", 499 }, // 499
                { "PersistSamplePercent", 500 }, // 500
                { "ResampleOnPartitions", 501 }, // 501
                { "SamplePersist", 502 }, // 502
                { "UpdateStatisticsName", 503 }, // 503
                { "UpdateStatisticsSeqName", 504 }, // 504
                { "UpdateStatisticsStatement", 505 }, // 505
                { "UpdateStatisticsWith", 506 }, // 506
                { "UpdateStatisticsWithIncremental", 507 }, // 507
                { "UpdateStatisticsWithKeyword", 508 }, // 508
                { "UpdateStatisticsWithMaxop", 509 }, // 509
                { "UpdateStatisticsWithNorecompute", 510 }, // 510
                { "UpdateStatsStreamOption", 511 }, // 511
                { "CommaSeparatedTableHints", 512 }, // 512
                { "KeywordTableHint", 513 }, // 513
                { "OpenXmlWithTableNameClause", 514 }, // 514
                { "TableHints", 515 }, // 515
                { "WithTableHintClause", 516 }, // 516
            };


            // Puts the tables into the caller's variable through a target-typed new. Parent links
            // to the ANSI SQL services, which own the base tags used as keys in descendantsInfo.
            // LastNodeType is 583 because 517 compound types plus 67 non-compound types give
            // indices 0 to 583, and compoundSets holds one single-tag set for each of them before
            // its grouped sets start at 584. Extent is passed through as written.
            setup = new()
            {
                Parent = SqlLanguageServices.Instance,
                Extent = 1,
                LastNodeType = 583,
                CompoundSets = compoundSets,
                DescendantsInfo = descendantsInfo,
                CompoundNames = compoundNames,
                CompoundMap = compoundMap,
                Prefix = "TSql"
            };
            // Returns a reference to the caller's own variable, which was just assigned, rather
            // than a separate value. This is allowed only because of [UnscopedRef] on the out
            // parameter.
            return ref setup;
        }

        /// <summary>
        /// Runs once as part of type initialization, reached only through the InitToken assignment
        /// in the static constructor. It returns a Nil value so the call can be placed in a field
        /// initializer position and its side effect happens exactly when the type is set up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            // 67 is the number of single-tag sets in compoundSets that come after the 517 compound
            // entries, running from AddDropKeyword to TypeAliasKeyword. If that group grows or
            // shrinks, this count and LastNodeType must change together.
            RegisterNonCompoundCount(67);
            // The returned value carries no data. It exists only so the call has a result to store
            // in InitToken.
            return default;
        }

        /// <summary>
        /// Creates a new TSqlTemplateReader on every call rather than sharing one. Whatever state a
        /// reader builds while parsing a template therefore belongs to that single read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
            => new TSqlTemplateReader();

        /// <summary>
        /// Loads the pretty-printer template lazily. On the first call,
        /// ReadTemplate&lt;TSqlPrettyPrinter&gt; reads "TSqlTemplate.pp" and the result is stored
        /// in template. Later calls return the stored object. ??= assigns only when the field is
        /// null, so if the read ever yields null, the next call reads the file again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
            => template
            ??= ReadTemplate<TSqlPrettyPrinter>("TSqlTemplate.pp");

        /// <summary>
        /// Called by the base when the language set changes. It resets TSqlPrettyPrinter, so
        /// whatever the printer holds from before the change is not kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
            => TSqlPrettyPrinter.Reset();

        /// <summary>
        /// Returns the shared TSqlPrettyPrinter.Instance on every get, so all callers use the same
        /// printer object instead of a new one each time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => TSqlPrettyPrinter.Instance;

        /// <summary>
        /// Runs once, before the first use of any static member or the first instance is created,
        /// as C# guarantees for static constructors. The order is fixed: Instance is built first,
        /// and then Init registers the non-compound count.
        /// </summary>
        static TSqlLanguageServices()
        {
            // Creates the single shared instance that the other services reach through Instance.
            // The instance is constructed while the type's own initialization is still in
            // progress.
            Instance = new TSqlLanguageServices();
            // Storing Init's result in InitToken is what makes RegisterNonCompoundCount run, and
            // it runs after Instance already exists.
            InitToken = Init();
        }
    }
}
