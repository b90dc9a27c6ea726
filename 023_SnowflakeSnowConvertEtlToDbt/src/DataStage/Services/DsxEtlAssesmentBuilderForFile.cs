/*
 * Per-file assessment builder for DataStage exports. It adds a way to open a pipeline-container
 * builder for a job, and that builder resolves element display names against the job and its
 * project.
 */
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Services;

public class DsxEtlAssesmentBuilderForFile : EtlAssessmentBuilderForUnit
{
    public DsxEtlAssesmentBuilderForFile(string currentFileName,
        EtlTechnology technologyId,
        string sessionId,
        string migrationId,
        IEwiInformationService ewiInformationService,
        IEtlReplatformIssueCalculator issueCalculator,
        IEtlReplatformCalculator replatformCalculator) : base(currentFileName,
                                                              technologyId,
                                                              sessionId,
                                                              migrationId,
                                                              ewiInformationService,
                                                              issueCalculator,
                                                              replatformCalculator)
    { }

    public IEtlAssessmentBuilderForPipelineContainer CreateBuilderForDataStageJob(string categoryName, DsxJob job, string projectId)
    {
        // A job without an Identifier property gets the container name NO_NAME instead of null.
        var containerName = job.Property("Identifier") ?? "NO_NAME";

        // The container builder receives this instance as its file builder, together with the job
        // and project id it needs for display-name resolution.
        return new DataStageEtlAssessmentBuilderForPipelineContainer(
            categoryName, containerName, this, job, projectId);
    }
}
