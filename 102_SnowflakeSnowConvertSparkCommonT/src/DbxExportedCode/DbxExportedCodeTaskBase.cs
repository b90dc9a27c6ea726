/*
 * Converts Databricks-exported source files (.py, .scala, .sql) into JSON notebooks before
 * conversion runs. A file qualifies only when its first line holds the "<comment> Databricks
 * notebook source" header. Qualifying files are converted in parallel. Each one is split into
 * cells at the COMMAND separator lines and written as a notebook under a working folder inside the
 * input path, named from initialTime. The notebook path is then registered in
 * dbxExportedAliasNaming against its source. Converted sources are gathered under a lock and
 * merged into filesToIgnore. The cleanup task rebuilds the same working-folder names from
 * initialTime and deletes them under both the input and output paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using Newtonsoft.Json;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.DatabricksToJupyter.Classes.Databricks;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Configuration = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Constants = Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;

public abstract class DbxExportedCodeTaskBase : CustomTaskBase
{
    /// <summary>
    /// Filters the enumerated input files; the match on extension is case-insensitive.
    /// </summary>
    private static readonly HashSet<string> ExportedExtensions = new (StringComparer.OrdinalIgnoreCase) { ".py", ".scala", ".sql", ".dbxsql" };
    /// <summary>
    /// Used only by HasValidDbxNotebook to build the header it looks for. Its keys are the same as
    /// ExportedExtensions, so every filtered file has an entry.
    /// </summary>
    private static readonly Dictionary<string, string> ExportedExtensionsToLanguage = new (StringComparer.OrdinalIgnoreCase)
    {
        { ".py", "#" },
        { ".scala", "//" },
        { ".sql", "--" },
        { ".dbxsql", "--" }
    };

    /// <summary>
    /// Appended to the comment symbol, so a Python export must have "# Databricks notebook source"
    /// on its first line.
    /// </summary>
    private const string DbxFirstLine = " Databricks notebook source";
    private const string MatchLinesStartingWithSpacesAndTabs = @"[^\s\t]";
    /// <summary>
    /// Matches Python title lines such as "# DBTITLE 1,Load data", which are dropped. Since it
    /// requires a leading '#', Scala and SQL comment lines never match.
    /// </summary>
    private const string MatchDbLines = @"^#\s*DB\w*\s*\d*\s*,?\s*\S.*$";
    private const string NotebookVersion = "NotebookV1";
    private const string ReposExportFormat = "SOURCE";

    /// <summary>
    /// Filled concurrently from Parallel.ForEach; HashSet is not thread-safe, so every access
    /// inside the loop goes through lockObject.
    /// </summary>
    private readonly ICollection<string> excludedFiles = new HashSet<string>();

    private readonly object lockObject = new object();

    // Required
    [TaskParam(Required = true)]
    private HashSet<string> filesToIgnore;

    [TaskParam(Required = true)]
    protected string inputPath;

    [TaskParam(Required = true)]
    protected string outputPath;

    /// <summary>
    /// Must have a value: GetWorkingFolderName dereferences it with .Value and throws
    /// InvalidOperationException when it is null.
    /// </summary>
    [TaskParam(Required = true)]
    protected readonly DateTime? initialTime;

    /// <summary>
    /// Shared with later tasks; maps each written notebook path to the exported source it came
    /// from.
    /// </summary>
    [TaskParam(Required = true)]
    protected DbxExportedAliasNamingUtils dbxExportedAliasNaming;

    protected DbxExportedCodeTaskBase(string taskName)
        : base(taskName)
    {
    }

    public bool ProcessExportedNotebooks()
    {
        try
        {
            // The later tasks list the input by full paths and look the excluded sources and the notebooks'
            // aliases up by them, so an input given as a relative path is made full here.
            inputPath = Path.GetFullPath(inputPath);
            // Materialized once because the list is walked twice, first by HasValidDbxNotebook and
            // then by the parallel loop. It is also fixed before any notebook is written under the
            // input path.
            var files = Directory.EnumerateFiles(inputPath, "*.*", SearchOption.AllDirectories)
                .Where(file => ExportedExtensions.Contains(Path.GetExtension(file))).ToArray();
            // Only scans when the flag is still false; the scan sets it to true on the first file
            // with a valid header.
            if (Configuration.EnableJupyterConversionManager.CreateSfutils is false)
            {
                HasValidDbxNotebook(files);
            }

            // Each iteration writes its own notebook. The only shared state is excludedFiles,
            // guarded by the lock, and the alias map, which is backed by a ConcurrentDictionary.
            Parallel.ForEach(files, filePath =>
            {
                // get file extension
                var fileExtension = Path.GetExtension(filePath);
                // convert file content
                ConvertDbxExportedCode(filePath, fileExtension, inputPath);
            });
            lock (lockObject)
            {
                // Runs after every iteration has finished, so converted sources are skipped by the
                // later processing of the input.
                filesToIgnore.UnionWith(excludedFiles);
            }

            return true;
        }
        catch (Exception e)
        {
            // Files converted before the failure are still marked as ignored. This runs after
            // Parallel.ForEach has stopped all iterations and thrown.
            filesToIgnore.UnionWith(excludedFiles);
            // A failure registers a critical issue for the project, logs it and makes the task
            // return false.
            var errorMessage = GetAndRegisterIssue(
                issueResources.SymbolTableCriticalIssueCode,
                projectId);
            Logger?.LogCritical(e, "{EwiMessage}, Error message: {Message}", errorMessage, e.Message);
            return false;
        }
    }

    public void CleanFolders()
    {
        // Both folders are tried even if the first cannot be deleted; each outcome is only logged.
        foreach (string folderPath in GetWorkingFolderPaths())
        {
            var result = DirectoriesHelper.DeleteDirectory(folderPath);
            if (result)
            {
                Logger?.LogInformation($"[SMA] The folder '{folderPath}' was successfully removed.");
            }
            else
            {
                Logger?.LogError($"[SMA] The folder '{folderPath}' could not be removed.");
            }
        }
    }

    private void ConvertDbxExportedCode(string filePath,
        string fileExtension, string inputFolder)
    {
        // For an extension other than .py, .scala or .sql, all three outputs stay empty.
        IdentifyLanguageNotebook(fileExtension, out var dbxCommentCodeSymbol, out var notebookExtension, out var language);
        // Files without the header are left untouched and are not added to excludedFiles, so they
        // are processed later as plain source.
        if (!IsValidFile(filePath, dbxCommentCodeSymbol))
        {
            return;
        }

        ConvertSourceFileToNotebook(filePath, language, inputFolder, dbxCommentCodeSymbol, notebookExtension);
        // A source is recorded only after its notebook has been written.
        lock (lockObject)
        {
            excludedFiles.Add(filePath);
        }
    }

    /// <summary>
    /// Reads only the first line. An empty file gives a null line and returns false. Contains, not
    /// StartsWith, is used, so the header may appear anywhere on that line.
    /// </summary>
    private bool IsValidFile(string filePath, string dbxCommentCodeSymbol)
    {
        using (StreamReader reader = new StreamReader(filePath))
        {
            string firstLine = reader.ReadLine();
            return firstLine != null && firstLine.Contains(dbxCommentCodeSymbol + DbxFirstLine);
        }
    }

    private void ConvertSourceFileToNotebook(string filePath, string language, string inputFolder,
        string dbxCommentCodeSymbol, string notebookExtension)
    {
        ICollection<Command> commands = new List<Command>();
        IFileSystem fileSystem = new FileSystem();

        StringBuilder command = new StringBuilder();

        // Cell positions start at 1; Skip(1) drops the header line.
        long position = 1;
        var allLines = fileSystem.File.ReadAllLines(filePath).Skip(1);
        foreach (var line in allLines)
        {
            // Blank and whitespace-only lines are dropped and never split a cell.
            if (string.IsNullOrWhiteSpace(line) || line.Trim().Length == 0)
            {
                continue;
            }

            // A separator closes the current cell at the current position, and the next cell gets
            // the next number. Example: code, separator, code gives cells 1 and 2. Two separators
            // in a row add no cell but still advance the position.
            if (line.Contains(dbxCommentCodeSymbol + " COMMAND ----------"))
            {
                ResetCommand(ref command, ref commands, position);
                position++;
            }
            else if (line.Contains(dbxCommentCodeSymbol + " MAGIC"))
            {
                // Splitting on the marker including its trailing space gives two parts only when
                // it occurs once. For example, "# MAGIC %sql" contributes "%sql" plus a newline,
                // while a bare "# MAGIC" is dropped.
                if (line.Split(dbxCommentCodeSymbol + " MAGIC ").Length == 2)
                {
                    command.Append(line.Split(dbxCommentCodeSymbol + " MAGIC ")[1] + Environment.NewLine);
                }
            }
            else
            {
                // Lines not starting with the comment symbol are plain code.
                if (!line.StartsWith(dbxCommentCodeSymbol))
                {
                    command.Append(line + @"\n");
                }
                else if (!Regex.Match(line, MatchDbLines).Success)
                {
                    command.Append(AdjustIfNotValid(line));
                }
            }
        }

        // The text left after the last separator becomes the final cell. A file with no separators
        // yields a single cell at position 1.
        if (!string.IsNullOrEmpty(command.ToString()))
        {
            CreateNewCommand(command, ref commands, position);
        }

        // Example: input /in and source /in/a/b.py give /in/<working>/a/b.python. A source
        // directly in /in has relative path ".", and the Replace calls remove the "./" or ".\"
        // that Combine leaves, giving /in/<working>/b.python.
        var workingFolderPath = GetWorkingFolderPath();
        var notebookName = fileSystem.Path.GetFileNameWithoutExtension(filePath);
        var parentDirectory = fileSystem.Directory.GetParent(filePath).FullName;
        var relativePath = fileSystem.Path.GetRelativePath(inputPath, parentDirectory);
        var pathToNotebook = fileSystem.Path.Combine(workingFolderPath, relativePath, notebookName + notebookExtension)
                .Replace(@"./", string.Empty)
                .Replace(@".\", string.Empty);
        var directoryPathToNotebook = fileSystem.Path.GetDirectoryName(pathToNotebook);

        // Each notebook and each cell gets a fresh Guid.
        var jsonToWrite = JsonConvert.SerializeObject(new DatabricksNotebook(
            version: NotebookVersion,
            name: notebookName,
            language: language,
            commands: commands,
            guid: Guid.NewGuid(),
            reposExportFormat: ReposExportFormat
        ));

        if (!fileSystem.Directory.Exists(directoryPathToNotebook) && directoryPathToNotebook != null)
        {
            // CreateDirectory creates every missing level of the path.
            fileSystem.Directory.CreateDirectory(directoryPathToNotebook);
        }

        fileSystem.File.WriteAllText(pathToNotebook, jsonToWrite);
        // Registered after the write so later tasks can map the notebook back to its source. A
        // duplicate notebook path would throw from AddAlias.
        dbxExportedAliasNaming.AddAlias(pathToNotebook, filePath);
    }

    private void CreateNewCommand(StringBuilder command, ref ICollection<Command> commands, long position)
    {
        // Any exception while building or adding the cell drops only that cell, and conversion
        // continues.
        try
        {
            var cell = new Command(
                position,
                command.ToString(),
                Guid.NewGuid()
            );
            commands.Add(cell);
        }
        catch (Exception)
        {
            /* Unexpected error */
        }
    }

    private void ResetCommand(ref StringBuilder command, ref ICollection<Command> commands, long position)
    {
        // An empty buffer adds nothing. Clearing after adding starts the next cell empty.
        if (command.ToString() != string.Empty)
        {
            CreateNewCommand(command, ref commands, position);
            command.Clear();
        }
    }

    /// <summary>
    /// Example: a line "a \ b \" ends in a backslash, so every backslash in it is replaced by the
    /// two-character text \n, giving "a \n b \n". Other lines get that text appended.
    /// </summary>
    private string AdjustIfNotValid(string line)
    {
        if (line.EndsWith(@"\"))
        {
            return line.Replace(@"\", @"\n");
        }
        return line + @"\n";
    }

    private void IdentifyLanguageNotebook(string fileExtension, out string dbxCommentCodeSymbol, out string notebookExtension, out string language)
    {
        dbxCommentCodeSymbol = string.Empty;
        notebookExtension = string.Empty;
        language = string.Empty;
        // The comparisons are case-sensitive, unlike the ExportedExtensions filter. SQL sources
        // get the .dbxsql notebook extension and the language "sql".
        if (fileExtension == ".py")
        {
            dbxCommentCodeSymbol = "#";
            notebookExtension = ".python";
            language = "python";
        }
        else if (fileExtension == ".scala")
        {
            dbxCommentCodeSymbol = "//";
            notebookExtension = ".scala";
            language = "scala";
        }
        else if (fileExtension == ".sql")
        {
            dbxCommentCodeSymbol = "--";
            notebookExtension = ".dbxsql";
            language = "sql";
        }
    }

    private string GetWorkingFolderPath()
    {
        var workingFolderName = GetWorkingFolderName();
        return Path.Combine(inputPath, workingFolderName);
    }

    private string GetWorkingFolderName()
    {
        // The name depends only on initialTime, so tasks given the same initialTime resolve the
        // same folder. This is how the clean task finds what the process task wrote.
        return string.Format(Constants.FolderNames.ConvertedNotebooksWorkingFolderName.StringFormat, initialTime!.Value);
    }

    private void HasValidDbxNotebook(string[] files)
    {
        foreach (var file in files)
        {
            var fileExtension = Path.GetExtension(file);
            // Stops at the first valid file; later files are not read.
            if (IsValidFile(file, ExportedExtensionsToLanguage[fileExtension]))
            {
                Configuration.EnableJupyterConversionManager.CreateSfutils = true;
                return;
            }
        }

        return;
    }

    protected HashSet<string> GetWorkingFolderPaths()
    {
        // A HashSet, so identical input and output paths produce a single folder to delete.
        var folderPaths = new HashSet<string>();
        var workingFolderName = GetWorkingFolderName();
        folderPaths.Add(Path.Combine(inputPath, workingFolderName));
        folderPaths.Add(Path.Combine(outputPath, workingFolderName));
        return folderPaths;
    }
}
