/*
 * Unpacks every .dbc archive found under the input tree into a fresh working folder, keeping each
 * archive's relative path. Leftover working folders from earlier runs are deleted first. Finding
 * any archive turns on the sfutils.py generation done by the copy task. Each failed extraction is
 * registered as an issue and logged, and the remaining archives are still processed.
 */
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.DBCExtract;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Configuration = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbcExtraction;

public class ExtractDbcTask : DbcExtractionTaskBase
{
    private const string DatabricksArchiveExtension = ".dbc";

    public ExtractDbcTask() : base("Extraction of dbc files")
    {
    }

    public override bool ExecuteTask()
    {
        // Cleanup runs before extraction, so an old working folder is never searched or reused.
        CleanExtractedDbc();
        ExtractDbcFiles();
        return true;
    }

    private void ExtractDbcFiles()
    {
        var workingFolderPath = GetWorkingFolderPath();
        // The search runs before any extraction, so the new working folder's contents are not
        // picked up.
        var dbcFilesPath = Directory.GetFiles(inputPath, "*.dbc", SearchOption.AllDirectories);

        if (dbcFilesPath.Any())
        {
            Configuration.EnableJupyterConversionManager.CreateSfutils = true;
        }

        foreach (var dbcFilePath in dbcFilesPath)
        {
            var error = string.Empty;
            var originalFilePath = dbcFilePath;
            var currentFilePath = PathsHelper.TrimStartPath(originalFilePath, inputPath);
            // The relative path of the archive is appended to the working folder; for example,
            // in/sub/a.dbc goes to working/sub/a.dbc.
            var finalTargetPath = Path.Combine(workingFolderPath!, currentFilePath);

            if (DBCExtract.DbcExtraction.ExtractDBCFile(originalFilePath, finalTargetPath, dbcOriginFilePathHelper, ref error))
            {
                // The log shows the file's id from fileIdStorage rather than its raw path.
                var processedFilePath = fileIdStorage.Get(originalFilePath);
                Logger?.LogInformation($"The dbc file '{processedFilePath}' was successfully extracted to '{finalTargetPath}'.");
            }
            else
            {
                // The error text filled in by ExtractDBCFile becomes the issue's detail.
                var message = GetAndRegisterIssue(
                    issueResources.DbcExtractionErrorIssueCode,
                    error);
                Logger?.LogError(message);
            }
        }
    }
}
