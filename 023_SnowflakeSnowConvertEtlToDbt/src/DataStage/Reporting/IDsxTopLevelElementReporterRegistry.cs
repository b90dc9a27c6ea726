using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Registry of <see cref="IDsxTopLevelElementReporter"/> implementations.
/// Dispatches each scanned top-level element to the first matching reporter.
/// </summary>
public interface IDsxTopLevelElementReporterRegistry
{
    /// <summary>
    /// Reports all project top-level elements by dispatching to matching reporters.
    /// </summary>
    void ReportAll(
        IEnumerable<DsxTopLevelElement> elements,
        string projectId,
        IEtlAssessmentBuilderForFile reportsBuilder);
}
