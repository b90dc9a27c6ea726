/*
 * Lists the kinds of objects handled, from databases and tables through ETL and job artifacts.
 * StringEnumConverter writes each one using its EnumMember value, a lowercase, hyphenated string
 * such as "materialized-view" for MaterializedView.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// Numeric values follow declaration order, not meaning. Inserting a member mid-list shifts the
/// integer of every later member, though the JSON strings stay the same.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum TopLevelObjectType
{
    [EnumMember(Value = "database")]
    Database,

    [EnumMember(Value = "schema")]
    Schema,

    [EnumMember(Value = "table")]
    Table,

    [EnumMember(Value = "view")]
    View,

    [EnumMember(Value = "materialized-view")]
    MaterializedView,

    [EnumMember(Value = "function")]
    Function,

    [EnumMember(Value = "procedure")]
    Procedure,

    [EnumMember(Value = "stage")]
    Stage,

    [EnumMember(Value = "udf-helper")]
    UdfHelper,

    /// <summary>
    /// Other and Unknown are distinct members with distinct JSON strings.
    /// </summary>
    [EnumMember(Value = "other")]
    Other,

    [EnumMember(Value = "sequence")]
    Sequence,

    [EnumMember(Value = "table-type")]
    TableType,

    [EnumMember(Value = "alias-type")]
    AliasType,

    [EnumMember(Value = "trigger")]
    Trigger,

    [EnumMember(Value = "etl")]
    Etl,

    [EnumMember(Value = "macro")]
    Macro,

    [EnumMember(Value = "package")]
    Package,

    [EnumMember(Value = "synonym")]
    Synonym,

    [EnumMember(Value = "user-type")]
    UserType,

    [EnumMember(Value = "join-index")]
    JoinIndex,

    [EnumMember(Value = "index")]
    Index,

    [EnumMember(Value = "external-table")]
    ExternalTable,

    [EnumMember(Value = "external-data-source")]
    ExternalDataSource,

    [EnumMember(Value = "dynamic-view")]
    DynamicView,

    [EnumMember(Value = "temporal-table")]
    TemporalTable,

    [EnumMember(Value = "type-body")]
    TypeBody,

    [EnumMember(Value = "package-body")]
    PackageBody,

    [EnumMember(Value = "db-link")]
    DbLink,

    [EnumMember(Value = "job")]
    Job,

    [EnumMember(Value = "constraint")]
    Constraint,

    [EnumMember(Value = "role")]
    Role,

    [EnumMember(Value = "grant")]
    Grant,

    [EnumMember(Value = "pipe")]
    Pipe,

    [EnumMember(Value = "stream")]
    Stream,

    [EnumMember(Value = "task")]
    Task,

    [EnumMember(Value = "file-format")]
    FileFormat,

    [EnumMember(Value = "policy")]
    Policy,

    [EnumMember(Value = "tag")]
    Tag,

    [EnumMember(Value = "alert")]
    Alert,

    [EnumMember(Value = "integration")]
    Integration,

    [EnumMember(Value = "mapping")]
    Mapping,

    [EnumMember(Value = "workflow")]
    Workflow,

    [EnumMember(Value = "query")]
    Query,

    [EnumMember(Value = "parallel-job")]
    ParallelJob,

    [EnumMember(Value = "sequence-job")]
    SequenceJob,

    [EnumMember(Value = "shared-container")]
    SharedContainer,

    [EnumMember(Value = "script")]
    Script,

    /// <summary>
    /// Unknown sits near the end rather than at zero, so default(TopLevelObjectType) is Database,
    /// not Unknown.
    /// </summary>
    [EnumMember(Value = "unknown")]
    Unknown,

    [EnumMember(Value = "user")]
    User
}
