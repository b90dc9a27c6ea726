/*
 * Turns each DSX stage handed to CreateNodeFromInput into a Transformation through the
 * configurator registry, then logs it and reports it to the context's pipeline assessment builder.
 * The report holds a subtype, a replatform status and, for container stages, the name of the
 * called container.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Projects DSX stages into Transformation nodes.
/// </summary>
[Export(typeof(IDagProjectorService<StageInfo, Transformation, DsxProjectorContext>))]
public class DataStageDagProjector :
    DagProjectorService<StageInfo, Transformation, DsxProjectorContext>
{
    /// <summary>
    /// The registry chooses and configures the Transformation type for each stage.
    /// </summary>
    private ITransformationConfiguratorRegistry<StageInfo, DsxProjectorContext> configuratorRegistry;

    [ImportingConstructor]
    public DataStageDagProjector(
        ITransformationConfiguratorRegistry<StageInfo, DsxProjectorContext> configuratorRegistry,
        ILogger logger
    )
        : base(logger)
    {
        this.configuratorRegistry = configuratorRegistry;
    }

    protected override Transformation CreateNodeFromInput(
        StageInfo inputNode,
        DsxProjectorContext context
    )
    {
        var result = configuratorRegistry.CreateAndConfigure(inputNode, context);
        // Reporting keys every entry by the new transformation's Id, so it has to follow creation.
        ReportElementStatus(inputNode.Definition, context, result);
        Logger.LogDebug(
            "Created {TransformationType} transformation: {TransformationName}",
            result.GetType().Name,
            result.Name
        );
        return result;
    }

    private void ReportElementStatus(
        DsxRecord inputNode,
        DsxProjectorContext context,
        Transformation transformation
    )
    {
        // A null result from the subtype resolver is recorded as "NO_TYPE".
        context.EtlAssessmentBuilderForPipelineContainer
            .RegisterSubtype(transformation.Id, DsxSubtypeResolver.Resolve(inputNode) ?? "NO_TYPE");
        // Status is binary: UnsupportedTransformation means NotReplatformed and every other type
        // counts as Full.
        var status = transformation is UnsupportedTransformation
            ? EtlReplatformStatus.NotReplatformed
            : EtlReplatformStatus.Full;
        context.EtlAssessmentBuilderForPipelineContainer.RegisterStatus(transformation.Id, status);
        RegisterCalledSharedContainer(inputNode, context, transformation.Id);
    }

    private static void RegisterCalledSharedContainer(
        DsxRecord inputNode, DsxProjectorContext context, string transformationId)
    {
        // Only an exact, case-sensitive "CContainerStage" match records a container, and a missing
        // or empty ContainerName adds nothing.
        if (inputNode.Property("OLEType") != "CContainerStage")
        {
            return;
        }

        var containerName = inputNode.Property("ContainerName");
        if (string.IsNullOrEmpty(containerName))
        {
            return;
        }

        context.EtlAssessmentBuilderForPipelineContainer
            .RegisterAdditionalInfo(transformationId, "ContainerName", containerName);
    }
}
