using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
///     One object a file defined, to be built and written as an artifact. Its relative path is what
///     the artifact's location is derived from.
/// </summary>
/// <param name="ObjectId">File system id of the object.</param>
/// <param name="SourceRelativePath">Relative path of the source file the object came from.</param>
/// <param name="Build">Builds the object's model at emit time; null when there is nothing to write.</param>
public readonly record struct TestbedObjectToEmit(string ObjectId, string SourceRelativePath,
    Func<ITestbedObjectModel?> Build);
