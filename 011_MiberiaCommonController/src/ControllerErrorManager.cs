/*
 * Sends every controller or code processor error to both the controller monitor and the assessment
 * model writer, and counts each report. All reporting runs under one lock, so concurrent callers
 * are serialized and each report adds exactly one to the count. The public methods take either a
 * message or an exception; the exception forms pass exception.Message as the message and keep the
 * exception itself for its type name. The two private paths differ in how they handle a failing
 * writer or monitor.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Interfaces;
using System;

namespace Miberia.Common.Controller
{
    public class ControllerErrorManager
    {
        private readonly Interfaces.IControllerMonitor controllerMonitor;
        private readonly IAssessmentModelWriter assessmentModelWriter;

        private readonly object lockObject;
        /// <summary>
        /// Changed only while holding lockObject.
        /// </summary>
        private int errorCount;

        public ControllerErrorManager(Interfaces.IControllerMonitor controllerMonitor, IAssessmentModelWriter assessmentModelWriter)
        {
            this.controllerMonitor = controllerMonitor;
            this.assessmentModelWriter = assessmentModelWriter;
            this.lockObject = new object();
            this.errorCount = 0;
        }

        public int ErrorCount => errorCount;

        public void ReportControllerError(string codeProcessorExecutionId, string message, string details = null)
        {
            this.ReportControllerErrorOrException(codeProcessorExecutionId, message, details, null);
        }

        public void ReportControllerException(string codeProcessorExecutionId, Exception exception, string details = null)
        {
            // The exception must not be null, since its Message is read before anything is
            // reported.
            this.ReportControllerErrorOrException(codeProcessorExecutionId, exception.Message, details, exception);
        }

        public void ReportCodeProcessorError(string codeProcessorExecutionId,
            CodeProcessorDescriptor codeProcessorDescriptor,
            string message, string details = null)
        {
            this.ReportCodeProcessorErrorOrException(codeProcessorExecutionId, codeProcessorDescriptor, message, details, null);
        }

        public void ReportCodeProcessorException(string codeProcessorExecutionId,
            CodeProcessorDescriptor codeProcessorDescriptor,
            Exception exception, string details = null)
        {
            this.ReportCodeProcessorErrorOrException(codeProcessorExecutionId, codeProcessorDescriptor, exception.Message, details, exception);
        }

        private void ReportControllerErrorOrException(string codeProcessorExecutionId, string message, string details = null, Exception e = null)
        {
            lock (lockObject)
            {
                // When no exception is given, a non-empty message is wrapped in a new Exception; a
                // null or empty message reports a null exception.
                controllerMonitor.ReportErrorEvent(codeProcessorExecutionId, e ?? (string.IsNullOrEmpty(message) ? null : new Exception(message)), details);

                // A failure from the writer is swallowed so the count below is still incremented,
                // but a failure from the monitor call above is not caught here.
                try
                {
                    // The error type name is null when the report came from a plain message.
                    assessmentModelWriter.AddControllerError(message, e?.GetType().Name, details);
                }
                catch
                {
                }

                errorCount++;
            }
        }

        private void ReportCodeProcessorErrorOrException(string codeProcessorExecutionId,
            CodeProcessorDescriptor codeProcessorDescriptor,
            string message, string details = null, Exception exception = null)
        {
            lock (lockObject)
            {
                // Any failure in the monitor or the writer is reported to the monitor as its own
                // event and still counted once. For example, if the writer throws after the
                // monitor succeeded, the monitor gets two events and errorCount rises by one.
                try
                {
                    if (exception == null && !string.IsNullOrEmpty(message))
                    {
                        exception = new Exception(message);
                    }

                    controllerMonitor.ReportErrorEvent(codeProcessorExecutionId, exception, details);
                    assessmentModelWriter.AddCodeProcessorError(codeProcessorDescriptor, message, exception?.GetType().Name, details);
                    errorCount++;
                }
                catch (Exception e)
                {
                    controllerMonitor.ReportErrorEvent(codeProcessorExecutionId, e, details);
                    errorCount++;
                }
            }
        }
    }
}
