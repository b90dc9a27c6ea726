using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// A Dictionary modeled class to describe an Assessment execution result.
/// </summary>
public interface ISnowExecutionResult
{
    /// <summary>
    /// Summary of the execution as string key-value pairs.
    /// </summary>
    Dictionary<string, string> Summary { get; }

    /// <summary>
    /// Adds an entry to the summary.
    /// </summary>
    void Add(string key, string value);

    /// <summary>
    /// Returns false instead of adding when the key is already present.
    /// </summary>
    bool TryAdd(string key, string value);
}
