/*
 * Declares trial-mode access: listing object headers for given input, output and reports paths,
 * loading one object by id, plus key, encryption-flag and pipe-name properties.
 */
using Miberia.Common.Controller.TrialMode;

namespace Miberia.Common.Controller.Interfaces;

public interface ITrialModeManager
{
    List<TrialModeObjectHeader> GetObjectsIds(string inputPath, string outputPath, string reportsPath);
    /// <summary>
    /// Only reportsPath and objectId are required, because both paths default to empty strings.
    /// </summary>
    TrialModeObject GetObject(string reportsPath, string objectId, string inputPath = "", string outputPath = "");
    byte[] TrialModePrivateKey { get; }
    bool ShouldEncryptedFilesBeGenerated { get; }
    string PipeName { get; }
}
