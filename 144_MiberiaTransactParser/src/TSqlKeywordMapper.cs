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
    /// Looks up the pair (token kind, enumName), so one token can resolve differently per keyword
    /// group; a token absent from the requested group yields default(E) rather than an error, and
    /// callers cannot tell that apart from the enum's zero member.
    /// </summary>
    public override E GetKeyword<E>(Token token, string enumName)
        => TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword) ? (E)(object)keyword : default;

    /// <summary>
    /// Keys are (token kind, group name) pairs, so the same token may appear once per group: _OFF
    /// maps into four groups and _ON, _NONE, _FULL and _READ_ONLY into several. Adding the same
    /// pair twice makes the initializer throw when the mapper is first constructed, because
    /// collection initializers call Add.
    /// </summary>
    protected override Dictionary<(int Kind, string EnumName), Enum> TokenToKeyword { get; } = new()
    {
        // Named type aliases
        { (Tokens._MONEY, nameof(TSqlTypeAlias)), TSqlTypeAlias.MONEY },
        { (Tokens._SMALLMONEY, nameof(TSqlTypeAlias)), TSqlTypeAlias.SMALLMONEY },
        { (Tokens._SQL_VARIANT, nameof(TSqlTypeAlias)), TSqlTypeAlias.SQL_VARIANT },
        { (Tokens._HIERARCHYID, nameof(TSqlTypeAlias)), TSqlTypeAlias.HIERARCHYID },
        { (Tokens._ROWVERSION, nameof(TSqlTypeAlias)), TSqlTypeAlias.ROWVERSION },
        { (Miberia.AnsiSql.Parser.Tokens._XML, nameof(TSqlTypeAlias)), TSqlTypeAlias.XML },
        { (Tokens._NTEXT, nameof(TSqlTypeAlias)), TSqlTypeAlias.NTEXT },
        { (Miberia.AnsiSql.Parser.Tokens._TEXT, nameof(TSqlTypeAlias)), TSqlTypeAlias.TEXT },
        { (Tokens._IMAGE, nameof(TSqlTypeAlias)), TSqlTypeAlias.IMAGE },
        { (Miberia.AnsiSql.Parser.Tokens._CURSOR, nameof(TSqlTypeAlias)), TSqlTypeAlias.CURSOR },
        { (Miberia.AnsiSql.Parser.Tokens._BIT, nameof(TSqlTypeAlias)), TSqlTypeAlias.BIT },
        { (Miberia.AnsiSql.Parser.Tokens._DOT, nameof(DotDoubleDotOperator)), DotDoubleDotOperator.Dot },
        { (Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, nameof(DotDoubleDotOperator)), DotDoubleDotOperator.DoubleDot },
        { (Tokens._MUST_CHANGE, nameof(TSqlMustChangeUnlockEnum)), TSqlMustChangeUnlockEnum.MUST_CHANGE },
        { (Tokens._UNLOCK, nameof(TSqlMustChangeUnlockEnum)), TSqlMustChangeUnlockEnum.UNLOCK },
        { (Tokens._CHECK_POLICY, nameof(TSqlCheckPolicyExpirationEnum)), TSqlCheckPolicyExpirationEnum.CHECK_POLICY },
        { (Tokens._CHECK_EXPIRATION, nameof(TSqlCheckPolicyExpirationEnum)), TSqlCheckPolicyExpirationEnum.CHECK_EXPIRATION },
        { (Tokens._DEFAULT_DATABASE, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.DEFAULT_DATABASE },
        { (Tokens._DEFAULT_LANGUAGE, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.DEFAULT_LANGUAGE },
        { (Miberia.AnsiSql.Parser.Tokens._NAME, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.NAME },
        { (Tokens._CREDENTIAL, nameof(TSqlSetOptionAssignEnum)), TSqlSetOptionAssignEnum.CREDENTIAL },
        { (Miberia.AnsiSql.Parser.Tokens._DAYS, nameof(TSqlRetentionPeriodEnum)), TSqlRetentionPeriodEnum.DAYS },
        { (Miberia.AnsiSql.Parser.Tokens._MINUTES, nameof(TSqlRetentionPeriodEnum)), TSqlRetentionPeriodEnum.MINUTES },
        { (Miberia.AnsiSql.Parser.Tokens._HOURS, nameof(TSqlRetentionPeriodEnum)), TSqlRetentionPeriodEnum.HOURS },
        { (Miberia.AnsiSql.Parser.Tokens._NONE, nameof(TSqlNonePartial)), TSqlNonePartial.NONE },
        { (Miberia.AnsiSql.Parser.Tokens._PARTIAL, nameof(TSqlNonePartial)), TSqlNonePartial.PARTIAL },
        { (Miberia.AnsiSql.Parser.Tokens._ON, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.ON },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.OFF },
        { (Tokens._SUSPEND, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.SUSPEND },
        { (Tokens._RESUME, nameof(TSqlEncryptionOptionEnum)), TSqlEncryptionOptionEnum.RESUME },
        { (Tokens._ALLOWED, nameof(TSqlDelayedDurabilityEnum)), TSqlDelayedDurabilityEnum.ALLOWED },
        { (Miberia.AnsiSql.Parser.Tokens._DISABLED, nameof(TSqlDelayedDurabilityEnum)), TSqlDelayedDurabilityEnum.DISABLED },
        { (Tokens._FORCED, nameof(TSqlDelayedDurabilityEnum)), TSqlDelayedDurabilityEnum.FORCED },
        { (Tokens._DEFAULT_LANGUAGE, nameof(TSqlDefaultLanguageEnum)), TSqlDefaultLanguageEnum.DEFAULT_LANGUAGE },
        { (Tokens._DEFAULT_FULLTEXT_LANGUAGE, nameof(TSqlDefaultLanguageEnum)), TSqlDefaultLanguageEnum.DEFAULT_FULLTEXT_LANGUAGE },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlNonTransactedAccessEnum)), TSqlNonTransactedAccessEnum.OFF },
        { (Miberia.AnsiSql.Parser.Tokens._FULL, nameof(TSqlNonTransactedAccessEnum)), TSqlNonTransactedAccessEnum.FULL },
        { (Tokens._READ_ONLY, nameof(TSqlNonTransactedAccessEnum)), TSqlNonTransactedAccessEnum.READ_ONLY },
        { (Miberia.AnsiSql.Parser.Tokens._SIMPLE, nameof(TSqlSimpleForcedEnum)), TSqlSimpleForcedEnum.SIMPLE },
        { (Tokens._READ_WRITE, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.READ_WRITE },
        { (Tokens._READ_ONLY, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.READ_ONLY },
        { (Tokens._AUTO, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.AUTO },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.OFF },
        { (Miberia.AnsiSql.Parser.Tokens._ALL, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.ALL },
        { (Tokens._CUSTOM, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.CUSTOM },
        { (Miberia.AnsiSql.Parser.Tokens._NONE, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.NONE },
        { (Miberia.AnsiSql.Parser.Tokens._ON, nameof(TSqlQueryStoreEnum)), TSqlQueryStoreEnum.ON },
        { (Miberia.AnsiSql.Parser.Tokens._FULL, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.FULL },
        { (Miberia.AnsiSql.Parser.Tokens._NONE, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.NONE },
        { (Miberia.AnsiSql.Parser.Tokens._SIMPLE, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.SIMPLE },
        { (Tokens._CHECKSUM, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.CHECKSUM },
        { (Tokens._BULK_LOGGED, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.BULK_LOGGED },
        { (Tokens._TORN_PAGE_DETECTION, nameof(TSqlRecoveryOptionEnum)), TSqlRecoveryOptionEnum.TORN_PAGE_DETECTION },
        { (Miberia.AnsiSql.Parser.Tokens._SECONDS, nameof(TSqlSecondsMinutesEnum)), TSqlSecondsMinutesEnum.SECONDS },
        { (Miberia.AnsiSql.Parser.Tokens._MINUTES, nameof(TSqlSecondsMinutesEnum)), TSqlSecondsMinutesEnum.MINUTES },
        { (Miberia.AnsiSql.Parser.Tokens._ON, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.ON },
        { (Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.OFF },
        { (Miberia.AnsiSql.Parser.Tokens._PRIMARY, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.PRIMARY },
        { (Tokens._WHEN_SUPPORTED, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.WHEN_SUPPORTED },
        { (Tokens._FAIL_UNSUPPORTED, nameof(TSqlAlterDatabaseScopedEnum)), TSqlAlterDatabaseScopedEnum.FAIL_UNSUPPORTED },
        { (Miberia.AnsiSql.Parser.Tokens._CONNECT, nameof(TSqlPermissions)), TSqlPermissions.CONNECT },
        { (Tokens._CONTROL, nameof(TSqlPermissions)), TSqlPermissions.CONTROL },
        { (Tokens._RECEIVE, nameof(TSqlPermissions)), TSqlPermissions.RECEIVE },
    };
}
