using System.Runtime.InteropServices;

namespace Snowflake.SnowConvert.Jobs.Controller.Utils;

/// <summary>
/// Static helper class to calculate paths dynamically
/// at runtime.
/// </summary>
public static class DynamicPathCalculator
{
    private const string SolutionFolderName = "Snowflake.SnowConvertDesktop";

    /// <summary>
    /// Child directory for the rust-based SCAT executable (variant of Sql).
    /// </summary>
    private const string RustChildDirectoryName = "rust";

    /// <summary>
    /// File name (without OS-specific extension) of the rust-based SCAT executable.
    /// </summary>
    private const string RustChildFileName = "scrat";

    /// <summary>
    /// Obtains an absolute path for a file that may be in
    /// one of the possible relative folders.
    /// </summary>
    /// <param name="isolatedCodeProcessorType">The isolated container type whose directory to search to.</param>
    /// <param name="fileName">The relative file to search.</param>
    /// <param name="isExecutable">Indicates if it is an executable to obtain the proper extension</param>
    /// <returns>The path to the entrypoint for the library</returns>
    public static string? GetAbsolutePathForFile(IsolatedCodeProcessorType isolatedCodeProcessorType,
        string fileName, bool isExecutable = false)
    {
        return GetAbsolutePathForFile(isolatedCodeProcessorType, fileName, isExecutable,
            IsRunningOnWindows, AppDomain.CurrentDomain.BaseDirectory);
    }

    /// <summary>
    /// Version of <see cref="GetAbsolutePathForFile(IsolatedCodeProcessorType, string, bool)"/>
    /// with the runtime inputs (OS and base directory) injected, so the path resolution can be
    /// tested deterministically on both Windows and non-Windows platforms.
    /// </summary>
    internal static string? GetAbsolutePathForFile(IsolatedCodeProcessorType isolatedCodeProcessorType,
        string fileName, bool isExecutable, bool isWindows, string baseDirectory)
    {
        // Every type other than Dummy and Python shares the Sql artifact folder.
        var (folderName, directoryName) = isolatedCodeProcessorType switch
        {
            IsolatedCodeProcessorType.Dummy => (SolutionFolderName + ".Dummy", "dummy"),
            IsolatedCodeProcessorType.Python => (SolutionFolderName + ".Python", "python"),
            _ => (SolutionFolderName + ".Sql", "sql")
        };

        // When running tests, the apps are located in a "debug" folder of the solution
        string possibleUnderDebugPath = Path.Combine(
            "..",
            "..",
            "..",
            SolutionFolderName,
            folderName,
            "artifacts",
            fileName);

        // When running the app in production, they will be in a "lib" folder inside the app folder structure.
        string possibleProductionPath = Path.Combine(
            "..",
            "..",
            "..",
            "..",
            folderName,
            "artifacts",
            fileName);

        // When running the app from a zip (such as a DEV channel), they will be in a lib folder
        // inside the application's folder. We check this first, as it needs to prevail over the
        // check for ../../ and ../ (other possible paths)
        string possibleInLocalLibFolder = Path.Combine("..", directoryName, fileName);

        // When running the app with the dotnet file dll model, the lib folder is located at the root level
        string possibleAtDllRootLevel = Path.Combine(directoryName, fileName);

        // Order is priority: the first candidate that exists wins. For example, with base
        // /app/bin/ a file found at /app/sql/x is returned even when /app/bin/sql/x also exists.
        var possibleRelativePaths = new[]
        {
            possibleInLocalLibFolder, possibleAtDllRootLevel, possibleUnderDebugPath, possibleProductionPath
        };

        return FindFirstExisting(possibleRelativePaths, isExecutable, isWindows, baseDirectory, File.Exists);
    }

    /// <summary>
    /// Obtains the absolute path of the Rust engine's child executable (scrat), a variant of the
    /// Sql processor: next to the application in a "rust" folder (zip layout, then dll root
    /// level), then in the Sql artifacts of the solution (tests) or of the installed app.
    /// </summary>
    /// <returns>The path of the executable, or null when none of the locations has it.</returns>
    public static string? GetAbsolutePathForRustChild(System.IO.Abstractions.IFileSystem fileSystem, bool isWindows, string baseDirectory)
    {
        var sqlFolderName = SolutionFolderName + ".Sql";
        var possibleRelativePaths = new[]
        {
            Path.Combine("..", RustChildDirectoryName, RustChildFileName),
            Path.Combine(RustChildDirectoryName, RustChildFileName),
            Path.Combine("..", "..", "..", SolutionFolderName, sqlFolderName, "artifacts", RustChildDirectoryName, RustChildFileName),
            Path.Combine("..", "..", "..", "..", sqlFolderName, "artifacts", RustChildDirectoryName, RustChildFileName),
        };

        return FindFirstExisting(possibleRelativePaths, isExecutable: true, isWindows, baseDirectory, fileSystem.File.Exists);
    }

    /// <summary>
    /// Resolves the first existing path among the possible relative paths, appending the
    /// Windows executable extension when applying. The existence of each candidate is checked
    /// through the injected <paramref name="fileExists"/> function.
    /// </summary>
    private static string? FindFirstExisting(IEnumerable<string> possibleRelativePaths, bool isExecutable,
        bool isWindows, string baseDirectory, Func<string, bool> fileExists)
    {
        foreach (var possiblePath in possibleRelativePaths)
        {
            // GetFullPath collapses the ".." segments, so the returned path is canonical rather
            // than relative to the base directory.
            var absolutePath = Path.GetFullPath(Path.Combine(baseDirectory, possiblePath));

            // The extension is added only after the path is resolved, so fileName must be given
            // without ".exe" for executables.
            if (isExecutable && isWindows)
            {
                absolutePath += ".exe";
            }

            if (fileExists(absolutePath))
            {
                return absolutePath;
            }
        }

        return null;
    }

    /// <summary>
    /// Obtains the absolute path for a file, just appending
    /// the base directory of the application.
    /// </summary>
    /// <param name="fileName">The name of the file</param>
    /// <returns>The computed path if the file exists, null otherwise</returns>
    public static string? GetAbsolutePathForFile(string fileName)
    {
        // Unlike the overload that takes a type, this one searches no fallback folders and never
        // adds an executable extension.
        var absolutePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

        return File.Exists(absolutePath) ? absolutePath : null;
    }

    private static bool IsRunningOnWindows =>
        RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
}
