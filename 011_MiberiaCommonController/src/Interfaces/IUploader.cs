/*
 * Declares how assessment output is uploaded and how datasets are generated. Both methods also
 * hand back text through an out string, and an upload ends with one of three results.
 */
using Newtonsoft.Json.Linq;

namespace Miberia.Common.Controller.Interfaces;

public interface IUploader
{
    /// <summary>
    /// licenseId and appType default to empty strings.
    /// </summary>
    public UploaderResult Upload(string outputPath, string productExecutionId, string productName,
        string productVersion, ProjectData projectData, out string reason,
        string licenseId = "", string appType = "");
    
    public bool GenerateDatasets(string outputPath, string catalogName, long catalogVersion, JObject configuration,
        out string jsonResponse);

    public bool HasPermissionToUploadAssessmentData { get; set; }
}

public enum UploaderResult
{
    Successful = 0,
    Failed = 1,
    Skipped = 2,
}
