/*
 * Captures a product session by copying values out of an ExecutionDataEnvironment at construction:
 * the session ID, entry assembly name and version, OS details and controller version. It adds the
 * assessment model version and a license ID.
 */
using Miberia.Common.Contracts.Controller;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class ProductSession
{
    public ProductSession(ExecutionDataEnvironment environmentData, string assessmentModelVersion, string licenseId = "")
    {
        AssesmentModelVersion = assessmentModelVersion;
        SessionId = environmentData.SessionId;
        EntryAssemblyName = environmentData.EntryAssemblyName;
        EntryAssemblyVersion = environmentData.EntryAssemblyVersion;
        OS = environmentData.OS;
        OSVersion = environmentData.OSVersion;
        ControllerVersion = environmentData.ControllerVersion;
        // The license ID defaults to an empty string. Unlike the other properties, it can still be
        // set publicly after construction.
        LicenseId = licenseId;
    }
    
    public Guid SessionId { get; private set; }

    public string AssesmentModelVersion { get; private set; }

    public string EntryAssemblyName { get; private set; }
    
    public string EntryAssemblyVersion { get; private set; }
    
    public string OS { get; private set; }
    
    public string OSVersion { get; private set; }
    
    public string ControllerVersion { get; private set; }

    public string LicenseId { get; set; }
}
