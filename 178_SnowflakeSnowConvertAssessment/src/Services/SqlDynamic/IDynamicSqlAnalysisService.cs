using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.SqlDynamic;

/// <summary>
/// Owns the SQL-Dynamic inventory lifecycle: detect the project format, run dynamic
/// detection, persist the artifact JSON, apply user-curation occurrence updates,
/// re-enrich live SQL, and compute summary stats. CLI and LSP are thin transports.
/// </summary>
public interface IDynamicSqlAnalysisService
{
    /// <summary>Detect the project format and run dynamic-SQL detection into a fresh result.</summary>
    Result<DynamicSqlAnalysisResult> Generate(DetectedProjectFormat input, string? sourceDirectory = null);

    /// <summary>Load a persisted dynamic-SQL JSON artifact.</summary>
    Result<DynamicSqlAnalysisResult> Load(string jsonFilePath);

    /// <summary>Persist the dynamic-SQL result to its JSON artifact.</summary>
    Result Save(DynamicSqlAnalysisResult result, string jsonFilePath);

    /// <summary>Apply a curation edit to one occurrence (tag and/or code-unit linkage), persist, and return the updated result.</summary>
    Result<DynamicSqlAnalysisResult> UpdateOccurrence(DynamicSqlAnalysisResult result, int id, DynamicSqlOccurrenceUpdate update);

    /// <summary>Resolve an occurrence and its code unit, returning both rows.</summary>
    Result<(DynamicSqlOccurrence Occurrence, DynamicSqlCodeUnit CodeUnit)> GetOccurrence(
        DynamicSqlAnalysisResult result, int id);

    /// <summary>Recompute occurrence summary stats from the current result.</summary>
    Result<DynamicSqlAnalysisStats> ComputeStats(DynamicSqlAnalysisResult result);
}
