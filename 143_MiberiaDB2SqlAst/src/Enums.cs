/*
 * Defines closed sets of keyword choices for the nodes of a DB2 SQL syntax tree. Most enums are
 * small and list the alternatives allowed at one place in the grammar, while Keyword is the broad
 * list and Operator holds operator codes. All the enums share one numbering. A member usually has
 * the same integer as the Keyword or Operator member with the same spelling, so a cast through int
 * moves between enums without a lookup table. For example, (Keyword)(int)YesNo.Yes is Keyword.YES,
 * because both are 963. No validation is declared here, so casting an unlisted integer still
 * succeeds and gives an unnamed value.
 */
namespace Miberia.DB2.Sql.Ast;

/// <summary>
/// Both values are the same as Keyword.ACTIVATE and Keyword.DEACTIVATE. As with most enums here, no
/// member is 0, so a default or uninitialized field of this type holds 0, which is neither choice
/// and fails Enum.IsDefined.
/// </summary>
public enum ActivateDeactivate
{
    Activate = 651,
    Deactivate = 724,
}

/// <summary>
/// None of 6, 509 or 174 has a Keyword member with the same value, so casting one of these to
/// Keyword gives an unnamed value instead of a spelling.
/// </summary>
public enum AddSetDrop
{
    Add = 6,
    Set = 509,
    Drop = 174,
}

public enum AllowDisallow
{
    Allow = 654,
    Disallow = 736,
}

/// <summary>
/// Asc (22) and Desc (159) match Keyword.Asc and Keyword.Desc. Random (868) matches Keyword.RANDOM
/// and is shared with ReplicationRandom.Random.
/// </summary>
public enum AscDescRandom
{
    Asc = 22,
    Desc = 159,
    Random = 868,
}

public enum BeginEnd
{
    Begin = 37,
    End_ = 187,
}

/// <summary>
/// The two spellings keep separate values, 673 and 672, so the spelling used stays distinguishable.
/// MaxErrorsMax_Errors, MaxRowsMax_Rows, NullValueNull_Value, RecordDelimRecord_Delimiter,
/// SkipRowsSkip_Rows and TruncStringTruncate_String follow the same pattern.
/// </summary>
public enum BoolStyleBooleanStyle
{
    BOOLSTYLE = 673,
    BOOLEAN_STYLE = 672,
}

public enum ByOn
{
    By = 53,
    On = 390,
}

public enum CallerClient
{
    CALLER = 678,
    CLIENT = 689,
}

public enum CcsiClauseKeywordValue
{
    Ascii = 23,
    Unicode = 942,
    Ebcdic = 742,
}

public enum ChangedAll
{
    Changed = 683,
    All = 9,
}

/// <summary>
/// None of 67, 70, 269 or 270 appears in Keyword, so these members do not round-trip to Keyword
/// through int.
/// </summary>
public enum CharCharacterIntInteger
{
    CHAR = 67,
    CHARACTER = 70,
    INT = 269,
    INTEGER = 270,
}

public enum ClientKeyword
{
    ACCTNG = 650,
    APPLNAME = 659,
    USERID = 946,
    WRKSTNNAME = 958,
}

public enum Codeunits
{
    CODEUNITS16 = 690,
    CODEUNITS32 = 691,
}

/// <summary>
/// The values match Operator's members of the same names, not Keyword's. For example,
/// (Operator)(int)ComparisonOperator.LtEquals is Operator.LtEquals, 17. Declaration order differs
/// from numeric order: sorted by value the members run Equal 11, LessThan 13, GreaterThan 14,
/// LtEquals 17, GtEquals 18, Different 20.
/// </summary>
public enum ComparisonOperator
{
    Equal = 11,
    Different = 20,
    LessThan = 13,
    GreaterThan = 14,
    LtEquals = 17,
    GtEquals = 18,
}

public enum CompressOption
{
    GZIP = 768,
    NO = 365,
    LZ4 = 809,
}

