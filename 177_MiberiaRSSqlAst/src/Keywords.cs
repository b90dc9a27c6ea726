/*
 * Gives SQL keywords used in this namespace fixed integer codes in Keyword, with Operator and
 * Punctuator holding their own codes. The many small enums that follow each list a few
 * alternatives. Most of their members are set from Keyword members, so casting one to int or to
 * Keyword keeps the same code. Others use bare numbers: some equal a Keyword value and some match
 * no Keyword member at all. There are no methods or shared state, only declarations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Values are explicit, not contiguous and not in declaration order (All is 9, Drop is 174).
    /// Later enums copy many of them through Keyword.X, so changing a value here also changes those
    /// enums.
    /// </summary>
    public enum Keyword
    {
        All = 9,

        // Actions
        Assumerole = 873,
        Drop = 174,

        Rule = 820,
        Share = 830,

        /// <summary>
        /// RowGroupSize (939) is declared apart from its numeric neighbours Rls (938) and RunLength
        /// (940), so the order of declaration says nothing about the codes.
        /// </summary>
        RowGroupSize = 939,

        /// <summary>
        /// RSForPrivilegeKeywords.Copy takes its value from this member.
        /// </summary>
        Copy_ = 117,

        Default = 147,
        Disable = 165,

        Group = 237,
        Ignore = 249,
        Key = 284,
        No = 365,
        None = 370,

        Restricted = 817,
        Remove = 812,

        Role = 478,

        Schema = 492,

        Table = 548,

        Duplicates = 692,

        // Unload
        AddQuotes = 868,
        AllowOverwrite = 870,
        Fields = 702,

        Adx = 869,
        Compound_ = 883,
        Conjunction = 884,
        Binding = 876,

        Account = 867,
        Approximate = 871,
        Arn = 872,
        Auto = 874,
        Az64 = 875,
        Bytedict = 877,
        Bzip2 = 878,
        Cancel = 879,
        Case_insensitive = 880,
        Case_sensitive = 881,
        CleanPath = 882,
        Continue_handler = 885,
        DataShare = 886,
        DataShares = 887,
        Deflate = 888,
        Delimited = 889,
        Delta32k = 890,
        Distkey = 891,
        Diststyle = 892,
        Encode = 893,
        Even = 894,
        Exit_handler = 895,
        Explain = 896,
        Explicit = 897,
        ExternalId = 898,
        FixedWidth = 899,
        Gb = 900,
        Hllsketch = 901,
        IamRole = 902,
        Includenew = 903,
        Inputformat = 904,
        Interleaved = 905,
        Kb = 906,
        Lambda = 907,
        Lines = 908,
        Lzo = 909,
        Lzop = 910,
        ManagedBy = 911,
        Masking = 912,
        MaxBatchRows = 913,
        MaxBatchSize = 914,
        MaxFileSize = 915,
        Mb = 916,
        MlFunc = 917,
        Model = 918,
        Mostly8 = 919,
        Mostly16 = 920,
        Mostly32 = 921,
        Namespace = 922,
        Nonatomic = 923,
        Offline = 924,
        ObjectTransform = 925,
        Outputformat = 926,
        Partitioned = 927,
        Permissions = 928,
        Predicate = 929,
        Properties = 930,
        Provider = 931,
        PublicAccessible = 932,
        Quota = 933,
        Raw = 934,
        Rcfile = 935,
        Region = 936,
        RetryTimeout = 937,
        Rls = 938,
        RunLength = 940,
        SageMaker = 941,
        Sequencefile = 942,
        Serde = 943,
        SerdeProperties = 944,
        Snapshot = 945,
        Sortkey = 946,
        Super = 947,
        Sysdate = 948,
        Syslog = 949,
        Tb = 950,
        Terminated = 951,
        Text255 = 952,
        Text32k = 953,
        Textfile = 954,
        Timeout = 955,
        Top = 956,
        Unload = 957,
        Unrestricted = 958,
        Via = 959,
        Wallet = 960,
        Yes = 961,
        Zstd = 962,

        /// <summary>
        /// LAST is 963, one above the largest member Zstd (962), and every member is non-negative.
        /// So an array of length (int)Keyword.LAST can be indexed by any Keyword value.
        /// </summary>
        LAST = 963,
    }

    public enum Operator
    {
        /// <summary>
        /// BitwiseNot and LAST below are both 69, so the value 69 matches either name.
        /// </summary>
        BitwiseNot = 69,
        NotSymbol = 68,
        LAST = 69
    }

    public enum Punctuator
    {
        /// <summary>
        /// LAST is the only member.
        /// </summary>
        LAST = 0,
    }

    /// <summary>
    /// Each member copies a Keyword value, so for example (Keyword)(int)RSActionKeywords.Drop
    /// equals Keyword.Drop (174).
    /// </summary>
    public enum RSActionKeywords
    {
        Assumerole = Keyword.Assumerole,
        Drop = Keyword.Drop,

        Rule = Keyword.Rule,

        Share = Keyword.Share,
    }

    public enum RSAddOrRemove
    {
        /// <summary>
        /// Keyword has no member with value 6, so Add has no Keyword counterpart; Remove matches
        /// Keyword.Remove (812).
        /// </summary>
        Add = 6,
        Remove = Keyword.Remove,
    }

    public enum RSAllOrDefaultKeywords
    {
        All = Keyword.All,
        Default = Keyword.Default,
    }

    public enum RSAllOrPredicateKeywords
    {
        All = Keyword.All,
        /// <summary>
        /// The literal 929 equals Keyword.Predicate, so this member converts just as the
        /// Keyword-based All does.
        /// </summary>
        Predicate = 929,
    }

    public enum RSAutoNone
    {
        Auto = Keyword.Auto,
        None = Keyword.None,
    }

    public enum RSCompoundInterleavedKeywords
    {
        Compound = Keyword.Compound_,
        Interleaved = Keyword.Interleaved,
    }

    public enum RSContinueExitHandlerKeywords
    {
        Continue_handler = Keyword.Continue_handler,
        Exit_handler = Keyword.Exit_handler,
    }

    public enum RSDataFileFormatKeywords
    {
        /// <summary>
        /// Avro, Orc, Parquet, Csv and Json use numbers that no Keyword member has. The other three
        /// reuse Keyword values.
        /// </summary>
        Avro = 34, //  IDENTIFIERS_avro
        Orc = 395, //  IDENTIFIERS_ORC
        Parquet = 416, //  IDENTIFIERS_parquet
        Rcfile = Keyword.Rcfile,
        Sequencefile = Keyword.Sequencefile,
        Textfile = Keyword.Textfile,

        // for BackupRestore
        Csv = 121, //  IDENTIFIERS_CSV
        Json = 281, //  IDENTIFIERS_JSON
    }

    public enum RSDataUnitKeywords
    {
        Gb = Keyword.Gb,
        Kb = Keyword.Kb,
        Mb = Keyword.Mb,
        Tb = Keyword.Tb,
    }

    public enum RSDistSyleOptionKeywords
    {
        All = Keyword.All,
        Auto = Keyword.Auto,
        Even = Keyword.Even,
        Key = Keyword.Key,
    }

    public enum RSEncodingKeywords
    {
        Az64 = Keyword.Az64,
        Bytedict = Keyword.Bytedict,
        /// <summary>
        /// Delta (156) has no Keyword member, unlike Delta32k (890).
        /// </summary>
        Delta = 156, //  IDENTIFIERS_delta
        Delta32k = Keyword.Delta32k,
        Lzo = Keyword.Lzo,
        Mostly8 = Keyword.Mostly8,
        Mostly16 = Keyword.Mostly16,
        Mostly32 = Keyword.Mostly32,
        Raw = Keyword.Raw,
        RunLength = Keyword.RunLength,
        Text255 = Keyword.Text255,
        Text32k = Keyword.Text32k,
        Zstd = Keyword.Zstd,
    }

    public enum RSExplainOrIgnoreKeywords
    {
        Explain = Keyword.Explain,
        Ignore = Keyword.Ignore,
    }

    public enum RSForPrivilegeKeywords
    {
        All = Keyword.All,
        Copy = Keyword.Copy_,
        Unload = Keyword.Unload,
    }

    public enum RSFunctionOrFunctions
    {
        /// <summary>
        /// Neither 225 nor 714 is a Keyword value.
        /// </summary>
        Function = 225, //   IDENTIFIERS_FUNCTION
        Functions = 714, //  IDENTIFIERS_FUNCTIONS
    }

    public enum RSLinesOrFieldsKeywords
    {
        Lines = Keyword.Lines,
        Fields = Keyword.Fields,
    }

    public enum RSObjectPrivilegeKeywords
    {
        /// <summary>
        /// The literals 886, 902 and 918 equal Keyword.DataShare, Keyword.IamRole and
        /// Keyword.Model.
        /// </summary>
        DataShare = 886, //  IDENTIFIERS_DATASHARE
        Group = Keyword.Group,
        Iam_role = 902, //   T_IAM_ROLE
        Model = 918, //  IDENTIFIERS_MODEL
        Role = Keyword.Role,
    }

    public enum RSOnOffOrTrueFalseKeywords
    {
        /// <summary>
        /// None of these four values (390, 386, 586, 205) appears in Keyword.
        /// </summary>
        On = 390, //  IDENTIFIERS_ON
        Off = 386, //  IDENTIFIERS_OFF
        True = 586, // IDENTIFIERS_TRUE
        False = 205, //  IDENTIFIERS_FALSE
    }

    public enum RSRestrictedOrUnrestrictedKeywords
    {
        Restricted = Keyword.Restricted,
        Unrestricted = Keyword.Unrestricted,
    }

    public enum RSSensitiveOrInsensitiveKeywords
    {
        Case_sensitive = Keyword.Case_sensitive,
        Case_insensitive = Keyword.Case_insensitive,
    }

    public enum RSSerializableOrSnapshotKeywords
    {
        /// <summary>
        /// Serializable (504) has no Keyword member; Snapshot reuses Keyword.Snapshot (945).
        /// </summary>
        Serializable = 504, //   IDENTIFIERS_SERIALIZABLE
        Snapshot = Keyword.Snapshot,
    }

    public enum RSTableOrSchemaKeywords
    {
        Table = Keyword.Table,
        Schema = Keyword.Schema,
    }

    public enum RSTableOrTables
    {
        Table = Keyword.Table,
        /// <summary>
        /// Tables is 549, one above Keyword.Table (548), and is not itself in Keyword.
        /// </summary>
        Tables = 549, //    IDENTIFIERS_TABLES
    }

    public enum RSType
    {
        Super = Keyword.Super,
        Hllsketch = Keyword.Hllsketch,
    }

    public enum RSTypeAlias
    {
        /// <summary>
        /// FIRST (232) and String (536) are not Keyword values. Super and Hllsketch match RSType
        /// and Keyword.
        /// </summary>
        FIRST = 232,
        Super = Keyword.Super,
        Hllsketch = Keyword.Hllsketch,

        // fixed in RS but from PG
        String = 536,
    }

    /// <summary>
    /// BZIP2 (878), CleanPath (882) and ZSTD (962) equal Keyword.Bzip2, Keyword.CleanPath and
    /// Keyword.Zstd. Delimiter, Encrypted, Escape, Extension, GZIP, Header, Manifest, Null and
    /// Parallel use numbers with no Keyword member.
    /// </summary>
    public enum RSUnloadOptionKeywords
    {
        // shared with Copy
        AddQuotes = Keyword.AddQuotes,

        AllowOverwrite = Keyword.AllowOverwrite,

        BZIP2 = 878, //  IDENTIFIERS_BZIP2
        CleanPath = 882, //  IDENTIFIERS_cleanpath
        Delimiter = 687, //  IDENTIFIERS_delimiter
        Encrypted = 694, //  IDENTIFIERS_encrypted
        Escape = 190, // IDENTIFIERS_escape
        Extension = 699, //   IDENTIFIERS_extension
        FixedWidth = Keyword.FixedWidth,

        GZIP = 715, //   IDENTIFIERS_GZIP
        Header = 716, // IDENTIFIERS_header
        Manifest = 313, //   IDENTIFIERS_MANIFEST

        MaxFileSize = Keyword.MaxFileSize,

        Null = 376, //   IDENTIFIERS_NULL

        Parallel = 410, //  IDENTIFIERS_PARALLEL

        Region = Keyword.Region,

        RowGroupSize = Keyword.RowGroupSize,

        ZSTD = 962, //  IDENTIFIERS_ZSTD
    }

    public enum RSYesOrNoKeywords
    {
        /// <summary>
        /// The literal 961 equals Keyword.Yes, so both members map back to Keyword.
        /// </summary>
        Yes = 961, // IDENTIFIERS_YES
        No = Keyword.No,
    }
}
