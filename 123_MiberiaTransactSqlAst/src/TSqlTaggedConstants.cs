/*
 * Pairs each named integer kind taken from TSqlConstants with a tagged variant. The variant is
 * made by OR-ing one fixed high bit into the plain value and is exposed as a public static
 * readonly int under the same name. The class has no methods and no instance state. Every value
 * comes from a field initializer, so all values are fixed once the type is initialized and stay
 * the same for the life of the process. A tagged value differs from its plain counterpart exactly
 * when the plain value lacks that bit. Two tagged values coincide whenever their plain values
 * differ only in that bit.
 */
namespace Miberia.Transact.Sql.Ast;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Tagging uses the private compile-time constant ExtentMask, 0x10000, which has only bit 16 set
/// (decimal 65536); the compiler folds it into each initializer. For a plain value b from 0 to
/// 0xFFFF the result is b + 65536, so 0x0025 (37) becomes 0x10025 (65573). A plain value that
/// already has bit 16 set comes back unchanged. ExcludeFromCodeCoverage keeps coverage tools from
/// counting this class, including the type initializer that runs every OR. Because ExtentMask is
/// private, other code sees only the finished values, not the mask name.
/// </summary>
[ExcludeFromCodeCoverage]
public class TSqlTaggedConstants
{
    // tagged constants
    private const int ExtentMask = 0x10000;

    // <alter_database_termination>
    public static readonly int AbortAlterAction = ExtentMask | TSqlConstants.AbortAlterAction;
    /// <summary>
    /// These are readonly fields rather than const, so none of them can be a case label or a
    /// constant pattern in a switch. A caller that branches on them needs == comparisons or a when
    /// guard, for example case var k when k == TSqlTaggedConstants.DisableAlterAction.
    /// </summary>
    public static readonly int DisableAlterAction = ExtentMask | TSqlConstants.DisableAlterAction;
    /// <summary>
    /// Static field initializers run in the order written, but no initializer here reads another
    /// field of this class, only ExtentMask and TSqlConstants members. Moving, sorting or inserting
    /// lines therefore never changes any computed value.
    /// </summary>
    public static readonly int PauseAlterAction = ExtentMask | TSqlConstants.PauseAlterAction;
    /// <summary>
    /// Every right-hand name must be a member of TSqlConstants, or the file fails to compile. The
    /// left-hand name is not checked against it. The lines here repeat the same name on both sides,
    /// and a new line keeps that pattern so the tagged and plain forms can be matched by name.
    /// </summary>
    public static readonly int RebuildAlterIndexAction = ExtentMask | TSqlConstants.RebuildAlterIndexAction;
    /// <summary>
    /// To recover the plain value from a tagged one, clear bit 16: 0x10025 &amp; ~0x10000 gives
    /// 0x25. That round trip returns the original TSqlConstants value only when bit 16 was clear in
    /// it to begin with.
    /// </summary>
    public static readonly int ReorganizeAlterAction = ExtentMask | TSqlConstants.ReorganizeAlterAction;
    /// <summary>
    /// Testing (value &amp; 0x10000) != 0 tells a tagged value from a plain one only while every
    /// plain value in use stays below 0x10000. A plain value of 0x10003 would test as tagged
    /// although nothing here produced it.
    /// </summary>
    public static readonly int ResumeAlterAction = ExtentMask | TSqlConstants.ResumeAlterAction;
    /// <summary>
    /// OR with a single bit cannot overflow an int. Bits other than bit 16 pass through untouched,
    /// so a plain value of 0x20003 becomes 0x30003, and the result is always a valid 32-bit value.
    /// </summary>
    public static readonly int SetAlterAction = ExtentMask | TSqlConstants.SetAlterAction;
    /// <summary>
    /// AlterIndex and RebuildAlterIndexAction receive different tagged values only if their
    /// TSqlConstants values differ in some bit other than bit 16. The OR cannot make two equal
    /// plain values distinct.
    /// </summary>
    public static readonly int AlterIndex = ExtentMask | TSqlConstants.AlterIndex;
    public static readonly int AlterPartitionFunction = ExtentMask | TSqlConstants.AlterPartitionFunction;
    public static readonly int AlterPartitionScheme = ExtentMask | TSqlConstants.AlterPartitionScheme;
    public static readonly int AlterSchemaTransfer = ExtentMask | TSqlConstants.AlterSchemaTransfer;
    public static readonly int TransferEntityType = ExtentMask | TSqlConstants.TransferEntityType;

    /// <summary>
    /// This run of assembly names has no group comment of its own. Each value still follows only
    /// its own TSqlConstants base, so its place after the alter group says nothing about its
    /// number.
    /// </summary>
    public static readonly int AlterAssembly = ExtentMask | TSqlConstants.AlterAssembly;
    /// <summary>
    /// A plain value of 0 tags to 0x10000, the mask itself. A zero base is therefore still told
    /// apart from its tagged form, like any other base below 0x10000.
    /// </summary>
    public static readonly int AlterAssemblyAddFile = ExtentMask | TSqlConstants.AlterAssemblyAddFile;
    public static readonly int AlterAssemblyDropFile = ExtentMask | TSqlConstants.AlterAssemblyDropFile;
    public static readonly int AlterAssemblyFrom = ExtentMask | TSqlConstants.AlterAssemblyFrom;
    public static readonly int AlterAssemblyWith = ExtentMask | TSqlConstants.AlterAssemblyWith;
    public static readonly int AssemblyFile = ExtentMask | TSqlConstants.AssemblyFile;
    public static readonly int AssemblyPermissionSetOption = ExtentMask | TSqlConstants.AssemblyPermissionSetOption;
    public static readonly int AssemblyUncheckedDataOption = ExtentMask | TSqlConstants.AssemblyUncheckedDataOption;
    public static readonly int AssemblyVisibilityOption = ExtentMask | TSqlConstants.AssemblyVisibilityOption;

    // alter_database_option
    public static readonly int AcceleratedRecovery = ExtentMask | TSqlConstants.AcceleratedRecovery;
    /// <summary>
    /// A negative plain value already has bit 16 set in two's complement, so the OR leaves it as it
    /// is. For example, -5 (0xFFFFFFFB) stays -5, and for such a base the tagged and plain values
    /// are equal.
    /// </summary>
    public static readonly int AutoCleanup = ExtentMask | TSqlConstants.AutoCleanup;
    public static readonly int AutoCreateStatistics = ExtentMask | TSqlConstants.AutoCreateStatistics;
    public static readonly int AutomaticTuning = ExtentMask | TSqlConstants.AutomaticTuning;
    public static readonly int ChangeRetention = ExtentMask | TSqlConstants.ChangeRetention;
    public static readonly int ChangeTracking = ExtentMask | TSqlConstants.ChangeTracking;
    /// <summary>
    /// ChangeTracking, ChangeTrackingOnOff and ChangeTrackingOptionList are three separate fields.
    /// Whether their tagged values differ depends wholly on their three TSqlConstants values,
    /// because tagging neither merges nor splits values that differ below bit 16.
    /// </summary>
    public static readonly int ChangeTrackingOnOff = ExtentMask | TSqlConstants.ChangeTrackingOnOff;
    public static readonly int ChangeTrackingOptionList = ExtentMask | TSqlConstants.ChangeTrackingOptionList;
    public static readonly int CleanupPolicy = ExtentMask | TSqlConstants.CleanupPolicy;
    public static readonly int CompatibilityLevelOption = ExtentMask | TSqlConstants.CompatibilityLevelOption;
    public static readonly int Containment = ExtentMask | TSqlConstants.Containment;
    public static readonly int CursorDefault = ExtentMask | TSqlConstants.CursorDefault;
    /// <summary>
    /// DefaultLanguageOption here is a separate field from DefaultLanguage in the create_user block
    /// and DefaultLanguageKeyword among the keyword tags. Each takes its own TSqlConstants member,
    /// so comparing against the wrong one of the three fails silently instead of raising an error.
    /// </summary>
    public static readonly int DefaultLanguageOption = ExtentMask | TSqlConstants.DefaultLanguageOption;
    public static readonly int DelayedDurability = ExtentMask | TSqlConstants.DelayedDurability;
    public static readonly int DirectoryNameOption = ExtentMask | TSqlConstants.DirectoryNameOption;
    public static readonly int FederatedService = ExtentMask | TSqlConstants.FederatedService;
    public static readonly int FileStreamOption = ExtentMask | TSqlConstants.FileStreamOption;
    public static readonly int IncrementalOnOff = ExtentMask | TSqlConstants.IncrementalOnOff;
    /// <summary>
    /// KeywordEqualNumber is spelled with Equal, while KeywordEqualsExpr further down uses Equals.
    /// Each pairs with a TSqlConstants member of the identical spelling, so the names must be typed
    /// as they stand.
    /// </summary>
    public static readonly int KeywordEqualNumber = ExtentMask | TSqlConstants.KeywordEqualNumber;
    public static readonly int ModeCopyOnly = ExtentMask | TSqlConstants.ModeCopyOnly;
    public static readonly int NonTransactedAccess = ExtentMask | TSqlConstants.NonTransactedAccess;
    public static readonly int ParameterizationOption = ExtentMask | TSqlConstants.ParameterizationOption;
    public static readonly int PersistentVersion = ExtentMask | TSqlConstants.PersistentVersion;
    public static readonly int QueryCapturePolicy = ExtentMask | TSqlConstants.QueryCapturePolicy;
    public static readonly int QueryCapturePolicyOptionList = ExtentMask | TSqlConstants.QueryCapturePolicyOptionList;
    /// <summary>
    /// The QueryStore names follow one another alphabetically. That order is for reading only; each
    /// value comes from its TSqlConstants member and not from its position.
    /// </summary>
    public static readonly int QueryStoreClear = ExtentMask | TSqlConstants.QueryStoreClear;
    public static readonly int QueryStoreKeywordEqual = ExtentMask | TSqlConstants.QueryStoreKeywordEqual;
    public static readonly int QueryStoreList = ExtentMask | TSqlConstants.QueryStoreList;
    public static readonly int QueryStoreNumber = ExtentMask | TSqlConstants.QueryStoreNumber;
    public static readonly int QueryStoreOff = ExtentMask | TSqlConstants.QueryStoreOff;
    public static readonly int QueryStoreOn = ExtentMask | TSqlConstants.QueryStoreOn;
    public static readonly int QueryStoreOption = ExtentMask | TSqlConstants.QueryStoreOption;
    /// <summary>
    /// RecoveryOption is distinct by name from RecoveryOptionKeyword, RestoreRecoveryOption and
    /// SetRecoveryOptionKeyword elsewhere in the class. Any two of them share a tagged value only
    /// if their plain values agree outside bit 16.
    /// </summary>
    public static readonly int RecoveryOption = ExtentMask | TSqlConstants.RecoveryOption;
    public static readonly int RemoteDataArchiveOption = ExtentMask | TSqlConstants.RemoteDataArchiveOption;
    public static readonly int RemoteDataArchiveServer = ExtentMask | TSqlConstants.RemoteDataArchiveServer;
    public static readonly int ServerCredential = ExtentMask | TSqlConstants.ServerCredential;
    /// <summary>
    /// SetEncryptionOption, EncryptionOption in the create_procedure block and
    /// EncryptionOptionKeyword among the keyword tags are three independent fields. Tagging keeps
    /// them apart only as far as their TSqlConstants values are already apart.
    /// </summary>
    public static readonly int SetEncryptionOption = ExtentMask | TSqlConstants.SetEncryptionOption;
    public static readonly int SetKeywordOnOff = ExtentMask | TSqlConstants.SetKeywordOnOff;
    public static readonly int SetKeywordOption = ExtentMask | TSqlConstants.SetKeywordOption;
    public static readonly int SuspendForSnapshot = ExtentMask | TSqlConstants.SuspendForSnapshot;
    public static readonly int TargetRecoveryTime = ExtentMask | TSqlConstants.TargetRecoveryTime;
    public static readonly int TwoDigitYear = ExtentMask | TSqlConstants.TwoDigitYear;

