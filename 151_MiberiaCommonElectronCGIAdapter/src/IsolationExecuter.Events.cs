/*
 * Maps each request name on ExecutionConnection to a handler that is either a method of this class
 * or a call on isolationController. The second type argument of each On call is that handler's
 * return type. It also attaches a process-wide exception handler, so calling
 * SubscribeIsolationEvents a second time would attach that handler again.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Model;
using Miberia.Common.Controller.TrialMode;

namespace Miberia.Common.ElectronCGIAdapter
{
    // The other half of IsolationExecuter (missing from the first commit), written from the
    // handlers of IsolationExecuter.cs and the request names of Messages.cs: it registers the
    // isolation-only requests on the shared connection and reports unhandled exceptions.
    public partial class IsolationExecuter
    {
        private void SubscribeIsolationEvents()
        {
            ExecutionConnection.On<dynamic, string[]>(Messages.Validation.GetFolderContent, parameters => GetFolderContent(parameters));

            ExecutionConnection.On<JToken, bool>(Messages.AppConfiguration.ChangeActiveCodeProcessor, ChangeActiveCodeProcessor);
            ExecutionConnection.On<JToken, bool>(Messages.AppConfiguration.ResetActiveCodeProcessor, ResetActiveCodeProcessor);
            ExecutionConnection.On<TelemetrySettingsConfig, bool>(Messages.AppConfiguration.ModifyPrivacySettings, ModifyPrivacySettings);
            ExecutionConnection.On<object, AppVersionInfo>(Messages.AppConfiguration.AllVersions, GetAppVersionInfo);

            ExecutionConnection.On<object, IEnumerable<ILicenseModel>>(Messages.License.GetInstalledLicenses, GetInstalledLicenses);
            ExecutionConnection.On<object, Dictionary<string, List<string>>>(Messages.License.GetCustomFeaturesFlags, GetCustomFeaturesFlags);
            ExecutionConnection.On<dynamic, StatusDto>(Messages.License.InstallLicenseForProduct, parameters => ActivateOrInstallLicense(parameters));
            ExecutionConnection.On<string, StatusDto>(Messages.License.InstallLicenseFromFile, ActivateOrInstallLicenseFromFile);
            // Both this and InstallLicenseFromFile use ActivateOrInstallLicenseFromFile; the input
            // type (string or JObject) decides which overload runs.
            ExecutionConnection.On<JObject, StatusDto>(Messages.License.InstallLicenseForProductFromFile, ActivateOrInstallLicenseFromFile);
            // These two lookups bypass any local handler and return the controller's license model
            // directly.
            ExecutionConnection.On<string, ILicenseModel>(Messages.License.GetLicenseModelByKey, licenseKey => isolationController.GetLicenseModelByKey(licenseKey));
            ExecutionConnection.On<string, ILicenseModel>(Messages.License.GetLicenseModelByFilePath, licenseFilePath => isolationController.GetLicenseModelByFilePath(licenseFilePath));

            ExecutionConnection.On<JObject, List<TrialModeObjectHeader>>(Messages.TrialMode.GetObjectsIds, TrialModeGetObjectsId);
            ExecutionConnection.On<JObject, TrialModeObject>(Messages.TrialMode.GetObject, TrialModeGetObject);

            // This fires for exceptions that escape any thread. In .NET the process normally ends
            // after such handlers run, so this send is a last report.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                // ExceptionObject need not be an Exception. In that case the cast yields null, the
                // fixed message is used and Exception stays null.
                var exception = args.ExceptionObject as Exception;
                ExecutionConnection.Send(Messages.ErrorManagement.UnhandledException, new ExceptionEvent
                {
                    Message = exception?.Message ?? "An unhandled exception has occurred.",
                    Exception = exception,
                });
            };
        }
    }
}
