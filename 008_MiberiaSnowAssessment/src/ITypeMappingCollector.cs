using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Collects type mapping events during SQL code transformation
/// </summary>
public interface ITypeMappingCollector
{
    /// <summary>
    /// Adds a type mapping report item to the collection
    /// </summary>
    /// <param name="item">The type mapping item to add</param>
    void Add(TypeMappingReportItem item);

    /// <summary>
    /// Gets all collected type mapping items
    /// </summary>
    /// <returns>Collection of type mapping items</returns>
    IEnumerable<TypeMappingReportItem> GetItems();

    /// <summary>
    /// Clears all collected type mapping items
    /// </summary>
    void Clear();
}
