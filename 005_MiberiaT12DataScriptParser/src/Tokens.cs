/*
 * Defines the integer token kinds that the scanner and parser share. Kind 0 marks the end of
 * input, and kinds 1 to 365 cover literals, symbols, keywords and two comment kinds. Three further
 * comment kinds sit apart at 20000 to 20002. Most kinds appear twice: as an internal constant and
 * as a public static readonly field with the same value, whose name adds a leading underscore. The
 * scanner's OnNextToken compares t.kind with BLOCKCOMMENTPART and BLOCKCOMMENT to push and pop its
 * block-comment state, so those two values must stay distinct from every other kind.
 */
namespace Miberia.T12Data.Script.Parser
{
	/// <summary>
	/// Holds only integer fields and an empty constructor. No member uses instance state, so an
	/// instance offers nothing beyond the static and constant members.
	/// </summary>
	public class Tokens
	{
		/// <summary>
		/// The three comment kinds start at 20000, well above Extent, so they fall outside the
		/// range 0 to Extent. Unlike the kinds below them, they have no underscore-prefixed
		/// readonly twin further down.
		/// </summary>
		internal const int BLOCKCOMMENT = 20000;
		/// <summary>
		/// OnNextToken pushes InBlockComment when it sees this kind in the flagged state and pops
		/// it on BLOCKCOMMENT. While that state is active, CustomScan calls
		/// ScanBlockCommentContinuation.
		/// </summary>
		internal const int BLOCKCOMMENTPART = 20001;
		internal const int ASTERISKLINECOMMENT = 20002;
		/// <summary>
		/// The numbering starts at EOF (0) and runs without gaps up to YES (362). It then skips 363
		/// and continues to SPECIALWHITESPACECOMMENT (365).
		/// </summary>
		internal const int EOF = 0;
		/// <summary>
		/// Kinds 1 to 7 have literal and identifier names. The constants alone do not fix what text
		/// each one matches.
		/// </summary>
		internal const int IDENT = 1;
		internal const int NUMBERBRACEIDENTIFIER = 2;
		internal const int INTCON = 3;
		internal const int REALCON = 4;
		internal const int STRINGCON = 5;
		internal const int HEXCON = 6;
		internal const int HEXDELI = 7;
		/// <summary>
		/// Kinds 8 to 21 have operator and punctuation names. Other symbol kinds are placed among
		/// the keywords by name rather than grouped here: COLON (58), COMMA (61), DOLLAR (95),
		/// LBRACK (177), LPAR (190), RBRACK (255), RPAR (278), SEMICOLON (285) and SLASH (298).
		/// </summary>
		internal const int EQ = 8;
		internal const int GT = 9;
		internal const int GTEQ = 10;
		internal const int LT = 11;
		internal const int LTEQ = 12;
		internal const int NEQ = 13;
		internal const int NOTEQ = 14;
		internal const int STAR = 15;
		internal const int POINT = 16;
		internal const int CONCAT = 17;
		internal const int MINUS = 18;
		internal const int PLUS = 19;
		internal const int APOSTROPHE = 20;
		internal const int PIPE = 21;
		/// <summary>
		/// From ACCEPT at 22 onward the kinds have keyword names in near-alphabetical order. For
		/// example, ACQUISITION (24) follows ACTIVITYCOUNT (23), and DEF (79) follows DO (78).
		/// Other code compares the numbers, not the order of the names.
		/// </summary>
		internal const int ACCEPT = 22;
		internal const int ACTIVITYCOUNT = 23;
		internal const int ACQUISITION = 24;
		internal const int ADJUST = 25;
		internal const int ALL = 26;
		internal const int AMPCHECK = 27;
		internal const int AND = 28;
		internal const int ANSI = 29;
		internal const int ANSIDATE = 30;
		internal const int APPEND = 31;
		internal const int APPLY = 32;
		internal const int ARRAY = 33;
		internal const int ARRAYSUPPORT = 34;
		/// <summary>
		/// Several names end in an underscore: AS_, CHARACTERS_, END_, FROM_, IF_, IGNORE_ and TO_.
		/// The underscore is part of the identifier, and the readonly twins keep it after their
		/// leading underscore, as in _AS_.
		/// </summary>
		internal const int AS_ = 35;
		internal const int ATTR = 36;
		internal const int ATTRIBUTES = 37;
		internal const int AUTOKEYRETRIEVE = 38;
		internal const int AXSMOD = 39;
		internal const int BEGIN = 40;
		internal const int BINARY = 41;
		internal const int BLANKS = 42;
		internal const int BOM = 43;
		internal const int BOTH = 44;
		internal const int BTEQ = 45;
		internal const int BTET = 46;
		internal const int BY = 47;
		internal const int CASE = 48;
		internal const int CAST = 49;
		internal const int CHAR = 50;
		internal const int CHARACTER = 51;
		internal const int CHARACTERS_ = 52;
		internal const int CHARS = 53;
		internal const int CHARSET = 54;
		internal const int CHECKPOINT = 55;
		internal const int CLEAR = 56;
		internal const int COLLECT = 57;
		internal const int COLON = 58;
		internal const int COLUMN = 59;
		internal const int COLUMNS = 60;
		internal const int COMMA = 61;
		internal const int COMMAND = 62;
		internal const int COMPATIBLE = 63;
		internal const int COMPILE = 64;
		internal const int CONSUMER = 65;
		internal const int CONTROL = 66;
		internal const int CONTROLS = 67;
		internal const int CONTINUEIF = 68;
		internal const int DATA = 69;
		internal const int DATACONNECTOR = 70;
		internal const int DATAENCRYPTION = 71;
		internal const int DATALABELS = 72;
		internal const int DATEFORM = 73;
		internal const int DD = 74;
		internal const int DDL = 75;
		internal const int DDNAME = 76;
		internal const int DECIMALDIGITS = 77;
		internal const int DO = 78;
		internal const int DEF = 79;
		internal const int DEFAULT = 80;
		internal const int DEFAULTS = 81;
		internal const int DEFERCOLS = 82;
		internal const int DEFERLIMITS = 83;
		internal const int DEFERTRANS = 84;
		internal const int DEFERRED = 85;
		internal const int DEFINE = 86;
		internal const int DEL = 87;
		internal const int DELETE = 88;
		internal const int DELIMITED = 89;
		internal const int DELIMITER = 90;
		internal const int DESCRIPTION = 91;
		internal const int DIF = 92;
		internal const int DISPLAY = 93;
		internal const int DML = 94;
		internal const int DOLLAR = 95;
		internal const int DROP = 96;
		internal const int DUPLICATE = 97;
		internal const int ECHO = 98;
		internal const int ECHOREQ = 99;
		internal const int EFILE = 100;
		internal const int EJECT = 101;
		internal const int ELSE = 102;
		internal const int ENCRYPTION = 103;
		internal const int END_ = 104;
		internal const int ENDIF = 105;
		internal const int ENTRY = 106;
		internal const int ENV = 107;
		internal const int ENVIRONMENT = 108;
		internal const int EOC = 109;
		internal const int EQUALWIDTH = 110;
		internal const int ERRLIMIT = 111;
		internal const int ERRORCODE = 112;
		internal const int ERRORFILES = 113;
		internal const int ERRORLEVEL = 114;
		internal const int ERRORMAP = 115;
		internal const int ERRORONDBSWARNING = 116;
		internal const int ERRORONLY = 117;
		internal const int ERROROUT = 118;
		internal const int ERRORS = 119;
		internal const int ERRORTABLE = 120;
		internal const int ERRORTABLES = 121;
		internal const int EXEC = 122;
		internal const int EXECUTE = 123;
		internal const int EXIT = 124;
		internal const int EXIT64 = 125;
		internal const int EXITEON = 126;
		internal const int EXITONDELAY = 127;
		internal const int EXPORT = 128;
		internal const int EXPORTEJECT = 129;
		internal const int EXTERNAL = 130;
		internal const int EXTRA = 131;
		internal const int FASTEXPORT = 132;
		internal const int FASTLOAD = 133;
		internal const int FIELD = 134;
		internal const int FILE = 135;
		internal const int FILLER = 136;
		internal const int FILTER = 137;
		internal const int FOLDLINE = 138;
		internal const int FOOTING = 139;
		internal const int FOR = 140;
		internal const int FORMAT = 141;
		internal const int FORMATTED = 142;
		internal const int FORMCHAR = 143;
		internal const int FREE = 144;
		internal const int FROM_ = 145;
		internal const int FULLYEAR = 146;
		internal const int GOTO = 147;
		internal const int HANG = 148;
		internal const int HEAD = 149;
		internal const int HEADING = 150;
		internal const int HELP = 151;
		internal const int HIGH = 152;
		internal const int HOLD = 153;
		internal const int IF_ = 154;
		internal const int IGNORE_ = 155;
		internal const int IMPORT = 156;
		internal const int IN = 157;
		internal const int INDICATORMODE = 158;
		internal const int INDICATORS = 159;
		internal const int INDICDATA = 160;
		internal const int INFILE = 161;
		internal const int INMOD = 162;
		internal const int INPUT = 163;
		internal const int INS = 164;
		internal const int INSERT = 165;
		internal const int INSERTER = 166;
		internal const int INTEGER = 167;
		internal const int INTEGERDATE = 168;
		internal const int INTERMEDIATE = 169;
		internal const int IS = 170;
		internal const int JOB = 171;
		internal const int KEY = 172;
		internal const int LABEL = 173;
		internal const int LARGEDATAMODE = 174;
		internal const int LATENCY = 175;
		internal const int LAYOUT = 176;
		internal const int LBRACK = 177;
		internal const int LEADING = 178;
		internal const int LIMIT = 179;
		internal const int LIMITS = 180;
		internal const int LOAD = 181;
		internal const int LOADING = 182;
		internal const int LOGDATA = 183;
		internal const int LOGMECH = 184;
		internal const int LOGOFF = 185;
		internal const int LOGON = 186;
		internal const int LOGONPROMPT = 187;
		internal const int LOGTABLE = 188;
		internal const int LOW = 189;
		internal const int LPAR = 190;
		internal const int MACROCHARSET = 191;
		internal const int MACRODB = 192;
		internal const int MARK = 193;
		internal const int MAX16MB = 194;
		internal const int MAX1MB = 195;
		internal const int MAX32 = 196;
		internal const int MAX64 = 197;
		internal const int MAXERROR = 198;
		internal const int MAXREQTIME = 199;
		internal const int MEDIUM = 200;
		internal const int MESSAGEOUT = 201;
		internal const int MESSAGES = 202;
		internal const int METADATA = 203;
		internal const int MISSING = 204;
		internal const int MLOAD = 205;
		internal const int MODE = 206;
		internal const int MSG = 207;
		internal const int MSG64 = 208;
		internal const int MSGEON = 209;
		internal const int MULTILOAD = 210;
		internal const int NAME = 211;
		internal const int NO = 212;
		internal const int NOATOMICUPSERT = 213;
		internal const int NOBOM = 214;
		internal const int NOEJECT = 215;
		internal const int NOMONITOR = 216;
		internal const int NODROP = 217;
		internal const int NONE = 218;
		internal const int NOSTOP = 219;
		internal const int NOSPL = 220;
		internal const int NOT = 221;
		internal const int NOTIFY = 222;
		internal const int NOTIMERPROCESS = 223;
		internal const int NULL = 224;
		internal const int NULLIF = 225;
		internal const int NULLS = 226;
		internal const int ODBC = 227;
		internal const int OF = 228;
		internal const int OFF = 229;
		internal const int OMIT = 230;
		internal const int ON = 231;
		internal const int OPERATOR = 232;
		internal const int OPTIONAL = 233;
		internal const int OR = 234;
		internal const int OS = 235;
		internal const int OUT_DIR = 236;
		internal const int OUTFILE = 237;
		internal const int OUTMOD = 238;
		internal const int OUTPUT = 239;
		internal const int PACK = 240;
		internal const int PACKMAXIMUM = 241;
		internal const int PAGEBREAK = 242;
		internal const int PAGELENGTH = 243;
		internal const int PARTITION = 244;
		internal const int PAUSE = 245;
		internal const int PREPAREMODE = 246;
		internal const int PRODUCER = 247;
		internal const int QUERY = 248;
		internal const int QUEUE = 249;
		internal const int QUEUETABLE = 250;
		internal const int QUIET = 251;
		internal const int QUIT = 252;
		internal const int QUOTE = 253;
		internal const int RATE = 254;
		internal const int RBRACK = 255;
		internal const int RC = 256;
		internal const int RECORD = 257;
		internal const int RECORDLENGTH = 258;
		internal const int RECORDMODE = 259;
		internal const int RECS = 260;
		internal const int RELEASE = 261;
		internal const int REMARK = 262;
		internal const int REPEAT = 263;
		internal const int REPEATSTOP = 264;
		internal const int REPORT = 265;
		internal const int REPORTALIGN = 266;
		internal const int REQBUFLEN = 267;
		internal const int RESET = 268;
		internal const int RESPBUFLEN = 269;
		internal const int RETCANCEL = 270;
		internal const int RETLIMIT = 271;
		internal const int RETRY = 272;
		internal const int RETRYTIMES = 273;
		internal const int ROBUST = 274;
		internal const int ROUTE = 275;
		internal const int ROW = 276;
		internal const int ROWS = 277;
		internal const int RPAR = 278;
		internal const int RTITLE = 279;
		internal const int RUN = 280;
		internal const int SCHEMA = 281;
		internal const int SCHEMAMAPPER = 282;
		internal const int SELECT = 283;
		internal const int SELECTOR = 284;
		internal const int SEMICOLON = 285;
		internal const int SEPARATOR = 286;
		internal const int SERIALIZE = 287;
		internal const int SERIALIZEON = 288;
		internal const int SESSION = 289;
		internal const int SESSIONS = 290;
		internal const int SET = 291;
		internal const int SEVERITY = 292;
		internal const int SHOW = 293;
		internal const int SIDETITLES = 294;
		internal const int SKIP = 295;
		internal const int SKIPDOUBLE = 296;
		internal const int SKIPLINE = 297;
		internal const int SLASH = 298;
		internal const int SLEEP = 299;
		internal const int SPL = 300;
		internal const int SQLFLAG = 301;
		internal const int STANDALONE = 302;
		internal const int STATEMENTINDEPENDENCE = 303;
		internal const int STEP = 304;
		internal const int STDERR = 305;
		internal const int STDOUT = 306;
		internal const int STREAM = 307;
		internal const int SUPPORT = 308;
		internal const int SUPPRESS = 309;
		internal const int SYSTEM = 310;
		/// <summary>
		/// S_SYSTEM (311) is a separate kind with its own value, not an alias of SYSTEM (310).
		/// </summary>
		internal const int S_SYSTEM = 311;
		internal const int SYSTEMRETURNCODE = 312;
		internal const int TABLE = 313;
		internal const int TABLES = 314;
		internal const int TABLEWAIT = 315;
		internal const int TDP = 316;
		internal const int TENACITY = 317;
		internal const int TEXT = 318;
		internal const int THEN = 319;
		internal const int THRU = 320;
		internal const int TIMEMSG = 321;
		internal const int TITLEDASHES = 322;
		internal const int TITLES = 323;
		internal const int TMSMMSG = 324;
		internal const int TO_ = 325;
		internal const int TOTCOLS = 326;
		internal const int TRAILING = 327;
		internal const int TRANS = 328;
		internal const int TRANSACTION = 329;
		internal const int TRIM = 330;
		internal const int TRIMTRAILINGSPACES = 331;
		internal const int TSO = 332;
		internal const int TYPE = 333;
		internal const int TWORESPBUFS = 334;
		internal const int ULTRA = 335;
		internal const int UNDERLINE = 336;
		internal const int UNFORMAT = 337;
		internal const int UNFORMATTED = 338;
		internal const int UNICODE = 339;
		internal const int UNION = 340;
		internal const int UNKNOWN = 341;
		internal const int UPD = 342;
		internal const int UPDATE = 343;
		internal const int UPS = 344;
		internal const int UPSERT = 345;
		internal const int USE = 346;
		internal const int USING = 347;
		internal const int USINGEXTENSION = 348;
		internal const int VAR = 349;
		internal const int VARCHAR = 350;
		internal const int VARIABLE = 351;
		internal const int VARTEXT = 352;
		internal const int VERSION = 353;
		internal const int VERSIONS = 354;
		internal const int VIA = 355;
		internal const int WARNINGCODE = 356;
		internal const int WHEN = 357;
		internal const int WHERE = 358;
		internal const int WIDTH = 359;
		internal const int WITH = 360;
		internal const int WORKTABLES = 361;
		internal const int YES = 362;
		/// <summary>
		/// LINECOMMENT is 364, not 363, because no constant in this class uses 363. This leaves the
		/// single gap in the run that starts at EOF.
		/// </summary>
		internal const int LINECOMMENT = 364;
		/// <summary>
		/// SPECIALWHITESPACECOMMENT is the highest kind below the 20000 block and has the same
		/// value as Extent.
		/// </summary>
		internal const int SPECIALWHITESPACECOMMENT = 365;
		/// <summary>
		/// The constructor is empty and takes no parameters. Every other member is static or const,
		/// so constructing an instance sets nothing up.
		/// </summary>
		public Tokens()
		{
		}
		/// <summary>
		/// These public static readonly fields repeat the internal constants above, with the same
		/// values and a leading underscore, which makes the kinds visible outside the assembly. A
		/// const is copied into calling code when that code is compiled, but a readonly field is
		/// read at run time. Changing a kind therefore means editing both the constant and its
		/// twin, or the two views will disagree.
		/// </summary>
		public static readonly int _EOF = 0;
		public static readonly int _IDENT = 1;
		public static readonly int _NUMBERBRACEIDENTIFIER = 2;
		public static readonly int _INTCON = 3;
		public static readonly int _REALCON = 4;
		public static readonly int _STRINGCON = 5;
		public static readonly int _HEXCON = 6;
		public static readonly int _HEXDELI = 7;
		public static readonly int _EQ = 8;
		public static readonly int _GT = 9;
		public static readonly int _GTEQ = 10;
		public static readonly int _LT = 11;
		public static readonly int _LTEQ = 12;
		public static readonly int _NEQ = 13;
		public static readonly int _NOTEQ = 14;
		public static readonly int _STAR = 15;
		public static readonly int _POINT = 16;
		public static readonly int _CONCAT = 17;
		public static readonly int _MINUS = 18;
		public static readonly int _PLUS = 19;
		public static readonly int _APOSTROPHE = 20;
		public static readonly int _PIPE = 21;
		public static readonly int _ACCEPT = 22;
		public static readonly int _ACTIVITYCOUNT = 23;
		public static readonly int _ACQUISITION = 24;
		public static readonly int _ADJUST = 25;
		public static readonly int _ALL = 26;
		public static readonly int _AMPCHECK = 27;
		public static readonly int _AND = 28;
		public static readonly int _ANSI = 29;
		public static readonly int _ANSIDATE = 30;
		public static readonly int _APPEND = 31;
		public static readonly int _APPLY = 32;
		public static readonly int _ARRAY = 33;
		public static readonly int _ARRAYSUPPORT = 34;
		public static readonly int _AS_ = 35;
		public static readonly int _ATTR = 36;
		public static readonly int _ATTRIBUTES = 37;
		public static readonly int _AUTOKEYRETRIEVE = 38;
		public static readonly int _AXSMOD = 39;
		public static readonly int _BEGIN = 40;
		public static readonly int _BINARY = 41;
		public static readonly int _BLANKS = 42;
		public static readonly int _BOM = 43;
		public static readonly int _BOTH = 44;
		public static readonly int _BTEQ = 45;
		public static readonly int _BTET = 46;
		public static readonly int _BY = 47;
		public static readonly int _CASE = 48;
		public static readonly int _CAST = 49;
		public static readonly int _CHAR = 50;
		public static readonly int _CHARACTER = 51;
		public static readonly int _CHARACTERS_ = 52;
		public static readonly int _CHARS = 53;
		public static readonly int _CHARSET = 54;
		public static readonly int _CHECKPOINT = 55;
		public static readonly int _CLEAR = 56;
		public static readonly int _COLLECT = 57;
		public static readonly int _COLON = 58;
		public static readonly int _COLUMN = 59;
		public static readonly int _COLUMNS = 60;
		public static readonly int _COMMA = 61;
		public static readonly int _COMMAND = 62;
		public static readonly int _COMPATIBLE = 63;
		public static readonly int _COMPILE = 64;
		public static readonly int _CONSUMER = 65;
		public static readonly int _CONTROL = 66;
		public static readonly int _CONTROLS = 67;
		public static readonly int _CONTINUEIF = 68;
		public static readonly int _DATA = 69;
		public static readonly int _DATACONNECTOR = 70;
		public static readonly int _DATAENCRYPTION = 71;
		public static readonly int _DATALABELS = 72;
		public static readonly int _DATEFORM = 73;
		public static readonly int _DD = 74;
		public static readonly int _DDL = 75;
		public static readonly int _DDNAME = 76;
		public static readonly int _DECIMALDIGITS = 77;
		public static readonly int _DO = 78;
		public static readonly int _DEF = 79;
		public static readonly int _DEFAULT = 80;
		public static readonly int _DEFAULTS = 81;
		public static readonly int _DEFERCOLS = 82;
		public static readonly int _DEFERLIMITS = 83;
		public static readonly int _DEFERTRANS = 84;
		public static readonly int _DEFERRED = 85;
		public static readonly int _DEFINE = 86;
		public static readonly int _DEL = 87;
		public static readonly int _DELETE = 88;
		public static readonly int _DELIMITED = 89;
		public static readonly int _DELIMITER = 90;
		public static readonly int _DESCRIPTION = 91;
		public static readonly int _DIF = 92;
		public static readonly int _DISPLAY = 93;
		public static readonly int _DML = 94;
		public static readonly int _DOLLAR = 95;
		public static readonly int _DROP = 96;
		public static readonly int _DUPLICATE = 97;
		public static readonly int _ECHO = 98;
		public static readonly int _ECHOREQ = 99;
		public static readonly int _EFILE = 100;
		public static readonly int _EJECT = 101;
		public static readonly int _ELSE = 102;
		public static readonly int _ENCRYPTION = 103;
		public static readonly int _END_ = 104;
		public static readonly int _ENDIF = 105;
		public static readonly int _ENTRY = 106;
		public static readonly int _ENV = 107;
		public static readonly int _ENVIRONMENT = 108;
		public static readonly int _EOC = 109;
		public static readonly int _EQUALWIDTH = 110;
		public static readonly int _ERRLIMIT = 111;
		public static readonly int _ERRORCODE = 112;
		public static readonly int _ERRORFILES = 113;
		public static readonly int _ERRORLEVEL = 114;
		public static readonly int _ERRORMAP = 115;
		public static readonly int _ERRORONDBSWARNING = 116;
		public static readonly int _ERRORONLY = 117;
		public static readonly int _ERROROUT = 118;
		public static readonly int _ERRORS = 119;
		public static readonly int _ERRORTABLE = 120;
		public static readonly int _ERRORTABLES = 121;
		public static readonly int _EXEC = 122;
		public static readonly int _EXECUTE = 123;
		public static readonly int _EXIT = 124;
		public static readonly int _EXIT64 = 125;
		public static readonly int _EXITEON = 126;
		public static readonly int _EXITONDELAY = 127;
		public static readonly int _EXPORT = 128;
		public static readonly int _EXPORTEJECT = 129;
		public static readonly int _EXTERNAL = 130;
		public static readonly int _EXTRA = 131;
		public static readonly int _FASTEXPORT = 132;
		public static readonly int _FASTLOAD = 133;
		public static readonly int _FIELD = 134;
		public static readonly int _FILE = 135;
		public static readonly int _FILLER = 136;
		public static readonly int _FILTER = 137;
		public static readonly int _FOLDLINE = 138;
		public static readonly int _FOOTING = 139;
		public static readonly int _FOR = 140;
		public static readonly int _FORMAT = 141;
		public static readonly int _FORMATTED = 142;
		public static readonly int _FORMCHAR = 143;
		public static readonly int _FREE = 144;
		public static readonly int _FROM_ = 145;
		public static readonly int _FULLYEAR = 146;
		public static readonly int _GOTO = 147;
		public static readonly int _HANG = 148;
		public static readonly int _HEAD = 149;
		public static readonly int _HEADING = 150;
		public static readonly int _HELP = 151;
		public static readonly int _HIGH = 152;
		public static readonly int _HOLD = 153;
		public static readonly int _IF_ = 154;
		public static readonly int _IGNORE_ = 155;
		public static readonly int _IMPORT = 156;
		public static readonly int _IN = 157;
		public static readonly int _INDICATORMODE = 158;
		public static readonly int _INDICATORS = 159;
		public static readonly int _INDICDATA = 160;
		public static readonly int _INFILE = 161;
		public static readonly int _INMOD = 162;
		public static readonly int _INPUT = 163;
		public static readonly int _INS = 164;
		public static readonly int _INSERT = 165;
		public static readonly int _INSERTER = 166;
		public static readonly int _INTEGER = 167;
		public static readonly int _INTEGERDATE = 168;
		public static readonly int _INTERMEDIATE = 169;
		public static readonly int _IS = 170;
		public static readonly int _JOB = 171;
		public static readonly int _KEY = 172;
		public static readonly int _LABEL = 173;
		public static readonly int _LARGEDATAMODE = 174;
		public static readonly int _LATENCY = 175;
		public static readonly int _LAYOUT = 176;
		public static readonly int _LBRACK = 177;
		public static readonly int _LEADING = 178;
		public static readonly int _LIMIT = 179;
		public static readonly int _LIMITS = 180;
		public static readonly int _LOAD = 181;
		public static readonly int _LOADING = 182;
		public static readonly int _LOGDATA = 183;
		public static readonly int _LOGMECH = 184;
		public static readonly int _LOGOFF = 185;
		public static readonly int _LOGON = 186;
		public static readonly int _LOGONPROMPT = 187;
		public static readonly int _LOGTABLE = 188;
		public static readonly int _LOW = 189;
		public static readonly int _LPAR = 190;
		public static readonly int _MACROCHARSET = 191;
		public static readonly int _MACRODB = 192;
		public static readonly int _MARK = 193;
		public static readonly int _MAX16MB = 194;
		public static readonly int _MAX1MB = 195;
		public static readonly int _MAX32 = 196;
		public static readonly int _MAX64 = 197;
		public static readonly int _MAXERROR = 198;
		public static readonly int _MAXREQTIME = 199;
		public static readonly int _MEDIUM = 200;
		public static readonly int _MESSAGEOUT = 201;
		public static readonly int _MESSAGES = 202;
		public static readonly int _METADATA = 203;
		public static readonly int _MISSING = 204;
		public static readonly int _MLOAD = 205;
		public static readonly int _MODE = 206;
		public static readonly int _MSG = 207;
		public static readonly int _MSG64 = 208;
		public static readonly int _MSGEON = 209;
		public static readonly int _MULTILOAD = 210;
		public static readonly int _NAME = 211;
		public static readonly int _NO = 212;
		public static readonly int _NOATOMICUPSERT = 213;
		public static readonly int _NOBOM = 214;
		public static readonly int _NOEJECT = 215;
		public static readonly int _NOMONITOR = 216;
		public static readonly int _NODROP = 217;
		public static readonly int _NONE = 218;
		public static readonly int _NOSTOP = 219;
		public static readonly int _NOSPL = 220;
		public static readonly int _NOT = 221;
		public static readonly int _NOTIFY = 222;
		public static readonly int _NOTIMERPROCESS = 223;
		public static readonly int _NULL = 224;
		public static readonly int _NULLIF = 225;
		public static readonly int _NULLS = 226;
		public static readonly int _ODBC = 227;
		public static readonly int _OF = 228;
		public static readonly int _OFF = 229;
		public static readonly int _OMIT = 230;
		public static readonly int _ON = 231;
		public static readonly int _OPERATOR = 232;
		public static readonly int _OPTIONAL = 233;
		public static readonly int _OR = 234;
		public static readonly int _OS = 235;
		public static readonly int _OUT_DIR = 236;
		public static readonly int _OUTFILE = 237;
		public static readonly int _OUTMOD = 238;
		public static readonly int _OUTPUT = 239;
		public static readonly int _PACK = 240;
		public static readonly int _PACKMAXIMUM = 241;
		public static readonly int _PAGEBREAK = 242;
		public static readonly int _PAGELENGTH = 243;
		public static readonly int _PARTITION = 244;
		public static readonly int _PAUSE = 245;
		public static readonly int _PREPAREMODE = 246;
		public static readonly int _PRODUCER = 247;
		public static readonly int _QUERY = 248;
		public static readonly int _QUEUE = 249;
		public static readonly int _QUEUETABLE = 250;
		public static readonly int _QUIET = 251;
		public static readonly int _QUIT = 252;
		public static readonly int _QUOTE = 253;
		public static readonly int _RATE = 254;
		public static readonly int _RBRACK = 255;
		public static readonly int _RC = 256;
		public static readonly int _RECORD = 257;
		public static readonly int _RECORDLENGTH = 258;
		public static readonly int _RECORDMODE = 259;
		public static readonly int _RECS = 260;
		public static readonly int _RELEASE = 261;
		public static readonly int _REMARK = 262;
		public static readonly int _REPEAT = 263;
		public static readonly int _REPEATSTOP = 264;
		public static readonly int _REPORT = 265;
		public static readonly int _REPORTALIGN = 266;
		public static readonly int _REQBUFLEN = 267;
		public static readonly int _RESET = 268;
		public static readonly int _RESPBUFLEN = 269;
		public static readonly int _RETCANCEL = 270;
		public static readonly int _RETLIMIT = 271;
		public static readonly int _RETRY = 272;
		public static readonly int _RETRYTIMES = 273;
		public static readonly int _ROBUST = 274;
		public static readonly int _ROUTE = 275;
		public static readonly int _ROW = 276;
		public static readonly int _ROWS = 277;
		public static readonly int _RPAR = 278;
		public static readonly int _RTITLE = 279;
		public static readonly int _RUN = 280;
		public static readonly int _SCHEMA = 281;
		public static readonly int _SCHEMAMAPPER = 282;
		public static readonly int _SELECT = 283;
		public static readonly int _SELECTOR = 284;
		public static readonly int _SEMICOLON = 285;
		public static readonly int _SEPARATOR = 286;
		public static readonly int _SERIALIZE = 287;
		public static readonly int _SERIALIZEON = 288;
		public static readonly int _SESSION = 289;
		public static readonly int _SESSIONS = 290;
		public static readonly int _SET = 291;
		public static readonly int _SEVERITY = 292;
		public static readonly int _SHOW = 293;
		public static readonly int _SIDETITLES = 294;
		public static readonly int _SKIP = 295;
		public static readonly int _SKIPDOUBLE = 296;
		public static readonly int _SKIPLINE = 297;
		public static readonly int _SLASH = 298;
		public static readonly int _SLEEP = 299;
		public static readonly int _SPL = 300;
		public static readonly int _SQLFLAG = 301;
		public static readonly int _STANDALONE = 302;
		public static readonly int _STATEMENTINDEPENDENCE = 303;
		public static readonly int _STEP = 304;
		public static readonly int _STDERR = 305;
		public static readonly int _STDOUT = 306;
		public static readonly int _STREAM = 307;
		public static readonly int _SUPPORT = 308;
		public static readonly int _SUPPRESS = 309;
		public static readonly int _SYSTEM = 310;
		public static readonly int _S_SYSTEM = 311;
		public static readonly int _SYSTEMRETURNCODE = 312;
		public static readonly int _TABLE = 313;
		public static readonly int _TABLES = 314;
		public static readonly int _TABLEWAIT = 315;
		public static readonly int _TDP = 316;
		public static readonly int _TENACITY = 317;
		public static readonly int _TEXT = 318;
		public static readonly int _THEN = 319;
		public static readonly int _THRU = 320;
		public static readonly int _TIMEMSG = 321;
		public static readonly int _TITLEDASHES = 322;
		public static readonly int _TITLES = 323;
		public static readonly int _TMSMMSG = 324;
		public static readonly int _TO_ = 325;
		public static readonly int _TOTCOLS = 326;
		public static readonly int _TRAILING = 327;
		public static readonly int _TRANS = 328;
		public static readonly int _TRANSACTION = 329;
		public static readonly int _TRIM = 330;
		public static readonly int _TRIMTRAILINGSPACES = 331;
		public static readonly int _TSO = 332;
		public static readonly int _TYPE = 333;
		public static readonly int _TWORESPBUFS = 334;
		public static readonly int _ULTRA = 335;
		public static readonly int _UNDERLINE = 336;
		public static readonly int _UNFORMAT = 337;
		public static readonly int _UNFORMATTED = 338;
		public static readonly int _UNICODE = 339;
		public static readonly int _UNION = 340;
		public static readonly int _UNKNOWN = 341;
		public static readonly int _UPD = 342;
		public static readonly int _UPDATE = 343;
		public static readonly int _UPS = 344;
		public static readonly int _UPSERT = 345;
		public static readonly int _USE = 346;
		public static readonly int _USING = 347;
		public static readonly int _USINGEXTENSION = 348;
		public static readonly int _VAR = 349;
		public static readonly int _VARCHAR = 350;
		public static readonly int _VARIABLE = 351;
		public static readonly int _VARTEXT = 352;
		public static readonly int _VERSION = 353;
		public static readonly int _VERSIONS = 354;
		public static readonly int _VIA = 355;
		public static readonly int _WARNINGCODE = 356;
		public static readonly int _WHEN = 357;
		public static readonly int _WHERE = 358;
		public static readonly int _WIDTH = 359;
		public static readonly int _WITH = 360;
		public static readonly int _WORKTABLES = 361;
		/// <summary>
		/// _YES is the last keyword twin. Like the constants, the twins skip 363 and go on at 364.
		/// </summary>
		public static readonly int _YES = 362;
		public static readonly int _LINECOMMENT = 364;
		public static readonly int _SPECIALWHITESPACECOMMENT = 365;
		/// <summary>
		/// Extent equals 365, the highest kind in the numbered run, which matches
		/// SPECIALWHITESPACECOMMENT. It excludes the three comment kinds at 20000 and up and has no
		/// internal constant counterpart. A kind added above 365 without raising Extent would lie
		/// outside the range Extent describes.
		/// </summary>
		public static readonly int Extent = 365;
	} // Tokens
}
