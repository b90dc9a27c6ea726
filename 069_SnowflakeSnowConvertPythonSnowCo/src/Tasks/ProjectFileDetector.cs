/*
 * Finds Gradle, sbt and Maven build files by exact file name, ignoring case, through an injectable
 * file system.
 */
using System.Collections.Immutable;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

public class ProjectFileDetector : IProjectFileDetector
{
    /// <summary>
    /// Only the file name is compared, so a file such as sub/POM.XML still matches.
    /// </summary>
    private static readonly ImmutableHashSet<string> ProjectFileList =
        ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, "build.gradle", "build.sbt", "pom.xml");

    private readonly IFileSystem fileSystem;

    public ProjectFileDetector(IFileSystem fileSystem)
    {
        this.fileSystem = fileSystem;
    }

    public IEnumerable<string> FindProjectFiles(string inputPath)
    {
        // A blank or missing input directory yields an empty sequence rather than an exception.
        if (string.IsNullOrWhiteSpace(inputPath) || !fileSystem.Directory.Exists(inputPath))
        {
            return Array.Empty<string>();
        }

        // Lists every file in all subdirectories at once; the name filter is applied lazily as the
        // result is enumerated.
        return fileSystem.Directory
            .GetFiles(inputPath, "*.*", SearchOption.AllDirectories)
            .Where(IsProjectFile);
    }

    public bool IsProjectFile(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            return false;
        }

        var fileName = fileSystem.FileInfo.New(filePath).Name;
        return ProjectFileList.Contains(fileName);
    }
}
