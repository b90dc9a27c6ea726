/*
 * Holds one dynamic SQL check entry for JSON exchange via Newtonsoft.Json, and tallies a set of
 * entries by status. DynamicSqlCheckSummary.Of reads only the Status string of each entry, so its
 * counts depend on that field matching the three expected values exactly.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// One dynamic SQL check entry. Status is one of
/// "passed", "failed", or "notChecked".
/// </summary>
public class DynamicSqlCheckResult
{
    /// <summary>
    /// Required.Always makes deserialization throw when this property is missing or null; the other
    /// Required.Always fields below behave the same way.
    /// </summary>
    [JsonProperty(PropertyName = "objectName", Required = Required.Always)]
    public required string ObjectName { get; set; }

    [JsonProperty(PropertyName = "codeUnitId", NullValueHandling = NullValueHandling.Ignore)]
    public string? CodeUnitId { get; set; }

    [JsonProperty(PropertyName = "statementIndex", Required = Required.Always)]
    public required int StatementIndex { get; set; }

    [JsonProperty(PropertyName = "status", Required = Required.Always)]
    public required string Status { get; set; }

    [JsonProperty(PropertyName = "source", Required = Required.Always)]
    public required string Source { get; set; }

    /// <summary>
    /// Null optional fields are left out of the serialized JSON rather than written as null.
    /// </summary>
    [JsonProperty(PropertyName = "statement", NullValueHandling = NullValueHandling.Ignore)]
    public string? Statement { get; set; }

    [JsonProperty(PropertyName = "message", NullValueHandling = NullValueHandling.Ignore)]
    public string? Message { get; set; }
}

/// <summary>
/// Per-status counts of dynamic SQL check entries.
/// </summary>
public sealed record DynamicSqlCheckSummary(int Passed, int Failed, int NotChecked)
{
    /// <summary>
    /// Counts in one pass by exact, case-sensitive comparison, so an entry with another status,
    /// such as "Passed" or "skipped", is counted nowhere and the totals can be fewer than the
    /// entries; for example passed, failed, passed, skipped gives (2, 1, 0), and an empty sequence
    /// gives (0, 0, 0).
    /// </summary>
    public static DynamicSqlCheckSummary Of(IEnumerable<DynamicSqlCheckResult> checks)
    {
        var passed = 0;
        var failed = 0;
        var notChecked = 0;
        foreach (var c in checks)
        {
            switch (c.Status)
            {
                case "passed":
                    passed++;
                    break;
                case "failed":
                    failed++;
                    break;
                case "notChecked":
                    notChecked++;
                    break;
            }
        }

        return new DynamicSqlCheckSummary(passed, failed, notChecked);
    }
}
