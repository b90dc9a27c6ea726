using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// A local data process this host started, as recorded under the <c>local-processes</c> folder of
/// the configuration directory.
/// </summary>
public sealed record LocalProcessInfo(
  int Pid,
  string StartedUtc,
  LocalProcessKind Kind,
  string ConnectionId,
  string MetadataDatabase,
  string? Affinity,
  string? Source,
  string? ConfigPath,
  string? Version = null
);

/// <summary>
/// Tracks the local data processes this host started, as one PID marker file per process under
/// the <c>local-processes</c> folder of the configuration directory. The filename carries kind,
/// metadata database, connection, and affinity (<c>none</c> when there is none), so concurrent
/// connections and catalog databases never contend. Liveness is checked by PID on read; markers
/// whose process is gone are dropped on sight.
/// </summary>
public class LocalProcessRegistry : ILocalProcessRegistry
{
  private readonly IFileSystemService _fileSystem;
  private readonly IHomeDirectoryProvider _homeDirectoryProvider;
  private readonly ILogger<LocalProcessRegistry> _logger;

  private const string MarkerSubdirectory = "local-processes";
  private const string MarkerExtension = ".pid";

  /// <summary>Filename slot for the affinity-less processes, which hold no affinity of their
  /// own to encode.</summary>
  private const string NoAffinityToken = "none";

  /// <summary>
  /// Indented camel-case JSON with enum values written as names.
  /// </summary>
  private static readonly JsonSerializerOptions MarkerJsonOptions = new()
  {
    WriteIndented = true,
    PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
    Converters = { new JsonStringEnumConverter() },
  };

  public LocalProcessRegistry(
    IFileSystemService fileSystem,
    IHomeDirectoryProvider homeDirectoryProvider,
    ILogger<LocalProcessRegistry> logger
  )
  {
    _fileSystem = fileSystem;
    _homeDirectoryProvider = homeDirectoryProvider;
    _logger = logger;
  }

