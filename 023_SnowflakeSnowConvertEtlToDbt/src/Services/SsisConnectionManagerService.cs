/*
 * Finds every .conmgr XML file under a project directory, parses each into a connection manager
 * and indexes it for lookup, then answers lookups and extracts database and server names from the
 * matches. Loading runs once per instance, under a lock and the isLoaded flag; later calls return
 * a snapshot of the cache. Each manager goes into a flat, case-insensitive map under its raw
 * DTSID, its brace-stripped DTSID and its object name. It also goes into a second index keyed by
 * source file, used to choose between same-DTSID managers by path proximity. Ids are normalized by
 * dropping the ":external" suffix before matching. Values from property expressions, resolved
 * through the project parameter service, take precedence over the literal connection string.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(ISsisConnectionManagerService))]
public class SsisConnectionManagerService : ISsisConnectionManagerService
{
    /// <summary>
    /// Removed from the end of ids before any lookup, so "{A1}:external" resolves exactly like
    /// "{A1}".
    /// </summary>
    private const string ExternalConnectionManagerSuffix = ":external";
    private const string ConnectionStringPropertyName = "ConnectionString";
    private const string DataSourcePropertyName = "DataSource";
    private const string InitialCatalogPropertyName = "InitialCatalog";
    /// <summary>
    /// Tried in this order; DbConnectionStringBuilder matches keys case-insensitively, and the
    /// first value that passes IsResolvedServerName wins.
    /// </summary>
    private static readonly string[] ServerConnectionStringKeys =
    [
        "Data Source",
        "Server",
        "Address",
        "Addr",
        "Network Address"
    ];

    /// <summary>
    /// Tried in order before falling back to parsing a ConnectionString property expression.
    /// </summary>
    private static readonly string[] ServerPropertyExpressionNames =
    [
        DataSourcePropertyName,
        "Data Source",
        "Server",
        "ServerName"
    ];
    private const char OpenBrace = '{';
    private const char CloseBrace = '}';
    /// <summary>
    /// One lock serializes loading, lookups and additions, so readers never see a half-built cache.
    /// </summary>
    private readonly object connectionManagersLock = new();

    /// <summary>
    /// A single manager appears under several keys. Because keys ignore case and are added with
    /// TryAdd, the first manager registered under a key keeps it and later duplicates are ignored.
    /// </summary>
    private readonly ConcurrentDictionary<string, DtsxExecutableConnectionManager> connectionManagers =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Keyed "sourcePath:rawDtsId". The stored source path lets the DTSID part be sliced back off
    /// by length.
    /// </summary>
    private readonly ConcurrentDictionary<string, (DtsxExecutableConnectionManager ConnectionManager, string SourcePath)>
        connectionManagersByPath = new(StringComparer.OrdinalIgnoreCase);

    private static readonly string ConMgrFileExtension = ".conmgr";
    private readonly IFileSystemService fileSystemService;
    private readonly ILogger logger;
    private readonly ISsisProjectParameterService projectParameterService;

    /// <summary>
    /// Set only while holding the lock and never reset, so after the first load the inputPath of
    /// later calls is ignored.
    /// </summary>
    private volatile bool isLoaded;

    /// <summary>
    /// Runs once before the type is first used, ahead of any XDocument.Load in
    /// ParseConnectionManagerFile.
    /// </summary>
    static SsisConnectionManagerService()
    {
        XmlDeclaredEncoding.EnsureCodePagesRegistered();
    }

    [ImportingConstructor]
    public SsisConnectionManagerService(IFileSystemService fileSystemService, ILogger logger, ISsisProjectParameterService projectParameterService)
    {
        this.fileSystemService = fileSystemService;
        this.logger = logger;
        this.projectParameterService = projectParameterService;
    }

    /// <inheritdoc />
    public IReadOnlyDictionary<string, DtsxExecutableConnectionManager> LoadConnectionManagers(string inputPath)
    {
        // The whole load runs under the lock, so a concurrent second caller waits and then takes
        // the isLoaded branch.
        lock (connectionManagersLock)
        {
            if (isLoaded)
            {
                // Returns a copy, so managers added later through TryAddConnectionManager do not
                // appear in snapshots already handed out.
                return connectionManagers.ToImmutableDictionary(StringComparer.OrdinalIgnoreCase);
            }

            // A blank or missing directory still marks the service loaded, so a later call with a
            // valid path also gets the empty cache.
            if (string.IsNullOrWhiteSpace(inputPath) || !fileSystemService.DirectoryExists(inputPath))
            {
                isLoaded = true;
                return ReadOnlyDictionary<string, DtsxExecutableConnectionManager>.Empty;
            }

            // Project parameters are loaded from the same path before any file is parsed.
            projectParameterService.LoadProjectParameters(inputPath);

            try
            {
                // ToList forces directory traversal here, so traversal errors reach the outer
                // catch and the file count can be logged.
                var connectionManagerFiles = CollectConnectionManagerFiles(inputPath).ToList();
                logger.LogDebug("Found {Count} connection manager files in {Path}", connectionManagerFiles.Count, inputPath);

                foreach (var conmgrPath in connectionManagerFiles)
                {
                    try
                    {
                        // A file listed by the traversal may be gone by now; it is skipped with a
                        // warning rather than failing the load.
                        if (!fileSystemService.FileExists(conmgrPath))
                        {
                            logger.LogWarning("Connection manager file not found: {Path}", conmgrPath);
                            continue;
                        }

                        var connectionManager = ParseConnectionManagerFile(conmgrPath);
                        RegisterConnectionManager(connectionManager, conmgrPath);
                    }
                    catch (XmlException ex)
                    {
                        // Per-file failures are logged and the loop moves on, so one malformed or
                        // unreadable file does not block the others.
                        logger.LogError(ex, "XML error parsing connection manager file {Path}: {Message}", conmgrPath, ex.Message);
                    }
                    catch (Exception ex) when (ex is UnauthorizedAccessException or IOException or System.Security.SecurityException)
                    {
                        logger.LogError(ex, "Error accessing connection manager file {Path}: {Message}", conmgrPath, ex.Message);
                    }
                }

                // Counts dictionary keys, not distinct managers; each manager can occupy up to
                // three keys.
                logger.LogDebug("Loaded {Count} connection managers", connectionManagers.Count);
                isLoaded = true;
                return connectionManagers.ToImmutableDictionary(StringComparer.OrdinalIgnoreCase);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException or DirectoryNotFoundException or IOException or System.Security.SecurityException)
            {
                // Traversal failed; the service is still marked loaded, so this empty result
                // sticks for the instance.
                logger.LogError(ex, "Error processing connection manager files while accessing directory {Path}: {Message}", inputPath, ex.Message);
                isLoaded = true;
                return ReadOnlyDictionary<string, DtsxExecutableConnectionManager>.Empty;
            }
        }
    }

    /// <summary>
    /// Example: DTSID "{A1}", name "Src", file "C:\p\x.conmgr" gives flat keys "{A1}", "A1" and
    /// "Src", and path key "C:\p\x.conmgr:{A1}".
    /// </summary>
    private void RegisterConnectionManager(DtsxExecutableConnectionManager connectionManager, string sourcePath)
    {
        // Primary registration by DTSID
        var rawDtsId = connectionManager.DTSID.Value.AsString();
        var name = connectionManager.ObjectName.Value?.AsString();

        // A manager without a DTSID is not indexed at all, not even by name.
        if (string.IsNullOrEmpty(rawDtsId))
        {
            return;
        }

        // Primary key: original DTSID
        connectionManagers.TryAdd(rawDtsId, connectionManager);

        // Also register by normalized DTSID (stripped of braces)
        var normalizedDtsId = StripBraces(rawDtsId);
        // For a DTSID without braces this key equals the raw key, and TryAdd does nothing.
        connectionManagers.TryAdd(normalizedDtsId, connectionManager);

        // Also register by ObjectName if different
        if (!string.IsNullOrEmpty(name))
        {
            // Names share a key space with DTSIDs, so a name that collides with an existing key is
            // silently skipped.
            connectionManagers.TryAdd(name, connectionManager);
        }

        // Register by path + DTSID combination for path proximity lookups
        var pathKey = $"{sourcePath}:{rawDtsId}";
        connectionManagersByPath.TryAdd(pathKey, (connectionManager, sourcePath));

        logger.LogDebug("Registered connection manager: DTSID={DtsId}, Name={Name}, Source={SourcePath}",
            rawDtsId, name, sourcePath);
    }

    /// <inheritdoc />
    public DtsxExecutableConnectionManager? GetConnectionManager(string dtsId)
    {
        return GetConnectionManager(dtsId, null);
    }

    /// <inheritdoc />
    public DtsxExecutableConnectionManager? GetConnectionManager(string dtsId, string? pathHint)
    {
        // A null id throws even inside the lock; use the three-argument overload for null-tolerant
        // resolution.
        lock (connectionManagersLock)
        {
            ArgumentNullException.ThrowIfNull(dtsId);

            var normalized = dtsId;

            if (normalized.EndsWith(ExternalConnectionManagerSuffix, StringComparison.OrdinalIgnoreCase))
            {
                normalized = normalized[..^ExternalConnectionManagerSuffix.Length];
            }

            // If path hint is provided, try to find connection manager in nearby paths first
            if (!string.IsNullOrEmpty(pathHint))
            {
                // With a hint, a DTSID defined in several files resolves to the file nearest the
                // hint instead of the first file loaded.
                var pathAwareMatch = FindConnectionManagerByPathProximity(normalized, pathHint);
                if (pathAwareMatch is not null)
                {
                    return pathAwareMatch;
                }
            }

            // Fallback to original lookup logic
            if (connectionManagers.TryGetValue(normalized, out var match))
            {
                return match;
            }

            // Covers a braced query such as "{A1}" when only "A1" was stored.
            var withoutBraces = StripBraces(normalized);

            if (connectionManagers.TryGetValue(withoutBraces, out match))
            {
                return match;
            }

            return null;
        }
    }

    /// <summary>
    /// Path keys end in ":" plus the raw DTSID, which is compared with braces stripped on both
    /// sides; a lone candidate is returned without scoring.
    /// </summary>
    private DtsxExecutableConnectionManager? FindConnectionManagerByPathProximity(string dtsId, string pathHint)
    {
        // Find all connection managers that match this DTSID across different files
        var candidateConnectionManagers = connectionManagersByPath
            .Where(kvp => string.Equals(
                StripBraces(kvp.Key[(kvp.Value.SourcePath.Length + 1)..]),
                StripBraces(dtsId),
                StringComparison.OrdinalIgnoreCase))
            .ToList();

        // Each lookup scans every path entry. Slicing off SourcePath.Length + 1 characters removes
        // the "path:" prefix even when the path itself contains colons, as in
        // "C:\p\x.conmgr:{A1}".
        if (candidateConnectionManagers.Count == 0)
        {
            return null;
        }

        // A single match is returned without scoring, whatever its distance from the hint.
        if (candidateConnectionManagers.Count == 1)
        {
            return candidateConnectionManagers[0].Value.ConnectionManager;
        }

        // Multiple candidates found - prefer the one closest to the path hint
        var bestMatch = candidateConnectionManagers
            .OrderByDescending(c => GetCommonPathPrefixLength(c.Value.SourcePath, pathHint))
            .First();

        // bestMatch shares the longest run of whole leading segments with the hint.
        // OrderByDescending is stable, so ties go to the candidate enumerated first.
        logger.LogDebug("Resolved connection manager {DtsId} using path proximity. Package: {PackagePath}, ConnectionManager source: {SourcePath}",
            dtsId, pathHint, bestMatch.Value.SourcePath);

        return bestMatch.Value.ConnectionManager;
    }

    /// <inheritdoc />
    public DtsxExecutableConnectionManager? GetConnectionManager(string connectionManagerId, string containerId, string? packagePath)
    {
        // Unlike the two-argument overload, this runs the full fallback chain in
        // ResolveConnectionManager.
        return ResolveConnectionManager(connectionManagerId, containerId, packagePath);
    }

    /// <summary>
    /// Sums the lengths of the matching leading segments plus one per separator. "C:\a\b\x.conmgr"
    /// against "C:\a\c\p.dtsx" gives (2+1)+(1+1)=5, stopping at "b" versus "c". A partly matching
    /// segment adds nothing.
    /// </summary>
    private static int GetCommonPathPrefixLength(string path1, string path2)
    {
        var parts1 = path1.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var parts2 = path2.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        var commonLength = 0;
        var minLength = Math.Min(parts1.Length, parts2.Length);

        for (var i = 0; i < minLength; i++)
        {
            if (!string.Equals(parts1[i], parts2[i], StringComparison.OrdinalIgnoreCase))
            {
                break;
            }
            commonLength += parts1[i].Length + 1; // +1 for separator
        }

        return commonLength;
    }

    /// <inheritdoc />
    public bool TryAddConnectionManager(string dtsId, DtsxExecutableConnectionManager connectionManager)
    {
        // Entries added here skip the path index, so path-proximity lookups never see them.
        lock (connectionManagersLock)
        {
            var added = connectionManagers.TryAdd(dtsId, connectionManager);

            // Alias keys are added only when the primary key was new. The return value reflects
            // only the primary key.
            if (added)
            {
                var normalizedDtsId = StripBraces(dtsId);
                connectionManagers.TryAdd(normalizedDtsId, connectionManager);

                var name = connectionManager.ObjectName.Value?.AsString();

                if (!string.IsNullOrEmpty(name))
                {
                    connectionManagers.TryAdd(name, connectionManager);
                }
            }

            return added;
        }
    }

    /// <inheritdoc />
    public bool TryGetInitialCatalog(string connectionManagerId, string containerId, out string? databaseName)
    {
        return TryGetInitialCatalog(connectionManagerId, containerId, null, out databaseName);
    }

    /// <inheritdoc />
    public bool TryGetInitialCatalog(string connectionManagerId, string containerId, string? packagePath, out string? databaseName)
    {
        // Property expression first, then the literal connection string. False when no manager
        // resolves.
        databaseName = null;

        var connectionManager = ResolveConnectionManager(connectionManagerId, containerId, packagePath);

        if (connectionManager is null)
        {
            return false;
        }

        if (TryGetInitialCatalogFromPropertyExpression(connectionManager, packagePath, out databaseName))
        {
            logger.LogDebug(
                "Found Initial Catalog: {DatabaseName} from PropertyExpression for connection manager {ConnectionManagerId}",
                databaseName, connectionManagerId);
            return true;
        }

        // Extract Initial Catalog from connection string
        if (connectionManager.ObjectData?.ConnectionManager.Value?.ConnectionString.Value is DtsxLiteral connectionString)
        {
            var success = connectionString.AsString().TryGetInitialCatalogFromConnectionString(out databaseName);

            if (success)
            {
                logger.LogDebug(
                    "Found Initial Catalog: {DatabaseName} from connection string for connection manager {ConnectionManagerId}",
                    databaseName, connectionManagerId);
            }
            else
            {
                logger.LogDebug("Could not extract Initial Catalog from connection string for {ConnectionManagerId}", connectionManagerId);
            }

            return success;
        }

        logger.LogDebug("Connection manager {ConnectionManagerId} does not have a valid connection string", connectionManagerId);
        return false;
    }

    /// <inheritdoc />
    public bool TryGetServerName(string connectionManagerId, string containerId, out string? serverName)
    {
        return TryGetServerName(connectionManagerId, containerId, null, out serverName);
    }

    /// <inheritdoc />
    public bool TryGetServerName(string connectionManagerId, string containerId, string? packagePath, out string? serverName)
    {
        // Same precedence as TryGetInitialCatalog: property expressions, then the literal
        // connection string.
        serverName = null;

        var connectionManager = ResolveConnectionManager(connectionManagerId, containerId, packagePath);
        if (connectionManager is null)
        {
            return false;
        }

        if (TryGetServerFromPropertyExpression(connectionManager, packagePath, out serverName))
        {
            return true;
        }

        // Also true when any link in the chain is null, so a missing connection string returns
        // false.
        if (connectionManager.ObjectData?.ConnectionManager.Value?.ConnectionString.Value is
            not DtsxLiteral connectionString)
        {
            return false;
        }

        return TryGetServerFromConnectionString(connectionString.AsString(), out serverName);
    }

    /// <summary>
    /// Tries, in order: a package-scoped key (needs both packagePath and containerId), the plain
    /// id, "containerId:id", then the name inside the last brackets. Each step runs only while
    /// nothing has matched, and each passes packagePath as the proximity hint.
    /// </summary>
    private DtsxExecutableConnectionManager? ResolveConnectionManager(
        string connectionManagerId,
        string? containerId,
        string? packagePath)
    {
        // Returns null for a null or empty id, where GetConnectionManager would throw on null.
        if (string.IsNullOrEmpty(connectionManagerId))
        {
            logger.LogDebug("Connection-manager lookup called with an empty id");
            return null;
        }

        var normalizedConnectionManagerId = connectionManagerId;

        if (normalizedConnectionManagerId.EndsWith(ExternalConnectionManagerSuffix, StringComparison.OrdinalIgnoreCase))
        {
            normalizedConnectionManagerId = normalizedConnectionManagerId[..^ExternalConnectionManagerSuffix.Length];
        }

        DtsxExecutableConnectionManager? connectionManager = null;

        if (!string.IsNullOrEmpty(packagePath) && !string.IsNullOrEmpty(containerId))
        {
            connectionManager = GetConnectionManager(
                SsisConnectionManagerKeys.PackageScoped(packagePath, containerId, normalizedConnectionManagerId),
                packagePath);
        }

        connectionManager ??= GetConnectionManager(normalizedConnectionManagerId, packagePath);

        if (connectionManager is null && !string.IsNullOrEmpty(containerId))
        {
            connectionManager = GetConnectionManager($"{containerId}:{normalizedConnectionManagerId}", packagePath);
        }

        // Example: "Package.ConnectionManagers[Src]" with no direct match falls back to looking up
        // "Src" by object name.
        if (connectionManager is null && normalizedConnectionManagerId.Contains('[', StringComparison.Ordinal))
        {
            var elementName = ExtractConnectionManagerNameFromRefId(normalizedConnectionManagerId);

            if (!string.IsNullOrEmpty(elementName))
            {
                connectionManager = GetConnectionManager(elementName, packagePath);
            }
        }

        if (connectionManager is null)
        {
            // Only the first ten keys are listed, to keep the log line bounded.
            logger.LogDebug(
                "Connection manager not found. ConnectionManagerId={ConnectionManagerId}, NormalizedId={NormalizedId}, ContainerId={ContainerId}, PackagePath={PackagePath}, AvailableKeys=[{Keys}]",
                connectionManagerId, normalizedConnectionManagerId, containerId, packagePath ?? "(none)",
                string.Join(", ", connectionManagers.Keys.Take(10)));
        }

        return connectionManager;
    }

    private bool TryGetInitialCatalogFromPropertyExpression(
        DtsxExecutableConnectionManager connectionManager,
        string? packagePath,
        out string? databaseName)
    {
        if (TryResolvePropertyExpressionValue(
                connectionManager,
                InitialCatalogPropertyName,
                packagePath,
                out databaseName))
        {
            logger.LogDebug(
                "Found Initial Catalog: {DatabaseName} from PropertyExpression for connection manager {DtsId}",
                databaseName,
                connectionManager.DTSID.Value?.AsString());
            return true;
        }

        return false;
    }

    /// <summary>
    /// A property that resolves to text still holding unresolved markers is skipped, and the next
    /// name is tried.
    /// </summary>
    private bool TryGetServerFromPropertyExpression(
        DtsxExecutableConnectionManager connectionManager,
        string? packagePath,
        out string? serverName)
    {
        serverName = null;

        foreach (var propertyName in ServerPropertyExpressionNames)
        {
            if (TryResolvePropertyExpressionValue(connectionManager, propertyName, packagePath, out serverName) &&
                IsResolvedServerName(serverName))
            {
                return true;
            }
        }

        // Last resort: resolve the ConnectionString expression and read a server key from it.
        return TryResolvePropertyExpressionValue(
                   connectionManager,
                   ConnectionStringPropertyName,
                   packagePath,
                   out var connectionString) &&
               TryGetServerFromConnectionString(connectionString, out serverName);
    }

    public bool TryResolvePropertyExpressionValue(
        DtsxExecutableConnectionManager connectionManager,
        string propertyName,
        string? packagePath,
        out string? value)
    {
        value = null;

        // Uses the first expression whose name matches, ignoring case; later duplicates are never
        // consulted.
        var expressionText = connectionManager.PropertyExpressions
            .FirstOrDefault(expression =>
                string.Equals(
                    expression.Name.Value.AsString(),
                    propertyName,
                    StringComparison.OrdinalIgnoreCase))
            ?.TextContents.Value?.AsString();

        // An absent or blank expression returns false without calling the parameter service.
        if (string.IsNullOrWhiteSpace(expressionText))
        {
            return false;
        }

        return projectParameterService.TryResolveParameterExpression(expressionText, packagePath, out value);
    }

    /// <summary>
    /// Example: "Data Source=srv1;Initial Catalog=db" yields "srv1" through the "Data Source" key.
    /// </summary>
    private static bool TryGetServerFromConnectionString(string? connectionString, out string? serverName)
    {
        serverName = null;
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            return false;
        }

        try
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };

            foreach (var key in ServerConnectionStringKeys)
            {
                if (builder.TryGetValue(key, out var value))
                {
                    var candidate = value?.ToString();

                    if (IsResolvedServerName(candidate))
                    {
                        serverName = candidate;
                        return true;
                    }
                }
            }
        }
        catch (ArgumentException)
        {
            // A malformed connection string makes the builder throw ArgumentException, which is
            // reported as no server found.
            return false;
        }

        return false;
    }

    /// <summary>
    /// Rejects blank values and text still containing "####", an SSIS variable reference "@[", or a
    /// "$Project::" parameter reference, so unresolved expressions are never returned as server
    /// names.
    /// </summary>
    private static bool IsResolvedServerName(string? value)
    {
        return !string.IsNullOrWhiteSpace(value) &&
               !value.Contains("####", StringComparison.Ordinal) &&
               !value.Contains("@[", StringComparison.Ordinal) &&
               !value.Contains("$Project::", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Uses the last '[' and the last ']'. "a[b]c[" has its last '[' after its last ']' and yields
    /// null. "[]" yields an empty string, which the caller treats as no name.
    /// </summary>
    private static string? ExtractConnectionManagerNameFromRefId(string refId)
    {
        if (string.IsNullOrEmpty(refId))
        {
            return null;
        }

        var lastOpenBracket = refId.LastIndexOf('[');
        var lastCloseBracket = refId.LastIndexOf(']');

        if (lastOpenBracket >= 0 && lastCloseBracket > lastOpenBracket)
        {
            return refId.Substring(lastOpenBracket + 1, lastCloseBracket - lastOpenBracket - 1);
        }

        return null;
    }

    private static string StripBraces(string dtsId)
    {
        // Trim strips any run of braces from either end, matched or not: "{{A1}" becomes "A1".
        // Braces inside the id are left in place.
        return dtsId.Trim(OpenBrace, CloseBrace);
    }

    private IEnumerable<string> CollectConnectionManagerFiles(string rootDirectory)
    {
        // Passes the "*.conmgr" pattern, the "bin" and "obj" directory names, and
        // IsConnectionManagerFile as a filter to the shared traversal helper.
        return EtlFileReaderUtils.TraverseDirectoryForFiles(
            rootDirectory,
            fileSystemService,
            [$"*{ConMgrFileExtension}"],
            ["bin", "obj"],
            IsConnectionManagerFile);
    }

    private bool IsConnectionManagerFile(string filePath)
    {
        // Uses ==, so the comparison is ordinal and case-sensitive on whatever
        // GetFileNameExtension returns.
        return fileSystemService.GetFileNameExtension(filePath) == ConMgrFileExtension;
    }

    private DtsxExecutableConnectionManager ParseConnectionManagerFile(string conmgrPath)
    {
        using var fileStream = fileSystemService.OpenRead(
            conmgrPath,
            bufferSize: 4096,
            FileOptions.SequentialScan);
        // An XmlException from a malformed file propagates to the per-file catch in
        // LoadConnectionManagers; the using declaration disposes the stream either way.
        var document = XDocument.Load(fileStream);

        return DtsxExecutableConnectionManager.ReadFrom(document.Root!);
    }
}
