/*
 * Builds a per-file inventory from a stream of file descriptors, writing two CSV reports into the
 * output folder and sending the same facts to code-model writers. ExecuteAnalysis opens an output
 * code-model writer for the run and disposes it afterwards. In between, each file whose extension
 * is not ignored is classified, then line- and keyword-counted by a GenericCounter. The result
 * becomes a FilesInventory.csv row, its keyword counts go to KeywordCounts.csv, and both are added
 * to the code models. An optional second writer set through SetCodeModelWriter receives every call
 * the output writer does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Snowflake.Assessment.GenericCounts;
using Snowflake.Assessment.GenericScanner.Common;
using Snowflake.Assessment.GenericScanner.Common.Interfaces;
using Snowflake.Assessment.GenericScanner.Common.Utils;
using Snowflake.Assessment.KeywordCounter;
using Miberia.Common.Utils;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Common.Utils.FileSystemUtils.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using System.Linq;
using System.Reflection;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.CodeProcessor;
using FileDescriptor = Snowflake.Assessment.GenericScanner.Common.FileDescriptor;
using LineKind = Miberia.Common.Contracts.AssessmentModel.Enums.LineKind;

namespace Snowflake.Assessment.GenericAnalizer;

public class GenericAnalizer : IAnalyzer
{
    public string AnalyzerName => "Generic Analizer";
    
    /// <summary>
    /// Allows writes using the IAnalyzer interface
    /// </summary>
    public ILogger Logger { get; set; }
    
    public IFileSystem FileSystem { get; }
    
    /// <summary>
    /// One descriptor serves the whole run: the counter reports per-file progress into it through a
    /// builder, and the loop sets the overall fraction and the final status.
    /// </summary>
    private readonly SingleProgressDescriptor progressDescriptor = new SingleProgressDescriptor("Generic Analizer");
    private readonly ISet<string> extensionsThatMustBeIgnored;
    public IProgressDescriptor ProgressDescriptor => progressDescriptor;
    
    /// <summary>
    /// Binary units of 1,073,741,824 and 1,048,576 bytes, used as the size limits for text and
    /// unknown files.
    /// </summary>
    private const long gigabyte = 1024 * 1024 * 1024;
    private const long megabyte = 1024 * 1024;

    public GenericAnalizer(IFileSystem fileSystem, ISet<string> extensionsThatMustBeIgnored = null)
    {
        FileSystem = fileSystem;
        this.extensionsThatMustBeIgnored = extensionsThatMustBeIgnored ?? new SortedSet<string>();
    }

    /// <summary>
    /// Optional external writer, null unless SetCodeModelWriter was called, so every use goes
    /// through ?. and is skipped when it is absent.
    /// </summary>
    private ICodeModelWriter CodeModelWriter;
    
    public void SetCodeModelWriter(ICodeModelWriter codeModelWriter)
    {
        CodeModelWriter = codeModelWriter;
    }

    /// <summary>
    /// Created anew by each ExecuteAnalysis call; the Add* helpers call it without a null check, so
    /// they work only while a run is in progress.
    /// </summary>
    private ICodeModelWriter CodeModelWriterForOutput;

    public void ExecuteAnalysis(int totalFiles, WorkingDirectoriesInfo directories, IEnumerable<FileDescriptor> inputFiles, ILogger logger)
    {
        this.Logger = logger;
        // A fresh ToolExecution with a new Guid identifies this run in the output code model; the
        // finally disposes the writer even when the analysis throws.
        CodeModelWriterForOutput = new Miberia.Common.AssessmentModel.Writer.CodeModelWriter(CreateToolExecution(), directories.OutputPath, false);
        try {
            ExecuteAnalysisUsingCodeModelWriter(totalFiles, directories, inputFiles);
        } finally {
            CodeModelWriterForOutput?.Dispose();
        }
    }

    void ExecuteAnalysisUsingCodeModelWriter(int totalFiles, WorkingDirectoriesInfo directories, IEnumerable<FileDescriptor> inputFiles)
    {
        // Both reports are created in the output folder; the using blocks close them before the
        // Completed state is set.
        var dictionariesPath = Path.Combine(directories.OutputPath, "KeywordCounts.csv");
        var filesPath = Path.Combine(directories.OutputPath, "FilesInventory.csv");
        var progressDescriptorBuilder = new ProgressDescriptorBuilder(progressDescriptor);
        var counter = new GenericCounter(FileSystem, progressDescriptorBuilder);
        var kwConverter = new KeywordEntryConverter();
        var fileRecordConverter = new FileEntryConverter();
        var csvDictionaryWriter = new CsvObjectWriter<KeywordCountEntry>(dictionariesPath, kwConverter);
        var fileInventoryWriter = new CsvObjectWriter<FileEntry>(filesPath, fileRecordConverter);
        using (fileInventoryWriter)
        using (csvDictionaryWriter)
        {
            // A float counter makes idx / totalFiles a fraction, e.g. 3 of 4 files gives 0.75,
            // where integer division would give 0.
            float idx = 0;
            progressDescriptor.UpdateState(ProgressStatus.InProgress);
            foreach (var file in inputFiles)
            {
                idx++;
                // Per-file progress is reset to 0 for every file, including ones that are then
                // ignored, and each of them still advances the overall fraction.
                progressDescriptorBuilder.ReportFileProgress(file, 0);
                if (!FileMustBeIgnored(file))
                {
                    // Every file that is not ignored gets an inventory row and code-model entries,
                    // including failed, binary and oversized files, which keep zero line counts.
                    var resultFileEntry = AnalyzeFile(counter, csvDictionaryWriter, file);
                    fileInventoryWriter.WriteRow(resultFileEntry);
                    WriteToCodeModel(resultFileEntry);
                }
                progressDescriptor.UpdateState(idx / totalFiles, $"Finished {file.DisplayPath}");
            }
        }

        //update to end
        progressDescriptor.UpdateState(ProgressStatus.Completed);
    }

    private bool FileMustBeIgnored(FileDescriptor fileDescriptor)
    {
        // The extension is lowercased before lookup, so the set must hold lowercase forms unless
        // its own comparer ignores case.
        var extension = fileDescriptor.Extension.ToLower();
        return extensionsThatMustBeIgnored.Contains(extension);
    }

    private ToolExecution CreateToolExecution()
    {
        // Version and assembly name fall back to empty strings when the analyzer's assembly cannot
        // be resolved.
        var processorDescriptor = new CodeProcessorDescriptor
        {
            Name = AnalyzerName,
            Version = Assembly.GetAssembly(GetType())?.GetName().Version.ToString() ?? string.Empty,
            AssemblyName = Assembly.GetAssembly(GetType())?.GetName().ToString() ?? string.Empty
        };
        return new ToolExecution(processorDescriptor, Guid.NewGuid());
    }
    
    private void WriteToCodeModel(FileEntry fileEntry)
    {
        FileKind fileKind;
        LineKind lineKind;
        // The counter's ContentType string selects the file and line kinds; e.g. Design gives a
        // source-code file whose content lines count as Design, while any unlisted value,
        // including the empty default, maps to Other.
        switch (fileEntry.ContentType)
        {
            case "Code":
                fileKind = FileKind.SourceCodeFile;
                lineKind = LineKind.Code;
                break;
            case "Design":
                fileKind = FileKind.SourceCodeFile;
                lineKind = LineKind.Design;
                break;
            case "Project":
                fileKind = FileKind.ProjectFile;
                lineKind = LineKind.Project;
                break;
            case "Data":
                fileKind = FileKind.ResourceFile;
                lineKind = LineKind.Data;
                break;
            default:
                fileKind = FileKind.Other;
                lineKind = LineKind.Other;
                break;
        }
        var binaryKind = ConvertEntryBinaryClassificationToFileBinaryKind(fileEntry.IsBinaryFile);
        // The byte count is capped at int.MaxValue; the line counts are narrowed to int, so values
        // above int.MaxValue do not keep their size.
        AddFileInBothCodeModelWriters(fileEntry.FileName, fileEntry.Technology, fileKind, binaryKind, (int)Math.Min(fileEntry.Bytes, int.MaxValue));
        // Content lines use the kind chosen above, while comment and blank lines use their own
        // fixed kinds.
        AddLineCountInBothCodeModelWriters(fileEntry.FileName, lineKind, (int)fileEntry.ContentLines);
        AddLineCountInBothCodeModelWriters(fileEntry.FileName, LineKind.Comment, (int)fileEntry.CommentLines);
        AddLineCountInBothCodeModelWriters(fileEntry.FileName, LineKind.Blank, (int)fileEntry.BlankLines);
    }

    private static FileBinaryKind ConvertEntryBinaryClassificationToFileBinaryKind(EntryBinaryClassification binaryClassification)
    {
        // TOO_BIG_TO_BE_ANALYZED and UNKNOWN both become Unknown in the code model.
        return binaryClassification switch {
            EntryBinaryClassification.BINARY => FileBinaryKind.Binary,
            EntryBinaryClassification.TEXT => FileBinaryKind.Text,
            _ => FileBinaryKind.Unknown,
        };
    }

    private FileEntry AnalyzeFile(GenericCounter counter, CsvObjectWriter<KeywordCountEntry> csvDictionaryWriter, FileDescriptor file)
    {
        // Built outside the try, so exceptions from these counter calls reach the caller instead
        // of setting Analyzed to false.
        FileEntry fileEntry = CreateFileEntry(counter, file);

        try 
        {
            // Classified again by the same rules CreateFileEntry used; only TEXT and UNKNOWN are
            // counted, and unknown files take the counter's separate unknown-file path.
            var binaryClassification = GetEntryBinaryClassification(counter, file);
            CountResults result = null;
            if(!IsBinary(binaryClassification))
            {
                switch (binaryClassification) 
                {
                    case EntryBinaryClassification.TEXT:
                        result = counter.GetFileCounts(file.FullPath);
                    break;
                    case EntryBinaryClassification.UNKNOWN:
                        result = counter.GetFileCountsForUnknownFiles(file.FullPath);
                    break;
                }
                // Line counts are copied and keyword rows are written only for counted files;
                // binary and oversized files keep their zero defaults.
                SaveLineCountResults (fileEntry, result);
                WriteDictionaryCounterReportEntry(csvDictionaryWriter, file, result);
            }
            else if(binaryClassification == EntryBinaryClassification.TOO_BIG_TO_BE_ANALYZED)
            {
                // gigabyte divided by 2^30 is 1, so the message reads 1gb; the oversized file
                // still keeps the OK status.
                Logger?.LogWarning($"The file {file.DisplayPath} exceeds the size limit({gigabyte/(long)Math.Pow(2, 30)}gb) to be analyzed.");
            }
        }
        catch (Exception e) {
            // Any exception during counting or keyword writing is logged and turns the status into
            // FAILED; counts already copied stay on the entry.
            Logger?.LogWarning("An exception ocurred while analizing: " + file.DisplayPath + ".\n " + e.Message);
            fileEntry.Analyzed = false;

        }

        return fileEntry;
    }

    private static void SaveLineCountResults(FileEntry fileEntry, CountResults result)
    {
        // When no result was produced, the entry keeps its zero counts.
        if(result is not null) 
        {
            fileEntry.ContentLines = result.LineCounts.Content;
            fileEntry.CommentLines = result.LineCounts.Comment;
            fileEntry.BlankLines = result.LineCounts.Blank;
        }
    }

    private void WriteDictionaryCounterReportEntry(CsvObjectWriter<KeywordCountEntry> csvDictionaryWriter, FileDescriptor file, CountResults result)
    {
        // Each keyword count becomes a row tagged with the file's display path and the technology
        // from the count result; the same rows then go to both code-model writers.
        var kwEntries = result.KeywordCounts
        .Select(kwcount => new KeywordCountEntry(file.DisplayPath, result.Technology, kwcount.Name, kwcount.Count));
        csvDictionaryWriter.WriteMany(kwEntries);
        foreach (var kwEntry in kwEntries)
        {
            AddWordCountsInBothCodeModelWriters(kwEntry.FileName, kwEntry.Keyword, kwEntry.Count);
        }
    }

    /// <summary>
    /// Line counts stay zero here and are filled in only when counting succeeds.
    /// </summary>
    private FileEntry CreateFileEntry(GenericCounter counter, FileDescriptor file)
    {
        return new()
        {
            FileName = file.DisplayPath,
            Extension = file.Extension,
            Bytes = file.Size,
            Technology = counter.GetTechnologyFromFile(file.FullPath),
            IsBinaryFile = GetEntryBinaryClassification(counter, file),
            ContentType = counter.GetContentType(file.FullPath)
        };
    }

    /// <summary>
    /// Returns the binary classification of an entry based on its size.
    /// </summary>
    /// <param name="counter">The counter.</param>
    /// <param name="file">The file counter.</param>
    private EntryBinaryClassification GetEntryBinaryClassification(GenericCounter counter, FileDescriptor file)
    {
        // Unknown files get a tighter cap than text: an unrecognised 12 MB file (12,582,912 bytes)
        // exceeds 10,485,760 and becomes TOO_BIG, while a text file of that size stays TEXT up to
        // 1,073,741,824 bytes. Both limits are inclusive.
        const long unknownFileSizeLimit = 10 * megabyte;
        var binaryClassification = counter.GetBinaryClassificationFromFile(file.FullPath);
        switch (binaryClassification)
        {
            case BinaryClassification.BINARY:
                return EntryBinaryClassification.BINARY;
            case BinaryClassification.TEXT:
                return file.Size <= gigabyte ? 
                    EntryBinaryClassification.TEXT : EntryBinaryClassification.TOO_BIG_TO_BE_ANALYZED;
            default:
                return file.Size <= unknownFileSizeLimit ? 
                    EntryBinaryClassification.UNKNOWN : EntryBinaryClassification.TOO_BIG_TO_BE_ANALYZED;
        }
    }
    
    /// <summary>
    /// Returns true if the binary classification is binary or too big to be analyzed.
    /// </summary>
    private bool IsBinary(EntryBinaryClassification binClassification)
    {
        // Oversized files are grouped with binary ones, so AnalyzeFile skips counting them and
        // only logs a warning.
        return binClassification == EntryBinaryClassification.BINARY ||
            binClassification == EntryBinaryClassification.TOO_BIG_TO_BE_ANALYZED;
    }
    private void AddFileInBothCodeModelWriters(string filePath, string technology, FileKind fileKind, FileBinaryKind binaryKind, int bytes)
    {
        // Every file is recorded as NotSupported and successfully processed, whatever its Analyzed
        // status.
        CodeModelWriter?.AddFile(filePath, technology, fileKind, binaryKind, bytes, SupportedStatus.NotSupported,
            ProcessedStatus.Success);
        CodeModelWriterForOutput.AddFile(filePath, technology, fileKind, binaryKind, bytes,  SupportedStatus.NotSupported,
            ProcessedStatus.Success);
    }

    /// <summary>
    /// Line and keyword counts are keyed by the display path, the same id AddFile uses for the
    /// file.
    /// </summary>
    private void AddLineCountInBothCodeModelWriters(string fileId, LineKind lineKind, int count)
    {
        CodeModelWriter?.AddLineCounts(fileId, lineKind, count);
        CodeModelWriterForOutput.AddLineCounts(fileId, lineKind, count);
    }

    private void AddWordCountsInBothCodeModelWriters(string filename, string keyword, int count)
    {
        CodeModelWriter?.AddWordCounts(filename, keyword, count);
        CodeModelWriterForOutput.AddWordCounts(filename, keyword, count);
    }
    
}