public enum ConditionInformationKeyword
{
    DB2_TOKEN_STRING = 716,
    MESSAGE_TEXT = 325,
}

public enum CurrentClientKeyword
{
    CLIENT_ACCTNG = 685,
    CLIENT_APPLNAME = 686,
    CLIENT_USERID = 687,
    CLIENT_WRKSTNNAME = 688,
}

public enum DateTimeSpecialRegister
{
    Time = 559,
    Date = 138,
    Timestamp = 560,
}

/// <summary>
/// Only Anchor, DbClob, Graphic, Long, Num, Row and Vargraphic have a Keyword member with the same
/// value. Array is 20, the same number as ComparisonOperator.Different and Operator.Different, so
/// an int that passes through the wrong enum keeps its number but changes its name.
/// </summary>
public enum Db2Type
{
    Anchor = 657,
    Array = 20,
    Cursor = 134,
    DbClob = 719,
    DistinctType = 169,
    Graphic = 767,
    Long = 309,
    Num = 834,
    Ref = 453,
    Row = 485,
    SecurityType = 499,
    Vargraphic = 950,
    Xml = 637,
}

/// <summary>
/// DBCLOB, Num, Vargraphic, Xml and Cursor repeat Db2Type's numbers, so
/// (Db2Type)(int)Db2TypeAlias.DBCLOB is Db2Type.DbClob, 719. First (232) has no counterpart in
/// Db2Type or Keyword.
/// </summary>
public enum Db2TypeAlias
{
    First = 232,
    DBCLOB = 719,
    Num = 834,
    Vargraphic = 950,
    Xml = 637,
    Cursor = 134,
}

public enum DbPartitionNum
{
    DBPARTITIONNUM = 722,
    DBPARTITIONNUMS = 723,
}

public enum DefaultConstant
{
    DEFAULT = 147,
    CONSTANT = 700,
}

public enum DeferredImmediate
{
    Deferred = 151,
    Immediate = 250,
}

public enum DropElementKeyword
{
    Unique = 597,
    Check = 75,
}

/// <summary>
/// Each plural is exactly one above its singular: Year 641 and Years 642, Microsecond 327 and
/// Microseconds 328. The same numbers label these words in Keyword.
/// </summary>
public enum DurationLabel
{
    Year = 641,
    Years = 642,
    Month = 340,
    Months = 341,
    Day = 140,
    Days = 141,
    Hour = 245,
    Hours = 246,
    Minute = 333,
    Minutes = 334,
    Second = 496,
    Seconds = 497,
    Microsecond = 327,
    Microseconds = 328,
}

public enum EncodingValue
{
    UTF8 = 947,
    LATIN9 = 792,
    INTERNAL = 785,
    DBCS_GRAPHIC = 720,
}

public enum FileDevice
{
    FILE = 207,
    DEVICE = 734,
}

public enum FormatFileFormat
{
    FORMAT = 220,
    FILE_FORMAT = 758,
}

public enum FoundOpen
{
    Found = 222,
    Open = 392,
}

/// <summary>
/// IGNOREZERO (774) and TRIM_NULLS (936) are both Keyword values, so either member maps back to its
/// Keyword spelling.
/// </summary>
public enum IgnoreZeroTrimNulls
{
    IGNOREZERO = 774,
    TRIM_NULLS = 936,
}

public enum ImplicitlyNot
{
    Implicitly = 777,
    Not = 375,
}

public enum IncludeHeaderColumnNames
{
    INCLUDEHEADER = 778,
    COLUMN_NAMES = 696,
}

public enum InclusiveExclusive
{
    Inclusive = 780,
    Exclusive = 749,
}

public enum IndexLong
{
    Index = 257,
    Long = 309,
}

public enum InheritNone
{
    INHERIT = 783,
    NONE = 370,
}

public enum IsolationLevelKeyword
{
    RR = 892,
    RS = 893,
    CS = 703,
    UR = 944,
}

public enum JsonBson
{
    Json = 281,
    Bson = 674,
}

