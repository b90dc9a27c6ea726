// Written from its callers (102 CollectDataTaskBase, CopyOtherFilesTaskBase) on the checkpoint contracts of 112
// (ICheckpointsFilesGenerator, ICheckpointsFileManager, CheckpointsJson): the first commit holds no implementation.
using System.IO.Abstractions;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.CheckpointsInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints;
using Snowflake.SnowConvert.SparkCommon.Contracts.Checkpoints.JsonClasses;
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.CheckpointFiles;

/// <summary>
/// Gives every data frame assignment of the inventory one checkpoint per entry point and hands it to each file manager.
/// </summary>
public sealed class CheckpointsFilesGenerator(ICheckpointsWritingSettings checkpointsWritingSettings, ILogger logger = null)
    : ICheckpointsFilesGenerator
{
    /// <summary>
    /// Set once from the constructor and passed to every manager that AddFileManager initializes.
    /// </summary>
    public ICheckpointsWritingSettings CheckpointsWritingSettings { get; } = checkpointsWritingSettings;

    public ICollection<ICheckpointsFileManager> FileManagers { get; } = [];

    /// <summary>
    /// A manager made here is initialized before it is stored, so its output path, settings, logger
    /// and file system are all in place before GenerateFiles calls AddCheckpoint or Flush on it.
    /// </summary>
    public void AddFileManager<TFileManager>(string outputFilePath) where TFileManager : ICheckpointsFileManager, new()
    {
        var fileManager = new TFileManager();
        fileManager.Initialize(outputFilePath, CheckpointsWritingSettings, logger);
        FileManagers.Add(fileManager);
    }

    /// <summary>
    /// Works in two passes: every row goes to every manager first, and only then is each manager
    /// flushed, so each output is written once with all checkpoints.
    /// </summary>
    public void GenerateFiles(IEnumerable<DataFramesInventoryRow> dataFramesInventory)
    {
        foreach (var row in dataFramesInventory)
        {
            // The name is an identifier made of the file, the data frame and its assignment number.
            var checkpointName = Regex.Replace($"{Path.GetFileNameWithoutExtension(row.FileId)}_{row.Name}_{row.AssignmentNumber}", @"\W", "_");
            // DefaultIfEmpty gives a row with no entry points one checkpoint under the empty entry
            // point. A row with entry points "a.py" and "b.py" gets two checkpoints with the same
            // name per manager. For FileId "src/my-job.py", Name "df" and AssignmentNumber 2, the
            // name built above is "my_job_df_2".
            foreach (var entryPoint in row.EntryPoints.DefaultIfEmpty(string.Empty))
            {
                foreach (var fileManager in FileManagers)
                {
                    fileManager.AddCheckpoint(entryPoint, row, checkpointName);
                }
            }
        }

        // Flushing comes after the loop over rows; flushing inside it would write files that hold
        // only part of the inventory.
        foreach (var fileManager in FileManagers)
        {
            fileManager.Flush();
        }
    }

    /// <summary>
    /// Passes disposal on to each manager that AddFileManager registered.
    /// </summary>
    public void Dispose()
    {
        foreach (var fileManager in FileManagers)
        {
            fileManager.Dispose();
        }
    }
}

/// <summary>
/// Keeps the path, settings, logger and file system that Initialize sets. Subclasses collect
/// checkpoints in AddCheckpoint and write them out in Flush.
/// </summary>
public abstract class CheckpointsFileManagerBase : ICheckpointsFileManager
{
    protected ILogger Logger { get; private set; }

    public string OutputFilePath { get; private set; }

    public IFileSystem FileSystem { get; private set; }

    public ICheckpointsWritingSettings CheckpointsWritingSettings { get; private set; }

    public void Initialize(string outputFilePath, ICheckpointsWritingSettings checkpointsWritingSettings, ILogger logger = null, IFileSystem fileSystem = null)
    {
        OutputFilePath = outputFilePath;
        CheckpointsWritingSettings = checkpointsWritingSettings;
        Logger = logger;
        // With no file system given, the real disk is used. A caller can pass another IFileSystem
        // instead.
        FileSystem = fileSystem ?? new FileSystem();
    }

    public abstract void AddCheckpoint(string entryPoint, DataFramesInventoryRow dataFramesInventoryRow, string checkpointName);

    public abstract void Flush();

    /// <summary>
    /// Holds no resource of its own, so disposing only suppresses finalization.
    /// </summary>
    public void Dispose() => GC.SuppressFinalize(this);
}

/// <summary>The checkpoints inventory (CheckpointsInventory.csv), one row per checkpoint.</summary>
public class CsvCheckpointsFileManager : CheckpointsFileManagerBase
{
    /// <summary>
    /// Buffered until Flush.
    /// </summary>
    private readonly List<CheckpointsInventoryRow> rows = [];

    public override void AddCheckpoint(string entryPoint, DataFramesInventoryRow row, string checkpointName)
    {
        // The settings are read when the checkpoint is added, and every row is typed Collection.
        rows.Add(new CheckpointsInventoryRow(checkpointName, row.FileId, row.CellId, row.Line, row.Column, CheckpointType.Collection,
            row.Name, row.AssignmentNumber, CheckpointsWritingSettings.AreCheckpointsEnabled, CheckpointsWritingSettings.CheckpointMode,
            CheckpointsWritingSettings.DataFrameSample, entryPoint, row.ExecutionId));
    }

