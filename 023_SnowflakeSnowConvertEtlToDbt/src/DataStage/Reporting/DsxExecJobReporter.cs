/*
 * Reports a DataStage ExecJob element as one Job row. The base class casts the element and calls
 * this Report, which registers a partially replatformed entry and a matching EWI, both under the
 * same project-qualified name.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Reports DataStage ExecJob components as 'Partially replatformed' job
/// entries with the EXECJOB subtype, and registers an EWI for each.
/// </summary>
[Export(typeof(IDsxTopLevelElementReporter))]
public class DsxExecJobReporter : DsxBlockLevelReporter<DsxExecJob>
{
    protected override void Report(DsxExecJob element, string projectId, IEtlAssessmentBuilderForFile reportsBuilder)
    {
        // The name is the element's identifier qualified with the project id. It is computed once
        // so the row and the EWI below share it exactly.
        var fullName = DsxTopLevelElementNameResolver.Resolve(projectId, element.GetIdentifier());
        const string subType = "EXECJOB";

        reportsBuilder.RegisterReplatformEntry(
            categoryName: "Job",
            name: fullName,
            subType: subType,
            status: EtlReplatformStatus.Partial,
            issues: [IssueName.ExecJobComponentReplatformed],
            kind: "N/A",
            additionalInfo: "");

        // The EWI is keyed by that full name and passes it as its only message argument, so it
        // lines up with the row registered above.
        reportsBuilder.RegisterEwiEntry(fullName, IssueName.ExecJobComponentReplatformed, [fullName]);
    }
}
