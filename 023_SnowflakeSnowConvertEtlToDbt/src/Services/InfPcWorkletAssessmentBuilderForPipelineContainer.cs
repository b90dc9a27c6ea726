/*
 * Adjusts the pipeline container assessment builder for worklets. Child entries default to the
 * kind "Declaration", and the builder supplies NotSupported as their status override.
 */
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class InfPcWorkletAssessmentBuilderForPipelineContainer : EtlAssessmentBuilderForPipelineContainer
{
    public InfPcWorkletAssessmentBuilderForPipelineContainer(
        string categoryName,
        string containerName,
        IEtlAssessmentBuilderForFile fileBuilder)
        : base(categoryName, containerName, fileBuilder)
    {
    }

    protected override string GetDefaultKindForContainerChild() => "Declaration";

    protected override EtlReplatformStatus? GetStatusOverrideForContainerChild() => EtlReplatformStatus.NotSupported;
}
