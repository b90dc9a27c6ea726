/*
 * Pairs a validation workflow name with its status, which WorkflowStatusParser parses once at
 * construction. The status set matches the migration workflow's and adds Skipped.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public class DataValidationWorkflow(string workflowName, string status)
{
    public string WorkflowName { get; } = workflowName;
    public WorkflowStatus Status { get; } = WorkflowStatusParser.Parse<WorkflowStatus>(status);

    [JsonConverter(typeof(StringEnumConverter))]
    public enum WorkflowStatus
    {
        /// <summary>
        /// Unknown carries no EnumMember value and is member zero, so it is the enum's default.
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
        Failed,
        [EnumMember(Value = "skipped")]
        Skipped
    }
}