    // alter_database_clause
    public static readonly int AlterDatabase = ExtentMask | TSqlConstants.AlterDatabase;
    /// <summary>
    /// The type initializer that computes every field runs once, no later than the first read of
    /// any field. The runtime serializes it, so threads reading at the same moment all see the
    /// finished values.
    /// </summary>
    public static readonly int AlterDatabaseCollateName = ExtentMask | TSqlConstants.AlterDatabaseCollateName;
    public static readonly int AlterDatabaseScoped = ExtentMask | TSqlConstants.AlterDatabaseScoped;
    public static readonly int AlterScopedSetValue = ExtentMask | TSqlConstants.AlterScopedSetValue;
    public static readonly int ClearProcedureCache = ExtentMask | TSqlConstants.ClearProcedureCache;
    public static readonly int DbUserAccessOption = ExtentMask | TSqlConstants.DbUserAccessOption;
    public static readonly int ForSecondary = ExtentMask | TSqlConstants.ForSecondary;
    public static readonly int ModifyDatabaseName = ExtentMask | TSqlConstants.ModifyDatabaseName;
    public static readonly int NoWait = ExtentMask | TSqlConstants.NoWait;
    /// <summary>
    /// RollbackAfterValue and RollbackImmediate are unrelated to RollbackName in the general block
    /// except by name prefix. Each one is tagged from its own base.
    /// </summary>
    public static readonly int RollbackAfterValue = ExtentMask | TSqlConstants.RollbackAfterValue;
    public static readonly int RollbackImmediate = ExtentMask | TSqlConstants.RollbackImmediate;
    public static readonly int ScopedConfigurationSetOption = ExtentMask | TSqlConstants.ScopedConfigurationSetOption;
    public static readonly int SetOptionKeywordExpr = ExtentMask | TSqlConstants.SetOptionKeywordExpr;
    public static readonly int SetOptionSpecWithTermination = ExtentMask | TSqlConstants.SetOptionSpecWithTermination;
    /// <summary>
    /// WithTermination and SetOptionSpecWithTermination are separate fields with separate bases. A
    /// check for one does not match the other unless their plain values coincide outside bit 16.
    /// </summary>
    public static readonly int WithTermination = ExtentMask | TSqlConstants.WithTermination;

    // alter_login_sql_server
    public static readonly int AddDropCredential = ExtentMask | TSqlConstants.AddDropCredential;
    /// <summary>
    /// The readonly modifier makes any assignment to these fields outside an initializer or static
    /// constructor a compile error. Code elsewhere can read AlterLoginStatement but cannot replace
    /// it.
    /// </summary>
    public static readonly int AlterLoginStatement = ExtentMask | TSqlConstants.AlterLoginStatement;
    public static readonly int CheckOnOff = ExtentMask | TSqlConstants.CheckOnOff;
    public static readonly int NoCredential = ExtentMask | TSqlConstants.NoCredential;
    public static readonly int OldPassword = ExtentMask | TSqlConstants.OldPassword;
    public static readonly int PasswordOption = ExtentMask | TSqlConstants.PasswordOption;
    /// <summary>
    /// SetOptionAssign pairs with TSqlConstants.SetOptionAssign, not with SetOptionAssignKeyword in
    /// the keyword block. The two carry the same prefix but are computed from different members.
    /// </summary>
    public static readonly int SetOptionAssign = ExtentMask | TSqlConstants.SetOptionAssign;
    /// <summary>
    /// SetPassword, SetPasswordOption, PasswordOption and WithPassword are four different fields
    /// spread over several blocks. Each is tagged from its own TSqlConstants member.
    /// </summary>
    public static readonly int SetPassword = ExtentMask | TSqlConstants.SetPassword;
    public static readonly int StatusOption = ExtentMask | TSqlConstants.StatusOption;
    public static readonly int WithAlterLoginOption = ExtentMask | TSqlConstants.WithAlterLoginOption;

    // alter_role
    public static readonly int AlterRoleMember = ExtentMask | TSqlConstants.AlterRoleMember;
    /// <summary>
    /// The fields are plain int, not an enum. The compiler therefore does not stop a tagged value
    /// from being passed where a plain TSqlConstants value is expected; both forms of
    /// AlterRoleWithName have the same static type.
    /// </summary>
    public static readonly int AlterRoleWithName = ExtentMask | TSqlConstants.AlterRoleWithName;

    // alter_table_index_option
    public static readonly int AddClusteredBody = ExtentMask | TSqlConstants.AddClusteredBody;
    public static readonly int AddFileGroupBody = ExtentMask | TSqlConstants.AddFileGroupBody;
    /// <summary>
    /// AddIndexClause here and AddIndexBody at the end of the class are tagged from different
    /// members. Which of the two a comparison uses decides what it matches.
    /// </summary>
    public static readonly int AddIndexClause = ExtentMask | TSqlConstants.AddIndexClause;
    public static readonly int AddNonClusteredBody = ExtentMask | TSqlConstants.AddNonClusteredBody;
    public static readonly int BucketClause = ExtentMask | TSqlConstants.BucketClause;
    /// <summary>
    /// HashBucketClause, BucketClause and NonClusteredHashBucketClause overlap in name only. Their
    /// tagged values depend only on their own bases, not on shared words in the name.
    /// </summary>
    public static readonly int HashBucketClause = ExtentMask | TSqlConstants.HashBucketClause;
    public static readonly int NonClusteredClause = ExtentMask | TSqlConstants.NonClusteredClause;
    public static readonly int NonClusteredHashBucketClause = ExtentMask | TSqlConstants.NonClusteredHashBucketClause;

    // alter_column_column_option
    public static readonly int AlterColumnAddDropColumnMaskedOption = ExtentMask | TSqlConstants.AlterColumnAddDropColumnMaskedOption;
    /// <summary>
    /// Tagged values compare equal to each other exactly when their plain values agree in every bit
    /// except bit 16. For plain values 0x0007 and 0x10007, both tagged forms are 0x10007.
    /// </summary>
    public static readonly int AlterColumnAddDropColumnProperty = ExtentMask | TSqlConstants.AlterColumnAddDropColumnProperty;
    public static readonly int AlterColumnDataType = ExtentMask | TSqlConstants.AlterColumnDataType;
    public static readonly int AlterColumnDefinition = ExtentMask | TSqlConstants.AlterColumnDefinition;
    /// <summary>
    /// WithOnlineClause in this block and OnlineIndexOption in the create_table block are separate
    /// fields. A value tagged from one is not equal to the other unless their bases coincide
    /// outside bit 16.
    /// </summary>
    public static readonly int WithOnlineClause = ExtentMask | TSqlConstants.WithOnlineClause;
    public static readonly int DataDeletionBody = ExtentMask | TSqlConstants.DataDeletionBody;
    public static readonly int DeletionRetentionPeriod = ExtentMask | TSqlConstants.DeletionRetentionPeriod;
    public static readonly int FilterColumn = ExtentMask | TSqlConstants.FilterColumn;
    public static readonly int HistoryRetentionPeriod = ExtentMask | TSqlConstants.HistoryRetentionPeriod;
    /// <summary>
    /// SystemVersioningBody and TableOptionSystemVersioning are tagged from two different
    /// TSqlConstants members. They are interchangeable only if those members hold matching values.
    /// </summary>
    public static readonly int SystemVersioningBody = ExtentMask | TSqlConstants.SystemVersioningBody;

    // alter_table_option
    public static readonly int AddTableElement = ExtentMask | TSqlConstants.AddTableElement;
    /// <summary>
    /// When bases stay below 0x10000, every tagged value sorts above every plain value, since 65535
    /// &lt; 65536. A range check value &gt;= 0x10000 then splits the two sets the same way the bit
    /// test does.
    /// </summary>
    public static readonly int AlterTableEnableDisableTracking = ExtentMask | TSqlConstants.AlterTableEnableDisableTracking;
    public static readonly int CheckConstraintAction = ExtentMask | TSqlConstants.CheckConstraintAction;
    public static readonly int DefaultColumnConstraint = ExtentMask | TSqlConstants.DefaultColumnConstraint;
    public static readonly int DropColumnDefinition = ExtentMask | TSqlConstants.DropColumnDefinition;
    public static readonly int DropTableConstraintDefinition = ExtentMask | TSqlConstants.DropTableConstraintDefinition;
    public static readonly int EnableDisableFileTableNamespaceAction = ExtentMask | TSqlConstants.EnableDisableFileTableNamespaceAction;
    /// <summary>
    /// EnableDisableTrigger here and EnableDisableTriggerStatement in the trigger block are tagged
    /// from different bases. Code that tests for one does not match the other by name likeness.
    /// </summary>
    public static readonly int EnableDisableTrigger = ExtentMask | TSqlConstants.EnableDisableTrigger;
    public static readonly int GeneratedAlwaysAddClause = ExtentMask | TSqlConstants.GeneratedAlwaysAddClause;
    public static readonly int GeneratedAlwaysColumnConstraints = ExtentMask | TSqlConstants.GeneratedAlwaysColumnConstraints;
    public static readonly int GeneratedAlwaysColumnData = ExtentMask | TSqlConstants.GeneratedAlwaysColumnData;
    public static readonly int GeneratedAlwaysColumnValues = ExtentMask | TSqlConstants.GeneratedAlwaysColumnValues;
    public static readonly int NameSequence = ExtentMask | TSqlConstants.NameSequence;
    public static readonly int PartitionAlterTableClause = ExtentMask | TSqlConstants.PartitionAlterTableClause;
    /// <summary>
    /// RebuildAlterCompound, RebuildAlterTableAction and RebuildAlterIndexAction near the top are
    /// three independent fields, each tagged from its own TSqlConstants member.
    /// </summary>
    public static readonly int RebuildAlterCompound = ExtentMask | TSqlConstants.RebuildAlterCompound;
    public static readonly int RebuildAlterTableAction = ExtentMask | TSqlConstants.RebuildAlterTableAction;
    /// <summary>
    /// SetAlterTableAction and SetAlterAction, defined near the top, are separate fields. They
    /// coincide only if their TSqlConstants values agree outside bit 16.
    /// </summary>
    public static readonly int SetAlterTableAction = ExtentMask | TSqlConstants.SetAlterTableAction;
    public static readonly int SwitchAlterTableAction = ExtentMask | TSqlConstants.SwitchAlterTableAction;
    public static readonly int TableOptionLockEscalation = ExtentMask | TSqlConstants.TableOptionLockEscalation;
    /// <summary>
    /// WaitAtLowPriority and WithLowPriorityLockWait are tagged from different members, so each
    /// needs its own comparison.
    /// </summary>
    public static readonly int WaitAtLowPriority = ExtentMask | TSqlConstants.WaitAtLowPriority;
    public static readonly int WithCheckNoCheck = ExtentMask | TSqlConstants.WithCheckNoCheck;
    public static readonly int WithLowPriorityLockWait = ExtentMask | TSqlConstants.WithLowPriorityLockWait;
    public static readonly int WithTrackColumnsClause = ExtentMask | TSqlConstants.WithTrackColumnsClause;
    public static readonly int WithValues = ExtentMask | TSqlConstants.WithValues;

