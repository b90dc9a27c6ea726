/*
 * Holds one check's outcome, which starts as passed until cleared.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.ScopeValidator.Results;

public class ValidationInfo : IValidationInfo
{
    public ValidationInfo()
    {
        Passed = true;
    }

    public bool Passed { get; set; }
}
