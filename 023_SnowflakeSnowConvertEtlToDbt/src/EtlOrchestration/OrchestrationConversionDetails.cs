using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;


namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;

/// <summary>
/// Record containing details about an orchestration conversion process.
/// Uses C# 12 primary constructors with immutable properties.
/// </summary>
/// <param name="AssessmentBuilder">Builder for ETL assessment details</param>
/// <param name="ConversionIssues">Issues encountered during conversion</param>
public record OrchestrationConversionDetails(
    IEtlAssessmentBuilderForPipelineContainer AssessmentBuilder,
    IReadOnlyList<(Miberia.Snow.Issues.IssueName Issue, object[] Params)> ConversionIssues) {
    /// <summary>
    /// Creates an OrchestrationConversionDetails without conversion issues.
    /// </summary>
    /// <param name="assessmentBuilder">Builder for ETL assessment details</param>
    public OrchestrationConversionDetails(
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder) : this(
        assessmentBuilder,
        []) { }
}
