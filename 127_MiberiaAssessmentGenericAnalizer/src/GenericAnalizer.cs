/*
 * Runs a generic analysis over a set of files. Each file whose extension is not excluded is
 * classified as binary, text or unknown, and its lines and keywords are counted with a
 * GenericCounter. One row per file goes to FilesInventory.csv, keyword rows go to
 * KeywordCounts.csv, and file, line and word counts are recorded in the code model. Two code model
 * writers receive identical data: an optional one supplied through SetCodeModelWriter, and one
 * that ExecuteAnalysis creates over the output path, which lives only for that call. Progress goes
 * through one descriptor, from Running to Done.
 */
namespace Miberia.Assessment.GenericAnalizer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Miberia.Assessment.GenericCounts;
    using Miberia.Assessment.GenericScanner.Common;
    using Miberia.Assessment.GenericScanner.Common.Interfaces;
    using Miberia.Assessment.GenericScanner.Common.Utils;
    using Miberia.Assessment.KeywordCounter;
    using Miberia.Common.AssessmentModel.Writer;
    using Miberia.Common.Contracts.AssessmentModel;
    using Miberia.Common.Contracts.AssessmentModel.Enums;
    using Miberia.Common.Contracts.AssessmentModel.Models;
    using Miberia.Common.Contracts.CodeProcessor;
    using Miberia.Common.Utils.CsvUtils;
    using Miberia.Common.Utils.FileSystemUtils.Interfaces;
    using Miberia.Common.Utils.LoggerUtils;
    using Miberia.Common.Utils.Progress;

    public class GenericAnalizer : IAnalyzer
    {
        /// <summary>
        /// Checked against each file's extension after ToLower, so entries must be lower case to
        /// match.
        /// </summary>
        private readonly ISet<string> extensionsThatMustBeIgnored;
        /// <summary>
        /// Null until SetCodeModelWriter is called, and the helper methods skip it while it is
        /// null.
        /// </summary>
        private ICodeModelWriter CodeModelWriter;
        /// <summary>
        /// Assigned only inside ExecuteAnalysis and disposed when that call returns. The helpers
        /// call it without a null check, so they depend on that call being in progress.
        /// </summary>
        private ICodeModelWriter CodeModelWriterForOutput;
        public string AnalyzerName => "Generic Analizer";

        public ILogger Logger { get; set; }

        public IFileSystem FileSystem { get; }

        public IProgressDescriptor ProgressDescriptor => this.progressDescriptor;

        private readonly SingleProgressDescriptor progressDescriptor = new ("Generic Analizer");

        public GenericAnalizer(
            IFileSystem fileSystem,
            ISet<string>? extensionsThatMustBeIgnored = null)
        {
            FileSystem = fileSystem;
            // With no set given, the set is empty and no file is skipped.
            this.extensionsThatMustBeIgnored = extensionsThatMustBeIgnored ?? new SortedSet<string>();
        }

        public void SetCodeModelWriter(ICodeModelWriter codeModelWriter)
        {
            CodeModelWriter = codeModelWriter;
        }

        /// <summary>
        /// Stores the logger for the warnings AnalyzeFile writes. It then keeps one output code
        /// model writer open for the whole run; the using block disposes it even if the analysis
        /// throws.
        /// </summary>
        public void ExecuteAnalysis(
            int totalFiles,
            WorkingDirectoriesInfo directories,
            IEnumerable<FileDescriptor> inputFiles,
            ILogger logger)
        {
            Logger = logger;
            using (CodeModelWriterForOutput = new CodeModelWriter(CreateToolExecution(), directories.OutputPath))
            {
                ExecuteAnalysisUsingCodeModelWriter(totalFiles, directories, inputFiles);
            }
        }

        private void ExecuteAnalysisUsingCodeModelWriter(int totalFiles, WorkingDirectoriesInfo directories, IEnumerable<FileDescriptor> inputFiles)
        {
            string keywordFilePath = Path.Combine(directories.OutputPath, "KeywordCounts.csv");
            string filesInventoryPath = Path.Combine(directories.OutputPath, "FilesInventory.csv");
            var progressDescriptorBuilder = new ProgressDescriptorBuilder(progressDescriptor);
            // One counter and one progress builder are shared by every file in the run.
            var counter = new GenericCounter(FileSystem, progressDescriptorBuilder);

            var keywordEntryConverter = new KeywordEntryConverter();
            var analyzerConverter = new FileEntryConverter();
            var csvDictionaryWriter = new CsvObjectWriter<KeywordCountEntry>(keywordFilePath, keywordEntryConverter);
            var csvWriter = new CsvObjectWriter<FileEntry>(filesInventoryPath, analyzerConverter);
            // Both CSV writers stay open across all files and are disposed before Done is
            // reported.
            using (csvWriter)
            using (csvDictionaryWriter)
            {
                // Because fileIndex is a float, fileIndex / totalFiles is a fraction: with
                // totalFiles 4, the second file reports 0.5. A totalFiles of zero gives Infinity
                // rather than throwing.
                float fileIndex = 0;
                progressDescriptor.UpdateState(ProgressStatus.Running);

                foreach (var file in inputFiles)
                {
                    // The index advances before the ignore check, so skipped files still move the
                    // progress forward.
                    fileIndex++;
                    progressDescriptorBuilder.ReportFileProgress(file);

                    if (!FileMustBeIgnored(file))
                    {
                        var fileEntry = AnalyzeFile(counter, csvDictionaryWriter, file);
                        // The inventory row is written before the code model update, using the
                        // same entry, including entries marked not analyzed.
                        csvWriter.WriteRow(fileEntry);
                        WriteToCodeModel(fileEntry);
                    }
                    progressDescriptor.UpdateState(fileIndex / totalFiles, $"Finished {file.DisplayPath}");
                }
            }

            // Reached only when the loop finishes; an exception leaves the descriptor in Running.
            progressDescriptor.UpdateState(ProgressStatus.Done);
        }

        private bool FileMustBeIgnored(FileDescriptor fileDescriptor)
        {
            var extension = fileDescriptor.Extension.ToLower();

            return this.extensionsThatMustBeIgnored.Contains(extension);
        }

        /// <summary>
        /// Describes this analyzer to the code model by name, assembly version and full assembly
        /// name, using empty strings when no assembly is found.
        /// </summary>
        private ToolExecution CreateToolExecution()
        {

            var codeProcessor = new CodeProcessorDescriptor
            {
                Name = AnalyzerName,
                Version = Assembly.GetAssembly(this.GetType())?.GetName().Version.ToString() ?? string.Empty,
                AssemblyName = Assembly.GetAssembly(this.GetType())?.GetName().ToString() ?? string.Empty,
            };

            return new ToolExecution(codeProcessor);
        }

        /// <summary>
        /// Picks the file kind and the kind for content lines from ContentType. For example,
        /// Project is stored as a project file whose content lines count as Json, and any unlisted
        /// type maps to Empty for both. Comment and blank lines are always recorded under their own
        /// kinds.
        /// </summary>
        private void WriteToCodeModel(FileEntry fileEntry)
        {
            (FileKind fileKind, LineKind lineKind) = fileEntry.ContentType switch
            {
                "Code" => (FileKind.SourceCode, LineKind.Code),
                "Design" => (FileKind.SourceCode, LineKind.Design),
                "Project" => (FileKind.Project, LineKind.Json),
                "Data" => (FileKind.SourceData, LineKind.Data),
                _ => (FileKind.Empty, LineKind.Empty),
            };

            var fileBinaryKind = ConvertEntryBinaryClassificationToFileBinaryKind(fileEntry.IsBinaryFile);

            // Size is clamped to int.MaxValue because the writers take an int, so a 3 GB file is
            // recorded as 2147483647 bytes.
            this.AddFileInBothCodeModelWriters(fileEntry.FileName, fileEntry.Technology, fileKind, fileBinaryKind, (int)Math.Min(fileEntry.Bytes, int.MaxValue));

            this.AddLineCountInBothCodeModelWriters(fileEntry.FileName, lineKind, (int)fileEntry.ContentLines);

            this.AddLineCountInBothCodeModelWriters(fileEntry.FileName, LineKind.Comment, (int)fileEntry.CommentLines);

            this.AddLineCountInBothCodeModelWriters(fileEntry.FileName, LineKind.Blank, (int)fileEntry.BlankLines);
        }

        /// <summary>
        /// Both Unknown and MaximumSizeExceed map to FileBinaryKind.Unknown.
        /// </summary>
        private static FileBinaryKind ConvertEntryBinaryClassificationToFileBinaryKind(EntryBinaryClassification binaryClassification) => binaryClassification switch
        {
            EntryBinaryClassification.Binary => FileBinaryKind.Binary,
            EntryBinaryClassification.UnBinary => FileBinaryKind.Text,
            _ => FileBinaryKind.Unknown
        };

        /// <summary>
        /// The base entry is built outside the try block, so exceptions from the technology,
        /// content type or classification lookups reach the caller. Only failures inside the try
        /// are logged and mark the entry as not analyzed.
        /// </summary>
        private FileEntry AnalyzeFile(
            GenericCounter counter,
            CsvObjectWriter<KeywordCountEntry> csvDictionaryWriter,
            FileDescriptor file)
        {
            var fileEntry = CreateFileEntry(counter, file);
            try
            {
                // The classification is computed again here rather than read back from
                // fileEntry.IsBinaryFile.
                var binclass = GetEntryBinaryClassification(counter, file);

                CountResults? result = null;
                // Binary and oversized files are not counted, so their line counts stay zero and
                // they get no keyword rows.
                if (!IsBinary(binclass))
                {
                    // Text files use the normal counting path, and unknown files use the counter's
                    // separate path for unknown files.
                    switch (binclass)
                    {
                        case EntryBinaryClassification.UnBinary:
                            result = counter.GetFileCounts(file.FullPath);
                            break;

                        case EntryBinaryClassification.Unknown:
                            result = counter.GetFileCountsForUnknownFiles(file.FullPath);
                            break;
                    }
                    SaveLineCountResults(fileEntry, result);
                    WriteDictionaryCounterReportEntry(csvDictionaryWriter, file, result);
                }
                else if (binclass == EntryBinaryClassification.MaximumSizeExceed)
                {
                    // Oversized files are only logged; the entry is still returned with Analyzed
                    // true and written like any other.
                    Logger?.LogWarning($"The file {file.DisplayPath} exceeds the size limit({1}gb) to be analyzed.");
                }
            }
            catch (Exception e)
            {
                Logger?.LogWarning("An exception ocurred while analizing: " + file.DisplayPath + ".\n " + e.Message);
                fileEntry.Analyzed = false;
            }

            return fileEntry;
        }

        /// <summary>
        /// When no result is given, the entry keeps the zero line counts set by its constructor.
        /// </summary>
        private static void SaveLineCountResults(FileEntry fileEntry, CountResults? result)
        {
            if (result is not null)
            {
                fileEntry.ContentLines = result.LineCounts.Content;
                fileEntry.CommentLines = result.LineCounts.Comment;
                fileEntry.BlankLines = result.LineCounts.Blank;
            }
        }

        private void WriteDictionaryCounterReportEntry(
            CsvObjectWriter<KeywordCountEntry> csvDictionaryWriter,
            FileDescriptor file,
            CountResults result)
        {
            // Select is lazy, so rows is enumerated twice: once by WriteMany and again by the
            // loop, which builds new entries from the same keyword counts each time.
            var rows = result.KeywordCounts.Select(kwcount =>
            {
                return new KeywordCountEntry(file.DisplayPath, result.Technology, kwcount.Name, kwcount.Count);
            });

            csvDictionaryWriter.WriteMany(rows);
            foreach (var row in rows)
            {
                // Keyword counts are keyed by display path, the same value used as the file
                // entry's FileName, so both link to the same file in the code model.
                this.AddWordCountsInBothCodeModelWriters(row.FileName, row.Keyword, row.Count);
            }
        }

        /// <summary>
        /// Technology, content type and classification are taken from the full path, while the
        /// recorded name is the display path.
        /// </summary>
        private FileEntry CreateFileEntry(GenericCounter counter, FileDescriptor file)
        {
            return new FileEntry
            {
                FileName = file.DisplayPath,
                Extension = file.Extension,
                Bytes = file.Size,
                Technology = counter.GetTechnologyFromFile(file.FullPath),
                IsBinaryFile = GetEntryBinaryClassification(counter, file),
                ContentType = counter.GetContentType(file.FullPath),
            };
        }

        /// <summary>
        /// Text files may be up to 1 GiB: at exactly 1073741824 bytes a file stays UnBinary, and
        /// one byte more makes it MaximumSizeExceed. Files the counter cannot classify get a 10 MiB
        /// limit, so an 11 MiB unknown file is MaximumSizeExceed.
        /// </summary>
        private EntryBinaryClassification GetEntryBinaryClassification(GenericCounter counter, FileDescriptor file)
        {
            return counter.GetBinaryClassificationFromFile(file.FullPath) switch
            {
                BinaryClassification.Binary => EntryBinaryClassification.Binary,
                BinaryClassification.UnBinary => file.Size <= 1024 * 1024 * 1024 ? EntryBinaryClassification.UnBinary : EntryBinaryClassification.MaximumSizeExceed,
                _ => file.Size <= 10 * 1024 * 1024 ? EntryBinaryClassification.Unknown : EntryBinaryClassification.MaximumSizeExceed,
            };
        }

        /// <summary>
        /// Counts oversized files as binary so that AnalyzeFile skips counting them.
        /// </summary>
        private bool IsBinary(EntryBinaryClassification binClassification)
        {
            return binClassification == EntryBinaryClassification.Binary ||
                binClassification == EntryBinaryClassification.MaximumSizeExceed;
        }

        /// <summary>
        /// Sends each file to the optional supplied writer, if any, and always to the output
        /// writer.
        /// </summary>
        private void AddFileInBothCodeModelWriters(string filePath, string technology, FileKind fileKind, FileBinaryKind binaryKind, int bytes)
        {
            this.CodeModelWriter?.AddFile(filePath, technology, fileKind, binaryKind, bytes);
            this.CodeModelWriterForOutput.AddFile(filePath, technology, fileKind, binaryKind, bytes);
        }

        private void AddLineCountInBothCodeModelWriters(string fileId, LineKind lineKind, int count)
        {
            this.CodeModelWriter?.AddLineCounts(fileId, lineKind, count);
            this.CodeModelWriterForOutput.AddLineCounts(fileId, lineKind, count);
        }

        private void AddWordCountsInBothCodeModelWriters(string filename, string keyword, int count)
        {
            this.CodeModelWriter?.AddWordCounts(filename, keyword, count);
            this.CodeModelWriterForOutput.AddWordCounts(filename, keyword, count);
        }
    }
}
