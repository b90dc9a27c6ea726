// Added: the first commit uses this interface (the report items and calculators of 008, 125's
// inventories, 206's adapters) but does not hold it; written from its callers.
namespace Miberia.Snow.Assessment;

/// <summary>
/// A row of an assessment report: its columns are the item's properties, as the report writers
/// map them (CsvHelper attributes, [AssessmentField]).
/// </summary>
public interface IReportField
{
}