    // backup
    public static readonly int BackupDatabase = ExtentMask | TSqlConstants.BackupDatabase;
    /// <summary>
    /// The OR adds 65536 only while bit 16 of the base is clear. For 0x0003 both OR and addition
    /// give 0x10003, but for 0x10003 OR gives 0x10003 and addition would give 0x20003. Writing + in
    /// place of | here would therefore change the values for such bases.
    /// </summary>
    public static readonly int BackupWithClause = ExtentMask | TSqlConstants.BackupWithClause;
    public static readonly int MirrorToClause = ExtentMask | TSqlConstants.MirrorToClause;
    /// <summary>
    /// ToBackupDevice here and FromBackupDevice among the restore names are separate fields with
    /// separate bases.
    /// </summary>
    public static readonly int ToBackupDevice = ExtentMask | TSqlConstants.ToBackupDevice;
    public static readonly int WithDifferential = ExtentMask | TSqlConstants.WithDifferential;

    // bitwise_condition_op
    public static readonly int BitwiseExclusiveOr = ExtentMask | TSqlConstants.BitwiseExclusiveOr;
    public static readonly int Is = ExtentMask | TSqlConstants.Is;

    // bulk_insert
    public static readonly int BulkInsert = ExtentMask | TSqlConstants.BulkInsert;
    /// <summary>
    /// BulkWith, NameExprBulkOption and OrderBulkOption here, and BulkOption at the end of the
    /// class, are four fields computed independently. Grouping them by name does not make them
    /// share a value.
    /// </summary>
    public static readonly int BulkWith = ExtentMask | TSqlConstants.BulkWith;
    public static readonly int NameExprBulkOption = ExtentMask | TSqlConstants.NameExprBulkOption;
    public static readonly int OrderBulkOption = ExtentMask | TSqlConstants.OrderBulkOption;

    /// <summary>
    /// This unlabelled run sits between the bulk_insert and create_database groups.
    /// AssemblyPermissionSet here and AssemblyPermissionSetOption in the assembly run are tagged
    /// from different members.
    /// </summary>
    public static readonly int AssemblyPermissionSet = ExtentMask | TSqlConstants.AssemblyPermissionSet;
    public static readonly int CreateAssembly = ExtentMask | TSqlConstants.CreateAssembly;
    public static readonly int DatabaseFileSpec = ExtentMask | TSqlConstants.DatabaseFileSpec;

    // create_database
    public static readonly int DatabaseSnapshotClause = ExtentMask | TSqlConstants.DatabaseSnapshotClause;

    /// <summary>
    /// The lines from here through TableOptionRejectValue omit the spaces around |. Spacing has no
    /// effect on the computed values, which follow the same rule as every other field.
    /// </summary>
    public static readonly int CreateExternalDataSource = ExtentMask|TSqlConstants.CreateExternalDataSource;
    public static readonly int CreateExternalFileFormat = ExtentMask|TSqlConstants.CreateExternalFileFormat;
    public static readonly int ExternalDataSourceCredential = ExtentMask|TSqlConstants.ExternalDataSourceCredential;
    public static readonly int ExternalDataSourceLocation = ExtentMask|TSqlConstants.ExternalDataSourceLocation;
    public static readonly int ExternalDataSourcePushdown = ExtentMask|TSqlConstants.ExternalDataSourcePushdown;
    public static readonly int ExternalDataSourceType = ExtentMask|TSqlConstants.ExternalDataSourceType;
    public static readonly int ExternalFileFormatOptions = ExtentMask|TSqlConstants.ExternalFileFormatOptions;
    public static readonly int ExternalFileFormatType = ExtentMask|TSqlConstants.ExternalFileFormatType;
    public static readonly int FileFormatOptionItem = ExtentMask|TSqlConstants.FileFormatOptionItem;
    public static readonly int TableOptionDataSource = ExtentMask|TSqlConstants.TableOptionDataSource;
    public static readonly int TableOptionExternalLocation = ExtentMask|TSqlConstants.TableOptionExternalLocation;
    public static readonly int TableOptionFileFormat = ExtentMask|TSqlConstants.TableOptionFileFormat;
    public static readonly int TableOptionRejectType = ExtentMask|TSqlConstants.TableOptionRejectType;
    public static readonly int TableOptionRejectValue = ExtentMask|TSqlConstants.TableOptionRejectValue;

    // create_fulltext_catalog
    public static readonly int CreateFulltextCatalog = ExtentMask | TSqlConstants.CreateFulltextCatalog;
    /// <summary>
    /// The fulltext catalog fields, like all others here, are read-only ints. Code that stores one
    /// in a variable receives a copy of the number and cannot alter the field itself.
    /// </summary>
    public static readonly int FulltextCatalogAccentSensitivity = ExtentMask | TSqlConstants.FulltextCatalogAccentSensitivity;
    public static readonly int FulltextCatalogAsDefault = ExtentMask | TSqlConstants.FulltextCatalogAsDefault;
    public static readonly int FulltextCatalogFilegroup = ExtentMask | TSqlConstants.FulltextCatalogFilegroup;
    public static readonly int FulltextCatalogPath = ExtentMask | TSqlConstants.FulltextCatalogPath;
    public static readonly int InlineOption = ExtentMask | TSqlConstants.InlineOption;

    // one of tags of create_index_options
    public static readonly int CreateIndex = ExtentMask | TSqlConstants.CreateIndex;
    /// <summary>
    /// CreateIndex and CreateIndexKind are distinct fields. A value equal to one is equal to the
    /// other only if their TSqlConstants bases agree outside bit 16.
    /// </summary>
    public static readonly int CreateIndexKind = ExtentMask | TSqlConstants.CreateIndexKind;
    public static readonly int IncludeColumns = ExtentMask | TSqlConstants.IncludeColumns;
    public static readonly int IndexUsingClause = ExtentMask | TSqlConstants.IndexUsingClause;

    // create_login_sql_server
    public static readonly int CreateLoginStatement = ExtentMask | TSqlConstants.CreateLoginStatement;

    // create_partition_function
    public static readonly int CreatePartitionFunction = ExtentMask | TSqlConstants.CreatePartitionFunction;

    // create_partition_scheme
    public static readonly int CreatePartitionScheme = ExtentMask | TSqlConstants.CreatePartitionScheme;

    // create_procedure
    public static readonly int CreateProcedureStart = ExtentMask | TSqlConstants.CreateProcedureStart;
    public static readonly int EncryptionOption = ExtentMask | TSqlConstants.EncryptionOption;
    /// <summary>
    /// ExecuteOption here, ExecuteWithOption at the end of the class, and ExecuteRecompileOption in
    /// the execute block are three fields with three bases. Name overlap does not make them match.
    /// </summary>
    public static readonly int ExecuteOption = ExtentMask | TSqlConstants.ExecuteOption;
    public static readonly int ExternalNameOption = ExtentMask | TSqlConstants.ExternalNameOption;
    public static readonly int ForReplicationClause = ExtentMask | TSqlConstants.ForReplicationClause;
    public static readonly int NativeCompilationOption = ExtentMask | TSqlConstants.NativeCompilationOption;
    public static readonly int ProcedureParameter = ExtentMask | TSqlConstants.ProcedureParameter;
    /// <summary>
    /// RecompileOption and ExecuteRecompileOption are tagged separately. A node compared against
    /// one of them is not recognised by the other unless the plain values coincide.
    /// </summary>
    public static readonly int RecompileOption = ExtentMask | TSqlConstants.RecompileOption;
    public static readonly int SchemaBindingOption = ExtentMask | TSqlConstants.SchemaBindingOption;
    public static readonly int WithProcedureOption = ExtentMask | TSqlConstants.WithProcedureOption;

