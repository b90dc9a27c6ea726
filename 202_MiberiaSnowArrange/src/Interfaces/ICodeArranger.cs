/*
 * Contract for turning a parsed T-SQL source into arranged elements for one file and destination
 * folder, with a map of per-type arrangers and a sort step.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Arrange.Interfaces
{
    public interface ICodeArranger
    {
        Dictionary<System.Type, IObjectArranger> Delegates { get; set; }
        List<ArrangedElement> GetArrangedElements(string filename, string destinationFolder, TSqlSource source);
        void SortElements(List<ArrangedElement> elements, IComparer<ArrangedElement> comparer = null);
    }
}
