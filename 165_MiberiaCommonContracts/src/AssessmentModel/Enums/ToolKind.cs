/*
 * Two tool roles: a code processor worker and the controller.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum ToolKind
    {
        CodeProcessorWorker, Controller
    }
}
