/*
 * Closes a conversion run. It marks the write-results progress as started before executing,
 * records the elapsed time from initialTime to the current local time on the shared report
 * calculator, asks it to compute the conversion speed, and removes the input.wsp workspace file.
 */
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System;
using Miberia.Common.Utils.Progress;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class ConversionEndTask : SparkCommon.Tasks.CustomTaskBase
    {
        [TaskParam(Required = false)]
        private AssessmentManager assessmentManager;

        [TaskParam(Required = true)]
        private readonly DateTime? initialTime;

        [TaskParam(Required = true)]
        private readonly ITaskParams taskParams;

        [TaskParam(Required = true)]
        private readonly SingleProgressDescriptor writeResultsProgressDescriptor;

        public ConversionEndTask()
            : base("Conversion end")
        {
        }


        /// <inheritdoc />
        protected override Task<bool> BeforeExecuteAsync()
        {
            // Progress is set to started before the base's own pre-execution step runs.
            writeResultsProgressDescriptor.UpdateState(ProgressStatus.Started);
            return base.BeforeExecuteAsync();
        }

        /// <inheritdoc />
        public override bool ExecuteTask()
        {
            var timeEnd = DateTime.Now;
            // Time is computed before speed, both on the same singleton calculator; initialTime is
            // nullable and is passed on as is.
            AssessmentReportInformationCalculator.Instance.ComputeConversionTime(initialTime, timeEnd);
            AssessmentReportInformationCalculator.Instance.ComputeConversionSpeed();
            DeleteWorkspaceFile();
            return true;
        }

        private void DeleteWorkspaceFile()
        {
            // When the input path is a file rather than a directory, its parent is taken;
            // e.g. "a/b/x.scala" gives "a/b", and a path with no folder part the current directory.
            var workspacePath = Directory.Exists(taskParams.InputPath) ? taskParams.InputPath : Path.GetDirectoryName(taskParams.InputPath) ?? string.Empty;
            // The workspace file is input.wsp directly inside the resolved folder, e.g.
            // "a/b/input.wsp" for the example above, and FilesHelper.DeleteFile performs the
            // removal.
            FilesHelper.DeleteFile(Path.Combine(workspacePath, "input.wsp"));
        }
    }
}
