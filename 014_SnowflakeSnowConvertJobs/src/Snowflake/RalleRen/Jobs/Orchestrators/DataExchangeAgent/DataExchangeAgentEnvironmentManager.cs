using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;

/// <summary>
/// Bootstraps the Data Exchange Agent (DEA) venv. DEA is pip-installed
/// into an isolated <c>dea</c> venv folder.
/// </summary>
public class DataExchangeAgentEnvironmentManager : PythonPackageEnvironmentManager
{
    /// <summary>
    /// Process registry used to look up live workers. <c>null</c> yields an
    /// empty set of process ids.
    /// </summary>
    private readonly ILocalProcessRegistry? _localProcessRegistry;

    /// <summary>
    /// The registry is optional; without it no worker process ids are reported.
    /// </summary>
    public DataExchangeAgentEnvironmentManager(
        ILogger<DataExchangeAgentEnvironmentManager> logger,
        IDevChannelPipFeedPolicy devChannelPipFeedPolicy,
        ILocalProcessRegistry? localProcessRegistry = null,
        IFileSystemService? fileSystem = null)
        : base(logger, devChannelPipFeedPolicy, fileSystem)
    {
        _localProcessRegistry = localProcessRegistry;
    }

    /// <summary>PyPI distribution name of the Data Exchange Agent product.</summary>
    public const string DataExchangeAgentPackageName = "snowflake-data-exchange-agent";

    /// <summary>Python package module name inside <see cref="DataExchangeAgentPackageName"/> used for import smoke checks.</summary>
    public const string DataExchangeAgentModuleName = "data_exchange_agent";

    /// <summary>Minimum Python version required by the DEA package.</summary>
    public const string MinimumPythonVersionString = "3.11";

    /// <summary>pip extras group for the Teradata source driver.</summary>
    public const string TeradataPipExtraGroup = "teradata";

    /// <summary>pip extras group for the Oracle source driver.</summary>
    public const string OraclePipExtraGroup = "oracle";

    /// <summary>pip extras group for the Google BigQuery source driver.</summary>
    public const string BigQueryPipExtraGroup = "bigquery";

    /// <summary>pip extras group for the DB2 source driver.</summary>
    public const string Db2PipExtraGroup = "db2";

    /// <summary>pip extras group for the SQL Server source driver.</summary>
    public const string SqlServerPipExtraGroup = "sqlserver";

    /// <summary>
    /// Name of the isolated DEA venv folder under the managed venv root.
    /// </summary>
    public const string VenvDirName = "dea";

    protected override string PackageName => DataExchangeAgentPackageName;

    /// <summary>
    /// Default DEA version; keep it in lockstep with the data-validation pin in
    /// AdditionalPackageConstraints.
    /// </summary>
    protected override string PackageVersion => "1.50.0";

    /// <summary>
    /// Name of the environment variable that can override the DEA version.
    /// </summary>
    protected override string PackageVersionEnvVar => "DATA_EXCHANGE_WORKER_VERSION";

    protected override string VenvDirectoryName => VenvDirName;

    protected override string ImportSmokeModule => DataExchangeAgentModuleName;

    /// <summary>
    /// The DEA detached-worker teardown command.
    /// </summary>
    protected override string StopCommand => "scai data worker stop --local";

    /// <summary>
    /// Returns the PIDs of the live <see cref="LocalProcessKind.Worker"/> processes,
    /// or an empty set when no registry is available.
    /// </summary>
    protected override IEnumerable<int> RegisteredProcessIds()
        => _localProcessRegistry?.GetLiveProcesses(LocalProcessKind.Worker)
               .Select(p => p.Pid) ?? [];

    /// <summary>
    /// Parses "3.11" as major 3, minor 11 on every access.
    /// </summary>
    protected override Version MinimumPythonVersion => Version.Parse(MinimumPythonVersionString);

    /// <summary>
    /// Pins the data-validation sibling package in lockstep with the DEA version,
    /// overridable via <c>DATA_VALIDATION_VERSION</c>.
    /// </summary>
    protected override IReadOnlyList<string> AdditionalPackageConstraints =>
    [
        LockstepSiblingSpecifier(DataValidationPackageName, "1.50.0", "DATA_VALIDATION_VERSION"),
    ];
}