    // create_table
    public static readonly int AsExpressionColumnOption = ExtentMask | TSqlConstants.AsExpressionColumnOption;
    /// <summary>
    /// CheckColumnConstraint here, CheckConstraintAction in the alter_table_option block and
    /// CheckConstraintDefinition in the general block are tagged from three different members.
    /// </summary>
    public static readonly int CheckColumnConstraint = ExtentMask | TSqlConstants.CheckColumnConstraint;
    public static readonly int ColumnEncryptedOption = ExtentMask | TSqlConstants.ColumnEncryptedOption;
    public static readonly int ColumnIndex = ExtentMask | TSqlConstants.ColumnIndex;
    public static readonly int ColumnMaskedOption = ExtentMask | TSqlConstants.ColumnMaskedOption;
    /// <summary>
    /// ColumnOptionKeyword and ColumnOptionKeywords among the keyword tags differ only by a
    /// trailing s. Each pairs with the TSqlConstants member of the identical spelling, so a typo
    /// between them compiles and picks the other value.
    /// </summary>
    public static readonly int ColumnOptionKeyword = ExtentMask | TSqlConstants.ColumnOptionKeyword;
    public static readonly int DataCompression = ExtentMask | TSqlConstants.DataCompression;
    public static readonly int EncryptionTypeEquals = ExtentMask | TSqlConstants.EncryptionTypeEquals;
    public static readonly int FileStreamOn = ExtentMask | TSqlConstants.FileStreamOn;
    /// <summary>
    /// FillFactor, IndexOptionFillfactor and WithFillFactor use different capitalisation of the
    /// same word. C# names are case-sensitive, so each must be written exactly as declared.
    /// </summary>
    public static readonly int FillFactor = ExtentMask | TSqlConstants.FillFactor;
    public static readonly int GeneratedAsRow = ExtentMask | TSqlConstants.GeneratedAsRow;
    public static readonly int IndexOptionCompressionDelay = ExtentMask | TSqlConstants.IndexOptionCompressionDelay;
    public static readonly int IndexOptionDataCompression = ExtentMask | TSqlConstants.IndexOptionDataCompression;
    public static readonly int IndexOptionFillfactor = ExtentMask | TSqlConstants.IndexOptionFillfactor;
    public static readonly int IndexOptionOnOff = ExtentMask | TSqlConstants.IndexOptionOnOff;
    public static readonly int IndexOptionValue = ExtentMask | TSqlConstants.IndexOptionValue;
    public static readonly int IndexOptionValueList = ExtentMask | TSqlConstants.IndexOptionValueList;
    /// <summary>
    /// IndexOptionXMLCompression and XMLCompression a few lines down are separate fields with
    /// separate bases.
    /// </summary>
    public static readonly int IndexOptionXMLCompression = ExtentMask | TSqlConstants.IndexOptionXMLCompression;
    public static readonly int MaxdopIndexOption = ExtentMask | TSqlConstants.MaxdopIndexOption;
    public static readonly int MaxDurationOption = ExtentMask | TSqlConstants.MaxDurationOption;
    public static readonly int MoveToIndexOption = ExtentMask | TSqlConstants.MoveToIndexOption;
    public static readonly int NotForReplicationOption = ExtentMask | TSqlConstants.NotForReplicationOption;
    public static readonly int OnFileGroupDefault = ExtentMask | TSqlConstants.OnFileGroupDefault;
    public static readonly int OnlineIndexOption = ExtentMask | TSqlConstants.OnlineIndexOption;
    /// <summary>
    /// OnPartitions, OnPartitionSchema and OnPartitionOrExpr at the end of the class are three
    /// fields. Each is tagged from its own TSqlConstants member.
    /// </summary>
    public static readonly int OnPartitions = ExtentMask | TSqlConstants.OnPartitions;
    public static readonly int OnPartitionSchema = ExtentMask | TSqlConstants.OnPartitionSchema;
    public static readonly int PartitionsItem = ExtentMask | TSqlConstants.PartitionsItem;
    public static readonly int PersistedColumnOption = ExtentMask | TSqlConstants.PersistedColumnOption;
    /// <summary>
    /// UniqueColumnConstraint, UniqueIndexColumnConstraint, UniqueColumnConstraintWith and
    /// UniqueConstraintDefinition are tagged independently. Any equality between them comes only
    /// from their plain values.
    /// </summary>
    public static readonly int UniqueColumnConstraint = ExtentMask | TSqlConstants.UniqueColumnConstraint;
    public static readonly int UniqueIndexColumnConstraint = ExtentMask | TSqlConstants.UniqueIndexColumnConstraint;
    public static readonly int WithFillFactor = ExtentMask | TSqlConstants.WithFillFactor;
    public static readonly int WithIndexOption = ExtentMask | TSqlConstants.WithIndexOption;
    public static readonly int XMLCompression = ExtentMask | TSqlConstants.XMLCompression;
    public static readonly int ColumnSetDefinition = ExtentMask | TSqlConstants.ColumnSetDefinition;
    public static readonly int FileStreamOnOption = ExtentMask | TSqlConstants.FileStreamOnOption;
    public static readonly int TextImageOn = ExtentMask | TSqlConstants.TextImageOn;
    public static readonly int WithTableOption = ExtentMask | TSqlConstants.WithTableOption;
    /// <summary>
    /// TableIndex and TableIndexColumnItem are separate fields. The longer name does not derive its
    /// value from the shorter one.
    /// </summary>
    public static readonly int TableIndex = ExtentMask | TSqlConstants.TableIndex;
    public static readonly int TableIndexColumnItem = ExtentMask | TSqlConstants.TableIndexColumnItem;
    // create table options
    public static readonly int DataConsistencyCheck = ExtentMask | TSqlConstants.DataConsistencyCheck;
    /// <summary>
    /// HistoryTable here and HistoryTableOption at the end of the class are tagged from different
    /// members.
    /// </summary>
    public static readonly int HistoryTable = ExtentMask | TSqlConstants.HistoryTable;
    public static readonly int OffMigrationState = ExtentMask | TSqlConstants.OffMigrationState;
    public static readonly int OnTableStretchOptions = ExtentMask | TSqlConstants.OnTableStretchOptions;
    public static readonly int RetentionValue = ExtentMask | TSqlConstants.RetentionValue;
    public static readonly int TableOptionClusteredIndex = ExtentMask | TSqlConstants.TableOptionClusteredIndex;
    public static readonly int TableOptionDataCompression = ExtentMask | TSqlConstants.TableOptionDataCompression;
    /// <summary>
    /// TableOptionDataDeletion, DataDeletionBody and DataDeletionOption are three independent
    /// fields, each tagged from its own base.
    /// </summary>
    public static readonly int TableOptionDataDeletion = ExtentMask | TSqlConstants.TableOptionDataDeletion;
    public static readonly int TableOptionDistribution = ExtentMask | TSqlConstants.TableOptionDistribution;
    public static readonly int TableOptionFileTable = ExtentMask | TSqlConstants.TableOptionFileTable;
    public static readonly int TableOptionHeap = ExtentMask | TSqlConstants.TableOptionHeap;
    public static readonly int TableOptionMemoryOptimized = ExtentMask | TSqlConstants.TableOptionMemoryOptimized;
    public static readonly int TableOptionPartition = ExtentMask | TSqlConstants.TableOptionPartition;
    public static readonly int TableOptionRemote = ExtentMask | TSqlConstants.TableOptionRemote;
    public static readonly int TableOptionSystemVersioning = ExtentMask | TSqlConstants.TableOptionSystemVersioning;
    public static readonly int TableStretchOptions = ExtentMask | TSqlConstants.TableStretchOptions;


    // create_type
    public static readonly int AsFileTable = ExtentMask | TSqlConstants.AsFileTable;
    /// <summary>
    /// The create_type names follow the same rule: a single OR with bit 16 and nothing else. No
    /// value here is offset, shifted or combined with another field.
    /// </summary>
    public static readonly int PeriodSystemTime = ExtentMask | TSqlConstants.PeriodSystemTime;
    public static readonly int TableElementList = ExtentMask | TSqlConstants.TableElementList;
    public static readonly int UniqueConstraintDefinition = ExtentMask | TSqlConstants.UniqueConstraintDefinition;
    public static readonly int UniqueIndexConstraintDefinition = ExtentMask | TSqlConstants.UniqueIndexConstraintDefinition;

    // create_type from_body
    public static readonly int CreateTypeFromBody = ExtentMask | TSqlConstants.CreateTypeFromBody;
    public static readonly int AllowEncryptedValue = ExtentMask | TSqlConstants.AllowEncryptedValue;

    // create_user
    public static readonly int CreateUser = ExtentMask | TSqlConstants.CreateUser;
    /// <summary>
    /// DefaultLanguage pairs with TSqlConstants.DefaultLanguage only, not with
    /// DefaultLanguageOption or DefaultLanguageKeyword.
    /// </summary>
    public static readonly int DefaultLanguage = ExtentMask | TSqlConstants.DefaultLanguage;
    public static readonly int DefaultSchemaName = ExtentMask | TSqlConstants.DefaultSchemaName;
    public static readonly int ExternalProvider = ExtentMask | TSqlConstants.ExternalProvider;
    /// <summary>
    /// ForOrFromLogin and ForOrFromKeyword among the keyword tags are separate fields with separate
    /// bases.
    /// </summary>
    public static readonly int ForOrFromLogin = ExtentMask | TSqlConstants.ForOrFromLogin;
    public static readonly int WithLimitedOptions = ExtentMask | TSqlConstants.WithLimitedOptions;
    public static readonly int WithoutLogin = ExtentMask | TSqlConstants.WithoutLogin;

    // create_view
    public static readonly int OrAlter = ExtentMask | TSqlConstants.OrAlter;
    /// <summary>
    /// ViewAttributeItem here and ViewAttributeKeyword among the keyword tags are tagged from
    /// different members.
    /// </summary>
    public static readonly int ViewAttributeItem = ExtentMask | TSqlConstants.ViewAttributeItem;
    public static readonly int ViewWithClause = ExtentMask | TSqlConstants.ViewWithClause;
    public static readonly int CreateXmlSchemaCollection = ExtentMask | TSqlConstants.CreateXmlSchemaCollection;

    // cursor_option
    public static readonly int CursorDynamism = ExtentMask | TSqlConstants.CursorDynamism;
    public static readonly int CursorForwardScroll = ExtentMask | TSqlConstants.CursorForwardScroll;
    public static readonly int CursorGlobal = ExtentMask | TSqlConstants.CursorGlobal;
    /// <summary>
    /// CursorLocal and CursorGlobal are separate fields from CursorLocalGlobal at the end of the
    /// class. A value equal to CursorLocalGlobal matches neither of them unless their bases
    /// coincide.
    /// </summary>
    public static readonly int CursorLocal = ExtentMask | TSqlConstants.CursorLocal;
    public static readonly int CursorOptimistic = ExtentMask | TSqlConstants.CursorOptimistic;
    /// <summary>
    /// CursorReadOnly and CursorScroll are likewise independent of CursorReadScroll. Each is tagged
    /// from its own TSqlConstants member.
    /// </summary>
    public static readonly int CursorReadOnly = ExtentMask | TSqlConstants.CursorReadOnly;
    public static readonly int CursorScroll = ExtentMask | TSqlConstants.CursorScroll;
    public static readonly int SetCursor = ExtentMask | TSqlConstants.SetCursor;
    public static readonly int Close = ExtentMask | TSqlConstants.Close;
    public static readonly int Deallocate = ExtentMask | TSqlConstants.Deallocate;
    public static readonly int FetchStatement = ExtentMask | TSqlConstants.FetchStatement;
    public static readonly int Open = ExtentMask | TSqlConstants.Open;

    // dbcc_statement
    public static readonly int DbccStatement = ExtentMask | TSqlConstants.DbccStatement;
    /// <summary>
    /// DbccStatement and DbccWithClause are two fields with two bases. The shared prefix carries no
    /// numeric relation.
    /// </summary>
    public static readonly int DbccWithClause = ExtentMask | TSqlConstants.DbccWithClause;

    // drop_statement
    public static readonly int DropAssembly = ExtentMask | TSqlConstants.DropAssembly;
    public static readonly int DropDatabase = ExtentMask | TSqlConstants.DropDatabase;
    public static readonly int DropIndex = ExtentMask | TSqlConstants.DropIndex;
    /// <summary>
    /// DropProcedureStart here and CreateProcedureStart in the create_procedure block are separate
    /// fields tagged from separate members.
    /// </summary>
    public static readonly int DropProcedureStart = ExtentMask | TSqlConstants.DropProcedureStart;
    public static readonly int DropRoute = ExtentMask | TSqlConstants.DropRoute;
    public static readonly int DropSynonym = ExtentMask | TSqlConstants.DropSynonym;
    public static readonly int DropTrigger = ExtentMask | TSqlConstants.DropTrigger;
    public static readonly int DropType = ExtentMask | TSqlConstants.DropType;
    public static readonly int IndexOnObject = ExtentMask | TSqlConstants.IndexOnObject;

    // execute_statement
    public static readonly int ContextSpecification = ExtentMask | TSqlConstants.ContextSpecification;
    public static readonly int CookieInto = ExtentMask | TSqlConstants.CookieInto;
    public static readonly int ExecuteAsBody = ExtentMask | TSqlConstants.ExecuteAsBody;
    public static readonly int ExecuteAtBody = ExtentMask | TSqlConstants.ExecuteAtBody;
    public static readonly int ExecuteBody = ExtentMask | TSqlConstants.ExecuteBody;
    public static readonly int ExecuteOpenDataSourceBody = ExtentMask | TSqlConstants.ExecuteOpenDataSourceBody;
    /// <summary>
    /// ExecuteProcedureArg here and ExecuteArg at the end of the class are distinct fields, so each
    /// needs its own comparison.
    /// </summary>
    public static readonly int ExecuteProcedureArg = ExtentMask | TSqlConstants.ExecuteProcedureArg;
    public static readonly int ExecuteRecompileOption = ExtentMask | TSqlConstants.ExecuteRecompileOption;
    public static readonly int ExecuteResultSetOption = ExtentMask | TSqlConstants.ExecuteResultSetOption;
    public static readonly int ExecuteSpExecSqlBody = ExtentMask | TSqlConstants.ExecuteSpExecSqlBody;
    public static readonly int ExecuteStringBody = ExtentMask | TSqlConstants.ExecuteStringBody;
    public static readonly int ModuleName = ExtentMask | TSqlConstants.ModuleName;
    public static readonly int NoRevert = ExtentMask | TSqlConstants.NoRevert;
    /// <summary>
    /// ResulSetsItem at the end of the class keeps its spelling, without the t, to match its
    /// TSqlConstants member. ResultSetsDefinitionItem and the ResultSetsDefinition fields here are
    /// separate values.
    /// </summary>
    public static readonly int ResultSetsDefinitionColumn = ExtentMask | TSqlConstants.ResultSetsDefinitionColumn;
    public static readonly int ResultSetsDefinitionForXml = ExtentMask | TSqlConstants.ResultSetsDefinitionForXml;
    public static readonly int ResultSetsDefinitionObject = ExtentMask | TSqlConstants.ResultSetsDefinitionObject;
    public static readonly int ResultSetsDefinitionType = ExtentMask | TSqlConstants.ResultSetsDefinitionType;
    public static readonly int ResultSetsNone = ExtentMask | TSqlConstants.ResultSetsNone;
    public static readonly int ResultSetsUndefined = ExtentMask | TSqlConstants.ResultSetsUndefined;
    public static readonly int WithExecuteClause = ExtentMask | TSqlConstants.WithExecuteClause;

