/*
 * Locates processor artifacts and other files relative to the application base directory. The
 * typed overload maps Python and Dummy to a project name and a folder name, then tries one
 * packaged layout and two development layouts in order. It returns the first candidate that
 * exists, or null. The plain overload checks only the base directory itself.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Snowflake.SnowConvertDesktop.Utils;

public static class DynamicPathCalculator {
    private const string SolutionFolderName = "Snowflake.SnowConvertDesktop";

    public static string GetAbsolutePathForFile(IsolatedCodeProcessorType isolatedCodeProcessorType, string fileName, bool isExecutable = false) {
        // Only Python and Dummy are mapped; any other kind throws ArgumentOutOfRangeException
        // before any path is checked.
        string processorName = isolatedCodeProcessorType switch {
            IsolatedCodeProcessorType.Python => "Snowflake.SnowConvertDesktop.Python",
            IsolatedCodeProcessorType.Dummy => "Snowflake.SnowConvertDesktop.Dummy",
            _ => throw new ArgumentOutOfRangeException(nameof(isolatedCodeProcessorType))
        };

        string processorFolder = isolatedCodeProcessorType switch {
            IsolatedCodeProcessorType.Python => "python",
            IsolatedCodeProcessorType.Dummy => "dummy",
            _ => throw new ArgumentOutOfRangeException(nameof(isolatedCodeProcessorType))
        };

        var relativePathIssue = Path.Combine("..", "..", "..", SolutionFolderName, processorName, "artifacts", fileName);
        var relativePathProject = Path.Combine("..", "..", "..", "..", processorName, "artifacts", fileName);
        var relativePathPackageLocation = Path.Combine("..", processorFolder, fileName);
        // Order sets precedence: the folder beside the base directory wins, e.g. base
        // /opt/app/bin/ gives /opt/app/python/fileName for Python.
        var relativePaths = new[] { relativePathPackageLocation, relativePathIssue, relativePathProject };
        
        foreach(var relativePath in relativePaths) {
            var absolutePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath));
    
            if (isExecutable && IsRunningOnWindows) {
                // Appended to each candidate, so on Windows an executable's fileName must be
                // passed without its extension.
                absolutePath += ".exe";
            }
    
            if (File.Exists(absolutePath)) {
                return absolutePath;
            }
        }
        
        return null;
    }

    public static string GetAbsolutePathForFile(string fileName) {
        var absolutePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        return File.Exists(absolutePath) ? absolutePath : null;
    }
    
    private static bool IsRunningOnWindows =>
        RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
}
