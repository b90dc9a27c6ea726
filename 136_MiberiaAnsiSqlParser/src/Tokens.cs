#pragma warning disable

namespace Miberia.AnsiSql.Parser
{
/// <summary>
/// Declares no methods and no instance state; every member is const or static, so callers reach it
/// through the type name, as Tokens.SELECT from code in this assembly or Tokens._SELECT from any
/// caller. The class is neither static nor sealed, so it can still be instantiated or derived from,
/// but an instance carries nothing.
/// </summary>
public class Tokens
    {
    /// <summary>
    /// The five kinds from DOUBLELT to LINECOMMENT take 20000-20004, far above Extent (688), so
    /// they cannot collide with any other kind here, and a test such as kind &lt;= Extent excludes
    /// them. None of them has a public underscore twin, so code outside this assembly cannot name
    /// them directly unless it is granted access to internals.
    /// </summary>
    internal const int DOUBLELT = 20000;
    internal const int DOUBLEGT = 20001;
    /// <summary>
    /// BLOCKCOMMENT (20002) and BLOCKCOMMENTPART (20003) are separate kinds, so a check against one
    /// does not accept the other; code that treats both alike has to test both values or the
    /// interval 20002-20003.
    /// </summary>
    internal const int BLOCKCOMMENT = 20002;
    internal const int BLOCKCOMMENTPART = 20003;
    /// <summary>
    /// NEXT_TOKEN_KIND is computed as LINECOMMENT + 1, giving 20005. A kind added after this one at
    /// 20005 would share its number with NEXT_TOKEN_KIND unless that expression is moved to the new
    /// last entry.
    /// </summary>
    internal const int LINECOMMENT = 20004;
    /// <summary>
    /// EOF is 0, the default value of int, so an int kind field or array element that was never
    /// assigned reads as EOF; any other kind given 0 would be indistinguishable from it.
    /// </summary>
    internal const int EOF = 0;
    /// <summary>
    /// IDENT through NAMEREPLACEMENT hold 1-11 and sit between EOF and the first word-named kind at
    /// 12, so the test kind &gt;= 1 &amp;&amp; kind &lt;= 11 selects exactly these eleven.
    /// </summary>
    internal const int IDENT = 1;
    internal const int DOLLARIDENT = 2;
    internal const int QUOTEDIDENTIFIER = 3;
    internal const int QUOTEDMULTILINEIDENTIFIER = 4;
    /// <summary>
    /// UESCAPEIDENTIFIER (5) and UESCAPE (580) are unrelated numbers in different blocks; a check
    /// for one never matches the other.
    /// </summary>
    internal const int UESCAPEIDENTIFIER = 5;
    internal const int INTCON = 6;
    internal const int REALCON = 7;
    /// <summary>
    /// STRINGCON (8), NSTRING (9) and STRING (525) are three distinct kinds, the first two adjacent
    /// in the low block and the third in the word block.
    /// </summary>
    internal const int STRINGCON = 8;
    internal const int NSTRING = 9;
    internal const int BTICKIDENT = 10;
    internal const int NAMEREPLACEMENT = 11;
    /// <summary>
    /// The word-named block starts here at 12 and ends with ZONE at 628, one number per declaration
    /// with none skipped, so kind &gt;= 12 &amp;&amp; kind &lt;= 628 covers exactly 617 kinds.
    /// Members with one- or two-letter names fall inside this block and are numbered in sequence
    /// like the rest.
    /// </summary>
    internal const int A = 12;
    internal const int ABSENT = 13;
    internal const int ABSOLUTE = 14;
    internal const int ACCESS = 15;
    internal const int ACTION = 16;
    internal const int ADA = 17;
    internal const int ADD = 18;
    internal const int ADMIN = 19;
    internal const int AFTER = 20;
    internal const int ALLOCATE = 21;
    internal const int ALTER = 22;
    internal const int ALWAYS = 23;
    internal const int ANALYZE = 24;
    /// <summary>
    /// The public twin of ANY_ is _ANY_: the leading underscore is prepended to the name as it
    /// stands, and the trailing one is kept. The same pattern holds for CHARACTERS_, COPY_, END_,
    /// FROM_, IF_, IGNORE_, NESTED_ and TO_, so a search for the twin of any of them must include
    /// both underscores.
    /// </summary>
    internal const int ANY_ = 25;
    internal const int APPLY = 26;
    internal const int ARRAY = 27;
    internal const int ARRAY_AGG = 28;
    internal const int ARE = 29;
    internal const int AS = 30;
    internal const int ASC = 31;
    internal const int ASCII = 32;
    internal const int ASENSITIVE = 33;
    internal const int ASSERTION = 34;
    internal const int AT = 35;
    internal const int ATOMIC = 36;
    internal const int ATTACH = 37;
    internal const int ATTRIBUTE = 38;
    internal const int ATTRIBUTES = 39;
    /// <summary>
    /// Numbers follow the order of declaration, which is not strictly alphabetical: ASYMMETRIC (40)
    /// comes after ATTRIBUTES (39), and similar cases recur below. Code cannot find a kind by
    /// binary search over names in numeric order, nor assume that alphabetical neighbours have
    /// consecutive numbers.
    /// </summary>
    internal const int ASYMMETRIC = 40;
    internal const int AUTHORIZATION = 41;
    internal const int AVG = 42;
    internal const int AVRO = 43;
    internal const int BACKUP = 44;
    internal const int BEFORE = 45;
    internal const int BEGIN = 46;
    internal const int BERNOULLI = 47;
    internal const int BETWEEN = 48;
    internal const int BIGINT = 49;
    internal const int BINARY = 50;
    internal const int BIT = 51;
    internal const int BLOB = 52;
    internal const int BOOL = 53;
    internal const int BOOLEAN = 54;
    internal const int BOTH = 55;
    internal const int BREADTH = 56;
    internal const int BREAK = 57;
    internal const int BUILD = 58;
    internal const int BUSINESS_TIME = 59;
    internal const int BY = 60;
    internal const int BYTEINT = 61;
    internal const int C = 62;
    internal const int CACHE = 63;
    internal const int CALL = 64;
    internal const int CALLED = 65;
    internal const int CASCADE = 66;
    internal const int CASCADED = 67;
    internal const int CASE = 68;
    internal const int CAST = 69;
    internal const int CATALOG = 70;
    internal const int CATALOG_NAME = 71;
    internal const int CHAIN = 72;
    internal const int CHANGE_TRACKING = 73;
    /// <summary>
    /// CHAR (74), CHAR_LARGE_OBJECT (75), CHAR_VARYING (76), CHARACTER (77), CHARACTERS_ (78),
    /// CHARACTER_LENGTH (79) and CHAR_LENGTH (80) are seven distinct, contiguous kinds.
    /// CHARACTERISTICS (81) and CHECK (82) follow at once, so a range test meant for these seven
    /// must stop at 80.
    /// </summary>
    internal const int CHAR = 74;
    internal const int CHAR_LARGE_OBJECT = 75;
    internal const int CHAR_VARYING = 76;
    internal const int CHARACTER = 77;
    internal const int CHARACTERS_ = 78;
    internal const int CHARACTER_LENGTH = 79;
    internal const int CHAR_LENGTH = 80;
    internal const int CHARACTERISTICS = 81;
    internal const int CHECK = 82;
    internal const int CLASS_ORIGIN = 83;
    internal const int CLOB = 84;
    internal const int CLONE = 85;
    internal const int CLOSE = 86;
    internal const int CLUSTER = 87;
    internal const int COBOL = 88;
    /// <summary>
    /// CONDITION_IDENTIFIER (89) sits between COBOL (88) and COLLATE (90), far from CONDITIONAL
    /// (104), CONDITION (105) and CONDITION_NUMBER (106), so the CONDITION-named kinds do not form
    /// one numeric run.
    /// </summary>
    internal const int CONDITION_IDENTIFIER = 89;
    internal const int COLLATE = 90;
    internal const int COLLATION = 91;
    internal const int COLLECT = 92;
    internal const int COLUMN = 93;
    internal const int COLUMNS = 94;
    internal const int COLUMN_NAME = 95;
    internal const int COMMAND_FUNCTION = 96;
    internal const int COMMAND_FUNCTION_CODE = 97;
    internal const int COMMENT = 98;
    internal const int COMMIT = 99;
    internal const int COMMITTED = 100;
    internal const int COMPATIBLE = 101;
    internal const int COMPRESSION = 102;
    internal const int COMPUTE = 103;
    internal const int CONDITIONAL = 104;
    internal const int CONDITION = 105;
    internal const int CONDITION_NUMBER = 106;
    internal const int CONNECT = 107;
    internal const int CONNECTION = 108;
    internal const int CONNECTION_NAME = 109;
    internal const int CONSTRAINT = 110;
    internal const int CONSTRAINT_CATALOG = 111;
    internal const int CONSTRAINT_NAME = 112;
    internal const int CONSTRAINT_SCHEMA = 113;
    internal const int CONSTRAINTS = 114;
    internal const int CONSTRUCTOR = 115;
    internal const int CONTINUE = 116;
    internal const int CONVERT = 117;
    internal const int CORRESPONDING = 118;
    internal const int COST = 119;
    internal const int COPY_ = 120;
    internal const int COUNT = 121;
    internal const int CREATE = 122;
    internal const int CROSS = 123;
    internal const int CSV = 124;
    internal const int CUBE = 125;
    internal const int CUME_DIST = 126;
    internal const int CURRENT = 127;
    internal const int CURRENT_CATALOG = 128;
    internal const int CURRENT_DATE = 129;
    internal const int CURRENT_MEMBER = 130;
    internal const int CURRENT_PATH = 131;
    internal const int CURRENT_ROLE = 132;
    internal const int CURRENT_SCHEMA = 133;
    internal const int CURRENT_TIME = 134;
    internal const int CURRENT_TIMESTAMP = 135;
    internal const int CURRENT_USER = 136;
    internal const int CURSOR = 137;
    internal const int CURSOR_NAME = 138;
    internal const int CYCLE = 139;
    internal const int DATA = 140;
    internal const int DATABASE = 141;
    internal const int DATE = 142;
    internal const int DATETIME = 143;
    /// <summary>
    /// DAY (144) and DAYS (145) are separate adjacent kinds. The same holds for HOUR/HOURS
    /// (242/243), MICROSECOND/MICROSECONDS (322/323), MILLISECOND/MILLISECONDS (324/325),
    /// MINUTE/MINUTES (328/329), MONTH/MONTHS (335/336), SECOND/SECONDS (489/490), WEEK/WEEKS
    /// (610/611) and YEAR/YEARS (626/627). A comparison against the singular value never accepts
    /// the plural.
    /// </summary>
    internal const int DAY = 144;
    internal const int DAYS = 145;
    internal const int DEALLOCATE = 146;
    /// <summary>
    /// DEC (147), DECFLOAT (148) and DECIMAL (149) are distinct kinds, and NUMERIC (367) and NUMBER
    /// (368) lie in a different part of the range, so no single interval groups all five.
    /// </summary>
    internal const int DEC = 147;
    internal const int DECFLOAT = 148;
    internal const int DECIMAL = 149;
    internal const int DECLARE = 150;
    internal const int DEFAULT = 151;
    internal const int DEFAULTS = 152;
    internal const int DEFERRABLE = 153;
    internal const int DEFERRED = 154;
    internal const int DEFINER = 155;
    internal const int DEFINITION = 156;
    /// <summary>
    /// DEBUG (157) follows DEFINITION (156) rather than standing before DEFAULT, and DEPTH (166)
    /// follows DETERMINISTIC (165); in both places numeric and alphabetical order part.
    /// </summary>
    internal const int DEBUG = 157;
    internal const int DELETE = 158;
    internal const int DELTA = 159;
    internal const int DENSE_RANK = 160;
    internal const int DESC = 161;
    internal const int DESCRIBE = 162;
    internal const int DESCRIPTOR = 163;
    internal const int DETACH = 164;
    internal const int DETERMINISTIC = 165;
    internal const int DEPTH = 166;
    internal const int DIAGNOSTICS = 167;
    internal const int DISABLE = 168;
    internal const int DISABLED = 169;
    internal const int DISCONNECT = 170;
    internal const int DISPATCH = 171;
    internal const int DISTINCT = 172;
    internal const int DO = 173;
    internal const int DOMAIN = 174;
    internal const int DOUBLE = 175;
    internal const int DYNAMIC = 176;
    internal const int DYNAMIC_FUNCTION = 177;
    internal const int DYNAMIC_FUNCTION_CODE = 178;
    internal const int EACH = 179;
    /// <summary>
    /// EXTERNAL (180) is numbered between EACH (179) and DROP (181), so it lies among the D- and
    /// early E-names rather than beside EXTRACT (201).
    /// </summary>
    internal const int EXTERNAL = 180;
    internal const int DROP = 181;
    internal const int ELEMENT = 182;
    internal const int ELSE = 183;
    /// <summary>
    /// ELSEIF (184) and ELSIF (185) are two kinds with separate numbers; code that accepts either
    /// spelling must check both.
    /// </summary>
    internal const int ELSEIF = 184;
    internal const int ELSIF = 185;
    internal const int EMPTY = 186;
    internal const int ENABLE = 187;
    internal const int ENABLED = 188;
    internal const int END_ = 189;
    internal const int ENFORCED = 190;
    internal const int ERROR = 191;
    internal const int ESCAPE = 192;
    internal const int EXCEPTION = 193;
    internal const int EXCLUDE = 194;
    internal const int EXCLUDING = 195;
    internal const int EXEC = 196;
    internal const int EXECUTE = 197;
    internal const int EXISTS = 198;
    internal const int EXIT = 199;
    internal const int EXPRESSION = 200;
    internal const int EXTRACT = 201;
    internal const int EVERY = 202;
    internal const int FALSE = 203;
    internal const int FETCH = 204;
    internal const int FILE = 205;
    internal const int FILTER = 206;
    internal const int FINAL = 207;
    internal const int FIRST = 208;
    internal const int FIRST_VALUE = 209;
    internal const int FLAG = 210;
    /// <summary>
    /// FLOAT (211), FLOAT4 (212) and FLOAT8 (213) are three kinds in a row. INT (266), INTEGER
    /// (267) and INT8 (271) are three kinds that are not in a row, with INTERSECTION, INTERVAL and
    /// INTO at 268-270 between them, so a range 266-271 would also accept those three.
    /// </summary>
    internal const int FLOAT = 211;
    internal const int FLOAT4 = 212;
    internal const int FLOAT8 = 213;
    internal const int FOLLOWING = 214;
    internal const int FOR = 215;
    internal const int FORCE = 216;
    internal const int FOREIGN = 217;
    internal const int FORTRAN = 218;
    internal const int FORMAT = 219;
    internal const int FOUND = 220;
    internal const int FROM_ = 221;
    internal const int FUNCTION = 222;
    internal const int FULL = 223;
    internal const int FUSION = 224;
    internal const int GENERAL = 225;
    internal const int GENERATED = 226;
    internal const int GEOGRAPHY = 227;
    internal const int GEOMETRY = 228;
    internal const int GET = 229;
    internal const int GLOBAL = 230;
    internal const int GOTO = 231;
    internal const int GRANT = 232;
    internal const int GRANTED = 233;
    internal const int GROUP = 234;
    internal const int GROUPING = 235;
    internal const int GROUPS = 236;
    internal const int HANDLER = 237;
    internal const int HASH = 238;
    internal const int HAVING = 239;
    internal const int HIERARCHY = 240;
    internal const int HOLD = 241;
    internal const int HOUR = 242;
    internal const int HOURS = 243;
    internal const int IDENTITY = 244;
    internal const int IF_ = 245;
    internal const int IGNORE_ = 246;
    internal const int IMMEDIATE = 247;
    internal const int IMMEDIATELY = 248;
    internal const int IMMUTABLE = 249;
    internal const int IN = 250;
    internal const int INCLUDE = 251;
    internal const int INCLUDING = 252;
    internal const int INCREMENT = 253;
    internal const int INDEX = 254;
    internal const int INLINE = 255;
    internal const int INOUT = 256;
    internal const int INDICATOR = 257;
    internal const int INITIALLY = 258;
    internal const int INNER = 259;
    internal const int INPUT = 260;
    internal const int INSENSITIVE = 261;
    internal const int INSERT = 262;
    internal const int INSTANCE = 263;
    internal const int INSTANTIABLE = 264;
    internal const int INSTEAD = 265;
    internal const int INT = 266;
    internal const int INTEGER = 267;
    internal const int INTERSECTION = 268;
    internal const int INTERVAL = 269;
    internal const int INTO = 270;
    internal const int INT8 = 271;
    internal const int INVOKER = 272;
    internal const int IS = 273;
    internal const int ISOLATION = 274;
    internal const int ITERATE = 275;
    internal const int JOIN = 276;
    internal const int JSON = 277;
    internal const int JSON_TABLE = 278;
    internal const int KEEP = 279;
    internal const int KEY = 280;
    internal const int KEYS = 281;
    internal const int LAG = 282;
    internal const int LATERAL = 283;
    internal const int LATEST = 284;
    /// <summary>
    /// LANGUAGE (285) is numbered after LATERAL (283) and LATEST (284), though it sorts before
    /// both.
    /// </summary>
    internal const int LANGUAGE = 285;
    internal const int LARGE = 286;
    internal const int LAST = 287;
    internal const int LAST_VALUE = 288;
    internal const int LEAD = 289;
    internal const int LEADING = 290;
    internal const int LEAVE = 291;
    internal const int LEFT = 292;
    internal const int LENGTH = 293;
    internal const int LEVEL = 294;
    internal const int LIMIT = 295;
    internal const int LISTAGG = 296;
    internal const int LOCAL = 297;
    internal const int LOCALTIME = 298;
    internal const int LOCALTIMESTAMP = 299;
    internal const int LOCATION = 300;
    internal const int LOCATOR = 301;
    internal const int LOG = 302;
    internal const int LOGON = 303;
    internal const int LONG = 304;
    internal const int LOOP = 305;
    internal const int LOWER = 306;
    internal const int M = 307;
    internal const int MANIFEST = 308;
    /// <summary>
    /// MASTER (309) precedes MAP (310) by number, though it sorts after it.
    /// </summary>
    internal const int MASTER = 309;
    internal const int MAP = 310;
    internal const int MATCH = 311;
    internal const int MATCHED = 312;
    internal const int MATERIALIZED = 313;
    internal const int MAX = 314;
    internal const int MAXVALUE = 315;
    internal const int MEMBER = 316;
    internal const int MERGE = 317;
    internal const int MESSAGE_LENGTH = 318;
    internal const int MESSAGE_OCTET_LENGTH = 319;
    internal const int MESSAGE_TEXT = 320;
    internal const int METHOD = 321;
    internal const int MICROSECOND = 322;
    internal const int MICROSECONDS = 323;
    internal const int MILLISECOND = 324;
    internal const int MILLISECONDS = 325;
    internal const int MIN = 326;
    /// <summary>
    /// MINUSSET (327) in the word block and MINUS (665) in the upper block are different kinds, 338
    /// apart.
    /// </summary>
    internal const int MINUSSET = 327;
    internal const int MINUTE = 328;
    internal const int MINUTES = 329;
    internal const int MINVALUE = 330;
    internal const int MOD = 331;
    internal const int MODIFIES = 332;
    internal const int MODIFY = 333;
    internal const int MODULE = 334;
    internal const int MONTH = 335;
    internal const int MONTHS = 336;
    internal const int MOVE = 337;
    internal const int MULTISET = 338;
    internal const int MUMPS = 339;
    internal const int NAME = 340;
    internal const int NAMES = 341;
    internal const int NATIONAL = 342;
    internal const int NATURAL = 343;
    internal const int NCHAR = 344;
    internal const int NCLOB = 345;
    internal const int NESTED_ = 346;
    internal const int NEVER = 347;
    internal const int NEW = 348;
    internal const int NEXT = 349;
    internal const int NFC = 350;
    internal const int NFD = 351;
    internal const int NFKC = 352;
    internal const int NFKD = 353;
    internal const int NO = 354;
    internal const int NOCACHE = 355;
    internal const int NOCYCLE = 356;
    internal const int NOMAXVALUE = 357;
    internal const int NOMINVALUE = 358;
    internal const int NONE = 359;
    /// <summary>
    /// NORELY (360) precedes NOORDER (361), and NULLIF (366) follows NULLS (365), so these N-names
    /// also depart from alphabetical order.
    /// </summary>
    internal const int NORELY = 360;
    internal const int NOORDER = 361;
    internal const int NORMALIZE = 362;
    internal const int NORMALIZED = 363;
    internal const int NULL = 364;
    internal const int NULLS = 365;
    internal const int NULLIF = 366;
    internal const int NUMERIC = 367;
    internal const int NUMBER = 368;
    internal const int NVARCHAR = 369;
    internal const int OCTETS = 370;
    internal const int OCTET_LENGTH = 371;
    internal const int OBJECT = 372;
    internal const int OF = 373;
    internal const int OFF = 374;
    internal const int OFFSET = 375;
    internal const int OLD = 376;
    internal const int OMIT = 377;
    internal const int ON = 378;
    internal const int ONLY = 379;
    internal const int OPEN = 380;
    internal const int OPTION = 381;
    internal const int ORC = 382;
    internal const int ORDER = 383;
    internal const int ORDINALITY = 384;
    internal const int OTHERS = 385;
    /// <summary>
    /// OUTER (386) precedes OUT (387), OWNER (394) precedes OVERWRITE (395), and OBJECT (372)
    /// follows OCTETS (370) and OCTET_LENGTH (371).
    /// </summary>
    internal const int OUTER = 386;
    internal const int OUT = 387;
    internal const int OUTPUT = 388;
    internal const int OVER = 389;
    internal const int OVERFLOW = 390;
    internal const int OVERLAPS = 391;
    internal const int OVERLAY = 392;
    internal const int OVERRIDING = 393;
    internal const int OWNER = 394;
    internal const int OVERWRITE = 395;
    internal const int PAD = 396;
    internal const int PARALLEL = 397;
    internal const int PARAMETER = 398;
    internal const int PARAMETERS = 399;
    internal const int PARAMETER_MODE = 400;
    internal const int PARAMETER_NAME = 401;
    internal const int PARAMETER_ORDINAL_POSITION = 402;
    internal const int PARQUET = 403;
    internal const int PARTIAL = 404;
    internal const int PARTITION = 405;
    internal const int PARTITIONS = 406;
    internal const int PATH = 407;
    /// <summary>
    /// PATH (407) comes before PASCAL (408) and PASSING (409). POLICY (410) and POSITION (411) come
    /// before PERCENT (412), and PRECISION (417) sits among the PERC-names ahead of PERIOD (418),
    /// so the P-names are interleaved rather than sorted.
    /// </summary>
    internal const int PASCAL = 408;
    internal const int PASSING = 409;
    internal const int POLICY = 410;
    internal const int POSITION = 411;
    internal const int PERCENT = 412;
    /// <summary>
    /// PERC_RANK (413) and PERCENT_RANK (414) are separate kinds, and both differ from PERCENT
    /// (412) in the word block and PERC (672) in the upper block.
    /// </summary>
    internal const int PERC_RANK = 413;
    internal const int PERCENT_RANK = 414;
    internal const int PERCENTILE_CONT = 415;
    internal const int PERCENTILE_DISC = 416;
    internal const int PRECISION = 417;
    internal const int PERIOD = 418;
    internal const int PIVOT = 419;
    internal const int PLACING = 420;
    internal const int PLI = 421;
    internal const int PRECEDING = 422;
    internal const int PREPARE = 423;
    internal const int PRESERVE = 424;
    internal const int PRIMARY = 425;
    internal const int PRIOR = 426;
    internal const int PRIVILEGES = 427;
    internal const int PROCEDURE = 428;
    internal const int PROFILE = 429;
    internal const int PUBLIC = 430;
    internal const int PURGE = 431;
    internal const int QUALIFY = 432;
    internal const int QUARTER = 433;
    internal const int QUERY = 434;
    internal const int QUEUE = 435;
    internal const int QUOTES = 436;
    internal const int RAISE = 437;
    /// <summary>
    /// RANK (438) is numbered before RANGE (439), the reverse of their alphabetical order.
    /// </summary>
    internal const int RANK = 438;
    internal const int RANGE = 439;
    internal const int READ = 440;
    internal const int READS = 441;
    internal const int REAL = 442;
    internal const int RECURSIVE = 443;
    internal const int REF = 444;
    internal const int REFERENCE = 445;
    internal const int REFERENCES = 446;
    internal const int REFERENCING = 447;
    internal const int REFRESH = 448;
    internal const int RELATIVE = 449;
    internal const int RELY = 450;
    internal const int RENAME = 451;
    internal const int REPEAT = 452;
    internal const int REPEATABLE = 453;
    internal const int REPLACE = 454;
    internal const int RESIGNAL = 455;
    internal const int RESOURCE = 456;
    internal const int RESPECT = 457;
    internal const int RESTART = 458;
    internal const int RESTRICT = 459;
    internal const int RESULT = 460;
    internal const int RETRIEVE = 461;
    internal const int RETURN = 462;
    internal const int RETURNED_SQLSTATE = 463;
    internal const int RETURNING = 464;
    internal const int RETURNS = 465;
    internal const int REVERSE = 466;
    internal const int REVOKE = 467;
    internal const int RIGHT = 468;
    internal const int RLIKE = 469;
    internal const int ROLE = 470;
    internal const int ROLLBACK = 471;
    internal const int ROLLUP = 472;
    internal const int ROUTINE = 473;
    internal const int ROUTINE_CATALOG = 474;
    internal const int ROUTINE_NAME = 475;
    internal const int ROUTINE_SCHEMA = 476;
    /// <summary>
    /// ROW_NUMBER (477) precedes ROW (478), with ROW_COUNT (479) and ROWS (480) after, so 477-480
    /// holds the four ROW-names but not in name order.
    /// </summary>
    internal const int ROW_NUMBER = 477;
    internal const int ROW = 478;
    internal const int ROW_COUNT = 479;
    internal const int ROWS = 480;
    internal const int SAVEPOINT = 481;
    internal const int SCALAR = 482;
    internal const int SCALE = 483;
    internal const int SCHEMA = 484;
    internal const int SCHEMA_NAME = 485;
    internal const int SCOPE = 486;
    internal const int SCROLL = 487;
    internal const int SEARCH = 488;
    internal const int SECOND = 489;
    internal const int SECONDS = 490;
    internal const int SECTION = 491;
    internal const int SECURITY = 492;
    internal const int SELECT = 493;
    internal const int SENSITIVE = 494;
    internal const int SEQUENCE = 495;
    internal const int SERIALIZABLE = 496;
    internal const int SERVER = 497;
    internal const int SERVER_NAME = 498;
    internal const int SESSION = 499;
    internal const int SESSION_USER = 500;
    internal const int SET = 501;
    internal const int SETS = 502;
    internal const int SHOW = 503;
    internal const int SIGNAL = 504;
    internal const int SIMPLE = 505;
    internal const int SIZE = 506;
    internal const int SKIP = 507;
    internal const int SMALLINT = 508;
    internal const int SOME = 509;
    internal const int SOURCE = 510;
    internal const int SPACE = 511;
    internal const int SPECIFIC = 512;
    internal const int SPECIFICATION = 513;
    internal const int SPECIFIC_NAME = 514;
    internal const int SQL = 515;
    internal const int SQLCODE = 516;
    internal const int SQLEXCEPTION = 517;
    internal const int SQLSTATE = 518;
    internal const int SQLWARNING = 519;
    internal const int START = 520;
    internal const int STATEMENT = 521;
    internal const int STATIC = 522;
    internal const int STATISTICS = 523;
    internal const int STRICT = 524;
    internal const int STRING = 525;
    internal const int STRUCT = 526;
    internal const int STYLE = 527;
    internal const int SUBMULTISET = 528;
    internal const int SUBSTRING = 529;
    internal const int SUM = 530;
    /// <summary>
    /// SUM (530) precedes STDDEV_POP (531) and STDDEV_SAMP (532), and SUBCLASS_ORIGIN (533) comes
    /// after them, apart from SUBMULTISET (528) and SUBSTRING (529).
    /// </summary>
    internal const int STDDEV_POP = 531;
    internal const int STDDEV_SAMP = 532;
    internal const int SUBCLASS_ORIGIN = 533;
    internal const int SYMMETRIC = 534;
    internal const int SYNONYM = 535;
    internal const int SYSTEM = 536;
    internal const int SYSTEM_TIME = 537;
    internal const int SYSTEM_USER = 538;
    internal const int TABLE = 539;
    internal const int TABLES = 540;
    internal const int TABLESAMPLE = 541;
    internal const int TABLESPACE = 542;
    internal const int TABLE_NAME = 543;
    internal const int TARGET = 544;
    /// <summary>
    /// TEMP (545) and TEMPORARY (547) are distinct kinds with TEMPLATE (546) between them, so a
    /// range test 545-547 would also accept TEMPLATE.
    /// </summary>
    internal const int TEMP = 545;
    internal const int TEMPLATE = 546;
    internal const int TEMPORARY = 547;
    internal const int TEXT = 548;
    internal const int THEN = 549;
    internal const int TIES = 550;
    internal const int TIME = 551;
    internal const int TIMESTAMP = 552;
    internal const int TIMESTAMP_LTZ = 553;
    internal const int TIMESTAMP_NTZ = 554;
    internal const int TIMESTAMPTZ = 555;
    internal const int TIMETZ = 556;
    internal const int TIMEZONE_HOUR = 557;
    internal const int TIMEZONE_MINUTE = 558;
    internal const int TINYINT = 559;
    internal const int TO_ = 560;
    internal const int TRAILING = 561;
    internal const int TRANSACTION = 562;
    internal const int TRANSACTION_ACTIVE = 563;
    internal const int TRANSACTIONS_COMMITTED = 564;
    internal const int TRANSACTIONS_ROLLED_BACK = 565;
    internal const int TRANSFORM = 566;
    internal const int TRANSLATE = 567;
    /// <summary>
    /// TRAN (568) follows TRANSLATE (567) and precedes TRANSLATION (569).
    /// </summary>
    internal const int TRAN = 568;
    internal const int TRANSLATION = 569;
    internal const int TREAT = 570;
    internal const int TRIGGER = 571;
    internal const int TRIGGER_CATALOG = 572;
    internal const int TRIGGER_NAME = 573;
    internal const int TRIGGER_SCHEMA = 574;
    internal const int TRIM = 575;
    internal const int TRUE = 576;
    internal const int TRUNCATE = 577;
    internal const int TRUSTED = 578;
    internal const int TYPE = 579;
    internal const int UESCAPE = 580;
    internal const int UNBOUNDED = 581;
    internal const int UNCOMMITTED = 582;
    internal const int UNCONDITIONAL = 583;
    internal const int UNDER = 584;
    internal const int UNDO = 585;
    internal const int UNIQUE = 586;
    internal const int UNKNOWN = 587;
    internal const int UNNEST = 588;
    internal const int UNTIL = 589;
    internal const int UNPIVOT = 590;
    internal const int UNSIGNED = 591;
    internal const int UPDATE = 592;
    internal const int USAGE = 593;
    internal const int USE = 594;
    internal const int USER = 595;
    internal const int USING = 596;
    internal const int VALUE = 597;
    internal const int VALUES = 598;
    internal const int VARIANT = 599;
    internal const int VARCHAR = 600;
    internal const int VARBINARY = 601;
    internal const int VARBYTE = 602;
    /// <summary>
    /// VAR_SAMP (603) and VAR_POP (604) follow VARBYTE (602), and VARYING (607) follows VERSIONING
    /// (606), so the VAR-names are not consecutive.
    /// </summary>
    internal const int VAR_SAMP = 603;
    internal const int VAR_POP = 604;
    internal const int VERSION = 605;
    internal const int VERSIONING = 606;
    internal const int VARYING = 607;
    internal const int VIEW = 608;
    internal const int VOLATILE = 609;
    internal const int WEEK = 610;
    internal const int WEEKS = 611;
    internal const int WHEN = 612;
    internal const int WHERE = 613;
    internal const int WHILE = 614;
    internal const int WINDOW = 615;
    internal const int WITH = 616;
    internal const int WITHIN = 617;
    internal const int WITHOUT = 618;
    internal const int WORK = 619;
    internal const int WRAPPER = 620;
    internal const int WRITE = 621;
    internal const int XML = 622;
    internal const int XMLNAMESPACES = 623;
    internal const int XMLQUERY = 624;
    internal const int XMLTABLE = 625;
    internal const int YEAR = 626;
    internal const int YEARS = 627;
    /// <summary>
    /// ZONE (628) closes the word block; the next number, 629, opens the upper block with ALL.
    /// </summary>
    internal const int ZONE = 628;
    /// <summary>
    /// From ALL (629) to UNION (686) the names run in nearly alphabetical order, with DOUBLEDOT
    /// (645) ahead of DOUBLEDOLLARSIGN (646). The block mixes words such as AND, CONTAINS, EXCEPT,
    /// LIKE, NOT, OR and UNION with symbol-named kinds such as COMMA, DOT and LPAR. So kind &gt;=
    /// 629 does not by itself mean a symbol, and kind &lt;= 628 does not cover every word.
    /// </summary>
    internal const int ALL = 629;
    internal const int AND = 630;
    internal const int ARROBA = 631;
    internal const int BITWISENOT = 632;
    internal const int CIRCUMFLEX = 633;
    /// <summary>
    /// COLON (634), COLONASSIGN (635) and DOUBLECOLON (644) are unrelated numbers despite the
    /// shared spelling. So are DOT (643) and DOUBLEDOT (645), and DOLLARSIGN (642),
    /// DOUBLEDOLLARSIGN (646) and DOLLARIDENT (2).
    /// </summary>
    internal const int COLON = 634;
    internal const int COLONASSIGN = 635;
    internal const int COMMA = 636;
    internal const int CONCAT = 637;
    internal const int CONTAINS = 638;
    internal const int CONTENT = 639;
    internal const int DEFERENCE = 640;
    internal const int DIF = 641;
    internal const int DOLLARSIGN = 642;
    internal const int DOT = 643;
    internal const int DOUBLECOLON = 644;
    internal const int DOUBLEDOT = 645;
    internal const int DOUBLEDOLLARSIGN = 646;
    /// <summary>
    /// EQ (647) and EQUALS (648) are two kinds, adjacent by number; a test for one never accepts
    /// the other.
    /// </summary>
    internal const int EQ = 647;
    internal const int EQUALS = 648;
    /// <summary>
    /// EXCEPT (649), INTERSECT (654) and UNION (686) sit in the upper block, while INTERSECTION
    /// (268) and MINUSSET (327) sit in the word block, so these names do not share one interval.
    /// </summary>
    internal const int EXCEPT = 649;
    internal const int EXCLAMATIONMARK = 650;
    /// <summary>
    /// GT (651), GTEQ (652), LT (663) and LTEQ (664) are in the upper block, while DOUBLEGT (20001)
    /// and DOUBLELT (20000) are in the internal block, so the GT- and LT-named kinds span two
    /// separate ranges.
    /// </summary>
    internal const int GT = 651;
    internal const int GTEQ = 652;
    internal const int ILIKE = 653;
    internal const int INTERSECT = 654;
    internal const int LBRACE = 655;
    internal const int LBRACK = 656;
    internal const int LBRACKTRI = 657;
    internal const int LIKE = 658;
    internal const int LIKE_REGEX = 659;
    internal const int LOGICALAND = 660;
    internal const int LOGICALOR = 661;
    internal const int LPAR = 662;
    internal const int LT = 663;
    internal const int LTEQ = 664;
    internal const int MINUS = 665;
    internal const int MODASSGN = 666;
    internal const int MORE = 667;
    internal const int NAMEDANNOTATION = 668;
    internal const int NOT = 669;
    internal const int NOTEQ = 670;
    /// <summary>
    /// AND (630) and LOGICALAND (660), OR (671) and LOGICALOR (661), and NOT (669) and NOTEQ (670)
    /// are separate kinds; each pair needs two comparisons if both are to be accepted.
    /// </summary>
    internal const int OR = 671;
    internal const int PERC = 672;
    internal const int PLUS = 673;
    internal const int PLUSASSGN = 674;
    internal const int PRECEDES = 675;
    internal const int QUESTIONMARK = 676;
    internal const int RBRACE = 677;
    internal const int RBRACK = 678;
    internal const int RBRACKTRI = 679;
    internal const int RPAR = 680;
    internal const int SCOLON = 681;
    internal const int SIMILAR = 682;
    internal const int SLASH = 683;
    internal const int SUCCEEDS = 684;
    internal const int TIMES = 685;
    /// <summary>
    /// UNION (686) is the last kind in the run that starts at 0. No constant in this file takes
    /// 687, and the next value used is 688.
    /// </summary>
    internal const int UNION = 686;
    /// <summary>
    /// Evaluates to 20005 once, during type initialization. Because it is static readonly rather
    /// than const, callers in other assemblies read the number at run time instead of copying it in
    /// at compile time, and it cannot be used as a case label. Its name lacks the underscore prefix
    /// of the public twins, and it has no internal const counterpart.
    /// </summary>
    public static readonly int NEXT_TOKEN_KIND = LINECOMMENT + 1;
    /// <summary>
    /// The public twins start here and repeat, in the same order, each number from 0 to 686 given
    /// to the internal consts above, beginning with _EOF at 0. They are separate literals rather
    /// than references such as _EOF = EOF, so changing a number in one block leaves the other as it
    /// was; after any edit, each _X must still equal X for the two views to agree.
    /// </summary>
    public static readonly int _EOF = 0;
    public static readonly int _IDENT = 1;
    public static readonly int _DOLLARIDENT = 2;
    public static readonly int _QUOTEDIDENTIFIER = 3;
    public static readonly int _QUOTEDMULTILINEIDENTIFIER = 4;
    public static readonly int _UESCAPEIDENTIFIER = 5;
    public static readonly int _INTCON = 6;
    public static readonly int _REALCON = 7;
    public static readonly int _STRINGCON = 8;
    public static readonly int _NSTRING = 9;
    public static readonly int _BTICKIDENT = 10;
    public static readonly int _NAMEREPLACEMENT = 11;
    /// <summary>
    /// _A (12) through _ZONE (628) mirror the word block, so outside code can apply the same
    /// interval test, _A &lt;= kind &amp;&amp; kind &lt;= _ZONE, that inside code writes with the
    /// consts.
    /// </summary>
    public static readonly int _A = 12;
    public static readonly int _ABSENT = 13;
    public static readonly int _ABSOLUTE = 14;
    public static readonly int _ACCESS = 15;
    public static readonly int _ACTION = 16;
    public static readonly int _ADA = 17;
    public static readonly int _ADD = 18;
    public static readonly int _ADMIN = 19;
    public static readonly int _AFTER = 20;
    public static readonly int _ALLOCATE = 21;
    public static readonly int _ALTER = 22;
    public static readonly int _ALWAYS = 23;
    public static readonly int _ANALYZE = 24;
    public static readonly int _ANY_ = 25;
    public static readonly int _APPLY = 26;
    public static readonly int _ARRAY = 27;
    public static readonly int _ARRAY_AGG = 28;
    public static readonly int _ARE = 29;
    public static readonly int _AS = 30;
    public static readonly int _ASC = 31;
    public static readonly int _ASCII = 32;
    public static readonly int _ASENSITIVE = 33;
    public static readonly int _ASSERTION = 34;
    public static readonly int _AT = 35;
    public static readonly int _ATOMIC = 36;
    public static readonly int _ATTACH = 37;
    public static readonly int _ATTRIBUTE = 38;
    public static readonly int _ATTRIBUTES = 39;
    public static readonly int _ASYMMETRIC = 40;
    public static readonly int _AUTHORIZATION = 41;
    public static readonly int _AVG = 42;
    public static readonly int _AVRO = 43;
    public static readonly int _BACKUP = 44;
    public static readonly int _BEFORE = 45;
    public static readonly int _BEGIN = 46;
    public static readonly int _BERNOULLI = 47;
    public static readonly int _BETWEEN = 48;
    public static readonly int _BIGINT = 49;
    public static readonly int _BINARY = 50;
    public static readonly int _BIT = 51;
    public static readonly int _BLOB = 52;
    public static readonly int _BOOL = 53;
    public static readonly int _BOOLEAN = 54;
    public static readonly int _BOTH = 55;
    public static readonly int _BREADTH = 56;
    public static readonly int _BREAK = 57;
    public static readonly int _BUILD = 58;
    public static readonly int _BUSINESS_TIME = 59;
    public static readonly int _BY = 60;
    public static readonly int _BYTEINT = 61;
    public static readonly int _C = 62;
    public static readonly int _CACHE = 63;
    public static readonly int _CALL = 64;
    public static readonly int _CALLED = 65;
    public static readonly int _CASCADE = 66;
    public static readonly int _CASCADED = 67;
    public static readonly int _CASE = 68;
    public static readonly int _CAST = 69;
    public static readonly int _CATALOG = 70;
    public static readonly int _CATALOG_NAME = 71;
    public static readonly int _CHAIN = 72;
    public static readonly int _CHANGE_TRACKING = 73;
    public static readonly int _CHAR = 74;
    public static readonly int _CHAR_LARGE_OBJECT = 75;
    public static readonly int _CHAR_VARYING = 76;
    public static readonly int _CHARACTER = 77;
    public static readonly int _CHARACTERS_ = 78; // not ALL
    public static readonly int _CHARACTER_LENGTH = 79;
    public static readonly int _CHAR_LENGTH = 80;
    public static readonly int _CHARACTERISTICS = 81;
    public static readonly int _CHECK = 82;
    public static readonly int _CLASS_ORIGIN = 83;
    public static readonly int _CLOB = 84;
    public static readonly int _CLONE = 85;
    public static readonly int _CLOSE = 86;
    public static readonly int _CLUSTER = 87;
    public static readonly int _COBOL = 88;
    public static readonly int _CONDITION_IDENTIFIER = 89;
    public static readonly int _COLLATE = 90;
    public static readonly int _COLLATION = 91;
    public static readonly int _COLLECT = 92;
    public static readonly int _COLUMN = 93;
    public static readonly int _COLUMNS = 94;
    public static readonly int _COLUMN_NAME = 95;
    public static readonly int _COMMAND_FUNCTION = 96;
    public static readonly int _COMMAND_FUNCTION_CODE = 97;
    public static readonly int _COMMENT = 98;
    public static readonly int _COMMIT = 99;
    public static readonly int _COMMITTED = 100;
    public static readonly int _COMPATIBLE = 101;
    public static readonly int _COMPRESSION = 102;
    public static readonly int _COMPUTE = 103;
    public static readonly int _CONDITIONAL = 104;
    public static readonly int _CONDITION = 105;
    public static readonly int _CONDITION_NUMBER = 106;
    public static readonly int _CONNECT = 107;
    public static readonly int _CONNECTION = 108;
    public static readonly int _CONNECTION_NAME = 109;
    public static readonly int _CONSTRAINT = 110;
    public static readonly int _CONSTRAINT_CATALOG = 111;
    public static readonly int _CONSTRAINT_NAME = 112;
    public static readonly int _CONSTRAINT_SCHEMA = 113;
    public static readonly int _CONSTRAINTS = 114;
    public static readonly int _CONSTRUCTOR = 115;
    public static readonly int _CONTINUE = 116;
    public static readonly int _CONVERT = 117;
    public static readonly int _CORRESPONDING = 118;
    public static readonly int _COST = 119;
    public static readonly int _COPY_ = 120; // its keyword but can be identifer
    public static readonly int _COUNT = 121;
    public static readonly int _CREATE = 122;
    public static readonly int _CROSS = 123;
    public static readonly int _CSV = 124;
    public static readonly int _CUBE = 125;
    public static readonly int _CUME_DIST = 126;
    public static readonly int _CURRENT = 127;
    public static readonly int _CURRENT_CATALOG = 128;
    public static readonly int _CURRENT_DATE = 129;
    public static readonly int _CURRENT_MEMBER = 130;
    public static readonly int _CURRENT_PATH = 131;
    public static readonly int _CURRENT_ROLE = 132;
    public static readonly int _CURRENT_SCHEMA = 133;
    public static readonly int _CURRENT_TIME = 134;
    public static readonly int _CURRENT_TIMESTAMP = 135;
    public static readonly int _CURRENT_USER = 136;
    public static readonly int _CURSOR = 137;
    public static readonly int _CURSOR_NAME = 138;
    public static readonly int _CYCLE = 139;
    public static readonly int _DATA = 140;
    public static readonly int _DATABASE = 141;
    public static readonly int _DATE = 142;
    public static readonly int _DATETIME = 143;
    public static readonly int _DAY = 144;
    public static readonly int _DAYS = 145;
    public static readonly int _DEALLOCATE = 146;
    public static readonly int _DEC = 147;
    public static readonly int _DECFLOAT = 148;
    public static readonly int _DECIMAL = 149;
    public static readonly int _DECLARE = 150;
    public static readonly int _DEFAULT = 151;
    public static readonly int _DEFAULTS = 152;
    public static readonly int _DEFERRABLE = 153;
    public static readonly int _DEFERRED = 154;
    public static readonly int _DEFINER = 155;
    public static readonly int _DEFINITION = 156;
    public static readonly int _DEBUG = 157;
    public static readonly int _DELETE = 158;
    public static readonly int _DELTA = 159;
    public static readonly int _DENSE_RANK = 160;
    public static readonly int _DESC = 161;
    public static readonly int _DESCRIBE = 162;
    public static readonly int _DESCRIPTOR = 163;
    public static readonly int _DETACH = 164;
    public static readonly int _DETERMINISTIC = 165;
    public static readonly int _DEPTH = 166;
    public static readonly int _DIAGNOSTICS = 167;
    public static readonly int _DISABLE = 168;
    public static readonly int _DISABLED = 169;
    public static readonly int _DISCONNECT = 170;
    public static readonly int _DISPATCH = 171;
    public static readonly int _DISTINCT = 172;
    public static readonly int _DO = 173;
    public static readonly int _DOMAIN = 174;
    public static readonly int _DOUBLE = 175;
    public static readonly int _DYNAMIC = 176;
    public static readonly int _DYNAMIC_FUNCTION = 177;
    public static readonly int _DYNAMIC_FUNCTION_CODE = 178;
    public static readonly int _EACH = 179;
    public static readonly int _EXTERNAL = 180;
    public static readonly int _DROP = 181;
    public static readonly int _ELEMENT = 182;
    public static readonly int _ELSE = 183;
    public static readonly int _ELSEIF = 184;
    public static readonly int _ELSIF = 185;
    public static readonly int _EMPTY = 186;
    public static readonly int _ENABLE = 187;
    public static readonly int _ENABLED = 188;
    public static readonly int _END_ = 189;
    public static readonly int _ENFORCED = 190;
    public static readonly int _ERROR = 191;
    public static readonly int _ESCAPE = 192;
    public static readonly int _EXCEPTION = 193;
    public static readonly int _EXCLUDE = 194;
    public static readonly int _EXCLUDING = 195;
    public static readonly int _EXEC = 196;
    public static readonly int _EXECUTE = 197;
    public static readonly int _EXISTS = 198;
    public static readonly int _EXIT = 199;
    public static readonly int _EXPRESSION = 200;
    public static readonly int _EXTRACT = 201;
    public static readonly int _EVERY = 202;
    public static readonly int _FALSE = 203;
    public static readonly int _FETCH = 204;
    public static readonly int _FILE = 205;
    public static readonly int _FILTER = 206;
    public static readonly int _FINAL = 207;
    public static readonly int _FIRST = 208;
    public static readonly int _FIRST_VALUE = 209;
    public static readonly int _FLAG = 210;
    public static readonly int _FLOAT = 211;
    public static readonly int _FLOAT4 = 212; // Snowflake proprietary
    public static readonly int _FLOAT8 = 213; // Snowflake proprietary
    public static readonly int _FOLLOWING = 214;
    public static readonly int _FOR = 215;
    public static readonly int _FORCE = 216;
    public static readonly int _FOREIGN = 217;
    public static readonly int _FORTRAN = 218;
    public static readonly int _FORMAT = 219;
    public static readonly int _FOUND = 220;
    public static readonly int _FROM_ = 221; // not ALL
    public static readonly int _FUNCTION = 222;
    public static readonly int _FULL = 223;
    public static readonly int _FUSION = 224;
    public static readonly int _GENERAL = 225;
    public static readonly int _GENERATED = 226;
    public static readonly int _GEOGRAPHY = 227;
    public static readonly int _GEOMETRY = 228;
    public static readonly int _GET = 229;
    public static readonly int _GLOBAL = 230;
    public static readonly int _GOTO = 231;
    public static readonly int _GRANT = 232;
    public static readonly int _GRANTED = 233;
    public static readonly int _GROUP = 234;
    public static readonly int _GROUPING = 235;
    public static readonly int _GROUPS = 236;
    public static readonly int _HANDLER = 237;
    public static readonly int _HASH = 238;
    public static readonly int _HAVING = 239;
    public static readonly int _HIERARCHY = 240;
    public static readonly int _HOLD = 241;
    public static readonly int _HOUR = 242;
    public static readonly int _HOURS = 243;
    public static readonly int _IDENTITY = 244;
    public static readonly int _IF_ = 245;
    public static readonly int _IGNORE_ = 246;
    public static readonly int _IMMEDIATE = 247;
    public static readonly int _IMMEDIATELY = 248;
    public static readonly int _IMMUTABLE = 249;
    public static readonly int _IN = 250;
    public static readonly int _INCLUDE = 251;
    public static readonly int _INCLUDING = 252;
    public static readonly int _INCREMENT = 253;
    public static readonly int _INDEX = 254;
    public static readonly int _INLINE = 255;
    public static readonly int _INOUT = 256;
    public static readonly int _INDICATOR = 257;
    public static readonly int _INITIALLY = 258;
    public static readonly int _INNER = 259;
    public static readonly int _INPUT = 260;
    public static readonly int _INSENSITIVE = 261;
    public static readonly int _INSERT = 262;
    public static readonly int _INSTANCE = 263;
    public static readonly int _INSTANTIABLE = 264;
    public static readonly int _INSTEAD = 265;
    public static readonly int _INT = 266;
    public static readonly int _INTEGER = 267;
    public static readonly int _INTERSECTION = 268;
    public static readonly int _INTERVAL = 269;
    public static readonly int _INTO = 270;
    public static readonly int _INT8 = 271;
    public static readonly int _INVOKER = 272;
    public static readonly int _IS = 273;
    public static readonly int _ISOLATION = 274;
    public static readonly int _ITERATE = 275;
    public static readonly int _JOIN = 276;
    public static readonly int _JSON = 277;
    public static readonly int _JSON_TABLE = 278;
    public static readonly int _KEEP = 279;
    public static readonly int _KEY = 280;
    public static readonly int _KEYS = 281;
    public static readonly int _LAG = 282;
    public static readonly int _LATERAL = 283;
    public static readonly int _LATEST = 284;
    public static readonly int _LANGUAGE = 285;
    public static readonly int _LARGE = 286;
    public static readonly int _LAST = 287;
    public static readonly int _LAST_VALUE = 288;
    public static readonly int _LEAD = 289;
    public static readonly int _LEADING = 290;
    public static readonly int _LEAVE = 291;
    public static readonly int _LEFT = 292;
    public static readonly int _LENGTH = 293;
    public static readonly int _LEVEL = 294;
    public static readonly int _LIMIT = 295;
    public static readonly int _LISTAGG = 296;
    public static readonly int _LOCAL = 297;
    public static readonly int _LOCALTIME = 298;
    public static readonly int _LOCALTIMESTAMP = 299;
    public static readonly int _LOCATION = 300;
    public static readonly int _LOCATOR = 301;
    public static readonly int _LOG = 302;
    public static readonly int _LOGON = 303;
    public static readonly int _LONG = 304;
    public static readonly int _LOOP = 305;
    public static readonly int _LOWER = 306;
    public static readonly int _M = 307;
    public static readonly int _MANIFEST = 308;
    public static readonly int _MASTER = 309;
    public static readonly int _MAP = 310;
    public static readonly int _MATCH = 311;
    public static readonly int _MATCHED = 312;
    public static readonly int _MATERIALIZED = 313;
    public static readonly int _MAX = 314;
    public static readonly int _MAXVALUE = 315;
    public static readonly int _MEMBER = 316;
    public static readonly int _MERGE = 317;
    public static readonly int _MESSAGE_LENGTH = 318;
    public static readonly int _MESSAGE_OCTET_LENGTH = 319;
    public static readonly int _MESSAGE_TEXT = 320;
    public static readonly int _METHOD = 321;
    public static readonly int _MICROSECOND = 322;
    public static readonly int _MICROSECONDS = 323;
    public static readonly int _MILLISECOND = 324;
    public static readonly int _MILLISECONDS = 325;
    public static readonly int _MIN = 326;
    public static readonly int _MINUSSET = 327;
    public static readonly int _MINUTE = 328;
    public static readonly int _MINUTES = 329;
    public static readonly int _MINVALUE = 330;
    public static readonly int _MOD = 331;
    public static readonly int _MODIFIES = 332;
    public static readonly int _MODIFY = 333;
    public static readonly int _MODULE = 334;
    public static readonly int _MONTH = 335;
    public static readonly int _MONTHS = 336;
    public static readonly int _MOVE = 337;
    public static readonly int _MULTISET = 338;
    public static readonly int _MUMPS = 339;
    public static readonly int _NAME = 340;
    public static readonly int _NAMES = 341;
    public static readonly int _NATIONAL = 342;
    public static readonly int _NATURAL = 343;
    public static readonly int _NCHAR = 344;
    public static readonly int _NCLOB = 345;
    public static readonly int _NESTED_ = 346;
    public static readonly int _NEVER = 347;
    public static readonly int _NEW = 348;
    public static readonly int _NEXT = 349;
    public static readonly int _NFC = 350;
    public static readonly int _NFD = 351;
    public static readonly int _NFKC = 352;
    public static readonly int _NFKD = 353;
    public static readonly int _NO = 354;
    public static readonly int _NOCACHE = 355;
    public static readonly int _NOCYCLE = 356;
    public static readonly int _NOMAXVALUE = 357;
    public static readonly int _NOMINVALUE = 358;
    public static readonly int _NONE = 359;
    public static readonly int _NORELY = 360;
    public static readonly int _NOORDER = 361;
    public static readonly int _NORMALIZE = 362;
    public static readonly int _NORMALIZED = 363;
    public static readonly int _NULL = 364;
    public static readonly int _NULLS = 365;
    public static readonly int _NULLIF = 366;
    public static readonly int _NUMERIC = 367;
    public static readonly int _NUMBER = 368;
    public static readonly int _NVARCHAR = 369;
    public static readonly int _OCTETS = 370;
    public static readonly int _OCTET_LENGTH = 371; // its keyword but can be idnetif
    public static readonly int _OBJECT = 372;
    public static readonly int _OF = 373;
    public static readonly int _OFF = 374;
    public static readonly int _OFFSET = 375;
    public static readonly int _OLD = 376;
    public static readonly int _OMIT = 377;
    public static readonly int _ON = 378;
    public static readonly int _ONLY = 379;
    public static readonly int _OPEN = 380;
    public static readonly int _OPTION = 381;
    public static readonly int _ORC = 382;
    public static readonly int _ORDER = 383;
    public static readonly int _ORDINALITY = 384;
    public static readonly int _OTHERS = 385;
    public static readonly int _OUTER = 386;
    public static readonly int _OUT = 387;
    public static readonly int _OUTPUT = 388;
    public static readonly int _OVER = 389;
    public static readonly int _OVERFLOW = 390;
    public static readonly int _OVERLAPS = 391;
    public static readonly int _OVERLAY = 392;
    public static readonly int _OVERRIDING = 393;
    public static readonly int _OWNER = 394;
    public static readonly int _OVERWRITE = 395;
    public static readonly int _PAD = 396;
    public static readonly int _PARALLEL = 397;
    public static readonly int _PARAMETER = 398;
    public static readonly int _PARAMETERS = 399;
    public static readonly int _PARAMETER_MODE = 400;
    public static readonly int _PARAMETER_NAME = 401;
    public static readonly int _PARAMETER_ORDINAL_POSITION = 402;
    public static readonly int _PARQUET = 403;
    public static readonly int _PARTIAL = 404;
    public static readonly int _PARTITION = 405;
    public static readonly int _PARTITIONS = 406;
    public static readonly int _PATH = 407;
    public static readonly int _PASCAL = 408;
    public static readonly int _PASSING = 409;
    public static readonly int _POLICY = 410;
    public static readonly int _POSITION = 411;
    public static readonly int _PERCENT = 412;
    public static readonly int _PERC_RANK = 413;
    public static readonly int _PERCENT_RANK = 414;
    public static readonly int _PERCENTILE_CONT = 415;
    public static readonly int _PERCENTILE_DISC = 416;
    public static readonly int _PRECISION = 417;
    public static readonly int _PERIOD = 418;
    public static readonly int _PIVOT = 419;
    public static readonly int _PLACING = 420;
    public static readonly int _PLI = 421;
    public static readonly int _PRECEDING = 422;
    public static readonly int _PREPARE = 423;
    public static readonly int _PRESERVE = 424;
    public static readonly int _PRIMARY = 425;
    public static readonly int _PRIOR = 426;
    public static readonly int _PRIVILEGES = 427;
    public static readonly int _PROCEDURE = 428;
    public static readonly int _PROFILE = 429;
    public static readonly int _PUBLIC = 430;
    public static readonly int _PURGE = 431;
    public static readonly int _QUALIFY = 432;
    public static readonly int _QUARTER = 433;
    public static readonly int _QUERY = 434;
    public static readonly int _QUEUE = 435;
    public static readonly int _QUOTES = 436;
    public static readonly int _RAISE = 437;
    public static readonly int _RANK = 438;
    public static readonly int _RANGE = 439;
    public static readonly int _READ = 440;
    public static readonly int _READS = 441;
    public static readonly int _REAL = 442;
    public static readonly int _RECURSIVE = 443;
    public static readonly int _REF = 444;
    public static readonly int _REFERENCE = 445;
    public static readonly int _REFERENCES = 446;
    public static readonly int _REFERENCING = 447;
    public static readonly int _REFRESH = 448;
    public static readonly int _RELATIVE = 449;
    public static readonly int _RELY = 450;
    public static readonly int _RENAME = 451;
    public static readonly int _REPEAT = 452;
    public static readonly int _REPEATABLE = 453;
    public static readonly int _REPLACE = 454;
    public static readonly int _RESIGNAL = 455;
    public static readonly int _RESOURCE = 456;
    public static readonly int _RESPECT = 457;
    public static readonly int _RESTART = 458;
    public static readonly int _RESTRICT = 459;
    public static readonly int _RESULT = 460;
    public static readonly int _RETRIEVE = 461;
    public static readonly int _RETURN = 462;
    public static readonly int _RETURNED_SQLSTATE = 463;
    public static readonly int _RETURNING = 464;
    public static readonly int _RETURNS = 465;
    public static readonly int _REVERSE = 466;
    public static readonly int _REVOKE = 467;
    public static readonly int _RIGHT = 468;
    public static readonly int _RLIKE = 469;
    public static readonly int _ROLE = 470;
    public static readonly int _ROLLBACK = 471;
    public static readonly int _ROLLUP = 472;
    public static readonly int _ROUTINE = 473;
    public static readonly int _ROUTINE_CATALOG = 474;
    public static readonly int _ROUTINE_NAME = 475;
    public static readonly int _ROUTINE_SCHEMA = 476;
    public static readonly int _ROW_NUMBER = 477;
    public static readonly int _ROW = 478;
    public static readonly int _ROW_COUNT = 479;
    public static readonly int _ROWS = 480;
    public static readonly int _SAVEPOINT = 481;
    public static readonly int _SCALAR = 482;
    public static readonly int _SCALE = 483;
    public static readonly int _SCHEMA = 484;
    public static readonly int _SCHEMA_NAME = 485;
    public static readonly int _SCOPE = 486;
    public static readonly int _SCROLL = 487;
    public static readonly int _SEARCH = 488;
    public static readonly int _SECOND = 489;
    public static readonly int _SECONDS = 490;
    public static readonly int _SECTION = 491;
    public static readonly int _SECURITY = 492;
    public static readonly int _SELECT = 493;
    public static readonly int _SENSITIVE = 494;
    public static readonly int _SEQUENCE = 495;
    public static readonly int _SERIALIZABLE = 496;
    public static readonly int _SERVER = 497;
    public static readonly int _SERVER_NAME = 498;
    public static readonly int _SESSION = 499;
    public static readonly int _SESSION_USER = 500;
    public static readonly int _SET = 501;
    public static readonly int _SETS = 502;
    public static readonly int _SHOW = 503;
    public static readonly int _SIGNAL = 504;
    public static readonly int _SIMPLE = 505;
    public static readonly int _SIZE = 506;
    public static readonly int _SKIP = 507;
    public static readonly int _SMALLINT = 508;
    public static readonly int _SOME = 509;
    public static readonly int _SOURCE = 510;
    public static readonly int _SPACE = 511;
    public static readonly int _SPECIFIC = 512;
    public static readonly int _SPECIFICATION = 513;
    public static readonly int _SPECIFIC_NAME = 514;
    public static readonly int _SQL = 515;
    public static readonly int _SQLCODE = 516;
    public static readonly int _SQLEXCEPTION = 517;
    public static readonly int _SQLSTATE = 518;
    public static readonly int _SQLWARNING = 519;
    public static readonly int _START = 520;
    public static readonly int _STATEMENT = 521;
    public static readonly int _STATIC = 522;
    public static readonly int _STATISTICS = 523;
    public static readonly int _STRICT = 524;
    public static readonly int _STRING = 525;
    public static readonly int _STRUCT = 526;
    public static readonly int _STYLE = 527;
    public static readonly int _SUBMULTISET = 528;
    public static readonly int _SUBSTRING = 529;
    public static readonly int _SUM = 530;
    public static readonly int _STDDEV_POP = 531;
    public static readonly int _STDDEV_SAMP = 532;
    public static readonly int _SUBCLASS_ORIGIN = 533;
    public static readonly int _SYMMETRIC = 534;
    public static readonly int _SYNONYM = 535;
    public static readonly int _SYSTEM = 536;
    public static readonly int _SYSTEM_TIME = 537;
    public static readonly int _SYSTEM_USER = 538;
    public static readonly int _TABLE = 539;
    public static readonly int _TABLES = 540;
    public static readonly int _TABLESAMPLE = 541;
    public static readonly int _TABLESPACE = 542;
    public static readonly int _TABLE_NAME = 543;
    public static readonly int _TARGET = 544;
    public static readonly int _TEMP = 545;
    public static readonly int _TEMPLATE = 546;
    public static readonly int _TEMPORARY = 547;
    public static readonly int _TEXT = 548;
    public static readonly int _THEN = 549;
    public static readonly int _TIES = 550;
    public static readonly int _TIME = 551;
    public static readonly int _TIMESTAMP = 552;
    public static readonly int _TIMESTAMP_LTZ = 553; // Snowflake proprietary
    public static readonly int _TIMESTAMP_NTZ = 554; // Snowflake proprietary
    public static readonly int _TIMESTAMPTZ = 555; // Snowflake proprietary
    public static readonly int _TIMETZ = 556; // Snowflake proprietary
    public static readonly int _TIMEZONE_HOUR = 557;
    public static readonly int _TIMEZONE_MINUTE = 558;
    public static readonly int _TINYINT = 559;
    public static readonly int _TO_ = 560; // not ALL
    public static readonly int _TRAILING = 561;
    public static readonly int _TRANSACTION = 562;
    public static readonly int _TRANSACTION_ACTIVE = 563;
    public static readonly int _TRANSACTIONS_COMMITTED = 564;
    public static readonly int _TRANSACTIONS_ROLLED_BACK = 565;
    public static readonly int _TRANSFORM = 566;
    public static readonly int _TRANSLATE = 567;
    public static readonly int _TRAN = 568;
    public static readonly int _TRANSLATION = 569;
    public static readonly int _TREAT = 570;
    public static readonly int _TRIGGER = 571;
    public static readonly int _TRIGGER_CATALOG = 572;
    public static readonly int _TRIGGER_NAME = 573;
    public static readonly int _TRIGGER_SCHEMA = 574;
    public static readonly int _TRIM = 575;
    public static readonly int _TRUE = 576;
    public static readonly int _TRUNCATE = 577;
    public static readonly int _TRUSTED = 578;
    public static readonly int _TYPE = 579;
    public static readonly int _UESCAPE = 580;
    public static readonly int _UNBOUNDED = 581;
    public static readonly int _UNCOMMITTED = 582;
    public static readonly int _UNCONDITIONAL = 583;
    public static readonly int _UNDER = 584;
    public static readonly int _UNDO = 585;
    public static readonly int _UNIQUE = 586;
    public static readonly int _UNKNOWN = 587;
    public static readonly int _UNNEST = 588;
    public static readonly int _UNTIL = 589;
    public static readonly int _UNPIVOT = 590;
    public static readonly int _UNSIGNED = 591;
    public static readonly int _UPDATE = 592;
    public static readonly int _USAGE = 593;
    public static readonly int _USE = 594;
    public static readonly int _USER = 595;
    public static readonly int _USING = 596;
    public static readonly int _VALUE = 597;
    public static readonly int _VALUES = 598;
    public static readonly int _VARIANT = 599; // Snowflake proprietary
    public static readonly int _VARCHAR = 600;
    public static readonly int _VARBINARY = 601;
    public static readonly int _VARBYTE = 602;
    public static readonly int _VAR_SAMP = 603;
    public static readonly int _VAR_POP = 604;
    public static readonly int _VERSION = 605;
    public static readonly int _VERSIONING = 606;
    public static readonly int _VARYING = 607;
    public static readonly int _VIEW = 608;
    public static readonly int _VOLATILE = 609;
    public static readonly int _WEEK = 610;
    public static readonly int _WEEKS = 611;
    public static readonly int _WHEN = 612;
    public static readonly int _WHERE = 613;
    public static readonly int _WHILE = 614;
    public static readonly int _WINDOW = 615;
    public static readonly int _WITH = 616;
    public static readonly int _WITHIN = 617;
    public static readonly int _WITHOUT = 618;
    public static readonly int _WORK = 619;
    public static readonly int _WRAPPER = 620;
    public static readonly int _WRITE = 621;
    public static readonly int _XML = 622;
    public static readonly int _XMLNAMESPACES = 623;
    public static readonly int _XMLQUERY = 624;
    public static readonly int _XMLTABLE = 625;
    public static readonly int _YEAR = 626;
    public static readonly int _YEARS = 627;
    public static readonly int _ZONE = 628;
    /// <summary>
    /// _ALL (629) through _UNION (686) mirror the upper block. Like every readonly twin, they can
    /// be compared with == or in if chains but not used as switch case labels, since a case label
    /// needs a constant.
    /// </summary>
    public static readonly int _ALL = 629;
    public static readonly int _AND = 630;
    public static readonly int _ARROBA = 631;
    public static readonly int _BITWISENOT = 632;
    public static readonly int _CIRCUMFLEX = 633;
    public static readonly int _COLON = 634;
    public static readonly int _COLONASSIGN = 635;
    public static readonly int _COMMA = 636;
    public static readonly int _CONCAT = 637;
    public static readonly int _CONTAINS = 638;
    public static readonly int _CONTENT = 639;
    public static readonly int _DEFERENCE = 640;
    public static readonly int _DIF = 641;
    public static readonly int _DOLLARSIGN = 642;
    public static readonly int _DOT = 643;
    public static readonly int _DOUBLECOLON = 644;
    public static readonly int _DOUBLEDOT = 645;
    public static readonly int _DOUBLEDOLLARSIGN = 646;
    public static readonly int _EQ = 647;
    public static readonly int _EQUALS = 648;
    public static readonly int _EXCEPT = 649;
    public static readonly int _EXCLAMATIONMARK = 650;
    public static readonly int _GT = 651;
    public static readonly int _GTEQ = 652;
    public static readonly int _ILIKE = 653;
    public static readonly int _INTERSECT = 654;
    public static readonly int _LBRACE = 655;
    public static readonly int _LBRACK = 656;
    public static readonly int _LBRACKTRI = 657;
    public static readonly int _LIKE = 658;
    public static readonly int _LIKE_REGEX = 659;
    public static readonly int _LOGICALAND = 660;
    public static readonly int _LOGICALOR = 661;
    public static readonly int _LPAR = 662;
    public static readonly int _LT = 663;
    public static readonly int _LTEQ = 664;
    public static readonly int _MINUS = 665;
    public static readonly int _MODASSGN = 666;
    public static readonly int _MORE = 667;
    public static readonly int _NAMEDANNOTATION = 668;
    public static readonly int _NOT = 669;
    public static readonly int _NOTEQ = 670;
    public static readonly int _OR = 671;
    public static readonly int _PERC = 672;
    public static readonly int _PLUS = 673;
    public static readonly int _PLUSASSGN = 674;
    public static readonly int _PRECEDES = 675;
    public static readonly int _QUESTIONMARK = 676; // syntactic predicate (? =>)
    public static readonly int _RBRACE = 677;
    public static readonly int _RBRACK = 678;
    public static readonly int _RBRACKTRI = 679;
    public static readonly int _RPAR = 680;
    public static readonly int _SCOLON = 681;
    public static readonly int _SIMILAR = 682;
    public static readonly int _SLASH = 683;
    public static readonly int _SUCCEEDS = 684;
    public static readonly int _TIMES = 685;
    public static readonly int _UNION = 686;
    /// <summary>
    /// Takes 688, skipping 687; it is the only public kind above the 0-686 run, so code that walks
    /// the public kinds as a dense range up to _UNION misses it.
    /// </summary>
    public static readonly int _SPECIALWHITESPACECOMMENT = 688;
    /// <summary>
    /// This const comes after its public twin, the reverse of the rest of the file; consts do not
    /// depend on initialization order, so the position has no effect.
    /// </summary>
    internal const int SPECIALWHITESPACECOMMENT = 688;

    /// <summary>
    /// Reads the const SPECIALWHITESPACECOMMENT (688), so its value does not depend on the order of
    /// the static initializers. It is the largest kind below the internal block, not a size: an
    /// array indexed by kind needs Extent + 1 (689) slots to reach 688, and it still cannot hold
    /// 20000-20004. The kinds 0-686 plus 688 number 688 in all, which equals Extent only because
    /// 687 is skipped.
    /// </summary>
    public static readonly int Extent = SPECIALWHITESPACECOMMENT;

    }
}
