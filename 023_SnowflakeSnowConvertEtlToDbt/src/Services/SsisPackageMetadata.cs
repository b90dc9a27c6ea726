using System.Collections.Concurrent;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Holds the identity of one SSIS package and the executables collected from it.
/// </summary>
public class SsisPackageMetadata
{
    /// <summary>
    /// A bag allows concurrent adds but keeps no insertion order, so Executables may come back in
    /// any order.
    /// </summary>
    private readonly ConcurrentBag<SsisCodeUnitPart> executables = new();

    public SsisPackageMetadata(string filePath, string packageName)
    {
        FilePath = filePath;
        PackageName = packageName;
    }

    public string FilePath { get; }

    public string PackageName { get; }

    public string? ObjectName { get; set; }

    /// <summary>
    /// Each read takes a fresh snapshot array, so repeated access copies the bag each time.
    /// </summary>
    public IReadOnlyList<SsisCodeUnitPart> Executables => executables.ToArray();

    public int ExecutableCount => executables.Count;

    internal void AddExecutable(SsisCodeUnitPart executable)
    {
        executables.Add(executable);
    }
}
