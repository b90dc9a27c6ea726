/*
 * Extends a pass/fail flag with the set of relative paths that failed one check.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.ScopeValidator.Results;

public class FileValidationInfo : ValidationInfo, IFileValidationInfo
{
    public FileValidationInfo()
    {
        InvalidFiles = new HashSet<string>();
    }

    public HashSet<string> InvalidFiles { get; }

    /// <summary>
    /// Only ever clears Passed; an empty set leaves it unchanged.
    /// </summary>
    public virtual void SetPassedStatus()
    {
        if(InvalidFiles.Count == 0)
            return;
        Passed = false;
    }
}
