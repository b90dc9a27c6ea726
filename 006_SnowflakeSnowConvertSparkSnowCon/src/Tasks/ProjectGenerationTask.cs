/*
 * Generates a project file for the converted output, and only in assessment mode. ExecuteTask
 * hands the input and output paths, the dependencies to add and remove, the current project id and
 * the logger to a ProjectFileGenerator. It then calls Generate with the optional code model writer
 * and the assessment context, and keeps the project id the generator ends with. A static helper
 * separately builds the file patterns to exclude from a project: the ".wsp" entry and the fully
 * and partially supported extensions, minus the supported project configuration extensions.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Tasks.TransformationTask;
using Snowflake.SnowConvert.SparkSnow.Common;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class ProjectGenerationTask : CustomTaskBase
    {
        [TaskParam]
        private ICodeModelWriter? codeModelWriter;

        [TaskParam(Required = true)]
        private string[] dependenciesToAdd = null!;

        [TaskParam(Required = true)]
        private string[] dependenciesToRemove = null!;

        [TaskParam(Required = true)]
        private ExecutionMode? ExecutionModeValue;

        [TaskParam(Required = true)]
        private string inputPath = null!;

        [TaskParam(Required = true)]
        private string outputPath = null!;

        private readonly IAssessmentContext assessmentContext;

        private readonly IFileSystem fileSystem;

        public ProjectGenerationTask(IFileSystem fileSystem, IAssessmentContext assessmentContext) : base("Generating project")
        {
            this.fileSystem = fileSystem;
            this.assessmentContext = assessmentContext;
        }

        /// <summary>
        /// Union drops duplicate extensions. Except runs last, so a project configuration extension
        /// stays out even if it is also in a supported list. Each remaining extension becomes a
        /// glob, so ".wsp" turns into "*.wsp". ToArray evaluates the query once, and callers get a
        /// fixed array.
        /// </summary>
        public static IEnumerable<string> GetDefaultExcludedProjectFiles()
        {
            string[] PROJECT_CONFIGURATION_FILES =
            [
                ".wsp",
            ];
            SclFileNameExtensions fileNameExtensions = new SclFileNameExtensions();
            var excludedExtensions = PROJECT_CONFIGURATION_FILES
                .Union(fileNameExtensions.FullSupportedExtensions)
                .Union(fileNameExtensions.PartialSupportedExtensions)
                .Except(fileNameExtensions.SupportedProjectConfigurationExtensions);
            return excludedExtensions.Select((e) => $"*{e}").ToArray();
        }

        public override bool ExecuteTask()
        {
            // ExecutionModeValue is a required parameter. If it were still null, reading Value
            // would throw InvalidOperationException. Any mode other than Assessment skips
            // generation.
            if (ExecutionModeValue!.Value.Equals(ExecutionMode.Assessment))
            {
                // The generator is seeded with the task's current projectId so that it can build
                // on it or replace it.
                var projectFileGenerator = new ProjectFileGenerator(projectId, inputPath, outputPath, fileSystem, dependenciesToAdd, dependenciesToRemove, Logger);
                projectFileGenerator.Generate(codeModelWriter, assessmentContext);
                // We update the Project Identifier with the new one generated, so it can be returned.
                projectId = projectFileGenerator.ProjectId;
            }
            // The task returns true whether or not generation ran. A failure inside Generate
            // surfaces as an exception, not as false.
            return true;
        }
    }
}
