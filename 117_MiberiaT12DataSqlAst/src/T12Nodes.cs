/*
 * Declares the dialect's keyword and option enums and two node interfaces. Many enums are subsets
 * of the large Keyword enum whose members repeat the numbers of Keyword's members with the same
 * names, so values move between them by plain integer cast. Others number their members from zero,
 * which links them to nothing, so converting those takes a mapping by name. Each interface adds
 * one query on top of the shared statement or compound node contracts.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    #region AST Definition Files

    #region T12Keywords

    /// <summary>
    /// Dual carries Keyword.Dual's number (721), so the two convert by cast; No is zero and has no
    /// counterpart in Keyword.
    /// </summary>
    public enum AfterJournalValues
    {
        No = 0,
        Dual = 721,
        Local = 722,
    }

    /// <summary>
    /// Zero-based, so an unset field of this type reads as As.
    /// </summary>
    public enum AsOrToKeywordEnum
    {
        As = 0,
        To = 1,
    }

    /// <summary>
    /// There is no zero member, so default(BeginOrEndKeyword) is 0 and names no member; neither 37
    /// nor 187 appears in Keyword.
    /// </summary>
    public enum BeginOrEndKeyword
    {
        Begin = 37,
        End = 187,
    }

    /// <summary>
    /// Zero-based, unlike Keyword.Bson (675) and Keyword.Ubjson (895), so casting a Keyword value
    /// here gives an unnamed number; map by name instead.
    /// </summary>
    public enum BinaryJson
    {
        Bson = 0,
        Ubjson = 1,
    }

    /// <summary>
    /// Zero-based, while Keyword.AutoTemp is 668 and Keyword.Manual is 787, so conversion from
    /// Keyword must go by name, not by cast.
    /// </summary>
    public enum BlockCompressionValue
    {
        AutoTemp = 0,
        Default = 1,
        Manual = 2,
        Never = 3,
        Always = 4,
    }

    /// <summary>
    /// Zero-based, unlike Keyword.Bt (676) and Keyword.Et (731).
    /// </summary>
    public enum BtOrEtKeyword
    {
        Bt = 0,
        Et = 1,
    }

    /// <summary>
    /// Every member shares its number with the Keyword member of the same name, so a cast keeps the
    /// member; there is no zero member.
    /// </summary>
    public enum CalendarValues
    {
        Compatible = 95,
        Iso = 759,
        Teradata = 882,
    }

    /// <summary>
    /// Numbers 649, 651, 652 and 653 match Keyword's first members; Keyword.U_Kanji1 (650) is
    /// absent here, so casting it gives an unnamed value.
    /// </summary>
    public enum CharacterSetKeyword
    {
        U_Graphic = 649,
        U_KanjiSJIS = 651,
        U_Latin = 652,
        U_Unicode = 653,
    }

    /// <summary>
    /// Every member except Ascii (23) shares its number with Keyword; Keyword has no Ascii member.
    /// </summary>
    public enum CollationValues
    {
        Ascii = 23,
        Charset_Coll = 688,
        Ebcdic = 724,
        Host = 751,
        Jis_Coll = 763,
        Multinational = 803,
    }

    /// <summary>
    /// Macro shares Keyword.Macro's number (786), but Procedure is 437 here against 826 in Keyword,
    /// so mapping from Keyword goes member by member. Casts to ShowObjectKeyword and
    /// ObjectNameKeywords keep the members the enums share.
    /// </summary>
    public enum CommentOnKind
    {
        Column = 88,
        Function = 225,
        Macro = 786,
        Map = 314,
        Method = 326,
        Procedure = 437,
        Profile = 438,
        Role = 478,
        Trigger = 584,
        Type = 589,
        View = 622,
        Database = 137,
        Table = 548,
        User = 608,
    }

    /// <summary>
    /// Sequenced, Nonsequenced and Nontemporal match Keyword, while Current (132) does not.
    /// Declaration order differs from numeric order, so numeric comparisons follow the numbers, not
    /// the listing.
    /// </summary>
    public enum CurrentSequencedKeyword
    {
        Current = 132,
        Sequenced = 847,
        Nonsequenced = 809,
        Nontemporal = 810,
    }

    /// <summary>
    /// There is no zero member, so an unset field holds a value that names nothing.
    /// </summary>
    public enum DatasetStorageFormatKeyword
    {
        Avro = 34,
        Csv = 121,
    }

    /// <summary>
    /// AnsiDate (664) and IntegerDate (757) share their numbers with Keyword.
    /// </summary>
    public enum DateformValues
    {
        AnsiDate = 664,
        IntegerDate = 757,
        Null = 758,
    }

    /// <summary>
    /// Document and Content have the same numbers in DocumentContentSequenceKeyword, so this enum
    /// casts into the wider one unchanged.
    /// </summary>
    public enum DocumentContentKeyword
    {
        Document = 718,
        Content = 112,
    }

    /// <summary>
    /// Sequence (503) matches Keyword.Sequence_ despite the differing name.
    /// </summary>
    public enum DocumentContentSequenceKeyword
    {
        Document = 718,
        Content = 112,
        Sequence = 503,
    }

    /// <summary>
    /// Numbered 3 and 5 with no zero member, so default(DotDoubleDotOperator) names neither
    /// operator.
    /// </summary>
    public enum DotDoubleDotOperator
    {
        Dot = 3,
        DoubleDot = 5,
    }

    /// <summary>
    /// ALL is zero and is the default. ALLDBQL, ALLTDWM, EXPLAIN, LOCK, OBJECTS, PARAMINFO,
    /// STEPINFO, SUMMARY, USECOUNT and XMLPLAN share their numbers with the same-named Keyword
    /// members; the remaining members need mapping by name.
    /// </summary>
    public enum FlushOptions
    {
        ALL = 0,
        ALLDBQL = 658,
        ALLTDWM = 660,
        DEFAULT = 661,
        EXPLAIN = 735,
        LOCK = 783,
        OBJECTS = 814,
        PARAMINFO = 819,
        SQL = 820,
        STATUSAGE = 864,
        STEPINFO = 866,
        SUMMARY = 872,
        TDWMEVENT = 873,
        TDWMEXCEPTION = 874,
        TDWMHISTORY = 875,
        USECOUNT = 906,
        XMLPLAN = 936,
    }

    /// <summary>
    /// For (217) matches Keyword.ForR; From (223) has no Keyword counterpart.
    /// </summary>
    public enum FromForKeyword
    {
        From = 223,
        For = 217,
    }
    /// <summary>
    /// Zero-based, so an unset action reads as Add.
    /// </summary>
    public enum FunctionActions
    {
        Add = 0,
        Replace = 1,
        Drop = 2,
    }

    /// <summary>
    /// Zero-based, so an unset value reads as Delete.
    /// </summary>
    public enum FunctionValues
    {
        Delete = 0,
        Insert = 1,
        Select = 2,
        Update = 3,
    }

    /// <summary>
    /// Each member matches Keyword's number (914–925). Declaration order lists XI before XB, so
    /// sorting by value does not follow the listing.
    /// </summary>
    public enum HexadecimalLiteralTypeKind
    {
        X = 914,
        XI = 921,
        XI1 = 922,
        XI2 = 923,
        XI4 = 924,
        XI8 = 925,
        XB = 915,
        XBF = 916,
        XBV = 917,
        XC = 918,
        XCF = 919,
        XCV = 920,
    }
    /// <summary>
    /// Every member shares its number with the same-named Keyword member, so casts from Keyword
    /// keep the member.
    /// </summary>
    public enum IOUnitsKeyword
    {
        CpuTime = 698,
        CpuTimeNorm = 699,
        ElapsedSec = 726,
        ElapsedTime = 727,
        IOCount = 758,
    }

    /// <summary>
    /// Adds only HasIsolatedLoadingClause to the DML statement contract, so callers can test for
    /// the clause through this interface without knowing the concrete statement type.
    /// </summary>
    public interface ITdIsolatedLoadingDml : ISqlDml, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement
    {
        bool HasIsolatedLoadingClause();
    }

    /// <summary>
    /// Implementers return their shell-variable binding sites through a single call, so a collector
    /// can gather them through the interface rather than per node kind.
    /// </summary>
    public interface ITdShellVariableBearingNode : ICompound, IAst, IVisitable<IAst>, ILocatable
    {
        IEnumerable<ShellVariableSite> ExtractBindings();
    }

    /// <summary>
    /// Both numbers match Keyword.Excluding and Keyword.Including.
    /// </summary>
    public enum InExCludingKeyword
    {
        Excluding = 196,
        Including = 255,
    }

    /// <summary>
    /// Both numbers match Keyword.Ins and Keyword.Insert.
    /// </summary>
    public enum InsInsertKeyword
    {
        Ins = 756,
        Insert = 265,
    }

    /// <summary>
    /// Both match Keyword; the U variant carries the lower number (769).
    /// </summary>
    public enum JsonShredBatchKind
    {
        JsonShredBatch = 770,
        JsonShredBatchU = 769,
    }

    /// <summary>
    /// From U_Graphic (649) to XmlValidate (941) the members run consecutively, and LAST (942) sits
    /// one past that run. A check such as value &gt;= 649 &amp;&amp; value &lt; 942 covers the run
    /// but misses the trailing low-numbered members that follow LAST.
    /// </summary>
    public enum Keyword
    {
        U_Graphic = 649,
        U_Kanji1 = 650,
        U_KanjiSJIS = 651,
        U_Latin = 652,
        U_Unicode = 653,
        Abort = 654,
        Abortsession = 655,
        According = 656,
        Account = 657,
        Alldbql = 658,
        Allocation = 659,
        Alltdwm = 660,
        AMP = 661,
        AmpCount = 662,
        Anchor = 663,
        AnsiDate = 664,
        ApplName = 665,
        Assignment = 666,
        Auto = 667,
        AutoTemp = 668,
        Ave = 669,
        Average = 670,
        BlockCompression = 671,
        BlockCompressionAlgorithm = 672,
        BlockCompressionLevel = 673,
        Bom = 674,
        Bson = 675,
        Bt = 676,
        But = 677,
        Byte = 678,
        Bytes = 679,
        Calcmatrix = 680,
        Calctype = 681,
        Calendar = 682,
        Caller = 683,
        Capture = 684,
        Case_N = 685,
        CaseSpecific = 686,
        Cd = 687,
        Charset_Coll = 688,
        Checkpoint = 689,
        Checksum = 690,
        Client = 691,
        Cm = 692,
        Colocate = 693,
        Compress = 694,
        Concurrent = 695,
        Consume = 696,
        CPP = 697,
        CpuTime = 698,
        CpuTimeNorm = 699,
        Creator = 700,
        Cs = 701,
        Csum = 702,
        Ct = 703,
        Ctcontrol = 704,
        Cv = 705,
        D = 706,
        DataBlockSize = 707,
        Dataset = 708,
        Dateform = 709,
        Dba = 710,
        Debug = 711,
        Decompress = 712,
        Del = 713,
        Deleted = 714,
        Denials = 715,
        Detailed = 716,
        Dimension = 717,
        Document = 718,
        DotKeyword = 719,
        Down = 720,
        Dual = 721,
        Dump = 722,
        E = 723,
        Ebcdic = 724,
        Echo = 725,
        ElapsedSec = 726,
        ElapsedTime = 727,
        Empty = 728,
        Encoding = 729,
        Errors = 730,
        Et = 731,
        Excl = 732,
        Exclusive = 733,
        Expand = 734,
        Explain = 735,
        Exponentiate = 736,
        ExportWidth = 737,
        Fallback = 738,
        FeatureInfo = 739,
        Flush = 740,
        FormatIn = 741,
        FormatOut = 742,
        FreeSpace = 743,
        Function = 744,
        GeometryToRows = 745,
        Glop = 746,
        Graphic = 747,
        Hashamp = 748,
        Hashbakamp = 749,
        Help = 750,
        Host = 751,
        If = 752,
        Inconsistent = 753,
        Indent = 754,
        Index_Analysis = 755,
        Ins = 756,
        IntegerDate = 757,
        IOCount = 758,
        Iso = 759,
        Isolated = 760,
        Iterate = 761,
        Java = 762,
        Jis_Coll = 763,
        Journal = 764,
        Json_Agg = 765,
        Json_Compose = 766,
        JsonKeys = 767,
        Json_Publish = 768,
        JsonShredBatchU = 769,
        JsonShredBatch = 770,
        JsonGetValue = 771,
        Kanji1 = 772,
        Kanjisjis = 773,
        KBytes = 774,
        Kilobytes = 775,
        Kurtosis = 776,
        Latin = 777,
        Ldiff = 778,
        Leave = 779,
        List = 780,
        Load = 781,
        Loading = 782,
        Lock = 783,
        Locking = 784,
        Logging = 785,
        Macro = 786,
        Manual = 787,
        Mapping = 788,
        Mavg = 789,
        Maximum = 790,
        MaxIntervals = 791,
        MaxValueLength = 792,
        Mdiff = 793,
        MergeBlockRatio = 794,
        Minimum = 795,
        Mlinreg = 796,
        Mode = 797,
        Modified = 798,
        Monitor = 799,
        Monresource = 800,
        Monsession = 801,
        Msum = 802,
        Multinational = 803,
        Multiple = 804,
        Named = 805,
        Namespace = 806,
        New_Table = 807,
        Nil = 808,
        Nonsequenced = 809,
        Nontemporal = 810,
        Notation = 811,
        NoWait = 812,
        Null_handling = 813,
        Objects = 814,
        Old_New_Table = 815,
        Old_Table = 816,
        Outkey = 817,
        Override = 818,
        ParamInfo = 819,
        Partitioned = 820,
        Password = 821,
        Perm = 822,
        Permanent = 823,
        Phase = 824,
        Print = 825,
        Procedure = 826,
        Protection = 827,
        Quantile = 828,
        Query_Band = 829,
        Randomized = 830,
        Range_N = 831,
        Rate = 832,
        Rdiff = 833,
        REPLACE = 834,
        Release = 835,
        Replacement = 836,
        Request = 837,
        Reset = 838,
        Restore = 839,
        Rls = 840,
        Rollforward = 841,
        Root = 842,
        Ru = 843,
        Sample = 844,
        SampleId = 845,
        Sel = 846,
        Sequenced = 847,
        Setresrate = 848,
        Setsessrate = 849,
        Share = 850,
        Single = 851,
        Skew = 852,
        Sparse = 853,
        Spool = 854,
        SqlState = 855,
        SqlTable = 856,
        SqlText = 857,
        Sr = 858,
        Ss = 859,
        St_geometry = 860,
        Startup = 861,
        Stat = 862,
        Stats = 863,
        StatsUsage = 864,
        StatUsage = 865,
        StepInfo = 866,
        Storage = 867,
        Strip = 868,
        Strtok_split_to_table = 869,
        Style = 870,
        Substr = 871,
        Summary = 872,
        System_Defined = 873,
        Systemtime = 874,
        Sysudtlib = 875,
        Td_sysfnlib = 876,
        Td_general = 877,
        TdSyslib = 878,
        Tdwmevent = 879,
        Tdwmexception = 880,
        Tdwmhistory = 881,
        Teradata = 882,
        Threshold = 883,
        Through = 884,
        TimeColumn = 885,
        TimeDateWZControl = 886,
        Title = 887,
        Token = 888,
        Tokennum = 889,
        Top = 890,
        Trace = 891,
        Transactiontime = 892,
        Translatechk = 893,
        TryCast = 894,
        Ubjson = 895,
        Uc = 896,
        Udt = 897,
        Udtmethod = 898,
        Udttype = 899,
        Udtusage = 900,
        Unicode = 901,
        Until_Changed = 902,
        Until_Closed = 903,
        Upd = 904,
        Uppercase = 905,
        UseCount = 906,
        UtilityInfo = 907,
        ValidTime = 908,
        Vardate = 909,
        Vargraphic = 910,
        Verbose = 911,
        Whitespace = 912,
        Workload = 913,
        X = 914,
        XB = 915,
        XBF = 916,
        XBV = 917,
        XC = 918,
        XCF = 919,
        XCV = 920,
        XI = 921,
        XI1 = 922,
        XI2 = 923,
        XI4 = 924,
        XI8 = 925,
        XmlAgg = 926,
        XmlAttributes = 927,
        XmlComment = 928,
        XmlConcat = 929,
        XmlDeclaration = 930,
        XmlDocument = 931,
        XmlElement = 932,
        XmlForest = 933,
        XmlParse = 934,
        XmlPI = 935,
        XmlPlan = 936,
        XmlSchema = 937,
        XmlSerialize = 938,
        XmlText = 939,
        XmlType = 940,
        XmlValidate = 941,
        LAST = 942,
        /// <summary>
        /// Members from here on carry numbers below 649 and are not in numeric order: C is 55,
        /// Write is 636.
        /// </summary>
        C = 55,
        Class_Origin = 76,
        Comment = 92,
        Condition_Identifier = 83,
        Condition_Number = 99,
        Compatible = 95,
        Days = 141,
        Disabled = 166,
        Enabled = 185,
        Excluding = 196,
        ForR = 217,
        Hours = 246,
        Handler = 240,
        Include = 254,
        Including = 255,
        Insert = 265,
        Message_Length = 323,
        Message_Text = 325,
        Modifies = 337,
        No = 365,
        Qualify = 441,
        Read = 449,
        Reads = 450,
        Resignal = 464,
        Returned_SQLSTATE = 472,
        Statistics = 532,
        Set = 509,
        Sequence_ = 503,
        Subclass_Origin = 539,
        Signal = 512,
        SQL = 523,
        SqlException = 526,
        SqlWarning = 528,
        Write = 636,
    }
    /// <summary>
    /// Every member matches Keyword's number, but the names differ in case (JAVA vs Java), so
    /// Enum.Parse without ignoreCase fails across the two while an integer cast works.
    /// </summary>
    public enum LanguageNameKeyword
    {
        C = 55,
        CPP = 697,
        JAVA = 762,
        SQL = 523,
    }

    /// <summary>
    /// The single member is zero, so every unset field of this type reads as LiteralN.
    /// </summary>
    public enum LiteralKind
    {
        LiteralN = 0,
    }

    /// <summary>
    /// Zero-based, so Explain here is 1 while FlushOptions.EXPLAIN is 735; the two enums do not
    /// convert by cast.
    /// </summary>
    public enum LoggingOptionKeyword
    {
        All = 0,
        Explain = 1,
        None = 2,
        ParamInfo = 3,
        FeatureInfo = 4,
        Sql = 5,
        StepInfo = 6,
        UseCount = 7,
        UtilityInfo = 8,
    }

    /// <summary>
    /// All three numbers match the same-named Keyword members.
    /// </summary>
    public enum NoReadsModifiesKeyword
    {
        No = 365,
        Modifies = 337,
        Reads = 450,
    }

    /// <summary>
    /// Default is zero and the default value. List (780) matches Keyword.List.
    /// </summary>
    public enum NotationValues
    {
        Default = 0,
        List = 780,
        Null = 781,
        Error = 189,
    }

    /// <summary>
    /// Shares numbers with CommentOnKind for every member except File (207), so casts between the
    /// two keep those shared members.
    /// </summary>
    public enum ObjectNameKeywords
    {
        Function = 225,
        Macro = 786,
        Map = 314,
        Method = 326,
        Profile = 438,
        Role = 478,
        Trigger = 584,
        Database = 137,
        File = 207,
        User = 608,
    }

    /// <summary>
    /// Zero-based; LAST (15) follows PIntersect (14), so it equals the count of members before it.
    /// </summary>
    public enum Operator
    {
        Circumflex = 0,
        CNEExt = 1,
        EQExt = 2,
        Exponentiate = 3,
        GEExt = 4,
        GTExt = 5,
        LEExt = 6,
        LTExt = 7,
        Mod = 8,
        Meets = 9,
        NEExt = 10,
        NOTEQExt = 11,
        Pivot = 12,
        T12CONCAT = 13,
        PIntersect = 14,
        LAST = 15,
    }

    /// <summary>
    /// Numbers match Keyword.Java, Keyword.SqlTable and Keyword.Td_general.
    /// </summary>
    public enum ParameterStyleKeyword
    {
        Java = 762,
        Sqltable = 856,
        Td_general = 877,
    }

    /// <summary>
    /// None is zero, so an unset bound kind reads as None.
    /// </summary>
    public enum PartitionBoundKind
    {
        None = 0,
        Date = 1,
        Numeric = 2,
    }

    /// <summary>
    /// Mixes numbers: Abortsession, Ctcontrol, Glop, Monresource, Monsession, Nontemporal,
    /// Override, Setresrate, Setsessrate and Statistics match Keyword, while Function (225) matches
    /// CommentOnKind.Function instead.
    /// </summary>
    public enum PrivilegesKeywords
    {
        Abortsession = 655,
        Any = 15,
        Ctcontrol = 704,
        Function = 225,
        Glop = 746,
        Map = 314,
        Monresource = 800,
        Monsession = 801,
        Nontemporal = 810,
        Override = 818,
        Profile = 438,
        Retrieve = 470,
        Role = 478,
        Setresrate = 848,
        Setsessrate = 849,
        Show = 511,
        Statistics = 532,
        Zone = 643,
    }

    /// <summary>
    /// Every member shares its number with the same-named Keyword member.
    /// </summary>
    public enum ServerCharacterSetValue
    {
        Latin = 777,
        Unicode = 901,
        Graphic = 747,
        Kanji1 = 772,
        Kanjisjis = 773,
    }

    /// <summary>
    /// Zero-based, so an unset value reads as Function.
    /// </summary>
    public enum SessionDebugType
    {
        Function = 0,
        Procedure = 1,
        Method = 2,
    }

    /// <summary>
    /// Both numbers match Keyword.Set and Keyword.Reset.
    /// </summary>
    public enum SetOrResetKeyword
    {
        Set = 509,
        Reset = 838,
    }
    /// <summary>
    /// Zero-based, so an unset value reads as External.
    /// </summary>
    public enum SetRoleValues
    {
        External = 0,
        None = 1,
        Null = 2,
        All = 3,
    }

    /// <summary>
    /// Members are numbered 0 to 14 in declaration order with explicit values, so a new member
    /// needs an unused number, or two names will compare equal.
    /// </summary>
    public enum ShellVariableSitePosition
    {
        BareStatement = 0,
        FilePath = 1,
        Credential = 2,
        QualifiedName = 3,
        // Added: the positions the script nodes (108) and the binding collector (032) name, which this
        // enum of the first commit does not hold.
        DbObject = 4,
        RightHandSide = 5,
        IfCondition = 6,
        Argument = 7,
        Bare = 8,
        FileSource = 9,
        Literal = 10,
        ParamToken = 11,
        RedirectEmbedded = 12,
        SegmentValue = 13,
        Start = 14,
    }

    /// <summary>
    /// Numbers equal CommentOnKind's View, Function and Procedure, so a cast between the two keeps
    /// each member.
    /// </summary>
    public enum ShowObjectKeyword
    {
        View = 622,
        Function = 225,
        Procedure = 437,
    }

    /// <summary>
    /// Both numbers match the same-named Keyword members.
    /// </summary>
    public enum SingleOrMultipleKeyword
    {
        Single = 851,
        Multiple = 804,
    }

    /// <summary>
    /// Substr (871) matches Keyword.Substr; Substring (540) has no Keyword counterpart.
    /// </summary>
    public enum SubstrSubstring
    {
        Substr = 871,
        Substring = 540,
    }

    /// <summary>
    /// Every member shares its number with the same-named Keyword member.
    /// </summary>
    public enum T12ComputationalOperationAlias
    {
        Ave = 669,
        Average = 670,
        Kurtosis = 776,
        Maximum = 790,
        Minimum = 795,
        Skew = 852,
    }

    /// <summary>
    /// Both numbers match Keyword.Json_Agg and Keyword.Json_Compose.
    /// </summary>
    public enum T12JsonAggOrComposeKind
    {
        Json_Agg = 765,
        Json_Compose = 766,
    }

    /// <summary>
    /// Byte, Bytes, Dataset, Graphic, STGeometry, Vardate and VarGraphic match Keyword; Number,
    /// Period, Json, Long and Xml use numbers Keyword does not declare.
    /// </summary>
    public enum TdType
    {
        Byte = 678,
        Bytes = 679,
        Dataset = 708,
        Number = 379,
        Graphic = 747,
        Period = 424,
        Json = 281,
        Long = 309,
        STGeometry = 860,
        Vardate = 909,
        VarGraphic = 910,
        Xml = 637
    }

    /// <summary>
    /// Graphic, VarGraphic, Byte, Bytes and Number share their numbers with TdType, so casts
    /// between the two keep those members.
    /// </summary>
    public enum TdTypeAlias
    {
        FIRST = 232,
        Graphic = 747,
        VarGraphic = 910,
        Byte = 678,
        Bytes = 679,
        Number = 379,
    }

    /// <summary>
    /// There is no zero member, so default(TemporaryVolatileKeyword) names neither choice.
    /// </summary>
    public enum TemporaryVolatileKeyword
    {
        Temporary = 555,
        Volatile = 623,
    }

    /// <summary>
    /// Zero-based, so an unset value reads as Local.
    /// </summary>
    public enum TimeZoneKeyword
    {
        Local = 0,
        Null = 1,
    }

    /// <summary>
    /// Both numbers match Keyword.Transactiontime and Keyword.ValidTime.
    /// </summary>
    public enum TransactionTimeValidTime
    {
        TransactionTime = 892,
        ValidTime = 908,
    }

    /// <summary>
    /// Disabled and Enabled match Keyword; Timestamp (186) does not.
    /// </summary>
    public enum TriggerExecutionStatusKeyword
    {
        Disabled = 166,
        Enabled = 185,
        Timestamp = 186,
    }

    /// <summary>
    /// Method and Type share their numbers with CommentOnKind.
    /// </summary>
    public enum UdtGrantKeywords
    {
        Method = 326,
        Type = 589,
        Usage = 606,
    }

    /// <summary>
    /// Every member shares its number with the same-named Keyword member.
    /// </summary>
    public enum XmlCommonFunctionsKeywords
    {
        XmlText = 939,
        XmlDocument = 931,
        XmlComment = 928,
        XmlConcat = 929,
        XmlPI = 935,
    }

    /// <summary>
    /// Zero-based, so XmlType here is 1 while Keyword.XmlType is 940.
    /// </summary>
    public enum XmlOrXmlType
    {
        Xml = 0,
        XmlType = 1,
    }

    #endregion

    #endregion
}
