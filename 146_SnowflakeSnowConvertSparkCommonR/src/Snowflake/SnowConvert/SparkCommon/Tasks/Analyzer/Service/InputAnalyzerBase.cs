/*
 * Walks an input folder tree once and builds an InputSummary of per-file details, per-extension
 * counters and overall totals. Analyze drives AnalyzeDirectory, which drops hidden and
 * converted-notebook paths and asks the extension handler supplied by the subclass how to classify
 * each file. It then hands each file to FileAnalyzerHelper and folds the result into the
 * instance's counters. An error on a single file is logged and that file is skipped, while an
 * error in the walk itself leaves an empty summary. The counters and dictionaries are never reset
 * after construction.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;

public abstract class InputAnalyzerBase
{
    /// <summary>
    /// Extensions that IsNotebook treats as plain source without reading their content. They are
    /// matched case-sensitively.
    /// </summary>
    private static readonly string[] SourceCodeExtensions =
    {
        ".py",
        ".java"
    };

    private readonly ILogger logger;
    private readonly string path;
    private readonly FilenameExtensionsBase handleExtensions;
    /// <summary>
    /// Keyed by full path. Adding the same path twice throws, and the per-file catch turns that
    /// into a logged warning.
    /// </summary>
    private readonly IDictionary<string, FileInformation> fileInformationDictionary;
    private readonly ExtensionStats jupyterNotebookStats = new("Jupyter notebook", ".ipynb");

    private readonly ExtensionStats databricksNotebookStats = new("Databricks notebook", ".python");

    private readonly ExtensionStats sqlStats = new("Sql", ".sql");

    private readonly ExtensionStats hiveStats = new("HiveSql", ".hql");

    /// <summary>
    /// Catch-all bucket for extensions with no entry of their own. Its ".*" key matches by lookup
    /// only a file whose extension is literally that text; UpdateStats routes every other unmatched
    /// file here directly.
    /// </summary>
    private readonly ExtensionStats otherStats = new("Other", ".*");

    private int totalFiles;
    private int totalLinesOfCode;
    private long totalSize;
    private int projectConfigurationFiles;

    protected InputAnalyzerBase(ILogger logger, string inputPath, FilenameExtensionsBase handleExtensions)
    {
        this.logger = logger;
        path = inputPath;
        totalFiles = 0;
        totalLinesOfCode = 0;
        totalSize = 0;
        projectConfigurationFiles = 0;
        this.handleExtensions = handleExtensions;
        fileInformationDictionary = new Dictionary<string, FileInformation>();
        ExtensionStatsDictionary = new Dictionary<string, ExtensionStats>();
        ExtensionStatsDictionary.Add(".ipynb", jupyterNotebookStats);
        ExtensionStatsDictionary.Add(".python", databricksNotebookStats);
        ExtensionStatsDictionary.Add(".sql", sqlStats);
        ExtensionStatsDictionary.Add(".hql", hiveStats);
        ExtensionStatsDictionary.Add(".*", otherStats);
    }

    /// <summary>
    /// Exposed to subclasses so they can register more extension buckets. UpdateStats looks files
    /// up here by exact, case-sensitive extension.
    /// </summary>
    protected IDictionary<string, ExtensionStats> ExtensionStatsDictionary { get; }

    public InputSummary Analyze()
    {
        var result = new InputSummary();

        try
        {
            AnalyzeDirectory();
            // The summary is built only after the whole walk. If enumeration throws, the
            // default-constructed summary from above is returned instead.
            result = new InputSummary(fileInformationDictionary, ExtensionStatsDictionary, projectConfigurationFiles, totalFiles, totalLinesOfCode, totalSize);
        }
        catch (Exception e)
        {
            InputAnalyzerLogHelper.LogGeneralErrorMessage(logger, e.Message);
        }

        return result;
    }

    private static void UpdateStat(FileInformation fileInformation, ExtensionStats stat)
    {
        stat.Count++;
        stat.LinesOfCode += fileInformation.LinesOfCode;
        stat.Size += fileInformation.Size;
    }

    private void AnalyzeDirectory()
    {
        // Both filters apply to the full path: a dot right after a separator, or any occurrence of
        // SMA_ConvertedNotebooks, drops the file before it is read.
        IEnumerable<FileInfo> allFiles = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories)
            .Select(x => new FileInfo(x)).Where(file => !InputAnalyzerUtils.IsHidden(file.FullName) && !file.FullName.Contains("SMA_ConvertedNotebooks"));

        foreach (var file in allFiles)
        {
            try
            {
                var fileInformation = ProcessFile(file);
                // Adding first means a duplicate path fails before any counter changes, so the
                // totals and stats stay in step with the dictionary.
                fileInformationDictionary.Add(fileInformation.Fullname, fileInformation);

                UpdateTotals(fileInformation);
                UpdateStats(fileInformation);
                UpdateProjectConfigurationFile(fileInformation);
            }
            catch (Exception e)
            {
                InputAnalyzerLogHelper.LogGeneralErrorMessage(logger, e.Message);
            }
        }
    }

    private FileInformation ProcessFile(FileInfo fileInfo)
    {
        // .dbc archives are routed as "other", so they get the size-only analysis.
        var isOther = handleExtensions.IsOtherExtension(fileInfo.Extension) || handleExtensions.IsDbc(fileInfo.Extension);
        var isProjectConfigurationFileExtension = handleExtensions.IsProjectConfigurationFileExtension(fileInfo.Extension);
        var isNotebook = IsNotebook(fileInfo);
        return FileAnalyzerHelper.Analyze(fileInfo, isProjectConfigurationFileExtension, isOther, isNotebook);
    }

    private void UpdateProjectConfigurationFile(FileInformation fileInformation)
    {
        if (fileInformation.IsProjectConfigurationFile)
        {
            projectConfigurationFiles++;
        }
    }

    private void UpdateTotals(FileInformation fileInformation)
    {
        totalFiles++;
        totalLinesOfCode += fileInformation.LinesOfCode;
        totalSize += fileInformation.Size;
    }

    private void UpdateStats(FileInformation fileInformation)
    {
        // Example: a file with the extension .SQL finds no entry because the dictionary's default
        // comparer is case-sensitive, so it is counted under Other.
        ExtensionStatsDictionary.TryGetValue(fileInformation.Extension, out var stat);

        if (stat is null)
        {
            UpdateStat(fileInformation, otherStats);
            return;
        }

        UpdateStat(fileInformation, stat);
    }

    private bool IsNotebook(FileInfo fileInfo)
    {
        if (SourceCodeExtensions.Contains(fileInfo.Extension))
        {
            return false;
        }

        if (handleExtensions.IsNotebookExtension(fileInfo.Extension))
        {
            return true;
        }

        // For the remaining extensions, only the first 128 characters are inspected. A shorter
        // file leaves the rest as '\0'. Trim removes leading whitespace, so a file that starts
        // with spaces and then { still counts as JSON, while an empty file starts with '\0' and
        // returns false.
        using (var streamReader = new StreamReader(fileInfo.FullName))
        {
            var headerContent = new char[128];
            streamReader.ReadBlock(headerContent, 0, headerContent.Length);
            return InputAnalyzerUtils.IsJson(new string(headerContent).Trim());
        }
    }
}
