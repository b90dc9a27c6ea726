using Zenletia.Common.AST;

namespace Miberia.Assessment.AssessmentMode
{
    public static class CharacterHelper
    {
        /// <summary>
        /// Computes the categorized summary of the source code
        /// </summary>
        /// <param name="source">Source code</param>
        /// <returns>Categorized summary of the source code, or null when there is no source</returns>
        public static Zenletia.Common.AST.Summary GetCategorizedCharCounts(this AstSource source,
            Zenletia.Common.AST.INodeCategorizer categorizer)
            => source?.ComputeSummary(categorizer);

        /// <summary>
        /// This always returns 0, whatever the compound passed in.
        /// </summary>
        public static int GetNodeCharCounts(this ICompound compound)
        {
            return 0;
        }
    }
}
