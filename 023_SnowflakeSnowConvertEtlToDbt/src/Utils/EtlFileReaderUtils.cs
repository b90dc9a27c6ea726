// Written for this build from its callers (RelevantEtlFileNameCollector, SsisConnectionManagerService);
// the first commit does not hold it.
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class EtlFileReaderUtils
{
    /// <summary>
    /// The files under <paramref name="rootDirectory"/> that match one of the patterns and pass the
    /// filter, found lazily, folder by folder; folders with an excluded name are not entered and are
    /// reported to <paramref name="directoryExcluded"/>. A filter that throws on a file reports it to
    /// <paramref name="fileFilterError"/> (when given) and the file is left out.
    /// </summary>
    public static IEnumerable<string> TraverseDirectoryForFiles(
        string rootDirectory,
        IFileSystemService fileSystemService,
        string[] allowedExtensions,
        string[] directoriesToExclude,
        Func<string, bool>? fileFilter = null,
        Action<string, Exception>? fileFilterError = null,
        Action<string>? directoryExcluded = null)
    {
        var pending = new Stack<string>();
        pending.Push(rootDirectory);
        while (pending.Count > 0)
        {
            var directory = pending.Pop();
            foreach (var file in allowedExtensions.SelectMany(pattern => fileSystemService.GetFiles(directory, pattern)).Distinct())
            {
                bool passes;
                try
                {
                    passes = fileFilter?.Invoke(file) ?? true;
                }
                catch (Exception ex) when (fileFilterError is not null)
                {
                    fileFilterError(file, ex);
                    passes = false;
                }
                if (passes)
                {
                    yield return file;
                }
            }
            foreach (var subdirectory in fileSystemService.GetDirectories(directory).Reverse())
            {
                if (directoriesToExclude.Contains(fileSystemService.GetFileName(subdirectory), StringComparer.OrdinalIgnoreCase))
                {
                    directoryExcluded?.Invoke(subdirectory);
                    continue;
                }
                pending.Push(subdirectory);
            }
        }
    }
}
