/*
 * Pairs a migration workflow name with its status. WorkflowStatusParser turns the raw status
 * string into the nested enum once, at construction.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public class DataMigrationWorkflow(string workflowName, string status)
{
    public string WorkflowName { get; } = workflowName;
    public WorkflowStatus Status { get; } = WorkflowStatusParser.Parse<WorkflowStatus>(status);

    [JsonConverter(typeof(StringEnumConverter))]
    public enum WorkflowStatus
    {
        /// <summary>
        /// Unknown has no EnumMember value and is member zero, so it is the enum's default.
        /// </summary>
        Unknown,
        [EnumMember(Value = "initializing")]
        Initializing,
        [EnumMember(Value = "pending")]
        Pending,
        [EnumMember(Value = "running")]
        Running,
        [EnumMember(Value = "finished")]
        Finished,
        [EnumMember(Value = "failed")]
        Failed
    }
}
