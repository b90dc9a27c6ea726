using System;

namespace Miberia.Snow.Assessment;
/// <summary>
/// Receives line totals per top-level object type.
/// </summary>
public interface IAssessmentOverallTopLevelCalculator
{
    /// <summary>
    /// Use this method to execute any code regarding top-level objects
    /// Common values to add are lines of code
    /// </summary>
    /// <param name="type"> Type of top-level object </param>
    /// <param name="codeLines"> The number of code lines </param>
    /// <param name="commentLines"> The number of comment lines </param>
    /// <param name="fileName"> The name of the file </param>
    void AddLines(TopLevelType type, int codeLines, int commentLines, string fileName);
}