/// <summary>
/// The first block runs from ACCORDING at 649 to YES at 963 with no gaps, one value per member in
/// declaration order, which gives 315 members. The second block holds lower values not in numeric
/// order (Continue 113 comes before Comment 92). No value appears twice, so Enum.GetName returns
/// one spelling for each number.
/// </summary>
public enum Keyword
{
    ACCORDING = 649,
    ACCTNG = 650,
    ACTIVATE = 651,
    ADAPTIVE = 652,
    AGE = 653,
    ALLOW = 654,
    ALTERAND = 655,
    ANALYZE_TABLE = 656,
    ANCHOR = 657,
    APPEND = 658,
    APPLNAME = 659,
    ARRAY_EXISTS = 660,
    ASSOCIATE = 661,
    ASUTIME = 662,
    ASYNCHRONY = 663,
    AUDIT = 664,
    AUTOMATIC = 665,
    AUTONOMUS = 666,
    AUTORESIZE = 667,
    AUX = 668,
    AUXILIARY = 669,
    BLANK = 670,
    BLOCKINSERT = 671,
    BOOLEAN_STYLE = 672,
    BOOLSTYLE = 673,
    BSON = 674,
    BUFFERPOOL = 675,
    BUSINESS_TIME = 676,
    CACHING = 677,
    CALLER = 678,
    CAPTURE = 679,
    CARDINALITY = 680,
    CCSID = 681,
    CHANGE = 682,
    CHANGED = 683,
    CHANGES = 684,
    CLIENT_ACCTNG = 685,
    CLIENT_APPLNAME = 686,
    CLIENT_USERID = 687,
    CLIENT_WRKSTNNAME = 688,
    CLIENT = 689,
    CODEUNITS16 = 690,
    CODEUNITS32 = 691,
    COLLECTION = 692,
    COLLID = 693,
    COMPARISONS = 694,
    COLUMN_DELIMITER = 695,
    COLUMN_NAMES = 696,
    COMPACT = 697,
    COMPRESS = 698,
    CONCAT = 699,
    CONSTANT = 700,
    CONTROL = 701,
    CRINSTRING = 702,
    CS = 703,
    CTRLCHARS = 704,
    CURRENT_LC_CTYPE = 705,
    CURRENT_SERVER = 706,
    CURRENT_TIMEZONE = 707,
    CURRVAL = 708,
    DATAOBJECT = 709,
    DATE_FORMAT = 710,
    DATEDELIM = 711,
    DATESTYLE = 712,
    DATETIMEDELIM = 713,
    DB2_RETURN_STATUS = 714,
    DB2_SQL_NESTING_LEVEL = 715,
    DB2_TOKEN_STRING = 716,
    DB2SECURITYLABEL = 717,
    DB2SQL = 718,
    DBCLOB = 719,
    DBCS_GRAPHIC = 720,
    DBINFO = 721,
    DBPARTITIONNUM = 722,
    DBPARTITIONNUMS = 723,
    DEACTIVATE = 724,
    DECIMAL_CHARACTER = 725,
    DECIMALDELIM = 726,
    DECPLUSBLANK = 727,
    DEFER = 728,
    DEFINE = 729,
    DEGREE = 730,
    DELIMITER = 731,
    DETAILED = 732,
    DETERMINED = 733,
    DEVICE = 734,
    DIMENSIONS = 735,
    DISALLOW = 736,
    DISTRIBUTION = 737,
    DISTRIBUTE = 738,
    DOCUMENT = 739,
    DROPPED = 740,
    DSSIZE = 741,
    EBCDIC = 742,
    EDITPROC = 743,
    ENCODING = 744,
    ENCRYPTION = 745,
    ENDING = 746,
    ERASE = 747,
    EXACT = 748,
    EXCLUSIVE = 749,
    EXPLAIN = 750,
    EXTEND = 751,
    EXTENSION = 752,
    EXTENTSIZE = 753,
    FEDERATED_TOOL = 754,
    FEDERATED = 755,
    FENCED = 756,
    FIELDPROC = 757,
    FILE_FORMAT = 758,
    FILENAME = 759,
    FILLRECORD = 760,
    FIXED = 761,
    FREE = 762,
    FREEPAGE = 763,
    G = 764,
    GBPCACHE = 765,
    GO = 766,
    GRAPHIC = 767,
    GZIP = 768,
    HASHING = 769,
    HIDDEN = 770,
    HIGH = 771,
    HISTORY = 772,
    ID = 773,
    IGNOREZERO = 774,
    IMPLEMENTATION = 775,
    IMPLICIT = 776,
    IMPLICITLY = 777,
    INCLUDEHEADER = 778,
    INCLUDEHIDDEN = 779,
    INCLUSIVE = 780,
    INCREASESIZE = 781,
    INDEXES = 782,
    INHERIT = 783,
    INITIALSIZE = 784,
    INTERNAL = 785,
    ISOBID = 786,
    ITERATE = 787,
    JAR = 788,
    JSON_EXISTS = 789,
    K = 790,
    LABEL = 791,
    LATIN9 = 792,
    LC_CTYPE = 793,
    LC_MESSAGES = 794,
    LC_TIME = 795,
    LEAVE = 796,
    LEVELTWO = 797,
    LFINSTRING = 798,
    LOCALE = 799,
    LOCATORS = 800,
    LOCK = 801,
    LOCKED = 802,
    LOCKMAX = 803,
    LOCKS = 804,
    LOCKSIZE = 805,
    LOGGED = 806,
    LONGVAR = 807,
    LOW = 808,
    LZ4 = 809,
    MAINTAINED = 810,
    MANAGED = 811,
    MATCHING = 812,
    MAX_ERRORS = 813,
    MAX_ROWS = 814,
    MAXERRORS = 815,
    MAXROWS = 816,
    MAXSIZE = 817,
    MDC = 818,
    MERIDIANDELIM = 819,
    MINPCTUSED = 820,
    MINUTEMINUTES = 821,
    MISSING = 822,
    MIXED = 823,
    MODE = 824,
    MOVEMENT = 825,
    MULTIPLIER = 826,
    NAMESPACE = 827,
    NEXTVAL = 828,
    NICKNAME = 829,
    NOLOG = 830,
    NOWAIT = 831,
    NULL_VALUE = 832,
    NULLVALUE = 833,
    NUM = 834,
    NUMPARTS = 835,
    OBID = 836,
    OCTETS = 837,
    OPTIMIZATION = 838,
    OPTIMIZE = 839,
    OPTIONS = 840,
    ORGANIZATION = 841,
    ORGANIZE = 842,
    OUTCOME = 843,
    OVERHEAD = 844,
    PACKAGE = 845,
    PADDED = 846,
    PAGE = 847,
    PAGESIZE = 848,
    PART = 849,
    PARTITIONED = 850,
    PARTITIONING = 851,
    PCTFREE = 852,
    PIECESIZE = 853,
    PLAN = 854,
    PLUS_ = 855,
    PORTION = 856,
    PREDICATES = 857,
    PREFETCHSIZE = 858,
    PREVIOUS = 859,
    PREVVAL = 860,
    PRIQTY = 861,
    PROGRAM = 862,
    PROPAGATE = 863,
    PSID = 864,
    QUERYNO = 865,
    QUOTEDNULL = 866,
    QUOTEDVALUE = 867,
    RANDOM = 868,
    RECORD_DELIMITER = 869,
    RECORDDELIM = 870,
    RECOVERY = 871,
    REGISTERS = 872,
    REGULAR = 873,
    RELEASE = 874,
    REMOTESOURCE = 875,
    REPLICATED = 876,
    REPLICATION = 877,
    REQUEST = 878,
    REQUIRE = 879,
    REQUIREQUOTES = 880,
    RESULT_SET_LOCATOR = 881,
    ROLLOUT = 882,
    ROUND_CEILING = 883,
    ROUND_DOWN = 884,
    ROUND_FLOOR = 885,
    ROUND_HALF_DOWN = 886,
    ROUND_HALF_EVEN = 887,
    ROUND_HALF_UP = 888,
    ROUND_UP = 889,
    ROUNDING = 890,
    ROWSET = 891,
    RR = 892,
    RS = 893,
    RULES = 894,
    RUN = 895,
    SAMPLED = 896,
    SBCS = 897,
    SCANS = 898,
    SCRATCHPAD = 899,
    SECQTY = 900,
    SECURED = 901,
    SELECTIVITY = 902,
    SHARE = 903,
    SINGLE = 904,
    SKIP_ROWS = 905,
    SKIPROWS = 906,
    SNAPSHOT = 907,
    SOCKETBUFSIZE = 908,
    SPECIAL = 909,
    SPECIFICATION = 910,
    SPLIT = 911,
    SQL_CCFLAGS = 912,
    STANDARD = 913,
    STARTING = 914,
    STAY = 915,
    STOGROUP = 916,
    STORAGE = 917,
    STORES = 918,
    STRICTNUMERIC = 919,
    STRING_DELIMITER = 920,
    SUMMARY = 921,
    SYSDATE = 922,
    SYSPROC = 923,
    SYSTIMESTAMP = 924,
    TAG = 925,
    TEMPORAL = 926,
    TIME_FORMAT = 927,
    TIMEDELIM = 928,
    TIMEEXTRAZEROS = 929,
    TIMEOUT = 930,
    TIMEROUNDNANOS = 931,
    TIMESTAMPFORMAT = 932,
    TIMEZONE = 933,
    TOKEN = 934,
    TRANSFERRATE = 935,
    TRIM_NULLS = 936,
    TRIMBLANKS = 937,
    TRUNCATE_STRING = 938,
    TRUNCSTRING = 939,
    TYPES = 940,
    UNCHECKED = 941,
    UNICODE = 942,
    UNSAMPLED = 943,
    UR = 944,
    URI = 945,
    USERID = 946,
    UTF8 = 947,
    VALIDATED = 948,
    VALIDPROC = 949,
    VARGRAPHIC = 950,
    VARIABLE = 951,
    VCAT = 952,
    VOLUMES = 953,
    WAIT = 954,
    WEAK = 955,
    WHENEVER = 956,
    WLM = 957,
    WRKSTNNAME = 958,
    XMLCAST = 959,
    XMLEXISTS = 960,
    XMLPARSE = 961,
    XMLSCHEMA = 962,
    YES = 963,
    /// <summary>
    /// LAST, 964, is one above YES and greater than every other member.
    /// </summary>
    LAST = 964,
    All = 9,
    Asc = 22,
    At = 27,
    Begin = 37,
    Binary = 41,
    Bit = 44,
    Both = 48,
    By = 53,
    Check = 75,
    Column = 88,
    Constraint = 108,
    Continue = 113,
    Comment = 92,
    Cube = 122,
    Current = 132,
    Day = 140,
    Days = 141,
    Date = 138,
    Default = 147,
    Deferred = 151,
    Desc = 159,
    Disable = 165,
    Double = 172,
    Enable = 184,
    End_ = 187,
    Error = 189,
    Exit = 201,
    False = 205,
    Fetch = 206,
    File = 207,
    Found = 222,
    Format = 220,
    From = 223,
    Group = 237,
    Handler = 240,
    Hour = 245,
    Hours = 246,
    Immediate = 250,
    Include = 254,
    Index = 257,
    Keep = 283,
    Json = 281,
    Large = 292,
    Leading = 294,
    Local = 302,
    Location = 305,
    Long = 309,
    M = 312,
    Maxvalue = 320,
    Member = 321,
    Message_Text = 325,
    Microsecond = 327,
    Microseconds = 328,
    Minute = 333,
    Minutes = 334,
    Minvalue = 335,
    Month = 340,
    Months = 341,
    No = 365,
    Not = 375,
    None = 370,
    Null = 376,
    Off = 386,
    On = 390,
    Open = 392,
    Partition = 418,
    Period = 424,
    Read = 449,
    Role = 478,
    Rollup = 480,
    Resignal = 464,
    Row = 485,
    Row_Count = 486,
    Schema = 492,
    Second = 496,
    Seconds = 497,
    Signal = 512,
    Static = 531,
    SqlException = 526,
    SqlWarning = 528,
    Symmetric = 542,
    System = 546,
    SystemTime = 544,
    Table = 548,
    Text = 556,
    Time = 559,
    Timestamp = 560,
    Trailing = 571,
    Treat = 580,
    True = 586,
    Undo = 595,
    Unique = 597,
    Unknown = 598,
    Update = 603,
    User = 608,
    variant = 618,
    Year = 641,
    Years = 642,
}

