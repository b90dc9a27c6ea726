using Snowflake.SnowConvert.EtlToDbt.Dbt.Writers;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using System.Linq;
using System;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Service responsible for serializing tracked dbt packages to disk
/// </summary>
[Export(typeof(IDbtPackageSerializerService))]
public class DbtPackageSerializerService: IDbtPackageSerializerService
{
    private readonly IDbtPackageTracker packageTracker;
    private readonly IDbtPackageWriter packageWriter;
    private readonly ILogger logger;
    private readonly IFileSystemService fileSystemService;

    /// <summary>
    /// Initializes a new instance of the <see cref="DbtPackageSerializerService"/> class.
    /// </summary>
    /// <param name="packageTracker">The package tracker containing registered packages</param>
    /// <param name="packageWriter">The writer for serializing packages</param>
    /// <param name="logger">The logger for diagnostics</param>
    /// <param name="fileSystemService">The file system service for directory operations</param>
    [ImportingConstructor]
    public DbtPackageSerializerService(IDbtPackageTracker packageTracker, IDbtPackageWriter packageWriter, ILogger logger, IFileSystemService fileSystemService)
    {
        this.packageTracker = packageTracker;
        this.packageWriter = packageWriter;
        this.logger = logger;
        this.fileSystemService = fileSystemService;
    }

    /// <summary>
    /// Serializes all tracked dbt packages to their respective folder structures
    /// </summary>
    /// <param name="etlOutputPath">Base output path for ETL conversion</param>
    public void SerializePackages(string etlOutputPath)
    {
        try
        {
            logger.LogInformation("Starting dbt package serialization");

            // Get all registered packages
            var registeredPackages = packageTracker.GetRegisteredPackages().ToList();

            // ToList takes a snapshot, so packages registered concurrently during serialization
            // are not written in this pass.
            if (registeredPackages.Count == 0)
            {
                logger.LogInformation("No dbt packages to serialize");
                return;
            }

            bool allPackagesSerializedSuccessfully = true;

            foreach (var package in registeredPackages)
            {
                // Without a prefix the layout is <etlOutputPath>/<name>/shared_projects; with
                // prefix "a/b" it becomes <etlOutputPath>/a/b/<name>/shared_projects.
                var packageOutputPath = string.IsNullOrEmpty(package.RelativeOutputPathPrefix)
                    ? fileSystemService.PathCombine(etlOutputPath, package.Name, "shared_projects")
                    : fileSystemService.PathCombine(etlOutputPath, package.RelativeOutputPathPrefix, package.Name, "shared_projects");

                // The non-short-circuit &= keeps writing every remaining package after one fails;
                // a single false result suppresses only the completion log message.
                allPackagesSerializedSuccessfully &= packageWriter.WritePackage(package, packageOutputPath);
            }

            if (allPackagesSerializedSuccessfully)
            {
                logger.LogInformation("Completed dbt package serialization");
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and swallowed so the rest of the conversion continues; any
            // packages not yet written at that point are skipped.
            logger.LogError(ex, "Failed to serialize dbt packages");
            // Don't rethrow - continue conversion even if package serialization fails
        }
    }
}
