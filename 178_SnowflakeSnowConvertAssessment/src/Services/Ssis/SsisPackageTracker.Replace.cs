using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

public sealed partial class SsisPackageTracker
{
    /// <summary>
    /// Moves the written temp file over the target. A transient <see cref="IOException"/> (the
    /// target held open by a reader, an indexer or antivirus) is retried up to
    /// <see cref="ReplaceAttempts"/> times, <see cref="ReplaceRetryDelay"/> apart; the last
    /// failure is rethrown.
    /// </summary>
    private void ReplaceWithRetry(IFileSystemService fs, string tmpPath, string jsonPath)
    {
        for (var attempt = 1; ; attempt++)
        {
            try
            {
                fs.MoveFile(tmpPath, jsonPath, overwrite: true);
                return;
            }
            catch (Exception ex) when ((ex is IOException or UnauthorizedAccessException) && attempt < ReplaceAttempts)
            {
                _logger.LogDebug(ex, "Replacing {Path} failed (attempt {Attempt}); retrying", jsonPath, attempt);
                Thread.Sleep(ReplaceRetryDelay);
            }
        }
    }
}
