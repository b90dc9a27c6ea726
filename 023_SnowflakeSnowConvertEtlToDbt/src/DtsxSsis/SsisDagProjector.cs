/*
 * Turns each SSIS data flow component into a transformation through the configurator registry,
 * then records assessment data for it. For each transformation it records the status of every
 * outgoing path, its subtype and status, its parent pipeline id and its successors. A path from an
 * error output is marked NotSupported unless the transformation reports that it split that error
 * output into its own output. In that case the path is marked Success. When the scripting flag is
 * set, no error path counts as split.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

[Export(typeof(IDagProjectorService<DtsxComponent, Transformation, SsisProjectionContext>))]
public class SsisDagProjector : DagProjectorService<DtsxComponent, Transformation, SsisProjectionContext>
{
    private readonly ITransformationConfiguratorRegistry<DtsxComponent, SsisProjectionContext> configuratorRegistry;
    /// <summary>
    /// Comes from an optional import and defaults to false; when true, every error path is treated
    /// as untranslated.
    /// </summary>
    private readonly bool ssisToSnowflakeScriptingEnabled;

    [ImportingConstructor]
    public SsisDagProjector(
        ITransformationConfiguratorRegistry<DtsxComponent, SsisProjectionContext> configuratorRegistry,
        ILogger logger,
        [Import("SsisToSnowflakeScripting", AllowDefault = true)] bool ssisToSnowflakeScriptingEnabled = false)
        : base(logger)
    {
        this.configuratorRegistry = configuratorRegistry;
        this.ssisToSnowflakeScriptingEnabled = ssisToSnowflakeScriptingEnabled;
    }

    protected override Transformation CreateNodeFromInput(DtsxComponent inputNode, SsisProjectionContext context)
    {
        // The registry chooses and configures the transformation; an UnsupportedTransformation
        // result drives the NotSupported status below.
        var transformation = configuratorRegistry.CreateAndConfigure(inputNode, context);
        ReportElementStatus(inputNode, context, transformation);
        Logger.LogDebug("Created {TransformationType} transformation: {TransformationName}",
            transformation.GetType().Name, transformation.Name);
        return transformation;
    }

    /// <summary>
    /// Registers requirement 1.1: Status of each transformation
    /// </summary>
    private void ReportElementStatus(DtsxComponent inputNode, SsisProjectionContext context, Transformation transformation)
    {
        // Paths are looked up by the transformation's Id, so the component RefId and the
        // transformation Id are expected to match.
        RegisterPathStatus(inputNode, context, transformation);

        context.EtlAssessmentBuilderForPipelineContainer.RegisterSubtype(transformation.Id, inputNode.GetDescriptiveElementSubtype());

        // Status is decided only by the transformation's type: UnsupportedTransformation gives
        // NotSupported, and any other type gives Success.
        var status = transformation is UnsupportedTransformation
            ? EtlReplatformStatus.NotSupported
            : EtlReplatformStatus.Success;
        context.EtlAssessmentBuilderForPipelineContainer.RegisterStatus(transformation.Id, status);

        // Requirement 1.2: Parent Element Name (pipelineDtsId) 
        RegisterParentElementId(context, transformation);

        // Requirement 1.3: Successors to the Element
        RegisterSuccessors(inputNode, context, transformation);
    }

    /// <summary>
    ///  Requirement 1.2: Parent Element Name (pipelineDtsId)
    /// </summary>
    private static void RegisterParentElementId(SsisProjectionContext context, Transformation transformation)
    {
        context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
            transformation.Id, "pipelineDtsId", context.ExecutableDtsid);
    }

    /// <summary>
    /// Requirement 1.3: A list of Successors to the Element
    /// </summary>
    private static void RegisterSuccessors(DtsxComponent inputNode, SsisProjectionContext context, Transformation transformation)
    {
        // Successors are recorded as component RefIds, and the entry is skipped when a component
        // has none.
        var successors = context.GetOutgoingComponents(inputNode)
            .Select(outgoingEntity => outgoingEntity.RefId.Value.AsString())
            .ToList();

        if (successors.Count > 0)
        {
            context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(
                transformation.Id, "successors", successors);
        }
    }

    private void RegisterPathStatus(DtsxComponent inputNode, SsisProjectionContext context, Transformation transformation)
    {
        var outgoingPaths = context.GetPathsWithStartComponent(transformation.Id);

        foreach (var outgoingPath in outgoingPaths)
        {
            var pathRefId = outgoingPath.RefId.Value.AsString();
            // Each outgoing path is also registered as its own assessment element, with subtype
            // "Path".
            context.EtlAssessmentBuilderForPipelineContainer.RegisterSubtype(pathRefId, "Path");

            // The translation check runs only for error connections; normal paths keep the default
            // Success status.
            var isErrorConnection = context.IsPathFromErrorOutput(inputNode, outgoingPath);
            var isTranslatedErrorPath = isErrorConnection && IsTranslatedErrorPath(transformation, outgoingPath);

            // An error connection that was translated by a configurator is not flagged as
            // unsupported. Every other error connection is unsupported.
            EtlReplatformStatus pathStatus = EtlReplatformStatus.Success;
            if (isErrorConnection && !isTranslatedErrorPath)
            {
                pathStatus = EtlReplatformStatus.NotSupported;
            }

            context.EtlAssessmentBuilderForPipelineContainer.RegisterStatus(pathRefId, pathStatus);
            if (isErrorConnection)
            {
                context.EtlAssessmentBuilderForPipelineContainer.RegisterAdditionalInfo(pathRefId, "isErrorConnection", true);

                // The EWI is registered once on the component that receives the untranslated
                // error connection.
                if (!isTranslatedErrorPath)
                {
                    // The EWI goes on the component at the receiving end of the path, not on the
                    // component that owns the error output.
                    var endInputRefId = outgoingPath.EndId.Value?.Value.AsString();
                    var errorComponentId = context.GetComponentIdForInputRefId(endInputRefId);

                    // An empty id skips the EWI, and TryRegisterErrorOutputEwi gates it so it is
                    // registered only when that call returns true.
                    if (!string.IsNullOrEmpty(errorComponentId) && context.TryRegisterErrorOutputEwi(errorComponentId))
                    {
                        context.EtlAssessmentBuilderForPipelineContainer.RegisterEwi(
                            errorComponentId, IssueName.ERROR_OUTPUT_NOT_SUPPORTED);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when the path starts at the error output that the transformation has split into
    /// its own output. Those paths are not unsupported, so the EWI and the unsupported status
    /// are suppressed for them.
    /// </summary>
    private bool IsTranslatedErrorPath(Transformation transformation, DtsxPipelinePath path)
    {
        // When the scripting feature flag is active, no error path counts as translated.
        var splitRefId = ssisToSnowflakeScriptingEnabled ? null : GetSplitErrorOutputRefId(transformation);
        // A path is treated as translated only when its StartId equals the split error output
        // RefId; for example, a split RefId of "X" matches only paths that start at "X".
        return splitRefId != null && path.StartId.Value?.Value.AsString() == splitRefId;
    }

    /// <summary>
    /// The first matching case wins. Lookup counts as split whenever its ErrorOutputRefId is set,
    /// while the other types also need HasSplitErrorOutput. Any other transformation type yields
    /// null.
    /// </summary>
    private static string? GetSplitErrorOutputRefId(Transformation transformation) => transformation switch
    {
        DataConversionTransformation dt when dt.HasSplitErrorOutput => dt.ErrorOutputRefId,
        TargetTransformation tt when tt.HasSplitErrorOutput => tt.ErrorOutputRefId,
        ExpressionTransformation et when et.HasSplitErrorOutput => et.ErrorOutputRefId,
        SsisLookupTransformation lt when lt.ErrorOutputRefId != null => lt.ErrorOutputRefId,
        FlatFileSourceTransformation ft when ft.HasSplitErrorOutput => ft.ErrorOutputRefId,
        _ => null
    };
}
