/*
 * Turns scanner tokens into T-SQL AST enum values, one lookup per call. It specializes
 * SqlKeywordMapperBase by overriding both the lookup table and the lookup method. The table pairs
 * each token kind and the name of a target enum type with the member to return. GetKeyword reads
 * the table using the token's kind and the enum name the caller passes. Because the enum name is
 * part of the key, one token such as OFF or AUTO resolves to different members depending on which
 * enum the parser asks for. Token kinds come from two Tokens classes, the unqualified one and the
 * AnsiSql parser's, and both are reduced to their int kind in the key.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser;

/// <summary>
/// TSQL-specific keyword mapper that extends the base SQL mapper with T-SQL extensions.
/// </summary>
public class TSqlKeywordMapper : SqlKeywordMapperBase<TSqlKeywordMapper>
{
    /// <summary>
    /// Builds the (kind, enumName) key from the token and the caller's enum name, so enumName has
    /// to match the nameof text used in the table exactly. On a hit, the stored Enum is boxed and
    /// then unboxed to E, so E must be exactly that enum type or the cast throws
    /// InvalidCastException. On a miss it returns default(E), the zero value of E, which looks the
    /// same as a member whose value is 0. For example, a token of kind Tokens._AUTO with
    /// "TSqlQueryStoreEnum" yields TSqlQueryStoreEnum.Auto, and with
    /// "TSqlLockEscalationMethodKeywordEnum" it yields that enum's Auto. With
    /// "TSqlBackupDeviceOption" it falls through to default.
    /// </summary>
    public override E GetKeyword<E>(Token token, string enumName)
        => TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword) ? (E)(object)keyword : default;

    /// <summary>
    /// Filled by a collection initializer that calls Add for each entry when the mapper is
    /// constructed, so every (kind, enumName) pair must be unique or construction throws
    /// ArgumentException. A token kind may repeat under different enum names: _OFF appears for five
    /// enums, _NONE for three and _READ_ONLY for two. The key holds only the int kind, so a
    /// constant from the unqualified Tokens class and one from Miberia.AnsiSql.Parser.Tokens count
    /// as the same key when their values are equal. Each stored member should belong to the enum
    /// named in its key, because GetKeyword casts the value to whatever type the caller requests.
    /// </summary>
    protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new()
    {
        // Named type aliases
        { (Tokens._MONEY, nameof(TSqlTypeAlias)), TSqlTypeAlias.Money },
        { (Tokens._SMALLMONEY, nameof(TSqlTypeAlias)), TSqlTypeAlias.Smallmoney },
        { (Tokens._SQL_VARIANT, nameof(TSqlTypeAlias)), TSqlTypeAlias.Sql_variant },
        { (Tokens._HIERARCHYID, nameof(TSqlTypeAlias)), TSqlTypeAlias.Hierarchyid },
        { (Tokens._ROWVERSION, nameof(TSqlTypeAlias)), TSqlTypeAlias.Rowversion },
        { (Miberia.AnsiSql.Parser.Tokens._XML, nameof(TSqlTypeAlias)), TSqlTypeAlias.Xml },
        { (Tokens._NTEXT, nameof(TSqlTypeAlias)), TSqlTypeAlias.Ntext },
        { (Miberia.AnsiSql.Parser.Tokens._TEXT, nameof(TSqlTypeAlias)), TSqlTypeAlias.Text },
        { (Tokens._IMAGE, nameof(TSqlTypeAlias)), TSqlTypeAlias.Image },
        { (Miberia.AnsiSql.Parser.Tokens._CURSOR, nameof(TSqlTypeAlias)), TSqlTypeAlias.Cursor },
        { (Miberia.AnsiSql.Parser.Tokens._BIT, nameof(TSqlTypeAlias)), TSqlTypeAlias.Bit },
        { (Miberia.AnsiSql.Parser.Tokens._DOT, nameof(DotDoubleDotOperator)), DotDoubleDotOperator.Dot },
        { (Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, nameof(DotDoubleDotOperator)), DotDoubleDotOperator.DoubleDot },
        { (Tokens._MUST_CHANGE, nameof(TSqlMustChangeUnlockEnum)), TSqlMustChangeUnlockEnum.Must_change },
        { (Tokens._UNLOCK, nameof(TSqlMustChangeUnlockEnum)), TSqlMustChangeUnlockEnum.Unlock },
        { (Tokens._CHECK_POLICY, nameof(TSqlCheckPolicyExpirationEnum)), TSqlCheckPolicyExpirationEnum.Check_policy },
        { (Tokens._CHECK_EXPIRATION, nameof(TSqlCheckPolicyExpirationEnum)), TSqlCheckPolicyExpirationEnum.Check_expiration },
        { (Tokens._DEFAULT_DATABASE, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.Default_database },
        { (Tokens._DEFAULT_LANGUAGE, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.Default_language },
        { (Miberia.AnsiSql.Parser.Tokens._NAME, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.Name },
        { (Tokens._CREDENTIAL, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.Credential },
        { (Miberia.AnsiSql.Parser.Tokens._DAYS, nameof(TSqlRetentionPeriodEnum)), TSqlRetentionPeriodEnum.Days },
        { (Miberia.AnsiSql.Parser.Tokens._MINUTES, nameof(TSqlRetentionPeriodEnum)), TSqlRetentionPeriodEnum.Minutes },
        { (Miberia.AnsiSql.Parser.Tokens._HOURS, nameof(TSqlRetentionPeriodEnum)), TSqlRetentionPeriodEnum.Hours },
        { (Miberia.AnsiSql.Parser.Tokens._NONE, nameof(TSqlNonePartial)), TSqlNonePartial.None },
        { (Miberia.AnsiSql.Parser.Tokens._PARTIAL, nameof(TSqlNonePartial)), TSqlNonePartial.Partial },
        { (Miberia.AnsiSql.Parser.Tokens._ON, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.On },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.Off },
        { (Tokens._SUSPEND, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.Suspend },
        { (Tokens._RESUME, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.Resume },
        { (Tokens._ALLOWED, nameof(TSqlDelayedDurabilityEnum)), TSqlDelayedDurabilityEnum.Allowed },
        { (Miberia.AnsiSql.Parser.Tokens._DISABLED, nameof(TSqlDelayedDurabilityEnum)), TSqlDelayedDurabilityEnum.Disabled },
        { (Tokens._FORCED, nameof(TSqlDelayedDurabilityEnum)), TSqlDelayedDurabilityEnum.Forced },
        { (Tokens._DEFAULT_LANGUAGE, nameof(TSqlDefaultLanguageEnum)), TSqlDefaultLanguageEnum.Default_Language },
        { (Tokens._DEFAULT_FULLTEXT_LANGUAGE, nameof(TSqlDefaultLanguageEnum)), TSqlDefaultLanguageEnum.Default_FullText_Language },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlNonTransactedAccessEnum)), TSqlNonTransactedAccessEnum.Off },
        { (Miberia.AnsiSql.Parser.Tokens._FULL, nameof(TSqlNonTransactedAccessEnum)), TSqlNonTransactedAccessEnum.Full },
        { (Tokens._READ_ONLY, nameof(TSqlNonTransactedAccessEnum)), TSqlNonTransactedAccessEnum.Read_Only },
        { (Miberia.AnsiSql.Parser.Tokens._SIMPLE, nameof(TSqlSimpleForcedEnum)), TSqlSimpleForcedEnum.Simple },
        { (Tokens._READ_WRITE, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.Read_Write },
        { (Tokens._READ_ONLY, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.Read_Only },
        { (Tokens._AUTO, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.Auto },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.Off },
        { (Miberia.AnsiSql.Parser.Tokens._ALL, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.All },
        { (Tokens._CUSTOM, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.Custom },
        { (Miberia.AnsiSql.Parser.Tokens._NONE, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.None },
        { (Miberia.AnsiSql.Parser.Tokens._ON, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.On },
        { (Miberia.AnsiSql.Parser.Tokens._FULL, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.Full },
        { (Miberia.AnsiSql.Parser.Tokens._NONE, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.None },
        { (Miberia.AnsiSql.Parser.Tokens._SIMPLE, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.Simple },
        { (Tokens._CHECKSUM, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.Checksum },
        { (Tokens._BULK_LOGGED, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.Bulk_Logged },
        { (Tokens._TORN_PAGE_DETECTION, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.Torn_Page_Detection },
        { (Miberia.AnsiSql.Parser.Tokens._SECONDS, nameof(TSqlSecondsMinutesEnum)), TSqlSecondsMinutesEnum.Seconds },
        { (Miberia.AnsiSql.Parser.Tokens._MINUTES, nameof(TSqlSecondsMinutesEnum)), TSqlSecondsMinutesEnum.Minutes },
        { (Miberia.AnsiSql.Parser.Tokens._ON, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.On },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.Off },
        { (Miberia.AnsiSql.Parser.Tokens._PRIMARY, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.Primary },
        { (Tokens._WHEN_SUPPORTED, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.When_Supported },
        { (Tokens._FAIL_UNSUPPORTED, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.Fail_Unsupported },
        { (Miberia.AnsiSql.Parser.Tokens._CONNECT, nameof(TSqlPermissions)), TSqlPermissions.Connect },
        { (Tokens._CONTROL, nameof(TSqlPermissions)), TSqlPermissions.Control },
        { (Tokens._RECEIVE, nameof(TSqlPermissions)), TSqlPermissions.Receive },
        { (Miberia.AnsiSql.Parser.Tokens._ADD, nameof(TSqlAddDropKeywordEnum)), TSqlAddDropKeywordEnum.Add },
        { (Tokens._AUTO, nameof(TSqlLockEscalationMethodKeywordEnum)), TSqlLockEscalationMethodKeywordEnum.Auto },
        { (Miberia.AnsiSql.Parser.Tokens._DISABLE, nameof(TSqlLockEscalationMethodKeywordEnum)), TSqlLockEscalationMethodKeywordEnum.Disable },
        { (Tokens._DISK, nameof(TSqlBackupDeviceOption)), TSqlBackupDeviceOption.Disk },
        { (Miberia.AnsiSql.Parser.Tokens._DROP, nameof(TSqlAddDropKeywordEnum)), TSqlAddDropKeywordEnum.Drop },
        { (Tokens._HIDDEN, nameof(TSqlPropertyKeywordEnum)), TSqlPropertyKeywordEnum.Hidden },
        { (Miberia.AnsiSql.Parser.Tokens._MERGE, nameof(TSqlSplitOrMerge)), TSqlSplitOrMerge.Merge },
        { (Tokens._PERSISTED, nameof(TSqlPropertyKeywordEnum)), TSqlPropertyKeywordEnum.Persisted },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlOffWithoutDataRecovery)), TSqlOffWithoutDataRecovery.Off },
        { (Tokens._OFF_WITHOUT_DATA_RECOVERY, nameof(TSqlOffWithoutDataRecovery)), TSqlOffWithoutDataRecovery.Off_Without_Data_Recovery },
        { (Tokens._ROWGUIDCOL, nameof(TSqlPropertyKeywordEnum)), TSqlPropertyKeywordEnum.Rowguidcol },
        { (Tokens._SPARSE, nameof(TSqlPropertyKeywordEnum)), TSqlPropertyKeywordEnum.Sparse },
        { (Tokens._SPLIT, nameof(TSqlSplitOrMerge)), TSqlSplitOrMerge.Split },
        { (Miberia.AnsiSql.Parser.Tokens._TABLE, nameof(TSqlLockEscalationMethodKeywordEnum)), TSqlLockEscalationMethodKeywordEnum.Table },
        { (Tokens._TAPE, nameof(TSqlBackupDeviceOption)), TSqlBackupDeviceOption.Tape },
        { (Tokens._URL, nameof(TSqlBackupDeviceOption)), TSqlBackupDeviceOption.Url },
    };
}