    /// <summary>
    /// The writer is disposed when the method returns. Clearing the rows means a later Flush passes
    /// on only checkpoints added after this one.
    /// </summary>
    public override void Flush()
    {
        using var writer = new CsvManagerWriter<CheckpointsInventoryRow>(OutputFilePath, Logger, fileSystem: FileSystem);
        writer.WriteRows(rows);
        rows.Clear();
    }
}

/// <summary>A checkpoints.json file of one type, its checkpoints grouped in one pipeline per entry point.</summary>
public abstract class JsonCheckpointsFileManager(CheckpointType type) : CheckpointsFileManagerBase
{
    /// <summary>
    /// Never cleared, so each Flush serializes every checkpoint added since construction.
    /// </summary>
    private readonly CheckpointsJson checkpointsJson = new(type);

    public override void AddCheckpoint(string entryPoint, DataFramesInventoryRow row, string checkpointName)
    {
        // The first checkpoint of an entry point creates its pipeline, and later ones append to
        // it. For entry points "", "main.py" and "" the result has two pipelines: the first holds
        // two checkpoints and the second holds one.
        if (!checkpointsJson.PipelinesDict.TryGetValue(entryPoint, out var pipeline))
        {
            checkpointsJson.PipelinesDict[entryPoint] = pipeline = new Pipeline(entryPoint);
        }

        pipeline.Checkpoints.Add(new Checkpoint
        {
            Name = checkpointName,
            FilePath = row.FileId,
            DataFrameName = row.Name,
            AssignmentNumber = row.AssignmentNumber,
            Enabled = CheckpointsWritingSettings.AreCheckpointsEnabled,
            Mode = CheckpointsWritingSettings.CheckpointMode,
            Sample = CheckpointsWritingSettings.DataFrameSample,
        });
    }

    public override void Flush()
    {
        // A checkpoints file the user wrote is never overwritten.
        if (FileSystem.File.Exists(OutputFilePath) && !CheckpointsHelper.IsSnowflakeGeneratedJson(OutputFilePath, Logger, FileSystem))
        {
            Logger?.LogWarning("[SMA] The checkpoints file '{path}' was not written by the tool and is kept.", OutputFilePath);
            return;
        }

        // The parent directory is created first so that writing the file does not fail on a
        // missing folder.
        FileSystem.Directory.CreateDirectory(FileSystem.Path.GetDirectoryName(OutputFilePath)!);
        // Replaces a file that the tool wrote earlier. The check above stops a user's file from
        // reaching this point.
        FileSystem.File.WriteAllText(OutputFilePath, JsonSerializer.Serialize(checkpointsJson, new JsonSerializerOptions { WriteIndented = true }));
    }
}

/// <summary>
/// The two concrete managers differ only in the checkpoint type given to CheckpointsJson.
/// </summary>
public class JsonCheckpointsFileManagerCollector() : JsonCheckpointsFileManager(CheckpointType.Collection);

public class JsonCheckpointsFileManagerValidation() : JsonCheckpointsFileManager(CheckpointType.Validation);

public static class CheckpointsHelper
{
    /// <summary>
    /// checkpoints.json, unless the input already holds a checkpoints.json of the user's: then checkpoints_SMA.json.
    /// </summary>
    public static string GetCheckpointsJsonFileName(string inputPath, IFileSystem fileSystem = null)
    {
        fileSystem ??= new FileSystem();
        var path = fileSystem.Path.Combine(inputPath, FileNames.CheckpointsJsonFileName);
        // No logger is passed, so unreadable JSON is not logged here. Such a file counts as the
        // user's and leads to the SMA file name. A missing file, or one the tool wrote, keeps the
        // plain name.
        return fileSystem.File.Exists(path) && !IsSnowflakeGeneratedJson(path, null, fileSystem)
            ? FileNames.SmaGeneratedCheckpointsJsonFileName
            : FileNames.CheckpointsJsonFileName;
    }

    /// <summary>True when the file exists and its "createdBy" is the tool's own (CheckpointsJson.CreatedBy).</summary>
    public static bool IsSnowflakeGeneratedJson(string path, ILogger logger = null, IFileSystem fileSystem = null)
    {
        fileSystem ??= new FileSystem();
        // A missing file is not tool-generated.
        if (!fileSystem.File.Exists(path))
        {
            return false;
        }

        try
        {
            using var document = JsonDocument.Parse(fileSystem.File.ReadAllText(path));
            // Compares against the CreatedBy of a fresh CheckpointsJson, so the expected marker is
            // whatever CheckpointsJson sets on construction.
            return document.RootElement.ValueKind == JsonValueKind.Object
                && document.RootElement.TryGetProperty("createdBy", out var createdBy)
                && createdBy.GetString() == new CheckpointsJson(CheckpointType.Collection).CreatedBy;
        }
        catch (JsonException ex)
        {
            // Malformed JSON yields false. Flush then keeps the existing file, and
            // GetCheckpointsJsonFileName picks the SMA name.
            logger?.LogWarning("[SMA] The checkpoints file '{path}' could not be read: {message}", path, ex.Message);
            return false;
        }
    }
}
