namespace Miberia.Snow.Assessment.Testbed;

using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Builds the test-bed model of an object type.
/// </summary>
public interface ITestbedObjectArtifactBuilder
{
    /// <summary>
    /// Object type this builder handles.
    /// </summary>
    string ObjectType { get; }

    ITestbedObjectModel Build(ICodeUnitItem item);
}
