using System.Collections.Generic;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Reads the post-conversion <c>TopLevelCodeUnitsReport.csv</c> produced by the
/// code converter. The orchestrator uses this file as the authoritative set of
/// deployable database objects when running <c>scai code deploy</c>.
/// </summary>
public interface ITopLevelCodeUnitsReportReader
{
    /// <summary>
    /// Loads <c>{projectRoot}/reports/TopLevelCodeUnitsReport.csv</c>.
    /// Returns <c>Result.Fail</c> when the file is missing, cannot be parsed,
    /// or is missing a required column.
    /// </summary>
    Result<TopLevelCodeUnitsReport> ReadReport(string projectRoot);

    /// <summary>
    /// Returns the deployable objects derived from the top-level code units report.
    /// </summary>
    Result<IReadOnlyList<CodeDeploymentOptions.CodeDeploymentObject>> GetDeployableObjects(string projectRoot);
}
