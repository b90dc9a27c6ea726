using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Services;

/// <summary>
/// Initializes replatform reporting for a DataStage job.
/// Element display names are resolved against the current job and the
/// project it belongs to.
/// </summary>
public class DataStageEtlAssessmentBuilderForPipelineContainer : EtlAssessmentBuilderForPipelineContainer
{
    /// <summary>
    /// The job and project are kept so display names can be resolved lazily, per element, against
    /// this job's context.
    /// </summary>
    private readonly DsxJob job;
    private readonly string projectId;

    public DataStageEtlAssessmentBuilderForPipelineContainer(
        string categoryName,
        string containerName,
        IEtlAssessmentBuilderForFile fileBuilder,
        DsxJob job,
        string projectId)
        : base(categoryName, containerName, fileBuilder)
    {
        this.job = job;
        this.projectId = projectId;
    }

    /// <summary>
    /// The full name is passed through the resolver, so reports show DataStage-resolved names
    /// rather than raw internal identifiers.
    /// </summary>
    protected override string GetDisplayNameForElement(string fullName)
        => DsxFullNameResolver.Resolve(job, projectId, fullName);
}
