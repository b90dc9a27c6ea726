namespace Miberia.Snow.Assessment.Testbed;

using System.Collections.Generic;

/// <summary>
/// Enumerates the objects to emit.
/// </summary>
public interface ITestbedObjectSource
{
    /// <summary>
    /// Objects to emit, enumerated lazily.
    /// </summary>
    IEnumerable<TestbedObjectToEmit> Enumerate();
}
