/*
 * Reads and writes named ETL connections per platform through a connection provider, using a
 * platform catalog to know which fields are secret. List is the base read and builds credential
 * objects from the platform's table. Get and SetDefault rely on List to find a connection by name,
 * and Save, Delete and SetDefault reject an empty name before touching the provider. Failures are
 * returned as Result values with error codes, not thrown.
 */
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

public sealed class EtlConnectionStore : IEtlConnectionStore
{
    private readonly SourceConnectionsProvider _connectionsProvider;
    private readonly IEtlPlatformCatalog _catalog;

    public EtlConnectionStore(SourceConnectionsProvider connectionsProvider, IEtlPlatformCatalog catalog)
    {
        _connectionsProvider = connectionsProvider;
        _catalog = catalog;
    }

    public string GetFilePath(string platform) => _connectionsProvider.GetEtlFilePath(platform);

    public Result<IReadOnlyList<EtlPlatformCredentials>> List(string platform)
    {
        var tableResult = _connectionsProvider.ReadEtlConnections(platform);
        if (!tableResult.Ok)
        {
            // A read failure is passed on unchanged, so callers see the provider's error.
            return Result<IReadOnlyList<EtlPlatformCredentials>>.Failure(tableResult.Error!);
        }

        var secretKeys = SecretKeysOf(platform);
        // Only entries whose value is a TOML table become connections; scalar entries in the same
        // table are skipped. Each connection's Id is taken from its table key, not from its
        // contents.
        var list = tableResult.Data!
            .Where(entry => entry.Value is Tomlyn.Model.TomlTable)
            .Select(entry => WithId(
                EtlPlatformCredentials.FromToml(platform, (Tomlyn.Model.TomlTable)entry.Value, secretKeys),
                entry.Key))
            .ToList();

        return Result<IReadOnlyList<EtlPlatformCredentials>>.Success(list);
    }

    public Result<EtlPlatformCredentials> Get(string platform, string connectionName)
    {
        var listResult = List(platform);
        if (!listResult.Ok)
        {
            return Result<EtlPlatformCredentials>.Failure(listResult.Error!);
        }

        // A linear search over the full list, so every Get re-reads and re-parses the platform's
        // table.
        var match = listResult.Data!.FirstOrDefault(p => p.Id == connectionName);
        if (match is not null)
        {
            return Result<EtlPlatformCredentials>.Success(match);
        }

        return Result<EtlPlatformCredentials>.Failure("CNX0013", ("connectionId", connectionName), ("dbType", platform));
    }

    public Result<string> GetDefaultConnectionName(string platform) =>
        _connectionsProvider.GetDefaultEtlConnectionName(platform);

    public Result Save(EtlPlatformCredentials credentials)
    {
        // A connection is stored under its Id, so an empty Id is refused before anything is
        // written.
        if (string.IsNullOrEmpty(credentials.Id))
        {
            return Result.Failure("CNX0001");
        }

        return _connectionsProvider.SaveEtlConnection(credentials.Platform, credentials.Id, credentials.ToToml());
    }

    public Result Delete(string platform, string connectionName)
    {
        if (string.IsNullOrEmpty(connectionName))
        {
            return Result.Failure("CNX0001");
        }

        return _connectionsProvider.DeleteEtlConnection(platform, connectionName);
    }

    public Result SetDefault(string platform, string connectionName)
    {
        if (string.IsNullOrEmpty(connectionName))
        {
            return Result.Failure("CNX0001");
        }

        // The connection must exist before it is marked default; an unknown name fails here with
        // Get's error, and nothing is written.
        var getResult = Get(platform, connectionName);
        if (!getResult.Ok)
        {
            return Result.Failure(getResult.Error!);
        }

        var setResult = _connectionsProvider.SetDefaultEtlConnectionName(platform, connectionName);
        if (!setResult.Ok)
        {
            // The provider's error text is wrapped into a new error code along with the connection
            // name and platform.
            return Result.Failure("CNX0017", ("connectionId", connectionName), ("dbType", platform), ("error", setResult.Error!));
        }

        return Result.Success();
    }

    /// <summary>
    /// Returns null when the platform is unknown to the catalog or its manifest lists no connection
    /// fields; otherwise it returns the manifest's secret keys.
    /// </summary>
    private IReadOnlySet<string>? SecretKeysOf(string platform)
    {
        if (_catalog.TryGet(platform, out var manifest) && manifest.Connection?.Fields is { Count: > 0 })
        {
            return manifest.Connection!.SecretKeys;
        }

        return null;
    }

    /// <summary>
    /// Mutates and returns the same instance, so the Id set here is the one the caller stores.
    /// </summary>
    private static EtlPlatformCredentials WithId(EtlPlatformCredentials credentials, string id)
    {
        credentials.Id = id;
        return credentials;
    }
}
