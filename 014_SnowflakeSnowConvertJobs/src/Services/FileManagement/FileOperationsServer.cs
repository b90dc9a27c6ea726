using System.Diagnostics.CodeAnalysis;
using Miberia.Common.ElectronCGIAdapter;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

/// <summary>
/// Class that manages how the file operantions messages are handled.
/// </summary>
[ExcludeFromCodeCoverage]
public class FileOperationsServer : ICgiServer
{
    IFileSystemService _fileSystemService;

    /// <summary>
    /// Builds the file operations server with the given implementation.
    /// </summary>
    public FileOperationsServer(IFileSystemService fileSystemService)
    {
        _fileSystemService = fileSystemService;
    }

    /// <summary>
    /// The prefix names this server's message group for the front end, so it has to match what the
    /// caller sends.
    /// </summary>
    public string Prefix { get => "file-operations"; }

    /// <summary>
    /// Subscribes the inner subscribers' connections.
    /// </summary>
    public void SubscribeConnection(IExecutionConnection connection)
    {
        SubscribeCopyDirectory(connection);
    }

    private void SubscribeCopyDirectory(IExecutionConnection connection)
    {
        connection.OnAsync<JObject, Result<int>>(Messages.CopyDirectory, async (parameters) =>
        {
            // It is better to not use deconstruction here because the message user can be invalid or the properties don't exist
            var copyParams = new CopyOperationParams
            {
                Source = parameters["source"]?.Value<string>() ?? string.Empty,
                Destination = parameters["destination"]?.Value<string>() ?? string.Empty,
                ExcludePath = parameters["excludePath"]?.Value<string>()
            };

            return await _fileSystemService.CopyDirectoryAsync(copyParams);
        });
    }

    private static class Messages
    {
        public const string CopyDirectory = "copyDirectory";
    }
}
