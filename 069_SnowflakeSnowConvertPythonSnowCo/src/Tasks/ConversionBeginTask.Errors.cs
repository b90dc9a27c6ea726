// Written for this build: the members of ConversionBeginTask that UpdateItem calls
// (LogFormat, GetErrorsWithoutInconsistencies) and that the first commit does not hold.
using Zenletia.Common.Tools.Parser;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    public partial class ConversionBeginTask
    {
        /// <summary>The file name, the separator and the message, as the log readers split them.</summary>
        private const string LogFormat = "{FileName}{Separator}{Message}";

        /// <summary>
        /// The parse errors of a source that are reported to the user, and how many there are; false when
        /// there are none. The parsers of this build record syntax errors only, so every error is kept.
        /// </summary>
        private static bool GetErrorsWithoutInconsistencies(IReadOnlyList<ParseError> errors, out IEnumerable<ParseError> errorsWithoutInconsistencies, out int numberOfErrors)
        {
            errorsWithoutInconsistencies = errors;
            numberOfErrors = errors.Count;
            return numberOfErrors > 0;
        }
    }
}
