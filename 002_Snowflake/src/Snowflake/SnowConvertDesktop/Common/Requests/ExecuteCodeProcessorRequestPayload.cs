/*
 * Request payload that names a code-processing session and the code model file, with factory
 * methods that open a reader and a writer on that same path. The writer records a ToolExecution
 * built from the worker's descriptor and this payload's SessionId, so SessionId must be set before
 * CreateCodeModelWriter is called.
 */
using System;
using Miberia.Common.AssessmentModel.Reader;
using Miberia.Common.AssessmentModel.Writer;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Requests
{
    [Serializable]
    public class ExecuteCodeProcessorRequestPayload
    {
        public Guid SessionId { get; set; }

        public string CodeModelPath { get; set; }

        public WorkerExecutionParameters WorkerExecutionParameters { get; set; }

        public ExecuteCodeProcessorRequestPayload(Guid sessionId, string codeModelPath, WorkerExecutionParameters workerExecutionParameters)
        {
            SessionId = sessionId;
            CodeModelPath = codeModelPath;
            WorkerExecutionParameters = workerExecutionParameters;
        }

        /// <summary>
        /// Builds a new reader on every call.
        /// </summary>
        public ICodeModelReader CreateCodeModelReader() => new CodeModelReader(CodeModelPath);

        public ICodeModelWriter CreateCodeModelWriter(ICodeProcessorWorker codeProcessorWorker) =>
            new CodeModelWriter(new ToolExecution(codeProcessorWorker.GetDescriptor(), SessionId), CodeModelPath, false);
    }
}
