using System.Collections.Concurrent;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Represents a calculator for query objects.
/// </summary>
public interface IQueryCalculator : IAssessmentComponent
{
    /// <summary>
    /// Gets the dictionary containing query items.
    /// </summary>
    ConcurrentDictionary<string, SqlObjectItem> QueryItems { get; }

    /// <summary>
    /// Adds a query item to the calculator.
    /// </summary>
    /// <param name="item">The query item to add.</param>
    void AddQueryItem(SqlObjectItem item);
}