    // name_expr
    public static readonly int AtNameExpr = ExtentMask | TSqlConstants.AtNameExpr;
    public static readonly int ContainsAllColumns = ExtentMask | TSqlConstants.ContainsAllColumns;
    public static readonly int ContainsColumn = ExtentMask | TSqlConstants.ContainsColumn;
    public static readonly int ContainsColumnList = ExtentMask | TSqlConstants.ContainsColumnList;
    public static readonly int ContainsLanguage = ExtentMask | TSqlConstants.ContainsLanguage;
    public static readonly int ContainsPredicate = ExtentMask | TSqlConstants.ContainsPredicate;
    public static readonly int ContainsProperty = ExtentMask | TSqlConstants.ContainsProperty;
    public static readonly int DotSingleNameExpr = ExtentMask | TSqlConstants.DotSingleNameExpr;
    public static readonly int ExprAlias = ExtentMask | TSqlConstants.ExprAlias;
    public static readonly int QualifiedNameExpr = ExtentMask | TSqlConstants.QualifiedNameExpr;
    /// <summary>
    /// SingleNameExpr, DotSingleNameExpr and QualifiedNameExpr are tagged independently. AtNameExpr
    /// in this block and AtName further down are also separate fields.
    /// </summary>
    public static readonly int SingleNameExpr = ExtentMask | TSqlConstants.SingleNameExpr;

    // dml_table_factor
    public static readonly int DmlTableFactor = ExtentMask | TSqlConstants.DmlTableFactor;
    /// <summary>
    /// DmlTableFactor and DmlTableFactorSource differ by one word and are computed from two
    /// different members.
    /// </summary>
    public static readonly int DmlTableFactorSource = ExtentMask | TSqlConstants.DmlTableFactorSource;
    public static readonly int TableSampleClause = ExtentMask | TSqlConstants.TableSampleClause;

    // deny_statement
    public static readonly int ConnectSqlPermission = ExtentMask | TSqlConstants.ConnectSqlPermission;
    public static readonly int DenyStatement = ExtentMask | TSqlConstants.DenyStatement;
    public static readonly int ObjectNamePrivileges = ExtentMask | TSqlConstants.ObjectNamePrivileges;
    /// <summary>
    /// PermissionValue, PermissionKeywordValue and PermissionsKeyword are three fields with three
    /// bases. A tag check against one does not match the others.
    /// </summary>
    public static readonly int PermissionValue = ExtentMask | TSqlConstants.PermissionValue;
    public static readonly int SinglePermissionKeyword = ExtentMask | TSqlConstants.SinglePermissionKeyword;
    public static readonly int TakeOwnerShipPermission = ExtentMask | TSqlConstants.TakeOwnerShipPermission;
    public static readonly int ViewChangeTrackingPermission = ExtentMask | TSqlConstants.ViewChangeTrackingPermission;
    public static readonly int ViewDefinitionPermission = ExtentMask | TSqlConstants.ViewDefinitionPermission;

    // generic query hints and table hints
    public static readonly int ForceSeekHint = ExtentMask | TSqlConstants.ForceSeekHint;
    /// <summary>
    /// IndexHint, TableHint, TableHints, TableHintKeyword and TableHintLimited are all separate
    /// fields across several blocks, each tagged from its own base.
    /// </summary>
    public static readonly int IndexHint = ExtentMask | TSqlConstants.IndexHint;
    public static readonly int NameExprTableHint = ExtentMask | TSqlConstants.NameExprTableHint;
    public static readonly int NoExpandHint = ExtentMask | TSqlConstants.NoExpandHint;
    public static readonly int NoExpandValue = ExtentMask | TSqlConstants.NoExpandValue;
    public static readonly int StandAloneTableHint = ExtentMask | TSqlConstants.StandAloneTableHint;
    public static readonly int GroupHint = ExtentMask | TSqlConstants.GroupHint;
    public static readonly int NameExprQueryHint = ExtentMask | TSqlConstants.NameExprQueryHint;
    /// <summary>
    /// OptimizeForQueryHint, OptimizeForUnknown, OptimizeForVariable and OptimizeForVariableItem
    /// here, and OptimizeForValue at the end of the class, are five independently tagged values.
    /// </summary>
    public static readonly int OptimizeForQueryHint = ExtentMask | TSqlConstants.OptimizeForQueryHint;
    public static readonly int OptimizeForUnknown = ExtentMask | TSqlConstants.OptimizeForUnknown;
    public static readonly int OptimizeForVariable = ExtentMask | TSqlConstants.OptimizeForVariable;
    public static readonly int OptimizeForVariableItem = ExtentMask | TSqlConstants.OptimizeForVariableItem;
    public static readonly int TableQueryHint = ExtentMask | TSqlConstants.TableQueryHint;
    public static readonly int UnionJoinHint = ExtentMask | TSqlConstants.UnionJoinHint;
    public static readonly int UseHintName = ExtentMask | TSqlConstants.UseHintName;
    public static readonly int UsePlanN = ExtentMask | TSqlConstants.UsePlanN;
    /// <summary>
    /// QueryHintOption, QueryHint at the end of the class and QueryHintOptionKeyword among the
    /// keyword tags are three fields from three members.
    /// </summary>
    public static readonly int QueryHintOption = ExtentMask | TSqlConstants.QueryHintOption;

    /// <summary>
    /// This unlabelled run of insert names follows the same rule as every labelled group. The
    /// absence of a heading changes nothing in how the values are formed.
    /// </summary>
    public static readonly int InsertBodyStatement = ExtentMask | TSqlConstants.InsertBodyStatement;
    public static readonly int InsertIntoBodyStatement = ExtentMask | TSqlConstants.InsertIntoBodyStatement;
    public static readonly int InsertIntoExecute = ExtentMask | TSqlConstants.InsertIntoExecute;
    public static readonly int InsertIntoValues = ExtentMask | TSqlConstants.InsertIntoValues;
    public static readonly int InsertionTargetVariable = ExtentMask | TSqlConstants.InsertionTargetVariable;

    /// <summary>
    /// AtName, DotSimpleName and SysName form a short unlabelled run. AtName is separate from
    /// AtNameExpr in the name_expr block.
    /// </summary>
    public static readonly int AtName = ExtentMask | TSqlConstants.AtName;
    public static readonly int DotSimpleName = ExtentMask | TSqlConstants.DotSimpleName;
    public static readonly int SysName = ExtentMask | TSqlConstants.SysName;

    // other punctuator
    public static readonly int LegacyNotGt = ExtentMask | TSqlConstants.LegacyNotGt;
    public static readonly int LegacyNotLt = ExtentMask | TSqlConstants.LegacyNotLt;
    /// <summary>
    /// NotGreaterThan and LegacyNotGt are separate fields, as are NotLessThan and LegacyNotLt. Each
    /// pair matches only if its plain values coincide outside bit 16.
    /// </summary>
    public static readonly int NotGreaterThan = ExtentMask | TSqlConstants.NotGreaterThan;
    public static readonly int NotLessThan = ExtentMask | TSqlConstants.NotLessThan;
    public static readonly int ScopeResolution = ExtentMask | TSqlConstants.ScopeResolution;

    // restore_specific tagged constants
    public static readonly int FileFilegroupOption = ExtentMask | TSqlConstants.FileFilegroupOption;
    /// <summary>
    /// FileOrFilegroups and FileFilegroupOption here, and FileFilegroupKeyword among the keyword
    /// tags, are tagged from three different members.
    /// </summary>
    public static readonly int FileOrFilegroups = ExtentMask | TSqlConstants.FileOrFilegroups;
    public static readonly int FilePasswordRestoreOption = ExtentMask | TSqlConstants.FilePasswordRestoreOption;
    public static readonly int FilestreamWithOption = ExtentMask | TSqlConstants.FilestreamWithOption;
    public static readonly int FromBackupDevice = ExtentMask | TSqlConstants.FromBackupDevice;
    /// <summary>
    /// MoveTo, MoveToSequence and MoveToIndexOption in the create_table block are three fields with
    /// three bases.
    /// </summary>
    public static readonly int MoveTo = ExtentMask | TSqlConstants.MoveTo;
    public static readonly int MoveToSequence = ExtentMask | TSqlConstants.MoveToSequence;
    public static readonly int PointInTimeWithOption = ExtentMask | TSqlConstants.PointInTimeWithOption;
    /// <summary>
    /// RecoveryOptionKeyword here and RecoveryNorecoveryKeyword among the keyword tags are
    /// independent values.
    /// </summary>
    public static readonly int RecoveryOptionKeyword = ExtentMask | TSqlConstants.RecoveryOptionKeyword;
    public static readonly int RestoreBody = ExtentMask | TSqlConstants.RestoreBody;
    public static readonly int RestoreDatabaseBase = ExtentMask | TSqlConstants.RestoreDatabaseBase;
    public static readonly int RestoreDatabasePages = ExtentMask | TSqlConstants.RestoreDatabasePages;
    public static readonly int RestoreOption = ExtentMask | TSqlConstants.RestoreOption;
    /// <summary>
    /// RestoreOption, RestoreOptionKeyword, RestoreOptionKeywordEquals and
    /// RestoreDatabaseOptionKeyword are four separate fields. Each differs from the others only as
    /// its base does.
    /// </summary>
    public static readonly int RestoreOptionKeyword = ExtentMask | TSqlConstants.RestoreOptionKeyword;
    public static readonly int RestoreOptionKeywordEquals = ExtentMask | TSqlConstants.RestoreOptionKeywordEquals;
    public static readonly int RestoreOptionStats = ExtentMask | TSqlConstants.RestoreOptionStats;
    public static readonly int RestoreVerifyOnly = ExtentMask | TSqlConstants.RestoreVerifyOnly;
    public static readonly int ServiceBrokerWithOption = ExtentMask | TSqlConstants.ServiceBrokerWithOption;
    public static readonly int StandByClause = ExtentMask | TSqlConstants.StandByClause;
    public static readonly int WithRestoreOption = ExtentMask | TSqlConstants.WithRestoreOption;

    // routine body - sysname pair - default and cac or none required
    public static readonly int DefaultCache = ExtentMask | TSqlConstants.DefaultCache;

    // else if start definition
    public static readonly int ElseIfStartDefinition = ExtentMask | TSqlConstants.ElseIfStartDefinition;

    // enable_master_key
    public static readonly int AllSymmetricKeys = ExtentMask | TSqlConstants.AllSymmetricKeys;
    /// <summary>
    /// The master key and symmetric key names form one group. Every value in it still depends on
    /// exactly one TSqlConstants member.
    /// </summary>
    public static readonly int CertificateDecryptionMechanism = ExtentMask | TSqlConstants.CertificateDecryptionMechanism;
    public static readonly int CloseMasterKey = ExtentMask | TSqlConstants.CloseMasterKey;
    public static readonly int CloseSymmetricKey = ExtentMask | TSqlConstants.CloseSymmetricKey;
    public static readonly int OpenMasterKey = ExtentMask | TSqlConstants.OpenMasterKey;
    public static readonly int OpenSymmetricKey = ExtentMask | TSqlConstants.OpenSymmetricKey;
    public static readonly int PasswordDecryptionMechanism = ExtentMask | TSqlConstants.PasswordDecryptionMechanism;
    public static readonly int SymmetricKeyDecryptionMechanism = ExtentMask | TSqlConstants.SymmetricKeyDecryptionMechanism;
    /// <summary>
    /// WithPassword is independent of SetPassword, PasswordOption and SetPasswordOption, even
    /// though all four concern passwords by name.
    /// </summary>
    public static readonly int WithPassword = ExtentMask | TSqlConstants.WithPassword;


