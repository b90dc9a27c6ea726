/*
 * Declares the API-usage calculator: LoadData takes usage inventory items, Spark package names, an
 * IIssuesCalculator, total and code file counts and optional file inventory items, and the getters
 * report counts by status, by full name and by file, plus scores.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public interface IUsagesCalculator
{
    ApiUsagesStats GetApiUsagesStats();
    int GetIdentifiedUsagesCount();
    int GetSupportedUsagesCount();
    /// <summary>
    /// The readiness score, conversion score and margin of error come back as nullable doubles, so
    /// callers must handle a missing value.
    /// </summary>
    double? CalculateTotalReadinessScore();
    double? CalculateConversionScore();
    double CalculatePartiallyConvertedPercentage();
    int GetIdentifiedUsagesByFullNameCount(string fullName);
    int GetSupportedUsagesByFullNameCount(string fullName);
    int GetCodeFilesWithUsages();
    int GetCodeFilesWithSupportedUsages();
    int GetCodeFilesWithUnsupportedUsages();
    int GetDirectStatusUsagesCount();
    int GetPartialStatusUsagesCount();
    int GetRenameStatusUsagesCount();
    int GetHelperStatusUsagesCount();
    int GetTransformationStatusUsagesCount();
    int GetWorkAroundStatusUsagesCount();
    int GetNotSupportedStatusUsagesCount();
    int GetPendingStatusUsagesCount();
    int GetNotDefinedStatusUsagesCount();
    double? GetReadinessScoreMarginError();
    IFilesWithSparkUsages GetFilesWithSparkUsages();
    /// <summary>
    /// fileInventoryItems defaults to null, so callers may leave it out.
    /// </summary>
    void LoadData(
        IEnumerable<ApiUsagesInventoryItem> data, 
        IEnumerable<string> sparkPackages,
        IIssuesCalculator issuesCalculator,        
        int totalFiles,
        int codeFiles,
        IEnumerable<FileInventoryItem> fileInventoryItems = null);
}
