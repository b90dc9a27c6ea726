using System;
using System.IO;

namespace Snowflake.SnowConvert.Jobs.Controller;

/// <summary>
/// File housekeeping the code processors run after a successful execution.
/// </summary>
internal static class FileSystemUtils
{
    /// <summary>The engine's working repository under an output folder.</summary>
    private const string DotMiberiaDirectoryName = ".miberia";

    /// <summary>The folder the generic scanner writes its reports to, under the output folder.</summary>
    private const string GenericScannerOutputDirectoryName = "GenericScannerOutput";

    /// <summary>
    /// Removes the engine's working repository (<c>.miberia</c>) from a run's output folder, so
    /// the output holds only what the conversion produced. A folder still in use stays.
    /// </summary>
    public static void DeleteSnowConvertDesktopProjectFiles(string outputPath)
    {
        if (string.IsNullOrWhiteSpace(outputPath))
        {
            return;
        }

        TryDeleteDirectory(Path.Combine(outputPath, DotMiberiaDirectoryName));
    }

    /// <summary>
    /// Moves the generic scanner's reports from <c>&lt;output&gt;/GenericScannerOutput</c> into the
    /// reports folder, keeping their relative layout and replacing files of the same name, then
    /// removes the emptied scanner folder. Nothing moves when no reports folder is given or the
    /// scanner wrote nothing.
    /// </summary>
    public static void GenericScannerFolderOrganizer(string outputPath, string reportsPath)
    {
        if (string.IsNullOrWhiteSpace(outputPath) || string.IsNullOrWhiteSpace(reportsPath))
        {
            return;
        }

        var scannerOutput = Path.Combine(Path.GetFullPath(outputPath), GenericScannerOutputDirectoryName);
        if (!Directory.Exists(scannerOutput))
        {
            return;
        }

        var destination = Path.GetFullPath(reportsPath);
        if (string.Equals(Path.TrimEndingDirectorySeparator(destination), Path.TrimEndingDirectorySeparator(scannerOutput), StringComparison.Ordinal))
        {
            return;
        }

        foreach (var file in Directory.EnumerateFiles(scannerOutput, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(destination, Path.GetRelativePath(scannerOutput, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            File.Move(file, target, overwrite: true);
        }

        TryDeleteDirectory(scannerOutput);
    }

    private static void TryDeleteDirectory(string path)
    {
        try
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive: true);
            }
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
    }
}
