using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service responsible for resolving SSIS connection managers.
/// Handles local, shared, and GUID-reference connection managers,
/// and resolves InitialCatalog from various SSIS reference formats.
/// </summary>
public interface ISsisConnectionManagerService
{
    /// <summary>
    /// Pre-loads all shared connection managers from the project.
    /// </summary>
    IReadOnlyDictionary<string, DtsxExecutableConnectionManager> LoadConnectionManagers(string inputPath);

    /// <summary>
    /// Gets a connection manager by its DTS ID.
    /// </summary>
    DtsxExecutableConnectionManager GetConnectionManager(string dtsId);

    /// <summary>
    /// Adds a connection manager to the collection.
    /// Returns false if the connection manager already exists.
    /// </summary>
    bool TryAddConnectionManager(string dtsId, DtsxExecutableConnectionManager connectionManager);

    /// <summary>
    /// Resolves the InitialCatalog value from a connection manager reference.
    /// </summary>
    bool TryGetInitialCatalog(string connectionManagerId, string containerId, out string databaseName);

    /// <summary>
    /// Resolves the InitialCatalog value from a connection manager reference,
    /// using the package path to look up the correct per-package context.
    /// </summary>
    bool TryGetInitialCatalog(string connectionManagerId, string containerId, string packagePath, out string databaseName);

    /// <summary>
    /// Resolves the server name from a connection manager reference.
    /// </summary>
    bool TryGetServerName(string connectionManagerId, string containerId, out string serverName);

    /// <summary>
    /// Resolves the server name from a connection manager reference,
    /// using the package path to look up the correct per-package context.
    /// </summary>
    bool TryGetServerName(string connectionManagerId, string containerId, string packagePath, out string serverName);

    /// <summary>
    /// Gets a connection manager by its DTS ID, resolving against the package at the given path.
    /// </summary>
    DtsxExecutableConnectionManager GetConnectionManager(string dtsId, string? pathHint);

    /// <summary>
    /// Resolves a connection manager reference from a pipe-delimited "L;(guid or dtsId);(containerId)" format,
    /// using the package path to look up the correct per-package context.
    /// </summary>
    DtsxExecutableConnectionManager? GetConnectionManager(string connectionManagerId, string containerId, string packagePath);

    /// <summary>
    /// Resolves the value of a property expression declared on a connection manager,
    /// using the package path to look up the correct per-package context.
    /// </summary>
    bool TryResolvePropertyExpressionValue(DtsxExecutableConnectionManager connectionManager, string propertyName, string packagePath, out string value);
}
