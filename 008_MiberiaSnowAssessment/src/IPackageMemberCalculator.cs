using Miberia.Common.AssessmentModel;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Collects every package‐member reference detected during
    /// analysis and exposes them as a read-only collection.
    /// </summary>
    public interface IPackageMemberCalculator : IAssessmentComponent
    {
        /// <summary>
        /// All <see cref="PackageMemberItem"/> objects recorded so far.
        /// </summary>
        IReadOnlyCollection<PackageMemberItem> Items { get; }

        /// <summary>Add a newly detected package-member reference.</summary>
        void AddItem(PackageMemberItem item);

        /// <summary>Records the target symbol key for an object.</summary>
        void RecordTargetSymbolKey(string objectId, ISymbolKey symbolKey);
    }
}
