using Snowflake.SnowConvert.Assessment.Models.DataLineage;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.DataLineage;

/// <summary>
/// Builds data lineage reports from per-code-unit Graph_*.csv files. A folder with no Graph CSVs is
/// a failure, not an empty report, and the report folder is returned inside DataLineageOutput.
/// </summary>
public interface IDataLineageService
{
    /// <summary>
    /// Generates the data lineage report for a project folder.
    /// </summary>
    /// <remarks>
    /// Expected inputs are graph-per-code-unit CSVs (<c>Graph_*.csv</c>) exported by the
    /// command pipeline. The service scans the CSV directory, builds hyperedges, and
    /// writes a report under:
    /// <c>{projectFolder}/Reports/Assessment/Analysis/DataLineage/*.csv</c>.
    /// </remarks>
    /// <param name="input">
    /// Input parameters: project root folder, optional CSV folder, optional output path,
    /// and optional object names for targeted analysis.
    /// </param>
    /// <returns>
    /// <see cref="Result.Ok"/> with the report folder path on success. Returns
    /// <see cref="Result.Fail"/> with an <see cref="ArgumentException"/> when the project
    /// folder is missing or no Graph CSVs are found.
    /// </returns>
    Result<DataLineageOutput> Generate(DataLineageInput input);
}
