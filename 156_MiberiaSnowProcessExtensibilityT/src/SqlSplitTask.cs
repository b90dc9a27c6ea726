using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Splits SQL files into top-level objects.
/// </summary>
[Export("Oracle", typeof(IPreProcessTask))]
[Export("Hive", typeof(IPreProcessTask))]
[Export("Spark", typeof(IPreProcessTask))]
[Export("Databricks", typeof(IPreProcessTask))]
[Export("BigQuery", typeof(IPreProcessTask))]
[Export("DB2", typeof(IPreProcessTask))]
public class SqlSplitTask : IPreProcessTask
{
    /// <summary>
    /// Remembered so duplicate reports can show source paths relative to the input root; empty
    /// until Execute runs.
    /// </summary>
    private string inputDirectory = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlSplitTask"/> class.
    /// </summary>
    /// <param name="scriptFileClassifier">Classifies script-file paths the folder scan must not split.</param>
    [ImportingConstructor]
    public SqlSplitTask(IScriptFileClassifier scriptFileClassifier)
    {
        this.ScriptFileClassifier = scriptFileClassifier;
    }

    /// <summary>
    /// Gets a value indicating whether the source database has schemas.
    /// </summary>
    protected virtual bool SourceHasSchemas => true;

    /// <summary>
    /// Gets the classifier that identifies script files, which are copied verbatim rather
    /// than split.
    /// </summary>
    protected IScriptFileClassifier ScriptFileClassifier {get;}

    /// <inheritdoc/>
    [Import(AllowDefault = true)]
    public ILogger? Logger {get; set;}

    /// <inheritdoc/>
    public virtual string TaskName => "SQL Split TLO Task";

    /// <inheritdoc/>
    public virtual int Order => 0;

    /// <summary>
    /// Gets or sets the file splitter.
    /// </summary>
    protected SqlFileSplitter? Splitter {get; set;}

    /// <inheritdoc/>
    public virtual void Execute(string inputDirectory, string outputDirectory)
    {
        this.inputDirectory = inputDirectory;
        // A new splitter is made on each run, so objects from an earlier run never leak into this
        // one.
        this.Splitter = new SqlFileSplitter(outputDirectory, this.SourceHasSchemas);

        // Script files are copied over unmodified so the splitter never breaks them into
        // separate statements. Everything else goes through the splitter.
        List<string> sqlFiles = new();
        // Each file is classified once: script files are copied and never split, so no file is
        // handled both ways.
        foreach (var file in this.GetFiles(this.inputDirectory))
        {
            if (this.ScriptFileClassifier.IsScriptFile(file))
            {
                this.CopyScriptFileVerbatim(inputDirectory, outputDirectory, file);
            }
            else
            {
                sqlFiles.Add(file);
            }
        }

        // Parallel execution
        Parallel.ForEach(sqlFiles, file =>
            {
                this.Logger?.LogInformation("Splitting " + file);
                this.Splitter!.SplitFile(file);
            });

        // Report any duplicates before serializing (which clears Statement from objects)
        this.ReportDuplicates(this.Splitter.SqlTopLevelObjects);
        this.SerializeObjects(this.Splitter.SqlTopLevelObjects);
    }

    /// <summary>
    /// Copies a script file into the output unchanged, preserving its relative path, and
    /// guarded against writing outside the output root.
    /// </summary>
    /// <param name="inputDirectory">The input root directory.</param>
    /// <param name="outputDirectory">The output root directory.</param>
    /// <param name="file">The full path of the script file.</param>
    protected void CopyScriptFileVerbatim(string inputDirectory, string outputDirectory, string file)
    {
        string relativePath = Path.GetRelativePath(inputDirectory, file);
        string destination = Path.Combine(outputDirectory, relativePath);
        string? directory = Path.GetDirectoryName(destination);
        // A destination with no directory part cannot be created under the output root, so the
        // file is skipped quietly.
        if (string.IsNullOrEmpty(directory))
        {
            return;
        }

        // A relative path such as "..\x.sql" would put the copy outside the output root; such
        // files are logged and skipped.
        if (!ScriptFileNaming.IsUnderDirectory(outputDirectory, destination))
        {
            this.Logger?.LogWarning("Skipped script file copy; destination escapes output root: " + destination);
            return;
        }

        this.CreateDirectory(directory);
        this.CopyFile(file, destination, overwrite: true);
        this.Logger?.LogInformation("Copied script file verbatim: " + destination);
    }

