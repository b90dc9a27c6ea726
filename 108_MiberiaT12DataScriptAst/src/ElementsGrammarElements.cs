/*
 * Holds upper-case keyword strings, one constant per grammar element, where each value is its
 * identifier with every underscore turned into one space, as BEGIN_LOADING holds "BEGIN LOADING".
 * Multi-word values use exactly one space between words. Because these are const, each value is
 * copied into any assembly that reads it when that assembly is compiled, so a changed value only
 * reaches callers once they are rebuilt.
 */
namespace Miberia.T12Data.Script.Ast
{
    public static class ElementsGrammarElements
    {
        public const string ACCEPT = "ACCEPT";
        public const string AUTOKEYRETRIEVE = "AUTOKEYRETRIEVE";
        public const string AXSMOD = "AXSMOD";
        public const string BEGIN_DELETE_MLOAD = "BEGIN DELETE MLOAD";
        public const string BEGIN_LOADING = "BEGIN LOADING";
        /// <summary>
        /// BEGIN MLOAD and BEGIN DELETE MLOAD share only the leading "BEGIN ", so neither value is
        /// a prefix of the other.
        /// </summary>
        public const string BEGIN_MLOAD = "BEGIN MLOAD";
        public const string CLEAR = "CLEAR";
        public const string COMPILE = "COMPILE";
        public const string DATEFORM = "DATEFORM";
        public const string DECIMALDIGITS = "DECIMALDIGITS";
        public const string DEFAULTS = "DEFAULTS";
        public const string DEFINE = "DEFINE";
        public const string DISPLAY = "DISPLAY";
        public const string DML_LABEL = "DML LABEL";
        public const string ECHOREQ = "ECHOREQ";
        public const string ENCRYPTION = "ENCRYPTION";
        public const string END_LOADING = "END LOADING";
        public const string END_MLOAD = "END MLOAD";
        public const string EOC = "EOC";
        public const string ERRLIMIT = "ERRLIMIT";
        public const string ERRORLEVEL = "ERRORLEVEL";
        public const string ERRORONDBSWARNING = "ERRORONDBSWARNING";
        public const string ERROROUT = "ERROROUT";
        public const string EXITONDELAY = "EXITONDELAY";
        /// <summary>
        /// EXPORT is a prefix of EXPORTEJECT, so a prefix comparison must try the longer value
        /// first or EXPORTEJECT is read as EXPORT.
        /// </summary>
        public const string EXPORT = "EXPORT";
        public const string EXPORTEJECT = "EXPORTEJECT";
        public const string FIELD = "FIELD";
        public const string FILLER = "FILLER";
        public const string FOLDLINE = "FOLDLINE";
        public const string FOOTING = "FOOTING";
        public const string FORMAT = "FORMAT";
        public const string FORMCHAR = "FORMCHAR";
        public const string FULLYEAR = "FULLYEAR";
        public const string GOTO = "GOTO";
        public const string HANG = "HANG";
        public const string HEADING = "HEADING";
        /// <summary>
        /// Both HELP values start with "HELP ", and no bare HELP constant is declared here.
        /// </summary>
        public const string HELP_BTEQ = "HELP BTEQ";
        public const string HELP_TABLE = "HELP TABLE";
        public const string IF = "IF";
        public const string IMPORT = "IMPORT";
        public const string INDICATORMODE = "INDICATORMODE";
        public const string LABEL = "LABEL";
        public const string LARGEDATAMODE = "LARGEDATAMODE";
        public const string LAYOUT = "LAYOUT";
        public const string LOGDATA = "LOGDATA";
        public const string LOGMECH = "LOGMECH";
        public const string LOGOFF = "LOGOFF";
        /// <summary>
        /// LOGON is a prefix of LOGONPROMPT, with the same ordering concern as EXPORT.
        /// </summary>
        public const string LOGON = "LOGON";
        public const string LOGONPROMPT = "LOGONPROMPT";
        public const string LOGTABLE = "LOGTABLE";
        public const string MAXERROR = "MAXERROR";
        public const string MESSAGEOUT = "MESSAGEOUT";
        public const string NAME = "NAME";
        public const string NOTIFY = "NOTIFY";
        /// <summary>
        /// The value is the four-letter string "NULL", not a null reference, so a null input never
        /// equals it under string equality.
        /// </summary>
        public const string NULL = "NULL";
        public const string OMIT = "OMIT";
        public const string OS = "OS";
        public const string PACK = "PACK";
        public const string PAGEBREAK = "PAGEBREAK";
        public const string PAGELENGTH = "PAGELENGTH";
        public const string PAUSE_ACQUISITION = "PAUSE ACQUISITION";
        public const string QUIT = "QUIT";
        /// <summary>
        /// RECORD begins RECORDLENGTH and RECORDMODE and also ends SET RECORD, so both prefix and
        /// suffix comparisons can match it inside longer values.
        /// </summary>
        public const string RECORD = "RECORD";
        public const string RECORDLENGTH = "RECORDLENGTH";
        public const string RECORDMODE = "RECORDMODE";
        public const string RELEASE_MLOAD = "RELEASE MLOAD";
        public const string REMARK = "REMARK";
        /// <summary>
        /// REPEAT is a prefix of REPEATSTOP.
        /// </summary>
        public const string REPEAT = "REPEAT";
        public const string REPEATSTOP = "REPEATSTOP";
        public const string REPORTALIGN = "REPORTALIGN";
        public const string RETCANCEL = "RETCANCEL";
        public const string RETLIMIT = "RETLIMIT";
        public const string RETRY = "RETRY";
        public const string ROUTE_MESSAGES = "ROUTE MESSAGES";
        public const string RTITLE = "RTITLE";
        /// <summary>
        /// RUN is a prefix of RUN FILE; for a source line "RUN FILE x", a prefix test that tries
        /// RUN first stops at RUN.
        /// </summary>
        public const string RUN = "RUN";
        public const string RUN_FILE = "RUN FILE";
        public const string SEPARATOR = "SEPARATOR";
        public const string SESSIONS = "SESSIONS";
        /// <summary>
        /// SESSION CHARSET and SET SESSION CHARSET are distinct values, and the second ends with
        /// the first.
        /// </summary>
        public const string SESSION_CHARSET = "SESSION CHARSET";
        public const string SESSION_RESPBUFLEN = "SESSION RESPBUFLEN";
        public const string SESSION_SQLFLAG = "SESSION SQLFLAG";
        public const string SESSION_TWORESPBUFS = "SESSION TWORESPBUFS";
        public const string SESSOIN_TRANSACTION = "SESSOIN TRANSACTION";
        /// <summary>
        /// SET begins SET RECORD and SET SESSION CHARSET, so longer SET values have to be tried
        /// before this one in any prefix match.
        /// </summary>
        public const string SET = "SET";
        public const string SET_RECORD = "SET RECORD";
        public const string SET_SESSION_CHARSET = "SET SESSION CHARSET";
        /// <summary>
        /// SHOW begins SHOW CONTROLS, SHOW ERRORMAP and SHOW VERSIONS, the same situation as SET.
        /// </summary>
        public const string SHOW = "SHOW";
        public const string SHOW_CONTROLS = "SHOW CONTROLS";
        public const string SHOW_ERRORMAP = "SHOW ERRORMAP";
        public const string SHOW_VERSIONS = "SHOW VERSIONS";
        public const string SIDETITLES = "SIDETITLES";
        public const string SKIPDOUBLE = "SKIPDOUBLE";
        public const string SKIPLINE = "SKIPLINE";
        public const string SLEEP = "SLEEP";
        public const string STATEMENTINDEPENDENCE = "STATEMENTINDEPENDENCE";
        public const string SUPPRESS = "SUPPRESS";
        public const string SYSTEM = "SYSTEM";
        public const string TABLE = "TABLE";
        public const string TENACITY = "TENACITY";
        public const string TITLES = "TITLES";
        public const string TMSMMSG = "TMSMMSG";
        public const string TRIMTRAILINGSPACES = "TRIMTRAILINGSPACES";
        public const string TSO = "TSO";
        public const string UNDERLINE = "UNDERLINE";
        /// <summary>
        /// VERSION is singular, while SHOW VERSIONS ends in the plural.
        /// </summary>
        public const string VERSION = "VERSION";
        public const string WIDTH = "WIDTH";
    }
}
