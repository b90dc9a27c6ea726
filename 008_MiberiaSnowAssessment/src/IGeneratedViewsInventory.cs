using Miberia.Snow.Constants;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Provides a summary of the generated views.
/// </summary>
public interface IGeneratedViewsInventory
{

    /// <summary>
    /// Enumerates all the generated views.
    /// </summary>
    IEnumerable<SqlObjectItem> GeneratedViews { get; }

    /// <summary>
    /// Enumerate dependencies for views.
    /// </summary>
    IEnumerable<ObjectDependency> GeneratedViewDependencies { get; }
}
