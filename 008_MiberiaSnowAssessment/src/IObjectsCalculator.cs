using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
/// <summary>
/// Collects SQL object items and checks them for duplicate keys.
/// </summary>
public interface IObjectsCalculator
{
    /// <summary>
    /// Gets the object items collected by the calculator.
    /// </summary>
    IReadOnlyCollection<SqlObjectItem> Items { get; }
    /// <summary>
    /// Adds a single item to the object collection.
    /// </summary>
    /// <param name="item">Item to add.</param>
    void AddObjectItem(SqlObjectItem item);
    /// <summary>
    /// Checks that there were no duplicated entries for the given key.
    /// </summary>
    /// <returns>Null or an instance of <see cref="RegistryValidationResult"/>.</returns>
    RegistryValidationResult Validate();
}
