namespace Miberia.Snow.Assessment.Testbed;

using System.Collections.Generic;

/// <summary>
/// Collects the parameters referenced by branches.
/// </summary>
public interface ITestbedBranchParameterIndex
{
    /// <summary>
    /// Returns the set of parameters referenced by the given branches.
    /// </summary>
    IReadOnlySet<string> Collect(IEnumerable<BranchRecord> branches);
}
