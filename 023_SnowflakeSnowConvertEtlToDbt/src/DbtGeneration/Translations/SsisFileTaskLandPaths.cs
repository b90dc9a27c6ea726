/*
 * Builds land-stage paths for SSIS file-system operations by delegating to FlatFileStageHelper. It
 * classifies an operation name as a folder operation using a fixed case-insensitive set. It builds
 * a connection manager's folder path, and builds a file path by appending the file name extracted
 * from a connection string. It builds a ForEach folder path only after checking that the folder
 * normalises to a non-blank value. The only state is the static operation set.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    public sealed class SsisFileTaskLandPaths
    {
        /// <summary>
        /// Matching ignores case, so "copydirectory" counts as a folder operation.
        /// </summary>
        private static readonly HashSet<string> FolderOperations = new(StringComparer.OrdinalIgnoreCase)
        {
            "CopyDirectory", "MoveDirectory", "DeleteDirectory", "DeleteDirectoryContent", "CreateDirectory"
        };

        /// <summary>
        /// A null operation is never a folder operation.
        /// </summary>
        public bool IsFolderOperation(string? operation)
            => operation != null && FolderOperations.Contains(operation);

        public string? ConnectionManagerFolder(
            string? landPackageName, string? managerName,
            bool isProjectLevel, string? managerDtsId, string? projectScope)
        {
            return FlatFileStageHelper.BuildSsisBoundLandStagePath(
                landPackageName, managerName, isProjectLevel, managerDtsId, projectScope);
        }

        public string? ConnectionManagerFile(
            string? landPackageName, string? managerName,
            bool isProjectLevel, string? managerDtsId, string? projectScope,
            string? connectionString)
        {
            // When no file name can be extracted, null is returned and no folder path is computed.
            var fileName = FlatFileStageHelper.ExtractFileName(connectionString);
            if (fileName == null)
            {
                return null;
            }

            var folder = ConnectionManagerFolder(
                landPackageName, managerName, isProjectLevel, managerDtsId, projectScope);
            // Joined by plain concatenation with no separator inserted here; a null folder
            // contributes nothing, so the result is then just the file name.
            return folder + fileName;
        }

        /// <summary>
        /// Opens the ForEach folder binding. Returns null when the folder is missing or
        /// cannot be normalized.
        /// </summary>
        public string? ForEachFolder(
            string? landPackageName, string? projectScope, string? folder)
        {
            // A null folder, one that fails normalisation, or one that normalises to blank yields
            // null; the normalised value is only used for this check.
            if (folder == null
                || !LandStageNaming.TryNormalizeFilesystemFolder(folder, out var normalized)
                || string.IsNullOrWhiteSpace(normalized))
            {
                return null;
            }

            // The original folder string is passed on, with no manager name, no project-level flag
            // and no DTS id.
            return FlatFileStageHelper.BuildSsisBoundForEachLandStagePath(
                landPackageName, null, false,
                null, projectScope, folder);
        }
    }
}