    /// <summary>
    /// RaiserrorStatement and WithRaiserrorOption form an unlabelled pair. RaiserrorOptionKeyword
    /// among the keyword tags is tagged separately.
    /// </summary>
    public static readonly int RaiserrorStatement = ExtentMask | TSqlConstants.RaiserrorStatement;
    public static readonly int WithRaiserrorOption = ExtentMask | TSqlConstants.WithRaiserrorOption;

    // revoke_statement
    public static readonly int RevokeClassType = ExtentMask | TSqlConstants.RevokeClassType;

    // service_broker_statements
    public static readonly int EndConversationStatement = ExtentMask | TSqlConstants.EndConversationStatement;
    public static readonly int EndConversationWith = ExtentMask | TSqlConstants.EndConversationWith;
    public static readonly int ErrorDescription = ExtentMask | TSqlConstants.ErrorDescription;
    public static readonly int ReceiveStatement = ExtentMask | TSqlConstants.ReceiveStatement;
    /// <summary>
    /// WaitFor, WaitForStatement, WaitForItem, WaitForTimeOrDelay and TimeOrDelay are spread over
    /// several blocks. Each is tagged from its own member.
    /// </summary>
    public static readonly int WaitFor = ExtentMask | TSqlConstants.WaitFor;
    public static readonly int WaitForStatementGetConversationGroup = ExtentMask | TSqlConstants.WaitForStatementGetConversationGroup;
    public static readonly int WaitForStatementReceive = ExtentMask | TSqlConstants.WaitForStatementReceive;
    public static readonly int WaitForTimeOrDelay = ExtentMask | TSqlConstants.WaitForTimeOrDelay;
    public static readonly int WithCleanupStatement = ExtentMask | TSqlConstants.WithCleanupStatement;

    // in alter table, create table there are common constraint definitions
    public static readonly int ConnectionClause = ExtentMask | TSqlConstants.ConnectionClause;
    /// <summary>
    /// ConnectionClause and ConnectionConstraint are separate fields. Sharing a prefix gives no
    /// numeric relation between them.
    /// </summary>
    public static readonly int ConnectionConstraint = ExtentMask | TSqlConstants.ConnectionConstraint;
    public static readonly int DefaultConstraintDefinition = ExtentMask | TSqlConstants.DefaultConstraintDefinition;

    // create/alter/drop trigger statements
    public static readonly int CreateOrAlterTriggerStart = ExtentMask | TSqlConstants.CreateOrAlterTriggerStart;
    /// <summary>
    /// Whether EnableDisableTriggerStatement equals EnableDisableTrigger in the alter_table_option
    /// block is decided solely by their TSqlConstants values.
    /// </summary>
    public static readonly int EnableDisableTriggerStatement = ExtentMask | TSqlConstants.EnableDisableTriggerStatement;
    public static readonly int ForActionTime = ExtentMask | TSqlConstants.ForActionTime;
    public static readonly int LogonTriggerClause = ExtentMask | TSqlConstants.LogonTriggerClause;
    public static readonly int MultipleTriggerEvent = ExtentMask | TSqlConstants.MultipleTriggerEvent;
    public static readonly int TriggerOnAllServerClause = ExtentMask | TSqlConstants.TriggerOnAllServerClause;
    public static readonly int TriggerOnDatabaseClause = ExtentMask | TSqlConstants.TriggerOnDatabaseClause;
    public static readonly int WithAppend = ExtentMask | TSqlConstants.WithAppend;

    // other tagged constants
    public static readonly int AsDataTypePostArgument = ExtentMask | TSqlConstants.AsDataTypePostArgument;
    /// <summary>
    /// The general block below is the largest group. Every line in it follows the same single OR,
    /// so its size adds no special cases.
    /// </summary>
    public static readonly int Assignment = ExtentMask | TSqlConstants.Assignment;
    public static readonly int AtomicBlock = ExtentMask | TSqlConstants.AtomicBlock;
    public static readonly int AtomicBlockWith = ExtentMask | TSqlConstants.AtomicBlockWith;
    public static readonly int AtomicLanguageSetting = ExtentMask | TSqlConstants.AtomicLanguageSetting;
    public static readonly int AuthorizationName = ExtentMask | TSqlConstants.AuthorizationName;
    public static readonly int BeginDialogStatement = ExtentMask | TSqlConstants.BeginDialogStatement;
    public static readonly int BeginDialogToService = ExtentMask | TSqlConstants.BeginDialogToService;
    public static readonly int BeginDialogWith = ExtentMask | TSqlConstants.BeginDialogWith;
    public static readonly int BeginDialogWithElement = ExtentMask | TSqlConstants.BeginDialogWithElement;
    /// <summary>
    /// BeginTransaction, CommitTransaction and SaveTransaction are each tagged separately from
    /// Transaction near the end of the class.
    /// </summary>
    public static readonly int BeginTransaction = ExtentMask | TSqlConstants.BeginTransaction;
    public static readonly int ChangeTableChangesArguments = ExtentMask | TSqlConstants.ChangeTableChangesArguments;
    public static readonly int ChangeTableFunctionCall = ExtentMask | TSqlConstants.ChangeTableFunctionCall;
    public static readonly int ChangeTableVersionArguments = ExtentMask | TSqlConstants.ChangeTableVersionArguments;
    public static readonly int CheckConstraintDefinition = ExtentMask | TSqlConstants.CheckConstraintDefinition;
    public static readonly int CheckEnableNoValidate = ExtentMask | TSqlConstants.CheckEnableNoValidate;
    public static readonly int CheckpointStat = ExtentMask | TSqlConstants.CheckpointStat;
    /// <summary>
    /// ClusteredNonClusteredKeyword here and ClusteredNonClusteredKeywords among the keyword tags
    /// differ only by a trailing s. Each pairs with its own identically spelled TSqlConstants
    /// member.
    /// </summary>
    public static readonly int ClusteredNonClusteredKeyword = ExtentMask | TSqlConstants.ClusteredNonClusteredKeyword;
    public static readonly int ColumnDefinitionTableHint = ExtentMask | TSqlConstants.ColumnDefinitionTableHint;
    public static readonly int ColumnJsonPathHint = ExtentMask | TSqlConstants.ColumnJsonPathHint;
    public static readonly int ColumnPointer = ExtentMask | TSqlConstants.ColumnPointer;
    public static readonly int CommitTransaction = ExtentMask | TSqlConstants.CommitTransaction;
    /// <summary>
    /// CompoundSetStatement, SimpleSetStatement, SetStatement and Compound near the end of the
    /// class are four fields from four bases.
    /// </summary>
    public static readonly int CompoundSetStatement = ExtentMask | TSqlConstants.CompoundSetStatement;
    public static readonly int CreateStatisticsStatement = ExtentMask | TSqlConstants.CreateStatisticsStatement;
    public static readonly int CrossOuterApplyClause = ExtentMask | TSqlConstants.CrossOuterApplyClause;
    public static readonly int CursorProperties = ExtentMask | TSqlConstants.CursorProperties;
    public static readonly int DataTypeArgument = ExtentMask | TSqlConstants.DataTypeArgument;
    public static readonly int Delete = ExtentMask | TSqlConstants.Delete;
    public static readonly int DeleteTableValuedFunctionCall = ExtentMask | TSqlConstants.DeleteTableValuedFunctionCall;
    public static readonly int DoubleDotIdentifier = ExtentMask | TSqlConstants.DoubleDotIdentifier;
    /// <summary>
    /// EmptyStat, LabeledMultiStat and Stat are independent fields. Stat is not a shared base for
    /// the other two; each reads its own member.
    /// </summary>
    public static readonly int EmptyStat = ExtentMask | TSqlConstants.EmptyStat;
    public static readonly int EqualDefault = ExtentMask | TSqlConstants.EqualDefault;
    public static readonly int ExprOrColumnPointer = ExtentMask | TSqlConstants.ExprOrColumnPointer;
    public static readonly int ForArguments = ExtentMask | TSqlConstants.ForArguments;
    public static readonly int ForArgumentsCallsOptions = ExtentMask | TSqlConstants.ForArgumentsCallsOptions;
    public static readonly int ForArgumentsOption = ExtentMask | TSqlConstants.ForArgumentsOption;
    /// <summary>
    /// ForClause, ForClauseKeyword, ForArguments and ForArgumentsMode are separate values spread
    /// over several blocks.
    /// </summary>
    public static readonly int ForClause = ExtentMask | TSqlConstants.ForClause;
    public static readonly int ForSystemTimeAll = ExtentMask | TSqlConstants.ForSystemTimeAll;
    public static readonly int ForSystemTimeContainedIn = ExtentMask | TSqlConstants.ForSystemTimeContainedIn;
    public static readonly int IfExists = ExtentMask | TSqlConstants.IfExists;
    public static readonly int IndexPartition = ExtentMask | TSqlConstants.IndexPartition;
    public static readonly int InsertionTargetTableValuedFunctionCall = ExtentMask | TSqlConstants.InsertionTargetTableValuedFunctionCall;
    public static readonly int KeywordEqualsExpr = ExtentMask | TSqlConstants.KeywordEqualsExpr;
    public static readonly int LabeledMultiStat = ExtentMask | TSqlConstants.LabeledMultiStat;
    public static readonly int LanguageArgument = ExtentMask | TSqlConstants.LanguageArgument;
    public static readonly int LinenoStatement = ExtentMask | TSqlConstants.LinenoStatement;
    public static readonly int LocalVariableAssignExpression = ExtentMask | TSqlConstants.LocalVariableAssignExpression;
    public static readonly int LocalVariableDeclare = ExtentMask | TSqlConstants.LocalVariableDeclare;
    public static readonly int MergeHint = ExtentMask | TSqlConstants.MergeHint;
    public static readonly int MergeSetQuery = ExtentMask | TSqlConstants.MergeSetQuery;
    public static readonly int MergeStatement = ExtentMask | TSqlConstants.MergeStatement;
    public static readonly int NaturalQualifiedJoin = ExtentMask | TSqlConstants.NaturalQualifiedJoin;
    public static readonly int NextValueExpr = ExtentMask | TSqlConstants.NextValueExpr;
    public static readonly int OdbcEscapeSpecifier = ExtentMask | TSqlConstants.OdbcEscapeSpecifier;
    public static readonly int OdbcScalarFunction = ExtentMask | TSqlConstants.OdbcScalarFunction;
    public static readonly int OnContract = ExtentMask | TSqlConstants.OnContract;
    public static readonly int OpenDataSourceTableFactor = ExtentMask | TSqlConstants.OpenDataSourceTableFactor;
    public static readonly int OpenRowsetBulkFunctionCall = ExtentMask | TSqlConstants.OpenRowsetBulkFunctionCall;
    public static readonly int OptionClause = ExtentMask | TSqlConstants.OptionClause;
    /// <summary>
    /// OrderBy and OrderBulkOption in the bulk_insert block are tagged from different members.
    /// </summary>
    public static readonly int OrderBy = ExtentMask | TSqlConstants.OrderBy;
    public static readonly int OverClause = ExtentMask | TSqlConstants.OverClause;
    public static readonly int ParenthesizedSelect = ExtentMask | TSqlConstants.ParenthesizedSelect;
    public static readonly int PartitionAll = ExtentMask | TSqlConstants.PartitionAll;
    public static readonly int Print = ExtentMask | TSqlConstants.Print;
    public static readonly int ProcedureCall = ExtentMask | TSqlConstants.ProcedureCall;
    public static readonly int RangeOptionStatement = ExtentMask | TSqlConstants.RangeOptionStatement;
    public static readonly int ReconfigureStatement = ExtentMask | TSqlConstants.ReconfigureStatement;
    public static readonly int RenameObjectStatement = ExtentMask | TSqlConstants.RenameObjectStatement;
    public static readonly int ReturnsTableType = ExtentMask | TSqlConstants.ReturnsTableType;
    public static readonly int RevertStatement = ExtentMask | TSqlConstants.RevertStatement;
    public static readonly int RollbackName = ExtentMask | TSqlConstants.RollbackName;
    public static readonly int RoutineBody = ExtentMask | TSqlConstants.RoutineBody;
    public static readonly int SaveTransaction = ExtentMask | TSqlConstants.SaveTransaction;
    public static readonly int SelectBody = ExtentMask | TSqlConstants.SelectBody;
    public static readonly int SendStatement = ExtentMask | TSqlConstants.SendStatement;
    public static readonly int SessionSettings = ExtentMask | TSqlConstants.SessionSettings;
    public static readonly int SessionSettingsArgument = ExtentMask | TSqlConstants.SessionSettingsArgument;
    public static readonly int SetDateformatStatement = ExtentMask | TSqlConstants.SetDateformatStatement;
    public static readonly int SetDeadlockPriority = ExtentMask | TSqlConstants.SetDeadlockPriority;
    public static readonly int SetIdentityInsertStatement = ExtentMask | TSqlConstants.SetIdentityInsertStatement;
    public static readonly int SetIsolationLevelStatement = ExtentMask | TSqlConstants.SetIsolationLevelStatement;
    public static readonly int SetLocalVariableStatement = ExtentMask | TSqlConstants.SetLocalVariableStatement;
    public static readonly int SetStatisticsStatement = ExtentMask | TSqlConstants.SetStatisticsStatement;
    public static readonly int SetUserStatement = ExtentMask | TSqlConstants.SetUserStatement;
    public static readonly int SetVariableMethod = ExtentMask | TSqlConstants.SetVariableMethod;
    public static readonly int SignedNumericELiteral = ExtentMask | TSqlConstants.SignedNumericELiteral;
    public static readonly int SimpleSetStatement = ExtentMask | TSqlConstants.SimpleSetStatement;
    /// <summary>
    /// Stat is a short name but is computed like every other field, from TSqlConstants.Stat with
    /// bit 16 set.
    /// </summary>
    public static readonly int Stat = ExtentMask | TSqlConstants.Stat;
    public static readonly int TableHintLimited = ExtentMask | TSqlConstants.TableHintLimited;
    public static readonly int TableValueConstructor = ExtentMask | TSqlConstants.TableValueConstructor;
    public static readonly int TableValueConstructorTableFactor = ExtentMask | TSqlConstants.TableValueConstructorTableFactor;
    public static readonly int ThrowStatement = ExtentMask | TSqlConstants.ThrowStatement;
    public static readonly int TopClause = ExtentMask | TSqlConstants.TopClause;
    public static readonly int TransactionIsolationLevel = ExtentMask | TSqlConstants.TransactionIsolationLevel;
    public static readonly int TransactionIsolationLevelSnapshot = ExtentMask | TSqlConstants.TransactionIsolationLevelSnapshot;
    public static readonly int TryCatchStatement = ExtentMask | TSqlConstants.TryCatchStatement;
    public static readonly int UpdateTableValuedFunctionCall = ExtentMask | TSqlConstants.UpdateTableValuedFunctionCall;
    public static readonly int Updatetext = ExtentMask | TSqlConstants.Updatetext;
    public static readonly int UseStatement = ExtentMask | TSqlConstants.UseStatement;
    public static readonly int VariableFactor = ExtentMask | TSqlConstants.VariableFactor;
    public static readonly int WithExprSequence = ExtentMask | TSqlConstants.WithExprSequence;
    public static readonly int WithLog = ExtentMask | TSqlConstants.WithLog;
    public static readonly int WithMergeHint = ExtentMask | TSqlConstants.WithMergeHint;
    public static readonly int WithNoDependents = ExtentMask | TSqlConstants.WithNoDependents;
    public static readonly int WithPartitionsClause = ExtentMask | TSqlConstants.WithPartitionsClause;
    public static readonly int XmlNameSpaceCTE = ExtentMask | TSqlConstants.XmlNameSpaceCTE;

