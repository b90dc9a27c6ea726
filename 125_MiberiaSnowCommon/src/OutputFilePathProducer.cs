using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Linq;

namespace Miberia.Snow.Common
{
    [Export(typeof(IOutputFilePathProducer))]
    [Export(typeof(IConvertedFileNameResolver))]
    public class OutputFilePathProducer : IOutputFilePathProducer, IConvertedFileNameResolver
    {
        private const string PythonExtension = "py";
        private const string SqlExtension = "sql";
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;
        private readonly IFileDefinition fileDefinition;
        private readonly bool toPython;
        private readonly IMigrationDataService migrationDataService;
        private string resolvedInputPath;

        [ImportingConstructor]
        public OutputFilePathProducer(
            IAssessmentConfigurationProvider configurationProvider,
            IFileSystem fileSystem,
            ILogger logger,
            [Import("BteqTargetLanguage")] TargetLanguages bteqTargetLanguage,
            IMigrationDataService migrationDataService)
        {
            if (configurationProvider?.Configuration?.FileDefinition == null)
            {
                // The file definition is required by every name and path computation, so
                // construction fails early without it.
                throw new ArgumentNullException(nameof(configurationProvider));
            }
            this.fileSystem = fileSystem;
            this.logger = logger;
            fileDefinition = configurationProvider.Configuration.FileDefinition;
            // BTEQ conversion to Python changes the extension of SQL-kind outputs to .py.
            toPython = bteqTargetLanguage == TargetLanguages.Python;
            this.migrationDataService = migrationDataService;
            FilesCopiedToOutput = [];
        }

        public ConcurrentBag<string> FilesCopiedToOutput { get; }

        private static readonly object ReadmeCopyLock = new();

        /// <summary>
        /// True when the engine is running in artifacts mode — that is, work is
        /// redirected to a separate folder via <see cref="IMigrationDataService.ArtifactsPath"/>.
        /// </summary>
        private bool IsArtifactsMode => !string.IsNullOrEmpty(migrationDataService.ArtifactsPath);

        public void CopyReadmeToOutput()
        {
            var executionDirectory = fileSystem.Path.GetExecutionDirectory();
            try
            {
                // An ETL run's conversions serialize side by side; the copies take turns at the one destination.
                lock (ReadmeCopyLock)
                {
                    fileSystem.File.Copy(fileSystem.Path.Combine(executionDirectory, "readme.md"), fileSystem.Path.Combine(migrationDataService.OutputPath, "readme.md"), overwrite: true);
                }
            }
            catch (Exception e)
            {
                logger.LogCritical("Unable to copy readme.md to the output path: {0}", e.Message);
            }
        }

