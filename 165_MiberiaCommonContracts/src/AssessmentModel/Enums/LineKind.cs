/*
 * Categories of source line, each counted per file through AddLineCounts.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum LineKind
    {
        Code, Design, Comment, Blank, Project, Data, Other
    }
}
