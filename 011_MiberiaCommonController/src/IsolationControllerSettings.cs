/*
 * Extends the base controller settings with a list of isolated code processor factories, an
 * optional factory for extra workers, and a flag about when those workers run. Most constructor
 * arguments pass straight to the base class. The license settings given to the base class come
 * from the first factory in the list.
 */
namespace Miberia.Common.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Contracts.CodeProcessor;
    using Configuration;
    using Product.Licensing.Manager.Interfaces.Cryptography;
    using Utilities;

    public class IsolationControllerSettings : ControllerSettings
    {
        /// <summary>
        /// The list must hold at least one factory, because First() throws
        /// InvalidOperationException on an empty list before the constructor body runs. Optional
        /// arguments default to null or false.
        /// </summary>
        public IsolationControllerSettings(Guid sessionId, string instrumentationKey, ICodeProcessor initialCodeProcessor,
            List<IsolatedCodeProcessorFactory> isolatedCodeProcessors, string assessmentApiUri, string telemetryApiUri,
            string pipeName, bool hasPermissionToUploadTelemetryData,
            bool hasPermissionToUploadAssessmentData, IPublicKeySuite keySuite, Func<List<ICodeProcessorWorker>>? additionalWorkersFactory = null, LogConfiguration? logConfiguration = null, bool shouldEncryptedFilesBeGeneratedInAssessmentMode = false, IEnumerable<byte[]>? serializedDemoFingerprints = null, bool useSessionIdAsExecutionId = false, bool executeAdditionalWorkersLast = false)
            : base(
                sessionId,
                instrumentationKey,
                initialCodeProcessor,
                isolatedCodeProcessors.First().LicenseSettings,
                assessmentApiUri,
                telemetryApiUri,
                pipeName,
                keySuite,
                logConfiguration,
                hasPermissionToUploadTelemetryData,
                hasPermissionToUploadAssessmentData, shouldEncryptedFilesBeGeneratedInAssessmentMode, serializedDemoFingerprints, useSessionIdAsExecutionId)
        {
            // The caller's list instance is kept, not copied, so later changes the caller makes to
            // that list show up here.
            IsolatedCodeProcessors = isolatedCodeProcessors;
            AdditionalWorkersFactory = additionalWorkersFactory;
            ExecuteAdditionalWorkersLast = executeAdditionalWorkersLast;
        }

        [SuppressMessage("Naming", "CA1720:Identifier contains type name", Justification = "The type of the identifier is irrelevant.")]
        public List<IsolatedCodeProcessorFactory> IsolatedCodeProcessors { get; }

        /// <summary>
        /// Null when the constructor received no factory.
        /// </summary>
        public Func<List<ICodeProcessorWorker>>? AdditionalWorkersFactory { get; }

        public bool ExecuteAdditionalWorkersLast { get; }
    }
}
