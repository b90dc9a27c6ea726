/*
 * Copies files from the input tree to the output tree, limited to the extensions a subclass
 * supplies, and can also write an sfutils.py helper into the output root. ExecuteTask checks the
 * execution mode first, then writes sfutils.py if asked, then runs the copy. The copy builds
 * name-only exclusion lists from the ignore parameters and the checkpoint files, and passes them
 * to FilesHelper.CopyFilesRecursively. After that it copies the hidden files one at a time, unless
 * DirectoryToIgnore is active.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkCommon.Assessment.CheckpointFiles;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Configuration = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.CopyOtherFiles
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public abstract class CopyOtherFilesTaskBase : CustomTaskBase
    {
        [TaskParam(Required = true)]
        private string inputPath;

        [TaskParam(Required = true)]
        private string outputPath;

        [TaskParam(Required = true)]
        private ExecutionMode? ExecutionModeValue;

        [TaskParam(Required = true)]
        private HashSet<string> filesToIgnore;

        [TaskParam(Required = true)]
        private IImmutableSet<string> directoriesToIgnore;

        [TaskParam(Required = true)]
        private IImmutableSet<string> hiddenFiles;

        [TaskParam(Required = true)]
        private IImmutableSet<string> filesInHiddenDirectories;

        protected CopyOtherFilesTaskBase() : base("Copying other files")
        {
            // Points the shared static LoggerHelper at this task's logger, so helper code called
            // during the task logs through it.
            LoggerHelper.Logger = Logger;
        }

        protected abstract IImmutableSet<string> GetProcessedExtensions();

        public override bool ExecuteTask()
        {
            // A null mode still runs the task. Any mode other than CopyOtherFiles skips the work
            // and still reports success.
            if (ExecutionModeValue is not null and not ExecutionMode.CopyOtherFiles)
            {
                return true;
            }

            // ExtractDbcTask sets this flag when it finds at least one .dbc file under the input,
            // so inputs with dbc archives get the helper module in the output root.
            if (Configuration.EnableJupyterConversionManager.CreateSfutils)
            {
                var sfutilsTargetPath = Path.Combine(outputPath, "sfutils.py");
                GenerateSfutilsFile(sfutilsTargetPath);
            }

            CopyOtherFiles();

            return true;
        }

        private void CopyOtherFiles()
        {
            var fileSystem = new FileSystem();
            // Subclasses decide which extensions are included in the recursive copy.
            var extensionsToCopy = GetProcessedExtensions().ToList();
            // Only bare names are passed on, so each ignore path is cut to its last segment; for
            // example, "src/a/b.py" becomes "b.py".
            var filesToExclude = GetFilesToExclude(filesToIgnore, fileSystem)
                .Select(file => fileSystem.FileInfo.New(file).Name)
                .ToList();
            var directoriesToExclude = directoriesToIgnore.Select(directory => fileSystem.DirectoryInfo.New(directory).Name).ToList();

            FilesHelper.CopyFilesRecursively(inputPath, outputPath, filesToExclude: filesToExclude, directoriesToExclude: directoriesToExclude, extensionsToInclude: extensionsToCopy);

            // When DirectoryToIgnore is active, neither the hidden files nor the files inside
            // hidden folders are copied.
            if (DirectoryToIgnore.IsActive)
            {
                return;
            }

            // Union drops a path that is listed in both sets, so that file is copied once.
            var files = hiddenFiles.Union(filesInHiddenDirectories).ToList();
            foreach (var hiddenFile in files.Select(file => fileSystem.FileInfo.New(file)))
            {
                // The output folder is derived from the path relative to the input root; a
                // null directory name passes null on.
                var receiver = hiddenFile.DirectoryName is null ? null : Path.Combine(outputPath, Path.GetRelativePath(inputPath, hiddenFile.DirectoryName));
                FilesHelper.CopyFile(hiddenFile, receiver, deleteSourceFile: false);
            }
        }
        
        private void GenerateSfutilsFile(string targetPath)
        {
            // An sfutils.py that already exists in the output is kept, not overwritten.
            if (File.Exists(targetPath))
            {
                return;
            }

            var assemblyName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
            // The resource is found by its name suffix, ignoring case, and the first match is
            // used.
            var sfUtilsResourceFileName = System.Reflection.Assembly.GetExecutingAssembly()
                .GetManifestResourceNames()
                .FirstOrDefault(resource => resource.EndsWith("sfutils.py", StringComparison.OrdinalIgnoreCase));
            AssembliesHelper.CopyResourceFile(sfUtilsResourceFileName, targetPath, assemblyName);
        }

        private HashSet<string> GetFilesToExclude(HashSet<string> filesToIgnore, IFileSystem fileSystem)
        {
            // Works on a copy, so the task's filesToIgnore parameter is left unchanged.
            var filesToExclude = new HashSet<string>(filesToIgnore);
            // Notebooks that DbxExportedCodeUtils recognizes as exported code are taken out of the
            // ignore set, so they are copied even when listed as ignored.
            filesToExclude.RemoveWhere(filePath => DbxExportedCodeUtils.IsExportedCodeNotebook(filePath));
            var checkpointsFilesToIgnore = CheckpointsJsonToExclude(fileSystem);
            filesToExclude.UnionWith(checkpointsFilesToIgnore);
            return filesToExclude;
        }

        /// <summary>
        /// Gets the checkpoint files to exclude from the copy: the tool's own checkpoints file,
        /// and the checkpoints json of the source when it carries the Snowflake json tag.
        /// </summary>
        /// <param name="fileSystem">The file system</param>
        /// <returns>The checkpoint files to exclude</returns>
        private HashSet<string> CheckpointsJsonToExclude(IFileSystem fileSystem)
        {
            // The tool's own checkpoints file is excluded in every case.
            var filesToExclude = new HashSet<string>
            {
                "checkpoints_SMA.json"
            };

            // Only the checkpoints.json at the root of inputPath is examined.
            var hasChekpointJson = CheckpointsHelper.IsSnowflakeGeneratedJson(
                fileSystem.Path.Combine(inputPath, "checkpoints.json"),
                Logger,
                fileSystem);

            if (hasChekpointJson)
            {
                filesToExclude.Add("checkpoints.json");
            }

            return filesToExclude;
        }
    }
}