    // data types tagged constants
    public static readonly int DateTimes = ExtentMask | TSqlConstants.DateTimes;
    /// <summary>
    /// DateTimes, DateTimeType and DateTimeKeyword among the keyword tags are three fields. A
    /// trailing s separates DateTimes from the singular names.
    /// </summary>
    public static readonly int DateTimeType = ExtentMask | TSqlConstants.DateTimeType;
    public static readonly int SimpleDataType = ExtentMask | TSqlConstants.SimpleDataType;
    public static readonly int UserDefinedType = ExtentMask | TSqlConstants.UserDefinedType;
    public static readonly int XmlType = ExtentMask | TSqlConstants.XmlType;

    // update statistics tagged constants
    public static readonly int UpdateSetArgumentElement = ExtentMask | TSqlConstants.UpdateSetArgumentElement;
    /// <summary>
    /// The update names mix the UPDATE statement fields with the statistics fields under one
    /// heading. Each value follows only its own TSqlConstants member.
    /// </summary>
    public static readonly int UpdateSetExprElement = ExtentMask | TSqlConstants.UpdateSetExprElement;
    public static readonly int UpdateStatement = ExtentMask | TSqlConstants.UpdateStatement;
    public static readonly int UpdateTargetName = ExtentMask | TSqlConstants.UpdateTargetName;
    public static readonly int WithTableHintLimitedClause = ExtentMask | TSqlConstants.WithTableHintLimitedClause;
    public static readonly int UpdateOptionsClauseOption = ExtentMask | TSqlConstants.UpdateOptionsClauseOption;
    public static readonly int UpdateOutputClauseOption = ExtentMask | TSqlConstants.UpdateOutputClauseOption;
    public static readonly int FullscanPersist = ExtentMask | TSqlConstants.FullscanPersist;
    public static readonly int PersistSamplePercent = ExtentMask | TSqlConstants.PersistSamplePercent;
    public static readonly int ResampleOnPartitions = ExtentMask | TSqlConstants.ResampleOnPartitions;
    public static readonly int SamplePersist = ExtentMask | TSqlConstants.SamplePersist;
    public static readonly int UpdateStatisticsName = ExtentMask | TSqlConstants.UpdateStatisticsName;
    public static readonly int UpdateStatisticsSeqName = ExtentMask | TSqlConstants.UpdateStatisticsSeqName;
    public static readonly int UpdateStatisticsStatement = ExtentMask | TSqlConstants.UpdateStatisticsStatement;
    /// <summary>
    /// UpdateStatisticsWith, UpdateStatisticsWithOptions and UpdateStatisticsWithValue at the end
    /// of the class are tagged independently.
    /// </summary>
    public static readonly int UpdateStatisticsWith = ExtentMask | TSqlConstants.UpdateStatisticsWith;
    public static readonly int UpdateStatisticsWithIncremental = ExtentMask | TSqlConstants.UpdateStatisticsWithIncremental;
    public static readonly int UpdateStatisticsWithKeyword = ExtentMask | TSqlConstants.UpdateStatisticsWithKeyword;
    public static readonly int UpdateStatisticsWithMaxop = ExtentMask | TSqlConstants.UpdateStatisticsWithMaxop;
    public static readonly int UpdateStatisticsWithNorecompute = ExtentMask | TSqlConstants.UpdateStatisticsWithNorecompute;
    public static readonly int UpdateStatsStreamOption = ExtentMask | TSqlConstants.UpdateStatsStreamOption;

    // OPENXML clauses
    public static readonly int CommaSeparatedTableHints = ExtentMask | TSqlConstants.CommaSeparatedTableHints;
    public static readonly int KeywordTableHint = ExtentMask | TSqlConstants.KeywordTableHint;
    public static readonly int OpenXmlWithTableNameClause = ExtentMask | TSqlConstants.OpenXmlWithTableNameClause;
    /// <summary>
    /// TableHints and CommaSeparatedTableHints are separate from TableHint at the end of the class.
    /// Singular and plural names are not linked by value.
    /// </summary>
    public static readonly int TableHints = ExtentMask | TSqlConstants.TableHints;
    public static readonly int WithTableHintClause = ExtentMask | TSqlConstants.WithTableHintClause;

