/*
 * Defines the Keyword and Punctuator value sets and a family of option enums whose members equal
 * either Keyword members or fixed numbers. Because the values are shared, casting an option such
 * as StorageKind.Warehouse to Keyword gives Keyword.Warehouse. Any keyword's number can also be
 * cast back to an option type. Keyword numbers fall into two groups: a run counted up by one from
 * After = 649, and a set of explicitly numbered members. Operator and Punctuator are separate
 * zero-based sequences, each closed by LAST.
 */
using System.Collections.Generic;

namespace Miberia.SnowFlake.Sql.Ast
{
    public enum FirstAll
    {
        First = Keyword.First,
        All = Keyword.All
    }

    public enum CascadeRestrict
    {
        /// <summary>
        /// Cascade and Restrict use bare numbers rather than Keyword members, and no Keyword member
        /// has either value.
        /// </summary>
        Cascade = 59,
        Restrict = 468
    }

    public enum StorageKind
    {
        /// <summary>
        /// Database is a bare number, while Schema and Warehouse take Keyword values; Warehouse
        /// counts to 727 from After = 649.
        /// </summary>
        Database = 137,
        Schema = Keyword.Schema,
        Warehouse = Keyword.Warehouse
    }

    public enum FileType
    {
        Avro = 34,
        Csv = 121,
        Json = 281,
        Orc = 395,
        Parquet = 416,
        Xml = 637,
        /// <summary>
        /// VARIANT's 618 equals Keyword.Variant, so it is the only FileType member that converts to
        /// a named Keyword.
        /// </summary>
        VARIANT = 618
    }

    public enum AtBefore
    {
        At = Keyword.At,
        Before = Keyword.Before
    }

    public enum RefreshModeType
    {
        Auto = Keyword.Auto,
        /// <summary>
        /// Full is a bare number, unlike Auto and Incremental, which take Keyword values.
        /// </summary>
        Full = 224,
        Incremental = Keyword.Incremental
    }

    public enum SystemFunctionName
    {
        /// <summary>
        /// The SystemDollarLog keywords sit side by side in Keyword, so these members run
        /// consecutively from 710 to 716.
        /// </summary>
        Log = Keyword.SystemDollarLog,
        LogDebug = Keyword.SystemDollarLogDebug,
        LogError = Keyword.SystemDollarLogError,
        LogFatal = Keyword.SystemDollarLogFatal,
        LogInfo = Keyword.SystemDollarLogInfo,
        LogTrace = Keyword.SystemDollarLogTrace,
        LogWarn = Keyword.SystemDollarLogWarn,
    }

    /// <summary>
    /// Every option takes a Keyword member's value, so an option and its keyword compare equal once
    /// cast to the same type.
    /// </summary>
    public enum DdlConfigurationOption
    {
        AppendOnly = Keyword.AppendOnly,
        ChangeTracking = Keyword.ChangeTracking,
        DataRetentionTimeInDays = Keyword.DataRetentionTimeInDays,
        DefaultDdlCollation = Keyword.DefaultDdlCollation,
        ErrorLogging = Keyword.ErrorLogging,
        InsertOnly = Keyword.InsertOnly,
        MaxDataExtensionTimeInDays = Keyword.MaxDataExtensionTimeInDays,
        Refresh_Mode = Keyword.Refresh_Mode,
        Schedule = Keyword.Schedule,
        ShowInitialRows = Keyword.ShowInitialRows,
        Target_Lag = Keyword.Target_Lag,
        Warehouse = Keyword.Warehouse,
        Catalog = Keyword.Catalog,
        ExternalVolume = Keyword.ExternalVolume,
        BaseLocation = Keyword.BaseLocation,
        CatalogSync = Keyword.CatalogSync,
        StorageSerializationPolicy = Keyword.StorageSerializationPolicy,
        Finalize = Keyword.Finalize
    } 

    public enum LanguageName
    {
        /// <summary>
        /// Python takes the explicit 647, outside the counted run that holds Java, Javascript,
        /// Scala and Sql.
        /// </summary>
        Java = Keyword.Java,
        Javascript = Keyword.Javascript,
        Python = Keyword.Python,
        Scala = Keyword.Scala,
        SQL = Keyword.Sql
    }

    public enum ObjectConstructName
    {
        Object_Construct = Keyword.Object_Construct,
        Object_Construct_Keep_Null = Keyword.Object_Construct_Keep_Null
    }
   