  /// <summary>
  /// Record a local data process under this host. Best effort: a failure to persist the marker is
  /// only logged. <paramref name="pid"/> defaults to this process.
  /// </summary>
  /// <param name="affinity">The process's affinity, or null for an affinity-less process, which is
  /// recorded under the <c>none</c> filename slot.</param>
  public void Register(
    LocalProcessKind kind,
    string connectionId,
    string metadataDatabase,
    string? affinity,
    string? source = null,
    string? configPath = null,
    string? version = null,
    int? pid = null
  )
  {
    // A blank connection has no marker key, so registration is skipped silently.
    if (string.IsNullOrWhiteSpace(connectionId))
    {
      return;
    }

    try
    {
      var path = MarkerPath(kind, connectionId, metadataDatabase, affinity);
      // The directory is created on each register because markers may be the first files written
      // under the config folder.
      _fileSystem.CreateDirectory(_fileSystem.GetDirectoryName(path));
      var info = new LocalProcessInfo(
        pid ?? Environment.ProcessId,
        DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture),
        kind,
        connectionId,
        metadataDatabase,
        string.IsNullOrEmpty(affinity) ? null : affinity,
        source,
        configPath,
        version
      );
      // The write overwrites any marker at the same key, so re-registering the same kind,
      // database, connection and affinity replaces the earlier PID.
      _fileSystem.WriteAllText(path, JsonSerializer.Serialize(info, MarkerJsonOptions));
    }
    catch (Exception e)
    {
      _logger.LogWarning(
        e,
        "Could not write local {Kind} marker for connection {Connection}",
        kind,
        connectionId
      );
    }
  }

  /// <summary>Remove the local data process's marker, if any. No-op when it is not recorded.
  /// <paramref name="affinity"/> is null for affinity-less processes.</summary>
  public void Unregister(LocalProcessKind kind, string connectionId, string metadataDatabase, string? affinity)
  {
    if (string.IsNullOrWhiteSpace(connectionId))
    {
      return;
    }

    TryDeleteMarker(MarkerPath(kind, connectionId, metadataDatabase, affinity));
  }

  /// <summary>
  /// Affinities of the connection's live processes; affinity-less processes appear as null.
  /// </summary>
  public IReadOnlyList<string?> GetLiveAffinities(
    LocalProcessKind kind,
    string connectionId,
    string metadataDatabase
  ) => [.. GetLiveProcesses(kind, connectionId, metadataDatabase).Select(p => p.Affinity)];

  public IReadOnlyList<LocalProcessInfo> GetLiveProcesses(
    LocalProcessKind kind,
    string connectionId,
    string metadataDatabase
  )
  {
    if (string.IsNullOrWhiteSpace(connectionId))
    {
      return Array.Empty<LocalProcessInfo>();
    }

    // The trailing dash keeps connection "ab" from matching markers of connection "abc".
    // Sanitizing can still merge distinct ids, since "a/b" and "a:b" both become "a_b".
    return GetLiveProcessesWithPrefix(
      kind,
      $"{KindKey(kind)}-{SanitizeKey(metadataDatabase)}-{SanitizeKey(connectionId)}-",
      $"connection {connectionId}"
    );
  }

  /// <summary>Every live process of that kind on this host, across connections.</summary>
  public IReadOnlyList<LocalProcessInfo> GetLiveProcesses(LocalProcessKind kind) =>
    GetLiveProcessesWithPrefix(kind, KindKey(kind) + "-", "every connection");

  private IReadOnlyList<LocalProcessInfo> GetLiveProcessesWithPrefix(
    LocalProcessKind kind,
    string prefix,
    string scope
  )
  {
    try
    {
      var directory = MarkerDirectory();
      if (!_fileSystem.DirectoryExists(directory))
      {
        return Array.Empty<LocalProcessInfo>();
      }

      var live = new List<LocalProcessInfo>();
      // The file pattern includes the prefix, so only markers of this kind, and of this connection
      // when one is given, are read.
      foreach (var file in _fileSystem.GetFiles(directory, $"{prefix}*{MarkerExtension}"))
      {
        if (TryReadLiveMarker(file, out var info))
        {
          live.Add(info);
        }
      }

      return live;
    }
    catch (Exception e)
    {
      _logger.LogWarning(
        e,
        "Could not enumerate local {Kind} markers for {Scope}; a running one may go undetected",
        kind,
        scope
      );
      return Array.Empty<LocalProcessInfo>();
    }
  }

  /// <summary>Read a marker, dropping it when it is unreadable or its process is gone.</summary>
  private bool TryReadLiveMarker(string path, out LocalProcessInfo info)
  {
    info = null!;
    try
    {
      // Lines are joined with a newline to rebuild the JSON text for the parser.
      var raw = string.Join('\n', _fileSystem.ReadAllLines(path));
      info = JsonSerializer.Deserialize<LocalProcessInfo>(raw, MarkerJsonOptions)!;
    }
    catch (JsonException)
    {
      TryDeleteMarker(path);
      return false;
    }
    catch (IOException)
    {
      return false;
    }

    if (info is null || info.Pid <= 0)
    {
      TryDeleteMarker(path);
      return false;
    }

    // A dead PID removes its marker, so reads also prune the folder. PID reuse by an unrelated
    // process would keep a marker alive.
    if (!IsProcessAlive(info.Pid))
    {
      TryDeleteMarker(path);
      info = null!;
      return false;
    }

    return true;
  }

  /// <summary>Seam for tests: whether a process with this PID is running.</summary>
  protected virtual bool IsProcessAlive(int pid)
  {
    try
    {
      // GetProcessById throws when no such process exists, which the catch treats as not alive.
      using var process = Process.GetProcessById(pid);
      return !process.HasExited;
    }
    catch
    {
      return false;
    }
  }

  private void TryDeleteMarker(string path)
  {
    try
    {
      if (_fileSystem.FileExists(path))
      {
        _fileSystem.DeleteFile(path);
      }
    }
    catch (Exception e)
    {
      // Logged at debug only, since a leftover marker is dropped again on the next read.
      _logger.LogDebug(e, "Could not delete local data-process marker at {Path}", path);
    }
  }

  private string MarkerDirectory() =>
    Path.Combine(EnvironmentUtils.GetScaiConfigDirectory(_homeDirectoryProvider), MarkerSubdirectory);

  /// <summary>Kind, metadata database, connection, affinity. The catalog database is part of the
  /// key so two connections backed by the same endpoint cannot treat each other's daemons as
  /// their own; the affinity slot is <c>none</c> for the affinity-less processes.</summary>
  private string MarkerPath(LocalProcessKind kind, string connectionId, string metadataDatabase, string? affinity) =>
    Path.Combine(
      MarkerDirectory(),
      $"{KindKey(kind)}-{SanitizeKey(metadataDatabase)}-{SanitizeKey(connectionId)}-"
        + $"{(string.IsNullOrWhiteSpace(affinity) ? NoAffinityToken : SanitizeKey(affinity))}{MarkerExtension}"
    );

  /// <summary>
  /// The lowercased enum name is the leading key; renaming an enum member orphans existing markers.
  /// </summary>
  private static string KindKey(LocalProcessKind kind) => kind.ToString().ToLowerInvariant();

  /// <summary>
  /// Anything outside letters, digits, dash, dot and underscore becomes an underscore, so keys are
  /// safe as file names. Example: "db:prod/1" becomes "db_prod_1". Dashes are kept, so a dash
  /// inside a value cannot be told apart from the separators.
  /// </summary>
  private static string SanitizeKey(string value) =>
    new(value.Select(c => char.IsLetterOrDigit(c) || c is '-' or '.' or '_' ? c : '_').ToArray());
}
