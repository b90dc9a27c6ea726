using System.Collections.Concurrent;
using System.Threading;

namespace Snowflake.SnowConvert.SparkCommon.Logging.FileId;

/// <summary>
/// Process-wide map from a file path to its short id, filled lazily as paths are requested.
/// </summary>
public sealed class FileIdStorage : IFileIdStorage
{
    public const string DefaultFileName = "current filename source is empty";
    private static IFileIdStorage instance;

    private readonly IDictionary<string, string> storage;

    public bool UseShortFileIds { get; private set; }

    private FileIdStorage(bool useShortFileIds)
    {
        UseShortFileIds = useShortFileIds;
        storage = new ConcurrentDictionary<string, string>();
    }

    /// <summary>
    /// The flag only matters on the first call; later calls return the existing instance and ignore
    /// their argument.
    /// </summary>
    public static IFileIdStorage GetInstance(bool useShortFileIds = false)
    {
        // The assignment is atomic, so only one instance is ever published when threads race on the
        // first call.
        if (instance == null)
        {
            Interlocked.CompareExchange(ref instance, new FileIdStorage(useShortFileIds), null);
        }

        return instance;
    }

    public string Get(string file)
    {
        // With short ids off, the path is returned unchanged and nothing is stored.
        return UseShortFileIds ? GetProjectRelativePath(file) : file;
    }

    public IDictionary<string, string> GetStorage()
    {
        return this.storage;
    }

    private string GetProjectRelativePath(string? file)
    {
        // Null, empty and the default name all map to the default name and are not stored.
        if (string.IsNullOrEmpty(file) || file.Equals(DefaultFileName))
        {
            return DefaultFileName;
        }

        // Check and add are separate steps; when two threads add the same new path, the first
        // stored id is kept.
        if (!storage.ContainsKey(file))
        {
            Add(file);
        }

        return storage[file];
    }

    private void Add(string file)
    {
        var id = FileIdHelper.GenerateId(file);
        ((ConcurrentDictionary<string, string>)storage).TryAdd(file, id);
    }
}
