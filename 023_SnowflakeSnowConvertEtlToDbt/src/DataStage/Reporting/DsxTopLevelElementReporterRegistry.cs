/*
 * Dispatches each top-level element to the first imported reporter whose CanReport accepts it.
 * Elements that no reporter accepts are skipped without any report.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

[Export(typeof(IDsxTopLevelElementReporterRegistry))]
public class DsxTopLevelElementReporterRegistry : IDsxTopLevelElementReporterRegistry
{
    private readonly IEnumerable<IDsxTopLevelElementReporter> reporters;

    [ImportingConstructor]
    public DsxTopLevelElementReporterRegistry([ImportMany] IEnumerable<IDsxTopLevelElementReporter> reporters)
    {
        this.reporters = reporters;
    }

    public void ReportAll(IEnumerable<DsxTopLevelElement> elements, string projectId, IEtlAssessmentBuilderForFile reportsBuilder)
    {
        foreach (var element in elements)
        {
            // If several reporters accept an element, only the first in the imported sequence
            // runs. The generic base classes accept an element purely by its type.
            var reporter = System.Linq.Enumerable.FirstOrDefault(reporters, r => r.CanReport(element));
            reporter?.Report(element, projectId, reportsBuilder);
        }
    }
}
