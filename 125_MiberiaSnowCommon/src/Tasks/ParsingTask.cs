/*
 * Registered as step number 1. It counts lines of code and parsed files for the assessment
 * calculators, and records files that failed to load as EWIs and as untraceable entries. Before
 * sources run it logs file counts, sizes and size warnings; afterwards it moves progress from
 * parsing to conversion. When a resume repository is configured, BeforeExecute reloads saved line
 * counts and load failures so that Execute can reuse the counts. When either checkpoint flag is
 * set, AfterExecute stores them as JSON under the Resume/Parsing item. Exceptions are checkpointed
 * separately through IResumeExceptionsCheckpoint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Text.Json;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts;
using Miberia.Common.Tasks;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common.Tasks;

[Export(typeof(ISnowConvertTask))]
public class ParsingTask : SnowConvertTask
{
    /// <summary>
    /// Repository key for the parsing checkpoint; ResumeFromCheckpoint reads and StoreCheckpoint
    /// writes this same item.
    /// </summary>
    public const string CheckpointItemName = "Resume/Parsing";
    /// <summary>
    /// Used as the friendly name; it is the same text as the process type that
    /// ResumeExceptionsCheckpoint.Store leaves out.
    /// </summary>
    public const string LoadingCode = "Loading Code";

    /// <summary>
    /// Item names of failed loads in the order they were reported, including those replayed from a
    /// checkpoint; StoreCheckpoint saves them as a list.
    /// </summary>
    private readonly ConcurrentQueue<string> loadFailures = new();
    /// <summary>
    /// Line counts per item name; a repeated item overwrites its earlier entry. This dictionary is
    /// what a checkpoint saves.
    /// </summary>
    private readonly ConcurrentDictionary<string, FileLines> linesOfCode = new();
    /// <summary>
    /// Stays null unless a checkpoint was read; when it was, Execute looks items up here first.
    /// </summary>
    private IReadOnlyDictionary<string, FileLines> resumedLinesOfCode;
    private readonly System.IO.Abstractions.IFileSystem fileSystem;
    private readonly IEwiProcessor ewiProcessor;
    private readonly IAssessmentOverallCalculator overallCalculator;
    private readonly IAssessmentFileCalculator fileCalculator;
    private readonly IUntraceableAstHandler untraceableAstHandler;
    private readonly ISingleProgressDescriptor parsingProgressDescriptor;
    private readonly ISingleProgressDescriptor processingProgressDescriptor;
    private readonly string resumeRepository;
    private readonly bool savesCheckpoint;
    private readonly IResumeExceptionsCheckpoint resumeExceptions;

    [ImportingConstructor]
    public ParsingTask(
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider,
        System.IO.Abstractions.IFileSystem fileSystem,
        IEwiProcessor ewiProcessor,
        IAssessmentOverallCalculator overallCalculator,
        IAssessmentFileCalculator fileCalculator,
        IUntraceableAstHandler untraceableAstHandler,
        IResumeExceptionsCheckpoint resumeExceptions,
        [Import("Parsing", AllowDefault = true)] ISingleProgressDescriptor parsingProgressDescriptor = null,
        [Import("Conversion", AllowDefault = true)] ISingleProgressDescriptor processingProgressDescriptor = null,
        [Import("ResumeRepository", AllowDefault = true)] string resumeRepository = null,
        [Import("SaveCheckpointAfterSymbols", AllowDefault = true)] bool saveCheckpointAfterSymbols = false,
        [Import("SaveCheckpointAfterLineage", AllowDefault = true)] bool saveCheckpointAfterLineage = false
    )
        : base(
            taskExecutionHandler,
            configurationProvider
        )
    {
        this.ewiProcessor = ewiProcessor;
        this.overallCalculator = overallCalculator;
        this.fileCalculator = fileCalculator;
        this.fileSystem = fileSystem;
        this.untraceableAstHandler = untraceableAstHandler;
        this.parsingProgressDescriptor = parsingProgressDescriptor;
        this.processingProgressDescriptor = processingProgressDescriptor;
        this.resumeRepository = resumeRepository;
        // A checkpoint is stored after parsing if either flag is set; the two flags are not told
        // apart here.
        this.savesCheckpoint = saveCheckpointAfterSymbols || saveCheckpointAfterLineage;
        this.resumeExceptions = resumeExceptions;
    }

    #region Configuration

    public override TaskKind Kind => TaskKind.Parsing;

    protected override string ErrorMessage => "Error when parsing the file {0}, Error message: {1}";

    protected override string FriendlyName => LoadingCode;

    protected override string Number => "1";

    protected override bool SkipIfRootIsNull => false;

    #endregion

    #region Logic

    /// <summary>
    /// The failing item's name is read from the exception's Data under ItemName; when that entry is
    /// absent, the failure is recorded under an empty name.
    /// </summary>
    public override bool HandleException(Exception exception)
    {
        ReportLoadFailure(exception.Data["ItemName"]?.ToString() ?? string.Empty);
        return false;
    }

    /// <summary>
    /// A null sender makes both hooks do nothing. Resuming comes after the logging, the progress
    /// update and base.BeforeExecute.
    /// </summary>
    protected override void BeforeExecute(Miberia.Common.Tasks.WorkspaceTask sender)
    {
        if (sender == null)
            return;

        LogFileInformation();
        parsingProgressDescriptor?.UpdateState(ProgressStatus.Processing);
        base.BeforeExecute(sender);

        if (!string.IsNullOrEmpty(resumeRepository))
        {
            ResumeFromCheckpoint(RepositoryOf(sender));
        }
    }

    protected override void AfterExecute(Miberia.Common.Tasks.WorkspaceTask sender, AstSource source = null)
    {
        if (sender == null)
            return;

        // The checkpoint is stored before progress moves from parsing to conversion and before
        // base.AfterExecute.
        if (savesCheckpoint)
        {
            StoreCheckpoint(RepositoryOf(sender));
        }

        parsingProgressDescriptor?.UpdateState(ProgressStatus.Complete);
        processingProgressDescriptor?.UpdateState(ProgressStatus.Processing);
        base.AfterExecute(sender, source);
    }

    protected override bool Execute(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
    {
        var itemName = source.GetItemName();

        // A resumed entry is replayed into the overall calculator with its saved counts instead of
        // measuring the source again. Example: a saved a.sql entry of (120, 95) adds 120 and 95
        // for a.sql and copies the record into linesOfCode, so the next checkpoint carries it
        // again.
        if (resumedLinesOfCode?.TryGetValue(itemName, out var resumed) == true)
        {
            overallCalculator.AddLinesOfCode(itemName, resumed.IncludingComments, resumed.Reportable);
            linesOfCode[itemName] = resumed;
        }
        else if (overallCalculator.AddLinesOfCode(source) is var (includingComments, reportable))
        {
            linesOfCode[itemName] = new FileLines(includingComments, reportable);
        }

        // Every source counts as parsed, resumed or not, and the method returns true in all cases.
        fileCalculator.AddParsedFile();
        return true;
    }

    /// <summary>
    /// Records one load failure in three ways: it is queued for the checkpoint, reported as an
    /// ExceptionLoadingFile EWI with only the file name, and added as untraceable under the full
    /// item name. Example: item src/x/a.sql gives the EWI argument a.sql.
    /// </summary>
    private void ReportLoadFailure(string itemName)
    {
        loadFailures.Enqueue(itemName);
        var fileName = fileSystem.Path.GetFileName(itemName);
        ewiProcessor.ProcessEWI(IssueName.ExceptionLoadingFile, fileName ?? string.Empty);
        untraceableAstHandler.Add(itemName, [IssueName.ExceptionLoadingFile]);
    }

    /// <summary>
    /// A null repository, or a missing or null checkpoint, skips the parsing part, but exceptions
    /// are still restored. Replayed failures go through ReportLoadFailure, so they are queued again
    /// and carried into the next stored checkpoint.
    /// </summary>
    private void ResumeFromCheckpoint(Repository repository)
    {
        if (repository?.RetrieveStored(CheckpointItemName) is RepositoryItem<string> item)
        {
            var checkpoint = JsonSerializer.Deserialize<Checkpoint>(item.Data);
            if (checkpoint is not null)
            {
                resumedLinesOfCode = checkpoint.LinesOfCode;

                foreach (var path in checkpoint.LoadFailures)
                {
                    ReportLoadFailure(path);
                }
            }
        }

        resumeExceptions.Restore(repository);
    }

    private void StoreCheckpoint(Repository repository)
    {
        // Copies the concurrent queue and dictionary into a plain list and dictionary for
        // serialization; a null repository stores nothing.
        repository?.Store(
            CheckpointItemName,
            JsonSerializer.Serialize(new Checkpoint(loadFailures.ToList(), new Dictionary<string, FileLines>(linesOfCode)))
        );
    }

    private void LogFileInformation()
    {
        foreach (var fileLanguage in Configuration.FileDefinition.FileLanguages)
        {
            LogFileInformation(fileLanguage.Kind);
        }

        LogFilesWarnings();

        // A negative TotalSize switches to a message without counts. Otherwise a single file reads
        // "1 file", and zero or several read "files", as in "0 files" or "3 files".
        var totalFiles = fileCalculator.TotalFiles;
        var pluralSuffix = totalFiles != 1 ? "files" : "file";
        var startMessage = fileCalculator.TotalSize >= 0
            ? $"Starting the parsing process of {totalFiles} {pluralSuffix} with {fileCalculator.GetFormattedSize()} of code, this might take a while..."
            : "Starting the parsing process, this might take a while...";

        Logger?.LogInformation(startMessage);
    }

    private void LogFileInformation(FileExtensions kind)
    {
        var size = fileCalculator.GetFormattedSize(kind);
        var quantity = fileCalculator.GetCount(kind);
        // A kind with no files logs only the zero count, without a size.
        var message = quantity > 0 ? $"Found {quantity} {kind.ToString()} files with a total size of {size}" : "Found 0 " + kind.ToString() + " files";
        Logger?.LogInformation(message);
    }


    /// <summary>
    /// The two checks are independent, so a run that is too large in both quantity and size logs
    /// both warnings.
    /// </summary>
    private void LogFilesWarnings()
    {
        if (fileCalculator.ExceedsQuantity())
        {
            Logger?.LogWarning("Found {0} files to convert, the process might take several hours", fileCalculator.TotalFiles);
        }

        if (fileCalculator.ExceedsSize())
        {
            var formattedSize = fileCalculator.GetFormattedSize();
            Logger?.LogWarning("Found " + formattedSize + " of code to convert, the process might take several hours");
        }
    }

    /// <summary>
    /// These records are the JSON shape of the checkpoint, so renaming their properties stops
    /// stored checkpoints from matching.
    /// </summary>
    private sealed record FileLines(int IncludingComments, int Reportable);

    private sealed record Checkpoint(List<string> LoadFailures, Dictionary<string, FileLines> LinesOfCode);

    #endregion
}
