// Written for this build: the member of ConversionBeginTask that UpdateItemAsync calls
// (GetErrorsWithoutInconsistencies) and that the first commit does not hold.
using Zenletia.Common.Tools.Parser;

namespace Miberia.Snow.ConversionTool.Tasks
{
    public partial class ConversionBeginTask
    {
        /// <summary>
        /// The parse errors of a source that are reported to the user, and how many there are; false when
        /// there are none. The parsers of this build record syntax errors only (no inconsistency reports),
        /// so every error is kept.
        /// </summary>
        private static bool GetErrorsWithoutInconsistencies(IReadOnlyList<ParseError> errors, out IEnumerable<ParseError> errorsWithoutInconsistencies, out int numberOfErrors)
        {
            errorsWithoutInconsistencies = errors;
            numberOfErrors = errors.Count;
            return numberOfErrors > 0;
        }
    }
}