    public enum Keyword
    {
        /// <summary>
        /// Members without an explicit value count up by one from 649, so Allocation is 650 and
        /// Define is 757.
        /// </summary>
        After = 649,
        Allocation,
        Any,
        Args,
        Auto,
        Autoincrement,
        AppendOnly,
        Binary,
        Caller,
        Collate,
        Config,
        DataRetentionTimeInDays,
        Dbt,
        DefaultDdlCollation,
        Downstream,
        ErrorLogging,
        ErrorTable,
        FileFormat,
        FileLowerCase,
        FileUpperCase,
        FormatName,
        Get,
        Grants,
        Iceberg,
        Identifier,
        Incremental,
        InsertOnly,
        Java,
        Javascript,
        Let,
        List,
        Ltrim,
        Managed,
        Masking,
        MaxDataExtensionTimeInDays,
        Object_Construct,
        Object_Construct_Keep_Null,
        Other,
        Project,
        Put,
        Raise,
        Randomized,
        Refresh_Mode,
        Replace_,
        Replacement,
        Resultset,
        Resume,
        Retry,
        Rows,
        Rtrim,
        Sample,
        Schedule,
        Secure,
        Seed,
        ShowInitialRows,
        Sql,
        Stage,
        Statement,
        Stream,
        String,
        Swap,
        SystemDollarLog,
        SystemDollarLogDebug,
        SystemDollarLogError,
        SystemDollarLogFatal,
        SystemDollarLogInfo,
        SystemDollarLogTrace,
        SystemDollarLogWarn,
        Target_Lag,
        Task,
        Tag,
        Timestamp_TZ,
        Top,
        Transient,
        Try_Cast,               
        Unpivot,
        Unset,
        Use,
        Warehouse,
        Aggregate,
        Aggregation,
        Contact,
        Hybrid,
        Lifecycle,
        Memoizable,
        Metric,
        Optimization,
        Privacy,
        Projection,
        Restricted,
        Storage,
        Tokenization,
        Scala,
        Scoped,
        Tags,
        Entity,
        Handler,
        RuntimeVersion,
        Packages,
        Integration,
        OnError,
        Catalog,
        ExternalVolume,
        BaseLocation,
        CatalogSync,
        StorageSerializationPolicy,
        Roles,
        Finalize,
        Define,

        /// <summary>
        /// EmptyToken (758) and LAST (759) close the counted run, and the explicitly numbered
        /// members below do not shift them.
        /// </summary>
        EmptyToken,
        LAST,

        /// <summary>
        /// All explicit values lie below 649, so none collides with the counted run; Python at 647
        /// comes closest.
        /// </summary>
        All = 9,
        At = 27,
        Before = 36,
        ChangeTracking = 66,
        Comment = 92,
        Default = 147,
        Execute = 198,
        First = 211,
        Last = 289,
        Offset = 387,
        Owner = 407,
        Python = 647,
        Qualify = 441,
        Schema = 492,
        Timestamp = 560,
        Timestamp_NTZ = 564,
        Timestamp_LTZ = 563,
        Variant = 618,
        Data = 136,
    }

    public enum Operator
    {
        /// <summary>
        /// LAST is the only member, so its value is 0.
        /// </summary>
        LAST,
    }

    /// <summary>
    /// Members count from 0 in declaration order, so Arrow is 0 and Pipe is 9.
    /// </summary>
    public enum Punctuator
    {
        Arrow,              //  ->
        CliVariableClose,   //  $}
        CliVariableOpen,    //  ${
        ClosingDoubleDollarSign,
        ColonAssign,        // :=
        DollarCharacter,    //  $
        DoubleAsterisk,     //  **
        OpeningDoubleDollarSign, //  $$
        LambdaArrow,        //  =>
        Pipe,               //  |
        
        /// <summary>
        /// LAST is 10, one past Pipe, which equals the number of punctuators above it.
        /// </summary>
        LAST
    }

    public enum TimestampOffsetStatement
    {
        /// <summary>
        /// Timestamp and Offset take explicit keyword values (560 and 387), while Statement and
        /// Stream come from the counted run (706 and 707).
        /// </summary>
        Timestamp = Keyword.Timestamp,
        Offset = Keyword.Offset,
        Statement = Keyword.Statement,
        Stream = Keyword.Stream
    }

    public enum ShowObjectKind
    {
        /// <summary>
        /// Roles takes Keyword.Roles, which is 755 in the counted run.
        /// </summary>
        Roles = Keyword.Roles,
    }
}
