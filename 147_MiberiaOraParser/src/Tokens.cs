/*
 * Assigns the integer kind numbers for the Oracle dialect's tokens by extending the ANSI SQL token
 * table. Almost all fields form one chain: the first takes the base class's next free kind, and
 * each later field adds one to the field declared just before it. A second, shorter run of kinds
 * is counted up from the base class's Extent value instead. The class then hides the base
 * NEXT_TOKEN_KIND and Extent with its own values, so that both the Oracle keywords and the six
 * extra symbols fall outside the numbers the base table already uses. The only state is static and
 * is set once when the type is first used.
 */
namespace Miberia.Ora.Parser;

/// <summary>
/// Derives from the ANSI SQL token table, so every base kind stays reachable through this type. The
/// class keeps two separate numbering runs. One begins at the base NEXT_TOKEN_KIND and ends with
/// the hiding NEXT_TOKEN_KIND below. The other begins just past the base Extent and ends with the
/// hiding Extent at the bottom of the class. Nothing in this class ties the two runs to each other,
/// so each run keeps its own bookkeeping.
/// </summary>
public class Tokens : Miberia.AnsiSql.Parser.Tokens
{
    /// <summary>
    /// The empty body still calls the base parameterless constructor implicitly. An instance
    /// carries no per-instance data of its own. Every kind here is static, so callers can read
    /// kinds such as Tokens._ZONED without creating an instance.
    /// </summary>
    public Tokens()
    {
    }