/// <summary>
/// All four values are the same as Keyword.False, Keyword.True, Keyword.Unknown and Keyword.Error.
/// </summary>
public enum KeywordOnError
{
    False = 205,
    True = 586,
    Unknown = 598,
    Error = 189,
}

public enum LargeRegular
{
    Large = 292,
    Regular = 873,
}

public enum LcKeywords
{
    Lc_messages = 794,
    Lc_time = 795,
}

public enum LeadingTrailingBothNone
{
    LEADING = 294,
    TRAILING = 571,
    BOTH = 48,
    NONE = 370,
}

/// <summary>
/// The only member is 0, so it is also the default value of the type.
/// </summary>
public enum LiteralKind
{
    TypeStringConstant = 0,
}

/// <summary>
/// GZIP (768) and LZ4 (809) are shared with CompressOption. LOCAL and YES take Keyword.Local's and
/// Keyword.YES's numbers.
/// </summary>
public enum LocalYesGZipLZ4
{
    GZIP = 768,
    LOCAL = 302,
    YES = 963,
    LZ4 = 809,
}

public enum LockType
{
    Share = 903,
    Update = 603,
    Exclusive = 749,
}

public enum LoggedCompact
{
    Logged = 806,
    Compact = 697,
}

public enum MaintainedByKeyword
{
    System = 546,
    User = 608,
    Replication = 877,
    Federated_tool = 754,
}

