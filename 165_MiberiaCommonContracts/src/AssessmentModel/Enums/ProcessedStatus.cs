/*
 * Processing outcome for files and projects; AddFile defaults to DoesNotApply.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum ProcessedStatus
    {
        Success, Failed, Ignored, DoesNotApply
    }
}
