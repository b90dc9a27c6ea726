using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials;

/// <summary>
/// Stores the connections of ETL platforms (Informatica, ...), with their secret fields masked per platform.
/// </summary>
public interface IEtlConnectionStore
{
    string GetFilePath(string platform);

    Result<IReadOnlyList<EtlPlatformCredentials>> List(string platform);

    Result<EtlPlatformCredentials> Get(string platform, string connectionName);

    Result<string> GetDefaultConnectionName(string platform);

    Result Save(EtlPlatformCredentials credentials);

    Result Delete(string platform, string connectionName);

    Result SetDefault(string platform, string connectionName);
}
