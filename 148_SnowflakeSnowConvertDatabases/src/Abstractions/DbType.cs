/*
 * Lists the database platforms the abstractions can target. StringEnumConverter and the EnumMember
 * values make each member travel through JSON as a string equal to its name, such as "SqlServer".
 * default(DbType) is Snowflake, because it is member zero.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions;

using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum DbType
{
    [EnumMember(Value = "Snowflake")]
    Snowflake,

    [EnumMember(Value = "SqlServer")]
    SqlServer,

    [EnumMember(Value = "Redshift")]
    Redshift,

    [EnumMember(Value = "Teradata")]
    Teradata,

    [EnumMember(Value = "Oracle")]
    Oracle,

    [EnumMember(Value = "Postgresql")]
    Postgresql,

    [EnumMember(Value = "BigQuery")]
    BigQuery,

    [EnumMember(Value = "AzureSynapse")]
    AzureSynapse,

    [EnumMember(Value = "Db2")]
    Db2,

    [EnumMember(Value = "EtlPlatform")]
    EtlPlatform
}
