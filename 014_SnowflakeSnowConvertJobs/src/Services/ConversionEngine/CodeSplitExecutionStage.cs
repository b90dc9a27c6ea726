/*
 * Stage at which a code-split run stopped, with Succeeded when no stage failed.
 */
namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

public enum CodeSplitExecutionStage
{
    ActivationFailed,
    ArrangeFailed,
    PostArrangeFailed,
    AssessmentActivationFailed,
    AssessmentFailed,
    WriteEdgeBindingFailed,
    Succeeded,
}
