using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

/// <summary>
/// Writes object definitions to disk. useLegacyPathFormat defaults to true, so new-layout paths
/// must be requested explicitly.
/// </summary>
public interface IObjectDefinitionFileManager
{
    /// <summary>
    /// Writes an object definition using the structured path from ObjectDefinitionInternalResult
    /// </summary>
    Task<ObjectFileResult> WriteObjectDefinitionToFileAsync(
        ObjectDefinitionInternalResult ddlInternalResult,
        string basePath,
        DbType dbType,
        bool includeUseDatabasePrefix = true,
        bool useLegacyPathFormat = true);

    /// <summary>
    /// Gets the expected file path for an object based on its database and object name
    /// </summary>
    string GetExpectedFilePath(
        ObjectSelector selector,
        string basePath,
        bool useLegacyPathFormat = true);

    /// <summary>
    /// Ensures the directory structure exists for storing object definitions
    /// </summary>
    Task EnsureDirectoryStructureAsync(string basePath);

    /// <summary>
    /// Gets the file paths of UDF helper files in the deployment directory.
    /// These files contain deployment order files plus additional helper/statistics files,
    /// all prefixed with UDF-FILE-NAME.
    /// </summary>
    IEnumerable<string> GetUdfHelperFilePaths(string deploymentPath);
}
