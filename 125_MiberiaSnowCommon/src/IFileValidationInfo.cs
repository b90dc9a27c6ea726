/*
 * Validation info that also holds a set of invalid file names and a setter for the passed status.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Common;

public interface IFileValidationInfo : IValidationInfo
{
    HashSet<string> InvalidFiles { get; }
    void SetPassedStatus();
}
