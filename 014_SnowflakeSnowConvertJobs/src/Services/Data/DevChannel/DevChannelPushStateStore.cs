using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

public sealed class DevChannelPushStateStore : IDevChannelPushStateStore
{
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<DevChannelPushStateStore> _logger;

    public DevChannelPushStateStore(
        IFileSystemService fileSystem,
        ILogger<DevChannelPushStateStore>? logger = null)
    {
        _fileSystem = fileSystem;
        _logger = logger ?? Microsoft.Extensions.Logging.Abstractions.NullLogger<DevChannelPushStateStore>.Instance;
    }

    /// <inheritdoc />
    public Task<DevChannelPushState?> LoadAsync(string accountKey, CancellationToken cancellationToken = default)
    {
        var path = GetStatePath(accountKey);
        if (!_fileSystem.FileExists(path))
        {
            return Task.FromResult<DevChannelPushState?>(null);
        }

        // Lines are rejoined with '\n' only so the content can be parsed; line endings do not
        // matter to JSON.
        var json = string.Join('\n', _fileSystem.ReadAllLines(path));
        try
        {
            return Task.FromResult(JsonSerializer.Deserialize<DevChannelPushState>(json));
        }
        catch (JsonException ex)
        {
            _logger.LogWarning(ex, "Ignoring corrupt Dev channel push-state file at {Path}", path);
            return Task.FromResult<DevChannelPushState?>(null);
        }
    }

    /// <inheritdoc />
    public Task SaveAsync(string accountKey, DevChannelPushState state, CancellationToken cancellationToken = default)
    {
        var path = GetStatePath(accountKey);
        var directory = _fileSystem.GetDirectoryName(path);
        // A path with no directory part skips directory creation.
        if (!string.IsNullOrWhiteSpace(directory))
        {
            _fileSystem.CreateDirectory(directory);
        }

        var json = JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true });
        _fileSystem.WriteAllText(path, json);
        return Task.CompletedTask;
    }

    private static string GetStatePath(string accountKey)
    {
        // Invalid file-name characters are dropped and the pieces joined with '_', e.g. "a/b"
        // becomes "a_b" on platforms where '/' is invalid; keys that differ only in such
        // characters share one file.
        var safeKey = string.Join('_', accountKey.Split(Path.GetInvalidFileNameChars(), StringSplitOptions.RemoveEmptyEntries));

        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "Snowflake Inc",
            "SnowConvertDesktop",
            "dev-channel-data-images",
            $"{safeKey}-push-state.json");
    }
}
