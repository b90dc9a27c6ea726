/*
 * Prepares the local working folders before migration. The application folder is wiped and
 * recreated, then probed for write and read access, and the logger folder is probed for write
 * access. Each helper logs and rethrows its error, and RunAsync turns the first failure into a
 * Failed status with the exception message, so the later checks are skipped.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.FileSystem;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace Snowflake.DataMigrator.Core.PreMigration;

public class EnvironmentSetupHandler : PreMigrationHandler
{
    private readonly IMigrationConfigurationProvider _migrationConfigurationProvider;
    private readonly IFileSystemService _fileSystemService;
    private readonly ILogger<EnvironmentSetupHandler> _logger;

    /// <summary>
    /// Structured logging template; its two placeholders are filled in order by the action word
    /// ("write" or "read") and the folder path.
    /// </summary>
    private readonly string _unauthorizedAccessMessage = "Unauthorized {action} access to folder: {dirPath}";

    public EnvironmentSetupHandler(
        IMigrationConfigurationProvider configurationProvider,
        IFileSystemService fileSystemService,
        ILogger<EnvironmentSetupHandler> logger
    ) : base("Local Environment Setup")
    {
        _migrationConfigurationProvider = configurationProvider;
        _fileSystemService = fileSystemService;
        _logger = logger;
    }

    public override Task RunAsync()
    {
        try
        {
            var applicationFolderPath = _migrationConfigurationProvider.GetApplicationFolderPath();
            var loggerFolderPath = _migrationConfigurationProvider.GetLoggerPath();
            
            // Cleanup comes first because it creates the folder, and the access checks below need
            // that folder to exist.
            CleanupDirectory(applicationFolderPath);
            
            CheckDirectoryIsWritable(applicationFolderPath);
            CheckDirectoryIsReadable(applicationFolderPath);
            CheckDirectoryIsWritable(loggerFolderPath);
            
            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (Exception ex)
        {
            UpdateStatus(PreMigrationHandlerStatus.Failed, ex.Message);
        }

        // The work is synchronous, so a completed task is returned instead of making the method
        // async.
        return Task.CompletedTask;
    }

    private void CheckDirectoryIsWritable(string dirPath)
    {
        try
        {
            // A random file name keeps the probe from clashing with a file already in the folder.
            var filePath = _fileSystemService.PathCombine(dirPath, Path.GetRandomFileName());
            // Creating a file proves write access; DeleteOnClose plus the empty using block means
            // the probe file is removed as soon as it is disposed.
            using (_fileSystemService.CreateFile(filePath, 1, FileOptions.DeleteOnClose))
            {
            }
        }
        catch (UnauthorizedAccessException e)
        {
            _logger.LogError(e, _unauthorizedAccessMessage, "write", dirPath);
            throw;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error when checking write access to folder: {dirPath}", dirPath);
            throw;
        }
    }

    private void CheckDirectoryIsReadable(string dirPath)
    {
        try
        {
            // Listing the files is enough to raise a read permission error; the result is
            // discarded.
            _fileSystemService.GetFiles(dirPath);
        }
        catch (UnauthorizedAccessException e)
        {
            _logger.LogError(e, _unauthorizedAccessMessage, "read", dirPath);
            throw;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error when checking read permission to folder: {dirPath}", dirPath);
            throw;
        }
    }

    private void CleanupDirectory(string dirPath)
    {
        try
        {
            if (_fileSystemService.DirectoryExists(dirPath))
            {
                // The recursive delete removes all existing contents, so the folder is recreated
                // empty.
                _fileSystemService.DeleteDirectory(dirPath, true);
            }

            _fileSystemService.CreateDirectory(dirPath);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error when cleaning up folder: {dirPath}", dirPath);
            throw;
        }
    }
}