    /// <summary>
    /// _EOL is a sentinel set to the lowest int and is not part of the chain. Adding, removing or
    /// reordering keyword fields never changes it. Code can compare a token kind against it
    /// directly, with no dependence on where the base numbering starts.
    /// </summary>
    public static readonly int _EOL = int.MinValue;
    /// <summary>
    /// This is the anchor of the chain: _ACCESSIBLE takes exactly the base class's NEXT_TOKEN_KIND,
    /// the first kind the base table leaves free. Every Oracle keyword below is an offset from this
    /// value. For example, with a base value of 300, _ACCESSIBLE is 300, _ACROSS is 301,
    /// _ADMINISTER is 302, and so on down the list.
    /// </summary>
    public static readonly int _ACCESSIBLE = Miberia.AnsiSql.Parser.Tokens.NEXT_TOKEN_KIND;
    /// <summary>
    /// Static field initializers in a C# class run in textual order. Each link can therefore read
    /// its predecessor's final value only because that predecessor is declared above it. If a
    /// field's initializer named a field declared further down, it would read that field's default
    /// of 0. The result would be a small kind number that could collide with base kinds, and no
    /// compiler error would warn about it.
    /// </summary>
    public static readonly int _ACROSS = _ACCESSIBLE + 1;
    /// <summary>
    /// To insert a keyword, for example between _ACROSS and _ADMINISTER, declare it here as _ACROSS
    /// + 1 and change _ADMINISTER to the new name + 1. Every kind from _ADMINISTER down then moves
    /// up by one, and NEXT_TOKEN_KIND moves with them. Values that were saved as raw numbers
    /// anywhere would stop matching after such a shift.
    /// </summary>
    public static readonly int _ADMINISTER = _ACROSS + 1;
    public static readonly int _ADVANCED = _ADMINISTER + 1;
    public static readonly int _ADVISOR = _ADVANCED + 1;
    public static readonly int _AGENT = _ADVISOR + 1;
    public static readonly int _AGGREGATE = _AGENT + 1;
    public static readonly int _ALLOW = _AGGREGATE + 1;
    public static readonly int _ANALYTIC = _ALLOW + 1;
    public static readonly int _ANCESTOR = _ANALYTIC + 1;
    public static readonly int _ANYDATA = _ANCESTOR + 1;
    public static readonly int _ANYDATASET = _ANYDATA + 1;
    public static readonly int _ANYSCHEMA = _ANYDATASET + 1;
    public static readonly int _ANYTYPE = _ANYSCHEMA + 1;
    /// <summary>
    /// These are static readonly rather than const, so their values are computed when the type
    /// initializes. Code compiled against them reads the current numbers at run time instead of
    /// keeping literal copies. A shift in the chain therefore shows up everywhere this class is
    /// loaded.
    /// </summary>
    public static readonly int _ARCHIVAL = _ANYTYPE + 1;
    public static readonly int _ARCHIVE = _ARCHIVAL + 1;
    public static readonly int _ARCHIVELOG = _ARCHIVE + 1;
    public static readonly int _ARRAYLEN = _ARCHIVELOG + 1;
    public static readonly int _ASSOCIATE = _ARRAYLEN + 1;
    public static readonly int _AUDIT = _ASSOCIATE + 1;
    public static readonly int _AUTHENTICATED = _AUDIT + 1;
    public static readonly int _AUTHID = _AUTHENTICATED + 1;
    public static readonly int _AUTO = _AUTHID + 1;
    public static readonly int _AUTOMATIC = _AUTO + 1;
    public static readonly int _AUTONOMOUS_TRANSACTION = _AUTOMATIC + 1;
    public static readonly int _AVERAGE_RANK = _AUTONOMOUS_TRANSACTION + 1;
    public static readonly int _BADFILE = _AVERAGE_RANK + 1;
    public static readonly int _BASIC = _BADFILE + 1;
    public static readonly int _BASICFILE = _BASIC + 1;
    public static readonly int _BATCH = _BASICFILE + 1;
    public static readonly int _BECOME = _BATCH + 1;
    public static readonly int _BEGINNING = _BECOME + 1;
    public static readonly int _BEQUEATH = _BEGINNING + 1;
    public static readonly int _BFILE = _BEQUEATH + 1;
    public static readonly int _BIG = _BFILE + 1;
    public static readonly int _BINARY_DOUBLE = _BIG + 1;
    public static readonly int _BINARY_FLOAT = _BINARY_DOUBLE + 1;
    public static readonly int _BINARY_INTEGER = _BINARY_FLOAT + 1;
    public static readonly int _BITMAP = _BINARY_INTEGER + 1;
    public static readonly int _BLOCK = _BITMAP + 1;
    public static readonly int _BLOCKCHAIN = _BLOCK + 1;
    public static readonly int _BODY = _BLOCKCHAIN + 1;
    public static readonly int _BUFFER_POOL = _BODY + 1;
    public static readonly int _BULK = _BUFFER_POOL + 1;
    public static readonly int _BULK_EXCEPTIONS = _BULK + 1;
    public static readonly int _BULK_ROWCOUNT = _BULK_EXCEPTIONS + 1;
    public static readonly int _BYTE = _BULK_ROWCOUNT + 1;
    public static readonly int _BYTES = _BYTE + 1;
    /// <summary>
    /// Numbers follow declaration order, not spelling. _BYTES is base + 47 and _BYTEORDERMARK,
    /// declared right after it, is base + 48. Code should not assume that two keywords sort
    /// numerically the same way they sort by name.
    /// </summary>
    public static readonly int _BYTEORDERMARK = _BYTES + 1;
    public static readonly int _CANCEL = _BYTEORDERMARK + 1;
    public static readonly int _CAPACITY = _CANCEL + 1;
    public static readonly int _CELL_FLASH_CACHE = _CAPACITY + 1;
    public static readonly int _CHANGE = _CELL_FLASH_CACHE + 1;
    public static readonly int _CHARACTERSET = _CHANGE + 1;
    public static readonly int _CHARSETFORM = _CHARACTERSET + 1;
    public static readonly int _CHARSETID = _CHARSETFORM + 1;
    public static readonly int _CHECKPOINT = _CHARSETID + 1;
    public static readonly int _CHR = _CHECKPOINT + 1;
    public static readonly int _CHUNK = _CHR + 1;
    public static readonly int _CLASS = _CHUNK + 1;
    public static readonly int _CLUSTERING = _CLASS + 1;
    public static readonly int _COLUMN_VALUE = _CLUSTERING + 1;
    public static readonly int _COMPACT = _COLUMN_VALUE + 1;
    public static readonly int _COMPILE = _COMPACT + 1;
    public static readonly int _COMPLETE = _COMPILE + 1;
    public static readonly int _COMPOUND = _COMPLETE + 1;
    public static readonly int _COMPRESS = _COMPOUND + 1;
    public static readonly int _COMPUTATION = _COMPRESS + 1;
    /// <summary>
    /// _CONCAT_ is base + 68. To remove a field like this one, its successor's initializer must be
    /// repointed at the field above it. Deleting the line alone leaves _CONNECT_BY_ROOT naming a
    /// field that no longer exists, so the compiler rejects the class until the link is repaired.
    /// </summary>
    public static readonly int _CONCAT_ = _COMPUTATION + 1;
    public static readonly int _CONNECT_BY_ROOT = _CONCAT_ + 1;
    public static readonly int _CONSTANT = _CONNECT_BY_ROOT + 1;
    public static readonly int _CONTAINER = _CONSTANT + 1;
    public static readonly int _CONTAINER_MAP = _CONTAINER + 1;
    public static readonly int _CONTAINERS = _CONTAINER_MAP + 1;
    public static readonly int _CONTAINERS_DEFAULT = _CONTAINERS + 1;
    public static readonly int _CONTENTS = _CONTAINERS_DEFAULT + 1;
    public static readonly int _CONTEXT = _CONTENTS + 1;
    public static readonly int _CONTROLFILE = _CONTEXT + 1;
    public static readonly int _CONVERSION = _CONTROLFILE + 1;
    public static readonly int _COUNTED = _CONVERSION + 1;
    public static readonly int _COVERAGE = _COUNTED + 1;
    public static readonly int _CREATION = _COVERAGE + 1;
    public static readonly int _CREDENTIAL = _CREATION + 1;
    public static readonly int _CRITICAL = _CREDENTIAL + 1;
    public static readonly int _CROSSEDITION = _CRITICAL + 1;
    public static readonly int _CURRVAL = _CROSSEDITION + 1;
    public static readonly int _DATAPUMP = _CURRVAL + 1;
    public static readonly int _DATAFILE = _DATAPUMP + 1;
    public static readonly int _DATE_CACHE = _DATAFILE + 1;
    public static readonly int _DATE_FORMAT = _DATE_CACHE + 1;
    public static readonly int _DBA = _DATE_FORMAT + 1;
    public static readonly int _DBA_RECYCLEBIN = _DBA + 1;
    public static readonly int _DBURITYPE = _DBA_RECYCLEBIN + 1;
    public static readonly int _DB_ROLE_CHANGE = _DBURITYPE + 1;
    public static readonly int _DDL = _DB_ROLE_CHANGE + 1;
    public static readonly int _DECRYPT = _DDL + 1;
    public static readonly int _DEDUPLICATE = _DECRYPT + 1;
    public static readonly int _DEFAULTIF = _DEDUPLICATE + 1;
    public static readonly int _DEFINE = _DEFAULTIF + 1;
    public static readonly int _DEGREE = _DEFINE + 1;
    public static readonly int _DELETE_ALL = _DEGREE + 1;
    public static readonly int _DELETING = _DELETE_ALL + 1;
    public static readonly int _DELIMITED = _DELETING + 1;
    public static readonly int _DEMAND = _DELIMITED + 1;
    public static readonly int _DEPRECATE = _DEMAND + 1;
    public static readonly int _DETECTED = _DEPRECATE + 1;
    public static readonly int _DICTIONARY = _DETECTED + 1;
    public static readonly int _DIMENSION = _DICTIONARY + 1;
    /// <summary>
    /// _DOCUMENT is declared between _DIMENSION and _DIRECTIO. So _DIMENSION is base + 107,
    /// _DOCUMENT is base + 108 and _DIRECTIO is base + 109, even though _DOCUMENT would sort after
    /// both by name.
    /// </summary>
    public static readonly int _DOCUMENT = _DIMENSION + 1;
    public static readonly int _DIRECTIO = _DOCUMENT + 1;
    public static readonly int _DIRECTORY = _DIRECTIO + 1;
    public static readonly int _DISABLE_ALL = _DIRECTORY + 1;
    public static readonly int _DISABLE_DIRECTORY_LINK_CHECK = _DISABLE_ALL + 1;
    public static readonly int _DISALLOW = _DISABLE_DIRECTORY_LINK_CHECK + 1;
    public static readonly int _DISASSOCIATE = _DISALLOW + 1;
    public static readonly int _DISCARDFILE = _DISASSOCIATE + 1;
    public static readonly int _DISMOUNT = _DISCARDFILE + 1;
    public static readonly int _DISTRIBUTE = _DISMOUNT + 1;
    public static readonly int _DML = _DISTRIBUTE + 1;
    public static readonly int _DNFS_DISABLE = _DML + 1;
    public static readonly int _DNFS_ENABLE = _DNFS_DISABLE + 1;
    public static readonly int _DNFS_READBUFFERS = _DNFS_ENABLE + 1;
    public static readonly int _DUMP = _DNFS_READBUFFERS + 1;
    public static readonly int _DUPLICATE = _DUMP + 1;
    public static readonly int _DUPLICATED = _DUPLICATE + 1;
    public static readonly int _DURATION = _DUPLICATED + 1;
    public static readonly int _E = _DURATION + 1;
    public static readonly int _EDITION = _E + 1;
    public static readonly int _EDITIONABLE = _EDITION + 1;
    public static readonly int _EDITIONING = _EDITIONABLE + 1;
    public static readonly int _EMBEDDED = _EDITIONING + 1;
    public static readonly int _ENABLE_ALL = _EMBEDDED + 1;
    public static readonly int _ENCLOSED = _ENABLE_ALL + 1;
    public static readonly int _ENCRYPT = _ENCLOSED + 1;
    public static readonly int _ENCRYPTION = _ENCRYPT + 1;
    public static readonly int _ENCRYPTPASSWORDISNULL = _ENCRYPTION + 1;
    public static readonly int _ENDIAN = _ENCRYPTPASSWORDISNULL + 1;
    public static readonly int _ERRORS = _ENDIAN + 1;
    /// <summary>
    /// _ERRORS, declared just above, is base + 137, and _EQUAL is base + 138. Here too the
    /// declaration order, not the names, decides which kind is lower.
    /// </summary>
    public static readonly int _EQUAL = _ERRORS + 1;
    public static readonly int _ERROR_CODE = _EQUAL + 1;
    public static readonly int _ERROR_INDEX = _ERROR_CODE + 1;
    public static readonly int _EVALNAME = _ERROR_INDEX + 1;
    public static readonly int _EVALUATE = _EVALNAME + 1;
    public static readonly int _EVENTS = _EVALUATE + 1;
    public static readonly int _EXCEPTION_INIT = _EVENTS + 1;
    public static readonly int _EXCEPTIONS = _EXCEPTION_INIT + 1;
    public static readonly int _EXCHANGE = _EXCEPTIONS + 1;
    public static readonly int _EXCLUSIVE = _EXCHANGE + 1;
    public static readonly int _EXEMPT = _EXCLUSIVE + 1;
    public static readonly int _EXPLAIN = _EXEMPT + 1;
    public static readonly int _EXTEND = _EXPLAIN + 1;
    public static readonly int _EXPONENT = _EXTEND + 1;
    public static readonly int _EXTENDED = _EXPONENT + 1;
    public static readonly int _EXTENT = _EXTENDED + 1;
    public static readonly int _EXTERNALLY = _EXTENT + 1;
    public static readonly int _EXTRA = _EXTERNALLY + 1;
    public static readonly int _FACT = _EXTRA + 1;
    public static readonly int _FAST = _FACT + 1;
    public static readonly int _FIELD = _FAST + 1;
    public static readonly int _FIELD_NAMES = _FIELD + 1;
    public static readonly int _FIELDS = _FIELD_NAMES + 1;
    public static readonly int _FILES = _FIELDS + 1;
    public static readonly int _FILESYSTEM_LIKE_LOGGING = _FILES + 1;
    public static readonly int _FIXED = _FILESYSTEM_LIKE_LOGGING + 1;
    public static readonly int _FLASH_CACHE = _FIXED + 1;
    public static readonly int _FLASHBACK = _FLASH_CACHE + 1;
    public static readonly int _FLUSH = _FLASHBACK + 1;
    public static readonly int _FOLDER = _FLUSH + 1;
    public static readonly int _FOLLOWS = _FOLDER + 1;
    public static readonly int _FORALL = _FOLLOWS + 1;
    public static readonly int _FORWARD = _FORALL + 1;
    public static readonly int _FREELIST = _FORWARD + 1;
    public static readonly int _FREELISTS = _FREELIST + 1;
    public static readonly int _FREEPOOLS = _FREELISTS + 1;
    public static readonly int _G = _FREEPOOLS + 1;
    public static readonly int _HADOOP_TRAILERS = _G + 1;
    public static readonly int _HEAP = _HADOOP_TRAILERS + 1;
    public static readonly int _HIERARCHIES = _HEAP + 1;
    public static readonly int _HIER_ANCESTOR = _HIERARCHIES + 1;
    public static readonly int _HIER_CAPTION = _HIER_ANCESTOR + 1;
    public static readonly int _HIER_DEPTH = _HIER_CAPTION + 1;
    public static readonly int _HIER_DESCRIPTION = _HIER_DEPTH + 1;
    public static readonly int _HIER_LAG = _HIER_DESCRIPTION + 1;
    public static readonly int _HIER_LEAD = _HIER_LAG + 1;
    public static readonly int _HIER_LEVEL = _HIER_LEAD + 1;
    public static readonly int _HIER_MEMBER_NAME = _HIER_LEVEL + 1;
    public static readonly int _HIER_MEMBER_UNIQUE_NAME = _HIER_MEMBER_NAME + 1;
    public static readonly int _HIER_PARENT = _HIER_MEMBER_UNIQUE_NAME + 1;
    public static readonly int _HIGH = _HIER_PARENT + 1;
    public static readonly int _HTTPURITYPE = _HIGH + 1;
    public static readonly int _ID = _HTTPURITYPE + 1;
    public static readonly int _IDENTIFIED = _ID + 1;
    public static readonly int _IDENTIFIER = _IDENTIFIED + 1;
    public static readonly int _IGNORE_CHARS_AFTER_EOR = _IDENTIFIER + 1;
    public static readonly int _IGNORE_HEADER = _IGNORE_CHARS_AFTER_EOR + 1;
    public static readonly int _ILM = _IGNORE_HEADER + 1;
    public static readonly int _INDENT = _ILM + 1;
    public static readonly int _INDEXING = _INDENT + 1;
    public static readonly int _INDEXES = _INDEXING + 1;
    public static readonly int _INDEXTYPE = _INDEXES + 1;
    public static readonly int _INITIAL = _INDEXTYPE + 1;
    /// <summary>
    /// _INITIAL is base + 200 and _INDICES is base + 201. A range test over the kinds, such as
    /// "between _INDEXING and _INDEXTYPE", therefore does not match an alphabetical group of
    /// keywords.
    /// </summary>
    public static readonly int _INDICES = _INITIAL + 1;
    public static readonly int _INHERIT = _INDICES + 1;
    public static readonly int _INITRANS = _INHERIT + 1;
    public static readonly int _INMEMORY = _INITRANS + 1;
    public static readonly int _INSERTING = _INMEMORY + 1;
    public static readonly int _INSTANCES = _INSERTING + 1;
    public static readonly int _INTERNAL = _INSTANCES + 1;
    public static readonly int _INVALIDATE = _INTERNAL + 1;
    public static readonly int _INVALIDATION = _INVALIDATE + 1;
    public static readonly int _INVISIBLE = _INVALIDATION + 1;
    public static readonly int _IO_OPTIONS = _INVISIBLE + 1;
    public static readonly int _ISOPEN = _IO_OPTIONS + 1;
    public static readonly int _JAVA = _ISOPEN + 1;
    public static readonly int _JOB = _JAVA + 1;
    public static readonly int _JSON_ARRAYAGG = _JOB + 1;
    public static readonly int _JSON_OBJECT = _JSON_ARRAYAGG + 1;
    public static readonly int _JSON_OBJECTAGG = _JSON_OBJECT + 1;
    public static readonly int _JSON_VALUE = _JSON_OBJECTAGG + 1;
    public static readonly int _K = _JSON_VALUE + 1;
    public static readonly int _KEEP_DUPLICATES = _K + 1;
    public static readonly int _LAG_DIFF = _KEEP_DUPLICATES + 1;
    public static readonly int _LAG_DIFF_PERCENT = _LAG_DIFF + 1;
    public static readonly int _LAX = _LAG_DIFF_PERCENT + 1;
    public static readonly int _LAYER = _LAX + 1;
    public static readonly int _LDRTRIM = _LAYER + 1;
    public static readonly int _LEAD_DIFF = _LDRTRIM + 1;
    public static readonly int _LEAD_DIFF_PERCENT = _LEAD_DIFF + 1;
    public static readonly int _LESS = _LEAD_DIFF_PERCENT + 1;
    public static readonly int _LEVELS = _LESS + 1;
    public static readonly int _LIBRARY = _LEVELS + 1;
    public static readonly int _LINK = _LIBRARY + 1;
    public static readonly int _LIST = _LINK + 1;
    public static readonly int _LISTS = _LIST + 1;
    public static readonly int _LITTLE = _LISTS + 1;
    public static readonly int _LLS = _LITTLE + 1;
    public static readonly int _LOAD = _LLS + 1;
    public static readonly int _LOB = _LOAD + 1;
    public static readonly int _LOBFILE = _LOB + 1;
    public static readonly int _LOBS = _LOBFILE + 1;
    public static readonly int _LOCK = _LOBS + 1;
    public static readonly int _LOCKDOWN = _LOCK + 1;
    public static readonly int _LOCKED = _LOCKDOWN + 1;
    public static readonly int _LOCKING = _LOCKED + 1;
    public static readonly int _LOGFILE = _LOCKING + 1;
    public static readonly int _LOGGING = _LOGFILE + 1;
    public static readonly int _LOGICAL = _LOGGING + 1;
    public static readonly int _LOGMINING = _LOGICAL + 1;
    public static readonly int _LOGOFF = _LOGMINING + 1;
    public static readonly int _LOW = _LOGOFF + 1;
    public static readonly int _LOW_COST_TBS = _LOW + 1;
    public static readonly int _LRTRIM = _LOW_COST_TBS + 1;
    public static readonly int _LTRIM = _LRTRIM + 1;
    public static readonly int _MAIN = _LTRIM + 1;
    public static readonly int _MANAGE = _MAIN + 1;
    public static readonly int _MANAGEMENT = _MANAGE + 1;
    public static readonly int _MANUAL = _MANAGEMENT + 1;
    public static readonly int _MAPPING = _MANUAL + 1;
    public static readonly int _MASK = _MAPPING + 1;
    public static readonly int _MATCH_RECOGNIZE = _MASK + 1;
    public static readonly int _MAXDATAFILES = _MATCH_RECOGNIZE + 1;
    public static readonly int _MAXEXTENTS = _MAXDATAFILES + 1;
    public static readonly int _MAXINSTANCES = _MAXEXTENTS + 1;
    public static readonly int _MAXLEN = _MAXINSTANCES + 1;
    public static readonly int _MAXLOGFILES = _MAXLEN + 1;
    public static readonly int _MAXLOGHISTORY = _MAXLOGFILES + 1;
    public static readonly int _MAXLOGMEMBERS = _MAXLOGHISTORY + 1;
    public static readonly int _MAXSIZE = _MAXLOGMEMBERS + 1;
    public static readonly int _MAXTRANS = _MAXSIZE + 1;
    public static readonly int _MDSYS = _MAXTRANS + 1;
    public static readonly int _MEASURES = _MDSYS + 1;
    /// <summary>
    /// The plural _MEASURES comes first at base + 270 and the singular _MEASURE follows at base +
    /// 271. They are distinct kinds, so matching one never matches the other.
    /// </summary>
    public static readonly int _MEASURE = _MEASURES + 1;
    public static readonly int _MEDIUM = _MEASURE + 1;
    public static readonly int _MEMCOMPRESS = _MEDIUM + 1;
    public static readonly int _MEMOPTIMIZE = _MEMCOMPRESS + 1;
    public static readonly int _METADATA = _MEMOPTIMIZE + 1;
    public static readonly int _MINEXTENTS = _METADATA + 1;
    public static readonly int _MINING = _MINEXTENTS + 1;
    public static readonly int _MISMATCH = _MINING + 1;
    public static readonly int _MISSING = _MISMATCH + 1;
    public static readonly int _MODE = _MISSING + 1;
    public static readonly int _MODEL = _MODE + 1;
    public static readonly int _MODIFICATION = _MODEL + 1;
    public static readonly int _MONITORING = _MODIFICATION + 1;
    public static readonly int _MOUNT = _MONITORING + 1;
    public static readonly int _MOVEMENT = _MOUNT + 1;
    public static readonly int _MULTIVALUE = _MOVEMENT + 1;
    public static readonly int _MUTABLE = _MULTIVALUE + 1;
    /// <summary>
    /// Renaming a field means updating two places: its own declaration and the initializer of the
    /// field that follows it. The chain only depends on names, so the values stay the same as long
    /// as every link still points one line up.
    /// </summary>
    public static readonly int _NEWLINE = _MUTABLE + 1;
    public static readonly int _NEXTVAL = _NEWLINE + 1;
    public static readonly int _NOARCHIVELOG = _NEXTVAL + 1;
    public static readonly int _NOAUDIT = _NOARCHIVELOG + 1;
    public static readonly int _NOBADFILE = _NOAUDIT + 1;
    public static readonly int _NOCHECK = _NOBADFILE + 1;
    public static readonly int _NOCOMPRESS = _NOCHECK + 1;
    public static readonly int _NOCOPY = _NOCOMPRESS + 1;
    public static readonly int _NODIRECTIO = _NOCOPY + 1;
    public static readonly int _NODISCARDFILE = _NODIRECTIO + 1;
    public static readonly int _NOEXTEND = _NODISCARDFILE + 1;
    public static readonly int _NOKEEP = _NOEXTEND + 1;
    public static readonly int _NOLOGFILE = _NOKEEP + 1;
    public static readonly int _NOLOGGING = _NOLOGFILE + 1;
    public static readonly int _NOMAPPING = _NOLOGGING + 1;
    public static readonly int _NOMONITORING = _NOMAPPING + 1;
    public static readonly int _NONEDITIONABLE = _NOMONITORING + 1;
    public static readonly int _NONSCHEMA = _NONEDITIONABLE + 1;
    public static readonly int _NONULLIF = _NONSCHEMA + 1;
    public static readonly int _NOPARALLEL = _NONULLIF + 1;
    public static readonly int _NOPARTITION = _NOPARALLEL + 1;
    public static readonly int _NOPRECHECK = _NOPARTITION + 1;
    public static readonly int _NORESETLOGS = _NOPRECHECK + 1;
    public static readonly int _NORMAL = _NORESETLOGS + 1;
    public static readonly int _NOROWDEPENDENCIES = _NORMAL + 1;
    public static readonly int _NOSCALE = _NOROWDEPENDENCIES + 1;
    public static readonly int _NOSHARD = _NOSCALE + 1;
    public static readonly int _NOSORT = _NOSHARD + 1;
    public static readonly int _NOTFOUND = _NOSORT + 1;
    public static readonly int _NOTIFICATION = _NOTFOUND + 1;
    public static readonly int _NOTRIM = _NOTIFICATION + 1;
    public static readonly int _NOVALIDATE = _NOTRIM + 1;
    public static readonly int _NOWAIT = _NOVALIDATE + 1;
    public static readonly int _NUMERAL = _NOWAIT + 1;
    public static readonly int _NVARCHAR2 = _NUMERAL + 1;
    public static readonly int _NVL = _NVARCHAR2 + 1;
    public static readonly int _NVL2 = _NVL + 1;
    public static readonly int _OFFLINE = _NVL2 + 1;
    public static readonly int _OID = _OFFLINE + 1;
    public static readonly int _OIDINDEX = _OID + 1;
    public static readonly int _OLTP = _OIDINDEX + 1;
    public static readonly int _ONLINE = _OLTP + 1;
    public static readonly int _OPAQUE = _ONLINE + 1;
    public static readonly int _OPERATOR = _OPAQUE + 1;
    public static readonly int _OPTIMAL = _OPERATOR + 1;
    public static readonly int _OPTIMIZE = _OPTIMAL + 1;
    public static readonly int _OPTIONALLY = _OPTIMIZE + 1;
    public static readonly int _ORACLE_DATAPUMP = _OPTIONALLY + 1;
    public static readonly int _ORACLE_HDFS = _ORACLE_DATAPUMP + 1;
    public static readonly int _ORACLE_HIVE = _ORACLE_HDFS + 1;
    public static readonly int _ORACLE_LOADER = _ORACLE_HIVE + 1;
    public static readonly int _ORGANIZATION = _ORACLE_LOADER + 1;
    public static readonly int _OSON = _ORGANIZATION + 1;
    public static readonly int _OUTLINE = _OSON + 1;
    public static readonly int _OVERRIDE = _OUTLINE + 1;
    public static readonly int _OWN = _OVERRIDE + 1;
    public static readonly int _P = _OWN + 1;
    public static readonly int _PACKAGE = _P + 1;
    public static readonly int _PAIRS = _PACKAGE + 1;
    public static readonly int _PARALLEL_ENABLE = _PAIRS + 1;
    public static readonly int _PARENT = _PARALLEL_ENABLE + 1;
    public static readonly int _PATTERN = _PARENT + 1;
    public static readonly int _PCTFREE = _PATTERN + 1;
    public static readonly int _PCTINCREASE = _PCTFREE + 1;
    public static readonly int _PCTTHRESHOLD = _PCTINCREASE + 1;
    public static readonly int _PCTUSED = _PCTTHRESHOLD + 1;
    public static readonly int _PCTVERSION = _PCTUSED + 1;
    public static readonly int _PERSISTABLE = _PCTVERSION + 1;
    public static readonly int _PIPE = _PERSISTABLE + 1;
    public static readonly int _PIPELINED = _PIPE + 1;
    public static readonly int _PLAN = _PIPELINED + 1;
    public static readonly int _PLS_INTEGER = _PLAN + 1;
    public static readonly int _PLUGGABLE = _PLS_INTEGER + 1;
    public static readonly int _POLYMORPHIC = _PLUGGABLE + 1;
    public static readonly int _PRAGMA = _POLYMORPHIC + 1;
    public static readonly int _PREBUILT = _PRAGMA + 1;
    public static readonly int _PRECHECK = _PREBUILT + 1;
    public static readonly int _PREPROCESSOR = _PRECHECK + 1;
    public static readonly int _PRIORITY = _PREPROCESSOR + 1;
    public static readonly int _PRIVATE = _PRIORITY + 1;
    public static readonly int _PRIVILEGE = _PRIVATE + 1;
    public static readonly int _PROGRAM = _PRIVILEGE + 1;
    public static readonly int _PROCESS = _PROGRAM + 1;
    public static readonly int _QSTRING = _PROCESS + 1;
    public static readonly int _QUOTA = _QSTRING + 1;
    public static readonly int _RATIO_TO_REPORT = _QUOTA + 1;
    public static readonly int _RAW = _RATIO_TO_REPORT + 1;
    public static readonly int _READSIZE = _RAW + 1;
    public static readonly int _RECORD = _READSIZE + 1;
    public static readonly int _RECORDS = _RECORD + 1;
    public static readonly int _RECOVER = _RECORDS + 1;
    public static readonly int _RECYCLE = _RECOVER + 1;
    public static readonly int _REDACTION = _RECYCLE + 1;
    public static readonly int _REDEFINE = _REDACTION + 1;
    public static readonly int _REDUCED = _REDEFINE + 1;
    public static readonly int _REJECT = _REDUCED + 1;
    public static readonly int _REKEY = _REJECT + 1;
    public static readonly int _RELATIONAL = _REKEY + 1;
    public static readonly int _RELIES_ON = _RELATIONAL + 1;
    public static readonly int _REMOTE = _RELIES_ON + 1;
    public static readonly int _REPLICATION = _REMOTE + 1;
    public static readonly int _RESETLOGS = _REPLICATION + 1;
    public static readonly int _RESTRICT_REFERENCES = _RESETLOGS + 1;
    public static readonly int _RESTRICTED = _RESTRICT_REFERENCES + 1;
    public static readonly int _RESULT_CACHE = _RESTRICTED + 1;
    public static readonly int _RESUMABLE = _RESULT_CACHE + 1;
    public static readonly int _RETENTION = _RESUMABLE + 1;
    public static readonly int _REUSE = _RETENTION + 1;
    public static readonly int _REWRITE = _REUSE + 1;
    public static readonly int _RNDS = _REWRITE + 1;
    public static readonly int _RNPS = _RNDS + 1;
    public static readonly int _ROLES = _RNPS + 1;
    public static readonly int _ROUND = _ROLES + 1;
    public static readonly int _ROWCOUNT = _ROUND + 1;
    public static readonly int _ROWDEPENDENCIES = _ROWCOUNT + 1;
    public static readonly int _ROWID = _ROWDEPENDENCIES + 1;
    public static readonly int _ROWLABEL = _ROWID + 1;
    public static readonly int _ROWNUM = _ROWLABEL + 1;
    public static readonly int _ROWTYPE = _ROWNUM + 1;
    public static readonly int _RTRIM = _ROWTYPE + 1;
    public static readonly int _RULES = _RTRIM + 1;
    public static readonly int _SALT = _RULES + 1;
    public static readonly int _SAMPLE = _SALT + 1;
    public static readonly int _SAVE = _SAMPLE + 1;
    public static readonly int _SCHEDULER = _SAVE + 1;
    public static readonly int _SCN = _SCHEDULER + 1;
    public static readonly int _SDO_GEOMETRY = _SCN + 1;
    public static readonly int _SDO_GEORASTER = _SDO_GEOMETRY + 1;
    public static readonly int _SDO_TOPO_GEOMETRY = _SDO_GEORASTER + 1;
    public static readonly int _SECUREFILE = _SDO_TOPO_GEOMETRY + 1;
    public static readonly int _SEED = _SECUREFILE + 1;
    public static readonly int _SERIALLY_REUSABLE = _SEED + 1;
    /// <summary>
    /// _SERIALLY_REUSABLE is base + 419 and _SEGMENT, declared after it, is base + 420. Keeping the
    /// existing position of a field when editing nearby keeps every later number unchanged.
    /// </summary>
    public static readonly int _SEGMENT = _SERIALLY_REUSABLE + 1;
    public static readonly int _SELF = _SEGMENT + 1;
    public static readonly int _SERVERERROR = _SELF + 1;
    public static readonly int _SERVICE = _SERVERERROR + 1;
    public static readonly int _SETTINGS = _SERVICE + 1;
    public static readonly int _SHARD = _SETTINGS + 1;
    public static readonly int _SHARDED = _SHARD + 1;
    public static readonly int _SHARDS = _SHARDED + 1;
    public static readonly int _SHARE = _SHARDS + 1;
    public static readonly int _SHARED = _SHARE + 1;
    public static readonly int _SHARE_OF = _SHARED + 1;
    public static readonly int _SHARING = _SHARE_OF + 1;
    public static readonly int _SHRINK = _SHARING + 1;
    public static readonly int _SHUTDOWN = _SHRINK + 1;
    public static readonly int _SIBLINGS = _SHUTDOWN + 1;
    public static readonly int _SIZES = _SIBLINGS + 1;
    public static readonly int _SNAPSHOT = _SIZES + 1;
    public static readonly int _SORT = _SNAPSHOT + 1;
    public static readonly int _SQLBUF = _SORT + 1;
    public static readonly int _SQLERROR = _SQLBUF + 1;
    public static readonly int _SQL_MACRO = _SQLERROR + 1;
    public static readonly int _STARTOF = _SQL_MACRO + 1;
    public static readonly int _STARTUP = _STARTOF + 1;
    public static readonly int _STATEMENT_ID = _STARTUP + 1;
    public static readonly int _STDDEV = _STATEMENT_ID + 1;
    public static readonly int _STOP = _STDDEV + 1;
    public static readonly int _STORAGE = _STOP + 1;
    public static readonly int _STORE = _STORAGE + 1;
    public static readonly int _SUBPARTITION = _STORE + 1;
    public static readonly int _SUBPARTITIONS = _SUBPARTITION + 1;
    public static readonly int _SUBSTITUTABLE = _SUBPARTITIONS + 1;
    public static readonly int _SUBTYPE = _SUBSTITUTABLE + 1;
    public static readonly int _SUCCESSFUL = _SUBTYPE + 1;
    public static readonly int _SUPPLEMENTAL = _SUCCESSFUL + 1;
    public static readonly int _SUPPRESSES_WARNING_6009 = _SUPPLEMENTAL + 1;
    public static readonly int _SWITCH = _SUPPRESSES_WARNING_6009 + 1;
    /// <summary>
    /// _SWITCH is base + 455 and _SUSPEND is base + 456. The chain continues without gaps no matter
    /// how the names are ordered.
    /// </summary>
    public static readonly int _SUSPEND = _SWITCH + 1;
    public static readonly int _SYS = _SUSPEND + 1;
    public static readonly int _SYSBACKUP = _SYS + 1;
    public static readonly int _SYSDATE = _SYSBACKUP + 1;
    public static readonly int _SYSDBA = _SYSDATE + 1;
    public static readonly int _SYSDG = _SYSDBA + 1;
    public static readonly int _SYSGUID = _SYSDG + 1;
    public static readonly int _SYSKM = _SYSGUID + 1;
    public static readonly int _SYSOPER = _SYSKM + 1;
    public static readonly int _SYS_REFCURSOR = _SYSOPER + 1;
    public static readonly int _T = _SYS_REFCURSOR + 1;
    public static readonly int _TABLEEXISTS = _T + 1;
    public static readonly int _TERMINATED = _TABLEEXISTS + 1;
    public static readonly int _TERRITORY = _TERMINATED + 1;
    /// <summary>
    /// _TERRITORY is base + 469 and _TDO is base + 470. Every field in the chain is exactly one
    /// above its predecessor, so there are no gaps to reuse when adding a keyword.
    /// </summary>
    public static readonly int _TDO = _TERRITORY + 1;
    public static readonly int _THAN = _TDO + 1;
    public static readonly int _THESE = _THAN + 1;
    public static readonly int _THREAD = _THESE + 1;
    public static readonly int _TIER = _THREAD + 1;
    public static readonly int _TIMEZONE_ABBR = _TIER + 1;
    public static readonly int _TIMEZONE_REGION = _TIMEZONE_ABBR + 1;
    public static readonly int _TO_DATE = _TIMEZONE_REGION + 1;
    public static readonly int _TO_NUMBER = _TO_DATE + 1;
    public static readonly int _TO_TIMESTAMP = _TO_NUMBER + 1;
    public static readonly int _TO_TIMESTAMP_TZ = _TO_TIMESTAMP + 1;
    public static readonly int _TRACING = _TO_TIMESTAMP_TZ + 1;
    public static readonly int _TRANSFORMS = _TRACING + 1;
    public static readonly int _TRIGGERS = _TRANSFORMS + 1;
    public static readonly int _TRUNC = _TRIGGERS + 1;
    public static readonly int _TRUST = _TRUNC + 1;
    public static readonly int _TUNING = _TRUST + 1;
    public static readonly int _TYPENAME = _TUNING + 1;
    public static readonly int _UDF = _TYPENAME + 1;
    public static readonly int _UID = _UDF + 1;
    public static readonly int _UNLIMITED = _UID + 1;
    public static readonly int _UNPLUG = _UNLIMITED + 1;
    public static readonly int _UNUSABLE = _UNPLUG + 1;
    public static readonly int _UPDATED = _UNUSABLE + 1;
    public static readonly int _UPDATING = _UPDATED + 1;
    public static readonly int _URITYPE = _UPDATING + 1;
    public static readonly int _UROWID = _URITYPE + 1;
    public static readonly int _USABLE = _UROWID + 1;
    public static readonly int _USTRING = _USABLE + 1;
    public static readonly int _VALIDATE = _USTRING + 1;
    public static readonly int _VARIANCE = _VALIDATE + 1;
    public static readonly int _VARRAY = _VARIANCE + 1;
    /// <summary>
    /// _VARRAY is base + 501 and _VARCHAR2 is base + 502. Lookups by kind have to use these fields,
    /// not an assumed alphabetical position.
    /// </summary>
    public static readonly int _VARCHAR2 = _VARRAY + 1;
    public static readonly int _VARIABLE = _VARCHAR2 + 1;
    public static readonly int _VARRAYS = _VARIABLE + 1;
    public static readonly int _VERSIONS = _VARRAYS + 1;
    public static readonly int _VIRTUAL = _VERSIONS + 1;
    public static readonly int _VISIBLE = _VIRTUAL + 1;
    public static readonly int _WAIT = _VISIBLE + 1;
    public static readonly int _WHITESPACE = _WAIT + 1;
    public static readonly int _WNDS = _WHITESPACE + 1;
    public static readonly int _WNPS = _WNDS + 1;
    public static readonly int _WORKERID = _WNPS + 1;
    public static readonly int _WRAPPED = _WORKERID + 1;
    public static readonly int _XDB = _WRAPPED + 1;
    public static readonly int _XDBURITYPE = _XDB + 1;
    public static readonly int _XMLELEMENT = _XDBURITYPE + 1;
    public static readonly int _XMLINDEX = _XMLELEMENT + 1;
    public static readonly int _XMLPI = _XMLINDEX + 1;
    public static readonly int _XMLSCHEMA = _XMLPI + 1;
    public static readonly int _XMLSEQUENCE = _XMLSCHEMA + 1;
    public static readonly int _XMLSERIALIZE = _XMLSEQUENCE + 1;
    public static readonly int _XMLTAG = _XMLSERIALIZE + 1;
    public static readonly int _XMLTYPE = _XMLTAG + 1;
    /// <summary>
    /// _ZONED closes the chain at base + 524. A keyword appended after it must be declared as
    /// _ZONED + 1, and NEXT_TOKEN_KIND must then be changed to name the new field. Otherwise
    /// NEXT_TOKEN_KIND would equal the new keyword's kind and hand that same number out again.
    /// </summary>
    public static readonly int _ZONED = _XMLTYPE + 1;

