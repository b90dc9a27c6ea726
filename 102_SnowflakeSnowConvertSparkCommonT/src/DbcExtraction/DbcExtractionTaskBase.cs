/*
 * Holds the parameters and working-folder helpers shared by the tasks that extract and recompress
 * dbc archives. The working folder name comes from a format constant and the run's initialTime.
 * Folders left by earlier runs are found anywhere below a path by a search pattern. Extraction
 * writes into a working folder under inputPath, and compression later looks for working folders
 * under outputPath.
 */
using System;
using System.IO;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.CodeProcessor;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.OriginFilePath;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbcExtraction;

public abstract class DbcExtractionTaskBase : CustomTaskBase
{
    [TaskParam(Required = true)]
    protected readonly string outputPath;

    [TaskParam(Required = true)]
    protected readonly string inputPath;

    [TaskParam(Required = true)]
    protected readonly ExecutionMode? ExecutionModeValue;

    /// <summary>
    /// initialTime must be set before GetWorkingFolderPath is called, because its value is read
    /// without a null check.
    /// </summary>
    [TaskParam(Required = true)]
    protected readonly DateTime? initialTime;

    [TaskParam(Required = true)]
    protected IFileIdStorage fileIdStorage;

    [TaskParam(Required = true)]
    protected IOriginFilePathHelper dbcOriginFilePathHelper;

    protected DbcExtractionTaskBase(string taskName) : base(taskName)
    {
    }

    /// <summary>
    /// Searches every depth below path for folders matching the working-folder pattern. A missing
    /// path gives an empty array and a warning.
    /// </summary>
    protected string[] GetPrevWorkingFolderPaths(string path)
    {
        var workingFolders = Array.Empty<string>();
        if (Directory.Exists(path))
        {
            workingFolders = Directory.GetDirectories(
                path,
                Contracts.Constants.FolderNames.DbcWorkingFolderName.DirectorySearchPattern,
                SearchOption.AllDirectories);
        }
        else
        {
            Logger?.LogWarning($"The directory '{path}' does not exist. No previous working folders found.");
        }

        return workingFolders;
    }

    /// <summary>
    /// Deletes every earlier working folder under inputPath, one at a time, and logs success or
    /// failure for each; a failure does not stop the loop.
    /// </summary>
    protected void CleanExtractedDbc()
    {
        var workingFolderPaths = GetPrevWorkingFolderPaths(inputPath);
        foreach (var workingFolderPath in workingFolderPaths)
        {
            if (DirectoriesHelper.DeleteDirectory(workingFolderPath, true))
            {
                Logger?.LogInformation($"The folder '{workingFolderPath}' was successfully removed.");
            }
            else
            {
                Logger?.LogError($"The folder '{workingFolderPath}' could not be removed.");
            }
        }
    }

    protected string GetWorkingFolderPath()
    {
        // Different initialTime values give different folder names, so one run does not collide
        // with an earlier run's leftovers.
        var workingFolderName = string.Format(Contracts.Constants.FolderNames.DbcWorkingFolderName.StringFormat, initialTime!.Value);
        return Path.Combine(inputPath, workingFolderName);
    }
}
