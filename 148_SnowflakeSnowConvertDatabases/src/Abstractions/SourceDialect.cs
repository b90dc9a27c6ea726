/*
 * Names the source SQL dialects. StringEnumConverter makes each one travel through JSON as a
 * string equal to its member name.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions;

using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// Shares many names with DbType, but the two are separate enums with separate numbers: Oracle is 4
/// in DbType and 1 here, so casting one to the other by value picks the wrong member.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum SourceDialect
{
    /// <summary>
    /// Unknown is member zero, so default(SourceDialect) is Unknown.
    /// </summary>
    [EnumMember(Value = "Unknown")]
    Unknown,

    [EnumMember(Value = "Oracle")]
    Oracle,

    [EnumMember(Value = "Teradata")]
    Teradata,

    [EnumMember(Value = "SqlServer")]
    SqlServer,

    [EnumMember(Value = "BigQuery")]
    BigQuery,

    [EnumMember(Value = "Redshift")]
    Redshift,

    [EnumMember(Value = "Greenplum")]
    Greenplum,

    [EnumMember(Value = "Sybase")]
    Sybase,

    [EnumMember(Value = "Snowflake")]
    Snowflake,

    [EnumMember(Value = "Postgresql")]
    Postgresql,

    [EnumMember(Value = "Netezza")]
    Netezza,

    [EnumMember(Value = "Databricks")]
    Databricks,

    [EnumMember(Value = "Spark")]
    Spark,

    [EnumMember(Value = "Vertica")]
    Vertica,

    [EnumMember(Value = "Hive")]
    Hive,

    [EnumMember(Value = "Db2")]
    Db2,

    [EnumMember(Value = "Druid")]
    Druid,

    [EnumMember(Value = "AzureSynapse")]
    AzureSynapse,
}
