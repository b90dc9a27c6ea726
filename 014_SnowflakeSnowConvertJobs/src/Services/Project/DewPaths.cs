using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Snowflake.SnowConvert.Jobs.Services.Data;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// The project-local Dew configuration SnowConvert passes to Dew, and the PID files of
/// detached local processes.
/// </summary>
public static class DewPaths
{
  /// <summary>
  /// The single configuration file inside the project's config folder that SnowConvert owns
  /// and passes Dew.
  /// </summary>
  public const string ConfigFileName = $"dew_configuration.toml";

  /// <summary>
  /// The project-relative path of the Dew configuration, for display.
  /// </summary>
  public const string ProjectRelativeDisplayPath = $".scai/config/{ConfigFileName}";

  public static string GetProjectConfigPath(string projectRoot) =>
    Path.Combine(projectRoot, ProjectPaths.Config, ConfigFileName);

  #region PID File Tracking

  /// <summary>
  /// Prefix for the worker PID files.
  /// </summary>
  private const string WorkerPidFilePrefix = "scai-dew-worker-";

  /// <summary>
  /// Extension for the worker PID files.
  /// </summary>
  private const string WorkerPidFileExtension = ".pid";

  /// <summary>
  /// Prefix for the orchestrator PID files.
  /// </summary>
  private const string OrchestratorPidFilePrefix = "scai-dmo-orchestrator-";

  /// <summary>
  /// Gets the PID file path for a worker started from the given config.
  /// </summary>
  public static string GetWorkerPidFilePath(string resolvedConfigPath)
  {
    // The full path is hashed, so two relative spellings of one config map to the same PID file.
    var hash = ShortHash(Path.GetFullPath(resolvedConfigPath));
    return Path.Combine(GetWorkerPidDirectory(), WorkerPidFilePrefix + hash + WorkerPidFileExtension);
  }

  /// <summary>
  /// Gets the PID file path for an orchestrator started for the given connection and metadata
  /// database, further distinguished by <paramref name="affinity"/> when one is given.
  /// </summary>
  public static string GetOrchestratorPidFilePath(string connectionId, string metadataDatabase, string affinity)
  {
    // The newline separators keep different pairs apart: ("ab","c") and ("a","bc") give different
    // keys.
    var key = metadataDatabase + "\n" + connectionId;
    // An empty affinity gives the same hash as no affinity, so older callers find the same file.
    var hash = ShortHash(string.IsNullOrEmpty(affinity) ? key : key + "\n" + affinity);
    return Path.Combine(GetWorkerPidDirectory(), OrchestratorPidFilePrefix + hash + WorkerPidFileExtension);
  }

  /// <summary>
  /// Writes the worker's PID for <c>stop --local</c> to find it. Best-effort: the worker runs fine
  /// without the file, so a failure is reported through the return value rather than thrown.
  /// </summary>
  /// <returns><c>true</c> if the file was written.</returns>
  public static bool TryWriteWorkerPidFile(string pidFilePath, int pid)
  {
    try
    {
      var directory = Path.GetDirectoryName(Path.GetFullPath(pidFilePath));
      if (string.IsNullOrEmpty(directory) || !EnsurePrivateDirectory(directory))
      {
        return false;
      }

      // The old file is removed first because CreateNew fails on an existing file. CreateNew also
      // refuses to follow a file planted between the delete and the create.
      File.Delete(pidFilePath);
      using var stream = new StreamWriter(
        pidFilePath,
        Encoding.ASCII,
        new FileStreamOptions
        {
          Mode = FileMode.CreateNew,
          Access = FileAccess.Write,
          UnixCreateMode = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? null
            : UnixFileMode.UserRead | UnixFileMode.UserWrite,
        }
      );
      stream.Write(pid.ToString(CultureInfo.InvariantCulture));
      return true;
    }
    catch (Exception ex) when (ex
      is IOException
        or UnauthorizedAccessException
        or ArgumentException
        or NotSupportedException)
    {
      return false;
    }
  }

  /// <summary>
  /// Removes a worker PID file. Best-effort and idempotent — called when a start fails or times
  /// out, so a worker that never became ready does not leave a file behind pointing at nothing.
  /// </summary>
  public static void TryDeleteWorkerPidFile(string pidFilePath)
  {
    if (string.IsNullOrWhiteSpace(pidFilePath))
    {
      return;
    }

    try
    {
      File.Delete(pidFilePath);
    }
    catch (Exception ex) when (ex
      is IOException
        or UnauthorizedAccessException
        or ArgumentException
        or NotSupportedException)
    {
      // Best-effort.
    }
  }

  /// <summary>
  /// Makes sure the PID directory exists. Off Windows it is created readable, writable and
  /// searchable by the user only, and an existing directory is accepted only if it is not a
  /// symlink and not writable by group or other.
  /// </summary>
  private static bool EnsurePrivateDirectory(string directory)
  {
    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
    {
      _ = Directory.CreateDirectory(directory);
      return true;
    }

    var info = new DirectoryInfo(directory);
    // If the path is a dangling symlink, Exists is false, but it is not created; the check below
    // then rejects it.
    if (!info.Exists && info.LinkTarget is null)
    {
      _ = Directory.CreateDirectory(
        directory,
        UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute
      );
      // Refresh is required because DirectoryInfo caches Exists and the mode from the first query.
      info.Refresh();
    }

    // A symlink is refused, so the PID file cannot be redirected into a location another user
    // controls.
    return info.Exists
      && info.LinkTarget is null
      && (info.UnixFileMode & (UnixFileMode.GroupWrite | UnixFileMode.OtherWrite)) == 0;
  }

  private static string GetWorkerPidDirectory() =>
    Path.Combine(Path.GetTempPath(), "scai-" + SanitizeUserSegment(Environment.UserName));

  /// <summary>
  /// Keeps the user name to file-name-safe characters for the shared PID directory. A name
  /// carrying a separator would otherwise be parsed as directories.
  /// </summary>
  internal static string SanitizeUserSegment(string? userName)
  {
    if (string.IsNullOrWhiteSpace(userName))
    {
      return "user";
    }

    var invalid = Path.GetInvalidFileNameChars();
    var sb = new StringBuilder(userName.Length);
    foreach (var c in userName)
    {
      // Each invalid character is replaced one for one, so "a/b" becomes "a_b". Distinct names can
      // therefore share a directory.
      _ = sb.Append(Array.IndexOf(invalid, c) < 0 ? c : '_');
    }

    return sb.ToString();
  }

  #endregion

  #region Hash Helpers

  /// <summary>
  /// Computes a 16-character hash for the given string.
  /// Used for creating unique identifiers in file names.
  /// </summary>
  private static string ShortHash(string value)
  {
    var hash = SHA256.HashData(Encoding.UTF8.GetBytes(value));
    // The first 8 bytes of the hash give 16 lowercase hex characters, about 64 bits, which is
    // enough to keep PID file names apart.
    return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
  }

  #endregion
}
