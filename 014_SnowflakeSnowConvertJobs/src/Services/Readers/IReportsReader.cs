using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Readers;

/// <summary>
/// Validated reports.json readers (A2a).
/// </summary>
public interface IReportsReader
{
    /// <summary>
    /// Each reader returns a failure Result rather than throwing when the report is missing or
    /// invalid.
    /// </summary>
    Result<IReadOnlyList<TopLevelCodeUnitRecord>> LoadCodeUnits(string reportsDirectory);

    Result<IReadOnlyList<ObjectReferenceRecord>> LoadObjectReferences(string reportsDirectory);

    /// <summary>
    /// When filterCode is null, issues are not filtered by code.
    /// </summary>
    Result<IReadOnlyList<IssueRecord>> LoadIssues(string reportsDirectory, string? filterCode = null);

    /// <summary>
    /// Resolves the reports JSON filename inside the given directory (A2a.5).
    /// Returns the resolved filename or a failure result if absent.
    /// </summary>
    Result<string> ResolveReportFilePath(string reportsDirectory, string glob);
}
