/*
 * Writes every imported helper inventory to the output path, and also to a per-session folder
 * under the artifacts path when one is set, then copies the used helper files into the working
 * directory. Serialize drives the whole process. The working-directory copy reads its files from
 * the output path, so it must run only after every inventory has been serialized there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

[Export(typeof(IHelperSerializer))]
public class HelperSerializer : IHelperSerializer
{
    private readonly IEnumerable<IUsedHelpersInventory> helperInventories;
    private readonly IFileSystem fileSystem;
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public HelperSerializer([ImportMany] IEnumerable<IUsedHelpersInventory> helperInventories, IFileSystem fileSystem, ILogger logger, IMigrationDataService migrationDataService)
    {
        this.helperInventories = helperInventories;
        this.fileSystem = fileSystem;
        this.logger = logger;
        this.migrationDataService = migrationDataService;
    }

    public void Serialize()
    {
        foreach (var helperInventory in helperInventories)
        {
            helperInventory.Serialize(fileSystem, migrationDataService.OutputPath);

            // Store a timestamped copy under the artifacts path.
            if (!string.IsNullOrEmpty(migrationDataService.ArtifactsPath))
            {
                // Example: artifacts path A, folder name H and session timestamp T give A/H/T.
                // This step is skipped when the artifacts path is null or empty.
                var timestampedPath = fileSystem.Path.Combine(migrationDataService.ArtifactsPath, helperInventory.HelpersFolderName, migrationDataService.SessionTimestamp);
                helperInventory.SerializeTo(fileSystem, timestampedPath);
            }
        }

        EnsureWorkingDirectoryCopy();
    }

    private void EnsureWorkingDirectoryCopy()
    {
        var outputWorkingDirectory = migrationDataService.WorkingDirectory;
        // When no working directory is configured, nothing is copied.
        if (string.IsNullOrEmpty(outputWorkingDirectory))
        {
            return;
        }

        foreach (var helperInventory in helperInventories)
        {
            var sourcePath = fileSystem.Path.Combine(migrationDataService.OutputPath, helperInventory.HelpersFolderName);
            var destPath = fileSystem.Path.Combine(outputWorkingDirectory, helperInventory.HelpersFolderName);

            foreach (var helperFileName in helperInventory.UsedHelperFileNames)
            {
                try
                {
                    var sourceFile = fileSystem.Path.Combine(sourcePath, helperFileName);
                    var destFile = fileSystem.Path.Combine(destPath, helperFileName);

                    // Creating the folder for each file does no harm when it already exists, and
                    // overwrite lets a rerun replace earlier copies.
                    fileSystem.Directory.CreateDirectory(destPath);
                    fileSystem.File.Copy(sourceFile, destFile, overwrite: true);
                }
                catch (Exception ex)
                {
                    // A failed copy is logged and skipped, so one missing or locked file does not
                    // stop the remaining helpers or inventories.
                    logger.LogWarning(ex, "Failed to copy helper '{FileName}' to working directory.", helperFileName);
                }
            }
        }
    }
}