    /// <summary>
    /// This hides the base NEXT_TOKEN_KIND with one past the last chained keyword, base + 525,
    /// which leaves room for the 525 kinds from _ACCESSIBLE to _ZONED. Static fields are not
    /// virtual, so code naming the base type still gets the base value, and only code naming this
    /// type sees the new one. A further subclass can start its own chain here, the same way
    /// _ACCESSIBLE starts from the base value.
    /// </summary>
    public static readonly new int NEXT_TOKEN_KIND = _ZONED + 1;

    /// <summary>
    /// The second run is counted from the base Extent, not from NEXT_TOKEN_KIND. Each field adds a
    /// fixed offset instead of chaining to its neighbour. For example, if the base Extent is 900,
    /// _DOLLAR_ELSE is 901, _DOLLAR_THEN is 905 and _CARET is 906.
    /// </summary>
    public static readonly int _DOLLAR_ELSE = Miberia.AnsiSql.Parser.Tokens.Extent + 1;
    /// <summary>
    /// The offsets are written out literally, so reordering these six lines does not change any
    /// value. Giving two fields the same offset, however, would make them the same kind, and
    /// nothing in the code would flag it.
    /// </summary>
    public static readonly int _DOLLAR_ELSIF = Miberia.AnsiSql.Parser.Tokens.Extent + 2;
    public static readonly int _DOLLAR_END = Miberia.AnsiSql.Parser.Tokens.Extent + 3;
    public static readonly int _DOLLAR_IF = Miberia.AnsiSql.Parser.Tokens.Extent + 4;
    public static readonly int _DOLLAR_THEN = Miberia.AnsiSql.Parser.Tokens.Extent + 5;
    /// <summary>
    /// _CARET shares the Extent-based run with the dollar-prefixed kinds and takes the highest
    /// offset, + 6.
    /// </summary>
    public static readonly int _CARET = Miberia.AnsiSql.Parser.Tokens.Extent + 6;

    /// <summary>
    /// Unlike NEXT_TOKEN_KIND, this hiding Extent equals the last kind used, so it has the same
    /// value as _CARET rather than one past it. Adding a seventh kind to this run means giving it
    /// base Extent + 7 and raising this offset to + 7. Otherwise the new kind would lie beyond
    /// Extent, and code that starts counting at Extent + 1 could reuse it.
    /// </summary>
    public static new readonly
        int Extent = Miberia.AnsiSql.Parser.Tokens.Extent + 6;
}
