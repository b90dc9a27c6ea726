using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

public sealed partial class InformaticaAssessmentService
{
    /// <summary>How many times an atomic replace is tried before its failure is rethrown.</summary>
    internal const int ReplaceAttempts = 50;

    /// <summary>
    /// The full path of a workflow or mapping XML named by its registry path: looked up under the
    /// project root, then under <c>source/</c>, then under <c>source/_etl/</c>; null when none
    /// holds it. A rooted path is taken as it is.
    /// </summary>
    private string? SourceXml(string projectRoot, string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        if (Path.IsPathRooted(path))
        {
            return _fs.FileExists(path) ? path : null;
        }

        foreach (var root in new[]
                 {
                     projectRoot,
                     Path.Combine(projectRoot, ProjectPaths.Source),
                     Path.Combine(projectRoot, ProjectPaths.Source, ProjectPaths.SourceEtl),
                 })
        {
            var candidate = Path.GetFullPath(Path.Combine(root, path));
            if (_fs.FileExists(candidate))
            {
                return candidate;
            }
        }

        return null;
    }

    /// <summary>
    /// Serializes <paramref name="value"/> to a temp file in <paramref name="directory"/> and moves
    /// it over <paramref name="path"/>, so a reader never sees a half-written file and a failed
    /// write leaves the previous file intact. A transient failure of the replace is retried
    /// <see cref="ReplaceAttempts"/> times, <see cref="ReplaceRetryDelay"/> apart.
    /// </summary>
    private void WriteAtomically<T>(string directory, string path, T value)
    {
        if (!_fs.DirectoryExists(directory))
        {
            _fs.CreateDirectory(directory);
        }

        var tmpPath = Path.Combine(directory, $".{Path.GetFileName(path)}.{Guid.NewGuid():N}.tmp");
        try
        {
            using (var stream = _fs.OpenWrite(tmpPath))
            {
                JsonSerializer.Serialize(stream, value, SsisJsonOptions.Default);
            }

            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    _fs.MoveFile(tmpPath, path, overwrite: true);
                    return;
                }
                catch (Exception ex) when ((ex is IOException or UnauthorizedAccessException) && attempt < ReplaceAttempts)
                {
                    _logger.LogDebug(ex, "Replacing {Path} failed (attempt {Attempt}); retrying", path, attempt);
                    Thread.Sleep(ReplaceRetryDelay);
                }
            }
        }
        catch
        {
            TryDelete(tmpPath);
            throw;
        }
    }
}
