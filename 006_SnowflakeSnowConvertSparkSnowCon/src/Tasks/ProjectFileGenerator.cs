/*
 * Finds build.gradle, build.sbt and pom.xml files anywhere under the input folder. Each match is
 * handed to a matching processor along with a destination path under the output folder and the
 * dependency names to add and remove. Each file is registered as a build-automation project before
 * it is processed; when none is found, a project-file-not-found issue is registered instead.
 * ProjectId is threaded through the processors: each receives the current value and leaves its own
 * afterwards. Any exception ends the loop and is only logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Zenletia.Common;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using TextWriter = System.IO.TextWriter;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    public class ProjectFileGenerator
    {
        private readonly string inputPath;

        private readonly string outputPath;

        private readonly IFileSystem fileSystem;

        private readonly ILogger logger;

        private readonly string[] dependenciesToAdd;

        private readonly string[] dependenciesToRemove;

        public ProjectFileGenerator(string projectId, string inputPath,
            string outputPath, IFileSystem fileSystem, string[] dependenciesToAdd, string[] dependenciesToRemove,
            ILogger logger)
        {
            ProjectId = projectId;
            this.inputPath = inputPath;
            this.outputPath = outputPath;
            this.fileSystem = fileSystem;
            this.dependenciesToAdd = dependenciesToAdd;
            this.dependenciesToRemove = dependenciesToRemove;
            this.logger = logger;
        }

        /// <summary>
        /// Starts as the constructor value and is replaced after each processed project file, so
        /// after Generate it holds the value left by the last processor.
        /// </summary>
        public string ProjectId { get; private set; }

        /// <summary>
        /// Names are matched without regard to case, and GetProjectFileProcessor lowers the name
        /// before its switch, so a name like "POM.xml" gets the same processor as "pom.xml".
        /// </summary>
        private static ImmutableHashSet<string> ProjectFileList =>
            ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, "build.gradle", "build.sbt",
                "pom.xml");

        public void Generate(ICodeModelWriter codeModelWriter, IAssessmentContext assessmentContext)
        {
            try
            {
                var projectConfigurationPath = GetProjectConfigurationPath();
                // The sequence is lazy, so Any walks the directory once and the loop below walks
                // it again.
                if (!projectConfigurationPath.Any())
                {
                    ReportProjectFileNotFound(codeModelWriter, assessmentContext);
                    return;
                }

                // Creates the output folder if it is missing; subfolders for each file are created
                // inside the loop.
                var destinyDirectory = GenerateDestinyDirectory();

                // Every match is written under the output folder at its path relative to the
                // input folder, so build files with the same name in different subfolders stay
                // apart.
                foreach (var originalProjectFileFullPath in projectConfigurationPath)
                {
                    var originalProjectFile = fileSystem.FileInfo.New(originalProjectFileFullPath);
                    var originalProjectFileFullName = originalProjectFile.FullName;
                    var originalProjectName = originalProjectFile.Name;
                    // For inputPath "/in" and file "/in/app/pom.xml" this yields "app/pom.xml",
                    // which is written under the output folder as "app/pom.xml".
                    var relativeProjectFilePath = Path.GetRelativePath(inputPath, originalProjectFileFullName);
                    var destinyProjectFileFullPath = Path.Combine(destinyDirectory.FullName, relativeProjectFilePath);
                    fileSystem.Directory.CreateDirectory(Path.GetDirectoryName(destinyProjectFileFullPath));
                    // Never null here, because only names that pass the case-insensitive
                    // IsProjectFile check reach this point, and each of them lowers to one of the
                    // three switch cases.
                    var projectFileProcessor =
                        GetProjectFileProcessor(originalProjectName, codeModelWriter, assessmentContext);

                    // Registered as supported and successful before processing, whatever the
                    // processor then does.
                    codeModelWriter.AddProject(originalProjectFileFullName, originalProjectName,
                        ProjectKind.BuildAutomation, SupportedStatus.Supported, ProcessedStatus.Success);

                    // Only the last segment of inputPath is used as the input name.
                    var inputName = fileSystem.FileInfo.New(inputPath).Name;
                    var trimedFileName = PathsHelper.TrimStartPath(originalProjectFileFullName, inputPath);

                    projectFileProcessor.ProcessProjectFile(originalProjectFileFullName,
                        destinyProjectFileFullPath, ProjectId, inputName, trimedFileName);
                    // The next file's processor receives this value, so the IDs chain through the
                    // files in enumeration order.
                    ProjectId = projectFileProcessor.ProjectId;
                }
            }
            catch (Exception e)
            {
                // Logged at information level and swallowed; files already processed before the
                // exception keep their output.
                logger.LogInformation("An error occurred during project file generation: {0}", e.Message);
            }
        }

        private IDirectoryInfo GenerateDestinyDirectory()
        {
            // Path.Combine with a single argument returns outputPath unchanged.
            var destinyDirectoryPath = fileSystem.Path.Combine(outputPath);
            return fileSystem.Directory.CreateDirectory(destinyDirectoryPath);
        }

        private IEnumerable<string> GetProjectConfigurationPath()
        {
            // Searches every subfolder; "*.*" lets all names through, and IsProjectFile does the
            // filtering.
            var directoryFiles = fileSystem.Directory.GetFiles(
                inputPath,
                "*.*",
                SearchOption.AllDirectories
            );

            foreach (var file in directoryFiles)
            {
                var fileInfo =
                    fileSystem.FileInfo.New(file);
                if (IsProjectFile(fileInfo.Name))
                {
                    yield return file;
                }
            }
        }

        private BaseProjectFileProcessor GetProjectFileProcessor(string fileName,
            ICodeModelWriter codeModelWriter, IAssessmentContext assessmentContext)
        {
            // Lowering the name lets mixed-case names such as "Build.SBT" reach the lower-case
            // cases.
            return fileName.ToLowerInvariant() switch
            {
                "build.gradle" =>
                    new GradleFileProcessor(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext,
                        codeModelWriter),
                "build.sbt" =>
                    new SbtFileProcessor(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext,
                        codeModelWriter),
                "pom.xml" =>
                    new MavenFileProcessor(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext,
                        codeModelWriter),
                _ => null
            };
        }

        private void ReportProjectFileNotFound(ICodeModelWriter codeModelWriter, IAssessmentContext assessmentContext)
        {
            var pySclTasksContext = new PySclTasksContext(codeModelWriter, assessmentContext, logger, new SparkCommon.Issues.EwiCatalog());
            // Reported with a null file, since the issue concerns the project as a whole rather
            // than any single file.
            pySclTasksContext.IssueManager.GetAndRegisterIssue(
                SclIssueResources.GetInstance().ProjectFileNotFoundIssueCode,
                ProjectId,
                null,
                true
            );
        }

        private bool IsProjectFile(string fileName)
        {
            // Only the file name is compared, so a build file at any depth matches.
            return ProjectFileList.Contains(fileName);
        }
    }
}
