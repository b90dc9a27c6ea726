/*
 * Support level for files and projects; AddFile defaults to DoesNotApply.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum SupportedStatus
    {
        Supported, PartialSupport, NotSupported, DoesNotApply,
    }
}
