/*
 * Collects upper-case Oracle built-in names as const fields, loosely grouped by package. Most are
 * qualified PACKAGE.ROUTINE strings, a few are bare package names, and one is an integer code.
 * Because they are const, each value is copied into calling assemblies when those compile, so
 * changing one means rebuilding those callers as well. Every string is upper case, so source text
 * that keeps its original case must be upper-cased first, or compared with a case-insensitive
 * comparer.
 */
namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Canonical names for Oracle built-in packages and routines that are rewritten
/// by Ora-to-Snow.
/// </summary>
public static class OraBuiltInPackageConstants
{
    public const string UtlFilePut = "UTL_FILE.PUT";
    public const string UtlFileNewLine = "UTL_FILE.NEW_LINE";
    public const string UtlFilePutLine = "UTL_FILE.PUT_LINE";
    public const string UtlFileGetLine = "UTL_FILE.GET_LINE";
    /// <summary>
    /// The only integer here is a code rather than a routine name; by its name it is paired with
    /// GET_LINE above.
    /// </summary>
    public const int UtlFileGetLineNoDataFoundSnowflakeCode = -20013;
    public const string UtlFileFOpen = "UTL_FILE.FOPEN";
    public const string UtlFileFClose = "UTL_FILE.FCLOSE";
    public const string UtlFileFCloseAll = "UTL_FILE.FCLOSE_ALL";
    public const string UtlFileFFlush = "UTL_FILE.FFLUSH";
    public const string UtlFileFRemove = "UTL_FILE.FREMOVE";
    public const string UtlFileFRename = "UTL_FILE.FRENAME";
    public const string UtlFileIsOpen = "UTL_FILE.IS_OPEN";
    public const string UtlFileFGetAttr = "UTL_FILE.FGETATTR";

    public const string DbmsRandomValue = "DBMS_RANDOM.VALUE";
    public const string DbmsOutputPutLine = "DBMS_OUTPUT.PUT_LINE";
    public const string DbmsOutputPut = "DBMS_OUTPUT.PUT";
    public const string DbmsOutputNewLine = "DBMS_OUTPUT.NEW_LINE";
    /// <summary>
    /// DBMS_LOB routines are split across this line, the group after the bare DBMS_LOB name, and
    /// the temporary-LOB group further down, so check all three places when adding one.
    /// </summary>
    public const string DbmsLobSubstr = "DBMS_LOB.SUBSTR";
    public const string DbmsSqlParse = "DBMS_SQL.PARSE";
    public const string DbmsErrlogCreateErrorLog = "DBMS_ERRLOG.CREATE_ERROR_LOG";
    public const string DbmsStatsGatherTableStats = "DBMS_STATS.GATHER_TABLE_STATS";
    public const string DbmsStatsGatherSchemaStats = "DBMS_STATS.GATHER_SCHEMA_STATS";
    public const string DbmsStatsLockTableStats = "DBMS_STATS.LOCK_TABLE_STATS";
    public const string DbmsStatsUnlockTableStats = "DBMS_STATS.UNLOCK_TABLE_STATS";

    /// <summary>
    /// These are bare package names with no dot or routine part, unlike the qualified names around
    /// them; a full call name such as UTL_FILE.FOPEN equals none of them.
    /// </summary>
    public const string UtlSmtpPackage = "UTL_SMTP";
    public const string UtlTcpPackage = "UTL_TCP";
    public const string UtlFilePackage = "UTL_FILE";

    public const string DbmsUtilityGetTime = "DBMS_UTILITY.GET_TIME";

    public const string DbmsLob = "DBMS_LOB";

    public const string DbmsLobGetLength = "DBMS_LOB.GETLENGTH";
    public const string DbmsLobInstr = "DBMS_LOB.INSTR";

    public const string DbmsXmlParserSetValidationMode = "DBMS_XMLPARSER.SETVALIDATIONMODE";
    public const string DbmsXmlParserFreeParser = "DBMS_XMLPARSER.FREEPARSER";
    public const string DbmsXmlDomFreeDocument = "DBMS_XMLDOM.FREEDOCUMENT";

    public const string DbmsLobFreeTemporary = "DBMS_LOB.FREETEMPORARY";
    public const string DbmsLobCreateTemporary = "DBMS_LOB.CREATETEMPORARY";
    public const string DbmsLobWriteAppend = "DBMS_LOB.WRITEAPPEND";
    public const string DbmsLobOpen = "DBMS_LOB.OPEN";
    public const string DbmsLobClose = "DBMS_LOB.CLOSE";

    public const string DbmsXmlStoreCloseContext = "DBMS_XMLSTORE.CLOSECONTEXT";
    /// <summary>
    /// This is one constant wrapped across two lines; its value is a single string with no break in
    /// it.
    /// </summary>
    public const string DbmsXmlStoreClearUpdateColumnList =
        "DBMS_XMLSTORE.CLEARUPDATECOLUMNLIST";

    public const string DbmsOutputEnable = "DBMS_OUTPUT.ENABLE";

    /// <summary>
    /// Sleep appears under both DBMS_LOCK and DBMS_SESSION, and each spelling needs its own
    /// constant.
    /// </summary>
    public const string DbmsLockSleep = "DBMS_LOCK.SLEEP";

    public const string DbmsSessionSleep = "DBMS_SESSION.SLEEP";

    public const string DbmsSessionSetIdentifier = "DBMS_SESSION.SET_IDENTIFIER";

    public const string DbmsSessionFreeUnusedUserMemory = "DBMS_SESSION.FREE_UNUSED_USER_MEMORY";

    public const string DbmsSessionSwitchCurrentConsumerGroup = "DBMS_SESSION.SWITCH_CURRENT_CONSUMER_GROUP";

    public const string DbmsSessionCloseDatabaseLink = "DBMS_SESSION.CLOSE_DATABASE_LINK";

    public const string DbmsSessionSetNls = "DBMS_SESSION.SET_NLS";

    public const string DbmsMviewRefresh = "DBMS_MVIEW.REFRESH";

    public const string DbmsSchedulerStopJob = "DBMS_SCHEDULER.STOP_JOB";

    public const string DbmsSchedulerEnable = "DBMS_SCHEDULER.ENABLE";

    /// <summary>
    /// The HTP and OWA_UTIL names below are web-output routines; each is an exact string, so an
    /// unlisted HTP routine matches none of them.
    /// </summary>
    public const string HtpP = "HTP.P";

    public const string HtpPrint = "HTP.PRINT";

    public const string HtpBr = "HTP.BR";

    public const string HtpTitle = "HTP.TITLE";

    public const string HtpTableData = "HTP.TABLEDATA";

    public const string HtpTableRowOpen = "HTP.TABLEROWOPEN";

    public const string HtpTableRowClose = "HTP.TABLEROWCLOSE";

    public const string HtpTableClose = "HTP.TABLECLOSE";

    public const string HtpFormHidden = "HTP.FORMHIDDEN";

    public const string OwaUtilGetOwaServicePath = "OWA_UTIL.GET_OWA_SERVICE_PATH";

    /// <summary>
    /// DBMS_UTILITY also appears with GET_TIME above; these three format the error stack, the error
    /// backtrace and the call stack.
    /// </summary>
    public const string DbmsUtilityFormatErrorStack = "DBMS_UTILITY.FORMAT_ERROR_STACK";

    public const string DbmsUtilityFormatErrorBacktrace = "DBMS_UTILITY.FORMAT_ERROR_BACKTRACE";

    public const string DbmsUtilityFormatCallStack = "DBMS_UTILITY.FORMAT_CALL_STACK";
}
