/*
 * Collects the services the controller depends on, each optional in the constructor and settable
 * afterwards, so a caller can supply some and leave the rest null for other code to fill in. The
 * logger is not stored as given: the first non-null logger is wrapped in one ConcurrentLogger, and
 * later loggers replace that wrapper's inner logger. Because the wrapper persists, LockObject
 * exposes one shared lock for as long as these dependencies exist.
 */
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Initialization;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Utilities;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using System.Collections.Generic;

namespace Miberia.Common.Controller
{
    public class ControllerDependencies
    {
        /// <summary>
        /// Stays null until a non-null logger is assigned, through the constructor or the setter.
        /// </summary>
        private ConcurrentLogger concurrentLogger;

        public ControllerDependencies(ILogger controllerLogger = null,
            IFileSystemValidator fileSystemValidator = null, ILicenseManager licenseManager = null,
            Interfaces.IControllerMonitor controllerMonitor = null, AssessmentModelManager assessmentModelManager = null,
            IUploader uploader = null, IFingerprintManager fingerprintManager = null,
            ITrialModeManager trialModeManager = null, IProfileManager profileManager = null,
            ICollection<IInitializationTask> initializationTasks = null, InitializationManager initializationManager = null)
        {
            ControllerLogger = controllerLogger;
            FileSystemValidator = fileSystemValidator;
            LicenseManager = licenseManager;
            ControllerMonitor = controllerMonitor;
            AssessmentModelManager = assessmentModelManager;
            Uploader = uploader;
            FingerprintManager = fingerprintManager;
            TrialModeManager = trialModeManager;
            ProfileManager = profileManager;
            InitializationTasks = initializationTasks;
            InitializationManager = initializationManager;
        }

        public ILogger ControllerLogger
        {
            get
            {
                return concurrentLogger;
            }

            set
            {
                // A null assignment is ignored, so a logger can never be cleared once set.
                if (value == null)
                {
                    return;
                }

                if (concurrentLogger == null)
                {
                    concurrentLogger = new ConcurrentLogger(value);
                }
                else
                {
                    // Swapping the inner logger keeps the same wrapper object, so the lock reached
                    // through LockObject does not change when the logger is replaced.
                    concurrentLogger.UpdateInternalLogger(value);
                }
            }
        }
        public IFileSystemValidator FileSystemValidator { get; set; }
        public ILicenseManager LicenseManager { get; set; }
        public Interfaces.IControllerMonitor ControllerMonitor { get; set; }
        public AssessmentModelManager AssessmentModelManager { get; set; }
        public IUploader Uploader { get; set; }
        public IFingerprintManager FingerprintManager { get; set; }
        /// <summary>
        /// Unlike the other services, this one is not a constructor parameter and can only be
        /// assigned through the property.
        /// </summary>
        public IPublicCryptoService CryptographyService { get; set; }
        public IProfileManager ProfileManager { get; set; }
        public object LockObject
        {
            get
            {
                // Needs a logger to have been assigned first, because concurrentLogger is null
                // until then.
                return concurrentLogger.LockObject;
            }
        }
        public ITrialModeManager TrialModeManager { get; set; }
        public ICollection<IInitializationTask> InitializationTasks { get; set; }
        public InitializationManager InitializationManager { get; set; }
    }
}
