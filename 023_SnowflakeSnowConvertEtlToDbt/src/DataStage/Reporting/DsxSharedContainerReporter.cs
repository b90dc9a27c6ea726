/*
 * Reports a Shared Container as a single successful declaration row with no issues and no EWI. The
 * container type, Parallel or Server, is resolved from the element and serialized into the row's
 * additional info.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Reports DataStage Shared Containers as converted declaration entries
/// without an EWI, noting in the additional info whether the container is
/// a parallel or a server one.
/// </summary>
[Export(typeof(IDsxTopLevelElementReporter))]
public class DsxSharedContainerReporter : DsxBlockLevelReporter<DsxSharedContainer>
{
    protected override void Report(DsxSharedContainer element, string projectId, IEtlAssessmentBuilderForFile reportsBuilder)
    {
        // The name is the element's Identifier property qualified with the project id.
        var fullName = DsxTopLevelElementNameResolver.Resolve(projectId, element.Property("Identifier"));
        const string subType = "SharedContainer";
        var additionalInfo = new Dictionary<string, object>
        {
            ["ContainerType"] = ResolveContainerType(element),
        };

        // Status Success with an empty issue list means this row carries no EWI, unlike the
        // ExecJob, routine and table definition reporters.
        reportsBuilder.RegisterReplatformEntry(
            categoryName: "SharedContainer",
            name: fullName,
            subType: subType,
            status: EtlReplatformStatus.Success,
            issues: [],
            kind: "Declaration",
            additionalInfo: EtlAdditionalInfoSerializer.Serialize(additionalInfo));
    }

    private static string ResolveContainerType(DsxSharedContainer element)
    {
        // Every element for which IsParallel returns false is labelled Server; there is no third
        // value.
        if (DsxSharedContainerKindResolver.IsParallel(element))
        {
            return "Parallel";
        }

        return "Server";
    }
}
