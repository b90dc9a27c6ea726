/*
 * Informatica PowerCenter container builder whose children default to the "Instance" kind, the
 * kind that InfEtlAssessmentBuilderForFile reuses by element name.
 */
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Constants;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class InfPcEtlAssessmentBuilderForPipelineContainer : EtlAssessmentBuilderForPipelineContainer
{
    public InfPcEtlAssessmentBuilderForPipelineContainer(string categoryName, string containerName, InfEtlAssessmentBuilderForFile fileBuilder) : base(categoryName, containerName, fileBuilder)
    {
    }

    protected override string GetDefaultKindForContainerChild()
    {
        return "Instance";
    }
}
