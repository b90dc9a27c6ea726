/*
 * Closes a conversion run. It records conversion time and speed in the report calculator, deletes
 * the input workspace file, writes the UDF configuration to the output folder when a manager is
 * registered, and resets a Jupyter conversion flag. BeforeExecuteAsync first sets the
 * write-results progress to in progress.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.PythonSnow.Reports;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class ConversionEndTask : CustomTaskBase
    {
        [TaskParam(Required = false)]
        private AssessmentManager assessmentManager;

        /// <summary>
        /// The run's start time; ExecuteTask pairs it with the current time.
        /// </summary>
        [TaskParam(Required = true)]
        private readonly DateTime? initialTime;

        [TaskParam(Required = true)]
        private readonly ITaskParams taskParams;

        [TaskParam(Required = true)]
        private readonly SingleProgressDescriptor writeResultsProgressDescriptor;

        [TaskParam(Required = true)]
        private string outputPath;

        public ConversionEndTask() : base("Conversion end")
        {
        }

        protected override System.Threading.Tasks.Task<bool> BeforeExecuteAsync()
        {
            writeResultsProgressDescriptor.UpdateState(ProgressStatus.InProgress);
            return base.BeforeExecuteAsync();
        }

        public override bool ExecuteTask()
        {
            var finalTime = DateTime.Now;
            // Time is computed first and speed right after, both on the shared calculator
            // instance.
            AssessmentReportInformationCalculator.Instance.ComputeConversionTime(initialTime, finalTime);
            AssessmentReportInformationCalculator.Instance.ComputeConversionSpeed();
            DeleteWorkspaceFile();

            var fileSystem = new FileSystem();
            // The UDF manager is optional: when the container has no export for it, nothing is
            // serialized.
            var udfConfigurationManager = Container.GetExportedValueOrDefault<UdfManager>();
            udfConfigurationManager?.Serialize(fileSystem, outputPath);
            // A static flag, so setting it to false here carries over to later readers in the same
            // process.
            EnableJupyterConversionManager.CreateSfutils = false;
            // Returns true whenever the steps above complete without throwing.
            return true;
        }

        /// <summary>
        /// Deletes the workspace file.
        /// </summary>
        private void DeleteWorkspaceFile()
        {
            // When the input is a file, its parent folder is used; a path with no folder part
            // resolves to the current directory.
            var workspacePath = Directory.Exists(taskParams.InputPath) ? taskParams.InputPath : Path.GetDirectoryName(taskParams.InputPath) ?? string.Empty;
            // Example: an input path /proj/app.py that is not a directory gives /proj/input.wsp.
            var deleteFullName = Path.Combine(workspacePath, "input.wsp");
            FilesHelper.DeleteFile(deleteFullName);
        }
    }
}
