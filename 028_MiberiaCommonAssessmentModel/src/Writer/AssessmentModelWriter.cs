/*
 * Records an assessment run as .pam files in one output folder: a product session file, tool
 * execution rows and execution error rows. The constructor writes the session file at once and
 * opens the two row writers, which stay open until Dispose. CreateModelWriter registers code
 * processors by descriptor. Their error and finalize calls look up that entry and throw if it is
 * missing. Execution rows are written only in FinalizeControllerExecution, so each row holds
 * whatever state its execution has at that moment. SetLicenseId writes the session file again with
 * the new license.
 */
using Miberia.Common.AssessmentModel.Execution;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Utils.CsvUtils;
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.IO;

namespace Miberia.Common.AssessmentModel.Writer
{
    public class AssessmentModelWriter : IAssessmentModelWriter, IDisposable
    {
        /// <summary>
        /// Holds the controller's own execution. Errors from AddControllerError carry its
        /// ExecutionId.
        /// </summary>
        private readonly ToolExecution controllerExecution;
        /// <summary>
        /// Holds the code processor executions registered through CreateModelWriter, keyed by
        /// descriptor. It is concurrent so that different code processors can register and look up
        /// entries at the same time.
        /// </summary>
        private readonly ConcurrentDictionary<CodeProcessorDescriptor, ToolExecution> codeProcessorExecutions;
        private readonly string outputFolder;
        private bool disposedValue;

        private readonly CsvObjectWriter<ToolExecution> toolExecutionWriter;
        private readonly CsvObjectWriter<ExecutionError> executionErrorWriter;
        private readonly ProductSession productSession;

        public string Path => outputFolder;

        public AssessmentModelWriter(IController controller, ExecutionDataEnvironment environmentData, string folder)
        {
            controllerExecution = new ToolExecution(controller);
            codeProcessorExecutions = new ConcurrentDictionary<CodeProcessorDescriptor, ToolExecution>();
            outputFolder = folder;
            // The executing assembly's version is stored in the session as the controller version.
            string controllerVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            productSession = new ProductSession(environmentData, controllerVersion, "");

            // The session file is written before the row writers are created, so it exists even if
            // opening them fails.
            SerializeControllerSessionInfo(productSession);

            toolExecutionWriter = new CsvObjectWriter<ToolExecution>(System.IO.Path.Combine(outputFolder, "tool_executions" + ".pam"), new ToolExecutionConverter());
            executionErrorWriter = new CsvObjectWriter<ExecutionError>(System.IO.Path.Combine(outputFolder, "execution_errors" + ".pam"), new ExecutionErrorConverter());
        }

        public void AddCodeProcessorError(CodeProcessorDescriptor descriptor, string errorMessage, string exceptionType, string details)
        {
            // Only descriptors registered through CreateModelWriter are accepted. Any other
            // descriptor throws, so no error row is written without an execution id to link it to.
            if (codeProcessorExecutions.ContainsKey(descriptor))
            {
                var execution = codeProcessorExecutions[descriptor];
                ExecutionError error = new ExecutionError(execution.ExecutionId, errorMessage, exceptionType, details);
                SerializeExecutionError(error);
            }
            else
            {
                throw new InvalidOperationException("The code processor has not been added.");
            }
        }

        public void AddControllerError(string errorMessage, string exceptionType, string details)
        {
            ExecutionError error = new ExecutionError(controllerExecution.ExecutionId, errorMessage, exceptionType, details);
            SerializeExecutionError(error);
        }

        public ICodeModelWriter CreateModelWriter(CodeProcessorDescriptor descriptor, Guid executionId)
        {
            var execution = new ToolExecution(descriptor, executionId);
            // A repeated descriptor replaces the earlier entry, so errors, finalization and
            // serialization go to the newest execution.
            codeProcessorExecutions[descriptor] = execution;
            // Each code processor's model writer gets a subfolder named after the descriptor. For
            // example, a descriptor named "Parser" writes under outputFolder/Parser.
            execution.Model = new CodeModelWriter(execution, System.IO.Path.Combine(outputFolder, descriptor.Name), false);

            return execution.Model;
        }

        public void FinalizeCodeProcessorExecution(CodeProcessorDescriptor descriptor, ExecutionStatus executionStatus)
        {
            // Uses the same lookup rule as AddCodeProcessorError. Finalizing only updates the
            // execution in memory, and its row is written later by FinalizeControllerExecution.
            if (codeProcessorExecutions.ContainsKey(descriptor))
            {
                var execution = codeProcessorExecutions[descriptor];
                execution.Finalize(executionStatus);
            }
            else
            {
                throw new InvalidOperationException("The code processor has not been added.");
            }
        }

        public void FinalizeControllerExecution(ExecutionStatus executionStatus)
        {
            controllerExecution.Finalize(executionStatus);
            // The controller row is written first. The code processor rows follow in the
            // dictionary's enumeration order, which is not guaranteed.
            SerializeToolExecution(controllerExecution);

            foreach (var codeProcessorExecution in codeProcessorExecutions)
            {
                SerializeToolExecution(codeProcessorExecution.Value);
            }
        }

        public void SetLicenseId(string licenseId)
        {
            productSession.LicenseId = licenseId;
            // The session file is written again so it carries the license id set here.
            SerializeControllerSessionInfo(productSession);
        }

        private void SerializeToolExecution(ToolExecution execution)
        {
            toolExecutionWriter.WriteRow(execution);
        }

        private void SerializeExecutionError(ExecutionError error)
        {
            executionErrorWriter.WriteRow(error);
        }

        private void SerializeControllerSessionInfo(ProductSession controllerSession)
        {
            // Uses a short-lived writer, unlike the two row writers, because the session is
            // written whole each time: at construction and on every license change.
            using (CsvObjectWriter<ProductSession> setupProductSessionWriter =
                new CsvObjectWriter<ProductSession>(System.IO.Path.Combine(outputFolder, "product_session_info" + ".pam"), new ProductSessionConverter()))
            {
                setupProductSessionWriter.WriteRow(controllerSession);
            }
        }

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Disposes only the two row writers held in fields. The session writer is
                    // closed after each write.
                    toolExecutionWriter?.Dispose();
                    executionErrorWriter?.Dispose();
                }

                // Setting this flag makes later Dispose calls do nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
