/*
 * Accumulates integer or string fields by key and reads them back for the summary.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IAssessmentSourceCalculator : IAssessmentCalculator, IAssessmentComponent
{
    /// <summary>
    /// With the defaults, Add(key) passes value 1 and overrideValue false.
    /// </summary>
    bool Add(string key, int value = 1, bool overrideValue = false);
    bool Add(string key, string value);
    int GetFieldValue(string key);
    IReadOnlyCollection<IAssessmentField> GetFields();
}
