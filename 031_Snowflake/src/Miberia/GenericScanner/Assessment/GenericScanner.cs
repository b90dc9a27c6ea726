/*
 * Runs an assessment over an input directory as a code-processor worker and returns summary
 * statistics read back through the code model reader. By default it has one generic analyzer.
 * Execute first hands the code model writer to the analyzers. SetUp then counts the input files,
 * picks a fresh temporary folder name and resolves the input and output folders, and RunAssessment
 * preprocesses, runs each analyzer and deletes the temporary folder. Instance properties such as
 * TotalFiles, RootFolderDescriptors and the directory paths carry state between these steps, and
 * SetUp resets or reassigns them on each run. Most steps catch and log their own exceptions, so a
 * failed step lets later ones continue with whatever state was left.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Snowflake.Assessment.GenericAnalizer;
using Snowflake.Assessment.GenericScanner.Common;
using Snowflake.Assessment.GenericScanner.Common.Interfaces;
using Snowflake.Assessment.GenericScanner.Common.Utils;
using Snowflake.Common.BundleUtils.SummaryInfo;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.FileSystemUtils;
using Miberia.Common.Utils.FileSystemUtils.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;

namespace Miberia.GenericScanner.Assessment
{
    public class GenericScanner : ICodeProcessorWorker
    {
        /// <summary>
        /// Reported through ProgressDescriptor; it combines a preprocessor entry with one entry for
        /// each analyzer present at construction time.
        /// </summary>
        private readonly CompoundProgressDescriptor mainProgressDescriptor;
        private readonly SingleProgressDescriptor scopeValidationProgressDescriptor;
        /// <summary>
        /// Extensions the generic analyzer is told to skip; they are handed to it once, in
        /// GetAnalyzers.
        /// </summary>
        private readonly ISet<string> extensionsThatMustBeIgnored;

        public GenericScanner(ISet<string> extensionsThatMustBeIgnored = null)
        {
            // A null argument becomes an empty set, so the analyzer is always given a set.
            this.extensionsThatMustBeIgnored = extensionsThatMustBeIgnored ?? new SortedSet<string>();
            TotalFiles = 0;
            RootFolderDescriptors = new List<RootDirectoryDescriptor>();
            FileSystem = Miberia.Common.Utils.FileSystemUtils.FileSystem.CreateInstance();
            // FileSystem and the ignore set must be assigned before this call, because
            // GetAnalyzers passes both to the new analyzer; moving this line earlier would hand it
            // a null file system.
            Analyzers = GetAnalyzers();

            var preprocessorDescriptor = new SingleProgressDescriptor("Preprocessor");
            var subProgressDescriptors = new List<SubProgressDescriptor>();
            // The preprocessor entry is registered with 2 and each analyzer entry with 5 as the
            // first SubProgressDescriptor argument; with the default single analyzer the compound
            // has two entries.
            subProgressDescriptors.Add(new SubProgressDescriptor(2, preprocessorDescriptor));

            foreach (IAnalyzer analyzer in Analyzers)
            {
                // The compound is fixed here, so analyzers assigned to Analyzers later get no
                // entry in it.
                subProgressDescriptors.Add(new SubProgressDescriptor(5, analyzer.ProgressDescriptor));
            }

            mainProgressDescriptor = new CompoundProgressDescriptor("Rapid Scanner", subProgressDescriptors);
            scopeValidationProgressDescriptor = new SingleProgressDescriptor("Scope Validation");
        }
        public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters)
        {
            // Parameters are not inspected; the step only marks its progress as Working and
            // returns a new result, and MustValidateScope reports false.
            scopeValidationProgressDescriptor.UpdateState(ProgressStatus.Working);
            return new Snowflake.GenericScanner.Assessment.ScopeValidationResult();
        }

        #region Properties

        public string Name => "GenericScanner";

        public IEnumerable<string> SupportedExtensions => new List<string>() { ".*" };

        public IProgressDescriptor ProgressDescriptor => mainProgressDescriptor;

        public IProgressDescriptor ScopeValidationProgressDescriptor => scopeValidationProgressDescriptor;

        public ILogger Logger { get; set; }

        public bool MustValidateScope => false;

        public IEnumerable<IAnalyzer> Analyzers { get; set; }

        public int TotalFiles { get; private set; }

        public List<RootDirectoryDescriptor> RootFolderDescriptors { get; private set; }

        public IFileSystem FileSystem { get; set; }

        public string InputDirectory { get; set; }

        public Dictionary<string, IEnumerable<string>> FilesInventory { get; set; }

        public string TempDirectory { get; set; }

        public string OutputDirectory { get; set; }

        #endregion

        public void Cancel()
        {
        }

        public CodeProcessorExecutionResult Execute(WorkerExecutionParameters workerExecutionParameters, ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader)
        {
            try
            {
                SetCodeModelWriter(codeModelWriter);
                SetUp(workerExecutionParameters);
                RunAssessment();
                // The writer is disposed after every analyzer has run and before the summary is
                // read through the reader; the null-conditional covers a missing writer.
                codeModelWriter?.Dispose();

                // Only a Canceled progress status yields Failed here; a run where SetUp or
                // RunAssessment logged errors still reports Success with its additional data.
                return ProgressDescriptor.Status == ProgressStatus.Canceled
                 ? new CodeProcessorExecutionResult(this, new ExecutionStatus(FinalResult.Failed))
                 : new CodeProcessorExecutionResult(
                     this,
                     new ExecutionStatus(FinalResult.Success),
                     GenerateAdditionalExecutionData(codeModelReader)
                 );
            }
            catch (Exception executionEx)
            {
                // Exceptions that escape are returned as a Failed result carrying the exception
                // instead of being rethrown.
                return new CodeProcessorExecutionResult(this, new ExecutionStatus(FinalResult.Failed, executionEx));
            }
        }

        private List<IAnalyzer> GetAnalyzers()
        {
            //return a list with one analyzer called generic
            return new List<IAnalyzer>() { new GenericAnalizer(FileSystem, extensionsThatMustBeIgnored) };
        }

        private void SetCodeModelWriter(ICodeModelWriter codeModelWriter)
        {
            foreach (var analyzer in Analyzers)
            {
                // Only GenericAnalizer instances receive the writer; other IAnalyzer
                // implementations in Analyzers are left untouched.
                if (analyzer is GenericAnalizer genericAnalyzer)
                {
                    genericAnalyzer.SetCodeModelWriter(codeModelWriter);
                }
            }
        }

        private void SetUp(WorkerExecutionParameters workerExecutionParameters)
        {
            try
            {
                // Each run counts its own input: a session runs the same scanner for each conversion.
                TotalFiles = 0;
                RootFolderDescriptors = new List<RootDirectoryDescriptor>();
                FilesInventory = CreateFilesInventory(workerExecutionParameters.InputPath);
                // A new random folder name under the system temp path on each run; the folder
                // itself is only created later by PreprocessInputFiles.
                TempDirectory = Path.Combine(Path.GetTempPath(), "NorriviaGS-" + Path.GetRandomFileName());

                foreach (IEnumerable<string> files in FilesInventory.Values)
                {
                    // Summing the extension groups counts each enumerated file exactly once.
                    TotalFiles += files.Count();
                }

                SetInputAndOutputPath(workerExecutionParameters);
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so Execute continues into RunAssessment with
                // whatever state was assigned before the failure.
                Logger?.LogError(ex, "A fatal exception ocurred while setting up the scanner.");
            }
        }

        private void SetInputAndOutputPath(WorkerExecutionParameters workerExecutionParameters)
        {
            InputDirectory = Path.GetFullPath(workerExecutionParameters.InputPath);

            // Only an existing input directory becomes a root for FileDescriptorsProvider;
            // otherwise RootFolderDescriptors stays empty and OutputDirectory is not reassigned
            // this run.
            if (FileSystem.DirectoryExists(InputDirectory))
            {
                RootFolderDescriptors.Add(new RootDirectoryDescriptor(InputDirectory, string.Empty));
                // For an output path of C:\out on Windows this gives C:\out\GenericScannerOutput.
                OutputDirectory = Path.Combine(Path.GetFullPath(workerExecutionParameters.OutputPath), "GenericScannerOutput");

                if (!FileSystem.DirectoryExists(OutputDirectory))
                {
                    FileSystem.CreateDirectory(OutputDirectory);
                }
            }
            else
            {
                Logger?.LogError("The specified input directory does not exist.");
            }
        }

        private Dictionary<string, IEnumerable<string>> CreateFilesInventory(string inputPath)
        {
            // Path.GetExtension keeps the case and returns "" for a name with no extension, and
            // the default key comparer is case-sensitive, so "a.sql", "b.SQL" and "README" produce
            // three keys: ".sql", ".SQL" and "".
            return FileSystem.EnumerateFiles(inputPath)
                        .GroupBy(file => Path.GetExtension(file))
                        .ToDictionary(group => group.Key, group => group.ToList().AsEnumerable());
        }

        private void RunAssessment()
        {
            Logger?.LogInfo("Assessment started.");
            // Only TryExecuteAnalyzers clears this flag, and only when ExecuteAnalyzers itself
            // throws.
            var analysisCompleted = true;

            // Each step has its own try, so the temporary folder is still cleaned up after a
            // failed preprocessing or analyzer run.
            TryPreprocessInputFiles();
            TryExecuteAnalyzers(ref analysisCompleted);
            TryCleanUpDirectories(analysisCompleted);

            Logger?.LogInfo("Assessment ended.");
        }

        private void TryPreprocessInputFiles()
        {
            try
            {
                // A zero count means SetUp found no files or failed before counting, so the input
                // directory is enumerated again; errors during that enumeration go to the logger
                // through the callback.
                if (TotalFiles == 0)
                {
                    var tempFiles = FileSystem.EnumerateFiles(InputDirectory, (message, e) =>
                    {
                        Logger?.LogError(e, message);
                    });

                    TotalFiles += tempFiles.Count();
                }

                PreprocessInputFiles();
            }
            catch (Exception ex)
            {
                // This catch also covers the recount above, not only the creation of the temporary
                // directory.
                Logger?.LogError(ex, "An exception ocurred at the creation of the temporal directory \n This problem will cause the final data to be incomplete, check the permission to write in the temporary folder of the system.");
            }
        }

        private void TryExecuteAnalyzers(ref bool analyzed)
        {
            try
            {
                ExecuteAnalyzers();
            }
            catch (Exception ex)
            {
                analyzed = false;
                Logger?.LogError(ex, "A fatal exception ocurred while running the generic analyzers \n The current output could be incomplete, corrupted or non existent.");
            }
        }

        private void TryCleanUpDirectories(bool analyzed)
        {
            try
            {
                CleanUpDirectories();
            }
            catch (Exception ex)
            {
                Logger?.LogWarning(ex, "An exception occured while cleaning the temporal directories generated.");
            }
        }

        private void PreprocessInputFiles()
        {
            FileSystem.CreateDirectory(TempDirectory);

            if (FileSystem.DirectoryExists(TempDirectory))
            {
                var tempFiles = FileSystem.EnumerateFiles(TempDirectory, (message, e) =>
                {
                    Logger?.LogError(e, message);
                });

                // The count later passed to the analyzers therefore includes the files in the
                // temporary folder as well as the input files.
                TotalFiles += tempFiles.Count();
            }
        }

        private void ExecuteAnalyzers()
        {
            Logger?.LogInfo("Starting analyzers");

            foreach (IAnalyzer analyzer in Analyzers)
            {
                try
                {
                    // GetFilesToAnalyze is called once per analyzer, so each analyzer receives its
                    // own enumeration of the root folders.
                    analyzer.ExecuteAnalysis(
                        TotalFiles,
                        new WorkingDirectoriesInfo(InputDirectory, TempDirectory, OutputDirectory),
                        FileDescriptorsProvider.GetFilesToAnalyze(RootFolderDescriptors, FileSystem, Logger),
                        Logger
                    );
                }
                catch (Exception ex)
                {
                    // A failing analyzer is logged and the loop moves on to the next one; this
                    // does not clear the completion flag.
                    Logger?.LogError(
                        ex,
                        $"An exception ocurred while running the following analyzer: {analyzer.AnalyzerName}. \n This problem will cause the final data to be incomplete."
                    );
                }
            }

            Logger?.LogInfo("All analyzers finished.");
        }

        private void CleanUpDirectories()
        {
            // The existence check avoids a delete when preprocessing never created the folder.
            if (FileSystem.DirectoryExists(TempDirectory))
            {
                FileSystem.DeleteDirectory(TempDirectory, true);
            }
        }

        [ExcludeFromCodeCoverage]
        private Dictionary<string, string> GenerateAdditionalExecutionData(ICodeModelReader codeModelReader)
        {
            // Every value in the returned map is a string: totals through ToString and nested
            // collections as JSON text from JsonConvert; a null reader gives an empty map.
            if (codeModelReader != null)
            {
                var summaryInfoGenerator = new SummaryInfoGenerator(codeModelReader);
                // The three per-technology maps are grouped under the keys files, kilobytes and
                // lines and serialized together as one JSON object.
                var statsByTechnology = new Dictionary<string, Dictionary<string, long>>
                {
                    { "files", summaryInfoGenerator.TopFilesByTechnology },
                    { "kilobytes", summaryInfoGenerator.TopKilobytesByTechnology },
                    { "lines", summaryInfoGenerator.TopLinesByTechnology },
                };

                return new Dictionary<string, string>
                {
                    { "totalFiles", summaryInfoGenerator.TotalFiles.ToString() },
                    { "totalKilobytes", summaryInfoGenerator.TotalKilobytes.ToString() },
                    { "totalLines", summaryInfoGenerator.TotalLines.ToString() },
                    { "totalTechnologies", summaryInfoGenerator.TotalTechnologies.ToString() },
                    { "fileCountsByExtension", JsonConvert.SerializeObject(summaryInfoGenerator.FileCountByExtension) },
                    { "statsByTechnology", JsonConvert.SerializeObject(statsByTechnology) },
                    { "binaryFilesStats", JsonConvert.SerializeObject(summaryInfoGenerator.BinaryFilesStats) },
                    { "unknownFilesStats", JsonConvert.SerializeObject(summaryInfoGenerator.UnknownFilesStats) },
                    { "contentFilesStats", JsonConvert.SerializeObject(summaryInfoGenerator.ContentFilesStats) },
                };
            }

            return new Dictionary<string, string>();
        }
    }
}
