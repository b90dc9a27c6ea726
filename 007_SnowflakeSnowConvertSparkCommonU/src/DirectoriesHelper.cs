using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class DirectoriesHelper
{
    /// <summary>
    /// Create a directory if not exists (touch directory).
    /// </summary>
    /// <param name="directoryPath">Directory path to be touched.</param>
    public static bool TouchDirectory(string directoryPath)
    {
        var errorMessage = string.Empty;
        return TouchDirectory(directoryPath, ref errorMessage);
    }

    /// <summary>
    /// Create a directory if not exists (touch directory).
    /// </summary>
    /// <param name="directoryPath">Directory path to be touched.</param>
    /// <param name="errorMessage">Error message to be shown.</param>
    public static bool TouchDirectory(string directoryPath, ref string errorMessage) => 
        CreateDirectory(directoryPath, ref errorMessage);

    /// <summary>
    /// Create a directory if not exists.
    /// </summary>
    /// <param name="directoryPath">Directory path to be created.</param>
    public static bool CreateDirectory(string directoryPath)
    {
        var errorMessage = string.Empty;
        return CreateDirectory(directoryPath, ref errorMessage);
    }

    /// <summary>
    /// Create a directory if not exists.
    /// </summary>
    /// <param name="directoryPath">Directory path to be created.</param>
    /// <param name="errorMessage">Error message to be shown.</param>
    public static bool CreateDirectory(string directoryPath, ref string errorMessage)
    {
        try
        {
            // Directory.CreateDirectory also succeeds when the folder already exists, so "create"
            // and "touch" behave the same.
            Directory.CreateDirectory(directoryPath);
        }
        catch (Exception ex)
        {
            errorMessage = $"Invalid directory path. The path '{directoryPath}' could not be created.";
            LoggerHelper.Logger?.LogError(ex, errorMessage);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Deletes a directory.
    /// </summary>
    public static bool DeleteDirectory(string directoryPath, bool recursive = true)
    {
        var errorMessage = string.Empty;
        return DeleteDirectory(directoryPath, ref errorMessage, recursive);
    }

    /// <summary>
    /// Deletes a directory.
    /// </summary>
    public static bool DeleteDirectory(string directoryPath, ref string errorMessage, bool recursive = true)
    {
        try
        {
            // A missing directory counts as success.
            if (Directory.Exists(directoryPath))
            {
                Directory.Delete(directoryPath, recursive);
            }
        }
        catch (Exception ex)
        {
            errorMessage = $"Invalid directory path. The directory '{directoryPath}' could not be removed.";
            LoggerHelper.Logger?.LogError(ex, errorMessage);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Deletes the empty sub-directories of a directory.
    /// </summary>
    public static bool DeleteEmptyDirectories(string directoryPath, bool recursive = true)
    {
        try
        {
            var directories = Directory.GetDirectories(directoryPath);

            foreach (var directory in directories)
            {
                if (recursive)
                {
                    // Children are emptied first, so a parent that holds only empty folders is
                    // removed in the same pass.
                    DirectoriesHelper.DeleteEmptyDirectories(directory, recursive);
                }

                if (Directory.GetFiles(directory).Length == 0 && 
                    Directory.GetDirectories(directory).Length == 0)
                {
                    // Non-recursive delete, so a directory that filled up after the check fails
                    // instead of losing content.
                    DirectoriesHelper.DeleteDirectory(directory, recursive: false);
                }
            }
        }
        catch (Exception ex)
        {
            var message = $"Empty directories from '{directoryPath}' could not be removed.";
            LoggerHelper.Logger?.LogError(ex, message);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Temporary report map directory path
    /// </summary>
    public static string TempMapDir { get; private set; } = Path.Combine(Path.GetTempPath(), "ExampleVendor", "Spark", "maps");
}
