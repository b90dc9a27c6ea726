/*
 * Builds syntax tree nodes for T-SQL ALTER DATABASE and ALTER DATABASE SCOPED CONFIGURATION
 * clauses, such as query store, recovery, encryption, remote archive and rollback settings. Each
 * public method creates the fixed tokens of its clause and passes them, with the caller's parts,
 * to an internal Create method that only calls the node constructor. T-SQL keywords come from
 * Instance, while shared keywords, operators and punctuators come from SqlEmit.Instance, and both
 * receive the caller's comments value. Null optional nodes are wrapped with Option.New, null
 * sequences become Sequence.Empty, and null bool? flags fall back to default-value fields of the
 * class.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using LiteralExpr = Miberia.AnsiSql.AST.SqlLiteralExpr;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
public partial class TSqlEmit : Emit
{

    /// <summary>
    /// Produces "( PERSISTENT_VERSION_STORE_FILEGROUP = name )". ExcludeFromCodeCoverage keeps this
    /// and every other factory here out of coverage measurement. The filegroup keyword comes from
    /// the T-SQL Keyword enum, while the parentheses and equals sign come from the ANSI emitter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlPersistentVersion PersistentVersion(
            SqlName fileGroupName,
        Comments comments = default)
        {
            // The same comments argument goes to all four emitted tokens. The arguments are
            // positional and follow the clause text, so lpar must come before rpar even though
            // both have the same type and the compiler would accept them swapped.
            return CreatePersistentVersion(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Persistent_Version_Store_Filegroup, comments), 
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
fileGroupName, 
Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
);
        }

/// <summary>
/// Takes tokens that already exist, so code holding them can build the node without emitting new
/// ones. The argument order matches both the constructor and the clause text.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlPersistentVersion CreatePersistentVersion(
    SqlPunctuator lpar, TSqlKeyword persistent_Version_Store_Filegroup, SqlOperator equal, 
SqlName fileGroupName, SqlPunctuator rpar)
{
    return new TSqlPersistentVersion(
            lpar, persistent_Version_Store_Filegroup, equal, 
fileGroupName, rpar
    );
}

/// <summary>
/// Builds "QUERY_CAPTURE_POLICY = ( options )". If no list is passed, the parentheses enclose
/// Sequence.Empty rather than a null reference, so the node always has a list to walk.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryCapturePolicy QueryCapturePolicy(Sequence<TSqlQueryCapturePolicyOptionList, SqlComma> list = null,
        Comments comments = default)
        {
            // The tokens are created in the order keyword, '=', '(', list, ')', which is also the
            // order CreateQueryCapturePolicy expects.
            return CreateQueryCapturePolicy(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Query_Capture_Policy, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
list == null? Sequence<TSqlQueryCapturePolicyOptionList, SqlComma>.Empty : list, 
Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
);
        }

/// <summary>
/// Unlike the public method, this passes the list through as given and does not replace a null list
/// with an empty one.
/// </summary>
[ExcludeFromCodeCoverage]
internal TSqlQueryCapturePolicy CreateQueryCapturePolicy(
    TSqlKeyword query_Capture_Policy, SqlOperator equal, SqlPunctuator lpar, 
Sequence<TSqlQueryCapturePolicyOptionList, SqlComma> list, SqlPunctuator rpar)
{
    return new TSqlQueryCapturePolicy(
            query_Capture_Policy, equal, lpar, 
list, rpar
    );
}

/// <summary>
/// Pairs one keyword = number setting with an optional daysHours keyword. There is no comments
/// parameter because this method emits no tokens of its own; it only combines nodes the caller
/// built.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryCapturePolicyOptionList QueryCapturePolicyOptionList(
            TSqlKeywordEqualNumber keywordEqualNumber, TSqlRetentionPeriodKeyword daysHours = null)
        {
            // daysHours is wrapped with Option.New, so the default null reaches the node inside an
            // Option rather than as a bare null reference.
            return CreateQueryCapturePolicyOptionList(
                keywordEqualNumber,
Option.New(daysHours));
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryCapturePolicyOptionList CreateQueryCapturePolicyOptionList(
    TSqlKeywordEqualNumber keywordEqualNumber, Option<TSqlRetentionPeriodKeyword> daysHours)
{
    return new TSqlQueryCapturePolicyOptionList(
            keywordEqualNumber, 
daysHours
    );
}

/// <summary>
/// Builds CLEAR, optionally followed by ALL. An explicit true or false decides the outcome; null
/// defers to a field.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryStoreClear QueryStoreClear(
            bool? all = default,
        Comments comments = default)
        {
            // Traced: all = true gives CLEAR ALL, all = false gives CLEAR, and all = null uses
            // queryStoreClearAllDefaultValue. ALL comes from the ANSI keyword set, so the optional
            // part is Option<SqlKeyword>, not Option<TSqlKeyword>. When ALL is omitted, the
            // comments value reaches only the CLEAR keyword.
            return CreateQueryStoreClear(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Clear, comments),
(all ?? queryStoreClearAllDefaultValue)  ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty);
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryStoreClear CreateQueryStoreClear(
    TSqlKeyword clear, Option<SqlKeyword> all)
{
    return new TSqlQueryStoreClear(
            clear, 
all
    );
}

/// <summary>
/// Builds a name = keyword pair for query store settings. The left side is a SqlName rather than a
/// keyword token, so any name the caller supplies is placed before the '='.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryStoreKeywordEqual QueryStoreKeywordEqual(
            SqlName firstKeyword, TSqlQueryStoreKeyword secondKeyword,
        Comments comments = default)
        {
            // Only the '=' is emitted here. Both sides come from the caller, so the comments value
            // is attached to the operator alone.
            return CreateQueryStoreKeywordEqual(
                firstKeyword,
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
secondKeyword
);
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryStoreKeywordEqual CreateQueryStoreKeywordEqual(
    SqlName firstKeyword, SqlOperator equal, TSqlQueryStoreKeyword secondKeyword)
{
    return new TSqlQueryStoreKeywordEqual(
            firstKeyword, equal, 
secondKeyword
    );
}

/// <summary>
/// Builds a parenthesized list in which the Sequence holds both the options and the SqlComma
/// separators between them. A null optionList yields "()" around Sequence.Empty.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryStoreList QueryStoreList(Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList = null,
        Comments comments = default)
        {
            return CreateQueryStoreList(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
optionList == null? Sequence<ITSqlQueryStoreOptionList, SqlComma>.Empty : optionList, 
Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
);
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryStoreList CreateQueryStoreList(
    SqlPunctuator lpar, Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList, SqlPunctuator rpar)
{
    return new TSqlQueryStoreList(
            lpar, optionList, 
rpar
    );
}

/// <summary>
/// Wraps a single name and emits no tokens, which is why it has no comments parameter.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryStoreNumber QueryStoreNumber(
            SqlName keyword)
        {
            return CreateQueryStoreNumber(
keyword);
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryStoreNumber CreateQueryStoreNumber(
    SqlName keyword)
{
    return new TSqlQueryStoreNumber(
keyword
    );
}

/// <summary>
/// Builds "= OFF", optionally followed by FORCED. QueryStoreOption emits only the QUERY_STORE
/// keyword before its value, so the '=' must be created here.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryStoreOff QueryStoreOff(
            bool? forced = default,
        Comments comments = default)
        {
            // Traced: forced = true gives "= OFF FORCED", false gives "= OFF", and null uses
            // queryStoreOffForcedDefaultValue. OFF is an ANSI keyword, while FORCED comes from the
            // T-SQL enum, so the optional part is Option<TSqlKeyword>.
            return CreateQueryStoreOff(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Off, comments), 
(forced ?? queryStoreOffForcedDefaultValue)  ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Forced, comments) : Option<TSqlKeyword>.Empty);
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryStoreOff CreateQueryStoreOff(
    SqlOperator equal, SqlKeyword off, Option<TSqlKeyword> forced)
{
    return new TSqlQueryStoreOff(
            equal, off, 
forced
    );
}

/// <summary>
/// Builds "= ON", optionally followed by the parenthesized option list that QueryStoreList
/// produces. The list is wrapped with Option.New.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryStoreOn QueryStoreOn(
            TSqlQueryStoreList list = null,
        Comments comments = default)
        {
            return CreateQueryStoreOn(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), 
Option.New(list)
);
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryStoreOn CreateQueryStoreOn(
    SqlOperator equal, SqlKeyword on, Option<TSqlQueryStoreList> list)
{
    return new TSqlQueryStoreOn(
            equal, on, 
list
    );
}

/// <summary>
/// Puts the QUERY_STORE keyword in front of value. No '=' is emitted here, so any equals sign must
/// come from value itself, as it does in the nodes built by QueryStoreOn and QueryStoreOff.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlQueryStoreOption QueryStoreOption(
            ITSqlQueryStoreOption value,
        Comments comments = default)
        {
            return CreateQueryStoreOption(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Query_Store, comments),
value);
        }

[ExcludeFromCodeCoverage]
internal TSqlQueryStoreOption CreateQueryStoreOption(
    TSqlKeyword query_Store, ITSqlQueryStoreOption value)
{
    return new TSqlQueryStoreOption(
            query_Store, 
value
    );
}

/// <summary>
/// Builds a recovery setting from a name followed directly by a recovery keyword, with no '=' token
/// between the two parts.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlRecoveryOption RecoveryOption(
            SqlName firstKeyword, TSqlSetRecoveryOptionKeyword secondKeyword)
        {
            return CreateRecoveryOption(
firstKeyword, 
secondKeyword);
        }

[ExcludeFromCodeCoverage]
internal TSqlRecoveryOption CreateRecoveryOption(
    SqlName firstKeyword, TSqlSetRecoveryOptionKeyword secondKeyword)
{
    return new TSqlRecoveryOption(
            firstKeyword, 
secondKeyword
    );
}

/// <summary>
/// Builds "REMOTE_DATA_ARCHIVE = ON|OFF", optionally followed by a server part built by
/// RemoteDataArchiveServer.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlRemoteDataArchiveOption RemoteDataArchiveOption(
            OnOffKeyword onOff, TSqlRemoteDataArchiveServer serverValue = null,
        Comments comments = default)
        {
            // The OnOffKeyword enum value is turned into a token by SqlEmit.Instance.OnOffKeyword,
            // and the comments value is passed with it.
            return CreateRemoteDataArchiveOption(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Remote_Data_Archive, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(onOff, comments), 
Option.New(serverValue)
);
        }

[ExcludeFromCodeCoverage]
internal TSqlRemoteDataArchiveOption CreateRemoteDataArchiveOption(
    TSqlKeyword remote_Data_Archive, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlRemoteDataArchiveServer> serverValue)
{
    return new TSqlRemoteDataArchiveOption(
            remote_Data_Archive, equal, onOff, 
serverValue
    );
}

/// <summary>
/// Builds "( SERVER = name , value )" from seven parts, five of which are emitted here.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlRemoteDataArchiveServer RemoteDataArchiveServer(SqlName serverName, ITSqlRemoveDataArchiveServerValue value,
        Comments comments = default)
        {
            // The comma is a single punctuator rather than a Sequence separator, so exactly one
            // value follows the server name.
            return CreateRemoteDataArchiveServer(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Server, comments), 
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
serverName, 
Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), 
value, 
Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
);
        }

[ExcludeFromCodeCoverage]
internal TSqlRemoteDataArchiveServer CreateRemoteDataArchiveServer(
    SqlPunctuator lpar, SqlKeyword server, SqlOperator equal, 
SqlName serverName, SqlPunctuator comma, ITSqlRemoveDataArchiveServerValue value, SqlPunctuator rpar)
{
    return new TSqlRemoteDataArchiveServer(
            lpar, server, equal, 
serverName, comma, value, rpar
    );
}

/// <summary>
/// Builds "CREDENTIAL = name". The caller supplies only the credential name.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlServerCredential ServerCredential(
            SqlName credentialName,
        Comments comments = default)
        {
            return CreateServerCredential(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Credential, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
credentialName);
        }

[ExcludeFromCodeCoverage]
internal TSqlServerCredential CreateServerCredential(
    TSqlKeyword credential, SqlOperator equal, SqlName credentialName)
{
    return new TSqlServerCredential(
            credential, equal, 
credentialName
    );
}

/// <summary>
/// Builds ENCRYPTION followed directly by the caller's encryption keyword, with no '=' between
/// them.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlSetEncryptionOption SetEncryptionOption(
            TSqlEncryptionOptionKeyword keyword,
        Comments comments = default)
        {
            return CreateSetEncryptionOption(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Encryption, comments),
keyword);
        }

[ExcludeFromCodeCoverage]
internal TSqlSetEncryptionOption CreateSetEncryptionOption(
    TSqlKeyword encryption, TSqlEncryptionOptionKeyword keyword)
{
    return new TSqlSetEncryptionOption(
            encryption, 
keyword
    );
}

/// <summary>
/// Builds a name followed by an ON or OFF token, again with no '=' between the two.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlSetKeywordOnOff SetKeywordOnOff(
            SqlName keywordValue, OnOffKeyword onOff,
        Comments comments = default)
        {
            // Only the ON/OFF token receives the comments value, because keywordValue arrives
            // already built.
            return CreateSetKeywordOnOff(
keywordValue,
Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(onOff, comments)
);
        }

[ExcludeFromCodeCoverage]
internal TSqlSetKeywordOnOff CreateSetKeywordOnOff(
    SqlName keywordValue, SqlOnOffKeyword onOff)
{
    return new TSqlSetKeywordOnOff(
            keywordValue, 
onOff
    );
}

/// <summary>
/// Wraps a single name and emits no tokens.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlSetKeywordOption SetKeywordOption(
            SqlName keywordValue)
        {
            return CreateSetKeywordOption(
keywordValue);
        }

[ExcludeFromCodeCoverage]
internal TSqlSetKeywordOption CreateSetKeywordOption(
    SqlName keywordValue)
{
    return new TSqlSetKeywordOption(
keywordValue
    );
}

/// <summary>
/// Builds "SUSPEND_FOR_SNAPSHOT_BACKUP = ON|OFF", optionally followed by a copy-only mode node
/// wrapped with Option.New.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlSuspendForSnapshot SuspendForSnapshot(
            OnOffKeyword keyword, TSqlModeCopyOnly mode = null,
        Comments comments = default)
        {
            return CreateSuspendForSnapshot(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Suspend_For_Snapshot_Backup, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(keyword, comments), 
Option.New(mode));
        }

[ExcludeFromCodeCoverage]
internal TSqlSuspendForSnapshot CreateSuspendForSnapshot(
    TSqlKeyword suspend_For_Snapshot_Backup, SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlModeCopyOnly> mode)
{
    return new TSqlSuspendForSnapshot(
            suspend_For_Snapshot_Backup, equal, keyword, 
mode
    );
}

/// <summary>
/// Builds "TARGET_RECOVERY_TIME = literal" with an optional unit keyword. recoveryTime is a
/// SqlLiteralExpr, through the LiteralExpr alias, whereas RollbackAfterValue takes a SqlLiteral.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlTargetRecoveryTime TargetRecoveryTime(
            LiteralExpr recoveryTime, TSqlSecondsMinutesKeyword keyword = null,
        Comments comments = default)
        {
            return CreateTargetRecoveryTime(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Target_Recovery_Time, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
recoveryTime, 
Option.New(keyword));
        }

[ExcludeFromCodeCoverage]
internal TSqlTargetRecoveryTime CreateTargetRecoveryTime(
    TSqlKeyword target_Recovery_Time, SqlOperator equal, LiteralExpr recoveryTime, Option<TSqlSecondsMinutesKeyword> keyword)
{
    return new TSqlTargetRecoveryTime(
            target_Recovery_Time, equal, recoveryTime, 
keyword
    );
}

/// <summary>
/// Builds "TWO_DIGIT_YEAR_CUTOFF = values", where the values are expressions separated by SqlComma
/// tokens. A null valueSeq gives the keyword and '=' followed by Sequence.Empty.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlTwoDigitYear TwoDigitYear(Sequence<SqlExpr, SqlComma> valueSeq = null,
        Comments comments = default)
        {
            return CreateTwoDigitYear(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Two_Digit_Year_Cutoff, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
valueSeq == null? Sequence<SqlExpr, SqlComma>.Empty : valueSeq);
        }

[ExcludeFromCodeCoverage]
internal TSqlTwoDigitYear CreateTwoDigitYear(
    TSqlKeyword two_Digit_Year_Cutoff, SqlOperator equal, Sequence<SqlExpr, SqlComma> valueSeq)
{
    return new TSqlTwoDigitYear(
            two_Digit_Year_Cutoff, equal, 
valueSeq
    );
}

/// <summary>
/// Builds "ALTER DATABASE target options". The Choice lets the target be either a database name or
/// a keyword used in place of a name.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlAlterDatabase AlterDatabase(
            Choice<SqlName, SqlKeyword> databaseNameOrCurrent, ITSqlAlterDatabaseOptions databaseOptions,
        Comments comments = default)
        {
            // ALTER and DATABASE come from the ANSI emitter. The target and the options node are
            // passed through unchanged.
            return CreateAlterDatabase(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), 
databaseNameOrCurrent, 
databaseOptions
);
        }

[ExcludeFromCodeCoverage]
internal TSqlAlterDatabase CreateAlterDatabase(
    SqlKeyword alter, SqlKeyword database, Choice<SqlName, SqlKeyword> databaseNameOrCurrent, ITSqlAlterDatabaseOptions databaseOptions)
{
    return new TSqlAlterDatabase(
            alter, database, databaseNameOrCurrent, 
databaseOptions
    );
}

/// <summary>
/// Wraps a COLLATE node the caller has already built, adding no tokens of its own.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlAlterDatabaseCollateName AlterDatabaseCollateName(
            SqlCollate collateDatabaseName)
        {
            return CreateAlterDatabaseCollateName(
collateDatabaseName);
        }

[ExcludeFromCodeCoverage]
internal TSqlAlterDatabaseCollateName CreateAlterDatabaseCollateName(
    SqlCollate collateDatabaseName)
{
    return new TSqlAlterDatabaseCollateName(
collateDatabaseName
    );
}

/// <summary>
/// Builds "ALTER DATABASE SCOPED CONFIGURATION body". The first two keywords come from the ANSI
/// emitter and the last two from the T-SQL enum.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlAlterDatabaseScoped AlterDatabaseScoped(
            ITSqlAlterDatabaseScopedBody body,
        Comments comments = default)
        {
            // The four keywords are emitted in clause order. @scoped is escaped only because
            // scoped is a contextual keyword in C#.
            return CreateAlterDatabaseScoped(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), 
Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Scoped, comments), 
Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Configuration, comments), 
body);
        }

[ExcludeFromCodeCoverage]
internal TSqlAlterDatabaseScoped CreateAlterDatabaseScoped(
    SqlKeyword alter, SqlKeyword database, TSqlKeyword @scoped, TSqlKeyword configuration, ITSqlAlterDatabaseScopedBody body)
{
    return new TSqlAlterDatabaseScoped(
            alter, database, @scoped, configuration, 
body
    );
}

/// <summary>
/// Builds a name = keyword pair for scoped configuration. It has the same shape as
/// QueryStoreKeywordEqual, but its right side has a different keyword type.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlAlterScopedSetValue AlterScopedSetValue(
            SqlName firstKeyword, TSqlAlterDatabaseScopedKeyword secondKeyword,
        Comments comments = default)
        {
            return CreateAlterScopedSetValue(
                firstKeyword,
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
secondKeyword
);
        }

[ExcludeFromCodeCoverage]
internal TSqlAlterScopedSetValue CreateAlterScopedSetValue(
    SqlName firstKeyword, SqlOperator equal, TSqlAlterDatabaseScopedKeyword secondKeyword)
{
    return new TSqlAlterScopedSetValue(
            firstKeyword, equal, 
secondKeyword
    );
}

/// <summary>
/// Builds "CLEAR PROCEDURE_CACHE", optionally followed by a plan handle expression. CLEAR is the
/// same T-SQL enum member that QueryStoreClear uses.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlClearProcedureCache ClearProcedureCache(SqlExpr planHandle = null,
        Comments comments = default)
        {
            return CreateClearProcedureCache(
                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Clear, comments),
Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Procedure_Cache, comments), 
Option.New(planHandle));
        }

[ExcludeFromCodeCoverage]
internal TSqlClearProcedureCache CreateClearProcedureCache(
    TSqlKeyword clear, TSqlKeyword procedure_Cache, Option<SqlExpr> planHandle)
{
    return new TSqlClearProcedureCache(
            clear, procedure_Cache, 
planHandle
    );
}

/// <summary>
/// Wraps one user-access keyword node and emits nothing itself.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlDbUserAccessOption DbUserAccessOption(
            TSqlDbUserAccessKeyword dbUserAccessKeyword)
        {
            return CreateDbUserAccessOption(
dbUserAccessKeyword);
        }

[ExcludeFromCodeCoverage]
internal TSqlDbUserAccessOption CreateDbUserAccessOption(
    TSqlDbUserAccessKeyword dbUserAccessKeyword)
{
    return new TSqlDbUserAccessOption(
dbUserAccessKeyword
    );
}

/// <summary>
/// Builds "FOR SECONDARY" purely from emitted tokens and takes no caller input apart from comments.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlForSecondary ForSecondary(
        Comments comments = default)
        {
            return CreateForSecondary(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Secondary, comments)
);
        }

[ExcludeFromCodeCoverage]
internal TSqlForSecondary CreateForSecondary(
    SqlKeyword @for, TSqlKeyword secondary)
{
    return new TSqlForSecondary(
            @for, 
secondary
    );
}

/// <summary>
/// Builds "MODIFY NAME = newName". All three fixed tokens come from the ANSI emitter.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlModifyDatabaseName ModifyDatabaseName(
            SqlName newDatabaseName,
        Comments comments = default)
        {
            return CreateModifyDatabaseName(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Modify, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments), 
Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), 
newDatabaseName
);
        }

[ExcludeFromCodeCoverage]
internal TSqlModifyDatabaseName CreateModifyDatabaseName(
    SqlKeyword modify, SqlKeyword name, SqlOperator equal, SqlName newDatabaseName)
{
    return new TSqlModifyDatabaseName(
            modify, name, equal, 
newDatabaseName
    );
}

/// <summary>
/// Builds the NO_WAIT keyword node from a single T-SQL keyword.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlNoWait NoWait(
        Comments comments = default)
        {
            return CreateNoWait(
Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.No_Wait, comments));
        }

[ExcludeFromCodeCoverage]
internal TSqlNoWait CreateNoWait(
    TSqlKeyword no_Wait)
{
    return new TSqlNoWait(
no_Wait
    );
}

/// <summary>
/// Builds "ROLLBACK AFTER number", optionally followed by SECONDS.
/// </summary>
[ExcludeFromCodeCoverage]
public TSqlRollbackAfterValue RollbackAfterValue(
            SqlLiteral number, bool? seconds = default,
        Comments comments = default)
        {
            // Traced: seconds = true gives "ROLLBACK AFTER n SECONDS", seconds = false omits
            // SECONDS, and null uses rollbackAfterValueSecondsDefaultValue.
            return CreateRollbackAfterValue(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rollback, comments),
Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.After, comments), 
number, 
(seconds ?? rollbackAfterValueSecondsDefaultValue)  ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Seconds, comments) : Option<TSqlKeyword>.Empty);
        }
}
}
