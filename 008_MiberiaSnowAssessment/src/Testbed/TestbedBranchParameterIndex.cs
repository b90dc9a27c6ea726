using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Indexes the run's branch-predicate parameters into a distinct, case-insensitive name set.
/// Only the <see cref="BranchRecord.Parameters"/> names of each record are indexed; records
/// without parameters are skipped.
/// </summary>
[Export(typeof(ITestbedBranchParameterIndex))]
public sealed class TestbedBranchParameterIndex : ITestbedBranchParameterIndex
{
    /// <inheritdoc/>
    public IReadOnlySet<string> Collect(IEnumerable<BranchRecord> branches)
    {
        // The set's comparer makes names that differ only in case count once, so "@Id" and "@ID"
        // yield one entry.
        HashSet<string> names = new(System.StringComparer.OrdinalIgnoreCase);
        // A null sequence yields an empty set rather than throwing.
        if (branches == null)
        {
            return names;
        }

        foreach (BranchRecord branch in branches)
        {
            if (branch.Parameters != null)
            {
                foreach (string parameter in branch.Parameters)
                {
                    names.Add(parameter);
                }
            }
        }

        return names;
    }
}
