/*
 * Turns JSON request arguments into calls on an isolation controller: each private handler reads
 * named fields from its argument, forwards them, and returns the controller's answer either
 * directly or wrapped in a StatusDto. The constructor passes the controller and the additional
 * servers to the base executer, keeps its own typed reference, and then subscribes the isolation
 * events. ChangeActiveCodeProcessor, ModifyPrivacySettings and ActivateOrInstallLicense catch
 * exceptions and turn them into false or an error status. The other handlers let exceptions reach
 * their caller.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;
using Miberia.Common.Controller.TrialMode;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;

namespace Miberia.Common.ElectronCGIAdapter
{
    public partial class IsolationExecuter: Executer
    {
        /// <summary>
        /// Typed reference to the same controller passed to the base class; every handler here goes
        /// through it.
        /// </summary>
        private readonly IIsolationController isolationController;

        public IsolationExecuter(IIsolationController isolationController, List<ICgiServer> additionalServers)
            : base(isolationController, additionalServers)
        {
            this.isolationController = isolationController;
            // Called only after the field is set, so anything wired up here sees a non-null
            // controller.
            SubscribeIsolationEvents();
        }

        /// <summary>
        /// supportedExtensions arrives as a JSON-encoded string rather than an array, so it is
        /// deserialized a second time; for example the string ["a","b"] becomes a two-element
        /// array.
        /// </summary>
        private string[] GetFolderContent(dynamic parameters)
        {
            string folderPath = parameters["folderPath"];
            string supportedExtensions = parameters["supportedExtensions"];
            var supportedExtensionsArray = JsonConvert.DeserializeObject<string[]>(supportedExtensions);
            return isolationController.GetFolderContent(folderPath, supportedExtensionsArray);
        }
        
        /// <summary>
        /// The mode name is matched case-insensitively. An unknown name returns false without
        /// calling the controller. Any exception is sent on the CrashReport channel and also yields
        /// false.
        /// </summary>
        private bool ChangeActiveCodeProcessor(JToken parameters) 
        {
            
            try
            {
                var newCodeProcessorName = parameters.Value<string>("newCodeProcessorName");
                var newExecutionModeValue = parameters.Value<string>("newExecutionMode");
                bool isDemoMode = parameters.Value<bool>("isDemoMode");

                if (!Enum.TryParse<ExecutionMode>(newExecutionModeValue, true, out var newExecutionMode))
                {
                    return false;
                }
                
                return isolationController.ChangeActiveCodeProcessor(newCodeProcessorName, newExecutionMode, isDemoMode, false);
            }
            catch (Exception e)
            {
                // The literal "CrashReport" must stay equal to
                // Messages.ErrorManagement.CrashReport.
                ExecutionConnection.Send("CrashReport",new ExceptionEvent(){Message=" An error has occurred when changing active code processor.",Exception = e});
                return false;
            }
        }

        
        /// <summary>
        /// Assessment permission is set before usage permission, so if the second setter throws,
        /// the first change stays applied even though false is returned.
        /// </summary>
        private bool ModifyPrivacySettings(TelemetrySettingsConfig newPrivacySettings)
        {
            try
            {
                isolationController.HasPermissionToUploadAssessmentData = newPrivacySettings.AssessmentTelemetry;
                isolationController.HasPermissionToReportTelemetryData = newPrivacySettings.UsageAnalytics;
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Unlike ChangeActiveCodeProcessor, Enum.Parse here is case-sensitive and nothing is
        /// caught, so an unknown or missing mode throws to the caller instead of returning false.
        /// </summary>
        private bool ResetActiveCodeProcessor(JToken parameters)
        {

            var executionModeValue = parameters.Value<string>("executionMode");
            bool isDemoMode = parameters.Value<bool>("isDemoMode");
            
            var executionMode = Enum.Parse<ExecutionMode>(executionModeValue);
            
            return isolationController.ResetActiveCodeProcessor(executionMode,isDemoMode);
        }

        /// <summary>
        /// The ignored argument fits the single-input handler shape while the controller needs no
        /// input; GetCustomFeaturesFlags and GetAppVersionInfo follow the same pattern.
        /// </summary>
        private IEnumerable<ILicenseModel> GetInstalledLicenses(object _)
        {
            return isolationController.GetInstalledLicenses();
        }
        
        private Dictionary<string , List<string>> GetCustomFeaturesFlags(object _)
        {
            return isolationController.GetCustomFeaturesFlags();
        }
        

        /// <summary>
        /// A missing licenseKey gives a null JValue whose Value access throws, and a non-value
        /// token fails the cast; both are caught and become an unexpected-licensing-error status.
        /// </summary>
        private StatusDto ActivateOrInstallLicense(dynamic parameters)
        {
            try
            {
                var licenseKey = (JValue)parameters["licenseKey"];
                return new StatusDto(isolationController.ActivateOrInstallLicense((string)licenseKey.Value));
            }
            catch (Exception e)
            {
                return new StatusDto(new Status(LicensingErrorFactory.CreateUnexpectedLicensingError(e)));
            }
        }

        /// <summary>
        /// Both overloads produce the same status; neither catches, so a controller exception
        /// propagates.
        /// </summary>
        private StatusDto ActivateOrInstallLicenseFromFile(string licenseFilePath)
        {
            return new StatusDto(isolationController.ActivateOrInstallLicenseFromFile(licenseFilePath));
        }
        
        private StatusDto ActivateOrInstallLicenseFromFile(JObject parameters)
        {
            // A missing licenseFilePath is read as null and passed on unchanged.
            var licensefilePath = parameters.Value<string>("licenseFilePath");
            return new StatusDto(isolationController.ActivateOrInstallLicenseFromFile(licensefilePath));
        }
        
        private AppVersionInfo GetAppVersionInfo(object _)
        {
            return isolationController.GetAppVersionInfo();
        }

        /// <summary>
        /// Each of the three paths is read as null if absent and forwarded unchanged.
        /// </summary>
        private List<TrialModeObjectHeader> TrialModeGetObjectsId(JObject objectInfo)
        {
            var inputPath = objectInfo.Value<string>("inputPath");
            var outputPath = objectInfo.Value<string>("outputPath");
            var reportPath = objectInfo.Value<string>("reportPath");
            return isolationController.TrialModeManager.GetObjectsIds(inputPath, outputPath, reportPath);
        }

        private TrialModeObject TrialModeGetObject(JObject objectInfo)
        {
            var reportPath = objectInfo.Value<string>("reportPath");
            var objectId = objectInfo.Value<string>("objectId");
            
            // Only reportPath and objectId come from the request; the last two arguments are fixed
            // as empty strings.
            return isolationController.TrialModeManager.GetObject(reportPath, objectId, "", "");
        }
    }
}
