/*
 * Passes adds, enumeration and clearing of type mapping items to the imported repository and holds
 * no state of its own.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITypeMappingCollector))]
public class TypeMappingCollector : ITypeMappingCollector
{
    private readonly ITypeMappingRepository repository;

    [ImportingConstructor]
    public TypeMappingCollector(ITypeMappingRepository repository)
    {
        this.repository = repository;
    }

    public void Add(TypeMappingReportItem item)
    {
        this.repository.Add(item);
    }

    public IEnumerable<TypeMappingReportItem> GetItems()
    {
        return repository.Enumerate();
    }

    public void Clear()
    {
        repository.Clear();
    }
}
