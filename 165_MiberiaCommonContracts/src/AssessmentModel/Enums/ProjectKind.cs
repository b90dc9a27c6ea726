/*
 * Kinds of project, passed to AddProject with support and processing status.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum ProjectKind
    {
        Executable, Library, BuildAutomation
    }
}
