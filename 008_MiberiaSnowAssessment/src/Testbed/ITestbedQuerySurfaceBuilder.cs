namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Builds the query surface of an object.
/// </summary>
public interface ITestbedQuerySurfaceBuilder
{
    /// <summary>
    /// Builds the query surface for the given object id.
    /// </summary>
    TestbedQuerySurface Build(string objectId);
}
