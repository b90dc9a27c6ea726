/*
 * Contract for collecting ETL replatform report items, which are read back as a sequence with item
 * and file counts and a technology-name check.
 */
namespace Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;

using System.Collections.Generic;

/// <summary>
/// Collects ETL replatform report items.
/// </summary>
public interface IEtlReplatformCalculator
{
    int Count { get; }

    int FileCount { get; }

    IEnumerable<EtlReplatformReportItem> Items { get; }

    void Add(EtlReplatformReportItem item);

    bool ContainsTechnology(string technologyName);
}
