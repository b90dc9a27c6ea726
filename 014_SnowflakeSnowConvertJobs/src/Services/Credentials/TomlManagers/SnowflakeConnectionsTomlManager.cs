using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.TomlManagers;

/// <summary>
/// Manages %USERPROFILE%/.snowflake/connections.toml.
/// </summary>
public class SnowflakeConnectionsTomlManager : SnowflakeTomlFileManagerBase<ConnectionsTomlModel>
{
    /// <inheritdoc />
    protected override string FileName => "connections.toml";

    /// <summary>Constructor</summary>
    public SnowflakeConnectionsTomlManager(
        IHomeDirectoryProvider homeDirectoryProvider,
        TomlReaderService reader,
        TomlWriterService writer,
        ILogger<SnowflakeConnectionsTomlManager> logger)
        : base(homeDirectoryProvider, reader, writer, logger)
    {
    }
}
