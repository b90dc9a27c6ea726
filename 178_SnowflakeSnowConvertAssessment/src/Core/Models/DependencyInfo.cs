using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Assessment.Core.Models;

/// <summary>
/// Represents dependency information for a database object.
/// </summary>
public sealed record DependencyInfo
{
    /// <summary>
    /// Objects that this object depends on (reads from / calls).
    /// </summary>
    public IList<string> DependsOn { get; init; } = [];

    /// <summary>
    /// Objects that depend on this object (are impacted by changes).
    /// </summary>
    public IList<string> DependedBy { get; init; } = [];

    /// <summary>
    /// Count of outgoing dependencies.
    /// </summary>
    public int DependsOnCount => DependsOn.Count;

    /// <summary>
    /// Count of incoming dependencies.
    /// </summary>
    public int DependedByCount => DependedBy.Count;

    /// <summary>
    /// True if this object has any dependencies (in or out).
    /// </summary>
    public bool HasDependencies => DependsOnCount > 0 || DependedByCount > 0;
}