/// <summary>
/// MAXERRRORS has 815, the value of Keyword.MAXERRORS, and MAX_ERRORS has 813, the value of
/// Keyword.MAX_ERRORS.
/// </summary>
public enum MaxErrorsMax_Errors
{
    MAXERRRORS = 815,
    MAX_ERRORS = 813,
}

public enum MaxRowsMax_Rows
{
    MAXROWS = 816,
    MAX_ROWS = 814,
}

public enum MinvalueMaxvalue
{
    Minvalue = 335,
    Maxvalue = 320,
}

public enum NoneChanges
{
    None = 370,
    Changes = 684,
}

public enum NonePlusBlank
{
    NONE = 370,
    PLUS = 855,
    BLANK = 670,
}

public enum NullValueNull_Value
{
    NULLVALUE = 833,
    NULL_VALUE = 832,
}

public enum OnOffModeKeyword
{
    TRUE = 586,
    FALSE = 205,
    ON = 390,
    OFF = 386,
    NULL = 376,
}

public enum OnOffTrueFalseKeep
{
    ON = 390,
    OFF = 386,
    TRUE = 586,
    FALSE = 205,
    KEEP = 283,
}

/// <summary>
/// DIFB to GTEQC take 0 to 4, and LAST is 5, one above them. The other six members repeat
/// ComparisonOperator's numbers. So 6 to 10, 12, 15, 16 and 19 are unnamed, and the default value 0
/// is DIFB.
/// </summary>
public enum Operator
{
    DIFB = 0,
    LTEQB = 1,
    LTEQC = 2,
    GTEQB = 3,
    GTEQC = 4,
    LAST = 5,
    Equal = 11,
    Different = 20,
    LessThan = 13,
    GreaterThan = 14,
    LtEquals = 17,
    GtEquals = 18,
}

