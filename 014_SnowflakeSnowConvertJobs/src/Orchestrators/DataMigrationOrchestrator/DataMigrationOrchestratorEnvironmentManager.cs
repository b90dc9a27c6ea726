using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigrationOrchestrator;

/// <summary>
/// Provisions the Python environment that snowflake-data-migration-orchestrator needs.
/// </summary>
public class DataMigrationOrchestratorEnvironmentManager : PythonPackageEnvironmentManager
{
    private ILocalProcessRegistry? localProcessRegistry;

    public DataMigrationOrchestratorEnvironmentManager(
        ILogger<DataMigrationOrchestratorEnvironmentManager> logger,
        IDevChannelPipFeedPolicy devChannelPipFeedPolicy,
        ILocalProcessRegistry? localProcessRegistry = null,
        IFileSystemService? fileSystem = null)
        : base(logger, devChannelPipFeedPolicy, fileSystem)
    {
        this.localProcessRegistry = localProcessRegistry;
    }

    public const string OrchestratorPackageName = "snowflake-data-migration-orchestrator";

    public const string OrchestratorModuleName = "data_migration_orchestrator";

    public const string MinimumPythonVersionString = "3.11";

    public const string VenvDirName = "dmo";

    /// <summary>
    /// PEP 508 extras group added when the planned worker family includes DEW.
    /// </summary>
    public const string DirectModePipExtraGroup = "direct";

    protected override string PackageName => OrchestratorPackageName;

    /// <summary>
    /// Must match the sibling pins below to keep the three packages in lock-step.
    /// </summary>
    protected override string PackageVersion => "1.50.0";

    protected override string PackageVersionEnvVar => "DATA_MIGRATION_ORCHESTRATOR_VERSION";

    protected override string VenvDirectoryName => VenvDirName;

    protected override string ImportSmokeModule => OrchestratorModuleName;

    protected override string StopCommand => "scai data orchestrator stop --local";

    /// <summary>
    /// With no registry, no process ids are reported, so running orchestrator processes go
    /// untracked.
    /// </summary>
    protected override IEnumerable<int> RegisteredProcessIds()
        => localProcessRegistry?.GetLiveProcesses(LocalProcessKind.Orchestrator).Select(p => p.Pid)
            ?? System.Array.Empty<int>();

    /// <summary>
    /// Parsed on each access from the string constant, which must stay a valid version such as
    /// "3.11".
    /// </summary>
    protected override System.Version? MinimumPythonVersion
        => System.Version.Parse(MinimumPythonVersionString);

    /// <summary>
    /// Pin the data-validation sibling so DMO and DV always resolve the same DV
    /// worker wire contract. When the direct extras group is active, the DEW
    /// sibling is pinned as well. The bumper keeps these three versions in lock-step.
    /// </summary>
    protected override IReadOnlyList<string> AdditionalPackageConstraints
    {
        get
        {
            // The data-validation sibling is always pinned to the same version as this package, so
            // both use one worker contract.
            List<string> constraints =
            [
                LockstepSiblingSpecifier(DataValidationPackageName, "1.50.0", "DATA_VALIDATION_VERSION"),
            ];
            // The exchange-agent pin applies only when the direct extras group is being installed.
            if (ActivePipInstallExtraGroups.Contains(DirectModePipExtraGroup))
            {
                // Each sibling version can be overridden by its own environment variable, as with
                // the main package version.
                constraints.Add(LockstepSiblingSpecifier("snowflake-data-exchange-agent", "1.50.0", "DATA_EXCHANGE_WORKER_VERSION"));
            }

            return constraints;
        }
    }
}
