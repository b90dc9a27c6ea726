/*
 * Source SQL dialects with fixed integer values and serialization names that equal each member
 * name.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// System.Text.Json writes these as member names through JsonStringEnumConverter, which ignores
/// EnumMember; the EnumMember values, built with nameof, give DataContract serializers the same
/// names.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SourceDialect
{
    /// <summary>
    /// Zero is default(SourceDialect), so an unset value reads as Unknown.
    /// </summary>
    [EnumMember(Value = nameof(Unknown))]
    Unknown = 0,

    [EnumMember(Value = nameof(Oracle))]
    Oracle = 1,

    [EnumMember(Value = nameof(Teradata))]
    Teradata = 2,

    [EnumMember(Value = nameof(SqlServer))]
    SqlServer = 3,

    [EnumMember(Value = nameof(BigQuery))]
    BigQuery = 4,

    [EnumMember(Value = nameof(Redshift))]
    Redshift = 5,

    [EnumMember(Value = nameof(Greenplum))]
    Greenplum = 6,

    [EnumMember(Value = nameof(Sybase))]
    Sybase = 7,

    [EnumMember(Value = nameof(Postgresql))]
    Postgresql = 8,

    [EnumMember(Value = nameof(Netezza))]
    Netezza = 9,

    [EnumMember(Value = nameof(Databricks))]
    Databricks = 10,

    [EnumMember(Value = nameof(Spark))]
    Spark = 11,

    [EnumMember(Value = nameof(Vertica))]
    Vertica = 12,

    [EnumMember(Value = nameof(Hive))]
    Hive = 13,

    [EnumMember(Value = nameof(Db2))]
    Db2 = 14,

    [EnumMember(Value = nameof(Druid))]
    Druid = 15,

    [EnumMember(Value = nameof(Snowflake))]
    Snowflake = 16,

    /// <summary>
    /// The explicit numbers keep each member's integer value stable if members are reordered or new
    /// ones inserted.
    /// </summary>
    [EnumMember(Value = nameof(AzureSynapse))]
    AzureSynapse = 17
}
