/*
 * Declares what an isolation controller offers: switching or resetting the active code processor,
 * installing and looking up licenses, listing folder contents and supported extensions, reporting
 * app version info, and holding telemetry and upload permission flags. It also inherits general
 * controller, disposal and assessment-model holder members.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;

namespace Miberia.Common.Controller.Interfaces;

public interface IIsolationController : IController, IDisposable, IAssessmentModelHolder
{
    ITrialModeManager TrialModeManager { get; }
    
    
    /// <summary>
    /// Callers that omit isReset pass false. ResetActiveCodeProcessor takes no processor name.
    /// </summary>
    bool ChangeActiveCodeProcessor(string newIsolatedCodeProcessorName, ExecutionMode executionMode, bool isDemoMode, bool isReset = false);
    bool ResetActiveCodeProcessor(ExecutionMode executionMode, bool isDemoMode);
    
    IEnumerable<ILicenseModel> GetInstalledLicenses();
    Dictionary<string, List<string>> GetCustomFeaturesFlags();
    Status ActivateOrInstallLicense(string licenseKey);
    Status ActivateOrInstallLicenseFromFile(string licenseFilePath);
    ILicenseModel GetLicenseModelByKey(string licenseKey);
    ILicenseModel GetLicenseModelByFilePath(string licenseFilePath);
    
    
    /// <summary>
    /// supportedExtensions is optional and defaults to null.
    /// </summary>
    string[] GetFolderContent(string folderPath, IEnumerable<string>? supportedExtensions = null);
    Model.AppVersionInfo GetAppVersionInfo();
    bool HasPermissionToReportTelemetryData { get; set; }
    bool HasPermissionToUploadAssessmentData { get; set; }
    IEnumerable<string> GetSupportedExtensions();
}
