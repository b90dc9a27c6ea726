/*
 * Task step that regenerates a Scala project's build file in the output folder. It does nothing
 * when told there are no Scala sources or when the execution mode is not Full. Otherwise it wires
 * a project file detector, a processor factory fed with the configured lists of dependencies to
 * add and remove, and a generator over the input and output paths. It then runs the generator and
 * keeps the project id that comes back. It reports success in every case.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.PythonSnow.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class ProjectGenerationTask : CustomTaskBase
    {
        private readonly IAssessmentContext assessmentContext;
        private readonly IFileSystem fileSystem;

        [TaskParam]
        ICodeModelWriter codeModelWriter;                               // Optional
        [TaskParam(Required = true)]
        ExecutionMode? ExecutionModeValue;
        [TaskParam(Required = true)]
        string inputPath;
        [TaskParam(Required = true)]
        string outputPath;
        [TaskParam(Required = true)]
        private bool? hasScalaSourceCodeFiles;
        [TaskParam(Required = true)]
        IEwiCatalog ewiCatalog;

        public ProjectGenerationTask(IFileSystem fileSystem, IAssessmentContext assessmentContext) : base("Generating project")
        {
            this.fileSystem = fileSystem;
            this.assessmentContext = assessmentContext;
        }

        public override bool ExecuteTask()
        {
            // A null flag counts as true, so the step proceeds unless the flag is explicitly
            // false.
            if (!(hasScalaSourceCodeFiles ?? true)) return true;
            if (ExecutionModeValue.Value.Equals(ExecutionMode.Full))
            {
                var projectFileDetector = new ProjectFileDetector(this.fileSystem);
                var projectFileProcessorFactory = new ProjectFileProcessorFactory(
                    SparkSnowConfiguration.DependenciesToAdd,
                    SparkSnowConfiguration.DependenciesToRemove,
                    this.Logger
                );
                var projectFileGenerator = new ProjectFileGenerator(
                    inputPath, 
                    outputPath, 
                    this.fileSystem,
                    projectFileDetector,
                    projectFileProcessorFactory,
                    this.Logger
                );

                var projectGenerationResult = projectFileGenerator
                    .Generate(projectId, codeModelWriter, assessmentContext, ewiCatalog, issueManager);
                // The task's projectId is overwritten with the id the generator derived, for
                // example from the build file's group or name.
                projectId = projectGenerationResult.FinalProjectId;
            }
            return true;
        }
    }
}