public enum Partition
{
    Partition = 418,
    Part = 849,
}

/// <summary>
/// LAST is the only member and is 0, so a default Punctuator already equals LAST.
/// </summary>
public enum Punctuator
{
    LAST = 0,
}

public enum QuotedValueStringDelimiter
{
    QUOTEDVALUE = 867,
    STRING_DELIMITER = 920,
}

public enum ReadFetch
{
    Read = 449,
    Fetch = 206,
}

public enum RecordDelimRecord_Delimiter
{
    RECORDDELIM = 870,
    RECORD_DELIMITER = 869,
}

public enum ReplicationRandom
{
    Replication = 877,
    Random = 868,
}

public enum RowColumn
{
    Column = 88,
    Row = 485,
}

public enum RowTableBlockinsert
{
    Row = 485,
    Table = 548,
    Blockinsert = 671,
}

public enum SampledUnsampled
{
    Sampled = 896,
    Unsampled = 943,
}

public enum SingleYesDoubleNo
{
    SINGLE = 904,
    YES = 963,
    DOUBLE = 172,
    NO = 365,
}

/// <summary>
/// K (790), M (312) and G (764) are the same as Keyword.K, Keyword.M and Keyword.G.
/// </summary>
public enum SizeKind
{
    K = 790,
    M = 312,
    G = 764,
}