    // tags in TKeyword          
    public static readonly int AddDropKeyword = ExtentMask | TSqlConstants.AddDropKeyword;
    /// <summary>
    /// Each keyword tag is computed like the rest. The ones with a trailing comment carry that note
    /// only; it does not affect the value.
    /// </summary>
    public static readonly int AllColumnsIndexKeyword = ExtentMask | TSqlConstants.AllColumnsIndexKeyword;
    public static readonly int AlterDatabaseScopedKeyword = ExtentMask | TSqlConstants.AlterDatabaseScopedKeyword;
    public static readonly int BackupDeviceOptionKeyword = ExtentMask | TSqlConstants.BackupDeviceOptionKeyword;
    public static readonly int CheckNoCheckKeyword = ExtentMask | TSqlConstants.CheckNoCheckKeyword;
    public static readonly int CheckPolicyExpirationKeyword = ExtentMask | TSqlConstants.CheckPolicyExpirationKeyword;
    public static readonly int ClusteredNonClusteredKeywords = ExtentMask | TSqlConstants.ClusteredNonClusteredKeywords;
    public static readonly int ColumnOptionKeywords = ExtentMask | TSqlConstants.ColumnOptionKeywords;
    public static readonly int ConcatLoopHashMergeRemoteKeyword = ExtentMask | TSqlConstants.ConcatLoopHashMergeRemoteKeyword;
    public static readonly int CrossOrOuterKeyword = ExtentMask | TSqlConstants.CrossOrOuterKeyword;
    public static readonly int DatabaseLogKeyword = ExtentMask | TSqlConstants.DatabaseLogKeyword;
    public static readonly int DataCompressionKeyword = ExtentMask | TSqlConstants.DataCompressionKeyword;
    public static readonly int DateTimeKeyword = ExtentMask | TSqlConstants.DateTimeKeyword;
    public static readonly int DayWeekMonthYearKeyword = ExtentMask | TSqlConstants.DayWeekMonthYearKeyword;
    public static readonly int DbUserAccessKeyword = ExtentMask | TSqlConstants.DbUserAccessKeyword;
    public static readonly int DefaultLanguageKeyword = ExtentMask | TSqlConstants.DefaultLanguageKeyword;
    public static readonly int DelayedDurabilityKeyword = ExtentMask | TSqlConstants.DelayedDurabilityKeyword;
    public static readonly int EncryptionOptionKeyword = ExtentMask | TSqlConstants.EncryptionOptionKeyword;
    public static readonly int ExactNumericTypeKeyword = ExtentMask | TSqlConstants.ExactNumericTypeKeyword;
    public static readonly int FileFilegroupKeyword = ExtentMask | TSqlConstants.FileFilegroupKeyword;
    public static readonly int FilePasswordKeyword = ExtentMask | TSqlConstants.FilePasswordKeyword;
    public static readonly int ForArgumentOptionKeyword = ExtentMask | TSqlConstants.ForArgumentOptionKeyword;  // FOR BROWSE,READ ONLY, XML, JSON
    public static readonly int ForClauseKeyword = ExtentMask | TSqlConstants.ForClauseKeyword;
    public static readonly int ForOptionsModesKeyword = ExtentMask | TSqlConstants.ForOptionsModesKeyword;  // RAW, AUTO, PATH, EXPLICIT
    public static readonly int ForOrFromKeyword = ExtentMask | TSqlConstants.ForOrFromKeyword;
    public static readonly int GeneratedAlwaysKindKeyword = ExtentMask | TSqlConstants.GeneratedAlwaysKindKeyword;
    public static readonly int HashOrderKeyword = ExtentMask | TSqlConstants.HashOrderKeyword;
    /// <summary>
    /// Keyword is the shortest name in this block and pairs with TSqlConstants.Keyword. It is not a
    /// shared base for the other ...Keyword fields around it.
    /// </summary>
    public static readonly int Keyword = ExtentMask | TSqlConstants.Keyword;
    public static readonly int LockEscalationMethodKeyword = ExtentMask | TSqlConstants.LockEscalationMethodKeyword;
    public static readonly int LowNormalHighKeyword = ExtentMask | TSqlConstants.LowNormalHighKeyword;
    public static readonly int MustChangeUnlockKeyword = ExtentMask | TSqlConstants.MustChangeUnlockKeyword;
    public static readonly int NonePartialKeyword = ExtentMask | TSqlConstants.NonePartialKeyword;
    public static readonly int NonTransactedAccessKeyword = ExtentMask | TSqlConstants.NonTransactedAccessKeyword;
    public static readonly int OffWithoutDataRecoveryKeywords = ExtentMask | TSqlConstants.OffWithoutDataRecoveryKeywords;
    public static readonly int PercentRowsKeyword = ExtentMask | TSqlConstants.PercentRowsKeyword;
    public static readonly int PermissionsKeyword = ExtentMask | TSqlConstants.PermissionsKeyword;
    public static readonly int ProcedureOrProcKeyword = ExtentMask | TSqlConstants.ProcedureOrProcKeyword;
    public static readonly int PropertyKeyword = ExtentMask | TSqlConstants.PropertyKeyword;
    /// <summary>
    /// Punctuator and DotDoubleDotPunctuator further down are tagged from different members.
    /// </summary>
    public static readonly int Punctuator = ExtentMask | TSqlConstants.Punctuator;
    public static readonly int QueryHintOptionKeyword = ExtentMask | TSqlConstants.QueryHintOptionKeyword;
    public static readonly int QueryStoreKeyword = ExtentMask | TSqlConstants.QueryStoreKeyword;
    public static readonly int RaiserrorOptionKeyword = ExtentMask | TSqlConstants.RaiserrorOptionKeyword;
    public static readonly int RandomizedDeterministicKeyword = ExtentMask | TSqlConstants.RandomizedDeterministicKeyword;
    public static readonly int RecoveryNorecoveryKeyword = ExtentMask | TSqlConstants.RecoveryNorecoveryKeyword;
    public static readonly int RestoreDatabaseOptionKeyword = ExtentMask | TSqlConstants.RestoreDatabaseOptionKeyword;
    public static readonly int RetentionPeriodKeyword = ExtentMask | TSqlConstants.RetentionPeriodKeyword;
    public static readonly int SecondsMinutesKeyword = ExtentMask | TSqlConstants.SecondsMinutesKeyword;
    public static readonly int SecurableClassKeyword = ExtentMask | TSqlConstants.SecurableClassKeyword;
    public static readonly int ServiceBrokerKeyword = ExtentMask | TSqlConstants.ServiceBrokerKeyword;
    public static readonly int SetOptionAssignKeyword = ExtentMask | TSqlConstants.SetOptionAssignKeyword;
    public static readonly int SetRecoveryOptionKeyword = ExtentMask | TSqlConstants.SetRecoveryOptionKeyword;
    public static readonly int SimpleForcedKeyword = ExtentMask | TSqlConstants.SimpleForcedKeyword;
    public static readonly int SplitOrMergeKeyword = ExtentMask | TSqlConstants.SplitOrMergeKeyword;
    public static readonly int StandaloneHintKeyword = ExtentMask | TSqlConstants.StandaloneHintKeyword;
    public static readonly int TableHintKeyword = ExtentMask | TSqlConstants.TableHintKeyword;
    public static readonly int UnicodeCharacterStringKeyword = ExtentMask | TSqlConstants.UnicodeCharacterStringKeyword;
    public static readonly int UnionJoinKeyword = ExtentMask | TSqlConstants.UnionJoinKeyword;
    public static readonly int ViewAttributeKeyword = ExtentMask | TSqlConstants.ViewAttributeKeyword;
    public static readonly int XmlFacetArgumentKeyword = ExtentMask | TSqlConstants.XmlFacetArgumentKeyword;

    // tags for TIdentifier
    public static readonly int BracketedIdent = ExtentMask | TSqlConstants.BracketedIdent;
    /// <summary>
    /// BracketedIdent and StringLiteralAliasIdent are two fields with two bases.
    /// </summary>
    public static readonly int StringLiteralAliasIdent = ExtentMask | TSqlConstants.StringLiteralAliasIdent;

    // tags for TAssignmentOperator
    public static readonly int CompoundAssignmentOperator = ExtentMask | TSqlConstants.CompoundAssignmentOperator;
    /// <summary>
    /// Operator pairs with TSqlConstants.Operator only. CompoundAssignmentOperator beside it is a
    /// separate value.
    /// </summary>
    public static readonly int Operator = ExtentMask | TSqlConstants.Operator;

    // tags for TTimeOrDelay
    public static readonly int TimeOrDelay = ExtentMask | TSqlConstants.TimeOrDelay;

    /// <summary>
    /// DotDoubleDotPunctuator stands alone without a heading. It follows the same single-OR rule as
    /// the labelled groups.
    /// </summary>
    public static readonly int DotDoubleDotPunctuator = ExtentMask | TSqlConstants.DotDoubleDotPunctuator;

    // tags for TTypeAliasKeyword
    public static readonly int OutOrOutput = ExtentMask | TSqlConstants.OutOrOutput;
    /// <summary>
    /// OutOrOutput and TypeAliasKeyword are independent fields, each tagged from its own base.
    /// </summary>
    public static readonly int TypeAliasKeyword = ExtentMask | TSqlConstants.TypeAliasKeyword;

    // tags for set_password_option

    public static readonly int SetPasswordOption = ExtentMask | TSqlConstants.SetPasswordOption;

    /// <summary>
    /// The names from here to the end of the class belong to no labelled group. Their order carries
    /// no meaning for the values.
    /// </summary>
    public static readonly int AddIndexBody = ExtentMask | TSqlConstants.AddIndexBody;
    public static readonly int DataDeletionOption = ExtentMask | TSqlConstants.DataDeletionOption;
    public static readonly int HistoryTableOption = ExtentMask | TSqlConstants.HistoryTableOption;
    public static readonly int BulkOption = ExtentMask | TSqlConstants.BulkOption;
    public static readonly int IndexOption = ExtentMask | TSqlConstants.IndexOption;
    public static readonly int UniqueColumnConstraintWith = ExtentMask | TSqlConstants.UniqueColumnConstraintWith;
    public static readonly int OnPartitionOrExpr = ExtentMask | TSqlConstants.OnPartitionOrExpr;
    public static readonly int TableOption = ExtentMask | TSqlConstants.TableOption;
    public static readonly int LimitedOptionsList = ExtentMask | TSqlConstants.LimitedOptionsList;
    public static readonly int CursorLocalGlobal = ExtentMask | TSqlConstants.CursorLocalGlobal;
    public static readonly int CursorReadScroll = ExtentMask | TSqlConstants.CursorReadScroll;
    public static readonly int ContextSpecificationWithClause = ExtentMask | TSqlConstants.ContextSpecificationWithClause;
    public static readonly int ExecuteArg = ExtentMask | TSqlConstants.ExecuteArg;
    public static readonly int ExecuteWithOption = ExtentMask | TSqlConstants.ExecuteWithOption;
    public static readonly int ResulSetsItem = ExtentMask | TSqlConstants.ResulSetsItem;
    public static readonly int ResultSetsDefinitionItem = ExtentMask | TSqlConstants.ResultSetsDefinitionItem;
    public static readonly int PermissionKeywordValue = ExtentMask | TSqlConstants.PermissionKeywordValue;
    public static readonly int TableHint = ExtentMask | TSqlConstants.TableHint;
    public static readonly int OptimizeForValue = ExtentMask | TSqlConstants.OptimizeForValue;
    public static readonly int QueryHint = ExtentMask | TSqlConstants.QueryHint;
    /// <summary>
    /// BinaryOperation, CalculationOperation, EvaluationOperation and UnaryExpr are tagged
    /// separately. A check for one operation kind does not match another unless their bases
    /// coincide outside bit 16.
    /// </summary>
    public static readonly int BinaryOperation = ExtentMask | TSqlConstants.BinaryOperation;
    public static readonly int CalculationOperation = ExtentMask | TSqlConstants.CalculationOperation;
    public static readonly int EvaluationOperation = ExtentMask | TSqlConstants.EvaluationOperation;
    public static readonly int UnaryExpr = ExtentMask | TSqlConstants.UnaryExpr;
    public static readonly int RestoreRecoveryOption = ExtentMask | TSqlConstants.RestoreRecoveryOption;
    public static readonly int WaitForItem = ExtentMask | TSqlConstants.WaitForItem;
    public static readonly int WaitForStatement = ExtentMask | TSqlConstants.WaitForStatement;
    /// <summary>
    /// Compound is distinct from CompoundSetStatement and CompoundAssignmentOperator.
    /// </summary>
    public static readonly int Compound = ExtentMask | TSqlConstants.Compound;
    public static readonly int ForArgumentsMode = ExtentMask | TSqlConstants.ForArgumentsMode;
    public static readonly int RequiredAtomicBlockSetting = ExtentMask | TSqlConstants.RequiredAtomicBlockSetting;
    /// <summary>
    /// SetStatement is a field of its own, separate from SimpleSetStatement and
    /// CompoundSetStatement earlier in the class.
    /// </summary>
    public static readonly int SetStatement = ExtentMask | TSqlConstants.SetStatement;
    /// <summary>
    /// Transaction is separate from BeginTransaction, CommitTransaction and SaveTransaction and is
    /// tagged from TSqlConstants.Transaction alone.
    /// </summary>
    public static readonly int Transaction = ExtentMask | TSqlConstants.Transaction;
    public static readonly int UpdateStatisticsAfterName = ExtentMask | TSqlConstants.UpdateStatisticsAfterName;
    public static readonly int UpdateStatisticsWithOptions = ExtentMask | TSqlConstants.UpdateStatisticsWithOptions;
    /// <summary>
    /// UpdateStatisticsWithValue is the last field. Appending further lines after it changes no
    /// existing value, because no initializer depends on position.
    /// </summary>
    public static readonly int UpdateStatisticsWithValue = ExtentMask | TSqlConstants.UpdateStatisticsWithValue;
}