        public string GetOutputDirectoryName(string fileName)
        {
            var relativePath = GetRelativeSubPath(fileName);
            // Artifacts mode nests output under the file name, "deterministic" and the session
            // timestamp so runs do not overwrite each other. Either path is created before it is
            // returned.
            var directory = IsArtifactsMode
                ? fileSystem.Path.Combine(migrationDataService.ArtifactsPath, relativePath, fileSystem.Path.GetFileNameWithoutExtension(fileName), "deterministic", migrationDataService.SessionTimestamp)
                : fileSystem.Path.Combine(migrationDataService.OutputPath, relativePath);
            fileSystem.Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Copies a written output file from the artifacts directory to the output directory,
        /// preserving the directory structure relative to the input path.
        /// This is only needed when artifacts mode is enabled, where the primary output
        /// is written to a separate artifacts folder.
        /// </summary>
        public void EnsureOutputCopy(string writtenFilePath, string inputFileName)
        {
            if (!IsArtifactsMode)
            {
                return;
            }
            try
            {
                var outputPath = GetWorkingDirectoryPath(inputFileName);
                fileSystem.Directory.CreateDirectory(fileSystem.Path.GetDirectoryName(outputPath)!);
                // Checked before the copy, because the copy creates the file; only files new to
                // the output are recorded.
                var fileExisted = fileSystem.File.Exists(outputPath);
                fileSystem.File.Copy(writtenFilePath, outputPath, overwrite: true);
                if (!fileExisted)
                {
                    FilesCopiedToOutput.Add(outputPath);
                }
            }
            catch (Exception ex)
            {
                // A failed copy is only a warning; the artifacts copy is still there.
                logger.LogWarning("Unable to copy output file to the working directory: {0}", ex.Message);
            }
        }

        public string GetOutputPath(string fileName)
        {
            var directory = GetOutputDirectoryName(fileName);
            var outputFileName = GetOutputFileName(fileName);
            return fileSystem.Path.Combine(directory, outputFileName);
        }

        /// <summary>
        /// Returns the path in the output directory that mirrors the source-directory
        /// structure. Used when artifacts mode is enabled and files must live in both
        /// the artifacts folder (diagnostics) and the output folder (compilable code).
        /// </summary>
        public string GetWorkingDirectoryPath(string fileName)
        {
            if (!IsArtifactsMode)
            {
                return GetOutputPath(fileName);
            }
            var relativePath = GetRelativeSubPath(fileName);
            // An empty working directory falls back to the output path.
            var workingBasePath = !string.IsNullOrEmpty(migrationDataService.WorkingDirectory)
                ? migrationDataService.WorkingDirectory
                : migrationDataService.OutputPath;
            var directory = fileSystem.Path.Combine(workingBasePath, relativePath);
            var outputFileName = GetOutputFileName(fileName);
            return fileSystem.Path.Combine(directory, outputFileName);
        }

        public string GetOutputPath(params string[] pathParts)
        {
            var basePath = IsArtifactsMode ? migrationDataService.ArtifactsPath : migrationDataService.OutputPath;
            var parts = pathParts.ToList();
            parts.Insert(0, basePath);
            // Later parts that are rooted replace the base path, following Path.Combine rules.
            return fileSystem.Path.Combine([.. parts]);
        }

        public string GetOutputFileName(string currentFilePath)
        {
            var fileExtension = fileDefinition.GetFileExtension(currentFilePath);
            if (fileExtension.GetKind() == FileKind.Script)
            {
                var fileNameWithoutExtension = fileSystem.Path.GetFileNameWithoutExtension(currentFilePath);
                var extension = toPython ? PythonExtension : SqlExtension;
                // The source extension stays in the name to keep outputs from differently typed
                // inputs apart, e.g. a.bteq becomes a_bteq.sql or a_bteq.py.
                return $"{fileNameWithoutExtension}_{fileExtension}.{extension}";
            }
            var actualFileExtension = fileSystem.Path.GetExtension(currentFilePath);
            if (actualFileExtension.Equals(".hql", StringComparison.OrdinalIgnoreCase) || actualFileExtension.Equals(".json", StringComparison.OrdinalIgnoreCase))
            {
                // HQL and JSON inputs are written as .sql; every other file keeps its name.
                return fileSystem.Path.GetFileNameWithoutExtension(currentFilePath) + ".sql";
            }
            return fileSystem.Path.GetFileName(currentFilePath);
        }

        private string GetRelativeSubPath(string fileName)
        {
            // `migrationDataService.InputPath` is a FILE path when the user targets a
            // single file (e.g. `-i C:\\src\\view.bteq`). Iterating that path on a file
            // produces nonsense (`C:\\src\\view.bteq\\46f1…`), so resolve to the parent
            // directory once before any further work.
            resolvedInputPath ??= ResolveInputDirectory();
            var inputDirectoryFullPath = fileSystem.Path.GetFullPath(resolvedInputPath);
            if (inputDirectoryFullPath.Length > (fileSystem.Path.GetPathRoot(inputDirectoryFullPath)?.Length ?? 0))
            {
                inputDirectoryFullPath = inputDirectoryFullPath.TrimEnd(fileSystem.Path.DirectorySeparatorChar, fileSystem.Path.AltDirectorySeparatorChar);
            }
            // Plain text removal of the input directory; the file path must be in the same
            // full-path form for it to match.
            var relativePath = fileSystem.Path.GetDirectoryName(fileName)!.Replace(inputDirectoryFullPath, string.Empty).TrimStart(fileSystem.Path.DirectorySeparatorChar);
            if (string.IsNullOrEmpty(relativePath))
            {
                var fileExtension = fileDefinition.GetFileExtension(fileName);
                if (fileExtension.GetKind() == FileKind.Script)
                {
                    // Files directly in the input folder go under a folder named after their
                    // script kind rather than the output root.
                    return fileExtension.GetName();
                }
            }
            return relativePath;
        }

        /// <summary>
        /// Returns the directory used as the base for relative-path computation.
        /// If the user's input resolves to a file on disk we return its containing
        /// directory; when input is already a directory (or nothing is on disk yet)
        /// the configured path is returned unchanged.
        /// </summary>
        private string ResolveInputDirectory()
        {
            var inputPath = migrationDataService.InputPath;
            // Only an existing file is replaced by its parent; a missing path is taken as a
            // directory.
            return fileSystem.File.Exists(inputPath) ? fileSystem.Path.GetDirectoryName(inputPath) : inputPath;
        }
    }
}