    /// <summary>
    /// Copies a single file to its destination.
    /// </summary>
    /// <param name="source">The source file.</param>
    /// <param name="destination">The destination file.</param>
    /// <param name="overwrite">A value indicating whether to overwrite an existing file.</param>
    protected virtual void CopyFile(string source, string destination, bool overwrite)
    {
        File.Copy(source, destination, overwrite);
    }

    /// <summary>
    /// Creates a directory, including any missing parents.
    /// </summary>
    /// <param name="path">The directory path to ensure exists.</param>
    protected virtual void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    /// <summary>
    /// Gets all files in a folder.
    /// </summary>
    /// <param name="folder">The folder to search.</param>
    /// <returns>The matching files.</returns>
    protected virtual IEnumerable<string> GetFiles(string folder)
    {
        return Directory.GetFiles(folder, "*.sql", SearchOption.AllDirectories);
    }

    private void ReportDuplicates(ConcurrentBag<SqlTopLevelObjectInformation> objects)
    {
        // Objects without a name are left out. Objects are keyed by database, schema, type and
        // name, and a group counts as duplicate only when it spans more than one distinct source
        // file. The same file yielding the same key twice is not reported.
        var duplicateGroups = objects
            .Where(obj => !string.IsNullOrEmpty(obj.ObjectName))
            .GroupBy(obj => $"{obj.DatabaseName}.{obj.Schema}.{obj.ObjectType}.{obj.ObjectName}")
            .Where(group => group.Select(o => o.SourceFilePath ?? o.SourceFile).Distinct().Count() > 1);

        // duplicateGroups is a lazy query, so Any() here and the loop below each enumerate the bag
        // again.
        bool foundDuplicates = duplicateGroups.Any();
        if (!foundDuplicates)
        {
            return;
        }

        this.Logger?.LogWarning("========================================");
        this.Logger?.LogWarning("Duplicate Objects Detected");
        this.Logger?.LogWarning("========================================");

        foreach (var group in duplicateGroups)
        {
            var firstObj = group.First();
            // The logged ID leaves out the database, so two groups from different databases can
            // print the same ID.
            string objectId = $"{firstObj.Schema}.{firstObj.ObjectName}";
            var sourcePaths = group.Select(o => o.SourceFilePath ?? o.SourceFile).Distinct();

            this.Logger?.LogWarning($"{sourcePaths.Count()} objects with ID '{objectId}' ({firstObj.ObjectType}) were found in the following locations:");
            
            foreach (var sourcePath in sourcePaths)
            {
                // Display relative path if possible
                var displayPath = !string.IsNullOrEmpty(this.inputDirectory) && Path.IsPathRooted(sourcePath)
                    ? Path.GetRelativePath(this.inputDirectory, sourcePath)
                    : sourcePath;

                this.Logger?.LogWarning($"  - {displayPath}");
            }
        }

        this.Logger?.LogWarning("========================================");
    }

    private void SerializeObjects(ConcurrentBag<SqlTopLevelObjectInformation> objects)
    {
        // This runs on one thread after the parallel split, so a plain Dictionary is enough here.
        var destinationFileCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        foreach (var obj in objects)
        {
            // Objects with no destination or an empty statement are never written.
            if (!string.IsNullOrEmpty(obj.DestinationFile) && !string.IsNullOrEmpty(obj.Statement))
            {
                string destinationFile = obj.DestinationFile;
                string? directory = Path.GetDirectoryName(destinationFile);
                string fileName = Path.GetFileNameWithoutExtension(destinationFile);
                string extension = Path.GetExtension(destinationFile);

                // Track how many times this destination file has been used
                if (!destinationFileCounts.TryAdd(destinationFile, 0))
                {
                    destinationFileCounts[destinationFile]++;
                    int counter = destinationFileCounts[destinationFile];
                    // If directory were null, Path.Combine would throw here; the guard below
                    // covers only directory creation.
                    destinationFile = Path.Combine(directory!, $"{fileName}.{counter:D3}{extension}");
                    obj.DestinationFile = destinationFile; // Store the updated path
                }

                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // A file already on disk at this path, for instance from an earlier run, is
                // overwritten.
                File.WriteAllText(destinationFile, this.TransformContent(obj));

                obj.ClearStatement();
                this.Logger?.LogInformation("Saved file: " + destinationFile);
            }
        }
    }

    /// <summary>
    /// Transforms an object's statement before it is written.
    /// </summary>
    /// <param name="obj">The top-level object whose statement is being written.</param>
    /// <returns>The content to write to the destination file.</returns>
    protected virtual string TransformContent(SqlTopLevelObjectInformation obj) => obj.Statement!;
}