public enum SkipRowsSkip_Rows
{
    SKIPROWS = 906,
    SKIP_ROWS = 905,
}

/// <summary>
/// Neither 527 nor 524 is a Keyword value, so these members cannot be cast to a named Keyword.
/// </summary>
public enum SqlstateSqlcode
{
    SQLSTATE = 527,
    SQLCODE = 524,
}

/// <summary>
/// ROW_COUNT (486) matches Keyword.Row_Count, and the other two match Keyword's entries of the same
/// spelling.
/// </summary>
public enum StatementInformationKeyword
{
    DB2_RETURN_STATUS = 714,
    DB2_SQL_NESTING_LEVEL = 715,
    ROW_COUNT = 486,
}

public enum StaticAdaptive
{
    Static = 531,
    Adaptive = 652,
}

public enum StringSubtype
{
    Bit = 44,
    Sbcs = 897,
    Mixed = 823,
}

public enum SymmetricHighLow
{
    Symmetric = 542,
    High = 771,
    Low = 808,
}

public enum SystemUser
{
    System = 546,
    User = 608,
}

/// <summary>
/// BINARY is 41, matching Keyword.Binary in the lower block. TEXT, INTERNAL and FIXED also take
/// Keyword's numbers for the same words.
/// </summary>
public enum TextInternalBinaryFixed
{
    TEXT = 556,
    INTERNAL = 785,
    BINARY = 41,
    FIXED = 761,
}

public enum TimeRoundNanosTimeExtraZeros
{
    TIMEROUNDNANOS = 931,
    TIMEEXTRAZEROS = 929,
}

public enum TimestampToken
{
    Timestamp = 560,
    Token = 934,
}

public enum TreatXmlcastKeywords
{
    Treat = 580,
    Xmlcast = 959,
}

public enum TruncStringTruncate_String
{
    TRUNCSTRING = 939,
    TRUNCATE_STRING = 938,
}

public enum UniqueCheckConstraint
{
    Check = 75,
    Constraint = 108,
}

/// <summary>
/// Uri (945) and Location (305) match Keyword.URI and Keyword.Location.
/// </summary>
public enum UriLocation
{
    Uri = 945,
    Location = 305,
}

public enum UserGroupRole
{
    User = 608,
    Group = 237,
    Role = 478,
}

public enum UserSchemaMember
{
    User = 608,
    Schema = 492,
    Member = 321,
}

/// <summary>
/// Yes 963 and No 365 are the same as SingleYesDoubleNo.YES and NO and Keyword.YES and No, so a
/// value moves between these three enums by its number.
/// </summary>
public enum YesNo
{
    Yes = 963,
    No = 365,
}
