using System.Collections.Immutable;
using System.Text.Json;
using Snowflake.SnowConvert.Assessment.Core.Utils;

namespace Snowflake.SnowConvert.Assessment.Models.Etl;

/// <summary>
/// Status values for an ETL unit's <c>aiEnrichment</c> block.
/// </summary>
public static class EtlAiStatus
{
    /// <summary>
    /// These are plain string values, so readers and writers must use exactly this upper-case text.
    /// </summary>
    public const string Pending = "PENDING";
    public const string Done = "DONE";
}
