// Written for this build: the first commit's program hosts one processor behind the pipe, while the controller's
// Python engine type carries both PySpark and Scala Spark inputs (079's python and scala platforms). This one hands
// an input holding Scala sources to 071's SparkSnowCodeProcessor and any other input to 110's PythonCodeProcessor.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;

namespace SparkSnowRunner
{
    /// <summary>
    /// Forwards the ICodeProcessor members to one of two processors: scala when the input holds
    /// Scala sources, python otherwise.
    /// </summary>
    public class SparkOrPythonCodeProcessor(ICodeProcessor scala, ICodeProcessor python) : ICodeProcessor
    {
        /// <summary>
        /// Starts as python and is reassigned by every Pick, so members read through active reflect
        /// the last path checked; before any Pick they use python.
        /// </summary>
        private ICodeProcessor active = python;

        /// <summary>
        /// A directory counts as Scala when any *.scala file lies anywhere below it; a file path
        /// only when its extension equals ".scala" exactly, so "A.SCALA" goes to python.
        /// </summary>
        private ICodeProcessor Pick(string inputPath) =>
            active = (Directory.Exists(inputPath)
                ? Directory.EnumerateFiles(inputPath, "*.scala", SearchOption.AllDirectories).Any()
                : Path.GetExtension(inputPath) == ".scala") ? scala : python;

        public string Name => active.Name;

        public ILogger Logger
        {
            get => active.Logger;
            // Setters reach both processors, so whichever one Pick chooses later already holds the
            // value; the getter reads only the active one.
            set { scala.Logger = value; python.Logger = value; }
        }

        public bool RequiresLicense => active.RequiresLicense;

        public bool IsAssessmentAutomaticallyUploaded
        {
            get => active.IsAssessmentAutomaticallyUploaded;
            set { scala.IsAssessmentAutomaticallyUploaded = value; python.IsAssessmentAutomaticallyUploaded = value; }
        }

        /// <summary>
        /// Union lists python's extensions first and drops those both processors share.
        /// </summary>
        public IEnumerable<string> SupportedExtensions => python.SupportedExtensions.Union(scala.SupportedExtensions);

        public IProgressDescriptor ProgressDescriptor => active.ProgressDescriptor;

        public IProgressDescriptor ScopeValidationProgressDescriptor => active.ScopeValidationProgressDescriptor;

        public bool MustValidateScope => active.MustValidateScope;

        public CodeDescriptor GetCodeDescriptor(string inputFolder) => Pick(inputFolder).GetCodeDescriptor(inputFolder);

        public bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string errorMessage) =>
            Pick(productExecutionParameters.InputPath).ValidateParameters(productExecutionParameters, ref errorMessage);

        public CodeProcessorExecutionResult Execute(WorkerExecutionParameters workerExecutionParameters, ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader) =>
            Pick(workerExecutionParameters.InputPath).Execute(workerExecutionParameters, codeModelWriter, codeModelReader);

        /// <summary>
        /// ValidateScope and Cancel do not call Pick, so they go to the processor chosen by the
        /// most recent Pick.
        /// </summary>
        public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters) => active.ValidateScope(workerExecutionParameters);

        public void Cancel() => active.Cancel();
    }
}
